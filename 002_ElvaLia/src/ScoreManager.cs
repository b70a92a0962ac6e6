using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Tool used to handle scene Score.
    /// </summary>
    public class ScoreManager : MonoBehaviour
    {
        #region INSPECTOR

        /// <summary>
        /// Initialize data at Awake.
        /// </summary>
        public bool AutoInit;

        /// <summary>
        /// Base points for defeating or avoiding an enemy; HandleOnEnemyDied and
        /// HandleOnEnemyAvoided read the points from the enemy itself, not from these fields.
        /// </summary>
        public float ScorePerEnemyDefeated = 150f;
        public float ScorePerEnemyAvoided = 90f;

        /// <summary>
        /// The real score multiplier is this base plus AdditionalScoreMultiplier, e.g. 1 + 0.3
        /// after three combos gives 1.3.
        /// </summary>
        public float BaseScoreMultiplier = 1f;
        /// <summary>
        /// Grows by ScoreMultiplierCombo on each combo and drops back to zero once
        /// TimeToResetAdditionalMultipliers passes with no new combo.
        /// </summary>
        public float AdditionalScoreMultiplier;

        /// <summary>
        /// The real coin multiplier is this base plus AdditionalCoinMultiplier.
        /// </summary>
        public float BaseCoinMultiplier = 1f;
        public float AdditionalCoinMultiplier;

        /// <summary>
        /// Time in seconds to reset extra multipliers.
        /// </summary>
        public float TimeToResetAdditionalMultipliers = 3;

        /// <summary>
        /// Whether to use score multipliers.
        /// </summary>
        public bool UseScoreMultiplier = true;

        /// <summary>
        /// Whether to use coins multipliers.
        /// </summary>
        public bool UseCoinMultiplier = true;

        /// <summary>
        /// Value to add to AdditionalScoreMultiplier when a combo is fullfiled
        /// </summary>
        public float ScoreMultiplierCombo = .1f;

        /// <summary>
        /// Value to add to AdditionalCoinMultiplier when a combo is fullfiled
        /// </summary>
        public float CoinsMultiplierCombo = .1f;

        #endregion

        #region GLOBAL EVENTS

        /// <summary>
        /// Called when the Score has been updated
        /// </summary>
        public static event Action<float> OnScoreUpdated;

        /// <summary>
        /// Called when the Coins has been updated
        /// </summary>
        public static event Action<float> OnCoinsUpdated;

        /// <summary>
        /// Called when the character has collected an item
        /// </summary>
        public static event Action<Collectible> OnCollectibleCollected;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The actual Score.
        /// </summary>
        public float Score { get; protected set; }

        /// <summary>
        /// The actual Coins.
        /// </summary>
        public float Coins { get; protected set; }

        /// <summary>
        /// Holds non-coin collectibles keyed by CollisionReceiverType; coins never land here, they
        /// only raise Coins.
        /// </summary>
        public Dictionary<int, List<Collectible>> CollectedObjects { get; protected set; }

        #endregion

        #region CLASS MEMBERS

        /// <summary>
        /// Whether the Managers is properly initialized or not. It doesn't necessarily means that it has been correctly loaded.
        /// </summary>
        protected bool IsInitialized;

        /// <summary>
        /// The current time to reset the multipliers.
        /// </summary>
        protected float CurrentTimeToResetMultipliers;

        #endregion

        #region BASIC

        /// <summary>
        /// Initialize all data and values.
        /// Should be called after the Managers has been loaded or created.
        /// </summary>
        /// <param name="forceLoad">Whether to also force the load of the data if this was done previously.</param>
        public virtual void Init(bool forceLoad = false)
        {
            // Without forceLoad a second call keeps the running score, coins and collected items.
            if (!IsInitialized || forceLoad)
            {
                // Start data
                Score = 0;
                Coins = 0;
                // A fresh dictionary, so lists handed out earlier by GetCollectedObjectsOfType no
                // longer belong to the live state.
                CollectedObjects = new Dictionary<int, List<Collectible>>();

                IsInitialized = true;
            }
        }

        /// <summary>
        /// Resets all data and values
        /// </summary>
        public virtual void Reset()
        {
            // Clearing the flag makes Init rebuild every value without needing forceLoad.
            IsInitialized = false;
            Init();
        }

        /// <summary>
        /// Called when the object is enabled. Do not use Awake or Start.
        /// </summary>
        protected virtual void OnEnable()
        {
            // When AutoInit is off, Init must be called from outside before CollectObject, because
            // AddCollectedObject writes into CollectedObjects.
            if (AutoInit)
            {
                Init();
            }

            // Binding here and unbinding in OnDisable keeps a disabled manager from scoring enemy
            // events.
            BindEvents();
        }

        /// <summary>
        /// Called when the object is disabled. Do not use Awake or Start.
        /// </summary>
        protected virtual void OnDisable()
        {
            UnBindEvents();
        }

        /// <summary>
        /// Called once per frame.
        /// Used to respond to time related events.
        /// </summary>
        protected virtual void LateUpdate()
        {
            // The timer only runs while it is positive, so resets happen once per combo streak and
            // not every frame.
            if (CurrentTimeToResetMultipliers > 0f)
            {
                CurrentTimeToResetMultipliers -= Time.deltaTime;
                // The reset fires on the first frame the timer goes below zero, e.g. 3 s at 60 fps
                // takes about 180 frames.
                if (CurrentTimeToResetMultipliers < 0f)
                {
                    ResetMultipliers();
                }
            }
        }

        #endregion

        #region SCORE

        /// <summary>
        /// Calculates score multiplier
        /// </summary>
        /// <returns>The real score multiplier.</returns>
        public virtual float GetRealScoreMultiplier()
        {
            // Additive, so 1 base plus 0.2 extra scores 150 points as 180.
            return BaseScoreMultiplier + AdditionalScoreMultiplier;
        }

        /// <summary>
        /// Calculates coins multiplier
        /// </summary>
        /// <returns>The real coin multiplier.</returns>
        public virtual float GetRealCoinMultiplier()
        {
            return BaseCoinMultiplier + AdditionalCoinMultiplier;
        }

        /// <summary>
        /// Reset the multipliers to its default value
        /// </summary>
        protected virtual void ResetMultipliers()
        {
            // Both extra multipliers reset together because they share one countdown.
            AdditionalScoreMultiplier = 0f;
            AdditionalCoinMultiplier = 0f;
        }

        /// <summary>
        /// Adds a multiplier to the AdditionalMultiplier value
        /// </summary>
        /// <param name="deltaMultiplier">Delta multiplier to add.</param>
        protected virtual void AddScoreMultiplier(float deltaMultiplier)
        {
            // Each combo restarts the full countdown, so a steady stream of combos keeps the bonus
            // growing.
            AdditionalScoreMultiplier += deltaMultiplier;
            CurrentTimeToResetMultipliers = TimeToResetAdditionalMultipliers;
        }

        /// <summary>
        /// Adds a multiplier to the AdditionalMultiplier value
        /// </summary>
        /// <param name="deltaMultiplier">Delta multiplier to add.</param>
        protected virtual void AddCoinMultiplier(float deltaMultiplier)
        {
            // This also restarts the shared countdown, so collecting coins can prolong a score
            // combo as well.
            AdditionalCoinMultiplier += deltaMultiplier;
            CurrentTimeToResetMultipliers = TimeToResetAdditionalMultipliers;
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// Called when the HandleOnEnemyDied event is called by the enemies.
        /// Can be overrided increase Score when an enemy is killed.
        /// </summary>
        /// <param name="enemy">Enemy.</param>
        protected virtual void HandleOnEnemyDied(DestructibleObject enemy)
        {
            // The multiplier is read before the combo is added, so the first defeat scores at the
            // base rate, e.g. 150 × 1.0, and the next at 1.1.
            if (enemy != null)
            {
                // Add Score and multiplier
                AddScore(enemy.ScorePerDefeated, GetRealScoreMultiplier());
                // Add the multiplier combo
                AddScoreMultiplier(ScoreMultiplierCombo);
            }
        }

        /// <summary>
        /// Called when the HandleOnEnemyAvoided event is called by the enemies.
        /// Can be overrided increase Score when an enemy is avoided.
        /// </summary>
        /// <param name="enemy">Enemy.</param>
        protected virtual void HandleOnEnemyAvoided(DestructibleObject enemy)
        {
            if (enemy != null)
            {
                // Avoiding an enemy also counts toward the combo and restarts the reset timer.
                AddScore(enemy.ScorePerAvoided, GetRealScoreMultiplier());
                // Add the multiplier combo
                AddScoreMultiplier(ScoreMultiplierCombo);
            }
        }

        #endregion

        #region EVENTS HANDLERS

        /// <summary>
        /// Binds the events.
        /// </summary>
        protected virtual void BindEvents()
        {
            // The events are static, so each enabled manager must balance this with UnBindEvents
            // or its handlers stay attached to the class.
            DestructibleObject.OnDied += HandleOnEnemyDied;
            DestructibleObject.OnAvoided += HandleOnEnemyAvoided;
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        protected virtual void UnBindEvents()
        {
            DestructibleObject.OnDied -= HandleOnEnemyDied;
            DestructibleObject.OnAvoided -= HandleOnEnemyAvoided;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Update the Score to the one indicated.
        /// </summary>
        /// <param name="newScore">New score.</param>
        public virtual void UpdateScore(float newScore)
        {
            // Sets the score outright with no clamping; only the UI getters hide negative values.
            Score = newScore;

            if (OnScoreUpdated != null)
            {
                OnScoreUpdated(Score);
            }
        }

        /// <summary>
        /// Update the Coins to the ones indicated.
        /// </summary>
        /// <param name="newCoins">New coins.</param>
        public virtual void UpdateCoins(float newCoins)
        {
            // Coins are stored as a float so fractional multipliers keep their value, e.g. 10 ×
            // 1.1 = 11.
            Coins = newCoins;

            if (OnCoinsUpdated != null)
            {
                OnCoinsUpdated(Coins);
            }
        }

        /// <summary>
        /// Collects coins and updates the score.
        /// </summary>
        /// <param name="coinsCount">Coins count in the collectible.</param>
        /// <param name="multiplier">Score multiplier.</param>
        public virtual void CollectCoins(float coinsCount, float multiplier = 1f)
        {
            // If Coin is more than zero
            if (coinsCount > 0f)
            {
                // Apply multiplier if this is enabled
                if (UseCoinMultiplier)
                {
                    // With UseCoinMultiplier off the passed multiplier is ignored and the raw
                    // count is added.
                    coinsCount *= multiplier;
                }

                // Update total
                float totalCoins = Coins + coinsCount;
                UpdateCoins(totalCoins);
            }
        }

        /// <summary>
        /// Add the amount to the total Score.
        /// </summary>
        /// <param name="scoreToAdd">Amount of the score of the object to get.</param>
        /// <param name="multiplier">Score multiplier.</param>
        public virtual void AddScore(float scoreToAdd, float multiplier = 1f)
        {
            // If Score is more than zero
            if (scoreToAdd > 0f)
            {
                // Apply multiplier if this is enabled
                if (UseScoreMultiplier)
                {
                    // Zero and negative amounts are ignored, so the score can never be lowered
                    // through AddScore.
                    scoreToAdd *= multiplier;
                }

                // Update total
                float totalScore = Score + scoreToAdd;
                UpdateScore(totalScore);
            }
        }

        /// <summary>
        /// Collects a collectible object. Depending on its type, it will add score, coins, et
        /// </summary>
        /// <param name="collectible">Collectible item.</param>
        public virtual void CollectObject(Collectible collectible)
        {
            if (collectible != null)
            {
                switch (collectible.CollectibleType)
                {
                    case CollectibleType.Coin:
                    case CollectibleType.BonusCoin:
                        // Coins go through the coin multiplier, which grows only through
                        // AddCoinMultiplier; enemy combos raise the score multiplier only.
                        CollectCoins(collectible.Amount, GetRealCoinMultiplier());
                        break;
                    default:
                        // Defaults to CollectedObject
                        AddCollectedObject(collectible);
                        break;
                }

                // Handle event
                if (OnCollectibleCollected != null)
                {
                    // Raised for every non-null collectible, coins included, after the totals have
                    // been updated.
                    OnCollectibleCollected(collectible);
                }
            }
        }

        /// <summary>
        /// Gets a list of collected objects by type
        /// </summary>
        /// <returns>The collected objects of type.</returns>
        /// <param name="type">Type.</param>
        public virtual List<Collectible> GetCollectedObjectsOfType(int type)
        {
            // Returns an empty list rather than null when the type is missing; that list is not
            // stored.
            List<Collectible> objects = new List<Collectible>();

            if (CollectedObjects != null && CollectedObjects.Count > 0)
            {
                if (CollectedObjects.ContainsKey(type))
                {
                    List<Collectible> existentCols = CollectedObjects[type];

                    if (existentCols != null)
                    {
                        // Returns the stored list itself, so changes made by callers change
                        // CollectedObjects.
                        objects = existentCols;
                    }
                }
            }

            return objects;
        }

        /// <summary>
        /// Adds a collectible to the list
        /// </summary>
        /// <param name="collectedObject">Collected object.</param>
        public virtual void AddCollectedObject(Collectible collectedObject)
        {
            if (collectedObject != null)
            {
                int type = collectedObject.CollisionReceiverType;
                // Never null, so the null check below never runs; the list is either the stored
                // one or a new empty one.
                List<Collectible> existentCols = GetCollectedObjectsOfType(type);

                if (existentCols == null)
                {
                    existentCols = new List<Collectible>();
                }

                existentCols.Add(collectedObject);

                // Writing it back matters only for a new type's list, since an existing list was
                // already changed in place.
                CollectedObjects[type] = existentCols;
            }
        }

        #endregion

        #region GETTERS

        /// <summary>
        /// Gets the score in string format for the UI
        /// </summary>
        /// <returns>The score.</returns>
        public virtual string GetUIScore()
        {
            float score = Score;

            // Put a zero is the number is negative
            if (score < 0)
            {
                score = 0;
            }

            // The cast truncates, e.g. 179.9 shows as "179".
            string scoreString = ((int)score).ToString();

            return scoreString;
        }

        /// <summary>
        /// Gets the coins in string format for the UI
        /// </summary>
        /// <returns>The coins.</returns>
        public virtual string GetUICoins()
        {
            float coins = Coins;
            // Put a zero is the number is negative
            if (coins < 0)
            {
                coins = 0;
            }

            // Truncates like GetUIScore, so 10.9 coins show as "10".
            string coinsString = ((int)coins).ToString();

            return coinsString;
        }

        #endregion
    }
}

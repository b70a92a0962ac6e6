/*
 * Shows one level goal on the HUD. It counts progress toward an objective, renders it as a number
 * or a localized sentence, and switches to an accomplished state. Init resolves the
 * MissionController from WinConditionData and then loads the target count and icon, in that order
 * because the load can read the controller. Mission updates and completions for that same
 * controller, the all-missions-completed event and language changes all lead to
 * WinConditionUpdated or UpdateWinConditionText. IsActive gates every refresh and stays false
 * after the goal is shown as accomplished, until a forced Init.
 */
using UnityEngine;
using System;
using SmartLocalization;
using UnityEngine.UI;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
    public class UIWinConditionController : UIBaseController
    {
        /// <summary>
        /// Localization keys for enemy-specific goal sentences; CheckSpriteForEnemyType assigns one
        /// of these to NotCounterTextKey by map and enemy type.
        /// </summary>
        public const string GOAL_DEFEAT_HOVERBOT_KEY = "LEVEL_INFO_GOAL_0004";
        public const string GOAL_DEFEAT_FLYINGBOT_KEY = "LEVEL_INFO_GOAL_0005";
        public const string GOAL_DEFEAT_SHOOTINGBOT_KEY = "LEVEL_INFO_GOAL_0003";
        public const string GOAL_DEFEAT_TEDYBEAR_KEY = "LEVEL_INFO_GOAL_0006";
        public const string GOAL_DEFEAT_FLYINGBOOKS_KEY = "LEVEL_INFO_GOAL_0007";
        public const string GOAL_DEFEAT_GIANTBEARS_KEY = "LEVEL_INFO_GOAL_0008";
        public const string GOAL_DEFEAT_GORILLAS_KEY = "LEVEL_INFO_GOAL_0009";
        public const string GOAL_DEFEAT_COWS_KEY = "LEVEL_INFO_GOAL_0010";

        /// <summary>
        /// Default animator triggers, copied into the editable IdleTriggerName and
        /// CompletedTriggerName fields.
        /// </summary>
        public const string IDLE_TRIGGER_NAME = "in";
        public const string COMPLETED_TRIGGER_NAME = "complete";
        /// <summary>
        /// When true and WinConditionData is set, the target and icon come from WinConditionData
        /// instead of the mission state, and CheckWinCondition does not complete the goal itself.
        /// </summary>
        public bool UseWinConditionData = true;
        /// <summary>
        /// Selects between plain numeric text and a localized sentence built from
        /// NotCounterTextKey.
        /// </summary>
        public bool IsCounter = true;
        public Text WinConditionText;
        public Image WinConditionImage;
        public Animator Animator;
        public string IdleTriggerName = IDLE_TRIGGER_NAME;
        public string CompletedTriggerName = COMPLETED_TRIGGER_NAME;
        public List<Sprite> EnemiesAdventureSprites;
        public List<Sprite> EnemiesSprites;

        public bool CompleteWithAnimation = false;
        /// <summary>
        /// Target count for the goal, overwritten by LoadWinCondition from the win-condition data
        /// or the mission state.
        /// </summary>
        public float ObjectiveCount = 0;
        /// <summary>
        /// When set, the displayed number is the remaining count (target minus progress) rather
        /// than the progress itself.
        /// </summary>
        public bool IsDecremental = false;
        public bool ShowTotalCount = false;
        public string NotCounterTextKey;
        public RectTransform AccomplishedContainer;
        public MissionController MissionController { get; set; }
        public WinConditionData WinConditionData { get; set; }

        /// <summary>
        /// Progress read from the mission state, clamped to zero or more.
        /// </summary>
        protected float CurrentObjectiveCount = 0;
        /// <summary>
        /// Cleared when the goal is shown as accomplished, which stops any further text and count
        /// updates.
        /// </summary>
        protected bool IsActive = false;

        public override void Init(bool forceLoad = false)
        {
            // Runs once unless forceLoad is set; a forced reload also reactivates a goal that was
            // already accomplished.
            if (!IsInitialized || forceLoad)
            {
                IsActive = true;
                // Must come before LoadWinCondition, which falls back to MissionController when
                // win-condition data is not used.
                LoadMissionController();
                LoadWinCondition();
                base.Init(forceLoad);
            }
        }

        public override void InitControllers(bool forceLoad = false)
        {
            if (Animator == null)
            {
                Animator = gameObject.GetComponentInHierarchy<Animator>(true, false);
            }

            if (Animator != null)
            {
                Animator.enabled = true;
                Animator.SetTrigger(IdleTriggerName);
            }

            // Draws the initial text and checks completion right away, so a goal already met at
            // setup is shown as accomplished at once.
            WinConditionUpdated();
        }

        public override void BindEvents()
        {
            MissionManager.OnMissionCompleted += HandleOnMissionCompleted;
            MissionManager.OnMissionUpdated += HandleOnMissionUpdated;
            MissionManager.OnAllMissionsCompleted += HandleOnAllMissionCompleted;

            base.BindEvents();
            SmartLocalization.LanguageManager languageManager = SmartLocalization.LanguageManager.Instance;
            // Re-renders the text when the language changes, so a localized goal sentence follows
            // the new language.
            languageManager.OnChangeLanguage += HandleOnChangeLanguage;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();
            MissionManager.OnMissionCompleted -= HandleOnMissionCompleted;
            MissionManager.OnMissionUpdated -= HandleOnMissionUpdated;
            MissionManager.OnAllMissionsCompleted -= HandleOnAllMissionCompleted;

            // Only unsubscribes when a language manager instance exists, so teardown does not
            // require one to be present.
            if (SmartLocalization.LanguageManager.HasInstance)
            {
                SmartLocalization.LanguageManager.Instance.OnChangeLanguage -= HandleOnChangeLanguage;
            }
        }

        /// <summary>
        /// Calls to a function to update the current objective count, update the win condition value and check if that value means it was completed.
        /// </summary>
        public virtual void WinConditionUpdated()
        {
            if (IsActive)
            {
                // Order matters: the count is refreshed before the text that shows it and before
                // the completion check that reads the mission.
                UpdateObjectiveCount();
                UpdateWinConditionText();
                CheckWinCondition();
            }
        }

        /// <summary>
        /// Function used to update the current Win Condition text.
        /// </summary>
        public virtual void UpdateWinConditionText()
        {
          if (WinConditionText != null && IsActive)
          {
            string newText = GetWinConditionText();
            // Localized sentences go through the language manager's ChangeTextValue, while a
            // counter is written directly since a number needs no translation.
            if(!this.IsCounter)
            {
                Ben10GameManager.Instance.LanguageManager.ChangeTextValue( newText, this.WinConditionText, false );
            }
            else
            {
              WinConditionText.text = newText;
            }
            }
        }

        /// <summary>
        /// Function used to update the current Objective Count for the Win Condition.
        /// </summary>
        /// <returns>The new value for the CurrentObjectiveCount</returns>
        public virtual float UpdateObjectiveCount()
        {
            if (this.UseWinConditionData && WinConditionData != null)
            {
                // With win-condition data in use, the count is reset to zero here rather than read
                // from the mission state.
                this.CurrentObjectiveCount = 0;
            }
            else if (MissionController != null && MissionController.MissionState != null)
            {
                CurrentObjectiveCount = MissionController.MissionState.CurrentObjectiveCount;
            }
            // Clamps negative values so the display never shows a count below zero.
            if (CurrentObjectiveCount < 0)
            {
                CurrentObjectiveCount = 0;
            }
            return CurrentObjectiveCount;
        }

        /// <summary>
        /// Function used to build the Win Condition text, either as a counter or from the "NotCounterTextKey" text.
        /// </summary>
        public virtual string GetWinConditionText()
        {
            // The default text is the progress rounded to the nearest integer, e.g. 2.6 becomes
            // "3".
            string text = Mathf.RoundToInt(CurrentObjectiveCount).ToString();
            // The counter branch is also taken when no NotCounterTextKey is set, so a non-counter
            // goal without a key still shows a number.
            if(this.IsCounter || string.IsNullOrEmpty(this.NotCounterTextKey))
            {
              if (IsDecremental)
              {
                // Example: target 10 and progress 3 give "7"; progress above the target is clamped
                // to "0".
                int currentValue = Mathf.RoundToInt(ObjectiveCount - CurrentObjectiveCount);
                if (currentValue < 0)
                {
                  currentValue = 0;
                }
                text = currentValue.ToString();
              }
              if (ShowTotalCount)
              {
                // Appends the target, so the example above shows "7/10"; a fractional target
                // prints with its decimals.
                text = text + "/" + ObjectiveCount;
              }
            }
            else
            {

              string textSrc = Singleton<Ben10LanguageManager>.Instance.GetTextValue( this.NotCounterTextKey );
              if (string.IsNullOrEmpty(textSrc))
              {
                // A missing translation falls back to the key itself as the format string.
                textSrc = this.NotCounterTextKey;
              }
              try
              {
                // The target count fills placeholder {0}; a malformed format string throws a
                // FormatException, which is logged, and the unformatted sentence is shown instead.
                text = string.Format( textSrc, this.ObjectiveCount );
              }
              catch ( Exception e )
              {
                Debug.LogException( e );
                text = textSrc;
              }
            }
            return text;
        }

        /// <summary>
        /// Function used to check if the current ObjectiveCount is the same, as the WinObjective, in which then the win condition was accomplished.
        /// </summary>
        /// <returns>True if it was accomplished</returns>
        public virtual bool CheckWinCondition()
        {
            // Only the path that reads the mission controller can complete the goal here; with
            // win-condition data this method just reports the current state.
            if (IsActive && !UseWinConditionData)
            {
                // We are using legacy WinCondition, we need the missionController
                if (MissionController != null && MissionController.IsCompleted())
                {
                    IsActive = false;
                    ShowWinConditionAccomplished();
                }
            }
            // True once the goal has been marked accomplished, whether in this call or earlier.
            return !IsActive;
        }

        /// <summary>
        /// Function used to hide this object and/or show the "Accomplished" object.
        /// </summary>
        public virtual void ShowWinConditionAccomplished()
        {
            // With CompleteWithAnimation the completed trigger replaces the direct toggling of the
            // accomplished container and the text.
            if (CompleteWithAnimation && Animator != null)
            {
                Animator.enabled = true;
                Animator.SetTrigger(CompletedTriggerName);
            }
            else
            {
                if (AccomplishedContainer != null)
                {
                    AccomplishedContainer.gameObject.SetActive(true);
                }
                if (WinConditionText != null)
                {
                    WinConditionText.gameObject.SetActive(false);
                }
            }
            // Set in both branches, so later updates leave the accomplished display untouched.
            IsActive = false;
        }

        /// <summary>
        /// Function used to load the mission controller for use in this class.
        /// </summary>
        protected virtual void LoadMissionController()
        {
            // Looks up the mission controller matching WinConditionData; this happens even when
            // UseWinConditionData is false.
            MissionController = Ben10GameManager.Instance.MissionManager.GetMissionControllerByType(WinConditionData);
        }

        /// <summary>
        /// Function used to return the win condition type for this UI Win Condition.
        /// </summary>
        /// <returns>Returns the Ben10Type for the win condition of this controller</returns>
        protected virtual Ben10WinConditionType GetWinConditionType()
        {
            return Ben10WinConditionType.None;
        }

        /// <summary>
        /// Function to load the Win Condition values for use in this controller.
        /// </summary>
        protected virtual void LoadWinCondition()
        {
            // Progress restarts at zero on each load, so a forced Init begins counting afresh.
            CurrentObjectiveCount = 0;
            if (this.UseWinConditionData && WinConditionData != null)
            {
                ObjectiveCount = WinConditionData.Quantity;
                LoadWinConditionImage(WinConditionData);
            }
            else if (MissionController != null)
            {
                // Mission path: the target comes from the mission state and the icon from the
                // mission's own condition data.
                ObjectiveCount = MissionController.MissionState.ObjectiveCount;
                LoadWinConditionImage(MissionController.MissionData);
            }
        }

        /// <summary>
        /// Function used to load the Win Condition Image for use in this controller.
        /// </summary>
        /// <param name="condData">The Condition data that the mission/Win Condition it's based upon.</param>
        protected virtual void LoadWinConditionImage(WinConditionData condData)
        {
            if (condData != null)
            {
                // Type is stored as an int, so the enum values are cast to match; other types
                // leave the image unchanged.
                switch (condData.Type)
                {
                    case (int)Ben10WinConditionType.KillEnemies:
                        {
                            CheckSpriteForAdventure();
                            break;
                        }
                    case (int)Ben10WinConditionType.KillEnemiesByType:
                        {
                            CheckSpriteForEnemyType();
                            break;
                        }
                    default: { break; }
                }
            }
        }

        /// <summary>
        /// Handler for when a mission is updated, this updates all win conditions.
        /// </summary>
        /// <param name="missionController">The mission controller that has been updated.</param>
        protected virtual void HandleOnMissionUpdated(MissionController missionController)
        {
            // Events for other missions are ignored; only the controller this goal was bound to
            // triggers a refresh.
            if (missionController != null && this.MissionController != null && missionController.Equals(this.MissionController))
            {
                WinConditionUpdated();
            }
        }

        /// <summary>
        /// Handler for when a mission has been completed, this updates the win condition.
        /// </summary>
        /// <param name="missionController">The mission controller that has been completed.</param>
        protected virtual void HandleOnMissionCompleted(MissionController missionController)
        {
            if (missionController != null && MissionController != null && missionController.Equals(MissionController))
            {
                WinConditionUpdated();
            }
        }

        /// <summary>
        /// Handler for when all missions are completed.
        /// </summary>
        protected virtual void HandleOnAllMissionCompleted()
        {
            // Not filtered by mission, so every win-condition display refreshes when all missions
            // finish.
            WinConditionUpdated();
        }

        public virtual void CheckSpriteForAdventure()
        {
            string currentLevelID = Ben10GameManager.Instance.GetCurrentLevelId();
            // When no level ID is set yet, the next level to play is used to pick the icon
            // instead.
            if ( string.IsNullOrEmpty(currentLevelID) )
            {
              currentLevelID = Ben10GameManager.Instance.GetNextLevelIdToPlay();
            }

            if (!string.IsNullOrEmpty( currentLevelID ))
            {
                MapData data = Ben10GameManager.Instance.MapManager.GetMapDataByLevelId(currentLevelID);

                if (data != null && EnemiesAdventureSprites != null && EnemiesAdventureSprites.Count > 0)
                {
                    // Map ID "0" picks the first adventure sprite and "1" the second; any other
                    // map keeps the current image.
                    if (data.Id == "0")
                    {
                        WinConditionImage.overrideSprite = EnemiesAdventureSprites[0];
                    }
                    else if (data.Id == "1")
                    {
                        WinConditionImage.overrideSprite = EnemiesAdventureSprites[1];
                    }
                }
            }
        }


        public virtual void CheckSpriteForEnemyType()
        {
            string currentLevelID = Ben10GameManager.Instance.GetCurrentLevelId();
            if ( string.IsNullOrEmpty(currentLevelID) )
            {
              currentLevelID = Ben10GameManager.Instance.GetNextLevelIdToPlay();
            }
            // Only the first valid enemy type decides the icon and goal sentence, and
            // WinConditionData has to be a Ben10WinConditionData for this cast to yield a value.
            int enemyType = (WinConditionData as Ben10WinConditionData).ValidEnemyTypes[0];

            if (!string.IsNullOrEmpty( currentLevelID ))
            {
                MapData data = Ben10GameManager.Instance.MapManager.GetMapDataByLevelId(currentLevelID);

                if (data != null && EnemiesSprites != null && EnemiesSprites.Count > 0)
                {
                    // we are in Bubble City
                    if (data.Id == "0")
                    {
                        // Each map and enemy-type pair selects a sprite index and the matching
                        // goal key; unmatched types leave both unchanged.
                        if( enemyType == (int)EnemyTypeEnum.Base )
                        {
                          // HoverBot
                          WinConditionImage.overrideSprite = EnemiesSprites[0];
                          NotCounterTextKey = GOAL_DEFEAT_HOVERBOT_KEY;
                        }
                        else if( enemyType == (int)EnemyTypeEnum.Flyer )
                        {
                          // Flying Bot
                          WinConditionImage.overrideSprite = EnemiesSprites[1];
                          NotCounterTextKey = GOAL_DEFEAT_FLYINGBOT_KEY;
                        }
                        else if( enemyType == (int)EnemyTypeEnum.BaseShooter )
                        {
                          //Shooting Bot
                          WinConditionImage.overrideSprite = EnemiesSprites[2];
                          NotCounterTextKey = GOAL_DEFEAT_SHOOTINGBOT_KEY;
                        }
                    }
                    // we are in Monsters Valley
                    else if (data.Id == "1")
                    {
                        // Map "1" has sprites only for base and flyer enemies, at indices 3 and 4.
                        if( enemyType == (int)EnemyTypeEnum.Base )
                        {
                          // TedyBear
                          WinConditionImage.overrideSprite = EnemiesSprites[3];
                          NotCounterTextKey = GOAL_DEFEAT_TEDYBEAR_KEY;
                        }
                        else if( enemyType == (int)EnemyTypeEnum.Flyer )
                        {
                          // FlyingBooks
                          WinConditionImage.overrideSprite = EnemiesSprites[4];
                          NotCounterTextKey = GOAL_DEFEAT_FLYINGBOOKS_KEY;
                        }
                    }
                }

                this.GetWinConditionText();
            }
        }


        protected virtual void HandleOnChangeLanguage(SmartLocalization.LanguageManager languageManager)
        {
            // Any language switch re-renders the current goal text.
            UpdateWinConditionText();
        }
    }
}

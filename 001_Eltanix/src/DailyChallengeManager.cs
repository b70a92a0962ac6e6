/*
 * Tracks items collected for a daily challenge and grants one prize from a fixed rotation once
 * enough items are held and the cooldown since the last reward has passed. Collected items and
 * prizes are stored in PlayerPrefs as comma-joined strings, and the last reward time as a
 * formatted date. Pickups arrive through ScoreManager.OnCollectibleCollected and pass through the
 * ItemCollected overloads from GameObject to component to id, where validation, saving and the
 * OnItemCollected event happen. Init loads the saved state, and Reward has to be called to turn a
 * completed set into a prize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class DailyChallengeManager : Singleton<DailyChallengeManager>
    {
        #region Constants

        protected const string PREF_LAST_REWARD = "dc_last";
        protected const string PREF_COLLECTED_ITEMS = "dc_items";
        protected const string PREF_COLLECTED_PRIZES = "dc_prizes";
        /// <summary>
        /// Used both to write and to parse the stored time; if it changes, ParseExact throws on
        /// values saved in the old format.
        /// </summary>
        protected const string LAST_REWARD_TIME_FORMAT = "MM/dd/yyyy HH:mm:ss";

        #endregion

        #region Events

        public static event Action<string> OnItemCollected;

        #endregion

        #region Fields

        public List<string> Prizes;
        public List<string> ValidItems;

		/// <summary>
		/// Either threshold is enough. Since one day is longer than 18 hours, with these defaults
		/// the 18 hour limit is the one that decides.
		/// </summary>
		public int MinDaysToReward = 1;
		public int MinHoursToReward = 18;

		/// <summary>
		/// Compared against the count of entries in CollectedItems, duplicates included.
		/// </summary>
		public int MinCollectedToReward = 5;

		#endregion

		#region Properties

		public List<string> CollectedItems { get; protected set; }
        public List<string> CollectedPrizes { get; protected set; }

        public bool IsInitialized { get; protected set; }

		#endregion

		#region Init

		/// <summary>
		/// Runs once unless forced; a forced call replaces the in-memory lists and reloads them
		/// from PlayerPrefs.
		/// </summary>
		public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;
                CollectedItems = new List<string>();
                CollectedPrizes = new List<string>();
                this.LoadLocalData();
            }
        }

		protected virtual void OnEnable()
		{
            BindEvents();
        }

        protected virtual void OnDisable()
        {
            UnBindEvents();
        }

        protected virtual void BindEvents()
        {
            ScoreManager.OnCollectibleCollected += HandleOnCollectibleCollected;
        }
        protected virtual void UnBindEvents()
        {
            ScoreManager.OnCollectibleCollected -= HandleOnCollectibleCollected;
        }


		/// <summary>
		/// If the cooldown has not yet passed, items saved since the last reward are discarded both
		/// in memory and in PlayerPrefs, so a new set only starts counting once the challenge is
		/// available again.
		/// </summary>
		protected virtual void LoadLocalData()
		{
            if (IsDailyChallengeAvailable())
            {
                CollectedItems = this.LoadCollectedItems();
            }
            else
            {
                this.ClearCollectedItems();
                CollectedItems = new List<string>();                
            }
            CollectedPrizes = this.LoadCollectedPrizes();
		}

        /// <summary>
        /// With no saved value it returns DateTime.MinValue, which makes the challenge available
        /// immediately.
        /// </summary>
        protected virtual DateTime LoadLastRewardTime()
        {
            DateTime dateTime = DateTime.MinValue;
            string dateTimeString = PlayerPrefs.GetString(PREF_LAST_REWARD, null);
            if (!string.IsNullOrEmpty(dateTimeString))
            {
                dateTime = DateTime.ParseExact(dateTimeString, LAST_REWARD_TIME_FORMAT, null);
            }
            return dateTime;
        }

		/// <summary>
		/// Splits on commas, so an id containing a comma would come back as two ids.
		/// </summary>
		protected virtual List<string> LoadCollectedItems()
		{
            List<string> result = new List<string>();
            string collectedItemsString = PlayerPrefs.GetString(PREF_COLLECTED_ITEMS, null);
            if (!string.IsNullOrEmpty(collectedItemsString))
            {
                string[] items = collectedItemsString.Split(',');
                if (items != null && items.Length > 0)
                {
                    result.AddRange(items);
                }
            }
            return result;
        }
        protected virtual List<string> LoadCollectedPrizes()
        {
            List<string> result = new List<string>();
            string collectedPrizesString = PlayerPrefs.GetString(PREF_COLLECTED_PRIZES, null);
            if (!string.IsNullOrEmpty(collectedPrizesString))
            {
                string[] items = collectedPrizesString.Split(',');
                if (items != null && items.Length > 0)
                {
                    result.AddRange(items);
                }
            }
            return result;
        }
		protected virtual void ClearCollectedItems()
		{
            if (CollectedItems != null)
            {
                CollectedItems.Clear();
            }
            PlayerPrefs.DeleteKey(PREF_COLLECTED_ITEMS);
        }
        protected virtual void ClearCollectedPrizes()
        {
            if (CollectedPrizes != null)
            {
                CollectedPrizes.Clear();
            }
            PlayerPrefs.DeleteKey(PREF_COLLECTED_PRIZES);
        }

		/// <summary>
		/// Example: a reward saved 20 hours ago gives Days 0 and TotalHours 20, which passes the 18
		/// hour test.
		/// </summary>
		protected virtual bool CanShowDailyChallenge(DateTime lastRewardTime)
		{
            bool result = false;
            DateTime now = DateTime.Now;
            TimeSpan diff = now - lastRewardTime;
            if (diff.Days >= this.MinDaysToReward || diff.TotalHours >= this.MinHoursToReward)
            {
                result = true;
            }
            return result;
        }
        #endregion

        #region DailyChallengeManager

        public virtual void ItemCollected(GameObject go)
        {
            if (go != null)
            {
                DailyChallengeCollectible itemCollectible = ElvaLia.GameObjectUtils.GetComponentInHierarchy<DailyChallengeCollectible>(go, true, true);
                this.ItemCollected(itemCollectible);
            }
        }
        public virtual void ItemCollected(DailyChallengeCollectible collectible)
        {
            if (collectible != null)
            {
                this.ItemCollected(collectible.GetId());
            }
        }
		/// <summary>
		/// Duplicates are not rejected, and CleanCollectedItems is empty in this class, so one id
		/// collected five times meets the default MinCollectedToReward of 5. Each accepted pickup
		/// is saved immediately, so the list survives a restart.
		/// </summary>
		public virtual void ItemCollected(string itemId)
		{
            if (CollectedItems == null)
            {
                CollectedItems = new List<string>();
            }
            if(IsValid(itemId))
            {
				CollectedItems.Add(itemId);
				CleanCollectedItems();

				this.SaveCollectedItems();

				this.RaiseOnItemCollected(itemId);
			}
		}

        protected virtual bool IsCompleted()
        {
            bool result = false;
            if(CollectedItems != null && CollectedItems.Count >= MinCollectedToReward)
            {
                result = true;
            }
            return result;
        }

        public virtual bool IsDailyChallengeAvailable()
        {
            return this.CanShowDailyChallenge(this.LoadLastRewardTime());
        }

        /// <summary>
        /// Needs both a completed set and an open cooldown; otherwise the call has no effect.
        /// </summary>
        public virtual void Reward()
        {
            bool isCompleted = this.IsCompleted();
			if (isCompleted && this.IsDailyChallengeAvailable())
			{
				this.StartRewardProcess();
			}
		}

        /// <summary>
        /// Grants the prize through the store, records it and saves the reward time before clearing
        /// the collected items. With no prize list, nothing changes and a warning is logged.
        /// </summary>
        protected virtual void StartRewardProcess()
        {
            string nextPrizeId = this.GetNextPrizeId();

            if(nextPrizeId != null)
            {
                Ben10GameManager.Instance.Ben10StoreManager.BuyItem(nextPrizeId, true);
                CollectedPrizes.Add(nextPrizeId);
                SaveReward();
                ClearCollectedItems();
                Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.Reward, false);
            }
            else
            {
                Debug.LogWarning("[DailyChallengeManager] Unable to get the prize id");
            }
        }

		/// <summary>
		/// Writes the current time and the prize list. Entries after the first are joined with
		/// commas and empty ones are skipped, so A, empty, B is saved as A,B.
		/// </summary>
		protected virtual void SaveReward()
		{
            string rewardTime = DateTime.Now.ToString(LAST_REWARD_TIME_FORMAT);
            PlayerPrefs.SetString(PREF_LAST_REWARD, rewardTime);

            string collectedItems = string.Empty;
            if(CollectedPrizes != null && CollectedPrizes.Count > 0)
            {
                collectedItems = CollectedPrizes[0];
                for(int i = 1, iMax = CollectedPrizes.Count; i < iMax; i++)
                {
                    string item = CollectedPrizes[i];
                    if(!string.IsNullOrEmpty(item))
                    {
                        if(!string.IsNullOrEmpty(collectedItems))
                        {
                            collectedItems += ",";
                        }
                        collectedItems += item;
                    }
                }
            }

			PlayerPrefs.SetString(PREF_COLLECTED_PRIZES, collectedItems);
		}
		/// <summary>
		/// Uses the same joining rule as SaveReward, writing to the items key.
		/// </summary>
		public virtual void SaveCollectedItems()
		{
            string collectedItems = string.Empty;
			if (CollectedItems != null && CollectedItems.Count > 0)
			{
				collectedItems = CollectedItems[0];
				for (int i = 1, iMax = CollectedItems.Count; i < iMax; i++)
				{
					string item = CollectedItems[i];
					if (!string.IsNullOrEmpty(item))
					{
						if (!string.IsNullOrEmpty(collectedItems))
						{
							collectedItems += ",";
						}
						collectedItems += item;
					}
				}
			}

			PlayerPrefs.SetString(PREF_COLLECTED_ITEMS, collectedItems);
		}

        /// <summary>
        /// Hands out prizes in list order and wraps around. With three prizes and three already
        /// collected, the record is cleared and the first prize is returned again; with one
        /// collected, it returns the second.
        /// </summary>
        protected virtual string GetNextPrizeId()
        {
            string result = null;
            int collectedCount = 0;
			if (CollectedPrizes != null && CollectedPrizes.Count > 0)
			{
                collectedCount = CollectedPrizes.Count;
            }

            if(collectedCount >= 0)
            {
                if(Prizes != null && Prizes.Count > 0)
                {
                    if(Prizes.Count <= collectedCount)
                    {
                        ClearCollectedPrizes();
                        CollectedPrizes = new List<string>();
                        collectedCount = 0;
                    }

                    result = Prizes[collectedCount];
                }
            }

            return result;
        }

		/// <summary>
		/// An empty or missing ValidItems list accepts any non-empty id; otherwise only listed ids
		/// are accepted.
		/// </summary>
		public virtual bool IsValid(string itemId)
		{
            bool result = !string.IsNullOrEmpty(itemId);
            if(!string.IsNullOrEmpty(itemId) && ValidItems != null && ValidItems.Count > 0)
            {
                result = ValidItems.Contains(itemId);
            }
            return result;
		}

        #endregion

		#region Event Handlers
        /// <summary>
        /// Passes on only collectibles of the DailyChallenge type.
        /// </summary>
        protected virtual void HandleOnCollectibleCollected(Collectible collectible)
        {
            if(collectible != null && collectible.CollectibleType == (int)CollectibleType.DailyChallenge)
            {
                this.ItemCollected(collectible.gameObject);
            }
        }

		protected virtual void RaiseOnItemCollected(string itemId)
		{
            if(OnItemCollected != null)
            {
                OnItemCollected(itemId);
            }
        }

		/// <summary>
		/// Empty in this class; it runs after each item is added and before the list is saved.
		/// </summary>
		protected virtual void CleanCollectedItems()
		{
		}
		#endregion
	}
}

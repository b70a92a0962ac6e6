using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Chest reward window: lists the items won from the chests opened at the end of the level (already
    /// granted by the ChestManager) with one copy of ItemTemplate each. Collect() empties the reward
    /// list, raises OnRewardCollected, closes, and reopens the pop-up named in PREVIOUS_POPUP.
    /// </summary>
    public class UI_RewardScreenController : UIWindowController
    {
        public const string PREVIOUS_POPUP_PREF = "PREVIOUS_POPUP";
        public const string PREVIOUS_POPUP_LEVEL_COMPLETE = "Level_Complete";

        public static event Action OnRewardCollected;

        public UIStoreItem ItemTemplate;
        public Transform ItemsContainer;

        protected List<UIStoreItem> Items = new List<UIStoreItem>();

        public override void InitControllers(bool forceLoad = false)
        {
            base.InitControllers(forceLoad);

            List<StoreItemData> rewards = GetRewards();

            if (ItemTemplate != null)
            {
                ItemTemplate.gameObject.SetActive(false);
            }

            Transform container = ItemsContainer != null ? ItemsContainer : transform;
            for (int i = 0; i < rewards.Count && ItemTemplate != null; i++)
            {
                if (i >= Items.Count)
                {
                    UIStoreItem newItem = Instantiate(ItemTemplate);
                    newItem.transform.SetParent(container, false);
                    Items.Add(newItem);
                }
                Items[i].gameObject.SetActive(true);
                Items[i].StoreItemData = rewards[i];
                Items[i].Init(true);
            }
            for (int i = rewards.Count; i < Items.Count; i++)
            {
                Items[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Button handler.
        /// </summary>
        public virtual void Collect()
        {
            // Both lists are emptied so a rebuilt level complete window neither lists nor grants the chests again.
            Ben10GameManager.Instance.ChestManager.CleanRewardList();
            if (Ben10GameManager.Instance.Ben10ScoreManager != null)
            {
                Ben10GameManager.Instance.Ben10ScoreManager.RemoveChestsCollected();
            }

            if (OnRewardCollected != null)
            {
                OnRewardCollected();
            }

            string previousPopUp = PlayerPrefs.GetString(PREVIOUS_POPUP_PREF, string.Empty);
            PlayerPrefs.DeleteKey(PREVIOUS_POPUP_PREF);

            // Going back replaces this window on the pop-up stack (also when opened from the level complete
            // window's prize, which the level being finished tells); otherwise it just closes.
            if (previousPopUp == PREVIOUS_POPUP_LEVEL_COMPLETE || Ben10GameManager.Instance.IsGameFinished)
            {
                Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.LevelCompleted, true);
            }
            else
            {
                ClosePopUp(false);
            }
        }

        public override void BackButtonPressed(bool thereArePopUpsInQueue)
        {
            if (IsAffectedByBackButton)
            {
                Collect();
            }
        }

        protected virtual List<StoreItemData> GetRewards()
        {
            List<StoreItemData> rewards = new List<StoreItemData>();
            ChestManager chestManager = Ben10GameManager.Instance.ChestManager;

            if (chestManager != null && chestManager.RewardList != null)
            {
                foreach (ChestManager.ChestRewardData reward in chestManager.RewardList)
                {
                    if (reward != null && reward.Items != null)
                    {
                        foreach (StoreItemData item in reward.Items)
                        {
                            if (item != null)
                            {
                                rewards.Add(item);
                            }
                        }
                    }
                }
            }

            return rewards;
        }
    }
}

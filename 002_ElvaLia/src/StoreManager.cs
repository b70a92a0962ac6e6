/*
 * A singleton that loads the store catalogue and applies purchases to the player. Init caches the
 * GameManager's DataManager and PlayerManager, loads StoreData from the StoreData data controller,
 * then raises OnStoreLoadFinished. The getters read the cached Data and reload once if it is null.
 * BuyItem deducts the price through RemoveCoinsFromTotal and then grants the item through
 * ApplyBuyItem, which can recurse into the contents of groups and packs. Init must run before
 * buying, because those steps use the cached PlayerManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Tool used to handle the store.
    /// </summary>

    public class StoreManager : Singleton<StoreManager>
    {
        #region GLOBAL EVENTS

        public static event Action<bool> OnStoreLoadFinished;

        #endregion

        #region PROPERTIES

        public const string JSON_SECTION_TAG = "storeitems";

        public StoreData Data { get; protected set; }

        #endregion

        #region CLASS MEMBERS

        /// <summary>
        /// Cached from GameManager in Init and null until then. While it is null, LoadAllItems
        /// skips reading saved data.
        /// </summary>
        protected DataManager DataManager;

        protected PlayerManager PlayerManager;

        #endregion

        #region BASIC

        /// <summary>
        /// Initialize all data and values.
        /// Should be called after the Managers has been loaded or created.
        /// </summary>
        public virtual void Init(bool forceLoad = false)
        {
            DataManager = Singleton<GameManager>.Instance.DataManager;

            PlayerManager = Singleton<GameManager>.Instance.PlayerManager;

            // Force load
            LoadAllItems(forceLoad);

            // Raised with true even when no data was found, because LoadAllItems has no failure
            // result.
            RaiseOnStoreLoadFinished(true);
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Reloads only when nothing is loaded or forceLoad is set. Data is first replaced by an
        /// empty StoreData, so with no data manager, no controller or empty text the store ends up
        /// empty instead of keeping old items.
        /// </summary>
        protected StoreData LoadAllItems(bool forceLoad = false)
        {
            if (Data == null || forceLoad)
            {
                Data = new StoreData();

                string data = null;

                if (DataManager != null)
                {
                    // Calls the DataManager's Init before reading the store data controller.
                    DataManager.Init();

                    DataController controller = DataManager.GetDataController(DataController.DataControllerType.StoreData);

                    if (controller != null)
                    {
                        data = controller.Data;
                    }
                }

                if (!string.IsNullOrEmpty(data))
                {
                    // Deserialize returns null for JSON that is not a non-empty object, which
                    // leaves Data null; the getters then try loading again.
                    Data = Data.Deserialize(data);
                }
            }

            return Data;
        }


        /// <summary>
        /// Get a specific item's data
        /// </summary>
        /// <returns>The item.</returns>
        /// <param name="itemId">Item id.</param>
        public virtual StoreItemData GetItem(string itemId)
        {
            StoreItemData returnValue = null;

            // Unlike the other getters, this one does not reload when Data is null. It returns
            // null then, and also for an unknown id.
            if (Data != null && itemId != null)
            {
                if (Data.StoreItems.ContainsKey(itemId))
                {
                    returnValue = Data.StoreItems[itemId];
                }
            }

            return returnValue;
        }

        public virtual List<StoreItemData> GetAllItems()
        {
            List<StoreItemData> returnValue = null;

            // Error recovery: if data is null, load it
            if (Data == null)
            {
                LoadAllItems(true);
            }

            // Returns null, not an empty list, when the store has no items.
            if (Data != null && Data.StoreItems.Count > 0)
            {
                returnValue = new List<StoreItemData>();

                // All items
                foreach (StoreItemData playerData in Data.StoreItems.Values)
                {
                    returnValue.Add(playerData);
                }
            }

            return returnValue;
        }

        public virtual List<StoreItemData> GetItemsByType(int itemType)
        {
            List<StoreItemData> returnValue = null;

            // Error recovery: if data is null, load it
            if (Data == null)
            {
                LoadAllItems(true);
            }

            if (Data != null && Data.StoreItems.Count > 0)
            {
                returnValue = new List<StoreItemData>();

                // All items
                foreach (StoreItemData playerData in Data.StoreItems.Values)
                {
                    // Compares against the raw int, so callers pass a StoreItemType value cast to
                    // int.
                    if (playerData.Type == itemType)
                    {
                        returnValue.Add(playerData);
                    }
                }
            }

            return returnValue;
        }

        public virtual void BuyItem(StoreItemData ItemData)
        {
            // Null is ignored. Otherwise the price is deducted before the item is granted.
            if (ItemData != null)
            {
                RemoveCoinsFromTotal(ItemData);
                ApplyBuyItem(ItemData);
            }
        }

        public virtual void RemoveCoinsFromTotal(StoreItemData ItemData)
        {
            // In-app items deduct nothing here. Otherwise hard coins are charged when UseHardCoins
            // holds, so Price 0 and HardPrice 20 takes 20 hard coins; every other case charges
            // Price in soft coins.
            if (!ItemData.IsInApp())
            {
                if (ItemData.UseHardCoins())
                {
                    PlayerManager.Player.HardCoins -= ItemData.HardPrice;
                }
                else
                {
                    PlayerManager.Player.SoftCoins -= ItemData.Price;
                }
            }
        }

        public virtual void ApplyBuyItem(StoreItemData ItemData)
        {
            switch (ItemData.Type)
            {
                case (int)StoreItemType.SoftCoins:
                    PlayerManager.Player.SoftCoins += ItemData.Amount;
                    break;
                case (int)StoreItemType.HardCoins:
                    PlayerManager.Player.HardCoins += ItemData.Amount;
                    break;
                case (int)StoreItemType.Booster:
                    PlayerManager.AddBooster(ItemData.GameItemId);
                    break;
                case (int)StoreItemType.StoreItemsGroup:
                    // Grants one random Content entry. Random.Range with int bounds excludes the
                    // maximum, so a three-id list picks index 0, 1 or 2. An id that is not in the
                    // store grants nothing.
                    int index = UnityEngine.Random.Range(0, ItemData.Content.Count);
                    StoreItemData randomChildItem = GetItem(ItemData.Content[index]);
                    if (randomChildItem != null)
                    {
                        ApplyBuyItem(randomChildItem);
                    }
                    break;
                case (int)StoreItemType.Lives:
                    PlayerManager.Player.Lives += ItemData.Amount;
                    break;
                case (int)StoreItemType.AvatarImage:
                    // Only sets Owned on the passed instance; nothing is added to the player.
                    ItemData.Owned = true;
                    break;
                case (int)StoreItemType.Other:
                    PlayerManager.AddCollectibleItem(ItemData.GameItemId);
                    break;
                case (int)StoreItemType.AvatarPack:
                    // Applies every Content id in turn by calling ApplyBuyItem again, so a pack
                    // can hold coins, boosters or other packs. Ids missing from the store are
                    // skipped.
                    foreach (string itemId in ItemData.Content)
                    {
                        StoreItemData itemData = GetItem(itemId);

                        if (itemData != null)
                        {
                            ApplyBuyItem(itemData);
                        }
                    }
                    break;
                // Types not listed above grant nothing, even though BuyItem has already charged
                // for them.
                default:
                    break;
            }
        }

		#endregion

		#region EVENTS HANDLERS

		/// <summary>
		/// Raises the on store load finished event.
		/// </summary>
		/// <param name="success">Whether it was successful or not.</param>
		protected virtual void RaiseOnStoreLoadFinished(bool success)
		{
			if (OnStoreLoadFinished != null)
			{
				OnStoreLoadFinished(success);
			}
		}

		#endregion
	}
}

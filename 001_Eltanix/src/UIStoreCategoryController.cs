using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Store section listing every store item of one StoreItemType: one copy of ItemTemplate per item
    /// under ItemsContainer, rebuilt on every Init so purchases and product updates show at once.
    /// </summary>
    public class UIStoreCategoryController : UIBaseController
    {
        /// <summary>
        /// StoreItemType value of the items shown.
        /// </summary>
        public int ItemType;
        public UIStoreItem ItemTemplate;
        public Transform ItemsContainer;

        protected List<UIStoreItem> Items = new List<UIStoreItem>();

        public override void InitControllers(bool forceLoad = false)
        {
            List<StoreItemData> itemsData = null;
            StoreManager storeManager = Ben10GameManager.Instance.StoreManager;
            if (storeManager != null)
            {
                itemsData = storeManager.GetItemsByType(ItemType);
            }
            if (itemsData == null)
            {
                itemsData = new List<StoreItemData>();
            }

            if (ItemTemplate != null)
            {
                ItemTemplate.gameObject.SetActive(false);
            }

            Transform container = ItemsContainer != null ? ItemsContainer : transform;
            for (int i = 0; i < itemsData.Count; i++)
            {
                if (i >= Items.Count)
                {
                    if (ItemTemplate == null)
                    {
                        break;
                    }
                    UIStoreItem newItem = Instantiate(ItemTemplate);
                    newItem.transform.SetParent(container, false);
                    Items.Add(newItem);
                }

                Items[i].gameObject.SetActive(true);
                Items[i].StoreItemData = itemsData[i];
                Items[i].name = itemsData[i].Id;
                Items[i].Init(true);
            }

            // Items no longer in the category are hidden, not destroyed, for the next rebuild.
            for (int i = itemsData.Count; i < Items.Count; i++)
            {
                Items[i].gameObject.SetActive(false);
            }
        }
    }
}

/*
 * Fills one store entry's texts, owned mark and image from StoreItemData each time InitControllers
 * runs, and opens its buy pop-up when selected. StoreItemData has to be set before Init, as the
 * store category and reward lists do. GetPriceText and GetSprite are the virtual hooks that pick
 * how the price and the image are found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// One store item: localized name and description, amount, price (store price string for
    /// real-money items, else hard or soft coins) and image. ImagePath is an index into Sprites, or a
    /// Resources sprite path. Select() opens the item's buy window.
    /// </summary>
    public class UIStoreItem : UIBaseController
    {
        public Text NameText;
        public Text DescriptionText;
        public Text AmountText;
        public Text PriceText;
        public Image ItemImage;
        public GameObject OwnedMark;
        public List<Sprite> Sprites;

        public StoreItemData StoreItemData { get; set; }

        public override void InitControllers(bool forceLoad = false)
        {
            if (StoreItemData == null)
            {
                // Without data every field keeps what it showed before, such as the template's
                // placeholder texts.
                return;
            }

            Ben10LanguageManager languageManager = Ben10GameManager.Instance.LanguageManager;

            if (NameText != null)
            {
                // The localized name is a format string whose {0} receives the amount, so "{0}
                // coins" with Amount 500 shows "500 coins".
                languageManager.ChangeTextValue(string.Format(languageManager.GetTextValue(StoreItemData.Name), StoreItemData.Amount), NameText);
            }
            if (DescriptionText != null)
            {
                languageManager.ChangeTextValue(string.Format(languageManager.GetTextValue(StoreItemData.Description), StoreItemData.Amount), DescriptionText);
            }
            if (AmountText != null)
            {
                AmountText.text = "x" + StoreItemData.Amount;
            }
            if (PriceText != null)
            {
                PriceText.text = GetPriceText();
            }
            if (OwnedMark != null)
            {
                OwnedMark.SetActive(StoreItemData.Owned);
            }
            if (ItemImage != null)
            {
                Sprite sprite = GetSprite();
                // A missing sprite leaves the image's current sprite in place rather than clearing
                // it.
                if (sprite != null)
                {
                    ItemImage.sprite = sprite;
                }
            }
        }

        /// <summary>
        /// Button handler: makes this the store's current item and opens the item info pop-up.
        /// </summary>
        public virtual void Select()
        {
            if (StoreItemData != null)
            {
                // The item is made current before Show, so it is already set when the pop-up
                // opens.
                Ben10GameManager.Instance.Ben10StoreManager.SetActualStoreItemData(StoreItemData);
                Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.StoreItemInfo);
            }
        }

        protected virtual string GetPriceText()
        {
            if (StoreItemData.IsInApp())
            {
                return StoreItemData.PriceString;
            }

            // Fractional prices are floored, so 99.9 shows "99".
            float price = StoreItemData.UseHardCoins() ? StoreItemData.HardPrice : StoreItemData.Price;
            return Mathf.FloorToInt(price).ToString();
        }

        protected virtual Sprite GetSprite()
        {
            int index;
            // A numeric path such as "2" picks Sprites[2]. An out-of-range index gives no sprite
            // and does not fall back to Resources.
            if (int.TryParse(StoreItemData.ImagePath, out index))
            {
                return (Sprites != null && index >= 0 && index < Sprites.Count) ? Sprites[index] : null;
            }

            return string.IsNullOrEmpty(StoreItemData.ImagePath) ? null : Resources.Load<Sprite>(StoreItemData.ImagePath);
        }
    }
}

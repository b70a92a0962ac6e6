using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Icon of a collectible item in the player's inventory: shows the uses left, dims the icon when
    /// none is owned and marks it when equipped.
    /// </summary>
    public class UICollectibleItemAvatar : UIBaseController
    {
        public Image Icon;
        public Text AmountText;
        public GameObject EquippedMark;
        public string AmountFormat = "x{0}";
        public float NotOwnedAlpha = 0.4f;

        public PlayerCollectibleItemData CollectibleItemData { get; set; }

        public override void InitControllers(bool forceLoad = false)
        {
            int amount = CollectibleItemData != null ? CollectibleItemData.MaxUsages : 0;

            if (AmountText != null)
            {
                AmountText.text = string.Format(AmountFormat, amount);
            }
            if (Icon != null)
            {
                Color color = Icon.color;
                Icon.color = new Color(color.r, color.g, color.b, amount > 0 ? 1f : NotOwnedAlpha);
            }
            if (EquippedMark != null)
            {
                EquippedMark.SetActive(CollectibleItemData != null && CollectibleItemData.IsEquipped);
            }
        }
    }
}

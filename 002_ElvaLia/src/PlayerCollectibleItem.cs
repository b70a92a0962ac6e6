using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// A PlayerCollectibleItem is a collectible owned by the user
    /// </summary>
    public class PlayerCollectibleItem : MonoBehaviour, ISerializableComponent<PlayerCollectibleItemData>
    {
        /// <summary>
        /// A unique id identifying the item
        /// </summary>
        public string Id;

        /// <summary>
        /// The ID of the matching GameInventoryItem
        /// </summary>
        public string GameItemId;

        /// <summary>
        /// The maximum number of usages the item has, for example when a powerup lasts a certain time
        /// </summary>
        public int MaxUsages;

        /// <summary>
        /// Whether the item is equipped.
        /// </summary>
        public bool IsEquipped;

        #region Serialization
        /// <summary>
        /// Copies the component fields into a fresh data object for saving.
        /// </summary>
        public PlayerCollectibleItemData ToData()
        {
            PlayerCollectibleItemData result = CreateDataInstance();
            result.Id = Id;
            result.GameItemId = GameItemId;
            result.MaxUsages = MaxUsages;
            result.IsEquipped = IsEquipped;
            return result;
        }

        /// <summary>
        /// A null argument leaves the component unchanged.
        /// </summary>
        public void FromData(PlayerCollectibleItemData data)
        {
            if (data != null)
            {
                Id = data.Id;
                GameItemId = data.GameItemId;
                MaxUsages = data.MaxUsages;
                IsEquipped = data.IsEquipped;
            }
        }

        public PlayerCollectibleItemData CreateDataInstance()
        {
            return new PlayerCollectibleItemData();
        }
        #endregion
    }
}

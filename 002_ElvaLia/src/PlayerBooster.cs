/*
 * Scene component holding a booster id and amount; ToData packs them into a new PlayerBoosterData
 * and FromData restores them, ignoring a null argument so existing values remain.
 */
using UnityEngine;

namespace ElvaLia
{
    public class PlayerBooster : MonoBehaviour, ISerializableComponent<PlayerBoosterData>
    {
        public string Id;
        public int Amount;

        #region Serialization
        public PlayerBoosterData ToData()
        {
            PlayerBoosterData result = CreateDataInstance();
            result.Id = Id;
            result.Amount = Amount;

            return result;
        }

        public void FromData(PlayerBoosterData data)
        {
            if (data != null)
            {
                Id = data.Id;
                Amount = data.Amount;
            }
        }

        public PlayerBoosterData CreateDataInstance()
        {
            return new PlayerBoosterData();
        }
        #endregion
    }

}

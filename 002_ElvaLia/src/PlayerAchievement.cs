/*
 * Scene component that mirrors PlayerAchievementData's two fields: ToData copies them into a fresh
 * data object for saving, and FromData copies them back, leaving the component unchanged when
 * given null.
 */
using UnityEngine;

namespace ElvaLia
{
    public class PlayerAchievement : MonoBehaviour, ISerializableComponent<PlayerAchievementData>
    {
        public string Id;
        public string AchievedDate;

        #region Serialization
        public PlayerAchievementData ToData()
        {
            PlayerAchievementData result = CreateDataInstance();
            result.Id = Id;
            result.AchievedDate = AchievedDate;

            return result;
        }

        public void FromData(PlayerAchievementData data)
        {
            if (data != null)
            {
                Id = data.Id;
                AchievedDate = data.AchievedDate;
            }
        }

        public PlayerAchievementData CreateDataInstance()
        {
            return new PlayerAchievementData();
        }
        #endregion
    }
}

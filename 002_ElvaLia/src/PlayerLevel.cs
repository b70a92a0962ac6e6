using UnityEngine;
using System;

namespace ElvaLia
{
    /// <summary>
	/// Player level progress component convertible to PlayerLevelData
	/// </summary>
	[Serializable]
    public class PlayerLevel : MonoBehaviour, ISerializableComponent<PlayerLevelData>
    {
        #region Variables publicas


        /// <summary>
        /// Level id
        /// </summary>
        public string Id;

        /// <summary>
        /// Level score
        /// </summary>
        public float Score;

        /// <summary>
        /// Number of stars obtained
        /// </summary>
        public int Stars;

        /// <summary>
        /// How many times was completed for this user
        /// </summary>
        public int TimesPlayed;

        #endregion

        #region Constructors

        public PlayerLevel() { }

        #endregion

        #region ISerializableComponent interface

        /// <summary>
        /// Copies the four fields into new data. UnlockedStars is not copied, so it stays at the
        /// data constructor's empty list.
        /// </summary>
        public PlayerLevelData ToData()
        {
            PlayerLevelData data = CreateDataInstance();
            data.Id = Id;
            data.Score = Score;
            data.Stars = Stars;
            data.TimesPlayed = TimesPlayed;
            return data;
        }

        public void FromData(PlayerLevelData data)
        {
            // A null argument leaves every field unchanged.
            if (data != null)
            {
                Id = data.Id;
                Score = data.Score;
                Stars = data.Stars;
                TimesPlayed = data.TimesPlayed;
            }
        }

        public PlayerLevelData CreateDataInstance()
        {
            return new PlayerLevelData();
        }

        #endregion

    }
}

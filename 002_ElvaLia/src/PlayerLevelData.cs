using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

namespace ElvaLia
{

    /// <summary>
	/// Player level progress data with JSON serialization
	/// </summary>
	[Serializable]
    public class PlayerLevelData : ISerializableObject<PlayerLevelData>
    {
        #region Variables

        /// <summary>
        /// Wrapper key that Deserialize unwraps if present. Serialize never writes it.
        /// </summary>
        protected const string TAG_THIS = "lvl_player_data";
        protected const string TAG_ID = "id";
        protected const string TAG_SCORE = "score";
        protected const string TAG_STARS = "stars";
        protected const string TAG_TIMES_PLAYED = "times_played";
        /// <summary>
        /// Key for the per-star unlock flags. Its spelling is part of the save format, so changing
        /// it stops older saves loading the flags.
        /// </summary>
        protected const string TAG_UNLOCKED_STARTS = "unlockedstars";

        /// <summary>
        /// Level id
        /// </summary>
        public string Id;

        /// <summary>
        /// Level Score
        /// </summary>
        public float Score;

        /// <summary>
        /// Number of stars obtained
        /// </summary>
        public int Stars;

        /// <summary>
        /// True for each unlocked star
        /// </summary>
        public List<bool> UnlockedStars;

        /// <summary>
        /// How many times was completed for this user
        /// </summary>
        public int TimesPlayed;

        #endregion

        #region Constructors

        /// <summary>
        /// UnlockedStars starts empty, and no link to the Stars count is enforced.
        /// </summary>
        public PlayerLevelData()
        {
            Id = string.Empty;
            Score = 0;
            Stars = 0;
            TimesPlayed = 0;
            UnlockedStars = new List<bool>();
        }

        #endregion

        #region Implementación de ISerializableObject, Métodos de creación, serializado y deserializado a JSON 

        public virtual PlayerLevelData Deserialize(string serializedObject)
        {
            PlayerLevelData data = null;
            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                data = Deserialize(objectDict);
            }
            return data;
        }

        public virtual PlayerLevelData Deserialize(Dictionary<string, object> objectDict)
        {
            // Returns null for null or empty input, and when the "lvl_player_data" entry is not a
            // non-empty object.
            PlayerLevelData data = null;

            // Solo si tenemos datos rellenamos opciones
            if (objectDict != null && objectDict.Count > 0)
            {
                // Entramos en la subestructura dentro de la que deben venir los datos que queremos 
                // capturar. 0. Si se utiliza el tronco del arbol no habria necesidad de meterse en la estructura
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                // Rechecked after unwrapping, because the cast gives null when the wrapped value
                // is not an object.
                if (objectDict != null && objectDict.Count > 0)
                {
                    data = new PlayerLevelData();

                    data.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict);
                    data.Score = JsonUtils.DeserializeFloatParam(TAG_SCORE, objectDict);
                    data.Stars = JsonUtils.DeserializeIntParam(TAG_STARS, objectDict);
                    data.TimesPlayed = JsonUtils.DeserializeIntParam(TAG_TIMES_PLAYED, objectDict);
                    // The fresh list is the fallback passed for a missing "unlockedstars" key.
                    data.UnlockedStars = JsonUtils.DeserializeBoolListParam(TAG_UNLOCKED_STARTS, objectDict, new List<bool>());

                }
            }
            return data;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        public virtual string Serialize(PlayerLevelData objectToSerialize)
        {
            // Null input gives null.
            string serializedObject = null;

            if (objectToSerialize != null)
            {
                string serializedDataThis = string.Empty;

                serializedDataThis += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id, true);
                serializedDataThis += JsonUtils.SerializeFloatParam(TAG_SCORE, objectToSerialize.Score, true);
                serializedDataThis += JsonUtils.SerializeIntParam(TAG_STARS, objectToSerialize.Stars, true);
                serializedDataThis += JsonUtils.SerializeIntParam(TAG_TIMES_PLAYED, objectToSerialize.TimesPlayed, true);
                serializedDataThis += JsonUtils.SerializeBoolListParam(TAG_UNLOCKED_STARTS, objectToSerialize.UnlockedStars, true);

                // Each param is written with a trailing comma, so only the last one is trimmed to
                // keep the object valid.
                if (serializedDataThis.Length > 0)
                {
                    // Solo coger el separador de lista
                    if (serializedDataThis.LastIndexOf(",").Equals(serializedDataThis.Length - 1))
                    {
                        serializedDataThis = serializedDataThis.Remove(serializedDataThis.Length - 1, 1);
                    }
                }

                serializedObject = "{" + serializedDataThis + "}";
            }
            return serializedObject;
        }

        /// <summary>
        /// Valida los datos internos recolectados por la instancia para que sean razonables. Devuelve true si son validos sino false
        /// </summary>
        public virtual bool Validate(string levelId = "")
        {
            // Always true.
            bool isValid = true;

            return isValid;
        }

        #endregion
    }
}

/*
 * Converts a player achievement record (an id and an achievement date, both kept as plain strings)
 * to and from JSON text. Deserialize(string) parses the text with MiniJSON and passes the
 * resulting dictionary to Deserialize(dictionary), which reads the fields either at the top level
 * or nested under the "player_achievement" key. Serialize always writes the flat form, without
 * that wrapper key, so its output reads back through the top-level path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    [Serializable]
    public class PlayerAchievementData : ISerializableObject<PlayerAchievementData>
    {
        /// <summary>
        /// Wrapper key that Deserialize unwraps when present; Serialize never writes it.
        /// </summary>
        protected const string TAG_THIS = "player_achievement";

        protected const string TAG_ID = "id";
        protected const string TAG_DATE = "date";

        #region Properties
        public string Id;
        public string AchievedDate;
        #endregion

        public PlayerAchievementData()
        {
        }

        #region Serialization
        public virtual PlayerAchievementData Deserialize(string serializedObject)
        {
            // Stays null when the text is null or empty; otherwise the dictionary overload
            // decides, and that overload never returns null.
            PlayerAchievementData result = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;

                result = Deserialize(objectDict);
            }

            return result;
        }

        public virtual PlayerAchievementData Deserialize(Dictionary<string, object> objectDict)
        {
            // This instance is what comes back for a null or empty dictionary, or when the wrapper
            // value is not a dictionary, so callers get a record whose Id and AchievedDate are
            // null, because the constructor sets nothing.
            PlayerAchievementData result = new PlayerAchievementData();

            if (objectDict != null && objectDict.Count > 0)
            {
                // When the wrapper key exists, its value replaces the dictionary; a non-dictionary
                // value turns the cast into null and the inner check below then skips reading.
                if (objectDict.ContainsKey(TAG_THIS))
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;

                if (objectDict != null && objectDict.Count > 0)
                {
                    result = new PlayerAchievementData();
                    // A missing key falls back to string.Empty here, unlike the null fields of the
                    // unread case above.
                    result.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
                    result.AchievedDate = JsonUtils.DeserializeStringParam(TAG_DATE, objectDict, string.Empty);
                }
            }

            return result;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        public virtual string Serialize(PlayerAchievementData objectToSerialize)
        {
            // A null argument yields string.Empty rather than null or "{}".
            string result = string.Empty;
            if (objectToSerialize != null)
            {
                string serializedContent = string.Empty;

                serializedContent += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id, true);
                serializedContent += JsonUtils.SerializeStringParam(TAG_DATE, objectToSerialize.AchievedDate, true);


                if (serializedContent.Length > 0)
                {
                    // Drops a comma left after the last field so the text closes cleanly inside
                    // the braces; only one trailing comma is removed.
                    if (serializedContent.LastIndexOf(",").Equals(serializedContent.Length - 1))
                    {
                        serializedContent = serializedContent.Remove(serializedContent.Length - 1, 1);
                    }
                }

                result = "{" + serializedContent + "}";
            }

            return result;
        }
        #endregion
        #region Validations
        public virtual bool Validate(string key = "")
        {
            bool result = true;

            return result;
        }
        #endregion
    }
}

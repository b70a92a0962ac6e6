/*
 * Converts a player booster entry (an id and an integer amount) to and from JSON text. The string
 * overload of Deserialize parses with MiniJSON and hands off to the dictionary overload, which
 * accepts the fields at the top level or nested under the "pbooster" key. Serialize writes the
 * flat form only, and returns null for a null argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ElvaLia
{
    public class PlayerBoosterData : ISerializableObject<PlayerBoosterData>
    {
        protected const string TAG_THIS = "pbooster";

        protected const string TAG_ID = "id";
        protected const string TAG_AMOUNT = "amount";

        #region Properties
        public string Id;
        public int Amount;
        #endregion

        /// <summary>
        /// Defaults give an empty id and zero amount, matching the fallbacks used when keys are
        /// missing on read.
        /// </summary>
        public PlayerBoosterData()
        {
            Id = string.Empty;
            Amount = 0;
        }

        #region Serialization
        public virtual PlayerBoosterData Deserialize(string serializedObject)
        {
            PlayerBoosterData result = null;
            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
                result = Deserialize(objectDict);
            }
            return result;
        }

        public virtual PlayerBoosterData Deserialize(Dictionary<string, object> objectDict)
        {
            // Returns null for a null or empty dictionary, so both overloads can yield null and
            // callers must check.
            PlayerBoosterData result = null;
            if (objectDict != null && objectDict.Count > 0)
            {
                // After unwrapping there is no second check: the nested value, whatever the cast
                // gives, goes straight to the readers below.
                if (objectDict.ContainsKey(TAG_THIS))
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;

                result = new PlayerBoosterData();
                result.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
                // A missing "amount" key reads as 0.
                result.Amount = JsonUtils.DeserializeIntParam(TAG_AMOUNT, objectDict, 0);
            }
            return result;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        public virtual string Serialize(PlayerBoosterData objectToSerialize)
        {
            // Null comes back for a null argument, unlike the string.Empty of the achievement
            // serializer.
            string result = null;
            if (objectToSerialize != null)
            {
                string serializedContent = string.Empty;

                serializedContent += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id, true);
                serializedContent += JsonUtils.SerializeIntParam(TAG_AMOUNT, objectToSerialize.Amount, true);

                if (serializedContent.Length > 0)
                {
                    // Strips one trailing comma before the closing brace is added.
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
        public bool Validate(string key = "")
        {
            bool result = true;

            return result;
        }
        #endregion
    }
}

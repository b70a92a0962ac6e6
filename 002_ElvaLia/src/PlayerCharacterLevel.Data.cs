/*
 * Converts one character's progress record (character id, level, experience and a list of owned
 * item ids) to and from JSON text. Deserialize(string) parses with MiniJSON and defers to
 * Deserialize(dictionary), which reads fields at the top level or under the "playercdata" key.
 * Serialize writes the four fields flat, without the wrapper, and returns null for a null
 * argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Stores the data for a specific character's level
    /// </summary>
    [Serializable]
    public class PlayerCharacterLevelData : ISerializableObject<PlayerCharacterLevelData>
    {
        /// <summary>
        /// Wrapper key accepted on read only; written output never contains it.
        /// </summary>
        protected const string TAG_THIS = "playercdata";

        protected const string TAG_ID = "id";
        protected const string TAG_LEVEL = "level";
        protected const string TAG_EXP = "exp";
        protected const string TAG_INVENTORY = "inventory";

        #region Properties
        /// <summary>
        /// The current character data id to which this level data corresponds
        /// </summary>
        public string CharacterId;

        /// <summary>
        /// Current user level for the character
        /// </summary>
        public int Level;

        /// <summary>
        /// Current user experience for the character
        /// </summary>
        public float Exp;

        /// <summary>
        /// The user inventory for the character. Basically all the GameInventoryItem IDs the user has bought
        /// </summary>
        public List<string> Inventory;
        #endregion

        /// <summary>
        /// A new record starts at level 1 with zero experience and an empty inventory list, so it
        /// is never null when built this way.
        /// </summary>
        public PlayerCharacterLevelData()
        {
            CharacterId = string.Empty;
            this.Level = 1;
            Exp = 0;
            Inventory = new List<string>();
        }

        #region Serialization
        public virtual PlayerCharacterLevelData Deserialize(string serializedObject)
        {
            PlayerCharacterLevelData result = null;
            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
                result = Deserialize(objectDict);
            }
            return result;
        }

        public virtual PlayerCharacterLevelData Deserialize(Dictionary<string, object> objectDict)
        {
            // Stays null for a null or empty dictionary; the string overload also returns null for
            // null or empty text.
            PlayerCharacterLevelData result = null;
            if (objectDict != null && objectDict.Count > 0)
            {
                // If the wrapper value is not a dictionary, the cast gives null and that null is
                // passed to every reader below.
                if (objectDict.ContainsKey(TAG_THIS))
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;

                result = new PlayerCharacterLevelData();
                result.CharacterId = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
                // A missing "level" key yields 0 here, not the constructor's starting level of 1.
                result.Level = JsonUtils.DeserializeIntParam(TAG_LEVEL, objectDict, 0);
                result.Exp = JsonUtils.DeserializeFloatParam(TAG_EXP, objectDict, 0);
                // A missing "inventory" key passes null as the fallback, replacing the empty list
                // the constructor made, so Inventory can be null after a read.
                result.Inventory = JsonUtils.DeserializeStringListParam(TAG_INVENTORY, objectDict, null);
            }
            return result;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        public virtual string Serialize(PlayerCharacterLevelData objectToSerialize)
        {
            // Null is returned when there is nothing to serialize.
            string result = null;
            if (objectToSerialize != null)
            {
                string serializedContent = string.Empty;

                serializedContent += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.CharacterId, true);
                serializedContent += JsonUtils.SerializeIntParam(TAG_LEVEL, objectToSerialize.Level, true);
                serializedContent += JsonUtils.SerializeFloatParam(TAG_EXP, objectToSerialize.Exp, true);
                // The inventory list is written as a single field alongside the scalar values.
                serializedContent += JsonUtils.SerializeStringListParam(TAG_INVENTORY, objectToSerialize.Inventory, true);

                if (serializedContent.Length > 0)
                {
                    // Removes one trailing comma so the closing brace follows the last field
                    // directly.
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

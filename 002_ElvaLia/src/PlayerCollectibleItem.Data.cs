/*
 * Converts a player's owned collectible entry (unique id, id of the matching game item, a usage
 * count and an equipped flag) to and from JSON text. Deserialize(string) parses with MiniJSON and
 * passes the dictionary to Deserialize(dictionary), which reads the fields at the top level or
 * under the "playeritemdata" key. Serialize writes the flat form without that wrapper, and returns
 * string.Empty for a null argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Stores the data for a specific PlayerCollectibleItem
    /// </summary>
    [Serializable]
    public class PlayerCollectibleItemData : ISerializableObject<PlayerCollectibleItemData>
    {
        protected const string TAG_THIS = "playeritemdata";

        protected const string TAG_ID = "id"; //Unique ID of the specific items
        protected const string TAG_GAMEITEM_ID = "gameid"; //The Id of the game the items belong too
        protected const string TAG_USAGES = "usages"; //How many times the user has used the item. If usages goes higher than the game requires, a new item has to be bought
        protected const string TAG_EQUIPPED = "equip";

        #region Properties
        public string Id;
        public string GameItemId;
        /// <summary>
        /// Stored and read under the "usages" key.
        /// </summary>
        public int MaxUsages;
        public bool IsEquipped;
        #endregion

        /// <summary>
        /// Starts with empty ids, one usage and not equipped.
        /// </summary>
        public PlayerCollectibleItemData()
        {
            Id = string.Empty;
            GameItemId = string.Empty;
            MaxUsages = 1;
            IsEquipped = false;
        }

        #region Serialization
        public PlayerCollectibleItemData Deserialize(string serializedObject)
        {
            // Null only when the text is null or empty; otherwise the dictionary overload runs,
            // and that one never returns null.
            PlayerCollectibleItemData result = null;
            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
                result = Deserialize(objectDict);
            }
            return result;
        }

        public PlayerCollectibleItemData Deserialize(Dictionary<string, object> objectDict)
        {
            // Returned as is for a null or empty dictionary, so a missing input gives a default
            // item with MaxUsages 1 rather than null.
            PlayerCollectibleItemData result = new PlayerCollectibleItemData();
            if (objectDict != null && objectDict.Count > 0)
            {
                // When the wrapper key exists its value replaces the dictionary; a non-dictionary
                // value becomes null and is passed to the readers below.
                if (objectDict.ContainsKey(TAG_THIS))
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;

                result = new PlayerCollectibleItemData();
                result.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
                result.GameItemId = JsonUtils.DeserializeStringParam(TAG_GAMEITEM_ID, objectDict, string.Empty);
                // A missing "usages" key yields 0, not the constructor default of 1, so an item
                // read without that key differs from a freshly built one.
                result.MaxUsages = JsonUtils.DeserializeIntParam(TAG_USAGES, objectDict, 0);
                // A missing "equip" key reads as not equipped.
                result.IsEquipped = JsonUtils.DeserializeBoolParam(TAG_EQUIPPED, objectDict, false);
            }
            return result;
        }

        public string Serialize()
        {
            return Serialize(this);
        }

        public string Serialize(PlayerCollectibleItemData objectToSerialize)
        {
            // A null argument gives string.Empty instead of braces or null.
            string result = string.Empty;
            if (objectToSerialize != null)
            {
                string serializedContent = string.Empty;

                serializedContent += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id, true);
                serializedContent += JsonUtils.SerializeStringParam(TAG_GAMEITEM_ID, objectToSerialize.GameItemId, true);
                serializedContent += JsonUtils.SerializeIntParam(TAG_USAGES, objectToSerialize.MaxUsages, true);
                serializedContent += JsonUtils.SerializeBoolParam(TAG_EQUIPPED, objectToSerialize.IsEquipped, true);

                if (serializedContent.Length > 0)
                {
                    // Removes one trailing comma so the closing brace follows the last field.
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

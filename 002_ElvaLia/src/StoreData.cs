/*
 * Holds the store catalogue as a dictionary of StoreItemData keyed by item Id, and converts it to
 * and from JSON. Deserialize(string) parses text with MiniJSON and hands the resulting dictionary
 * to the dictionary overload. That overload unwraps an optional "storedata" section and rebuilds
 * the items from the "store" array. Serialize writes each item's own JSON into that array and
 * wraps the result in braces.
 */
using System.Collections.Generic;
using MiniJSON;

namespace ElvaLia
{
    /// <summary>
    /// Stores data for storage.
    /// </summary>
    [System.Serializable]
    public class StoreData : ISerializableObject<StoreData>
    {
        /// <summary>
        /// Deserialize unwraps the object stored under this key when it is present at the top
        /// level.
        /// </summary>
        public const string JSON_SECTION_TAG = "storedata";

        protected const string TAG_THIS = "storedata";

        // Store list of items
        protected const string TAG_STORE = "store";

        public Dictionary<string, StoreItemData> StoreItems; 

        public StoreData()
        {
            StoreItems = new Dictionary<string, StoreItemData>();
        }

        public StoreData(Dictionary<string, StoreItemData> items)
        {
            if (items == null)
            {
                StoreItems = new Dictionary<string, StoreItemData>();
            }
            else
            {
                StoreItems = items;
            }
        }

        #region SERIALIZEOBJECT

        /// <summary>
        /// Returns null for null or empty text, and also when the parsed JSON is not an object or
        /// is empty, because the dictionary overload then receives null.
        /// </summary>
        public virtual StoreData Deserialize(string serializedObject)
        {
            StoreData returnValue = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                returnValue = Deserialize(objectDict);
            }

            return returnValue;
        }

        public virtual StoreData Deserialize(Dictionary<string, object> objectDict)
        {
            StoreData returnValue = null;
            List<object> tmpList;

            if (objectDict != null && objectDict.Count > 0)
            {
                // If section has been sent, extract
                if (objectDict.ContainsKey(JSON_SECTION_TAG))
                {
                    // If the section value is not an object, this becomes null and the next check
                    // leaves the result null.
                    objectDict = objectDict[JSON_SECTION_TAG] as Dictionary<string, object>;
                }

                if (objectDict != null && objectDict.Count > 0)
                {
                    returnValue = new StoreData();

                    // A non-empty object without a "store" key still yields a StoreData, with an
                    // empty item dictionary.
                    if (objectDict.ContainsKey(TAG_STORE))
                    {
                        tmpList = objectDict[TAG_STORE] as List<object>;

                        returnValue.StoreItems = new Dictionary<string, StoreItemData>();
                        foreach (object player in tmpList)
                        {
                            StoreItemData item = new StoreItemData().Deserialize(player as Dictionary<string, object>);

                            // Items without an Id are skipped. A repeated Id overwrites the
                            // earlier entry, so the last one in the array wins.
                            if (item != null && !string.IsNullOrEmpty(item.Id))
                            {
                                returnValue.StoreItems[item.Id] = item;
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        public virtual string Serialize(StoreData objectToSerialize)
        {
            string returnValue = null;

            if (objectToSerialize != null)
            {
                string strReturn = string.Empty;

                // Store items
                if (objectToSerialize.StoreItems != null && objectToSerialize.StoreItems.Count > 0)
                {
                    strReturn += "\"" + TAG_STORE + "\":[";

                    int i = 0;
                    // Items are written in the dictionary's enumeration order, separated by
                    // commas, giving for example "store":[{...},{...}], for two items.
                    foreach (string key in objectToSerialize.StoreItems.Keys)
                    {
                        StoreItemData item = objectToSerialize.StoreItems[key];
                        if (i > 0)
                        {
                            strReturn += ",";
                        }

                        strReturn += item.Serialize();

                        ++i;
                    }

                    strReturn += "],";
                }

                if (strReturn.Length > 0)
                {
                    // Strips the comma left after the array. With no items the body stays empty
                    // and the result is "{}".
                    if (strReturn.LastIndexOf(",").Equals(strReturn.Length - 1))
                    {
                        strReturn = strReturn.Remove(strReturn.Length - 1, 1);
                    }
                }

                returnValue = "{" + strReturn + "}";
            }

            return returnValue;
        }

        /// <summary>
        /// Always reports valid; the key argument is ignored.
        /// </summary>
        public bool Validate(string key = "")
        {
            bool returnValue = true;

            return returnValue;
        }

        #endregion
    }
}

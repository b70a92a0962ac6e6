/*
 * Keeps store items in a dictionary keyed by Id, and converts it to and from JSON whose
 * "storeitem" key holds an array of item objects. Deserialize walks that array and rebuilds each
 * entry through StoreItemData. Serialize collects the non-null values, hands them to
 * JsonUtils.SerializeListParam and wraps the result in braces.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace ElvaLia
{
    public class StoreItemListData : ISerializableObject<StoreItemListData>
    {
        /// <summary>
        /// Serialize and Deserialize both use the TAG_THIS key for the items, not this one.
        /// </summary>
        public const string JSON_SECTION_TAG = "stritems";

        protected const string TAG_THIS = "storeitem";

        public Dictionary<string, StoreItemData> Items;

        /// <summary>
        /// Starts with an empty dictionary, so Items is non-null after construction.
        /// </summary>
        public StoreItemListData()
        {
            Items = new Dictionary<string, StoreItemData>();
        }

        #region SERIALIZEOBJECT

        public virtual StoreItemListData Deserialize(string serializedObject)
        {
            StoreItemListData returnValue = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                returnValue = Deserialize(objectDict);
            }

            return returnValue;
        }

        public virtual StoreItemListData Deserialize(Dictionary<string, object> objectDict)
        {
            StoreItemListData returnValue = null;

            // Returns null when the dictionary is null or empty, or when "storeitem" is missing,
            // is not an array, or is empty.
            if (objectDict != null && objectDict.Count > 0)
            {
                List<object> tmpList = null;
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    tmpList = objectDict[TAG_THIS] as List<object>;
                }

                if (tmpList != null && tmpList.Count > 0)
                {
                    returnValue = new StoreItemListData();

                    foreach (object item in tmpList)
                    {
                        Dictionary<string, object> tmpDict = item as Dictionary<string, object>;

                        // Optional tags
                        StoreItemData storeItem = new StoreItemData().Deserialize(tmpDict);

                        // Entries are keyed by Id, so a later entry with the same Id replaces an
                        // earlier one.
                        returnValue.Items[storeItem.Id] = storeItem;
                    }
                }
            }

            return returnValue;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        public virtual string Serialize(StoreItemListData objectToSerialize)
        {
            string returnValue = null;

            if (objectToSerialize != null)
            {
                string strReturn = string.Empty;

                // A null or empty dictionary produces "{}".
                if (objectToSerialize.Items != null && objectToSerialize.Items.Count > 0)
                {
                    // Null values are dropped before serializing, so keys that map to null do not
                    // appear in the output.
                    List<StoreItemData> tmpItems = new List<StoreItemData>();

                    foreach (string key in objectToSerialize.Items.Keys)
                    {
                        StoreItemData item = objectToSerialize.Items[key];
                        if (item != null)
                        {
                            tmpItems.Add(item);
                        }
                    }

                    // Add the items
                    strReturn += JsonUtils.SerializeListParam<StoreItemData>(TAG_THIS, tmpItems, true);
                }

                // Removes a comma left at the end by the list fragment, if there is one, before
                // the object is closed.
                if (strReturn.Length > 0)
                {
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
        /// Always valid. Unlike the other Validate methods in these classes, this one is virtual,
        /// so subclasses can replace it.
        /// </summary>
        public virtual bool Validate(string key = "")
        {
            bool returnValue = true;

            return returnValue;
        }

        #endregion
    }
}

/*
 * Serializable record of a chest, holding a category number and a list of element records, with
 * JSON conversion under the short keys defined below. Serialize writes the base data object's
 * fields followed by the category and the elements. Deserialize parses a JSON string with MiniJSON
 * into a dictionary and reads the same keys back, so the tag constants must match on both sides.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ElvaLia;

namespace Eltanix
{	
	/// <summary>
	///    Chest data.
	/// </summary>
	[Serializable()]
	public class ChestData : DataObject, ISerializableObject<ChestData> 
	{
		protected const string TAG_THIS = "chest";
		/// <summary>
		/// These keys are written into saved JSON; changing one breaks the match with data already
		/// saved under the old key.
		/// </summary>
		protected const string TAG_CATEGORY = "cat";
		protected const string TAG_ELEMENTS = "elems";

		public int ChestCategory;
		public List<ChestElementData> ChestElements;

		public ChestData () 
		{
		}

		protected override string GetThisObjectTag()
		{
			return TAG_THIS;
		}
		
		public ChestData Deserialize(string serializedObject)
        {
            ChestData newObject = null;

            // A null or empty string yields null rather than an empty chest; text that does not
            // parse to a JSON object passes a null dictionary on to the overload below.
            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;

                newObject = Deserialize(objectDict);
            }

            return newObject;
        }

        public ChestData Deserialize(Dictionary<string, object> objectDict)
        {
            ChestData newObject = DeserializeDataObject<ChestData>(objectDict);

            // The category and elements are read only when the dictionary has entries; otherwise
            // they keep their defaults.
            if (objectDict != null && objectDict.Count > 0)
            {
                newObject.ChestCategory = JsonUtils.DeserializeIntParam(TAG_CATEGORY, objectDict);
                newObject.ChestElements = JsonUtils.DeserializeListParam<ChestElementData>(TAG_ELEMENTS, objectDict, new ChestElementData());
            }

            return newObject;
        }

        public string Serialize()
        {
            return Serialize(this);
        }

        public string Serialize(ChestData objectToSerialize)
        {
            string objectData = string.Empty;

            if (objectToSerialize != null)
            {
                string serializedThisObject = SerializeDataObject(objectToSerialize);
                serializedThisObject += JsonUtils.SerializeIntParam(TAG_CATEGORY, objectToSerialize.ChestCategory);
                serializedThisObject += JsonUtils.SerializeListParam<ChestElementData>(TAG_ELEMENTS, objectToSerialize.ChestElements);

                // Each appended parameter may leave a trailing comma, so one final comma is
                // stripped before the text is wrapped in braces.
                if (serializedThisObject.Length > 0)
                {
                    if (serializedThisObject.LastIndexOf(",").Equals(serializedThisObject.Length - 1))
                    {
                        serializedThisObject = serializedThisObject.Remove(serializedThisObject.Length - 1, 1);
                    }
                }

                objectData = OPEN_BRACE + serializedThisObject + CLOSE_BRACE;
            }

            return objectData;
        }

        /// <summary>
        /// The key argument is ignored; only the base data object's validation counts.
        /// </summary>
        public bool Validate(string key = EMPTY_STRING)
        {
            bool isValid = ValidateDataObject();

            return isValid;
        }
	}
}

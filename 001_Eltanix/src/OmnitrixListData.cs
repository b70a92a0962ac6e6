/*
 * Collection of Omnitrix data keyed by Id, as stored in the "omnitrix" data section. Serialize
 * writes the non-null entries as a JSON list under "omnitrix", and Deserialize reads that list
 * back into the dictionary. The list is accepted either at the top level or nested one level under
 * the same key.
 */
using ElvaLia;
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Eltanix
{
    public class OmnitrixListData :
		ISerializableObject<OmnitrixListData>
    {
		public const string JSON_SECTION_TAG = "omnitrix";

		/// <summary>
		/// The section tag and the list key are the same string, so the reader may need to step
		/// into a nested dictionary before it finds the list.
		/// </summary>
		protected const string TAG_THIS 		= JSON_SECTION_TAG;

		public Dictionary<string, OmnitrixData> Omnitrix;

		public OmnitrixListData()
        {
			this.Omnitrix = new Dictionary<string,OmnitrixData>();
        }

        //Create OmnitrixListData from a serialized string
        public virtual OmnitrixListData Deserialize(string serializedObject)
        {
            OmnitrixListData omnitrixListData = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> levelDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                omnitrixListData = Deserialize(levelDict);
            }

            return omnitrixListData;
        }

        //Create OmnitrixListData from a dictionary
        public virtual OmnitrixListData Deserialize(Dictionary<string, object> objectDict)
        {
			OmnitrixListData omnitrixListData = null;

            if (objectDict != null && objectDict.Count > 0)
            {
                List<object> omnitrix = null;

                // Steps in only when the value under the key is a dictionary, so both {"omnitrix":
                // {"omnitrix": [...]}} and {"omnitrix": [...]} reach the list.
                if (objectDict.ContainsKey(JSON_SECTION_TAG) && objectDict[JSON_SECTION_TAG] is Dictionary<string, object>)
                {
                    objectDict = objectDict[JSON_SECTION_TAG] as Dictionary<string, object>;
                }

                if (objectDict.ContainsKey(TAG_THIS))
				{
					omnitrix = objectDict[TAG_THIS] as List<object>;

					// A null or empty dictionary, or a list that is missing, not a list, or empty,
					// gives null rather than an empty object.
					if (omnitrix != null && omnitrix.Count > 0)
					{
						omnitrixListData = new OmnitrixListData();
						
						foreach (var omnitrixGameObject in omnitrix)
						{
							Dictionary<string, object> omnitrixSerialized = omnitrixGameObject as Dictionary<string, object>;
							// Each entry is keyed by its own deserialized Id; a later entry with
							// the same Id replaces an earlier one.
							OmnitrixData omnitrixData = new OmnitrixData().Deserialize(omnitrixSerialized);
							omnitrixListData.Omnitrix[omnitrixData.Id] = omnitrixData;
						}
					}
				}
            }

            return omnitrixListData;
        }

        //Returns OmnitrixListData serialized
		public virtual string Serialize()
        {
            return Serialize(this);
        }

        //Returns the OmnitrixListData parameter serialized
		public virtual string Serialize(OmnitrixListData objectToSerialize)
        {
            // Starts as null, so a null argument gives null, unlike the other data classes here,
            // which return an empty string.
            string serializedObject = null;

            if (objectToSerialize != null)
            {
                string json = string.Empty;

                // An empty or null dictionary writes no list, and the result is {}.
                if (objectToSerialize.Omnitrix != null && objectToSerialize.Omnitrix.Count > 0)
                {
                    List<OmnitrixData> Omnitrix = new List<OmnitrixData>();

					// Dictionary keys are not written; Deserialize rebuilds them from the Id
					// stored inside each entry's data.
					foreach (string omnitrixId in objectToSerialize.Omnitrix.Keys)
                    {
                        OmnitrixData omnitrixData = objectToSerialize.Omnitrix[omnitrixId];

                        if (omnitrixData != null)
                        {
							Omnitrix.Add(omnitrixData);
                        }
                    }

					json += JsonUtils.SerializeListParam(TAG_THIS, Omnitrix, true);
                }

                if (json.Length > 0)
                {
                    if (json.LastIndexOf(",").Equals(json.Length - 1))
                    {
                        json = json.Remove(json.Length - 1, 1);
                    }
                }

                serializedObject = "{" + json + "}";
            }

            return serializedObject;
        }

        //Validates the omnitrix list
        public virtual bool Validate(string key = "")
        {
            bool valid = true;

            return valid;
        }
    }
}

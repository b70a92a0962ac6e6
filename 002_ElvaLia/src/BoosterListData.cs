/*
 * Holds the game's booster definitions keyed by Id and converts them to and from JSON. Deserialize
 * accepts either an object whose "boosters" entry is the list itself, or one where that list sits
 * inside a second "boosters" object. It builds each entry through BoosterData. Serialize writes
 * the non-null values back as a single "boosters" list. BoosterManager reads this class through
 * LoadAllBoosters.
 */
using System;
using UnityEngine;
using System.Collections.Generic; 

namespace ElvaLia
{
    [Serializable]
    public class BoosterListData : ISerializableObject<BoosterListData>
    {
        #region Selection

        public const string JSON_SECTION_TAG = "boosters";

        protected const string TAG_THIS = "boosters";
        #endregion

        #region Members
       
        public Dictionary<string, BoosterData> Boosters;

        #endregion

        #region ISerializableData implementation

        /// <summary>
        /// Initializes a new instance of the <see cref="BoosterListData"/> class.
        /// </summary>
        public BoosterListData()
        {
            // Starts with an empty dictionary so a new instance can be filled or serialized
            // without a null check.
            this.Boosters = new Dictionary<string, BoosterData>();
        }

        public virtual BoosterListData Deserialize (string serializedObject)
		{
            BoosterListData PetListData = null;

			// Null or empty text gives null.
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;
                PetListData = this.Deserialize (objectDict);
			}

            return PetListData;
		}

        public virtual BoosterListData Deserialize (Dictionary<string, object> objectDict)
        {
            BoosterListData boosterListData = null;

            if (objectDict != null && objectDict.Count > 0)
            {
                List<object> objectDictTemp = null;
                // Unwraps one level of nesting: for {"boosters":{"boosters":[...]}} the inner
                // object becomes the dictionary searched below.
                if (objectDict.ContainsKey (JSON_SECTION_TAG) && objectDict[JSON_SECTION_TAG] is Dictionary<string, object>)
                {
                    objectDict = objectDict[JSON_SECTION_TAG] as Dictionary<string, object>;
                }
			
                if (objectDict.ContainsKey (JSON_SECTION_TAG))
                {
                    objectDictTemp = objectDict[JSON_SECTION_TAG] as List<object>;
                    // A missing, non-list or empty list leaves the result null, so callers get
                    // null rather than an empty instance.
                    if (objectDictTemp != null && objectDictTemp.Count > 0)
                    {
                        boosterListData = new BoosterListData();

                        foreach (System.Object itemConfig in objectDictTemp)
                        {
                            Dictionary<string, object> boosterObjectData = itemConfig as Dictionary<string, object>;
                            var boosterData = new BoosterData ().Deserialize (boosterObjectData);
                            // Entries are keyed by their Id, so a later entry with the same Id
                            // replaces an earlier one.
                            boosterListData.Boosters[boosterData.Id] = boosterData;
                        }
                    }
                }
            }

            return boosterListData;
        }

        public virtual string Serialize ()
		{
			return Serialize (this);
		}

        public virtual string Serialize (BoosterListData objectToSerialize)
		{
			string serializedObject = null;

			if (objectToSerialize != null) {
				string baseSerialize = string.Empty;

                // A null or empty dictionary writes nothing, and the result is "{}".
                if (objectToSerialize.Boosters != null && objectToSerialize.Boosters.Count > 0)
                {
                    List<BoosterData> boosterList = new List<BoosterData> ();
                    foreach (string key in objectToSerialize.Boosters.Keys) {
                        BoosterData temp = objectToSerialize.Boosters [key];
                        // Null values are skipped, so their keys vanish from the output.
                        if (temp != null)
                            boosterList.Add (temp);
                    }

                    baseSerialize += JsonUtils.SerializeListParam<BoosterData> (JSON_SECTION_TAG, boosterList);
                }

				if (baseSerialize.Length > 0)
				{
					if(baseSerialize.LastIndexOf (",").Equals ((baseSerialize.Length - 1)))
					{
						baseSerialize = baseSerialize.Remove (baseSerialize.Length-1, 1);
					}
				}

				serializedObject = "{" + baseSerialize +"}";
			}

			return serializedObject;
		}

        public virtual bool Validate(string key = "")
        {
			// Always reports valid; no entry is checked.
			bool isValid = true;
            return isValid;
        }
        #endregion
    }
}

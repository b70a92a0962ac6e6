/*
 * Groups a list of BoosterData under an Id and converts it to and from JSON. Deserialize can first
 * unwrap a "boostersdata" object, then reads the id and the "boosters" list. Serialize writes the
 * same two keys, trims a trailing comma and wraps them in braces.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
    /// <summary>
    /// Clase GameBoosterData.
    /// </summary>
    [Serializable]
    public class GameBoosterData : ISerializableObject<GameBoosterData>
    {
		#region Consts
		
		protected const string TAG_THIS = "boostersdata";		
		protected const string TAG_ID = "id";
        protected const string TAG_BOOSTERS = "boosters";
        #endregion

		#region Members

		public string Id;
        public List<BoosterData> Boosters;
        #endregion

		#region ISerializableData implementation

		/// <summary>
		/// Initializes a new instance of the <see cref="GameBoosterData"/> class.
		/// </summary>
		public GameBoosterData ()
		{
            // The list starts empty so a new instance serializes without a null check; Id starts
            // null.
            Boosters = new List<BoosterData>();
        }

		public virtual GameBoosterData Deserialize (string serializedObject)
		{
			GameBoosterData GameBoosterData = null;

			// Null or empty text returns null.
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;

				GameBoosterData = this.Deserialize (objectDict);
			}

			return GameBoosterData;
		}

		public virtual GameBoosterData Deserialize (Dictionary<string, object> objectDict)
		{
			GameBoosterData GameBoosterData = null;

            // A null or empty dictionary yields null, not an empty instance.
            if (objectDict != null && objectDict.Count > 0)
            {
                // Accepts both {"boostersdata":{...}} and the bare object.
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                GameBoosterData = new GameBoosterData();

                // A missing id becomes an empty string.
                GameBoosterData.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
                GameBoosterData.Boosters = JsonUtils.DeserializeListParam<BoosterData>(TAG_BOOSTERS, objectDict, new BoosterData());
            }

			return GameBoosterData;
		}

		public virtual string Serialize ()
		{
			return Serialize (this);
		}

		public virtual string Serialize (GameBoosterData objectToSerialize)
		{
			// A null argument returns null instead of an empty string.
			string serializedObject = null;

			if (objectToSerialize != null) {
				string baseSerialize = string.Empty;

                baseSerialize += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id);
                baseSerialize += JsonUtils.SerializeListParam<BoosterData>(TAG_BOOSTERS, objectToSerialize.Boosters);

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

		public bool Validate(string key = "")
		{
			// Always valid; neither Id nor the list is checked.
			bool isValid = true;

			return isValid;
		}
		#endregion
	}
}

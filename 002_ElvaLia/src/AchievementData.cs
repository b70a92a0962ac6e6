/*
 * Serializes achievement data to and from JSON text for the DataObject base. Deserialize parses a
 * string with MiniJSON into a dictionary and fills the base fields, then Type and PrizeId.
 * Serialize builds the base fragment, appends Type and PrizeId, trims a trailing comma and wraps
 * the result in braces.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
    /// <summary>
    /// Clase AchievementData. 
    /// </summary>
	[Serializable]
    public class AchievementData : DataObject, ISerializableObject<AchievementData>
    {
        #region Consts

        // JSON TAGS
        protected const string TAG_THIS = "achievement";
        protected const string TAG_TYPE = "type";
        protected const string TAG_PRIZE_ID = "prizeid";
        #endregion

        #region Members

        /// <summary>
        /// Define la finalidad del mismo. Definido en la clase AchievementConsts.
        /// </summary>
        public int Type;

        /// <summary>
        /// Si el achievement es de tipo PRIZE, indica 
        /// el identificador del Prize. 
        /// </summary>
        public string PrizeId;
        #endregion


		#region ISerializableData implementation

        /// <summary>
        /// Returns the "achievement" tag for the DataObject base to use as this object's tag.
        /// </summary>
        protected override string GetThisObjectTag()
        {
            return TAG_THIS;
        }
        
        public virtual AchievementData Deserialize (string serializedObject)
		{
			AchievementData AchievementData = null;

			// Null or empty text yields null rather than an empty object.
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;

				AchievementData = Deserialize (objectDict);
			}

			return AchievementData;
		}

		public virtual AchievementData Deserialize (Dictionary<string, object> objectDict)
		{
			// Base fields are read even when the dictionary is null or empty; in that case Type
			// and PrizeId keep their field defaults.
			AchievementData AchievementData = this.DeserializeDataObject<AchievementData> (objectDict);

			if (objectDict != null && objectDict.Count > 0) {
                // Missing keys fall back to 0 for Type and to an empty string for PrizeId.
                AchievementData.Type = JsonUtils.DeserializeIntParam (TAG_TYPE, objectDict, 0);
                AchievementData.PrizeId = JsonUtils.DeserializeStringParam (TAG_PRIZE_ID, objectDict, string.Empty);
            }

			return AchievementData;
		}

		public virtual string Serialize ()
		{
			return Serialize (this);
		}

		public virtual string Serialize (AchievementData objectToSerialize)
		{
			string serializedObject = string.Empty;

			// A null argument gives an empty string, not "{}".
			if (objectToSerialize != null) {
				string baseSerialize = SerializeDataObject (objectToSerialize);
                baseSerialize += JsonUtils.SerializeIntParam (TAG_TYPE, objectToSerialize.Type);
                baseSerialize += JsonUtils.SerializeStringParam (TAG_PRIZE_ID, objectToSerialize.PrizeId);
                
				if (baseSerialize.Length > 0) {
					// Drops a final comma left by the last fragment so the closing brace ends a
					// valid JSON object.
					if (baseSerialize.LastIndexOf (",").Equals ((baseSerialize.Length - 1))) {
						baseSerialize = baseSerialize.Remove (baseSerialize.Length - 1, 1);
					}
				}

				serializedObject = "{" + baseSerialize + "}";
			}

			return serializedObject;
		}

		public virtual bool Validate (string key = "")
		{
			// The key argument is ignored; validity rests only on the base check.
			bool isValid = (this.ValidateDataObject ());

			return isValid;
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using SmartLocalization;
using ElvaLia;
using MiniJSON;

namespace Eltanix {
	// Class LevelChestData which contains the implementation for chest elements list for a level
	[Serializable]
	public class LevelChestData : ISerializableObject<LevelChestData> {
		// Constants tags
		public const string TAG_DEFAULT_ID = "default";
		/// <summary>
		/// Matches LevelChestListData's section tag.
		/// </summary>
		protected const string TAG_THIS = "levelchests";
		protected const string TAG_LEVELID = "level_id";
		/// <summary>
		/// Same text as ChestListData's tag but under a level entry, so the two do not clash.
		/// </summary>
		protected const string TAG_CHESTS = "chests";
		// Attributes
		public string LevelId;			
		public List<string> Chests;

		// Gets this object tag
		protected virtual string GetThisObjectTag() {
			return TAG_THIS;
		}

		// Deserializes the string into the object data instance.
		public virtual LevelChestData Deserialize(string serializedObject) {
			LevelChestData result = null;
			
			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;								
				result = Deserialize(objectDict);
			}
			
			return result;			
		}
		
		// Deserializes the object dictionary into the object data instance.
		public virtual LevelChestData Deserialize(Dictionary<string, object> objectDict) {						
			// Never returns null; an empty dictionary gives an empty LevelId and null Chests.
			LevelChestData result = new LevelChestData();
			
			if(objectDict != null && objectDict.Count > 0) {									
				result.LevelId = JsonUtils.DeserializeStringParam(TAG_LEVELID, objectDict, string.Empty);
				// Missing chests give null, not an empty list.
				result.Chests = JsonUtils.DeserializeStringListParam(TAG_CHESTS, objectDict, null);
			}
			
			return result;			
		}
		
		// Serializes this object
		public virtual string Serialize() {
			return Serialize(this);
		}

        // Serializes the given object
        public virtual string Serialize(LevelChestData objectToSerialize) {
            string result = string.Empty;

            if (objectToSerialize != null) {
                string dataString = string.Empty;

                dataString += JsonUtils.SerializeStringParam(TAG_LEVELID, objectToSerialize.LevelId, true);
                // A level with no chests list is still written through the list helper.
                dataString += JsonUtils.SerializeStringListParam(TAG_CHESTS, objectToSerialize.Chests, true);

                if (dataString.Length > 0) {
                    // Drops the trailing comma after the last param to keep the json valid.
                    if (dataString.LastIndexOf(",").Equals(dataString.Length - 1)) {
                        dataString = dataString.Remove(dataString.Length - 1, 1);
                    }
                }

                result = "{" + dataString + "}";
            }

            return result;
        }

		// Validates the object data
		public virtual bool Validate(string key = "") {
			bool result = true;
			return result;
		}	
	}
}

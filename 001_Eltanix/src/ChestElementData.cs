using System;
using System.Collections.Generic;
using SmartLocalization;
using ElvaLia;
using MiniJSON;

namespace Eltanix {
	// Class ChestElementData which contains the implementation for chest elements based on probability
	[Serializable]
	public class ChestElementData : ISerializableObject<ChestElementData> {
		// Constants tags
		protected const string TAG_ID = "id";
		/// <summary>
		/// Short json key; renaming it breaks reading of existing data files.
		/// </summary>
		protected const string TAG_PROBABILITY = "prob";
		// Attributes
		public string ElementId;
		public float Probability;

		// Deserializes the string into the object data instance.
		public ChestElementData Deserialize(string serializedObject) {
			// Returns null for null or empty input, but an empty object for json that isn't a
			// dictionary.
			ChestElementData result = null;

			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
				result = Deserialize(objectDict);
			}

			return result;
		}

		// Deserializes the object dictionary into the object data instance.
		public ChestElementData Deserialize(Dictionary<string, object> objectDict) {
			ChestElementData result = new ChestElementData();

			// Missing keys fall back to an empty id and a probability of 0.
			if(objectDict != null && objectDict.Count > 0) {
				result.ElementId = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
				result.Probability = JsonUtils.DeserializeFloatParam(TAG_PROBABILITY, objectDict, 0.0f);
			}

			return result;
		}

		// Serializes this object
		public string Serialize() {
			return Serialize(this);
		}

		// Serializes the given object
		public string Serialize(ChestElementData objectToSerialize) {
			string result = string.Empty;

			if(objectToSerialize != null) {
				string dataString = string.Empty;
				dataString += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.ElementId, true);
				dataString += JsonUtils.SerializeFloatParam(TAG_PROBABILITY, objectToSerialize.Probability, true);
				
				// Each param is written with a trailing comma; the last one is dropped so the
				// object is valid json.
				if(dataString.Length > 0) {
					if(dataString.LastIndexOf(",").Equals(dataString.Length -1)) {
						dataString = dataString.Remove(dataString.Length - 1, 1);	
					}
				}
				
				// Example: {"id":"x","prob":0.5} with the trailing comma removed.
				result = "{" + dataString + "}";
			}

			return result;
		}

		// Validates the object data
		public bool Validate(string key = "") {
			bool result = true;
			return result;
		}
	}
}

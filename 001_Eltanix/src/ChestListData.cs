/*
 * Holds chest data keyed by chest id and converts it to and from JSON under the "chests" tag.
 * Parsing accepts a root that holds the list directly, or a root whose "chests" entry is an object
 * holding the list. Serializing writes the chests back out as that list, inside braces.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using ElvaLia;
using MiniJSON;

namespace Eltanix {
	// Class ChestListData which contains the implementation for a collection of chests data
	[Serializable]
	public class ChestListData : ISerializableObject<ChestListData> {
		// Constants tags
		public const string JSON_SECTION_TAG = "chests";
		protected const string TAG_THIS = "chests";
		// Attributes
		public Dictionary<string, ChestData> Chests;
														
		// Default constructor
		public ChestListData() {												
			Chests = new Dictionary<string, ChestData>();
		}
		
		// Deserializes the string into the object data instance.
		public virtual ChestListData Deserialize(string serializedObject) {
			ChestListData result = null;
			
			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;								
				result = Deserialize(objectDict);
			}
			
			return result;			
		}
		
		// Deserializes the object dictionary into the object data instance.
		public virtual ChestListData Deserialize(Dictionary<string, object> objectDict) {						
			ChestListData result = null;
			if(objectDict != null && objectDict.Count > 0) {									
				List<object> objectsList;
				
				// Unwraps one level of nesting, so {"chests":{"chests":[...]}} and
				// {"chests":[...]} both reach the list below.
				if(objectDict.ContainsKey(TAG_THIS) && objectDict[TAG_THIS] is Dictionary<string, object>) {
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}
										
				if(objectDict.ContainsKey(TAG_THIS)) {
					objectsList = objectDict[TAG_THIS] as List<object>;

					// A missing, non-list or empty "chests" entry leaves the result null rather
					// than an empty collection.
					if(objectsList != null && objectsList.Count > 0) {
						result = new ChestListData();
						
						for (int i = 0; i < objectsList.Count; i++) {
							Dictionary<string, object> objectData = objectsList[i] as Dictionary<string, object>;
							ChestData childData = new ChestData().Deserialize(objectData);
							// Entries sharing an id overwrite earlier ones, so the last occurrence
							// in the list wins.
							result.Chests[childData.Id] = childData;
						}
					}
				}
			}
			
			return result;			
		}
								
		// Serializes this object
		public virtual string Serialize() {
			return Serialize(this);
		}
		
		// Serializes the given object
		public virtual string Serialize(ChestListData objectToSerialize) {
			// A null argument yields null. An object with no chests yields "{}".
			string result = null;
			
			if(objectToSerialize != null) {  
				string dataString = string.Empty;
				Dictionary<string, ChestData> chests = objectToSerialize.Chests;

				if(chests != null && chests.Count > 0) {
					List<ChestData> chestsDataList = new List<ChestData>();
					foreach(string chestId in chests.Keys) {
						ChestData chestData = chests[chestId];
						// Null values are skipped, so the list can be shorter than the dictionary.
						// Its order follows the dictionary's key enumeration.
						if(chestData != null) {
							chestsDataList.Add(chestData);
						}
					}
					dataString += JsonUtils.SerializeListParam<ChestData>(TAG_THIS, chestsDataList, true);
				}

				if(dataString.Length > 0) {
					// Drops one trailing comma, if present, so the list field is the last member
					// inside the closing brace.
					if(dataString.LastIndexOf(",").Equals(dataString.Length -1)) {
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

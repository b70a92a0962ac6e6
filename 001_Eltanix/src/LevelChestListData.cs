/*
 * Holds per-level chest lists keyed by level id and converts them to and from JSON under the
 * "levelchests" tag. Parsing accepts a root that holds the list directly, or a root whose
 * "levelchests" entry is an object holding the list. Serializing writes the entries back out as
 * that list, inside braces.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using ElvaLia;
using MiniJSON;

namespace Eltanix {
	// Class LevelChestListData which contains the implementation for a collection of level chests data
	[Serializable]
	public class LevelChestListData : ISerializableObject<LevelChestListData> {
		// Constants tags
		public const string JSON_SECTION_TAG = "levelchests";
		protected const string TAG_THIS = "levelchests";
		// Attributes
		public Dictionary<string, LevelChestData> LevelChests;
														
		// Default constructor
		public LevelChestListData() {												
			LevelChests = new Dictionary<string, LevelChestData>();
		}
		
		// Deserializes the string into the object data instance.
		public virtual LevelChestListData Deserialize(string serializedObject) {
			LevelChestListData result = null;
			
			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;								
				result = Deserialize(objectDict);
			}
			
			return result;			
		}
		
		// Deserializes the object dictionary into the object data instance.
		public virtual LevelChestListData Deserialize(Dictionary<string, object> objectDict) {						
			LevelChestListData result = null;
			if(objectDict != null && objectDict.Count > 0) {									
				List<object> objectsList;
				
				// Unwraps one level of nesting, so {"levelchests":{"levelchests":[...]}} and
				// {"levelchests":[...]} both reach the list below.
				if(objectDict.ContainsKey(TAG_THIS) && objectDict[TAG_THIS] is Dictionary<string, object>) {
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}
										
				if(objectDict.ContainsKey(TAG_THIS)) {
					objectsList = objectDict[TAG_THIS] as List<object>;

					// A missing, non-list or empty "levelchests" entry leaves the result null
					// rather than an empty collection.
					if(objectsList != null && objectsList.Count > 0) {
						result = new LevelChestListData();
						
						for (int i = 0; i < objectsList.Count; i++) {
							Dictionary<string, object> objectData = objectsList[i] as Dictionary<string, object>;
							// Each element is parsed by a fresh LevelChestData. A non-object
							// element arrives as null and still yields an instance, with LevelId
							// left unset.
							LevelChestData childData = new LevelChestData().Deserialize(objectData);
							// Entries sharing a level id overwrite earlier ones, so the last
							// occurrence in the list wins.
							result.LevelChests[childData.LevelId] = childData;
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
		public virtual string Serialize(LevelChestListData objectToSerialize) {
			// A null argument yields null. An object with no level entries yields "{}".
			string result = null;
			
			if(objectToSerialize != null) {  
				string dataString = string.Empty;
				Dictionary<string, LevelChestData> levelChests = objectToSerialize.LevelChests;

				if(levelChests != null && levelChests.Count > 0) {
					List<LevelChestData> levelChestsDataList = new List<LevelChestData>();
					foreach(string levelChestId in levelChests.Keys) {
						LevelChestData levelChestData = levelChests[levelChestId];
						// Null values are skipped, so the list can be shorter than the dictionary.
						if(levelChestData != null) {
							levelChestsDataList.Add(levelChestData);
						}
					}
					dataString += JsonUtils.SerializeListParam<LevelChestData>(TAG_THIS, levelChestsDataList, true);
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

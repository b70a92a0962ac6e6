using System;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Character progression data.
	/// </summary>
	[Serializable]
	public class CharacterProgressionData: ISerializableObject<CharacterProgressionData>
	{		
		public string CharacterId; /**< Character ID */
		public List<CharacterLevelData> Levels; /**< Levels */		

		/// <summary>
		/// Optional wrapper key, unwrapped on read but never written.
		/// </summary>
		protected const string TAG_THIS = "cprogresiondata"; /**< TAG: cprogresiondata */
		/// <summary>
		/// The key text is read and written as it stands here; existing data depends on this exact
		/// spelling.
		/// </summary>
		protected const string TAG_ID = "charecterid"; /**< TAG: charecterid */
		protected const string TAG_LEVELS = "levels"; /**< TAG: levels */							

		/// <summary>
		/// Init this instance.
		/// </summary>
		public CharacterProgressionData()
		{			
			this.CharacterId = string.Empty;
			this.Levels = new List<CharacterLevelData>();
		}

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="serializedObject">Serialized object.</param>
		public virtual CharacterProgressionData Deserialize(string serializedObject) {

			CharacterProgressionData characterProgressionData = null;

			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				characterProgressionData = Deserialize(objectDict);
			}

			return characterProgressionData;
		}

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="objectDict">Serialized object.</param>
		public virtual CharacterProgressionData Deserialize(Dictionary<string, object> objectDict) {

			CharacterProgressionData characterProgressionData = null;

			if(objectDict != null && objectDict.Count > 0) {

				if(objectDict.ContainsKey(TAG_THIS)) {
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}

				characterProgressionData = new CharacterProgressionData();
				characterProgressionData.CharacterId = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
				// Each list entry is parsed through the prototype CharacterLevelData passed here.
				characterProgressionData.Levels = JsonUtils.DeserializeListParam<CharacterLevelData>(TAG_LEVELS, objectDict, new CharacterLevelData());				
			}

			return characterProgressionData;
		}

		/// <summary>
		/// Serialize object.
		/// </summary>
		/// <returns>The serialzied object.</returns>
		public virtual string Serialize() {		
			return Serialize(this);
		}

		/// <summary>
		/// Serialize the specified <paramref name="objectToSerialize"/>.
		/// </summary>
		/// <returns>The serialize.</returns>
		/// <param name="objectToSerialize">Object to serialize.</param>
		public virtual string Serialize(CharacterProgressionData objectToSerialize) {		

			string serializedObject = null;

			if(objectToSerialize != null) {

				string result = string.Empty;
				// The list parameter also leaves a trailing comma, which is removed below.
				result += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.CharacterId, true);
				result += JsonUtils.SerializeListParam<CharacterLevelData>(TAG_LEVELS, objectToSerialize.Levels, true);											

				if(result.Length > 0) {
					if(result.LastIndexOf(",").Equals(result.Length-1)) {
						result = result.Remove(result.Length-1, 1);						
					}
				}

				serializedObject = "{"+result+"}";
			}

			return serializedObject;

		}			

		/// <summary>
		/// Validate this instance.
		/// </summary>
		/// <returns><c>true</c>, if validate was validated, <c>false</c> otherwise.</returns>
		public virtual bool Validate(string key = "")
		{
			bool isValid = true;
			
			return isValid;
		}
	}
}

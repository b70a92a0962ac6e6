/*
 * Holds every character definition keyed by character id and converts the whole set to and from
 * JSON, where it is stored as one list under the "characters" key. Deserialize turns each list
 * entry into a CharacterData and indexes it by its Id. Serialize walks the dictionary back into a
 * list and wraps the text in braces. CharacterManager loads and saves the full character set
 * through this class.
 */
using System;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// CharacterList Data.
	/// </summary>
	[Serializable]
	public class CharacterListData: ISerializableObject<CharacterListData>
	{
		public const string JSON_SECTION_TAG = "characters"; /**< JSON_SECTION_TAG */

		/// <summary>
		/// Keyed by CharacterData.Id.
		/// </summary>
		public Dictionary<string, CharacterData> Characters; /**< List of Characters */

		protected const string TAG_THIS = "characters"; /**< TAG: characters */

		/// <summary>
		/// Init this instance.
		/// </summary>
		public CharacterListData() {
			Characters = new Dictionary<string, CharacterData>();
		}		

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="serializedObject">Serialized object.</param>
		public virtual CharacterListData Deserialize(string serializedObject) {

			CharacterListData characterListData = null;

			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				characterListData = Deserialize(objectDict);
			}

			return characterListData;

		}

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="objectDict">Serialized object.</param>
		public virtual CharacterListData Deserialize(Dictionary<string, object> objectDict) {

			CharacterListData characterListData = null;

			// A null or empty dictionary yields null.
			if(objectDict != null && objectDict.Count > 0) {

				List<object> dataList = null;

				// Accepts both {"characters":[...]} and the same object nested one level deeper,
				// {"characters":{"characters":[...]}}. The type check stops a top-level list from
				// replacing the dictionary.
				if(objectDict.ContainsKey(TAG_THIS) && objectDict[TAG_THIS] is Dictionary<string, object>) {
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}

				if(objectDict.ContainsKey(TAG_THIS)) {
					dataList = objectDict[TAG_THIS] as List<object>;
					// An absent, non-list or empty "characters" value leaves the result null
					// rather than an empty CharacterListData, so callers must handle null.
					if(dataList != null && dataList.Count > 0) {
						characterListData = new CharacterListData();
						foreach (object data in dataList) {
							Dictionary<string, object> characterDict = data as Dictionary<string, object>;
							CharacterData characterData = new CharacterData().Deserialize(characterDict);		
							// Assigned through the indexer, so with two entries sharing id "a" the
							// second replaces the first and no exception is raised.
							characterListData.Characters[characterData.Id] = characterData;
						}
					}
				}
			}

			return characterListData;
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
		public virtual string Serialize(CharacterListData objectToSerialize) {		

			string serializedObject = null;

			if(objectToSerialize != null) {

				string result = string.Empty;

				// Null values are skipped. When the dictionary is null or empty, no key is written
				// and the output is "{}".
				if(objectToSerialize.Characters != null && objectToSerialize.Characters.Count > 0) {
					List<CharacterData> charactersList = new List<CharacterData>();
					foreach (string key in objectToSerialize.Characters.Keys) {
						CharacterData characterData = objectToSerialize.Characters[key];
						if(characterData != null) {
							charactersList.Add(characterData);                                
						}
					}

					result += JsonUtils.SerializeListParam<CharacterData>(TAG_THIS, charactersList, true);
				}

				if(result.Length > 0) {
					// If the text ends with a comma, it is removed so the braces enclose a
					// well-formed object.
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

using System;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Character skill data.
	/// </summary>
	[Serializable]
	public class CharacterSkillData: DataObject, ISerializableObject<CharacterSkillData>
	{
		/// <summary>
		/// Used only for objects built directly; a record read from JSON without "cooldown" gets 0.
		/// </summary>
		protected const float DEFAULT_COOLDOWN = 2f; /**< DEFAULT_COOLDOWN */

		protected const string TAG_THIS = "characterskill"; /**< TAG: characterskill */
		protected const string TAG_TYPE = "type"; /**< TAG: type */
		protected const string TAG_COOLDOWN = "cooldown"; /**< TAG: cooldown */

		public int Type; /**< Skill type */
		public float Cooldown = DEFAULT_COOLDOWN; /**< Cooldown */				

		/// <summary>
		/// Init this instance.
		/// </summary>
		public CharacterSkillData()
		{
			this.Type = 0;
			this.Cooldown = DEFAULT_COOLDOWN;
		}
			
		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="serializedObject">Serialized object.</param>		
		public CharacterSkillData Deserialize(string serializedObject) {

			CharacterSkillData characterSkillData = null;

			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				characterSkillData = Deserialize(objectDict);
			}

			return characterSkillData;
		}

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="objectDict">Serialized object.</param>	
		public CharacterSkillData Deserialize(Dictionary<string, object> objectDict) {

			// The base DataObject fields are read first, then the type and cooldown keys in the
			// same dictionary.
			CharacterSkillData characterSkillData = this.DeserializeDataObject<CharacterSkillData>(objectDict);

			if(objectDict != null && objectDict.Count > 0) {
				characterSkillData.Type = JsonUtils.DeserializeIntParam(TAG_TYPE, objectDict, 0);
				characterSkillData.Cooldown = JsonUtils.DeserializeFloatParam(TAG_COOLDOWN, objectDict, 0f);
			}

			return characterSkillData;
		}

		/// <summary>
		/// Serialize object.
		/// </summary>
		/// <returns>The serialzied object.</returns>
		public string Serialize() {		
			return Serialize(this);
		}

		/// <summary>
		/// Serialize the specified <paramref name="objectToSerialize"/>.
		/// </summary>
		/// <returns>The serialize.</returns>
		/// <param name="objectToSerialize">Object to serialize.</param>	
		public string Serialize(CharacterSkillData objectToSerialize) {		

			// Returns an empty string for null input, unlike the other classes, which return null.
			string serializedObject = string.Empty;

			if(objectToSerialize != null) {

				// The base fields open the object; the added fields follow, with the last trailing
				// comma removed below.
				string result = this.SerializeDataObject(objectToSerialize);

				result += JsonUtils.SerializeIntParam(TAG_TYPE, objectToSerialize.Type, true);
				result += JsonUtils.SerializeFloatParam(TAG_COOLDOWN, objectToSerialize.Cooldown, true);				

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
		public bool Validate(string key = "")
		{
			bool isValid = this.ValidateDataObject();
			
			return isValid;
		}
	}
}

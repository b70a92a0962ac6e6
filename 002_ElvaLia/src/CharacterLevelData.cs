using System;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Character level data.
	/// </summary>
	[Serializable]
	public class CharacterLevelData: ISerializableObject<CharacterLevelData>, IComparable
	{		
		/// <summary>
		/// Levels are ordered by this value through CompareTo; a new instance starts at 1, but a
		/// record read from JSON without a "level" key gets 0.
		/// </summary>
		public int Level; /**< Level */
		public string CharacterId; /**< Character ID */
		/// <summary>
		/// Read by CharacterManager.AddExperience on the record for the level above the player's
		/// current one, as the total experience needed to reach it.
		/// </summary>
		public float ExpToNextLevel; /**< Experience to next level */
		public int Attack; /**< Attack */
		public int Defense; /**< Defense */
		public string SkillId; /**< Skill */
		public string ConfigId; /**< Character configuration ID */		
		public bool IsSelfExpanded; /**< Is self expanded */

		/// <summary>
		/// Optional wrapper key: Deserialize unwraps it when present, but Serialize never writes
		/// it.
		/// </summary>
		protected const string TAG_THIS = "chleveldata"; /**< TAG: chleveldata */
		protected const string TAG_ID = "id"; /**< TAG: id */
		protected const string TAG_LEVEL = "level"; /**< TAG: level */	
		protected const string TAG_EXP = "exp"; /**< TAG: exp */	
		protected const string TAG_ATTACK = "attack"; /**< TAG: attack */	
		protected const string TAG_DEFENSE = "defense"; /**< TAG: defense */	
		protected const string TAG_SKILL = "skill"; /**< TAG: skill */	
		protected const string TAG_CONFIG = "config"; /**< TAG: config */	

		/// <summary>
		/// Init this instance.
		/// </summary>
		public CharacterLevelData()
		{
			// Defaults apply only to objects built directly; Deserialize falls back to 0 and empty
			// strings for missing keys instead of these 1s.
			this.CharacterId = string.Empty;
			this.Level = 1;
			this.ExpToNextLevel = 1;
			this.Attack = 1;
			this.Defense = 1;
			this.SkillId = string.Empty;
			this.ConfigId = string.Empty;
		}

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="serializedObject">Serialized object.</param>
		public virtual CharacterLevelData Deserialize(string serializedObject) {

			CharacterLevelData characterLevelData = null;

			// Null or empty input yields null rather than a default instance, so callers must
			// check the result.
			if(!string.IsNullOrEmpty(serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				characterLevelData = Deserialize(objectDict);
			}

			return characterLevelData;
		}

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="objectDict">Serialized object.</param>
		public virtual CharacterLevelData Deserialize(Dictionary<string, object> objectDict) {

			CharacterLevelData characterLevelData = null;

			if(objectDict != null && objectDict.Count > 0) {

				// Accepts both {"chleveldata":{...}} and the bare field object.
				if(objectDict.ContainsKey(TAG_THIS)) {
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}

				characterLevelData = new CharacterLevelData();
				characterLevelData.CharacterId = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
				characterLevelData.Level = JsonUtils.DeserializeIntParam(TAG_LEVEL, objectDict, 0);		
				characterLevelData.ExpToNextLevel = JsonUtils.DeserializeFloatParam(TAG_EXP, objectDict, 0);
				characterLevelData.Attack = JsonUtils.DeserializeIntParam(TAG_ATTACK, objectDict, 0);		
				characterLevelData.Defense = JsonUtils.DeserializeIntParam(TAG_DEFENSE, objectDict, 0);	
				characterLevelData.SkillId = JsonUtils.DeserializeStringParam(TAG_SKILL, objectDict, string.Empty);
				characterLevelData.ConfigId = JsonUtils.DeserializeStringParam(TAG_CONFIG, objectDict, string.Empty);
			}

			return characterLevelData;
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
		public virtual string Serialize(CharacterLevelData objectToSerialize) {		

			string serializedObject = null;

			if(objectToSerialize != null) {

				string result = string.Empty;
				result += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.CharacterId, true);
				result += JsonUtils.SerializeIntParam(TAG_LEVEL, objectToSerialize.Level, true);	
				result += JsonUtils.SerializeFloatParam(TAG_EXP, objectToSerialize.ExpToNextLevel, true);
				result += JsonUtils.SerializeIntParam(TAG_ATTACK, objectToSerialize.Attack, true);
				result += JsonUtils.SerializeIntParam(TAG_DEFENSE, objectToSerialize.Defense, true);
				result += JsonUtils.SerializeStringParam(TAG_SKILL, objectToSerialize.SkillId, true);
				result += JsonUtils.SerializeStringParam(TAG_CONFIG, objectToSerialize.ConfigId, true);				

				// Each Serialize*Param call with true leaves a trailing comma; removing the last
				// one keeps the object valid JSON, e.g. "\"id\":\"a\"," becomes "\"id\":\"a\"".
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
		/// Compares to.
		/// </summary>
		/// <returns>The to.</returns>
		/// <param name="other">Other.</param>
		public int CompareTo(object other) {

			// Orders by Level only; any object that is not a CharacterLevelData sorts before this
			// one (result 1).
			int result = 0;
			if(other is CharacterLevelData) {
				CharacterLevelData characterLevelData = (CharacterLevelData)other;
				result = this.Level.CompareTo(characterLevelData.Level);
			}
			else result = 1;

			return result;
			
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

/*
 * Describes one character, with its id, name, prefab path and per-level data, and converts it to
 * and from JSON through MiniJSON and JsonUtils. Deserialize can first unwrap a "characterdata"
 * object before reading fields and levels, and Serialize writes the same four keys and trims a
 * trailing comma. The class also orders characters by Id, finds level data by number, and lazily
 * loads and caches the character prefab from Resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Clase CharacterData. 
    /// </summary>
    [Serializable]
    public class CharacterData : ISerializableObject<CharacterData>, IComparable
    {
		#region Consts
        public const string JSON_SECTION_TAG = "characterdata";


		protected const string TAG_THIS = "characterdata";		
		protected const string TAG_ID = "id";
        protected const string TAG_NAME = "name";
        protected const string TAG_PREFAB_PATH = "path";
        protected const string TAG_LEVELS = "levels";

		#endregion

		#region Members

		public string Id ;
        public string Name ;
        public string PrefabPath;

        public List<CharacterLevelData> Levels;

        /// <summary>
        /// Cache filled by the Prefab getter and cleared by UnloadPrefab.
        /// </summary>
        protected GameCharacter _prefab;
        #endregion

		#region ISerializableData implementation

		/// <summary>
		/// Initializes a new instance of the <see cref="CharacterData"/> class.
		/// </summary>
		public CharacterData ()
		{
			// Fields start empty rather than null, so a new instance serializes without null
			// checks.
			this.Id = string.Empty;
			this.Name = string.Empty;
			this.PrefabPath = string.Empty;

            this.Levels = new List<CharacterLevelData>();
        }

		public virtual CharacterData Deserialize (string serializedObject)
		{
			CharacterData characterConfigData = null;

			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;

				characterConfigData = this.Deserialize (objectDict);
			}

			return characterConfigData;
		}

		public virtual CharacterData Deserialize (Dictionary<string, object> objectDict)
		{
			CharacterData characterConfigData = null;

			if (objectDict != null && objectDict.Count > 0) 
			{
                // Accepts both {"characterdata":{...}} and the bare object.
                if (objectDict.ContainsKey(JSON_SECTION_TAG))
                {
                    objectDict = objectDict[JSON_SECTION_TAG] as Dictionary<string, object>;
                }

                characterConfigData = new CharacterData();

				characterConfigData.Id = JsonUtils.DeserializeStringParam (TAG_ID, objectDict, string.Empty);
				characterConfigData.Name = JsonUtils.DeserializeStringParam (TAG_NAME, objectDict, string.Empty);
                characterConfigData.PrefabPath = JsonUtils.DeserializeStringParam(TAG_PREFAB_PATH, objectDict, string.Empty);

                characterConfigData.Levels = JsonUtils.DeserializeListParam<CharacterLevelData>(TAG_LEVELS, objectDict, new CharacterLevelData());
            }

			return characterConfigData;
		}

		public virtual string Serialize ()
		{
			return Serialize (this);
		}

		public virtual string Serialize (CharacterData objectToSerialize)
		{
			// A null argument returns null.
			string serializedObject = null;

			if (objectToSerialize != null) 
			{
				string baseSerialize = string.Empty;

				baseSerialize += JsonUtils.SerializeStringParam (TAG_ID, objectToSerialize.Id);
				baseSerialize += JsonUtils.SerializeStringParam (TAG_NAME, objectToSerialize.Name);
                baseSerialize += JsonUtils.SerializeStringParam(TAG_PREFAB_PATH, objectToSerialize.PrefabPath);

                baseSerialize += JsonUtils.SerializeListParam<CharacterLevelData>(TAG_LEVELS, objectToSerialize.Levels);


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

        public virtual bool Validate(string key = "")
        {
			bool isValid = true;
            return isValid;
        }
        #endregion
        #region IComparable implementation

        public int CompareTo (object other)
        {
            int result = 0;

			// Orders by Id. If the other Id is empty, the result is 1 and this sorts after it,
			// even when both are empty. Otherwise an empty own Id gives -1, so this sorts first. A
			// non-CharacterData argument gives 1. For example, Ids "a" and "b" give a negative
			// result through string.CompareTo.
			if (other is CharacterData) {
				CharacterData aux = ((CharacterData)other);
				string idAux = aux.Id;

                if (string.IsNullOrEmpty(idAux))
                    result =1;
                else if (string.IsNullOrEmpty(this.Id))
                    result = -1;
                else
                	result = this.Id.CompareTo (idAux);	
				
			} else
				result = 1;

            return result;
        }

        #endregion

        public virtual CharacterLevelData GetLevelData(int level)
        {
            CharacterLevelData data = null;
            if (this.Levels != null && this.Levels.Count > 0)
            {
                // Returns the first level whose Level equals the argument, skipping null entries.
                // It returns null when none matches or the list is empty.
                foreach (CharacterLevelData lvlData in this.Levels)
                {
                    if (lvlData != null && lvlData.Level == level)
                    {
                        data = lvlData;
                        break;
                    }
                }
            }
            return data;
        }

        public GameCharacter Prefab
        {
            get
            {
                // Loads from "Models/Characters/Aliens/AliensPrefabs/" plus PrefabPath on first
                // access. If nothing is found, the cache stays null and the load is tried again on
                // the next access.
                if(_prefab == null)
                    _prefab = Resources.Load<GameCharacter>("Models/Characters/Aliens/AliensPrefabs/"+ PrefabPath);
                return _prefab;
            }
        }
        public void UnloadPrefab()
        {
            // Only drops the cached reference, so the next Prefab access loads the prefab again.
            _prefab = null;
        }
    }
}

/*
 * Holds level definitions and serves them to the game. The Level component mirrors a LevelData
 * record (Id, chapter, zone and a nested setting), LevelData turns itself into and out of JSON
 * through JsonUtils, and LevelListData holds all levels keyed by Id, read from a "levels" array.
 * LevelManager, a singleton, pulls the levels JSON from the GameManager's DataManager on Init,
 * keeps the parsed LevelListData, and answers lookups by Id and per-chapter star totals. Init must
 * run first, or the lookups find no LevelList and return null or 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia {
	public class Level : MonoBehaviour, ISerializableComponent<LevelData> {
		#region Public Attributes
		public string Id;
		public int Chapter;
		public int Zone;
		public LevelSetting Setting;
		#endregion

		#region ISerializableComponent implementation
		public LevelData ToData ()
		{
			LevelData data = CreateDataInstance ();

			data.Id = this.Id;
			data.Chapter = this.Chapter;
			data.Zone = this.Zone;
			// Setting must be assigned here: ToData calls into it without the null check that
			// FromData has.
			data.Setting = this.Setting.ToData();

			return data;
		}

		public void FromData (LevelData data)
		{
			if ( data != null ) {
				this.Id = data.Id;
				this.Chapter = data.Chapter;
				this.Zone = data.Zone;
				// A component without a Setting still takes the Id, chapter and zone and simply
				// ignores the setting data.
				if(this.Setting != null) {
					this.Setting.FromData (data.Setting);
				}
			}
		}
		#endregion

		#region ISerializableComponent implementation
		public LevelData CreateDataInstance ()
		{
			return new LevelData();
		}
		#endregion
	}

	[System.Serializable]
	public class LevelData : ISerializableObject<LevelData>
	{
		#region Serialization Keys

		protected const string TAG_THIS					= "level";
		protected const string TAG_ID                   = "id";
		protected const string TAG_CHAPTER				= "ch";
		protected const string TAG_ZONE					= "z";
		protected const string TAG_LEVEL_SETTING		= "lvl_setting";

		#endregion
		#region Data attributes
		public string Id;
		public int Chapter;
		public int Zone;
		public LevelSettingData Setting;
		#endregion
		#region Constructors
		public LevelData ()
		{
			this.Id = string.Empty;
			this.Chapter = 0;
			this.Zone = 0;
			this.Setting = new LevelSettingData ();
		}
		#endregion
		#region Serialization methods
		public virtual LevelData Deserialize(string serializedObject)
		{
			LevelData data = null;
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;
				data = Deserialize (objectDict);
			}
			return data;
		}
		public virtual LevelData Deserialize(Dictionary<string, object> objectDict)
		{
			LevelData data = null;
			if (objectDict != null && objectDict.Count > 0) {
				// The record may arrive wrapped under "level" or bare; a non-object under "level"
				// makes the result null.
				if (objectDict.ContainsKey (TAG_THIS)) {
					objectDict = objectDict [TAG_THIS] as Dictionary<string, object>;
				}
				if (objectDict != null && objectDict.Count > 0) {
					// Parse data
					data = new LevelData ();

					// Missing keys fall back to the defaults passed here: empty Id, chapter 0,
					// zone 0.
					data.Id = JsonUtils.DeserializeStringParam (TAG_ID, objectDict, string.Empty);
					data.Chapter = JsonUtils.DeserializeIntParam (TAG_CHAPTER, objectDict, 0);
					data.Zone = JsonUtils.DeserializeIntParam (TAG_ZONE, objectDict, 0);
                    data.Setting = this.DeserializeLevelSetting( objectDict );
				}
			}
			return data;
		}
        public virtual string Serialize ()
        {
            return Serialize(this);
        }
		public virtual string Serialize(LevelData objectToSerialize)
		{
			string serializedObject = null;
			
			if (objectToSerialize != null) {
				serializedObject = string.Empty;

				serializedObject += JsonUtils.SerializeStringParam (TAG_ID, objectToSerialize.Id, true);
				serializedObject += JsonUtils.SerializeIntParam (TAG_CHAPTER, objectToSerialize.Chapter, true);
				serializedObject += JsonUtils.SerializeIntParam (TAG_ZONE, objectToSerialize.Zone, true);
                // Fields are appended in a fixed order with the setting last; the check below
                // strips a single comma left at the very end before the braces are added.
                serializedObject += SerializeLevelSetting (objectToSerialize);

                if (serializedObject.Length > 0)
                {
                    if (serializedObject.LastIndexOf(",").Equals(serializedObject.Length - 1))
                    {
                        serializedObject = serializedObject.Remove(serializedObject.Length - 1, 1);
                    }
                }
				
				serializedObject = "{" + serializedObject + "}";
			}
			return serializedObject;
		}
		#endregion
		#region Serialization sub-methods
		protected virtual LevelData CreateDeserializeInstance()
		{
			return new LevelData ();
		}
		protected virtual LevelSettingData DeserializeLevelSetting( Dictionary<string, object> objectDict )
		{
            return JsonUtils.DeserializeSerializableParam<LevelSettingData>(TAG_LEVEL_SETTING, objectDict, new LevelSettingData(), null);
        }
		protected virtual string SerializeLevelSetting( LevelData objectToSerialize )
		{
            return JsonUtils.SerializeSerializableParam<LevelSettingData>(TAG_LEVEL_SETTING, objectToSerialize.Setting, true);
        }
		#endregion
		#region Validation methods
		public virtual bool Validate (string key = "")
		{
			bool status = true;

			// All checks run instead of stopping at the first failure, so each problem is logged
			// and any one of them makes the result false.
			if (string.IsNullOrEmpty (Id)) {
				Debug.LogWarning ("[LevelData] This level has no Id " + Deserialize (this.Serialize ()));
				status = false;
			}

			if (Setting == null) {
				Debug.LogWarning ("[LevelData] Level " + this.Id + ": Setting is null");
				status = false;
			} else if (!Setting.Validate (this.Id)) {
				Debug.LogWarning ("[LevelData] Level " + this.Id + ": Setting is not valid");
				status = false;
			}

			return status;
		}
		#endregion

		#region ISerializableObject implementation
		public virtual LevelData CreateSerializer ()
		{
			return new LevelData();
		}
		#endregion
	}

	[System.Serializable]
	public class LevelListData : ISerializableObject<LevelListData>
	{
		#region JSON Section Tag
		/// <summary>
		/// The same key, "levels", names both the optional wrapper object and the array inside it.
		/// </summary>
		public const string JSON_SECTION_TAG = "levels";
		#endregion

		#region Serialization Keys

		protected const string TAG_THIS						= "levels";

		#endregion
		#region Data attributes
		public Dictionary<string, LevelData> Levels;
		#endregion
		#region Constructors
		public LevelListData ()
		{
			this.Levels = new Dictionary<string, LevelData>();
		}
		#endregion
		#region Serialization methods
		public virtual LevelListData Deserialize(string serializedObject)
		{
			LevelListData data = null;
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;
				data = Deserialize (objectDict);
			}
			return data;
		}
		public virtual LevelListData Deserialize(Dictionary<string, object> objectDict)
		{
			LevelListData data = null;
			if (objectDict != null && objectDict.Count > 0) {
				List<object> levelList = null;

				// Only a nested object under "levels" is unwrapped, so both {"levels":[...]} and
				// {"levels":{"levels":[...]}} are read; the array lookup below then runs on
				// whichever dictionary remains.
				if ( objectDict.ContainsKey( TAG_THIS ) && objectDict[ TAG_THIS ] is Dictionary<string, object> ) {
					objectDict = objectDict[ TAG_THIS ] as Dictionary<string, object>;
				}

				if (objectDict != null && objectDict.ContainsKey (JSON_SECTION_TAG)) {
					levelList = objectDict [JSON_SECTION_TAG] as List<object>;

					// A missing or empty array returns null, not an empty LevelListData.
					if (levelList != null && levelList.Count > 0) {
						// Parse data
						data = CreateLevelListDataInstance();

                        foreach (object levelData in levelList)
                        {
                            Dictionary<string, object> levelDict = levelData as Dictionary<string, object>;
                            LevelData level = this.CreateLevelDataInstance().Deserialize(levelDict);
                            // Levels are keyed by their parsed Id, so a later entry with the same
                            // Id replaces an earlier one.
                            data.Levels[ level.Id ] = level;
                        }
					}
				}
			}
			return data;
		}
        public virtual string Serialize ()
        {
            return Serialize(this);
        }
        public virtual string Serialize(LevelListData objectToSerialize)
		{
            string serializedObject = null;
			
			if (objectToSerialize != null) {
				serializedObject = string.Empty;
				// Null entries are skipped and the rest are written as one "levels" array in the
				// dictionary's enumeration order; a null or empty dictionary gives {}.
				if (objectToSerialize.Levels != null && objectToSerialize.Levels.Count > 0) {
                    List<LevelData> levels = new List<LevelData>();
                    foreach (string key in objectToSerialize.Levels.Keys)
                    {
                        LevelData level = objectToSerialize.Levels[key];
                        if (level != null)
                        {
                            levels.Add(level);
                        }
                    }
                    serializedObject += this.SerializeLevels(levels, objectToSerialize);
				}

                if (serializedObject.Length > 0)
                {
                    if (serializedObject.LastIndexOf(",").Equals(serializedObject.Length - 1))
                    {
                        serializedObject = serializedObject.Remove(serializedObject.Length - 1, 1);
                    }
                }

				serializedObject = "{" + serializedObject + "}";
			}
			return serializedObject;
		}
		#endregion
		#region Serialization sub-methods
		protected virtual LevelListData CreateLevelListDataInstance()
		{
			return new LevelListData ();
		}
		protected virtual LevelData CreateLevelDataInstance()
		{
			return new LevelData ();
		}
        protected virtual string SerializeLevels(List<LevelData> levels, LevelListData objectToSerialize)
        {
            return JsonUtils.SerializeListParam<LevelData>(JSON_SECTION_TAG, levels, true);
        }
		#endregion
		#region Validation methods
		public virtual bool Validate (string key = "")
		{
			bool status = true;

			return status;
		}
		#endregion
		#region ISerializableObject implementation
		public virtual LevelListData CreateSerializer ()
		{
			return new LevelListData();
		}
		#endregion
	}

	public class LevelManager : Singleton<LevelManager>
	{
		public const string JSON_SECTION_TAG = "levels_data";
		/// <summary>
		/// Fixed star count credited to each level when totalling the stars a chapter can give.
		/// </summary>
		public const int STARS_BY_LEVEL = 3;

		#region Attributes

		protected DataManager DataManager;
		protected bool IsInitialized;

		#endregion

		#region Data Properties

		public LevelListData LevelList { get; protected set; }

		#endregion

		#region Initialize methods

		public virtual void Init( bool forceLoad = false )
		{
			// Repeat calls do nothing once loading has succeeded, unless forceLoad asks for a
			// reload.
			if (!IsInitialized || forceLoad) {
				// Find the GameManager in the scene
				DataManager = Singleton<GameManager>.Instance.DataManager;

				// IsInitialized stays false when loading produced no list, so the next Init tries
				// again.
				if ( LoadAllLevels( forceLoad ) != null )
				{
					IsInitialized = true;
				}
			}
		}
		
		protected virtual LevelListData LoadAllLevels( bool forceLoad = false )
		{
			// A fresh empty list is assigned first, so with no DataManager, no controller or empty
			// data the manager still ends up initialized with zero levels; only data that parses
			// without a levels array leaves LevelList null.
			if (LevelList == null || forceLoad) {
				LevelList = CreateLevelListDataInstance();
				string serializedData = null;

				if (this.DataManager != null) {
					// Initialize the Data Manager
					this.DataManager.Init( false );

					// Get the json encoded in the source used
					DataController dataController = DataManager.GetDataController( DataController.DataControllerType.LevelsData );
					// Check data controller in data manager
					if (dataController != null) {
						serializedData = dataController.Data;
					}
				}


				if (!string.IsNullOrEmpty (serializedData)) {
					LevelList = LevelList.Deserialize (serializedData);
				}
			}
			return LevelList;
		}
		#endregion

		#region Create methods

		protected virtual LevelListData CreateLevelListDataInstance()
		{
			return new LevelListData ();
		}

		#endregion


		#region Data Manipulation methods

		public virtual LevelData GetLevel( string levelId )
		{
			LevelData level = null;

			// A null list, an empty Id or an unknown Id each give null rather than an exception.
			if (LevelList != null && LevelList.Levels != null && !string.IsNullOrEmpty(levelId) && LevelList.Levels.ContainsKey(levelId)) {
				level = LevelList.Levels[levelId];
			}

			return level;
		}

		public virtual List<LevelData> GetLevelsBySetting( LevelSettingData levelSetting )
		{
			List<LevelData> levels = null;

			if (LevelList != null && LevelList.Levels.Count > 0 && levelSetting != null) {
			}

			return levels;
		}
		#endregion

		#region GetLevelData methods

		/// <summary>
		/// Player progress is not stored here; the lookup is handed to the GameManager's
		/// PlayerManager.
		/// </summary>
		public virtual PlayerLevelData GetLevelPlayerData ( string levelId )
		{
			PlayerLevelData playerData = null;
			playerData = Singleton<GameManager>.Instance.PlayerManager.GetLevelPlayerData(levelId);
			return playerData;
		}

		#endregion

		#region Init and Release level event methods

		public virtual void InitLevel( string levelId )
		{
			LevelData level = GetLevel( levelId );
			this.InitLevel( level );
		}

		public virtual void InitLevel( LevelData level )
		{
			if ( level != null ) {

			}
		}

		#endregion

		/// <summary>
		/// Counts the stars a chapter can give: STARS_BY_LEVEL for each level whose Chapter
		/// matches, so four levels in chapter 2 give 12.
		/// </summary>
		public virtual int TotalStartsByAdventure(int adventure){
			
			int count = 0;
			
			if (LevelList != null) {
				
				foreach( LevelData level in LevelList.Levels.Values ){
					if(level.Chapter == adventure){
						count += STARS_BY_LEVEL;
					}
				}
				
			}
			
			return count;
			
		}
		
		/// <summary>
		/// Sums the stars the player has collected on each level of the chapter, as reported by the
		/// PlayerManager per level Id.
		/// </summary>
		public virtual int TotalStartCollectedByAdventure(int adventure){
			
			int count = 0;
			
			if (LevelList != null) {
				
				foreach( LevelData level in LevelList.Levels.Values ){
					if(level.Chapter == adventure){
						count += Singleton<GameManager>.Instance.PlayerManager.StartsCollectedOnLevel(level.Id);
					}
				}
				
			}
			
			return count;
		}

		/// <summary>
		/// Scans every level and returns the chapter of a level whose Id matches, or 0 when none
		/// does; if several match, the last one scanned wins.
		/// </summary>
		public virtual int GetChapterOfLevel(string levelId)
		{
			int chapter = 0;
			
			if (LevelList != null) {
				
				foreach (LevelData level in LevelList.Levels.Values)
				{
					if(level.Id.Equals(levelId))
					{
						chapter = level.Chapter;
					}
				}
			}
			
			
			return chapter;
		}

	}
}

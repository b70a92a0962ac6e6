using System;
using System.Collections.Generic;
using ElvaLia;
using UnityEngine;

namespace Eltanix {

	// Class LevelChestDataController handles level chests data loading and saving
	public class LevelChestDataController : Ben10DataController {
		// Constant values
		public const string JSON_ASSET_PATH = "GameData/levelchestsdata";
		/// <summary>
		/// Relative Resources folder holding the LevelChest prefabs.
		/// </summary>
		public const string PREFABS_BASE_PATH = "LevelChests/";
	
		// Gets the default path to the data asset
		protected override string GetDefaultDataAssetPath() {
			return JSON_ASSET_PATH;
		}
		
		// Gets the json tag for the prefab objects collection
		protected override string GetJsonTag() {
			// Literal "chests", not LevelChestListData.JSON_SECTION_TAG ("levelchests"), so this
			// must match the tag the base controller reads.
			return "chests";
		}
				
		// Gets the path to the prefabs resources
		protected override string GetDefaultPrefabsPath() {
			return PREFABS_BASE_PATH;
		}
						
		// Loads the chest prefabs and save data from
		public override void LoadAndSaveDataFromPrefabs(string path) {
			if(string.IsNullOrEmpty(path)) {
				// Empty path falls back to PrefabsPath.
				path = PrefabsPath;
			}
			
			if(!string.IsNullOrEmpty(path)) {
				LevelChest[] levelChestPrefabs = Resources.LoadAll<LevelChest>(path);
				if(levelChestPrefabs != null && levelChestPrefabs.Length > 0) {
					Dictionary<string, LevelChestData> levelChestDictionary = new Dictionary<string, LevelChestData>();
					foreach(LevelChest levelChest in levelChestPrefabs) {
						// Keyed by LevelId, so two prefabs for one level keep the last; entries
						// without a LevelId are ignored.
						if(levelChest != null && !string.IsNullOrEmpty(levelChest.LevelId)) {
							levelChestDictionary[levelChest.LevelId] = levelChest.ToData();
						}
					}
					
					LevelChestListData data = new LevelChestListData();
					data.LevelChests = levelChestDictionary;
					// Save happens only when prefabs were found, so existing json is kept
					// otherwise.
					SetNewData<LevelChestListData>(data);										
					// Ahora tenemos que guardar el json de datos con dichos assets.
					SaveData();
				}

				// Unload unused assets
				Resources.UnloadUnusedAssets();
			}
		}
		
		// Gets the prefab
		public override UnityEngine.Object GetPrefab() {
			UnityEngine.Object levelChestPrefab = null;
			
			// Cargamos un prefab de cualquier chest.
			LevelChest[] levelChestPrefabs = Resources.LoadAll<LevelChest>(PREFABS_BASE_PATH);
			if(levelChestPrefabs != null && levelChestPrefabs.Length > 0) {
				// The first loaded prefab is returned; null when the folder is empty.
				levelChestPrefab = (UnityEngine.Object) levelChestPrefabs[0];
			}
			
			return levelChestPrefab;
		}
	}
}

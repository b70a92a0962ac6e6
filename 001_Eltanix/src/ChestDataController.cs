using ElvaLia;
using UnityEngine;
using System.Collections.Generic;

// Class for managing a collection of chest based on json files
namespace Eltanix {
	// Class ChestDataController handles chest data loading and saving
	public class ChestDataController : Ben10DataController {
		// Constant values
		public const string JSON_ASSET_PATH = "GameData/chestsdata";
		/// <summary>
		/// Relative Resources folder path; the same path is used for loading and for picking the
		/// sample prefab.
		/// </summary>
		public const string PREFABS_BASE_PATH = "Chests/";

		// Gets the default path to the data asset
		protected override string GetDefaultDataAssetPath() {
			return JSON_ASSET_PATH;
		}

		// Gets the json tag for the prefab objects collection
		protected override string GetJsonTag() {
			return ChestListData.JSON_SECTION_TAG;
		}

		// Gets the path to the prefabs resources
		protected override string GetDefaultPrefabsPath() {
			return PREFABS_BASE_PATH;
		}

		// Loads the chest prefabs and save data from
		public override void LoadAndSaveDataFromPrefabs(string path) {
			// A null or empty path falls back to the configured prefabs path.
			if(string.IsNullOrEmpty(path)) {
				path = PrefabsPath;
			}

			if(!string.IsNullOrEmpty(path)) {
				Chest[] chestPrefabs = Resources.LoadAll<Chest>(path);
				if(chestPrefabs != null && chestPrefabs.Length > 0) {
					Dictionary<string, ChestData> chestDictionary = new Dictionary<string, ChestData>();
					foreach(Chest chest in chestPrefabs) {
						// Chests without an Id are skipped; a repeated Id keeps the last prefab
						// loaded.
						if(chest != null && !string.IsNullOrEmpty(chest.Id)) {
							chestDictionary[chest.Id] = chest.ToData();
						}
					}

					// Data is replaced and saved only when at least one prefab loaded, so an empty
					// folder leaves the existing json untouched.
					ChestListData data = new ChestListData();
					data.Chests = chestDictionary;
					SetNewData<ChestListData>(data);
					// Ahora tenemos que guardar el json de datos con dichos assets.
					SaveData();
				}

				// Unload unused assets
				Resources.UnloadUnusedAssets();
			}
		}

		// Gets the prefab
		public override Object GetPrefab() {
			// Any chest prefab serves; returns null when the folder holds none.
			Object chestPrefab = null;

			// Cargamos un prefab de cualquier chest.
			Chest[] chestPrefabs = Resources.LoadAll<Chest>(PREFABS_BASE_PATH);
			if(chestPrefabs != null && chestPrefabs.Length > 0) {
				chestPrefab = (Object) chestPrefabs[0];
			}

			return chestPrefab;
		}
	}
}

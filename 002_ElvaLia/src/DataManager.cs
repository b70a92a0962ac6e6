/*
 * Registry of DataController children keyed by ControllerType. Init collects them and then
 * initializes each, once unless forced. The per-controller save path first sets a controller's
 * Data from a typed object and then saves it. The editor helpers find a DataManager in the scene
 * to rebuild one controller's data from prefabs, or force a reload, validate every input, save
 * each non-null piece under fixed ids and raise OnGameDataSaved.
 */
namespace ElvaLia {
	
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	public class DataManager : MonoBehaviour {
		
		/// <summary>
		/// Filled by LoadDataControllers; key is each controller's ControllerType.
		/// </summary>
		public Dictionary<Int32, DataController> DataControllers;

		public bool IsInitialized { get; protected set; }
		public bool IsLogEnabled = true;

		public static event Action OnGameDataSaved;

		/// <summary>
		/// Controllers are registered before any is initialized. IsInitialized is set only
		/// afterwards.
		/// </summary>
		public virtual void Init(bool forceLoad = false) {
			if (!this.IsInitialized || forceLoad) {
				this.LoadDataControllers(forceLoad);
				this.InitDataControllers(forceLoad);
				this.IsInitialized = true;
			}
		}

		/// <summary>
		/// Inactive children are included. Two controllers with the same ControllerType collide,
		/// and the one found later overwrites the earlier entry. A forced load discards the old
		/// dictionary.
		/// </summary>
		protected virtual void LoadDataControllers(bool forceLoad = false) {
			if (this.DataControllers == null || forceLoad) {
				this.DataControllers = new Dictionary<int, DataController>();

				DataController[] dataControllers = this.gameObject.GetComponentsInChildren<DataController>(true);
				if (dataControllers != null && dataControllers.Length > 0) {
					foreach (DataController dataController in dataControllers) {
						if (dataController != null) {
							this.DataControllers[dataController.ControllerType] = dataController;
						}
					}
				}
			}
		}

		/// <summary>
		/// Each registered controller gets the same forceLoad flag. InitController only reads the
		/// dictionary, so iterating Keys here is fine.
		/// </summary>
		protected virtual void InitDataControllers(bool forceLoad = false) {
			if (this.DataControllers != null && this.DataControllers.Count > 0) {
				foreach (Int32 controllerType in this.DataControllers.Keys) {
					this.InitController(controllerType, forceLoad);
				}
			}
		}

		protected virtual void InitController(Int32 controllerType, bool forceLoad = false) {
			DataController dataController = this.GetDataController(controllerType);
			if (dataController != null) {
				dataController.Init(forceLoad);
			}
		}

		// EDITOR:
		public static void LoadAndSaveDataByDataControllerType(int dataControllerType, string title = null) {
			// Initializes the first DataManager the scene search returns, then has the controller
			// with the given id rebuild its data from prefabs. A missing manager or controller
			// only logs a warning, using the title when given.
			DataManager dataManager = GameObject.FindObjectOfType<DataManager>();
			if (dataManager != null) {
				dataManager.Init();
				DataController dataController = dataManager.GetDataController(dataControllerType);
				if (dataController != null) {
					dataController.LoadAndSaveDataFromPrefabs();
				} else {
					if (!String.IsNullOrEmpty(title)) {
						Debug.LogWarning("[DataManager] There is no " + title + " data controller in this DataManager.");
					} else {
						Debug.LogWarning("[DataManager] There is no data controller with that id (" + dataControllerType + ") in this DataManager.");
					}
				}
			} else {
				Debug.LogWarning("[DataManager] There is no DataManager in this scene");
			}
		}
		// EDITOR END

		public virtual DataController GetDataController(Int32 controllerType) {
			// A null dictionary is replaced by an empty one, so a lookup before Init returns null
			// instead of throwing. An unknown id also returns null.
			DataController dataController = null;

			if (this.DataControllers == null) {
				this.DataControllers = new Dictionary<int, DataController>();
			}

			if ((this.DataControllers != null && this.DataControllers.ContainsKey(controllerType))) {
				dataController = this.DataControllers[controllerType];
			}

			return dataController;
		}

		/// <summary>
		/// Saves every registered controller in dictionary order.
		/// </summary>
		public virtual void SaveAllData() {
			if (this.DataControllers != null && this.DataControllers.Count > 0) {
				foreach (Int32 controllerType in this.DataControllers.Keys) {
					DataController dataController = this.DataControllers[controllerType];
					dataController.SaveData();
				}
			}
		}

		/// <summary>
		/// Logs first, so a null dataToSave still produces the log line but changes nothing.
		/// </summary>
		public virtual void SaveNewDataByController<T>(Int32 controllerType, T dataToSave) where T : ISerializableObject<T> {
			this.Log("[DataManager] Saving new Data... (" + controllerType + ")");
			if (dataToSave != null) {
				this.SetNewDataByController<T>(controllerType, dataToSave);
				this.SaveDataByController(controllerType);
			}
		}

		/// <summary>
		/// An unknown controller type is skipped silently.
		/// </summary>
		public virtual void SetNewDataByController<T>(Int32 controllerType, T newData) where T : ISerializableObject<T> {
			DataController dataController = GetDataController(controllerType);
			if (dataController != null) {
				dataController.SetNewData(newData);
			}
		}

		public virtual void SaveDataByController(Int32 controllerType) {
			DataController dataController = this.GetDataController(controllerType);
			if (dataController != null) {
				dataController.SaveData();
			}
		}


		/// <summary>
		/// Init(true) rebuilds the dictionary and reloads every controller before the given data is
		/// written over it.
		/// </summary>
		public virtual void SaveDataEditor(LevelListData levels = null, ModuleListData modules = null, ModuleObjectListData moduleObjects = null, GameSettings gameSettings = null, PlayerData playerData = null, StoreData storeData = null) {
			this.Init(true);
			this.SaveData(levels, modules, moduleObjects, gameSettings, playerData, storeData);
		}

		/// <summary>
		/// Validation only logs; invalid data is still saved. The ids are 1 levels, 2 modules, 3
		/// module objects, 0 settings, 4 player and 5 store. 0, 2 and 3 are not among
		/// DataControllerType, so those pieces are saved only if a controller with that type is
		/// registered, and are skipped silently otherwise. OnGameDataSaved fires even when some
		/// pieces were skipped.
		/// </summary>
		protected virtual void SaveData(LevelListData levels, ModuleListData modules, ModuleObjectListData moduleObjects, GameSettings gameSettings, PlayerData playerData, StoreData storeData) {
			this.ValidateData(levels, modules, moduleObjects, gameSettings, storeData);
			
			if (levels != null) {
				this.SaveNewDataByController<LevelListData>(1, levels);
			}
			
			if (modules != null) {
				this.SaveNewDataByController<ModuleListData>(2, modules);
			}
			
			if (moduleObjects != null) {
				this.SaveNewDataByController<ModuleObjectListData>(3, moduleObjects);
			}
			
			if (gameSettings != null) {
				this.SaveNewDataByController<GameSettings>(0, gameSettings);
			}

			if (playerData != null) {
				this.SaveNewDataByController<PlayerData>(4, playerData);
			}

			if (storeData != null) {
				this.SaveNewDataByController<StoreData>(5, storeData);
			}

			if (DataManager.OnGameDataSaved != null) {
				DataManager.OnGameDataSaved();
			}
		}

		/// <summary>
		/// Checks each list for null or empty and each entry for null or a failed
		/// Validate(string.Empty). Every failure logs a warning and clears isValid, but checking
		/// continues so all problems are reported. Player data is not checked. Nothing is returned;
		/// the outcome is only the final log line.
		/// </summary>
		protected void ValidateData(LevelListData levels = null, ModuleListData modules = null, ModuleObjectListData moduleObjectList = null, GameSettings gameSettings = null, StoreData storeData = null) {
			Debug.Log("[DataManager] **** Data Validation START ****");
			
			bool isValid = true;
			
			if (levels == null || levels.Levels.Count <= 0) {
				Debug.LogWarning("[DataManager] Levels list is null or empty");
				isValid = false;
			} else {
				foreach (String levelId in levels.Levels.Keys) {
					LevelData levelData = levels.Levels[levelId];
					if (levelData == null) {
						Debug.LogWarning("[DataManager] Level " + levelId + " is null");
						isValid = false;
					} else {
						if (!levelData.Validate(string.Empty)) {
							Debug.LogWarning("[DataManager] Level " + levelId + " is not valid");
							isValid = false;
						}
					}
				}
			}
			
			if (modules == null || modules.Modules.Count <= 0) {
				Debug.LogWarning("[DataManager] Modules list is null or empty");
				isValid = false;
			} else {
				foreach (String moduleId in modules.Modules.Keys) {
					ModuleData moduleData = modules.Modules[moduleId];
					if (moduleData == null) {
						Debug.LogWarning("[DataManager] Module " + moduleId + " is null");
						isValid = false;
					} else {
						if (!moduleData.Validate(string.Empty)) {
							Debug.LogWarning("[DataManager] Module " + moduleId + " is not valid");
							isValid = false;
						}
					}
				}
			}
			
			if (moduleObjectList == null || moduleObjectList.ModuleObjects.Count <= 0) {
				Debug.LogWarning("[DataManager] Modules list is null or empty");
				isValid = false;
			} else {
				foreach (String moduleObjectId in moduleObjectList.ModuleObjects.Keys) {
					ModuleObjectData moduleObjectData = moduleObjectList.ModuleObjects[moduleObjectId];
					if (moduleObjectData == null) {
						Debug.LogWarning("[DataManager] Module Object " + moduleObjectId + " is null");
						isValid = false;
					} else {
						if (!moduleObjectData.Validate(string.Empty)) {
							Debug.LogWarning("[DataManager] Module Object " + moduleObjectId + " is not valid");
							isValid = false;
						}
					}
				}
			}

			if (gameSettings == null) {
				Debug.LogWarning("[DataManager] Game Settings is null");
				isValid = false;
			} else {
				if (!gameSettings.Validate(string.Empty)) {
					Debug.LogWarning("[DataManager] Game Settings is not valid");
					isValid = false;
				}
			}
			
			if (storeData == null) {
				Debug.LogWarning("[DataManager] Store Data is null");
				isValid = false;
			} else {
				if (!storeData.Validate(string.Empty)) {
					Debug.LogWarning("[DataManager] Store Data is not valid");
					isValid = false;
				}
			}

			// One summary line: errors if any check failed, otherwise correct.
			if (!isValid) {
				Debug.LogWarning("[DataManager] --- Game Data CONTAINS ERRORS ---");
			} else {
				Debug.Log("[DataManager] --- Game Data is CORRECT ---");
			}

			Debug.Log("[DataManager] **** Data Validation FINISH ****");
		}

		/// <summary>
		/// Debug logging that IsLogEnabled can silence.
		/// </summary>
		protected void Log(string message) {
			if (this.IsLogEnabled) {
				Debug.Log(message);
			}
		}
	}

}

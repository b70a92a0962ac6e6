/*
 * Singleton that loads the module object catalogue from the game's DataManager and answers queries
 * over it. Init captures the DataManager and calls LoadAllModuleObjects, which deserializes the
 * data controller's text into the shared ModuleObjectList. The query methods read that list, and
 * GetModuleObjectsBySettings forces a reload when it finds the list null or empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	public class ModuleObjectProvider : Singleton<ModuleObjectProvider> {

		public const string JSON_SECTION_TAG = "module_objects_data";

		[HideInInspector]
		public ModuleObjectListData
		ModuleObjectList;

		protected DataManager DataManager;
		protected bool IsInitialized = false;

		public ModuleObjectProvider(){

		}

		/// <summary>
		/// Without forceLoad only the first call does anything. If the captured DataManager is
		/// null, loading is skipped and the list stays empty.
		/// </summary>
		public virtual void Init(bool forceLoad=false){
			if (!IsInitialized || forceLoad) {
				IsInitialized = true;
				DataManager = GameManager.Instance.DataManager;

				LoadAllModuleObjects (forceLoad);
			}
		}

		public ModuleObjectListData LoadAllModuleObjects(bool forceLoad=false){
			// A fresh empty list replaces the current one when none is loaded or a reload is
			// forced, so a stale catalogue is dropped even if no new data arrives.
			if (ModuleObjectList == null || ModuleObjectList.ModuleObjects == null || ModuleObjectList.ModuleObjects.Count == 0 || forceLoad) {
				ModuleObjectList = new ModuleObjectListData ();
			}

			string serializedModObjList = null;

			if (DataManager != null) {
				DataManager.Init (false);

				var moduleObjectController = DataManager.GetDataController (3);
				if (moduleObjectController != null) {
					serializedModObjList = moduleObjectController.Data;
				}
			}

			if (!string.IsNullOrEmpty (serializedModObjList)) {
				// Deserialize returns a new instance rather than filling this one. It returns null
				// when the text has no module_objects entries, which leaves ModuleObjectList null.
				ModuleObjectList = ModuleObjectList.Deserialize (serializedModObjList);
			}

			return ModuleObjectList;
		}

		public virtual void UnloadAllPrefabs()
		{
			if (ModuleObjectList != null && ModuleObjectList.ModuleObjects != null && ModuleObjectList.ModuleObjects.Count > 0) {
				foreach (var moduleObjectKey in ModuleObjectList.ModuleObjects.Keys) {
					var moduleObject = ModuleObjectList.ModuleObjects [moduleObjectKey];
					if (moduleObject != null) {
						moduleObject.UnloadPrefab ();
					}
				}
			}
		}

		/// <summary>
		/// An object is returned when any one of the given settings matches its own setting, and
		/// the break keeps it from being added once per matching setting. Objects without a setting
		/// never match, and with no settings the result is empty. A missing or empty catalogue
		/// first triggers a forced reload.
		/// </summary>
		public virtual List<ModuleObjectData> GetModuleObjectsBySettings(params ModuleObjectSetting[] settings)
		{
			var moduleObjectList = new List<ModuleObjectData> ();

			if (ModuleObjectList == null || ModuleObjectList.ModuleObjects.Count == 0) {
				Init (true);
			}

			if (settings != null && settings.Length > 0) {
				if (ModuleObjectList != null && ModuleObjectList.ModuleObjects.Count > 0) {

					foreach (var moduleObjectKey in ModuleObjectList.ModuleObjects.Keys) {
						var moduleObjectData = ModuleObjectList.ModuleObjects [moduleObjectKey];
						if (moduleObjectData != null) {
							if (moduleObjectData.Setting != null) {
								var setting = moduleObjectData.Setting;

								foreach (var matchingSetting in settings) {
									if (matchingSetting.MatchWith (setting)) {
										moduleObjectList.Add (moduleObjectData);
										break;
									}
								}
							}
						}
					}
				}
			}

			return moduleObjectList;
		}

		/// <summary>
		/// Matches from ConfigList come first, then the fixed ids that exist in the catalogue, in
		/// the filter's order. Nothing is de-duplicated, so an object that both matches and is
		/// listed appears twice; unknown fixed ids are skipped.
		/// </summary>
		public virtual List<ModuleObjectData> GetModuleObjectsByFilter(ModuleObjectFilter filter)
		{
			var moduleObjectList = new List<ModuleObjectData> ();

			if (filter != null) {
				if (filter.ConfigList != null && filter.ConfigList.Count > 0) {
					var settingList = new List<ModuleObjectSetting> ();
					foreach (var config in filter.ConfigList) {
						settingList.Add (config.ToSetting ());
					}

					var moduleObjectSettings = GetModuleObjectsBySettings (settingList.ToArray ());
					if (moduleObjectSettings != null && moduleObjectSettings.Count > 0) {
						moduleObjectList.AddRange (moduleObjectSettings);
					}
				}

				// Only the settings branch can trigger a reload, so with an empty ConfigList the
				// fixed ids are looked up in whatever is already loaded.
				if (filter.FixedModuleObjectList != null && filter.FixedModuleObjectList.Count > 0 && ModuleObjectList != null && ModuleObjectList.ModuleObjects != null && ModuleObjectList.ModuleObjects.Count > 0) {
					foreach (var moduleObjectId in filter.FixedModuleObjectList) {
						if(ModuleObjectList.ModuleObjects.ContainsKey(moduleObjectId)){
							moduleObjectList.Add (ModuleObjectList.ModuleObjects[moduleObjectId]);
						}
					}
				}
			}

			return moduleObjectList;
		}


		/// <summary>
		/// Compares each object's own Id rather than the dictionary key. It returns the first
		/// match, or null for an empty id or no match.
		/// </summary>
		public virtual ModuleObjectData GetModuleObjectById(string moduleObjectId)
		{
			ModuleObjectData moduleObject = null;

			if (!string.IsNullOrEmpty (moduleObjectId) && ModuleObjectList != null && ModuleObjectList.ModuleObjects != null) {
				foreach (var key in ModuleObjectList.ModuleObjects.Keys) {
					var moduleObjectData = ModuleObjectList.ModuleObjects [key];
					if (moduleObjectData != null && !string.IsNullOrEmpty(moduleObjectData.Id)) {
						if (moduleObjectData.Id.Equals(moduleObjectId)) {
							moduleObject = moduleObjectData;
							break;
						}
					}
				}
			}

			return moduleObject;
		}
	}
}

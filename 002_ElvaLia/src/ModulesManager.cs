using System.Collections.Generic;
using UnityEngine;


namespace ElvaLia
{
	/// <summary>
	/// this class Initialize and manage all modules
	/// </summary>
	public class ModulesManager: Singleton<ModulesManager>
	{
		#region constants

		public const string JSON_SECTION_TAG = "modules_data";

		#endregion

		#region properties and fields

		[HideInInspector]
		public ModuleListData ModuleList;

		protected DataManager DataManager;
		
		protected bool IsInitialized;
		
		#endregion
	
		#region methods
		
		
		public virtual void Init(bool forceLoad = false)
		{
			// Repeated calls do nothing unless forceLoad is set; the flag is set before loading so
			// a failed load is not retried.
			if(!IsInitialized || forceLoad)
			{
				IsInitialized = true;
				
				this.DataManager = GameManager.Instance.DataManager;

				// Clearing the list makes LoadAllModules build a fresh one.
				ModuleList = null;

				LoadAllModules (forceLoad);
			}							
		}

		
		
		/// <summary>
		/// Loads all the module settings from the JSON.
		/// </summary>
		protected ModuleListData LoadAllModules(bool forceLoad = false)
		{
			if(ModuleList == null || forceLoad)
			{
				ModuleList = new ModuleListData();
			}
	
			// get the modules data from the data manager
			string jsonData = null;
			
			if(this.DataManager != null)
			{
				// The data manager is initialised without forcing before its controller is read.
				this.DataManager.Init(false);
	
				DataController dataController = this.DataManager.GetDataController(2);
				
				if(dataController != null)
				{
					jsonData = dataController.Data;
				}
			}
			
			if(!string.IsNullOrEmpty(jsonData))
			{
				// When no JSON is available, the empty list created above is kept, so callers
				// never get a null list after Init.
				ModuleList = ModuleList.Deserialize(jsonData);
			}
			
			return ModuleList;
		}

		public virtual void UnloadAllPrefabs()
		{
            if (ModuleList != null && ModuleList.Modules != null && ModuleList.Modules.Count > 0)
			{
                foreach (string moduleId in ModuleList.Modules.Keys)
				{
					ModuleData module = ModuleList.Modules[moduleId];

                    if (module != null)
					{
						module.UnloadPrefab();
					}
				}
			}
		}

		/// <summary>
		/// Gets the first module with a valid initial lane count.
		/// </summary>
		/// <returns>The module.</returns>
		/// <param name="filter">Filter.</param>
		public ModuleData GetModule(ModuleFilterData filter)
		{						
			ModuleData module = null;

			// Modules is dereferenced without a null check here.
			if(ModuleList != null && ModuleList.Modules.Count > 0 && filter != null)
			{
				// iterate all modules to check if one matches the requested filter
				foreach(string id in ModuleList.Modules.Keys)
				{		
					ModuleData moduleSetting = ModuleList.Modules[id];

					if(moduleSetting.Setting.InitialLaneCount >= -1)
					{
						module = moduleSetting;
						break;
					}
				}				
			}
			
			return module;
		}


		/// <summary>
		/// Gets the first respawn module of the given environment.
		/// </summary>
		/// <returns>The module.</returns>
		/// <param name="environment">Environment.</param>
		public ModuleData GetRespawnModuleForEnvironment(string environment)
		{						
			ModuleData module = null;

			if(ModuleList != null && 
                ModuleList.Modules.Count > 0 && 
				!string.IsNullOrEmpty (environment))
			{
				// iterate all modules to check if one is a respawn module of the environment
				foreach(string id in ModuleList.Modules.Keys)
				{		
					ModuleData moduleSetting = ModuleList.Modules[id];

					// Only the first environment of each module is compared; a module with an
					// empty list throws here.
					if( moduleSetting.Setting.IsRespawnModule &&
						moduleSetting.Setting.Environments[0].Equals (environment))
					{
						module = moduleSetting;
						break;
					}
				}				
			}
			
			return module;
		}		
		
		
		/// <summary>
		/// Return module with id.
		/// </summary>
		/// <param name="moduleId">Module identifier.</param>
		public ModuleData GetModule(string moduleId)
		{
			ModuleData module = null;
			
			if(!string.IsNullOrEmpty(moduleId) &&
               ModuleList != null &&
               ModuleList.Modules != null &&
               ModuleList.Modules.ContainsKey(moduleId))
			{
				module = ModuleList.Modules[moduleId];
			}
			
			return module;
		}
		
		
		
        public List<ModuleData> GetModulesByFilter(ModuleFilterData filter)
		{
            List<ModuleData> resultModuleDataList = new List<ModuleData> ();
						
			if(filter != null)
			{				
				// A fixed module list takes priority and bypasses setting matching completely;
				// unknown ids are skipped.
				if(filter.FixedModulesList != null &&
				   filter.FixedModulesList.Count > 0)
				{
					foreach(string moduleId in filter.FixedModulesList)
					{
						ModuleData moduleData = GetModule(moduleId);
						
						if(moduleData != null)
						{
							resultModuleDataList.Add (moduleData);
						}
					}
				}
				else if(ModuleList != null && 
				        ModuleList.Modules.Count > 0 &&
				        filter.ModuleSetting != null)
				{
					ModuleSettingData filterSetting = filter.ModuleSetting;


					// iterate all modules and get the ones matching the filter				
                    foreach (string moduleId in ModuleList.Modules.Keys)
					{
						// Get module from the list
                        ModuleData moduleData = ModuleList.Modules[moduleId];
						ModuleSettingData moduleSetting = moduleData.Setting;
						
						// Add the module if they match the filter
						if(moduleSetting != null && filterSetting.MatchWith (moduleSetting) )
						{                            
                            resultModuleDataList.Add(moduleData);
						}
					}		
				}				
			}
			
			return resultModuleDataList;
		}
		#endregion
	}
}

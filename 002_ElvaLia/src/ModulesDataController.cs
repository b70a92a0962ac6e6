/*
 * Turns the Module prefabs under a Resources folder into a ModuleListData keyed by each module's
 * Data id, sets and saves it, and gives the first Module as the sample prefab. Both methods drop
 * their reference to the loaded array, unload unused assets and force a garbage collection after
 * use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	public class ModulesDataController : JsonDataController
	{
        public const string JSON_ASSET_PATH = "GameData/modulesdata";

        public const string PREFABS_BASE_PATH = "Modules/";

        #region METHODS

        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        protected override string GetJsonTag()
        {
            return "modules";
        }

        protected override string GetDefaultPrefabsPath()
        {
            return PREFABS_BASE_PATH;
        }

        public override void LoadAndSaveDataFromPrefabs(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                path = PrefabsPath;
            }

            if (!string.IsNullOrEmpty(path))
            {
                Module[] modules = Resources.LoadAll<Module>(path);

                if (modules != null && modules.Length > 0)
                {
                    Dictionary<string, ModuleData> 
                        moduleData = new Dictionary<string, ModuleData>();

                    for(int i = 0, c = modules.Length; i < c; i++)
                    {
                        Module module = modules[i];
                        // Modules without Data or with an empty id are skipped; a repeated id
                        // keeps the last one read.
                        if (module != null && module.Data != null)
                        {
                            if (!string.IsNullOrEmpty(module.Data.Id))
                            {
                                moduleData[module.Data.Id] = 
                                    module.Data.ToData();
                            }
                        }
                    }

                    ModuleListData _data = new ModuleListData();
                    _data.Modules = moduleData;

                    // Data must be replaced before SaveData writes it.
                    this.SetNewData<ModuleListData>(_data);

                    SaveData();

                    // Clearing the local array lets UnloadUnusedAssets free the prefabs that are
                    // no longer referenced.
                    modules = null;

                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
            }
        }

        public override Object GetPrefab()
        {
            Object _prefab = null;

            Module[] Prefabs = Resources.LoadAll<Module>(PrefabsPath);

            if (Prefabs != null && Prefabs.Length > 0)
            {
                _prefab = Prefabs[0];
            }

            // The chosen prefab stays referenced through _prefab while the rest of the array is
            // released.
            Prefabs = null;

            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            return _prefab;
        }

		#endregion METHODS
	}
}

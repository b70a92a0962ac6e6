/*
 * Builds module object data from the ModuleObject prefabs under a Resources folder: each object's
 * Config is turned into data keyed by its Config id, wrapped in a ModuleObjectListData, set as the
 * current data and saved with the JsonDataController rules. The class also supplies the default
 * JSON asset, the module_objects tag and the ModuleObjects/ folder.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	public class ModuleObjectsDataController : JsonDataController
	{
        public const string JSON_ASSET_PATH = "GameData/moduleobjectsdata";

        public const string PREFABS_BASE_PATH = "ModuleObjects/";

		#region METHODS

        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        protected override string GetJsonTag()
        {
            return "module_objects";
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
                ModuleObject[] moduleObjs = Resources.LoadAll<ModuleObject>(path);

                if (moduleObjs != null && moduleObjs.Length > 0)
                {
                    Dictionary<string, ModuleObjectData> 
                        modObjsData = new Dictionary<string, ModuleObjectData>();

                    foreach (ModuleObject modObj in moduleObjs)
                    {
                        // An object without a Config, or whose Config id is empty, is skipped; a
                        // repeated id keeps the last one read.
                        if (modObj != null && modObj.Config != null)
                        {
                            if (!string.IsNullOrEmpty(modObj.Config.Id))
                            {
                                modObjsData[modObj.Config.Id] = modObj.Config.ToData();
                            }
                        }
                    }

                    ModuleObjectListData _data = new ModuleObjectListData();
                    _data.ModuleObjects = modObjsData;

                    // The new data must be set before SaveData, which writes whatever Data holds.
                    this.SetNewData<ModuleObjectListData>(_data);

                    SaveData();

                    // Releases prefabs left unreferenced after the conversion.
                    Resources.UnloadUnusedAssets();
                }
            }
        }

        public override Object GetPrefab()
        {
            Object _prefab = null;

            // Returns the first ModuleObject under PrefabsPath, or null when none is found.
            ModuleObject[] Prefabs = Resources.LoadAll<ModuleObject>(PrefabsPath);

            if (Prefabs != null && Prefabs.Length > 0)
            {
                _prefab = Prefabs[0];
            }

            return _prefab;
        }

		#endregion METHODS
	}
}

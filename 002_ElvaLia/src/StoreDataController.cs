/*
 * Builds store data from one Store prefab: the first Store under PrefabsPath supplies its list of
 * store items, which are keyed by id, wrapped in a StoreData, set as the current data and saved
 * with the JsonDataController rules. It also gives the default JSON asset, the storedata tag and
 * the Store/ folder.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	public class StoreDataController : JsonDataController
	{
        public const string JSON_ASSET_PATH = "GameData/storedata";

        public const string PREFABS_BASE_PATH = "Store/";

        #region METHODS

        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        protected override string GetJsonTag()
        {
            return "storedata";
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
                // The path only decides whether conversion runs; GetPrefab always reads
                // PrefabsPath.
                Object _prefab = GetPrefab();

                if (_prefab != null && _prefab is Store)
                {
                    Store store = (Store)_prefab;

                    // A store with no items leaves the current data unchanged and unsaved, though
                    // unused assets are still unloaded.
                    if (store != null && store.StoreItems != null && store.StoreItems.Count > 0)
                    {
                        Dictionary<string, StoreItemData> 
                            storeItemsData = new Dictionary<string, StoreItemData>();

                        foreach (StoreItem storeItem in store.StoreItems)
                        {
                            // Items with an empty id are skipped; a repeated id keeps the last
                            // item read.
                            if (!string.IsNullOrEmpty(storeItem.Id))
                            {
                                storeItemsData[storeItem.Id] = storeItem.ToData();
                            }
                        }

                        StoreData _data = new StoreData(storeItemsData);
                        this.SetNewData<StoreData>(_data);

                        SaveData();
                    }

                    Resources.UnloadUnusedAssets();
                }
            }
        }

        public override Object GetPrefab()
        {
            Object _prefab = null;

            Store[] Prefabs = Resources.LoadAll<Store>(PrefabsPath);

            if (Prefabs != null && Prefabs.Length > 0)
            {
                _prefab = Prefabs[0];
            }

            return _prefab;
        }

		#endregion METHODS
	}
}

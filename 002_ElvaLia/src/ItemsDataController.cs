/*
 * Controller for item data in JSON: it can rebuild the data from the Item prefabs under a
 * Resources folder, keyed by item id, and save it through the JsonDataController path and
 * extension rules. GetPrefab gives the first Item found under PrefabsPath.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    public class ItemsDataController : JsonDataController
    {
        public const string JSON_ASSET_PATH = "GameData/itemsdata";

        public const string PREFABS_BASE_PATH = "Items/";

        #region METHODS

        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        protected override string GetJsonTag()
        {
            return "items";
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
                Item[] _items = Resources.LoadAll<Item>(path);

                if (_items != null && _items.Length > 0)
                {
                    // Items with a null reference or an empty Id are skipped; a repeated Id keeps
                    // the last item read.
                    Dictionary<string, ItemData> itemsData = new Dictionary<string, ItemData>();

                    foreach (Item item in _items)
                    {
                        if (item != null)
                        {
                            if (!string.IsNullOrEmpty(item.Id))
                            {
                                itemsData[item.Id] = item.ToData();
                            }
                        }
                    }

                    ItemListData _data = new ItemListData();
                    _data.Items = itemsData;

                    // SetNewData must run before SaveData, which writes whatever is in Data;
                    // nothing changes when no Item is found.
                    this.SetNewData<ItemListData>(_data);

                    SaveData();

                    // Frees the loaded prefabs that are no longer referenced now that only their
                    // data is kept.
                    Resources.UnloadUnusedAssets();
                }
            }
        }

        public override Object GetPrefab()
        {
            Object _prefab = null;

            Item[] Prefabs = Resources.LoadAll<Item>(PrefabsPath);

            if (Prefabs != null && Prefabs.Length > 0)
            {
                _prefab = Prefabs[0];
            }

            return _prefab;
        }

		#endregion METHODS
	}
}

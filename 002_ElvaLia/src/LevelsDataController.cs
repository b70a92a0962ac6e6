/*
 * Rebuilds level data from the Level prefabs under a Resources folder into a LevelListData keyed
 * by level id, stores it and saves it with the JsonDataController rules, then unloads unused
 * assets. It also names the default JSON asset, the levels tag and the Levels/ prefab folder, and
 * GetPrefab returns the first Level found.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	public class LevelsDataController : JsonDataController
	{
        public const string JSON_ASSET_PATH = "GameData/levelsdata";

        public const string PREFABS_BASE_PATH = "Levels/";

		#region METHODS

        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        protected override string GetJsonTag()
        {
            return "levels";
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
                // Loads from the path argument, which falls back to PrefabsPath when empty.
                Level[] _levels = Resources.LoadAll<Level>(path);

                if (_levels != null && _levels.Length > 0)
                {
                    // Null entries and empty ids are skipped; a repeated id keeps the last level
                    // read.
                    Dictionary<string, LevelData> levelsData = new Dictionary<string, LevelData>();

                    foreach (Level level in _levels)
                    {
                        if (level != null)
                        {
                            if (!string.IsNullOrEmpty(level.Id))
                            {
                                levelsData[level.Id] = level.ToData();
                            }
                        }
                    }

                    LevelListData _data = new LevelListData();
                    _data.Levels = levelsData;

                    // Data is replaced before SaveData, which writes the current Data; if no Level
                    // is found both steps are skipped.
                    this.SetNewData<LevelListData>(_data);

                    SaveData();

                    Resources.UnloadUnusedAssets();
                }
            }
        }

        public override Object GetPrefab()
        {
            Object _prefab = null;

            // Uses PrefabsPath directly, not a path argument, and returns null when that folder
            // holds no Level.
            Level[] Prefabs = Resources.LoadAll<Level>(PrefabsPath);

            if (Prefabs != null && Prefabs.Length > 0)
            {
                _prefab = Prefabs[0];
            }

            return _prefab;
        }

		#endregion METHODS
	}
}

using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// This class manages the available maps and instantiates them
    /// </summary>
    public class MapManager : Singleton<MapManager>
    {
        #region Vars

        /// <summary>
        /// Prefix joined to each map's MapPath to form the Resources.Load path, so map prefabs must
        /// sit under a Resources folder in a "Maps" subfolder.
        /// </summary>
        protected const string DEFAULT_MAP_PATH = "Maps/";

        [SerializeField]
        protected List<MapData> MapList;
        /// <summary>
        /// Built from MapList in LoadMaps and keyed by MapData.Id; null until Init runs, so lookups
        /// before Init find nothing.
        /// </summary>
        protected Dictionary<string, MapData> Maps;

        // Level Manager Reference
        protected LevelManager LevelManager;

        #endregion

        #region Properties

        public bool IsInitialized { get; protected set; }

        #endregion

        #region Init

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function initializes this instance.
        /// </summary>
        public virtual void Init(bool forceInit = false)
        {
            // Runs setup once; forceInit rebuilds the dictionary from MapList and fetches the
            // LevelManager again.
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;
                // The LevelManager must exist on GameManager before Init, or level-based lookups
                // later log that the levelId is null.
                LevelManager = GameManager.Instance.LevelManager;

                // A fresh dictionary drops every entry from an earlier forced Init, so only the
                // current MapList is served.
                Maps = new Dictionary<string, MapData>();

                LoadMaps();
            }
        }

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function loads maps into dictionary from list
        /// </summary>
        protected virtual void LoadMaps()
        {
            if (MapList != null && MapList.Count > 0)
            {
                foreach (MapData mapData in MapList)
                {
                    // The indexer overwrites rather than throwing, so when two entries share an Id
                    // the later one in the list wins; a null entry or null Id would throw here.
                    Maps[mapData.Id] = mapData;
                }
            }
            else
            {
                Debug.LogWarning("[MapManager] Map List is null or empty.");
            }
        }

        #endregion

        #region Map

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function instantiates map by map id from the Maps dictionary.
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public Map InstantiateMapById(string mapId)
        {
            // Returns null when the id is unknown, the path is empty, or no prefab is found at the
            // path; each case is logged.
            Map map = null;

            MapData mapData = GetMapDataById(mapId);
            map = InstantiateMap(mapData);

            return map;
        }

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function instantiates a map by level id
        /// </summary>
        /// <param name="levelId"></param>
        /// <returns></returns>
        public Map InstantiateMapByLevelId(string levelId)
        {
            Map map = null;

            MapData mapData = GetMapDataByLevelId(levelId);
            map = InstantiateMap(mapData);

            return map;
        }

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function instantiates map by map data
        /// </summary>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public Map InstantiateMap(MapData mapData)
        {
            Map map = null;

            // The three checks give separate log messages for a null MapData, a missing MapPath
            // and a missing prefab.
            if (mapData != null)
            {
                string mapPath = GetMapPath(mapData);
                if (!string.IsNullOrEmpty(mapPath))
                {
                    // Example: MapPath "Chapter1" loads "Maps/Chapter1" from Resources.
                    Map mapPrefab = Resources.Load<Map>(mapPath);
                    if (mapPrefab != null)
                    {
                        // Creates a new scene instance on every call; the caller owns it and must
                        // destroy it when replacing the map.
                        map = Object.Instantiate(mapPrefab);
                    }
                    else
                    {
                        Debug.LogError("[MapManager] This map does not exist: " + mapData.Id);
                    }
                }
                else
                {
                    Debug.LogError("[MapManager] This map does not exist: " + mapData.Id);
                }
            }
            else
            {
                Debug.LogError("[MapManager] You are trying to instantiate a null map");
            }

            return map;
        }

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function gets the map data from dictionary by id and returns it if exists.
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public MapData GetMapDataById(string mapId)
        {
            MapData mapData = null;

            // Null or empty ids, an uninitialized manager and unknown ids all return null with a
            // warning, never an exception.
            if (!string.IsNullOrEmpty(mapId) && Maps != null && Maps.ContainsKey(mapId))
            {
                mapData = Maps[mapId];
            }
            else
            {
                Debug.LogWarning("[MapMapanager] It is not possible to find this map: " + mapId);
            }

            return mapData;
        }

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function returns the map data given a levelId.
        /// </summary>
        /// <param name="levelId"></param>
        /// <returns></returns>
        public MapData GetMapDataByLevelId(string levelId)
        {
            MapData mapData = null;

            // This warning also fires when LevelManager is null, although it only names the
            // levelId.
            if (levelId != null && LevelManager != null)
            {
                LevelData levelData = LevelManager.GetLevel(levelId);
                if (levelData != null)
                {
                    // Map ids follow the chapter number as text, so chapter 2 resolves to the map
                    // whose Id is "2".
                    string mapDataId = levelData.Chapter.ToString();
                    mapData = GetMapDataById(mapDataId);
                }
                else
                {
                    Debug.LogWarning("[MapManager] There is no level with this id: " + levelId);
                }
            }
            else
            {
                Debug.LogWarning("[MapManager] The levelId is null");
            }

            return mapData;
        }

        public string GetIndicatorLevelId()
        {
            return Ben10GameManager.Instance.GetNextLevelIdToPlay();
        }

        #endregion

        #region Utils

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function returns the map path of the given map asset.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected string GetMapPath(MapData data)
        {
            string mapPath = null;

            if (data != null && !string.IsNullOrEmpty(data.MapPath))
            {
                // The null result on failure makes InstantiateMap log and return null.
                mapPath = DEFAULT_MAP_PATH + data.MapPath;
            }
            else
            {
                Debug.LogWarning("[MapManager] This map does not exist or there is no map path specified for it.");
            }

            return mapPath;
        }

        /// -----------------------------------------------------------------------------------
        /// <summary>
        /// This function gets the path of a map asset by its id
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        protected string GetMapPathById(string mapId)
        {
            string mapPath = null;

            MapData mapData = GetMapDataById(mapId);
            mapPath = GetMapPath(mapData);

            return mapPath;
        }

        #endregion

        public virtual void ChangeMap(string levelId)
        {
            // The level is stored before the reload so the reloaded scene can read it back as the
            // last played level.
            Ben10GameManager.Instance.Ben10PlayerManager.SetLastPlayedLevel(levelId);
            // Reloads the scene into the menu instead of swapping the map in place, so every object
            // in the current scene is rebuilt.
            Ben10LoadingManager.Instance.ReloadScene((int)Ben10GameModeType.Menu);
        }

        /// <summary>
        /// A map counts as unlocked only when the player has reached its first level and that level
        /// is also reported as not locked; both must hold.
        /// </summary>
        public virtual bool IsMapUnlocked(string mapId)
        {
            bool isUnlocked = false;

            // Unknown map ids return false.
            MapData mapToUnlock = GetMapDataById(mapId);
            if (mapToUnlock != null)
            {
                // Example: FirstLevelIndex 10 with last unlocked level 9 stays locked whatever
                // IsLevelLocked reports.
                int firstLevel = mapToUnlock.FirstLevelIndex;
                int lastUnlockedLevel = Ben10GameManager.Instance.GetLastUnlockedLevel();

                if (lastUnlockedLevel >= firstLevel &&
                    !Ben10LevelManager.Instance.IsLevelLocked(Ben10LevelManager.Instance.GetLevelIdFromNumber(firstLevel)))
                {
                    isUnlocked = true;
                }
            }

            return isUnlocked;
        }
    }
}

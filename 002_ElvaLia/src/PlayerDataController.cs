/*
 * Player data controller that keeps a JSON copy in player preferences: loading takes the stored
 * preference when there is one, otherwise it loads through the base class and copies the result
 * into the preference. Saving goes through the base class, then the preference, then
 * reinitializes. LoadAndSaveDataFromPrefabs can replace the data with one built from a Player
 * prefab.
 */
using UnityEngine;

namespace ElvaLia
{
    public class PlayerDataController : PlayerJsonDataController
    {
        #region CONSTANTS	

        /// <summary>
        /// With this null default and no name set in the inspector, ReadPref finds nothing and
        /// WritePref stores nothing, so every load goes through the base class.
        /// </summary>
        protected const string DEFAUL_PLAYER_PREF_NAME = null;

        #endregion CONSTANTS
        #region PROPERTIES

        public string PlayerPrefName;

        #endregion PROPERTIES
        #region SYSTEM_METHODS

        public PlayerDataController() { }

        #endregion SYSTEM_METHODS
        #region CALLBACKS

        public override void Init(bool forceLoad = false)
        {
            if (string.IsNullOrEmpty(this.PlayerPrefName))
            {
                this.PlayerPrefName = GetDefaultPlayerPrefName();
            }

            base.Init(forceLoad);
        }

        #endregion CALLBACKS
        #region METHODS

        public override void LoadData(string path = null, string extension = null)
        {
            // check pref
            string _dataJson = ReadPref(this.PlayerPrefName);

            if (string.IsNullOrEmpty(_dataJson))
            {
                // json file
                base.LoadData(path, extension);
                Debug.Log("[PlayerDataController] Reading json: " + PlayerPrefName + " ---> " + Data);
                // Copying the loaded JSON into the preference makes the next load read the
                // preference instead.
                WritePref(this.PlayerPrefName, this.Data);
            }
            else
            {
                Debug.Log("[PlayerDataController] Reading pref: " + PlayerPrefName + " ---> " + _dataJson);
                this.Data = _dataJson;
            }
        }

        public override void SaveData(string assetPath = null, string fileExtension = null)
        {
            base.SaveData(assetPath, fileExtension);

            if (!string.IsNullOrEmpty(Data))
            {
                WritePref(this.PlayerPrefName, this.Data);
            }

            // Init runs with forceLoad true after each save.
            Init(true);
        }

        public override void LoadAndSaveDataFromPrefabs(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                path = PrefabsPath;
            }

            if (!string.IsNullOrEmpty(path))
            {
                // The path only decides whether conversion runs; the prefab itself comes from
                // GetPrefab, and anything that is not a Player is ignored.
                Object _prefab = GetPrefab();

                if (_prefab != null && _prefab is Player)
                {
                    Player _player = (Player)_prefab;

                    PlayerData _data = _player.ToData();
                    this.SetNewData<PlayerData>(_data);

                    SaveData();

                    Resources.UnloadUnusedAssets();
                }
            }

        }

        protected virtual string GetDefaultPlayerPrefName()
        {
            return DEFAUL_PLAYER_PREF_NAME;
        }

        protected virtual string ReadPref(string prefName, string defaultPrefValue = null)
        {
            string data = null;

            Debug.Log("[PlayerDataController] PlayerPref HasKey : " + prefName + " ----> " + PlayerPrefs.HasKey(prefName));

            // Returns null when the name is empty or the key is absent, which makes LoadData fall
            // back to the base load.
            if (!string.IsNullOrEmpty(prefName) && PlayerPrefs.HasKey(prefName))
            {
                data = PlayerPrefs.GetString(prefName, defaultPrefValue);
            }

            return data;
        }

        protected virtual void WritePref(string prefName, string prefValue)
        {
            if (!string.IsNullOrEmpty(prefName))
            {
                PlayerPrefs.SetString(prefName, prefValue);
            }
        }

        #endregion METHODS
    }
}

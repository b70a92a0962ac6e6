/*
 * Abstract base for controllers whose data lives as a string in player preferences under
 * PlayerPrefName. Init fills in a default name before base initialization, LoadData copies the
 * stored string into Data, and SaveData writes Data back and reinitializes with a forced load.
 */
using UnityEngine;

namespace ElvaLia
{
    public abstract class PlayerPrefDataController : DataController
    {
        #region CONSTANTS	

        protected const string DEFAUL_PLAYER_PREF_NAME = null;

        #endregion CONSTANTS
        #region PROPERTIES

        /// <summary>
        /// Empty until set in the inspector or by Init from GetDefaultPlayerPrefName; while it is
        /// empty, nothing is read or written.
        /// </summary>
        public string PlayerPrefName;

        public string DefaultPrefValue;

        #endregion PROPERTIES
        #region SYSTEM_METHODS

        protected PlayerPrefDataController() { }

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
            string _dataJson = ReadPref(this.PlayerPrefName, this.DefaultPrefValue);
            Debug.Log("[PlayerPrefDataController] Reading pref: " + PlayerPrefName + " ---> " + _dataJson);

            // When the preference is missing or empty, Data keeps whatever it held before.
            if (!string.IsNullOrEmpty(_dataJson))
            {
                this.Data = _dataJson;
            }
        }

        public override void SaveData(string assetPath = null, string fileExtension = null)
        {
            // An empty Data is not written, so a save never clears a stored preference.
            if (!string.IsNullOrEmpty(Data))
            {
                WritePref(this.PlayerPrefName, this.Data);
            }

            // Init runs after every save, even when nothing was written.
            Init(true);
        }

        protected virtual string GetDefaultPlayerPrefName()
        {
            return DEFAUL_PLAYER_PREF_NAME;
        }

        protected virtual string ReadPref(string prefName, string defaultPrefValue = null)
        {
            string data = null;

            Debug.Log("[PlayerPrefDataController] PlayerPref HasKey : " + prefName + " ----> " + PlayerPrefs.HasKey(prefName));

            // DefaultPrefValue is only passed on after HasKey succeeds.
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

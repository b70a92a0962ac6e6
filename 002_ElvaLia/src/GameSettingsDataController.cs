/*
 * Settings controller stored in player preferences through its base class, supplying the default
 * JSON asset path, the game_settings tag and an empty prefab path.
 */
using UnityEngine;

namespace ElvaLia
{
	public class GameSettingsDataController : PlayerPrefDataController
	{
        public const string JSON_ASSET_PATH = "GameData/gamedata";

        public const string PREFABS_BASE_PATH = "";

        #region METHODS

        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        protected override string GetJsonTag()
        {
            return "game_settings";
        }

        protected override string GetDefaultPrefabsPath()
        {
            return string.Empty;
        }

        /// <summary>
        /// An empty path falls back to PrefabsPath before the conversion check.
        /// </summary>
        public override void LoadAndSaveDataFromPrefabs(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                path = PrefabsPath;
            }

            if (!string.IsNullOrEmpty(path))
            {
            }
        }

		#endregion METHODS
	}
}

using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// JSON side of the player data: the default asset, the tag and the prefab the player data is
	/// rebuilt from.
	/// </summary>
	public abstract class PlayerJsonDataController : JsonDataController
	{
		#region CONSTANTS

		public const string JSON_ASSET_PATH = "GameData/playerdata";

		public const string PREFABS_BASE_PATH = "Player/";

		#endregion CONSTANTS
		#region METHODS

		protected override string GetDefaultDataAssetPath()
		{
			return JSON_ASSET_PATH;
		}

		protected override string GetDefaultPrefabsPath()
		{
			return PREFABS_BASE_PATH;
		}

		protected override string GetJsonTag()
		{
			return PlayerData.JSON_SECTION_TAG;
		}

		/// <summary>
		/// The first Player found under PrefabsPath, or null.
		/// </summary>
		public override Object GetPrefab()
		{
			Object prefab = null;

			Player[] prefabs = Resources.LoadAll<Player>(PrefabsPath);
			if (prefabs != null && prefabs.Length > 0)
			{
				prefab = prefabs[0];
			}

			return prefab;
		}

		#endregion METHODS
	}
}

/*
 * Data controller for Omnitrix data that points the base class at the GameData JSON asset, the
 * omnitrix section tag and the Omnitrix resources folder. LoadAndSaveDataFromPrefabs rebuilds the
 * stored data from prefabs: it takes the first Omnitrix prefab in resources, converts it and every
 * Omnitrix below it into data keyed by Id, sets that as the controller's data and saves it.
 */
using UnityEngine;
using ElvaLia;
using System.Collections.Generic;

namespace Eltanix
{
	public class OmnitrixDataController : Ben10DataController
	{
		public const string JSON_ASSET_PATH = "GameData/omnitrixData";
		public const string PREFABS_BASE_PATH = "Omnitrix/";

		protected override string GetDefaultDataAssetPath()
		{
			return JSON_ASSET_PATH;
		}

		protected override string GetJsonTag()
		{
			return OmnitrixListData.JSON_SECTION_TAG;
		}

		protected override string GetDefaultPrefabsPath()
		{
			return PREFABS_BASE_PATH;
		}

		public override void LoadAndSaveDataFromPrefabs(string path)
		{
			// An empty path falls back to PrefabsPath; after that the path is only checked for
			// emptiness, since GetPrefab loads from PREFABS_BASE_PATH.
			if (string.IsNullOrEmpty(path))
			{
				path = PrefabsPath;
			}

			if (!string.IsNullOrEmpty(path))
			{
				Omnitrix  omnitrix = (Omnitrix)GetPrefab();

				if (omnitrix != null)
				{
					Omnitrix[] OmnitrixGameObjects = omnitrix.GetComponentsInChildren<Omnitrix>();

					if (OmnitrixGameObjects != null && OmnitrixGameObjects.Length > 0)
					{
						Dictionary<string, OmnitrixData> omnitrixData = new Dictionary<string, OmnitrixData>();

						foreach (Omnitrix obj in OmnitrixGameObjects)
						{
							if (obj != null && !string.IsNullOrEmpty(obj.Id))
							{
								// Components without an Id are skipped, and with duplicate Ids the
								// last one found is kept.
								omnitrixData[obj.Id] = (OmnitrixData)obj.ToData();
							}
						}

						OmnitrixListData omnitrixDataObject = new OmnitrixListData();
						omnitrixDataObject.Omnitrix = omnitrixData;

						SetNewData(omnitrixDataObject);
						SaveData();
					}

					// Unused assets are released whether or not any Omnitrix components were
					// found.
					Resources.UnloadUnusedAssets();
				}
			}
		}

		public override Object GetPrefab()
		{
			Object obj = null;

			// When the folder holds several prefabs, only the first one returned is used; none
			// found gives null.
			Omnitrix[] Omnitrix = Resources.LoadAll<Omnitrix>(PREFABS_BASE_PATH);

			if (Omnitrix != null && Omnitrix.Length > 0)
			{
				obj = Omnitrix[0];
			}

			return obj;
		}
	}
}

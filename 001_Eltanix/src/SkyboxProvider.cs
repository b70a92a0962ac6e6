/*
 * Picks, loads and places a skybox for a level. GetSkyboxInstance turns the level id into a
 * number, maps that number to a SkyboxType and finds the first SkyboxData entry of that type. It
 * then loads that entry's prefab from Resources at BaseSkyboxPath plus the entry's Path,
 * instantiates it under a shared container object and copies the entry's Offset onto it. A missing
 * entry, an empty path or a failed load gives null.
 */
namespace Eltanix 
{
	using System.Collections.Generic;
	using System.Xml.Serialization;
	
	using SmartLocalization;
	using UnityEngine;

	using ElvaLia;

	public class SkyboxProvider : Singleton<SkyboxProvider>
	{
		#region Constants

		public const string DEFAULT_SKYBOX_CONTAINER_NAME = "_Skybox";
		public const string DEFAULT_SKYBOX_BASE_PATH = "Skybox/";

		#endregion

		#region SkyboxData struct

		[System.Serializable]
		public class SkyboxData
		{
			public SkyboxType Type;
			public string Path;
			public Vector3 Offset;
		}

		#endregion

		#region Data

		public List<SkyboxData> SkyboxPaths;
		/// <summary>
		/// Prefixed to every entry's Path, so with the default value a Path of P gives the
		/// Resources path Skybox/P.
		/// </summary>
		[SerializeField]
		protected string BaseSkyboxPath = DEFAULT_SKYBOX_BASE_PATH;

		#endregion

		#region Properties

		/// <summary>
		/// Determines if the current instance is initialized.
		/// </summary>
		/// <value><c>true</c> if is initialized; otherwise, <c>false</c>.</value>
		public bool IsInitialized { get; protected set; }

		#endregion

		#region Init

		/// <summary>
		/// Init the instance.
		/// </summary>
		/// <param name="forceLoad">If set to <c>true</c> force load.</param>
		public virtual void Init(bool forceLoad = true)
		{
			// Only creates an empty list when none is serialized; the entries themselves come from
			// the serialized SkyboxPaths.
			if (!IsInitialized || forceLoad) {

				if(SkyboxPaths == null)
				{
					SkyboxPaths = new List<SkyboxData>();
				}
			}
		}

		#endregion

		#region Get methods

		/// <summary>
		/// Gets the skybox instance by level, gets the perfab and returns its instance
		/// </summary>
		/// <returns>The skybox prefab.</returns>
		/// <param name="levelid">Level id.</param>
		public Ben10Skybox GetSkyboxInstance(string levelid)
		{
			Ben10Skybox result = null;

			int level = Ben10GameManager.Instance.Ben10LevelManager.GetLevelIdNumber(levelid);
			SkyboxType typeSkybox = GetTypeByLevel(level);

			var skyboxPrefab = GetSkyboxPrefabByType(typeSkybox);
			var data = GetSkyboxData(typeSkybox);

			if(skyboxPrefab != null && data != null)
			{
				result = InstantiateSkybox(skyboxPrefab);
				// The offset is taken from the data entry and overwrites whatever value the prefab
				// held.
				result.Offset = data.Offset;
			}

			return result;
		}

		public virtual SkyboxType GetTypeByLevel (int level)
		{
			SkyboxType type = SkyboxType.Main;
			
			// Levels below 31 use Main and levels 31 to 60 use City. Levels 61 and above fall back
			// to the initial Main, so 45 gives City and 75 gives Main.
			if (level < 31) {
				type = SkyboxType.Main;
			} else if (level < 61) {
				type = SkyboxType.City;
			}

			return type;
		}

		#endregion

		#region Helper methods

		protected virtual Ben10Skybox InstantiateSkybox(Ben10Skybox prefab)
		{
			Ben10Skybox instance = null;

			if(prefab != null)
			{
				Transform container = GetSkyboxContainer();

				instance = GameObject.Instantiate(prefab);
				// Copies the prefab name so the instance does not carry Unity's (Clone) suffix.
				instance.name = prefab.name;
				instance.transform.parent = container;
			}

			return instance;
		}

		protected virtual Transform GetSkyboxContainer()
		{
			Transform container = null;

			GameObject containerGo = GameObject.Find(DEFAULT_SKYBOX_CONTAINER_NAME);
			// The container is looked up by name and created at the scene root as first sibling
			// only when it is absent, so all skyboxes share one container.
			if (containerGo == null) {
				containerGo = new GameObject ();
				containerGo.name = DEFAULT_SKYBOX_CONTAINER_NAME;
				containerGo.transform.SetAsFirstSibling();
			} 

			container = containerGo.transform;

			return container;
		}

		protected virtual Ben10Skybox GetSkyboxPrefabByType(SkyboxType type)
		{
			Ben10Skybox result = null;

			var path = GetSkyboxPrefabPath(type);
			if (!string.IsNullOrEmpty(path)) {
				result = Resources.Load<Ben10Skybox>(path);
			}

			return result;
		}

		protected virtual string GetSkyboxPrefabPath(SkyboxType type)
		{
			string result = null;

			var data = GetSkyboxData(type);
			if (data != null && !string.IsNullOrEmpty(data.Path)) {
				result = BaseSkyboxPath + data.Path;
			} 

			return result;
		}

		protected virtual SkyboxData GetSkyboxData(SkyboxType type)
		{
			SkyboxData result = null;

			if (SkyboxPaths != null && SkyboxPaths.Count > 0) {
				foreach (var data in SkyboxPaths) {
					// Returns the first entry of the type; later entries with the same type are
					// never used.
					if (data != null && data.Type == type) {
						result = data;
						break;
					}
				}
			}

			return result;
		}
		#endregion
	}
}

/*
 * Abstract base for components that own one kind of game data as JSON text in Data. Init fills a
 * default prefab path and loads once unless forced. SetNewData wraps a serializable object under
 * the subclass's JSON tag and stores the result. The static helpers read text assets through
 * Resources and write JSON files under the project's Resources folder. Subclasses supply the
 * paths, the tag, and the load, save and prefab-import steps.
 */
namespace ElvaLia {

	using System;
	using System.IO;

	using UnityEngine;

	using ElvaLia.MiniJSON;

	public abstract class DataController : MonoBehaviour {

		/// <summary>
		/// Ids of ControllerType, the key of each controller in the DataManager.
		/// </summary>
		public static class DataControllerType {
			public const int LevelsData = 1;
			public const int PlayerData = 4;
			public const int StoreData = 5;
			public const int CharactersData = 8;
			public const int TutorialData = 9;
		}

		protected const string ENGINE_BASE_RESOURCES_PATH = "Assets/ElvaLia/Resources/";
		public const string DATA_PATH_FORMAT = "Assets/ElvaLia/Resources/{0}{1}";
		public const string DEFAULT_FILE_EXTENSION = ".json";

		[HideInInspector]
		public int ControllerType;
		public String PrefabsPath;
		public String Data { get; protected set; }
		protected bool IsInitialized;

		protected abstract String GetDefaultDataAssetPath();
		protected abstract String GetDefaultPrefabsPath();
		protected abstract String GetJsonTag();

		public abstract void LoadData(String path = null, String extension = null);
		public abstract void SaveData(String assetPath = null, String fileExtension = null);
		public abstract void LoadAndSaveDataFromPrefabs(String path = null);

		/// <summary>
		/// An empty PrefabsPath is filled on every call, even when the data is already loaded.
		/// </summary>
		public virtual void Init(bool forceLoad = false) {
			if (String.IsNullOrEmpty(this.PrefabsPath)) {
				this.PrefabsPath = this.GetDefaultPrefabsPath();
			}
			if (!this.IsInitialized || forceLoad) {
				this.IsInitialized = true;
				this.LoadData();
			}
		}

		public virtual UnityEngine.Object GetPrefab() {
			UnityEngine.Object returnValue = null;
			return returnValue;
		}

		/// <summary>
		/// A null object or an empty parse result keeps the previous Data.
		/// </summary>
		public virtual void SetNewData<T>(T dataToSave) where T : ISerializableObject<T> {
			if (dataToSave != null) {
				String parsedData = this.ParseData(dataToSave);
				if (!String.IsNullOrEmpty(parsedData)) {
					this.Data = parsedData;
				}
			}
		}

		/// <summary>
		/// Wraps the serialized object under the tag. For example, tag "levels" and Serialize
		/// returning X give {"levels":X}. The null branch yields "{}".
		/// </summary>
		protected virtual String ParseData<T>(T dataToParse) where T : ISerializableObject<T> {
			String parsedData = string.Empty;

			if (dataToParse != null) {
				String json = "\"" + this.GetJsonTag() + "\":";
				json += dataToParse.Serialize();
				json = "{" + json + "}";

				parsedData = json;
			} else {
				parsedData = "{}";
			}

			return parsedData;
		}

		/// <summary>
		/// The name is a Resources path. The text is copied out before the asset is unloaded, so
		/// the returned string stays usable after UnloadUnusedAssets and the forced GC.
		/// </summary>
		protected static String ReadTextAsset(String assetName) {
			String returnValue = null;
			
			TextAsset textAsset = Resources.Load<TextAsset>(assetName);
			if (textAsset != null) {
				returnValue = textAsset.text;
			}

			Debug.Log("[DataController] Read Text Asset: " + assetName + " -- " + (textAsset != null ? textAsset.GetInstanceID().ToString() : "null"));
			Debug.Log("[DataController] Text: " + returnValue);

			if (textAsset != null) {
				Resources.UnloadAsset(textAsset);
			}
			textAsset = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			
			return returnValue;
		}

		protected static string ReadJson(string dataAssetPath, string fileExtension, string dataPathFormat) {
			String returnValue = null;

			return returnValue;
		}

		/// <summary>
		/// An empty asset path writes nothing. Otherwise the file's whole content is replaced with
		/// dataToWrite.
		/// </summary>
		protected static void WriteJson(string dataToWrite, string dataAssetPath, string fileExtension, string dataPathFormat) {
			if (!String.IsNullOrEmpty(dataAssetPath)) {
				// The path is the format filled with the asset path and the extension, e.g.
				// "levels" gives Assets/ElvaLia/Resources/levels.json. The directory must already
				// exist.
				string path = String.Format(dataPathFormat, dataAssetPath, fileExtension);
				if (!File.Exists(path)) {
					File.Create(path).Close();
				}

				File.WriteAllText(path, dataToWrite);
			}
		}
	}
}

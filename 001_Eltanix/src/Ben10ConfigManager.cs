/*
 * Loads the game's JSON configuration at startup and exposes it as typed data objects. Init must
 * run first because it sets the disk path prefix and the section key that the other steps read.
 * Init resolves a URL through GetConfigUrl, which reads two bundled text resources and probes the
 * chosen server, then hands that URL to RetrieveRemoteData. That coroutine compares the download's
 * json_version with the best local copy from CheckResourcesAndSD (bundled resource versus
 * persistentDataPath file), saves a newer download to disk, and passes the winning dictionary to
 * ParseObject. ParseObject builds the four nested data classes from the platform section, and
 * listeners are told through RaiseOnConfigLoadFinished on every finishing path except when an
 * update dialog is shown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

using ElvaLia;


namespace Eltanix
{
	/// <summary>
	/// Subclass of ConfigManager that also acts as a Unity component: coroutines are started on it,
	/// and the Instance accessor attaches it to the base singleton's GameObject.
	/// </summary>
	public class Ben10ConfigManager : ConfigManager  {
		
		protected const string ANDROID_JSON_SECTION = "android";
		protected const string IOS_JSON_SECTION = "ios";

		/// <summary>
		/// Key of the platform section that ParseObject looks up; it is static and null until Init
		/// assigns it, so Init must run before ParseObject.
		/// </summary>
		private static string JSON_SECTION;
		protected const string VERSION_SECTION = "json_version";
		protected const string CONFIG_FILE_NAME = "config";
		protected const string CONFIG_FILE_ALT_NAME = "config_alt";
		protected const string CONFIG_FILE_EXTENSION = ".json";
		protected const string CONFIG_BASE_URL = "http://www.baseurl.com/";
		protected const string CONFIG_URL = CONFIG_BASE_URL + "config.json";
		protected const string CONFIG_ALT_URL = CONFIG_BASE_URL + "config_alt.json";
		/// <summary>
		/// Set only by ShowUpdateDialog and reset by Init; while true, RetrieveRemoteData skips its
		/// final NotifyConfigLoaded call.
		/// </summary>
		protected bool updateDialogShowed = false;

		/// <summary>
		/// Becomes true only when the remote request finishes within the time limit without a
		/// transport error; the fallback paths in RetrieveRemoteData notify listeners but leave it
		/// false.
		/// </summary>
		public bool configLoadedFlag = false;

		/// <summary>
		/// Directory prefix for the saved config, ending in a slash; null until Init, and GetPath
		/// builds every disk path from it.
		/// </summary>
		private static string CurrentFilePath = null;
		
		public string LocalData { get; protected set; }
		public string RemoteData { get; protected set; }
		
		/// <summary>
		/// CurrentBuildConfig and AppConfig are null after Init until ParseObject or
		/// InitDefaultConfig assigns them; AliensConfig and ItemsConfig are assigned only by
		/// ParseObject.
		/// </summary>
		public CurrentBuildConfigData CurrentBuildConfig {get; protected set;}
		public AppConfigData AppConfig {get; protected set;}
		public AliensConfigData AliensConfig {get; protected set;}
        public ItemsConfigData ItemsConfig { get; protected set; }
		
		/// <summary>
		/// Platform flags written by SetPlatform from the ConfigType resource; at most one of the
		/// three is true at a time.
		/// </summary>
		public bool IsAmazon{ get; protected set; }
		public bool IsGooglePlay{ get; protected set; }
		public bool IsIOS{ get; protected set; }


		public Ben10ConfigManager () {

		}


		/// <summary>
		/// Passes true to base.Init whatever forceInit holds. The URL lookup runs as one coroutine
		/// whose callback starts the download as a second coroutine, so the download begins only
		/// after the probe request in GetConfigUrl has finished or been skipped.
		/// </summary>
		public override void Init(bool forceInit = false) {
			
			base.Init(true);
			
			CurrentFilePath = Application.persistentDataPath + "/";
			// The section key is set to the android one here; SetPlatform only sets the flags and
			// does not change this key.
			JSON_SECTION = ANDROID_JSON_SECTION;
			CurrentBuildConfig = null;
			AppConfig = null;
			updateDialogShowed = false;

			StartCoroutine(GetConfigUrl((string url) => {
				StartCoroutine(RetrieveRemoteData(url));
			}));
		}

		public void OnApplicationPause (bool didPause) {
			if (!didPause && !configLoadedFlag) {

			}
		}
		
		/// <summary>
		/// Hides the base Instance. When the cached instance is not this subclass, the base
		/// accessor's object is reused: a new Ben10ConfigManager is added to that same GameObject,
		/// takes over from older managers through RestoreFromPreviousInstance, becomes the cached
		/// instance and renames the GameObject. Later calls return the cached object without
		/// repeating this work.
		/// </summary>
		public static new Ben10ConfigManager Instance {
			get {
				if (_instance == null || !(_instance is Ben10ConfigManager)) {
					ConfigManager tmpManager = ConfigManager.Instance;
					if (!(tmpManager is Ben10ConfigManager)) {
						GameObject singletonObject = tmpManager.gameObject;
						Ben10ConfigManager newCManager = singletonObject.AddComponent<Ben10ConfigManager>();
						RestoreFromPreviousInstance(newCManager);
						_instance = newCManager;
						// typeof(...) converts to the full type name, so the object is named "(s)
						// Eltanix.Ben10ConfigManager".
						_instance.gameObject.name = "(s) " + typeof(Ben10ConfigManager);
					} else {
						_instance = tmpManager;
					}
				}
				return _instance as Ben10ConfigManager;
			}
		}
		
		/// <summary>
		/// Disables every other ConfigManager component that FindObjectsOfType returns, and calls
		/// Init on the replacement when an earlier manager was initialized and the replacement is
		/// not yet.
		/// </summary>
		protected static void RestoreFromPreviousInstance (Ben10ConfigManager managerToRestore) {
			if (managerToRestore != null) {
				ConfigManager[] earlierBases = FindObjectsOfType<ConfigManager>();
				if (earlierBases != null && earlierBases.Length > 0) {
					foreach(ConfigManager earlierBase in earlierBases) {
						if (earlierBase != null && !earlierBase.Equals(managerToRestore)) {
							if (earlierBase.IsInitialized && !managerToRestore.IsInitialized) {
								managerToRestore.Init();
							}
							earlierBase.enabled = false;
						}
					}
				}
			}
		}
		
		protected override void RaiseOnLocalDataLoaded(bool success) {
			base.RaiseOnLocalDataLoaded(success);
		}
		
		public override void LoadLocalData() {
			base.LoadLocalData();
		}
		
		public override void LoadRemoteData() {
			base.LoadRemoteData();
		}
		
		/// <summary>
		/// Resolves the config URL and passes it to callback exactly once on each path.
		/// Files/ConfigFile holds lines of a key, a space and a URL prefix; Files/ConfigType holds
		/// a key, a comma and a platform name. Example: ConfigType "Dev,GooglePlay" with a
		/// ConfigFile line "Dev P" sets IsGooglePlay and gives url "Pconfig.json"; that url is
		/// fetched once and used only if the fetch reports no error, otherwise the Default URL is
		/// passed.
		/// </summary>
		protected IEnumerator GetConfigUrl(Action<string> callback) {

			string[] configs = {};
			string base_URL = string.Empty;
			
			TextAsset configFileAsset = Resources.Load<TextAsset>("Files/ConfigFile");
			if (configFileAsset != null)
			{
				// Split on '\n' only; each line is then split on single spaces, so the key is the
				// text before the first space and the prefix is the text between the first and
				// second spaces.
				configs = configFileAsset.text.Split('\n');
				
				for (int i = 0; i < configs.Length; i++)
				{
					string[] words = configs[i].Split(' ');
					// The first Default line wins; base_URL stays empty when there is none, so
					// every fallback below then passes an empty string.
					if (words[0].Equals("Default"))
					{
						base_URL = words[1] + "config.json";
						break;
					}
				}
			}
			
			TextAsset configTypeAsset = Resources.Load<TextAsset>("Files/ConfigType");
			
			if (configTypeAsset != null)
			{
				string[] wordsType = configTypeAsset.text.Split(',');
				string wordToSearch = wordsType[0];
				// A text without a comma gives a key only and an empty platform, which leaves all
				// three platform flags false.
				string platform = (wordsType.Length > 1) ? wordsType[1] : string.Empty;
				
				// Runs even when ConfigFile is missing, so the flags follow ConfigType regardless
				// of which URL ends up chosen.
				SetPlatform(platform);
				
				if (configFileAsset != null)
				{
					string url = string.Empty;
					
					for (int i = 0; i < configs.Length; i++)
					{
						// An empty key matches no line and leaves url empty.
						if (!wordToSearch.Equals(string.Empty))
						{
							string[] words = configs[i].Split(' ');
							if (words[0].Equals(wordToSearch))
							{
								url = words[1] + "config.json";
								break;
							}
						}
					}
					
					// This request only checks reachability; its body is discarded, and
					// RetrieveRemoteData downloads the chosen URL again.
					var www = new WWW( url );
					yield return www;
					
					if (!string.IsNullOrEmpty(www.error))
					{
						Debug.LogWarning("[Ben10ConfigManager] URL Connection problem: " + www.error);
						callback(base_URL);
						yield break;
					}
					else
					{
						Debug.LogWarning("[Ben10ConfigManager] URL Connection approved");
						callback(url);
					}

				}else{
					callback(base_URL);
				}

			}else{
				callback(base_URL);
			}
		}
		
		/// <summary>
		/// Used when neither a download nor any local copy is available; AliensConfig and
		/// ItemsConfig are not assigned here.
		/// </summary>
		protected void InitDefaultConfig () {
			CurrentBuildConfig = new CurrentBuildConfigData();
			AppConfig = new AppConfigData();
		}
		
		protected IEnumerator RetrieveRemoteData(string fileUrl) {	

			// The local candidate is read before the request starts so it is ready both for the
			// fallback path and for the version comparison.
			Dictionary<string, System.Object> savedObject = CheckResourcesAndSD ();

			Debug.LogWarning("[Ben10ConfigManager] Reading url: " + fileUrl);
			var www = new WWW( fileUrl );

			//FIX FOR ANDROID BUGS TIMEOUT ON CONECTION
			float elapsedTime = 0.0f;

			// Polls once per frame and stops waiting after five seconds summed from
			// Time.deltaTime, which follows Time.timeScale; at 60 frames per second that is about
			// 300 frames.
			while (!www.isDone)
			{
				elapsedTime += Time.deltaTime;
				if (elapsedTime >= 5.0f)
				{
					break;
				}
				yield return null;
			}
            //END FIX FOR ANDROID BUGS TIMEOUT ON CONECTION

			if (!www.isDone || !string.IsNullOrEmpty(www.error)) {
				// A request still running after the limit counts as a failure here, the same as a
				// reported error. The saved dictionary is preferred, otherwise defaults are built;
				// both paths notify success and leave configLoadedFlag false.
				if (savedObject != null) {
					Debug.LogError(string.Format("[Ben10ConfigManager] Url connection problem. Reading file from disk. \n{0}", www.error));
					ParseObject(savedObject);
					NotifyConfigLoaded();
					yield break;
				}else{
					Debug.LogError(string.Format("[Ben10ConfigManager] Url connection problem. Not file in disk. Creating default...\n{0}", www.error));
					InitDefaultConfig ();
					NotifyConfigLoaded();
					yield break;
				}
			}

			string response = www.text;

			Debug.Log (elapsedTime + " : " + response);

			Dictionary<string, System.Object> responseObject = null;
			
			try {
				// A body that is not a JSON object yields null through the as cast, the same as a
				// thrown parse error.
				responseObject = MiniJSON.Json.Deserialize(response) as Dictionary<string, System.Object>;
			} catch (System.Exception e) {
				SerializingException( e );
				responseObject = null;
			}

			// The remote copy wins only when it carries json_version and, if the local copy also
			// has one, is strictly newer. Example: remote "7" against local "5" saves and parses
			// the remote copy; "5" against "5" parses the local one. Values are cast to string, so
			// json_version must be a JSON string; text that does not parse as an integer counts as
			// 0.
			if (responseObject != null && responseObject.ContainsKey( VERSION_SECTION )) {
				if (savedObject != null && savedObject.ContainsKey( VERSION_SECTION )) {
					int versionRemote = 0;
					int.TryParse((string)responseObject[VERSION_SECTION], out versionRemote);

					int versionLocal = 0;
					int.TryParse((string)savedObject[VERSION_SECTION], out versionLocal);

					if (versionRemote > versionLocal) {
						Debug.LogWarning("[Ben10ConfigManager] New configuration file. Saving to disk");
						// SaveFileToDisk downloads fileUrl again synchronously and writes it to
						// persistentDataPath/config.json, blocking this frame until done; what is
						// written is that second download, not the response held in memory.
						SaveFileToDisk( fileUrl, CONFIG_FILE_NAME );
						ParseObject(responseObject);
					} else {
						Debug.LogWarning("[Ben10ConfigManager] Configuration file already downloaded. Not saving to disk");
						ParseObject(savedObject);
					}
				} else {
					Debug.LogWarning("[Ben10ConfigManager] Creating local configuration file");
					SaveFileToDisk( fileUrl, CONFIG_FILE_NAME );
					ParseObject(responseObject);
				}
			} else {
				// When the remote copy has no version and no local copy has one, nothing is parsed
				// and the config properties keep their earlier values, which are null for
				// CurrentBuildConfig and AppConfig after Init; listeners are still notified below.
				if (savedObject != null && savedObject.ContainsKey( VERSION_SECTION )) {
					Debug.LogWarning("[Ben10ConfigManager] Remote configuration file is empty or doesn't have a version number.");
					ParseObject(savedObject);
				}
			}

			configLoadedFlag = true;

			// Must run before the check below, since it is what sets updateDialogShowed; when a
			// dialog is shown, this coroutine does not notify listeners.
			ShowUpdateDialog();
			if (!updateDialogShowed) {
				NotifyConfigLoaded();
			}
			yield return null;
		}
		
		/// <summary>
		/// Rebuilds all four config objects from the current_build, app_config, aliens and items
		/// entries of the JSON_SECTION section, serializing each entry back to text because the
		/// data classes parse strings. A missing entry gives a fresh default object, so one parse
		/// never mixes in values from an older config. The section value must be a JSON object,
		/// since the direct cast throws otherwise; a null dictionary or a missing section only logs
		/// an error and leaves all properties unchanged.
		/// </summary>
		public void ParseObject (Dictionary<string, System.Object> objectToParse) {
			object oRespObj;
			if (objectToParse != null && objectToParse.TryGetValue(JSON_SECTION, out oRespObj)) {
				Debug.Log("[Ben10ConfigManager] ResponseObject: " + objectToParse);
				Debug.Log("[Ben10ConfigManager] Casting");
				Dictionary<string, System.Object> sectionObject = (Dictionary<string,System.Object>) oRespObj;
				Debug.Log("[Ben10ConfigManager] SectionObject: " + sectionObject);
				Debug.Log("[Ben10ConfigManager] SectionObjectKeys: ");
				foreach (string key in sectionObject.Keys) {
					Debug.Log("[Ben10ConfigManager] SectionObject_Key: " + key);
				}
				
				if (sectionObject != null) {
					object oCurrentBuildSection = string.Empty;
					if (sectionObject.TryGetValue("current_build", out oCurrentBuildSection)) {
						CurrentBuildConfig = new CurrentBuildConfigData();
						CurrentBuildConfig.ParseJson(MiniJSON.Json.Serialize(oCurrentBuildSection));
						Debug.Log("[Ben10ConfigManager] CurrentBuild: " + CurrentBuildConfig.ToString() + " -- " + CurrentBuildConfig.IsLastestBuild());
					} else {
						CurrentBuildConfig = new CurrentBuildConfigData();
					}
					
					object oAppConfigSection = string.Empty;
					if (sectionObject.TryGetValue("app_config", out oAppConfigSection)) {
						AppConfig = new AppConfigData();
						AppConfig.ParseJson(MiniJSON.Json.Serialize(oAppConfigSection));
						Debug.Log("[Ben10ConfigManager] AppConfig: " + AppConfig.ToString());
					} else {
						AppConfig = new AppConfigData();
					}	

					object oAliensSection = string.Empty;
					if (sectionObject.TryGetValue("aliens", out oAliensSection)) {
						AliensConfig = new AliensConfigData();
						AliensConfig.ParseJson(MiniJSON.Json.Serialize(oAliensSection));
						Debug.Log("[Ben10ConfigManager] AliensConfig: " + AliensConfig.ToString());
					} else {
						AliensConfig = new AliensConfigData();
					}

                    object oItemsSection = string.Empty;
                    if (sectionObject.TryGetValue("items", out oItemsSection))
                    {
                        ItemsConfig = new ItemsConfigData();
                        ItemsConfig.ParseJson(MiniJSON.Json.Serialize(oItemsSection));
                        Debug.Log("[Ben10ConfigManager] ItemsConfig: " + ItemsConfig.ToString());
                    }
                    else
                    {
                        ItemsConfig = new ItemsConfigData();
                    }
				}
			}else{
				Debug.LogError("[Ben10ConfigManager] ResponseObject null or there is no Json section : " + JSON_SECTION);
			}
		}
		
		//Placeholder for logic to show update dialog
		public bool MustShowUpdateDialog () {
			return false;
		}

		/// <summary>
		/// Returns whether the dialog was shown. With MustShowUpdateDialog returning false, this
		/// always returns false and leaves updateDialogShowed unchanged.
		/// </summary>
		public bool ShowUpdateDialog () {	
			bool retFlag = false;

			if (MustShowUpdateDialog()) {
				retFlag = true;
				Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.UpdateDialog, false);
				Debug.Log ("[Ben10ConfigManager] Showing Update Dialog");
				updateDialogShowed = true;
			}

			return retFlag;
		}
		
		/// <summary>
		/// Only logs the exception text; callers set their own result to null after calling this.
		/// </summary>
		public void SerializingException (System.Exception e) {
			Debug.LogError(string.Format("[Ben10ConfigManager] Exception parsing config json: " + e.ToString()));
		}
		
		/// <summary>
		/// Writes to GetPath(fileName, ".json"), creating the directory if needed;
		/// WebClient.DownloadFile blocks until the transfer completes, and any exception it throws
		/// propagates to the caller.
		/// </summary>
		public static void SaveFileToDisk(string url, string fileName) {
			string filePath = GetPath(fileName, CONFIG_FILE_EXTENSION);
			
			WebClient client = new WebClient();
			client.DownloadFile(url, filePath);
		}
		
		/// <summary>
		/// Chooses by json_version between the bundled config (Resources/Files/JSon/config) and the
		/// saved one (persistentDataPath/config.json), returning the winning dictionary itself.
		/// Example: bundled "6" against disk "5" returns bundled; "3" against "5", or a tie,
		/// returns disk. A disk copy without a version loses to the bundled one, and a bundled copy
		/// without a version makes this return null even when the disk copy is valid.
		/// </summary>
		protected Dictionary<string, System.Object> CheckResourcesAndSD() {
			string resourcesConfigFile = ReadFileFromResources(CONFIG_FILE_NAME);
			Dictionary<string, System.Object> resourcesConfig = null;
			try {
				resourcesConfig = MiniJSON.Json.Deserialize(resourcesConfigFile) as Dictionary<string, System.Object>;
			} catch(System.Exception e) {
				SerializingException( e );
				resourcesConfig = null;
			}
			
			// A missing or unreadable file makes diskConfig end up null, through either the null
			// text or the catch below.
			string diskConfigFile = ReadFileFromDisk(CONFIG_FILE_NAME);
			
			Dictionary<string, System.Object> diskConfig = null;
			try {
				diskConfig = MiniJSON.Json.Deserialize(diskConfigFile) as Dictionary<string, System.Object>;
			} catch(System.Exception e) {
				SerializingException( e );
				diskConfig = null;
			}
			
			if (resourcesConfig != null && resourcesConfig.ContainsKey(VERSION_SECTION)) {
				
				if (diskConfig != null && diskConfig.ContainsKey(VERSION_SECTION)) {

					int resourcesConfigVersion = 0;
					int.TryParse((string)resourcesConfig[VERSION_SECTION], out resourcesConfigVersion);
					
					int diskConfigVersion = 0;
					int.TryParse((string)diskConfig[VERSION_SECTION], out diskConfigVersion);
					
					if (resourcesConfigVersion > diskConfigVersion) {
						Debug.LogWarning("[Ben10ConfigManager] Return Resources config");
						return resourcesConfig;
					} else {
						Debug.LogWarning("[Ben10ConfigManager] Return Disk config");
						return diskConfig;
					}
				} else {
					Debug.LogWarning("[Ben10ConfigManager] No Disk json, returning Resources config");
					return resourcesConfig;
				}
				
			} else {
				Debug.LogError("[Ben10ConfigManager] Return null for config...this is a problem dude");
				return null;
			}
		}
		
		/// <summary>
		/// Loads Resources/Files/JSon/&lt;fileName&gt; as a TextAsset, so the name is given without
		/// an extension; returns null when the asset is absent.
		/// </summary>
		public static string ReadFileFromResources(string fileName) {
			TextAsset file = Resources.Load<TextAsset>("Files/JSon/"+fileName);
			string content = (file != null) ? file.text : null;
			
			return content;
		}
		
		/// <summary>
		/// Returns null after logging for any read failure, including a missing file, which is the
		/// normal case before the first download has been saved.
		/// </summary>
		public static string ReadFileFromDisk(string fileName) {
			string filePath = GetPath(fileName, CONFIG_FILE_EXTENSION);
			string file;
			
			try {
				file = System.IO.File.ReadAllText(filePath);
			} catch (Exception e) {
				Debug.LogException(e);
				file = null;
			}
			
			return file;
		}
		
		/// <summary>
		/// Single place that raises the base class's load-finished event; every call in this class
		/// uses the default success value of true.
		/// </summary>
		protected void NotifyConfigLoaded (bool success = true) {
			RaiseOnConfigLoadFinished(success);
		}
		
		/// <summary>
		/// Clears all three flags first so a repeated call cannot leave two set, then sets the one
		/// whose name matches exactly and case-sensitively; any other text leaves all three false.
		/// </summary>
		private void SetPlatform(string platform)
		{
			IsAmazon = false;
			IsGooglePlay = false;
			IsIOS = false;
			
			if (!string.IsNullOrEmpty(platform))
			{
				if (platform.Equals("Amazon"))
				{
					IsAmazon = true;
				}
				else if (platform.Equals("GooglePlay"))
				{
					IsGooglePlay = true;
				}
				else if (platform.Equals("IOS"))
				{
					IsIOS = true;
				}
			}
		}
		
		/// <summary>
		/// Depends on Init having set CurrentFilePath; with persistentDataPath P, GetPath("config",
		/// ".json") gives P/config.json. The directory is created if missing, so callers can write
		/// to the result at once.
		/// </summary>
		public static string GetPath(string fileName, string extension = "") {
			
			string path = CurrentFilePath + fileName + extension;
			
			System.IO.DirectoryInfo newPath = new System.IO.DirectoryInfo(CurrentFilePath);
			if (!newPath.Exists) {
				newPath.Create();
			}
			
			return path;
		}
		/// <summary>
		/// Build information from the current_build entry. The field initializers hold the values
		/// until ParseJson runs on an object, which replaces each field with what JsonUtils returns
		/// for its tag, passing empty text or false as the third argument.
		/// </summary>
		[Serializable]
		public class CurrentBuildConfigData {
			public const string JSON_NODE_NAME = "current_build";
			private const string TAG_VERSION = "version";
			private const string TAG_FORCEUPDATE = "force_update";
			private const string TAG_UPDATEMESSAGE = "update_meesage";
			private const string TAG_UPDATEDOWNLOADLINK = "update_download_link";
			
			
			[SerializeField]
			private bool forceUpdate = false;
			[SerializeField]
			private string version = "0.0.0";
			[SerializeField]
			private string updateMessage = "none";
			[SerializeField]
			private string updateDownloadLink = "none";
			
			public CurrentBuildConfigData() {
				
			}
			
			/// <summary>
			/// A fragment that is not a JSON object leaves all four fields untouched.
			/// </summary>
			public void ParseJson(string jsonNode) {
				Dictionary<string, System.Object> jsonObject = MiniJSON.Json.Deserialize(jsonNode) as Dictionary<string, System.Object>;
				
				if (jsonObject != null)
				{
					version = JsonUtils.DeserializeStringParam(TAG_VERSION, jsonObject, string.Empty);
					forceUpdate = JsonUtils.DeserializeBoolParam(TAG_FORCEUPDATE, jsonObject, false);
					updateMessage = JsonUtils.DeserializeStringParam(TAG_UPDATEMESSAGE, jsonObject, string.Empty );
					updateDownloadLink = JsonUtils.DeserializeStringParam(TAG_UPDATEDOWNLOADLINK, jsonObject, string.Empty );
				}
				
			}
			
			/// <summary>
			/// Each parameter is appended with true as the last argument; if the joined text ends
			/// in a comma, that one comma is removed before the braces are added.
			/// </summary>
			public string ToJson ()	{
				string json = string.Empty;
				string jsonParams = string.Empty;
				
				jsonParams += JsonUtils.SerializeStringParam( TAG_VERSION, Version, true);
				jsonParams += JsonUtils.SerializeBoolParam( TAG_FORCEUPDATE, ForceUpdate, true );
				jsonParams += JsonUtils.SerializeStringParam( TAG_UPDATEMESSAGE, UpdateMessage, true );				
				jsonParams += JsonUtils.SerializeStringParam( TAG_UPDATEDOWNLOADLINK, UpdateDownloadLink, true);
				
				if (jsonParams.Length > 0) {
					if (jsonParams.LastIndexOf( "," ).Equals( (jsonParams.Length - 1))) {
						jsonParams = jsonParams.Remove(jsonParams.Length-1, 1);
					}
				}
				
				json = "{" + jsonParams + "}";
				return json;
			}

			/// <summary>
			/// Compares the fixed client version text with the configured version using
			/// String.CompareTo, which compares text rather than numbers. Example: "0.10.12" gives
			/// 0 and true; "0.10.13" sorts after the client text and gives false; an empty version
			/// sorts first and gives true. A null version also counts as latest.
			/// </summary>
			public bool IsLastestBuild () {
				bool retFlag = false;
				
				string clientVersion = "0.10.12";
				
				if (version == null || clientVersion.CompareTo( version ) >= 0 ) {
					retFlag = true;
				}
				
				return retFlag;
			}

			public override string ToString () {
				return "{" + version + "," + forceUpdate + "," + updateMessage + "," + updateDownloadLink + "}";
			}
			
			public string Version { 
				
				get {
					return version;
				}
				
				set {
					version = value;
				}
			}
			
			public bool ForceUpdate { 
				get {
					return forceUpdate;
				}
				
				set {
					forceUpdate = value;
				}
			}
			
			public string UpdateMessage { 
				get {
					return updateMessage;
				}
				
				set {
					updateMessage = value;
				}
			}
			
			public string UpdateDownloadLink { 
				get {
					return updateDownloadLink;
				}
				
				set {
					updateDownloadLink = value;
				}
			}
		}
		
		/// <summary>
		/// Feature switches from the app_config entry, plus a nested third-party block.
		/// </summary>
		[Serializable]
		public class AppConfigData {
			public const string JSON_NODE_NAME = "app_config";
			private const string TAG_ACHIEVEMENTS_ENABLED = "achievements_enabled";
			private const string TAG_DAILY_CHALLENGE = "daily_challenge";
			private const string TAG_DAILY_REWARD = "daily_reward";
			private const string TAG_INTROS = "intros";
			private const string TAG_TOP_LEVEL = "top_level";
			private const string TAG_THIRD_PARTY = "third_party";
			
			[SerializeField]
			private bool achievementsEnabled = false;
			[SerializeField]
			private bool dailyChallenge = false;
			[SerializeField]
			private bool dailyReward = false;
			[SerializeField]
			private bool intros = false;
			[SerializeField]
			private string topLevel = null;
			[SerializeField]
			private ThirdPartyConfigData thirdParty = new ThirdPartyConfigData();
			
			public AppConfigData () {
				
			}
			
			public bool AchievementsEnabled { 
				
				get {
					return achievementsEnabled;
				}
				
				set {
					achievementsEnabled = value;
				}
			}
			
			public bool DailyChallengeEnabled { 
				
				get {
					return dailyChallenge;
				}
				
				set {
					dailyChallenge = value;
				}
			}
			
			public bool DailyRewardEnabled { 
				
				get {
					return dailyReward;
				}
				
				set {
					dailyReward = value;
				}
			}
			
			public bool IntrosEnabled { 
				
				get {
					return intros;
				}
				
				set {
					intros = value;
				}
			}
			
			public string TopLevel { 
				
				get {
					return topLevel;
				}
				
				set {
					topLevel = value;
				}
			}
			
			public ThirdPartyConfigData ThirdParty { 
				
				get {
					return thirdParty;
				}
				
				set {
					thirdParty = value;
				}
			}
			
			/// <summary>
			/// ThirdParty is replaced with a fresh default object before the key check, so a
			/// fragment without third_party resets those flags to false instead of keeping the old
			/// ones.
			/// </summary>
			public void ParseJson(string jsonNode) {
				Dictionary<string, System.Object> jsonObject = MiniJSON.Json.Deserialize(jsonNode) as Dictionary<string, System.Object>;
				if (jsonObject != null) {
					
					AchievementsEnabled = JsonUtils.DeserializeBoolParam( TAG_ACHIEVEMENTS_ENABLED, jsonObject, false );
					
					DailyChallengeEnabled = JsonUtils.DeserializeBoolParam( TAG_DAILY_CHALLENGE, jsonObject, false );
					
					DailyRewardEnabled = JsonUtils.DeserializeBoolParam( TAG_DAILY_REWARD, jsonObject, false );
					
					IntrosEnabled = JsonUtils.DeserializeBoolParam( TAG_INTROS, jsonObject, false );
					
					TopLevel = JsonUtils.DeserializeStringParam( TAG_TOP_LEVEL, jsonObject, string.Empty );
					
					ThirdParty = new ThirdPartyConfigData();
					if (jsonObject.ContainsKey(TAG_THIRD_PARTY)) {
						object thirdPartyListNode = jsonObject[ TAG_THIRD_PARTY ];
						ThirdParty.ParseJson( MiniJSON.Json.Serialize(thirdPartyListNode) );
					}
				}
			}
			
			/// <summary>
			/// The nested third-party object is appended last as raw JSON text built by
			/// ThirdParty.ToJson, after the other parameters.
			/// </summary>
			public string ToJson ()	{
				string json = string.Empty;
				string jsonParams = string.Empty;
				
				jsonParams += JsonUtils.SerializeBoolParam( TAG_ACHIEVEMENTS_ENABLED, AchievementsEnabled, true);
				jsonParams += JsonUtils.SerializeBoolParam( TAG_DAILY_CHALLENGE, DailyChallengeEnabled, true);
				jsonParams += JsonUtils.SerializeBoolParam( TAG_DAILY_REWARD, DailyRewardEnabled, true);
				jsonParams += JsonUtils.SerializeBoolParam( TAG_INTROS, IntrosEnabled, true);
				
				jsonParams += JsonUtils.SerializeStringParam(TAG_TOP_LEVEL, TopLevel, true);
				
				jsonParams += "\"" + TAG_THIRD_PARTY + "\"" + ":" + ThirdParty.ToJson();
				
				if (jsonParams.Length > 0) {
					if (jsonParams.LastIndexOf( "," ).Equals( (jsonParams.Length - 1))) {
						jsonParams = jsonParams.Remove(jsonParams.Length-1, 1);
					}
				}
				
				json = "{" + jsonParams + "}";
				return json;
			}
			
			public override string ToString () {
				return "{Achievements: " + achievementsEnabled + 
					", DailyChallenge: " + DailyChallengeEnabled + 
						", DailyReward: " + DailyRewardEnabled +
						", Intros: " + IntrosEnabled +
						", TopLevel: " + TopLevel +
						", ThirdParty: " + ThirdParty.ToString() + "}";
			}
		}
		
		/// <summary>
		/// AliensList is a fixed list of ten names that ParseJson never changes; AliensState maps
		/// the ids found in the config to their enabled flag.
		/// </summary>
		[Serializable]
		public class AliensConfigData {
			public const string JSON_NODE_NAME = "aliens";
			private const string TAG_ID = "id";
			private const string TAG_ENABLED = "enabled";
			
			public List<string> AliensList = new List<string> { "DiamondHead", "HeatBlast", "FourArms", "XLR8", "CannonBolt", "Wildvine", "Stinkfly", "Upgrade", "Overflow", "Greymatter" };
			public Dictionary<string, bool> AliensState = new Dictionary<string, bool>();
			
			public AliensConfigData () {
				
			}
			
			/// <summary>
			/// Returns ids whose flag is false, in the dictionary's enumeration order; names
			/// missing from the config are not included, even when they are in AliensList.
			/// </summary>
			public List<string> AliensNotAllowed() {
				List<string> aliensNA = new List<string>();
				
				foreach (KeyValuePair<string, bool> aliensState in AliensState) {
					if (!aliensState.Value) {
						aliensNA.Add(aliensState.Key);
					}
				}
				
				return aliensNA;
			}
			
			/// <summary>
			/// Expects a bare JSON array of objects with id and enabled. The map is rebuilt only
			/// when the fragment is an array, otherwise the previous map is kept. Null or
			/// non-object elements are skipped, and a repeated id keeps the last flag seen:
			/// [{id:A,enabled:true},{id:A,enabled:false}] leaves A false.
			/// </summary>
			public void ParseJson(string jsonNode) {
				List<System.Object> jsonListObject = MiniJSON.Json.Deserialize(jsonNode) as List<System.Object>;
				
				if (jsonListObject!= null) {
					AliensState = new Dictionary<string, bool>();
					
					foreach (System.Object alienObject in jsonListObject) {
						if (alienObject != null) {
							Dictionary<string, System.Object> alienValues = alienObject as Dictionary<string, System.Object>;
							if (alienValues != null) {
								string alienId = JsonUtils.DeserializeStringParam( TAG_ID, alienValues, string.Empty );
								bool alienEnabled = JsonUtils.DeserializeBoolParam( TAG_ENABLED, alienValues, false);
								
								AliensState[alienId] = alienEnabled;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Produces an object holding the array under an aliens key, or {} when the map is
			/// empty; this wrapped form differs from the bare array that ParseJson reads.
			/// </summary>
			public string ToJson ()	{
				string json = string.Empty;
				string jsonList = string.Empty;
				
				if (AliensState != null && AliensState.Count > 0) {
					jsonList = "\"aliens\":[";
					
					foreach (string alien in AliensState.Keys) {
						bool status = AliensState[alien];
						
						jsonList += "{";
						jsonList += JsonUtils.SerializeStringParam( TAG_ID, alien, true);
						// Enabled is the last field in each element and gets false as its last
						// argument, unlike id; the }, after each element adds the separator, and
						// the comma after the final element is removed below.
						jsonList += JsonUtils.SerializeBoolParam( TAG_ENABLED, status, false);
						jsonList += "},";
					}
					
					if (jsonList.Length > 0) {
						if (jsonList.LastIndexOf(",").Equals( (jsonList.Length - 1))) {
							jsonList = jsonList.Remove(jsonList.Length-1, 1);
						}
					}
					
					jsonList += "]";
				}
				
				json = "{" + jsonList + "}";
				return json;
			}
			
			public override string ToString () {
				return ToJson();
			}
		}

        /// <summary>
        /// Same structure and rules as AliensConfigData, applied to items: ItemsList is a fixed
        /// list of twenty names, and ItemsState is rebuilt from the items array by ParseJson.
        /// </summary>
        [Serializable]
        public class ItemsConfigData
        {
            public const string JSON_NODE_NAME = "items";
            private const string TAG_ID = "id";
            private const string TAG_ENABLED = "enabled";

            public List<string> ItemsList = new List<string> { 
				"Attack1", "Attack2", "Attack3", "Attack4", 
				"Defense1", "Defense2", "Defense3", "Defense4", 
				"Exp1", "Exp2", "Exp3", "Exp4", 
				"Coin1", "Coin2", "Coin3", "Coin4", 
				"Charge1", "Charge2", "Charge3", "Charge4" 
			};

            public Dictionary<string, bool> ItemsState = new Dictionary<string, bool>();

            public ItemsConfigData()
            {

            }

            public List<string> ItemsNotAllowed()
            {
                List<string> itemsNA = new List<string>();

                foreach (KeyValuePair<string, bool> itemsState in ItemsState)
                {
                    if (!itemsState.Value)
                    {
                        itemsNA.Add(itemsState.Key);
                    }
                }

                return itemsNA;
            }

            public void ParseJson(string jsonNode)
            {
                List<System.Object> jsonListObject = MiniJSON.Json.Deserialize(jsonNode) as List<System.Object>;

                if (jsonListObject != null)
                {
                    ItemsState = new Dictionary<string, bool>();

                    foreach (System.Object itemObject in jsonListObject)
                    {
                        if (itemObject != null)
                        {
                            Dictionary<string, System.Object> itemValues = itemObject as Dictionary<string, System.Object>;
                            if (itemValues != null)
                            {
                                string itemId = JsonUtils.DeserializeStringParam(TAG_ID, itemValues, string.Empty);
                                bool itemEnabled = JsonUtils.DeserializeBoolParam(TAG_ENABLED, itemValues, false);

                                // A repeated id overwrites the earlier flag, so the last
                                // occurrence in the array wins.
                                ItemsState[itemId] = itemEnabled;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns {} for an empty map, otherwise the array wrapped under an items key, which
            /// ParseJson does not read back directly.
            /// </summary>
            public string ToJson()
            {
                string json = string.Empty;
                string jsonList = string.Empty;

                if (ItemsState != null && ItemsState.Count > 0)
                {
                    jsonList = "\"items\":[";

                    foreach (string item in ItemsState.Keys)
                    {
                        bool status = ItemsState[item];

                        jsonList += "{";
                        jsonList += JsonUtils.SerializeStringParam(TAG_ID, item, true);
                        jsonList += JsonUtils.SerializeBoolParam(TAG_ENABLED, status, false);
                        jsonList += "},";
                    }

                    if (jsonList.Length > 0)
                    {
                        if (jsonList.LastIndexOf(",").Equals((jsonList.Length - 1)))
                        {
                            jsonList = jsonList.Remove(jsonList.Length - 1, 1);
                        }
                    }

                    jsonList += "]";
                }

                json = "{" + jsonList + "}";
                return json;
            }

            public override string ToString()
            {
                return ToJson();
            }
        }

		/// <summary>
		/// Three on/off flags read from the third_party object; ToJson writes the same three tags
		/// in the same order.
		/// </summary>
		[Serializable]
		public class ThirdPartyConfigData {
			public const string JSON_NODE_NAME = "third_party";
			private const string TAG_UPSIGHT_ENABLED = "upsight";
			private const string TAG_ADOBE_MARKETING_ENABLED = "adobe_marketing";
			private const string TAG_COMSCORE_ENABLED = "comscore";
			
			[SerializeField]
			private bool upsightEnabled = false;
			[SerializeField]
			private bool adobeMEnabled = false;
			[SerializeField]
			private bool comscoreEnabled = false;
			
			public ThirdPartyConfigData () {
				
			}
			
			public bool UpsightEnabled { 
				
				get {
					return upsightEnabled;
				}
				
				set {
					upsightEnabled = value;
				}
			}
			
			public bool AdobeMarketingEnabled { 
				
				get {
					return adobeMEnabled;
				}
				
				set {
					adobeMEnabled = value;
				}
			}
			
			public bool ComscoreEnabled { 
				
				get {
					return comscoreEnabled;
				}
				
				set {
					comscoreEnabled = value;
				}
			}
			
			/// <summary>
			/// A fragment that is not an object leaves the flags as they were;
			/// AppConfigData.ParseJson passes a fresh instance, so in that case all three stay
			/// false.
			/// </summary>
			public void ParseJson(string jsonNode) {
				Dictionary<string, System.Object> jsonObject = MiniJSON.Json.Deserialize(jsonNode) as Dictionary<string, System.Object>;
				
				if (jsonObject != null) {
					
					UpsightEnabled = JsonUtils.DeserializeBoolParam( TAG_UPSIGHT_ENABLED, jsonObject, false );
					
					AdobeMarketingEnabled = JsonUtils.DeserializeBoolParam( TAG_ADOBE_MARKETING_ENABLED, jsonObject, false );
					
					ComscoreEnabled = JsonUtils.DeserializeBoolParam( TAG_COMSCORE_ENABLED, jsonObject, false );
				}
			}
			
			public string ToJson ()	{
				string json = string.Empty;
				string jsonParams = string.Empty;
				
				jsonParams += JsonUtils.SerializeBoolParam( TAG_UPSIGHT_ENABLED, UpsightEnabled, true);
				jsonParams += JsonUtils.SerializeBoolParam( TAG_ADOBE_MARKETING_ENABLED, AdobeMarketingEnabled, true);
				jsonParams += JsonUtils.SerializeBoolParam( TAG_COMSCORE_ENABLED, ComscoreEnabled, true);
				
				if (jsonParams.Length > 0) {
					if (jsonParams.LastIndexOf( "," ).Equals( (jsonParams.Length - 1))) {
						jsonParams = jsonParams.Remove(jsonParams.Length-1, 1);
					}
				}
				
				json = "{" + jsonParams + "}";
				return json;
			}
			
			public override string ToString () {
				return "{Upsight: " + UpsightEnabled + 
					", AdobeMarketing: " + AdobeMarketingEnabled + 
						", Comscore: " + ComscoreEnabled +
						"}";
			}
		}
	}
}

/*
 * Acts as the central access point for managers, the current game mode and settings. Each manager
 * property calls its Get...Instance method on every access, with no caching. Several of those
 * methods prefer the object held by the current mode when it is a GameplayGameMode. The game mode
 * and settings load lazily on first read; settings come from the JSON of data controller 0 and are
 * written back through it whenever Settings is assigned. Awake runs the base singleton setup
 * before Init applies the log switch and frame-rate cap.
 */
using UnityEngine;
using ElmeNex;
using System.Collections.Generic;
using MiniJSON;


namespace ElvaLia
{
	public class GameManager : Singleton <GameManager>
	{		
		//********************************CONSTANTS********************************
		public const string JSON_SECTION_TAG = "game_data";
		
		//********************************INACTIVE PUBLIC VARIABLES********************************			
		public bool IsPaused;

		//********************************PROPERTIES********************************	
		public static bool ENABLE_DEBUG = true;
		
		/// <summary>
		/// The first read searches the scene for a GameMode. If none exists the field stays null,
		/// so the search repeats on later reads.
		/// </summary>
		public GameMode CurrentGameMode
		{
			get
			{
				// lazy load it
				if (_currentGameMode == null)
				{
					_currentGameMode = GetGameModeInstance ();
				}
				return _currentGameMode;
			}
			protected set
			{
				_currentGameMode = value;
			}
		}
		
		public GameSettings Settings
		{
			get
			{
				// lazy load
				if (_currentGameSetting == null)
				{
					_currentGameSetting = GetGameSettingsInstance();
				}
				return _currentGameSetting;
			}
			protected set
			{
				// The field is set before SaveSettings runs, so the save reads the new value
				// instead of reloading from disk.
				_currentGameSetting = value;
				SaveSettings();			
			}
		}
		
		
		//********************************MANAGERS********************************
		public ConfigManager ConfigManager
		{
			get
			{
				return GetConfigManagerInstance ();
			}
		}
		
		public PlayerManager PlayerManager
		{
			get
			{
				return GetPlayerManagerInstance ();
			}
		}
		
		public SoundManager SoundManager
		{
			get
			{
				return GetSoundManagerInstance ();
			}
		}
		
		public DataManager DataManager
		{
			get
			{
				return GetDataManagerInstance ();
			}
		}
		
		public RunnerLODManager LODManager
		{
			get
			{
				return GetLODManagerInstance ();
			}
		}
		
		public RunnerPerformanceChecker PerformanceChecker
		{
			get
			{
				return GetPerformanceCheckerInstance();
			}
		}
		
		public RunnerInstantiateManager InstantiateManager
		{
			get
			{
				return GetInstantiateManagerInstance();
			}
		}
		
		public CharacterManager CharacterManager
		{
			get
			{
				return GetCharacterManagerInstance();
			}
		}
		
		public ModuleGenerator ModuleGenerator
		{
			get
			{
				return GetModuleGeneratorInstance ();
			}
		}
		
		public ModulesManager ModulesManager
		{
			get
			{
				return GetModulesManagerInstance ();
			}
		}

		public LevelManager LevelManager
		{
			get
			{
				return GetLevelManagerInstance ();
			}
		}

		public ModuleObjectProvider ModuleObjectProvider
		{
			get
			{
				return GetModuleObjectProviderInstance ();
			}
		}

		public StoreManager StoreManager
		{
			get
			{
				return GetStoreManagerInstance ();
			}
		}
			
		public ItemsManager ItemsManager
		{
			get
			{
				return GetItemsManagerInstance ();
			}
		}
				
		public ScoreManager ScoreManager
		{
			get
			{
				return GetScoreManagerInstance ();
			}
		}
		
		public BoosterManager BoosterManager
		{
			get
			{
				return GetBoosterManagerInstance ();
			}
		}

		//********************************PROTECTED FUNCTIONS********************************		
		protected virtual void Init ()
		{
			// Applies the static switch to Unity's default logger, so setting ENABLE_DEBUG to
			// false before Awake silences Debug output.
			Debug.logger.logEnabled = ENABLE_DEBUG;
			// Init framerate
			Application.targetFrameRate = 35;
		}
		
		protected override void Awake ()
		{
			base.Awake ();
			// Runs after base.Awake so the singleton setup is done before game-wide settings are
			// applied.
			Init ();		
		}
		
		protected virtual void OnEnable ()
		{
			
		}
		
		protected virtual void OnDisable ()
		{
			
		}
		
		protected virtual void OnApplicationPause (bool pause)
		{
			// Pause notifications are ignored while this component is disabled.
			if (this.enabled)
			{
				this.PauseGame (pause);
			}
		}
		
		//********************************STATICS********************************
		public static GameSettings LoadSettingsStatic <T> (bool forceLoad = false) where T : GameSettings, new()
		{
			// This default is returned when no DataManager exists, the data is empty, or the
			// "game_settings" key is missing or null. It uses a scene search because a static
			// method has no instance DataManager property.
			GameSettings newSettings = new T ();
			string serializedSettings = null;
			// try to load from disk
			DataManager dataManager = GameObject.FindObjectOfType <DataManager>();
			if (dataManager != null)
			{
				dataManager.Init ();
				serializedSettings = dataManager.GetDataController (0).Data;
			}
			
			if (!string.IsNullOrEmpty(serializedSettings))
			{
				Dictionary <string, object> gameData = Json.Deserialize (serializedSettings) as Dictionary <string, object>;
				if (gameData != null && gameData.ContainsKey ("game_settings"))
				{
					object gameSettingsValue = gameData ["game_settings"];
					
					if(gameSettingsValue != null)
					{
						Dictionary <string, object> gameSettingsDict = gameSettingsValue as Dictionary <string, object>;
						// A non-object value under "game_settings" reaches Deserialize as null
						// through the as cast.
						newSettings = new T().Deserialize (gameSettingsDict);
					}
				}				
			}
			return newSettings;
		}

		//********************************PUBLIC FUNCTIONS********************************
		public virtual void ChangeGameMode (GameMode newGameMode)
		{
			// Ignores null. Reading CurrentGameMode may first find a mode in the scene, and that
			// mode is finished before the new one is stored and started. Passing the current mode
			// finishes it and starts it again.
			if (newGameMode != null)
			{
				if (this.CurrentGameMode != null)
				{
					this.CurrentGameMode.FinishGameMode ();
				}
				this.CurrentGameMode = newGameMode;
				this.CurrentGameMode.StartGameMode ();
			}
		}
				
		/// <summary>
		/// Null is ignored. Otherwise the Settings setter stores and saves immediately.
		/// </summary>
		public virtual void ChangeSettings (GameSettings newSettings)
		{
			if (newSettings != null)
			{
				this.Settings = newSettings;
			}
		}
		
		public virtual void SaveSettings ()
		{
			// Reading Settings here may load them from disk first; nothing is written when no
			// DataManager can be found.
			if (this.Settings != null && this.DataManager != null)
			{
				this.DataManager.SaveNewDataByController <GameSettings> (0, this.Settings);
			}
		}
		
		//********************************GET INSTANCE FUNCTIONS********************************		
		protected virtual GameSettings GetGameSettingsInstance ()
		{		
			return LoadSettingsStatic <GameSettings> (true);
		}
		
		public virtual void PauseGame (bool pause)
		{
			// If there is already a player
			if (this.PlayerManager.PlayerController != null)
			{
				this.PlayerManager.PlayerController.PauseGame (pause);
			}
		}
		
		protected virtual ConfigManager GetConfigManagerInstance ()
		{
			return ConfigManager.Instance;
		}
		
		protected virtual GameMode GetGameModeInstance ()
		{
			return GameObject.FindObjectOfType <GameMode>();
		}
		
		protected virtual PlayerManager GetPlayerManagerInstance ()
		{
			return PlayerManager.Instance;
		}
		
		protected virtual SoundManager GetSoundManagerInstance ()
		{
			return GameObject.FindObjectOfType <SoundManager>();
		}
		
		/// <summary>
		/// Reads CurrentGameMode, which can trigger its lazy scene search. In a GameplayGameMode
		/// that mode's DataManager is returned even when null, with no scene search; the same
		/// pattern is used for the performance checker, instantiate manager, module generator and
		/// score manager.
		/// </summary>
		protected virtual DataManager GetDataManagerInstance ()
		{
			// If there is a gameplay mode with a data manager set
			DataManager dataManager = null;
			if (this.CurrentGameMode != null && this.CurrentGameMode is GameplayGameMode) 
			{
				dataManager = ((GameplayGameMode)this.CurrentGameMode).DataManager;
			}
			else 
			{
				dataManager = GameObject.FindObjectOfType <DataManager>();
			}
			return dataManager;
		}
		
		protected virtual RunnerLODManager GetLODManagerInstance ()
		{
			return RunnerLODManager.Instance;
		}
		
		protected virtual RunnerPerformanceChecker GetPerformanceCheckerInstance ()
		{
			// If there is a gameplay mode with a performance checker set
			RunnerPerformanceChecker checker = null;
			if (this.CurrentGameMode != null && this.CurrentGameMode is GameplayGameMode) 
			{
				checker = ((GameplayGameMode)this.CurrentGameMode).PerformanceChecker;
			}
			else 
			{
				checker = GameObject.FindObjectOfType <RunnerPerformanceChecker>();
			}
			return checker;
		}
		
		protected virtual RunnerInstantiateManager GetInstantiateManagerInstance ()
		{
			// If there is a gameplay mode with a perfomance monitor set
			RunnerInstantiateManager manager = null;
			if (this.CurrentGameMode != null && this.CurrentGameMode is GameplayGameMode) 
			{
				manager = ((GameplayGameMode)this.CurrentGameMode).InstantiateManager;
			}
			else 
			{
				manager = GameObject.FindObjectOfType <RunnerInstantiateManager>();
			}
			return manager;
		}
		
		protected virtual CharacterManager GetCharacterManagerInstance ()
		{
			return CharacterManager.Instance;
		}
		
		protected virtual ModuleGenerator GetModuleGeneratorInstance ()
		{
			// If there is a gameplay mode with a worldGenerator set
			ModuleGenerator generator = null;
			if (this.CurrentGameMode != null && this.CurrentGameMode is GameplayGameMode) 
			{
				generator = ((GameplayGameMode)this.CurrentGameMode).ModuleGenerator;
			}
			else 
			{
				generator = GameObject.FindObjectOfType <ModuleGenerator>();
			}
			return generator;
		}
		protected virtual ModuleObjectProvider GetModuleObjectProviderInstance ()
		{
			return ModuleObjectProvider.Instance;
		}
				
		protected virtual LevelManager GetLevelManagerInstance ()
		{
			return LevelManager.Instance;
		}

		protected virtual ModulesManager GetModulesManagerInstance ()
		{
			return ModulesManager.Instance;
		}

		protected virtual StoreManager GetStoreManagerInstance ()
		{
			return StoreManager.Instance;
		}

		protected virtual ItemsManager GetItemsManagerInstance ()
		{
			return ItemsManager.Instance;
		}
		
		protected virtual ScoreManager GetScoreManagerInstance ()
		{
			// If there is a gameplay mode with a scoreManager set
			ScoreManager manager = null;
			if (this.CurrentGameMode != null && this.CurrentGameMode is GameplayGameMode) 
			{
				manager = ((GameplayGameMode)this.CurrentGameMode).ScoreManager;
			}
			else 
			{
				manager = GameObject.FindObjectOfType <ScoreManager>();
			}
			return manager;
		}
		
		protected virtual BoosterManager GetBoosterManagerInstance ()
		{
			return BoosterManager.Instance;
		}
		
		// ********************************PRIVATE PROPERTIES********************************
		protected GameMode _currentGameMode;					
		/// <summary>
		/// Backing fields for the lazily loaded CurrentGameMode and Settings; null means not yet
		/// found or loaded.
		/// </summary>
		protected GameSettings _currentGameSetting;
	}
}

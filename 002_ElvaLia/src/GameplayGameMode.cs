using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Core -> Script implemeneted -> Gameplay game mode.
	/// </summary>
	public class GameplayGameMode : GameMode 
	{
		/// <summary>
		/// The score manager.
		/// </summary>
		public ScoreManager ScoreManager;

		/// <summary>
		/// The module generator.
		/// </summary>
		public ModuleGenerator ModuleGenerator;

		/// <summary>
		/// The instantiate manager.
		/// </summary>
		public RunnerInstantiateManager InstantiateManager;

		/// <summary>
		/// The sound manager.
		/// </summary>
		public SoundManager SoundManager;

		/// <summary>
		/// The runner performance checker.
		/// </summary>
		public RunnerPerformanceChecker PerformanceChecker;

		/// <summary>
		/// Indicates if we need to initialized a level by config file.
		/// </summary>
		/// <value><c>true</c> if auto init level; otherwise, <c>false</c>.</value>
		public bool AutoInitLevel;

		/// <summary>
		/// The id of level to init.
		/// </summary>
		/// <value>The level identifier to init.</value>
		public string LevelIdToInit;

		/// <summary>
		/// The default level identifier.
		/// </summary>
		public string DefaultLevelId = "L_Test";

		#region ACTIONS METHODS

		/// <summary>
		/// Starts the game mode.
		/// </summary>
		public override void StartGameMode()
		{
			// The base loads and inits controllers first, so the module generator is found before
			// InitModuleGenerator runs.
			base.StartGameMode();
			
			// Init module generator
			InitModuleGenerator();

			// Notify listeners that the GameMode is started
			RaiseOnGameModeStarted();
		}

		/// <summary>
		/// Finishs the game mode.
		/// </summary>
		public override void FinishGameMode()
		{
			// Listeners are told the mode finished before the LOD process stops.
			base.FinishGameMode();

			// Finish lod processes
			RunnerLODManager.Instance.FinishLODProcess();
		}

		#endregion

		#region CONTROLLER INITIALIZER
		
		/// <summary>
		/// Loads the controllers.
		/// </summary>
		protected override void LoadControllers()
		{
			// Fields set in the inspector are kept; only empty ones are searched for in the scene.
			base.LoadControllers();

			// If we don't have a score manager object
			if(ScoreManager == null)
			{
				// Try to find it
				ScoreManager = GameObject.FindObjectOfType<ScoreManager>();
			}

			// If we don't have a module generator object
			if(ModuleGenerator == null)
			{
				// Try to find it
				ModuleGenerator = GameObject.FindObjectOfType<ModuleGenerator>();
			}

			// If we don't have a instantiate manager object
			if(InstantiateManager == null)
			{
				// Try to find it
				InstantiateManager = GameObject.FindObjectOfType<RunnerInstantiateManager>();
			}

			// If we don't have a sound manager object
			if(SoundManager == null)
			{
				// Try to find it
				SoundManager = GameObject.FindObjectOfType<SoundManager>();
			}

			// If we don't have a performance checher object
			if(PerformanceChecker == null)
			{
				// Try to find it
				PerformanceChecker = GameObject.FindObjectOfType<RunnerPerformanceChecker>();
			}
		}

		/// <summary>
		/// Inits all controllers.
		/// </summary>
		protected override void InitControllers()
		{
			// Each manager found in the scene is inited only if it was found; the singleton
			// managers below must exist on GameManager.
			base.InitControllers();

			// Init ScoreManager
			if(ScoreManager != null)
			{
				// The module generator is inited here with true and again in InitModuleGenerator
				// with false.
				ScoreManager.Init(true);
			}
			
			// Init ModuleGenerator
			if(ModuleGenerator != null)
			{
				// The second Init, with false, runs later in StartGameMode.
				ModuleGenerator.Init(true);
			}
			
			// Init InstantiateManager
			if(InstantiateManager != null)
			{
				// The managers below are reached through GameManager, so a missing one stops the
				// rest of the start.
				InstantiateManager.Init();
			}
			
			// Init SoundManager
			if(SoundManager != null)
			{
				// Started before the LOD process at the end of this method.
				SoundManager.Init();
			}
			
			// Init PerformanceChecker
			if(PerformanceChecker != null)
			{
				// The LOD process starts only after all managers above are inited.
				PerformanceChecker.Init();
			}
			
			// Init LevelManager
			Singleton<GameManager>.Instance.LevelManager.Init(true);
			
			// Init ModulesManager
			Singleton<GameManager>.Instance.ModulesManager.Init(true);
			
			// Init ItemsManager
			Singleton<GameManager>.Instance.ItemsManager.Init(true);
			
			// Init CharacterManager
			Singleton<GameManager>.Instance.CharacterManager.Init(true);

			// Init StoreManager
			Singleton<GameManager>.Instance.StoreManager.Init(true);
			
			// Init PlayerManager
			Singleton<GameManager>.Instance.PlayerManager.Init(true);

			// Init RunnerLODManager
			RunnerLODManager.Instance.Init(true);

			// Start LOD processes on Gameplay mode
			RunnerLODManager.Instance.StartLODProcess();
		}

		/// <summary>
		/// Inits the module generator.
		/// </summary>
		protected virtual void InitModuleGenerator()
		{
			// Init ModuleGenerator
			if(ModuleGenerator != null)
			{
				// Init module generator
				ModuleGenerator.Init(false);
				
				// The level is loaded only when auto init is on; otherwise the generator is inited
				// without a level.
				if(AutoInitLevel)
				{
					// An empty or null id falls back to the default level id.
					if(string.IsNullOrEmpty(LevelIdToInit))
					{
						// The field keeps the fallback, so later reads see the default id.
						LevelIdToInit = DefaultLevelId;
					}
					
					// Load initial level
					ModuleGenerator.InitLevel(LevelIdToInit);
				}
			}
		}

		#endregion
	}
}

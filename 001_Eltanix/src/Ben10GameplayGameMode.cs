/*
 * Runs the gameplay game mode. StartGameMode clears the pop-up cache, applies the initial data,
 * loads and initializes controllers, resets the game state, loads the missions for the current
 * level and then swaps the main-menu HUD for the gameplay HUD. InitControllers initializes the
 * shared managers held by Ben10GameManager.Instance in a fixed order, and it resolves
 * LevelIdToInit before the skybox is chosen from it. StartLevel and StartCurrentLevel pass that
 * level id to the module generator and record it as the last played level. RaiseOnGameModeStarted
 * is the last step, so listeners only hear of the mode once it is set up.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10GameplayGameMode:GameplayGameMode
    {
        #region Fields

        public int CurrentTeamMemberSelected = -1;
        public string CharacterIdSelected = string.Empty;

		public bool TapToRunEnabled;
		public TapToRunController TapToRunController;

		/// <summary>
		/// Delay in seconds between a ShowGameplayHUD call and the HUD opening; with the default of
		/// 1, ShowHudGamePlay runs one second after the call.
		/// </summary>
		public float timeToShowHud = 1f;

		public AudioClip GameModeAudioClip;

		public UIWindowController UIHUDGameplay;
        public UIWindowController UIHUDMainMenu;

		/// <summary>
		/// When true, StartCurrentLevel caches characters through the TransformationManager right
		/// after a level is built.
		/// </summary>
		public bool PreloadCharactersEnabled = true;

		public GameState CurrentGameState;
        public GameModeInitialData InitialData;

        #endregion

        #region Unity Methods
        /// <summary>
        /// Overrides the base Awake with an empty body and no base call, so the base class's Awake
        /// logic does not run for this mode.
        /// </summary>
        protected override void Awake ()
		{
		}
        #endregion

        #region GameMode init

        /// <summary>
        /// Unloads unused assets before registering this instance as the current game mode with
        /// Ben10GameManager.
        /// </summary>
        protected override void Init()
		{
			Resources.UnloadUnusedAssets();
            Ben10GameManager.Instance.ChangeGameMode(this);
        }

        /// <summary>
        /// Initializes managers in a set order: LoadLastPlayedLevel runs after the player manager
        /// is initialized, and the LOD process starts only after the later managers. Managers held
        /// in this mode's own fields are null-checked, but those reached through
        /// Ben10GameManager.Instance are used directly.
        /// </summary>
        protected override void InitControllers()
        {
            Ben10GameManager.Instance.Init(false);
            Ben10GameManager.Instance.NavigationManager.Init();
			if (DataManager != null)
			{
				DataManager.Init(ForceDataManagerInit);
            }
            if(ScoreManager != null)
            {
                ScoreManager.Init(true);
            }
            Ben10GameManager.Instance.LevelManager.Init(false);
            Ben10GameManager.Instance.MissionManager.Init(false);
            Ben10GameManager.Instance.ModulesManager.Init(false);
            if (ModuleGenerator != null)
			{
				ModuleGenerator.Init(true);
            }
            if (InstantiateManager != null)
            {
                InstantiateManager.Init();
            }
			if (SoundManager != null)
            {
                SoundManager.Init();
            }
			if (PerformanceChecker != null)
            {
                PerformanceChecker.Init();
            }
            Ben10GameManager.Instance.LODManager.Init(true);
			Ben10GameManager.Instance.PopUpManager.Init(true);
            Ben10GameManager.Instance.OmnitrixManager.Init(false);
            Ben10GameManager.Instance.Ben10PlayerManager.Init(true);
            Ben10GameManager.Instance.LoadLastPlayedLevel();

			if (TapToRunController != null)
			{
				TapToRunController.Init();
			}

			Ben10GameManager.Instance.CharacterAvatarManager.Init(false);
            Ben10GameManager.Instance.BoosterManager.Init(true);
			Ben10GameManager.Instance.ExperienceManager.Init(true);
			Ben10GameManager.Instance.MapManager.Init(true);
            Ben10GameManager.Instance.LODManager.Init(false);
            Ben10GameManager.Instance.LODManager.StartLODProcess();
            Ben10GameManager.Instance.DailyChallengeManager.Init(false);

			// Finds a Rustbucket in the scene, if there is one, and lets it reposition the player.
			Rustbucket rustbucket = GameObject.FindObjectOfType<Rustbucket>();
			if (rustbucket != null)
			{
                rustbucket.RepositionPlayer();
			}

            #region Init LevelId


            // Fills LevelIdToInit only when nothing has set it yet. DefaultLevelId is used only
            // inside the editor, so builds always take the game manager's next level to play.
            if (string.IsNullOrEmpty(LevelIdToInit))
            {
                if(string.IsNullOrEmpty(DefaultLevelId) || !Application.isEditor)
                {
                    LevelIdToInit = Ben10GameManager.Instance.GetNextLevelIdToPlay();
                }
                else
                {
                    LevelIdToInit = DefaultLevelId;
                }
            }

            #endregion

            #region Init skybox


            Ben10GameManager.Instance.SkyboxProvider.Init(true);
            // The skybox instance is looked up by LevelIdToInit, which is why this block runs
            // after the level id has been resolved.
            Ben10Skybox skybox = Ben10GameManager.Instance.SkyboxProvider.GetSkyboxInstance(LevelIdToInit);
            if (skybox != null)
            {
                skybox.Init(true);
            }

            #endregion

            Ben10GameManager.Instance.Ben10AnalyticsManager.Init();

            Ben10GameManager.Instance.SoundManager.Init();
            Ben10GameManager.Instance.UITutorialsManager.Init(true);
            ElvaLia.Debug.logger.logEnabled = true;
		}
        #endregion

        #region GameMode

        public override void StartGameMode()
        {
            Ben10PopUpManager.Instance.ClearCache();
            Ben10GameManager.Instance.ApplyInitialData(this);
            LoadControllers();
            InitControllers();
            InitModuleGenerator();

            // The game state is created on first use and reset on every start, so each run of the
            // mode begins from a clean state.
            if (CurrentGameState == null)
            {
                CurrentGameState = new GameState();
            }
            CurrentGameState.Reset();

            Ben10GameManager.Instance.MissionManager.LoadMissions(Ben10GameManager.Instance.GetCurrentLevelId());

            ShowGameplayHUD();

			if (GameModeAudioClip != null)
			{
				((Ben10SoundManager)Ben10GameManager.Instance.SoundManager).PlayGameModeMusic(GameModeAudioClip);
			}

            ElvaLia.Debug.logger.logEnabled = true;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            // Raised last; the loading manager moves from Unload to Postload when the started mode
            // matches the mode it is waiting for.
            RaiseOnGameModeStarted();
        }
		/// <summary>
		/// Unloads module and module-object prefabs, plus all characters when a
		/// TransformationManager exists, before the base class finishes the mode.
		/// </summary>
		public override void FinishGameMode()
		{
            Ben10GameManager.Instance.ModulesManager.UnloadAllPrefabs();
            Ben10GameManager.Instance.ModuleObjectProvider.UnloadAllPrefabs();
            if (Ben10GameManager.Instance.TransformationManager != null)
            {
                Ben10GameManager.Instance.TransformationManager.UnloadAllCharacters();
            }
            base.FinishGameMode();
        }

        /// <summary>
        /// Tracks a gameplay analytics event, then makes levelId the target level and builds it.
        /// </summary>
        public virtual void StartLevel(string levelId)
        {
            Ben10AnalyticsManager.Instance.TrackGamePlay();
            LevelIdToInit = levelId;
            StartCurrentLevel();
        }

        /// <summary>
        /// Does nothing without a ModuleGenerator, so the last played level is saved only when a
        /// level is actually built.
        /// </summary>
        public virtual void StartCurrentLevel()
        {
            if (ModuleGenerator != null)
            {
                ModuleGenerator.InitLevel(LevelIdToInit);
                Ben10GameManager.Instance.Ben10PlayerManager.SetLastPlayedLevel(LevelIdToInit);

				if (PreloadCharactersEnabled)
				{
					PreloadCharacters();
				}
            }
        }
		public virtual void PreloadCharacters()
		{
			Ben10GameManager.Instance.TransformationManager.CacheCharacters();
        }

        /// <summary>
        /// Continues from the generator's last module rather than building the level anew, reusing
        /// LevelIdToInit.
        /// </summary>
        public virtual void StartNextLevel()
        {
            if (ModuleGenerator != null)
            {
                ModuleGenerator.InitLevelFromLastModule(LevelIdToInit);
            }
        }

        /// <summary>
        /// An active gameplay HUD is closed with its transition and deactivated in the close
        /// callback; an inactive one is simply deactivated. The main menu is initialized on every
        /// call and opened only if it was not already active.
        /// </summary>
        public void ShowMainMenu()
        {
			if (UIHUDGameplay != null)
            {
                if (UIHUDGameplay.isActiveAndEnabled)
                {
                    UIHUDGameplay.Close(false, (controller) =>
                    {
                        UIHUDGameplay.gameObject.SetActive(false);
                    });
                }
                else
                {
                    UIHUDGameplay.gameObject.SetActive(false);
                }
            }
			if (UIHUDMainMenu != null)
			{
                UIHUDMainMenu.Init(false);
				if (!UIHUDMainMenu.isActiveAndEnabled)
				{
                    UIHUDMainMenu.gameObject.SetActive(true);
					UIHUDMainMenu.Open(false, null);
				}
				else
				{
                    UIHUDMainMenu.gameObject.SetActive(true);
				}
			}
        }

        /// <summary>
        /// Unlike ShowMainMenu, this destroys the main-menu object after asking it to close. It
        /// opens the gameplay HUD only after timeToShowHud seconds.
        /// </summary>
        public void ShowGameplayHUD()
        {
			if (UIHUDMainMenu != null)
			{
				if (UIHUDMainMenu.isActiveAndEnabled)
				{
                    UIHUDMainMenu.Close(false, (controller) =>
                    {
                        UIHUDMainMenu.gameObject.SetActive(false);
                    });
                }
                else
                {
                    UIHUDMainMenu.gameObject.SetActive(false);
                }
                GameObject.Destroy(UIHUDMainMenu.gameObject);                
            }
            if (UIHUDGameplay != null)
            {
                UIHUDGameplay.Init(false);
				// Invoke looks the method up by this name string, so renaming ShowHudGamePlay
				// stops the HUD from opening without any compile error.
				Invoke("ShowHudGamePlay", timeToShowHud);
			}
        }

        /// <summary>
        /// Scheduled only when UIHUDGameplay is non-null, so it does not check again. Once the HUD
        /// is up, it shows the booster selection pop-up.
        /// </summary>
        protected void ShowHudGamePlay()
        {
            if(!UIHUDGameplay.isActiveAndEnabled)
			{
                UIHUDGameplay.gameObject.SetActive(true);
                UIHUDGameplay.Open(false, null);
			}
			else
			{
                UIHUDGameplay.gameObject.SetActive(true);
			}
			Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.BoosterSelection, false);
		}


		#endregion
	}
}

/*
 * Replaces the framework's generic GameManager with a game-specific one and serves as the hub
 * through which gameplay code reaches every other manager. The static Instance getter adds a
 * Ben10GameManager component to the existing manager's GameObject the first time it is asked for.
 * The new component takes over the current game mode and settings, and the old component is
 * disabled. Manager properties are not cached: each access calls a virtual Get...Instance method
 * that either returns a singleton or searches the scene. Pause state is driven by PauseGame, the
 * application pause callback and pop-up dismissal, while the level flow methods record progress
 * and reload the menu or gameplay scene with section, pop-up and level parameters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Game-specific manager that replaces the base GameManager at runtime and exposes the Eltanix
	/// managers through per-call lookups.
	/// </summary>
	public class Ben10GameManager : GameManager
    {
		/// <summary>
		/// Raised by PauseGame with the new pause state, before the base pause logic runs.
		/// </summary>
		public static event Action<bool> OnGamePause;

		/// <summary>
		/// Applied to Application.targetFrameRate in Init.
		/// </summary>
		public const int TARGET_FRAME_RATE = 40;
		
		public const string GAME_VERSION = "0.10.12";
		/// <summary>
		/// Set by LevelCompleted; while it is true, dismissing a pop-up does not unpause the game.
		/// Init clears it again.
		/// </summary>
		public bool IsGameFinished;

		/// <summary>
		/// Written by SetGameModeInitialData before a mode change and read later by
		/// ApplyInitialData; it stays set until it is replaced.
		/// </summary>
		public GameModeInitialData GameModeInitialData { get; protected set; }

		/// <summary>
		/// Delegates to the parameterless Init; forceInit is not consulted.
		/// </summary>
		public virtual void Init(bool forceInit)
		{
			Init();
		}

		/// <summary>
		/// Hides GameManager.Instance. If the cached instance is absent or still the base type, the
		/// existing manager's GameObject gains a Ben10GameManager component, which takes over its
		/// state and becomes the cached instance. If the base Instance is already a
		/// Ben10GameManager, it is reused.
		/// </summary>
		public static new Ben10GameManager Instance
		{
			get
            {
                if (_instance == null || !(_instance is Ben10GameManager))
                {
					GameManager current = GameManager.Instance;
                    // If the instance is not yet compatible, we need to update the instance
                    if (!(current is Ben10GameManager))
                    {
                        GameObject currentGameObj = current.gameObject;
                        // AddComponent runs the new component's Awake immediately, and that Awake
                        // also restores from the previous instance, so the call on the next line
                        // repeats that copy.
                        Ben10GameManager manager = currentGameObj.AddComponent<Ben10GameManager>();
                        RestoreFromPreviousInstance(manager);
                        _instance = manager;
                        // Renamed so the upgraded object is recognisable in the scene hierarchy.
                        _instance.gameObject.name = "(s) " + typeof(Ben10GameManager);
                    }
                    else
                    {
                        _instance = current;
                    }
                }
				
				// The cast cannot fail here, because every branch leaves _instance as a
				// Ben10GameManager.
				return (Ben10GameManager)_instance;
			}
		}

		/// <summary>
		/// Base Awake is not called. Reload runs instead, and then state is copied from any other
		/// GameManager in the scene, which is then disabled.
		/// </summary>
		protected override void Awake()
        {

          Reload();

            // Restore manager params
     
            RestoreFromPreviousInstance(this);

        }

		protected override void OnEnable()
		{
			base.OnEnable();

			// Subscribes to the static pop-up dismissed event; OnDisable removes the subscription
			// before base teardown, so a disabled manager receives no dismissals.
			BindEvents();
		}

		protected override void OnDisable()
		{
			UnBindEvents();

			base.OnDisable();
		}
		
		/// <summary>
		/// Runs base initialisation, then resets the finished flag, caps the frame rate, reloads
		/// the game-specific settings and initialises languages.
		/// </summary>
		protected override void Init()
		{
			base.Init();

            ElvaLia.Debug.logger.logEnabled = true;
			IsGameFinished = false;
			Application.targetFrameRate = TARGET_FRAME_RATE;
			Settings = LoadSettingsStatic<Ben10GameSettings>(true);

			LanguageManager.Init(true);

		}

		public override void ChangeGameMode (GameMode newGameMode)
		{
			base.ChangeGameMode(newGameMode);
		}

		/// <summary>
		/// Stores the flag and notifies OnGamePause listeners first, so subscribers see the new
		/// state before the base class acts on it.
		/// </summary>
		public override void PauseGame (bool pause)
        {
            IsPaused = pause;

            if (OnGamePause != null)
            {
                OnGamePause(pause);
            }

			base.PauseGame(pause);
		}

		/// <summary>
		/// On resume, the base handling is skipped when CanRestorePause is false. On pause it
		/// always runs, and during gameplay an unpaused game first opens the pause pop-up so the
		/// player comes back to a paused screen. Notifications are scheduled on every pause,
		/// whichever branch runs.
		/// </summary>
		protected override void OnApplicationPause(bool pause)
		{
			//The app always receive first a pause (pause with true) so this case is always the correct one
			//If the app is being paused and it's already paused, when the app is closed or restarted it's not what we need
			if (!pause && !CanRestorePause())
			{
				//Don't do nothing
			}
			else
			{
				if(pause)
				{
					if(CurrentGameMode != null && CurrentGameMode.GameModeType == (int)Ben10GameModeType.Gameplay && !IsPaused)
					{
						PopUpManager.Show((int)Ben10PopUpType.Pause, false);
					}
				}
				base.OnApplicationPause(pause);
			}

			//Show the notifications (in iOS need to be created before close the app)
			if(pause)
			{
				Instance.NotificationManager.ScheduleNotifications();
			}
		}
		
		/// <summary>
		/// Returns true only when a game mode is set, that mode is neither Loading nor Credits, and
		/// the pop-up manager is missing, uninitialised or reports no previous pop-up. Example: in
		/// Gameplay with a previous pop-up present, result becomes true and the method returns
		/// false.
		/// </summary>
		protected virtual bool CanRestorePause()
		{
			bool result = false;
			// With no game mode set yet there is nothing to restore.
			bool canBePaused = Instance.CurrentGameMode != null && Instance.CurrentGameMode.GameModeType != (int)Ben10GameModeType.Loading && Instance.CurrentGameMode.GameModeType != (int)Ben10GameModeType.Credits;

            if (canBePaused)
            {
                result = (Instance.PopUpManager != null) && Instance.PopUpManager.IsInitialized && Instance.PopUpManager.GetPreviousPopUp() != null;
            }
			
			return canBePaused && !result;
		}

		protected virtual void OnApplicationQuit()
		{
			// Schedules notifications on quit as well, the same call the pause path makes.
			Instance.NotificationManager.ScheduleNotifications();
		}

		/// <summary>
		/// Hands the game-specific config singleton to the base class.
		/// </summary>
		protected override ConfigManager GetConfigManagerInstance ()
		{
			return Ben10ConfigManager.Instance;
		}

		protected override StoreManager GetStoreManagerInstance ()
		{
			return GetBen10StoreManagerInstance();
		}

		protected virtual void BindEvents()
		{
			ElvaLia.PopUpManager.OnPopUpDismissed += HandleOnPopUpDismissed;
		}

		protected virtual void UnBindEvents()
		{
			ElvaLia.PopUpManager.OnPopUpDismissed -= HandleOnPopUpDismissed;
		}

		/// <summary>
		/// Unpauses only when the pop-up manager reports no previous pop-up; while one remains, the
		/// game stays paused. This is skipped entirely once LevelCompleted has set IsGameFinished.
		/// </summary>
		protected virtual void HandleOnPopUpDismissed(UIManager popUp)
		{
			//When a popUp is dismissed, if the game is currently paused and isn't the end of the game, the game needs to be restored.
			if (IsPaused && !IsGameFinished)
			{
				bool existsDismissAfterPopUp = (Instance.PopUpManager != null) && Instance.PopUpManager.IsInitialized && Instance.PopUpManager.GetPreviousPopUp() != null;
				if (!existsDismissAfterPopUp)
				{
					PauseGame(false);
				}
			}
		}

		/// <summary>
		/// Stores initialData first, then switches to the gameplay or menu mode found by lookup.
		/// Any other type number re-enters the current mode.
		/// </summary>
		public virtual void ChangeGameMode (int gameModeType, GameModeInitialData initialData = null)
		{
			SetGameModeInitialData(initialData);
			
			if(gameModeType == (int)Ben10GameModeType.Gameplay)
			{
				ChangeGameMode(CurrentGameplayGameMode);
			}
			else if(gameModeType == (int)Ben10GameModeType.Menu)
			{
				ChangeGameMode(CurrentMenuGameMode);
			}
			else 
			{
				ChangeGameMode(CurrentGameMode);
			}
		}

		public virtual string GetCurrentVersion()
		{
			return GAME_VERSION;
		}

	    #region Gameplay methods
	    
	    /// <summary>
	    /// Does nothing when no TapToRunController exists in the scene.
	    /// </summary>
	    public void TapToRun(GameModeInitialData initialData = null)
	    {
		    if (TapToRunController != null)
		    {
				TapToRunController.TapToRun(initialData);
            }
	    }

		/// <summary>
		/// This method and the two level helpers below it are silently ignored when no gameplay
		/// mode is found.
		/// </summary>
		public void StartLevel (string levelId)
		{
			if (CurrentGameplayGameMode != null)
			{
				CurrentGameplayGameMode.StartLevel (levelId);
			}
		}

		public void StartCurrentLevel ()
		{
			if (CurrentGameplayGameMode != null)
			{
				CurrentGameplayGameMode.StartCurrentLevel ();
			}
		}

		public void SetCurrentLevel(string levelId)
		{
			if (CurrentGameplayGameMode != null)
			{
				// Only records the id in LevelIdToInit; nothing is started here.
				CurrentGameplayGameMode.LevelIdToInit = levelId;
			}
		}

		public void RestartGame()
		{
			RestartGameWithParameters((int)MenuSection.None, (int)Ben10PopUpType.None);
		}

		public void RestartLevel()
		{
			RestartLevelWithParameters((int)MenuSection.None, (int)Ben10PopUpType.None, GetCurrentLevelId());
		}
		
		/// <summary>
		/// Unpauses first so the reloaded scene does not inherit a paused state, then reloads into
		/// the menu mode with the requested section and pop-up and no level id.
		/// </summary>
		public void RestartGameWithParameters(int sectionToOpen = (int)MenuSection.None, int popUpToOpen = (int)Ben10PopUpType.None)
		{
			PauseGame(false);
			LoadingManager.ReloadScene((int)Ben10GameModeType.Menu, sectionToOpen, popUpToOpen, null);
		}

		public void RestartLevelWithParameters(int sectionToOpen = (int)MenuSection.None, int popUpToOpen = (int)Ben10PopUpType.None, string levelIdToInit = null)
		{
			// Unpaused as in RestartGameWithParameters, so the reloaded level does not start paused.
			PauseGame(false);
			LoadingManager.ReloadScene((int)Ben10GameModeType.Gameplay, sectionToOpen, popUpToOpen, levelIdToInit);
		}

		/// <summary>
		/// Closes the HUD and marks the game finished so pop-up dismissals keep it paused. It then
		/// pauses, adds the run's coins from the score manager to the player's total, and shows the
		/// level completed pop-up.
		/// </summary>
		public void LevelCompleted(List<bool> completedWinConditions = null)
		{
			//Add the remaining items into the player manager
			//We need to add the coins earned
			Instance.CurrentGameplayGameMode.UIHUDGameplay.Close(false);

			IsGameFinished = true;
			Instance.PauseGame(true);

			//Add the remaining things
			float coins = Instance.Ben10ScoreManager.Coins;
			Instance.Ben10PlayerManager.AddCoins(coins);
			
			Instance.PopUpManager.Show((int)Ben10PopUpType.LevelCompleted, true);
		}

		public void SetGameModeInitialData(GameModeInitialData data)
		{
			GameModeInitialData = data;
		}

		/// <summary>
		/// Consumes GameModeInitialData for the given mode. For the menu, it opens the requested
		/// section when the main HUD is a UIHUDMenu and shows the requested pop-up; for gameplay,
		/// it records the level id to initialise. Nothing happens without initial data or for other
		/// modes, and the data is not cleared afterwards.
		/// </summary>
		public virtual void ApplyInitialData(GameMode gameMode)
		{
			if(gameMode != null && GameModeInitialData != null)
			{
				//Menu game mode
				if(gameMode.Equals(CurrentMenuGameMode))
				{
					int sectionToOpen = GameModeInitialData.SectionToOpen;
					if(sectionToOpen != (int)MenuSection.None
					   && CurrentMenuGameMode.UIHUDMainMenu != null
					   && CurrentMenuGameMode.UIHUDMainMenu is UIHUDMenu)
					{
						((UIHUDMenu)CurrentMenuGameMode.UIHUDMainMenu).MenuController.OpenSection((MenuSection)sectionToOpen);
					}

					int popUpToOpen = GameModeInitialData.PopUpToOpen;
					if(popUpToOpen != (int)Ben10PopUpType.None)
					{
						Instance.PopUpManager.Show(popUpToOpen, false);
					}
				}
				//Gameplay game mode
				else if(gameMode.Equals (CurrentGameplayGameMode))
				{
					if(!string.IsNullOrEmpty(GameModeInitialData.LevelToInit))
					{
						SetCurrentLevel(GameModeInitialData.LevelToInit);
					}
				}
			}
		}
		
		/// <summary>
		/// Records the finished level in the player's progress. Before anything is added, it stores
		/// the result of a serialise/deserialise round trip of the player as PreviousPlayerData. It
		/// then builds a new level record whose play count is one more than any stored record and
		/// whose stars count the true win conditions.
		/// </summary>
		public void AddCompletedLevel(List<bool> completedWinConditions)
		{
			//Save informatio about the current level to show it if the player die
			if(CurrentGameplayGameMode.CurrentGameState != null)
			{
				CurrentGameplayGameMode.CurrentGameState.PreviousPlayerData = (Ben10PlayerData)Ben10PlayerManager.Ben10Player.Deserialize(Ben10PlayerManager.Ben10Player.Serialize());
			}
			
			string currentLevelId = CurrentGameplayGameMode.LevelIdToInit;
			//Obtain player level data older
			PlayerLevelData playerLevelDataOlder = Ben10PlayerManager.GetLevelPlayerData(currentLevelId);
			//Create new player level data
			PlayerLevelData playerLevelDataToAdd = new PlayerLevelData();
			//Fill player level data
			if(playerLevelDataOlder == null)
			{
				playerLevelDataToAdd.Id = CurrentGameplayGameMode.LevelIdToInit;
				playerLevelDataToAdd.TimesPlayed = 1;
			}
			else
			{
				playerLevelDataToAdd.Id = playerLevelDataOlder.Id;
				// Example: a stored record with TimesPlayed 4 yields a new record with TimesPlayed
				// 5.
				playerLevelDataToAdd.TimesPlayed = playerLevelDataOlder.TimesPlayed + 1;
			}
			
			//We need to make the score sum
			playerLevelDataToAdd.Score = ScoreManager.Score;
			//Obtain stars
			if(completedWinConditions != null)
			{
				//Calculate stars earned
				int starCount = 0;
				// Example: win conditions [true, false, true] give 2 stars, and the same list is
				// stored as UnlockedStars.
				foreach(bool toAdd in completedWinConditions)
				{
					if(toAdd) { starCount++; }
				}
				
				//Save unlocked stars
				playerLevelDataToAdd.Stars = starCount;
				playerLevelDataToAdd.UnlockedStars = completedWinConditions;
			}
			else
			{
				//Save stars data
				playerLevelDataToAdd.Stars = 0;
				// Without win-condition data, the level is stored with no stars and three false
				// star slots.
				playerLevelDataToAdd.UnlockedStars = new List<bool>{false, false, false};
			}
		
			//Add the level to the level manager (it's saved too)
			Ben10PlayerManager.AddCompleteLevel(playerLevelDataToAdd);
			
			//update player info
			if(CurrentGameplayGameMode.CurrentGameState != null)
			{
				// Refreshes the game state's current data after AddCompleteLevel, alongside the
				// snapshot taken earlier.
				CurrentGameplayGameMode.CurrentGameState.CurrentPlayerData = Ben10PlayerManager.Ben10Player;
			}
		}
		
		public void GoToExperienceScreen()
		{
			Instance.PopUpManager.Show((int)Ben10PopUpType.LevelCompleteExperience, true);
		}

		/// <summary>
		/// Returns an empty string, not null, when no gameplay mode is found.
		/// </summary>
		public string GetCurrentLevelId()
		{
			string result = string.Empty;
			
			if(CurrentGameplayGameMode != null)
			{
				result = CurrentGameplayGameMode.LevelIdToInit;
			}
			
			return result;
		}
		
		public void QuitLevel()
		{
			RestartGame();
		}
		
		/// <summary>
		/// With lives left, the menu reopens on the map. With none, the player is given 3 lives,
		/// the store item "lives_02" is selected, and the map opens with the store item info
		/// pop-up.
		/// </summary>
		public void QuitLevelAndGoToMap()
		{
			float lives = Ben10PlayerManager.Player.Lives;
			if (lives > 0)
			{
				RestartGameWithParameters((int)MenuSection.Map, (int)Ben10PopUpType.None);
			}
			else
			{
				Ben10PlayerManager.RestoreLives(3);

                
				StoreItemData defaultLivesItemData = Ben10StoreManager.Instance.GetItem("lives_02");
				Instance.Ben10StoreManager.SetActualStoreItemData(defaultLivesItemData);
				RestartGameWithParameters((int)MenuSection.Map, (int)Ben10PopUpType.StoreItemInfo);
			}
		}

		/// <summary>
		/// Resolves the target level through GetNextLevelIdToPlay and reloads gameplay with it.
		/// </summary>
		public void GoToNextLevel()
		{
			GoToLevel(GetNextLevelIdToPlay());
		}

		public void GoToLevel(string levelId)
		{
			RestartLevelWithParameters((int)MenuSection.None, (int)Ben10PopUpType.None, levelId);
		}
		
		/// <summary>
		/// Moves the gameplay mode's level id to the level after the current one, then shows the
		/// level info pop-up.
		/// </summary>
		public void GoToNextLevelDetails()
		{
			if(CurrentGameplayGameMode != null)
			{
				string currentLevelId = CurrentGameplayGameMode.LevelIdToInit;
				string nextLevelId = Ben10LevelManager.GetNextLevelIdTo(currentLevelId);
				Instance.SetCurrentLevel(nextLevelId);

				Instance.PopUpManager.Show((int)Ben10PopUpType.LevelInfo, true);
			}
		}
		
		/// <summary>
		/// Acts only when no last-played level is stored. It seeds one from the player's highest
		/// unlocked level, falling back to the level manager's last unlocked level if that id is
		/// locked.
		/// </summary>
		public void LoadLastPlayedLevel()
		{
			if(Ben10PlayerManager != null 
			   && string.IsNullOrEmpty(Ben10PlayerManager.GetLastPlayedLevel()))
			{
			    string maxLevelUnlockedId = PlayerManager.MaxLevelUnlocked();
                if (Ben10LevelManager.IsLevelLocked(maxLevelUnlockedId))
                {
                    maxLevelUnlockedId = Ben10LevelManager.GetLastUnlockedLevel().Id;
                }
                
				Ben10PlayerManager.SetLastPlayedLevel(maxLevelUnlockedId);
			}
		}
		
		/// <summary>
		/// Returns 1 when the player has no level records yet, and otherwise the level manager's
		/// maximum unlocked level.
		/// </summary>
		public int GetLastUnlockedLevel()
		{
			int result = 1;
			
			List<PlayerLevelData> playerNotCompletedLevels = Ben10PlayerManager.Instance.GetPlayerLevels();
			if(playerNotCompletedLevels != null && playerNotCompletedLevels.Count > 0)
			{
				result = Ben10LevelManager.GetMaxLevelUnlocked();
			}
			
			return result;
		}
		
		/// <summary>
		/// Picks the level to play after the last played one. An unknown or missing id falls back
		/// to the first level, and a level with no player record is returned as is. Otherwise the
		/// following level is used, replaced by the last unlocked level when it is locked. Example:
		/// a recorded level whose next level is locked returns the last unlocked level's id.
		/// Returns null and logs an error only when no level exists.
		/// </summary>
		public string GetNextLevelIdToPlay()
		{
			string result = null;
			string lastPlayedLevel = Ben10PlayerManager.GetLastPlayedLevel();
			LevelData currentLevelData = Ben10LevelManager.GetLevel (lastPlayedLevel);
			PlayerLevelData playerLevelData = Ben10PlayerManager.GetLevelPlayerData (lastPlayedLevel);

			if (currentLevelData == null)
			{
				currentLevelData = Ben10LevelManager.GetFirstLevel();
			}
			
			if (currentLevelData != null)
			{
				if(playerLevelData == null)
				{
					result = currentLevelData.Id;
				}
				else
				{
					LevelData lastUnlockedLevel = Ben10LevelManager.GetNextLevelTo(currentLevelData.Id);
					// When there is no next level, the current id is checked instead, so an
					// unlocked final level keeps its own id through the fallback below.
					if(Ben10LevelManager.IsLevelLocked(lastUnlockedLevel != null ? lastUnlockedLevel.Id : currentLevelData.Id))
                    {
                        lastUnlockedLevel = Ben10LevelManager.GetLastUnlockedLevel();
                    }

                    if(lastUnlockedLevel != null)
                    {
                        result = lastUnlockedLevel.Id;
                    }
                    else
                    {
						result = currentLevelData.Id;
                    }
				}
			}
			else
			{
				ElvaLia.Debug.LogError ("[Ben10GameManager] There is no levels");
			}
			
			return result;
		}

		/// <summary>
		/// Spawns a respawn module from the first active module's environment; two specific module
		/// ids map to a fixed respawn module instead. RespawnPlayer then runs after half a second.
		/// Expects ModuleGenerator.ActiveModules to hold at least one entry.
		/// </summary>
		public virtual void ContinueLevelFromCheckPoint()
		{
			Module module = ModuleGenerator.ActiveModules[0];
			if(module != null)
			{
				//This is to avoid the respawn in the same area as the player died
				if(module.Data != null)
				{
					if(module.Data.Id.Equals("M_Forest_Generic_0122") || module.Data.Id.Equals("M_Forest_Generic_0125"))
					{
						ModuleGenerator.GenerateRespawnModuleById("M_Forest_Respawn_0002");
					}
					else
					{
						ModuleGenerator.GenerateRespawnModule(module.Data.Environments[0]);
					}
				}
			}
			
			// Invoke finds the method by its name string, so renaming RespawnPlayer stops the
			// respawn without any compile error.
			Invoke("RespawnPlayer", 0.5f);
		}
		
		protected virtual void RespawnPlayer()
		{
			// Uses the first object tagged "RespawnPoint"; without one, the player is not moved.
			GameObject respawnPoint = GameObject.FindGameObjectWithTag("RespawnPoint");
			if(respawnPoint != null)
			{
				Ben10PlayerManager.Ben10PlayerController.RespawnPlayerAtPosition(respawnPoint.transform.position);
			}
		}

		/// <summary>
		/// Takes state from every other GameManager in the scene: its current game mode, plus
		/// freshly loaded settings. Each of those managers is then disabled. When there are
		/// several, the last one found supplies the game mode.
		/// </summary>
		protected static void RestoreFromPreviousInstance(Ben10GameManager managerToRestore)
		{
			if(managerToRestore != null)
			{
				GameManager[] managers = FindObjectsOfType<GameManager>();
				if(managers != null && managers.Length > 0)
				{
					foreach(GameManager manager in managers)
					{
						if(manager != null && !manager.Equals(managerToRestore))
						{
							managerToRestore._currentGameMode = manager.CurrentGameMode;

							// Load game settings
							managerToRestore.Settings = LoadSettingsStatic<Ben10GameSettings>(true);

							manager.enabled = false;
						}
					}
				}
			}
		}

		#endregion

		#region Abstract methods

		/// <summary>
		/// Most lookups here return a singleton. The sound, score, tap-to-run, special actions and
		/// mission managers and the game modes are found by a scene search on each call.
		/// </summary>
		protected override PlayerManager GetPlayerManagerInstance ()
		{
			return Ben10PlayerManager.Instance;
		}
		protected override CharacterManager GetCharacterManagerInstance ()
		{
			return Ben10CharacterManager.Instance;
		}
		protected override SoundManager GetSoundManagerInstance ()
		{
			Ben10SoundManager manager = GameObject.FindObjectOfType<Ben10SoundManager>();
            return manager;
        }
		/// <summary>
		/// Prefers the gameplay mode's own score manager and otherwise searches the scene;
		/// GetBen10ScoreManagerInstance below always searches.
		/// </summary>
		protected override ScoreManager GetScoreManagerInstance ()
		{
			ScoreManager result = null;
			if(CurrentGameplayGameMode != null && CurrentGameplayGameMode.ScoreManager != null)
			{
				result = CurrentGameplayGameMode.ScoreManager;
			}
			else 
			{
				result = FindObjectOfType<Ben10ScoreManager>();
			}
			
			return result;
		}

		protected virtual Ben10ScoreManager GetBen10ScoreManagerInstance()
		{
			return FindObjectOfType<Ben10ScoreManager>();
		}

		/// <summary>
		/// Reaches the transformation manager through the player controller, which must be a
		/// Ben10PlayerController or the cast throws.
		/// </summary>
		protected virtual TransformationManager GetTransformationManagerInstance()
		{
			return ((Ben10PlayerController)ElvaLia.PlayerManager.Instance.PlayerController).TransformationManager;
		}

		protected virtual StoryManager GetStoryManagerInstance()
        {
            return StoryManager.Instance;
        }

		protected virtual MapManager GetMapManagerInstance()
        {
			return MapManager.Instance;
		}

		protected virtual CharacterAvatarManager GetCharacterAvatarManagerInstance()
        {
            return CharacterAvatarManager.Instance;
        }

		protected virtual Ben10LoadingManager GetLoadingManagerInstance()
		{
			return Ben10LoadingManager.Instance;
		}

		protected virtual OmnitrixManager GetOmnitrixManagerInstance()
		{
			return OmnitrixManager.Instance;
		}

		protected virtual SkyboxProvider GetSkyboxProviderInstance()
		{
			return SkyboxProvider.Instance;
		}

		protected virtual ExperienceManager GetExperienceManagerInstance()
		{
			return ExperienceManager.Instance;
		}

		protected virtual Ben10PopUpManager GetPopUpManagerInstance()
		{
			return Ben10PopUpManager.Instance;
		}

		/// <summary>
		/// Uses the current mode when it is a gameplay mode and otherwise searches the scene, so
		/// the result may be a gameplay mode that is not current, or null.
		/// </summary>
		protected virtual Ben10GameplayGameMode GetGameplayGameModeInstance()
	    {
		    Ben10GameplayGameMode result = null;
			
			if (CurrentGameMode != null && CurrentGameMode is Ben10GameplayGameMode )
			{
				result = (Ben10GameplayGameMode)CurrentGameMode;
			}
			else
			{
			    result = FindObjectOfType<Ben10GameplayGameMode>();
			}

			return result;
		}
		
		protected virtual Ben10MenuGameMode GetMenuGameModeInstance()
		{
			Ben10MenuGameMode result = null;
			
			if (CurrentGameMode != null && CurrentGameMode is Ben10MenuGameMode )
			{
				result = (Ben10MenuGameMode)CurrentGameMode;
			}
			else
			{
				result = FindObjectOfType<Ben10MenuGameMode>();
			}
			
			return result;
		}
		
		protected virtual Ben10LevelManager GetBen10LevelManagerInstance ()
		{
			return Ben10LevelManager.Instance;
		}

		protected virtual NotificationManager GetNotificationManagerInstance ()
		{
			return NotificationManager.Instance;
		}

		protected virtual TapToRunController GetTapToRunControllerInstance ()
		{
			return FindObjectOfType<TapToRunController>();
		}

		protected virtual SpecialActionsManager GetSpecialActionsInstance ()
		{
			return FindObjectOfType<SpecialActionsManager>();
		}

		protected virtual ChestManager GetChestManagerInstance ()
		{
			return ChestManager.Instance;
		}
		
		protected virtual Ben10StoreManager GetBen10StoreManagerInstance()
		{
			return Ben10StoreManager.Instance;
		}

		protected virtual DailyChallengeManager GetDailyChallengeManagerInstance ()
		{
			return DailyChallengeManager.Instance;
		}

		protected virtual UITutorialManager GetUITutorialsManagerInstance ()
        {
            return UITutorialManager.Instance;
        }

        protected virtual Ben10AnalyticsManager GetBen10AnalyticsManagerInstance ()
		{
			return Ben10AnalyticsManager.Instance;
		}

		protected virtual MissionManager GetMissionManagerInstance()
		{
			return FindObjectOfType<MissionManager>();
		}

		protected virtual Ben10LanguageManager GetLanguageManagerInstance ()
		{
			return Ben10LanguageManager.Instance;
		}

		protected virtual Ben10ConfigManager GetBen10ConfigManagerInstance ()
		{
			return Ben10ConfigManager.Instance;
		}

		protected virtual UINavigationManager GetNavigationManagerInstance ()
		{
			return UINavigationManager.Instance;
		}

        #endregion
		
		#region Change settings

		/// <summary>
		/// Passes the stored music and sound flags to the sound manager; skipped when no sound
		/// manager is found.
		/// </summary>
		public virtual void ApplySetting()
		{
            if(Instance.SoundManager != null)
            {
                ((Ben10SoundManager)SoundManager).SetMusicVolume(Settings.MusicEnabled);
				((Ben10SoundManager)SoundManager).SetSFXVolume(Settings.SoundEnabled);
            }
		}
		
		#endregion

		/// <summary>
		/// Adds a three-star record for one fixed level id, only when that level is not locked.
		/// </summary>
		public void OnLockAllLevels()
		{
			PlayerLevelData toAdd = new PlayerLevelData ();
			toAdd.Id = "LVL_0060";
			toAdd.Stars = 3;
			toAdd.UnlockedStars = new List<bool> { true };

			if (!Ben10LevelManager.Instance.IsLevelLocked (toAdd.Id)) {
				Instance.Ben10PlayerManager.AddCompleteLevel (toAdd);
			}
		}

		#region Properties

		/// <summary>
		/// Each property runs its lookup on every access; nothing is cached, so scene searches
		/// repeat on each call.
		/// </summary>
		public Ben10GameplayGameMode CurrentGameplayGameMode { get { return GetGameplayGameModeInstance(); } }
		public Ben10MenuGameMode CurrentMenuGameMode { get { return GetMenuGameModeInstance(); } }
		/// <summary>
		/// Reads and writes the gameplay mode's flag only while the current mode is gameplay;
		/// elsewhere it reads false and ignores writes.
		/// </summary>
		public bool TapToRunEnabled
		{
			get
            {
				bool result = false;
				//Check if we are on the gameplay
				if (CurrentGameMode != null && CurrentGameMode is Ben10GameplayGameMode )
				{
					Ben10GameplayGameMode currentGameplay = (Ben10GameplayGameMode)CurrentGameMode;
					result = currentGameplay.TapToRunEnabled;
				}

				return result;
			}
			set
            {
				//Check if we are on the gameplay
				if (CurrentGameMode != null && CurrentGameMode is Ben10GameplayGameMode )
				{
					Ben10GameplayGameMode currentGameplay = (Ben10GameplayGameMode)CurrentGameMode;
					currentGameplay.TapToRunEnabled = value;
				}
			}
		}



		public TransformationManager TransformationManager { get{ return GetTransformationManagerInstance(); } }
		public StoryManager StoryManager { get{ return GetStoryManagerInstance(); } }
		public MapManager MapManager { get{ return GetMapManagerInstance(); } }
		public CharacterAvatarManager CharacterAvatarManager { get{ return GetCharacterAvatarManagerInstance(); } }
		public Ben10LoadingManager LoadingManager { get{ return GetLoadingManagerInstance(); } }
		public OmnitrixManager OmnitrixManager { get{ return GetOmnitrixManagerInstance(); } }
		public Ben10PlayerManager Ben10PlayerManager { get { return (Ben10PlayerManager)GetPlayerManagerInstance(); } }
		public Ben10CharacterManager Ben10CharacterManager { get { return (Ben10CharacterManager)GetCharacterManagerInstance(); } }
		public Ben10ScoreManager Ben10ScoreManager { get { return GetBen10ScoreManagerInstance(); } }
		public SkyboxProvider SkyboxProvider { get { return GetSkyboxProviderInstance(); } }
		public ExperienceManager ExperienceManager { get { return GetExperienceManagerInstance(); } }
		public Ben10PopUpManager PopUpManager { get { return GetPopUpManagerInstance(); } }
		public Ben10LevelManager Ben10LevelManager { get { return GetBen10LevelManagerInstance(); } }
		public NotificationManager NotificationManager { get { return GetNotificationManagerInstance(); } }
		public TapToRunController TapToRunController { get { return GetTapToRunControllerInstance(); } }
		public SpecialActionsManager SpecialActionsManager { get { return GetSpecialActionsInstance(); } }
		public ChestManager ChestManager { get { return GetChestManagerInstance(); } }
		public Ben10StoreManager Ben10StoreManager{ get { return GetBen10StoreManagerInstance(); } }
		public DailyChallengeManager DailyChallengeManager { get { return GetDailyChallengeManagerInstance(); } }
		public UITutorialManager UITutorialsManager { get { return GetUITutorialsManagerInstance(); } }
		public Ben10AnalyticsManager Ben10AnalyticsManager { get { return GetBen10AnalyticsManagerInstance(); } }

		public MissionManager MissionManager { get { return GetMissionManagerInstance(); } }

		public Ben10LanguageManager LanguageManager { get { return GetLanguageManagerInstance(); } }

		public Ben10ConfigManager Ben10ConfigManager{ get{ return GetBen10ConfigManagerInstance(); } }

		public UINavigationManager NavigationManager { get { return GetNavigationManagerInstance(); } }
        #endregion
	}
}

using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Available game modes in our project.
	/// </summary>
	public class GameModeTypeEnum : ScriptableEnum<GameModeTypeEnum> 
	{
		/// <summary>
		/// No game mode, default.
		/// </summary>
		public const int None = 0;

		/// <summary>
		/// Core -> Splash game mode to load core data.
		/// </summary>
		public const int Splash = 1;

		/// <summary>
		/// Core -> Map menu.
		/// </summary>
		public const int Map = 2;

		/// <summary>
		/// Library -> Gameplay game mode.
		/// </summary>
		public const int Gameplay = 3;

		/// <summary>
		/// Library -> GameplayInfinite game mode.
		/// </summary>
		public const int GameplayInfinite = 4;
	}

	/// <summary>
	/// Game mode.
	/// </summary>
	public class GameMode : MonoBehaviour 
	{
		/// <summary>
		/// The game mode type.
		/// </summary>
		[HideInInspector]
		public int GameModeType;

		/// <summary>
		/// The data manager.
		/// </summary>
		public DataManager DataManager;

		/// <summary>
		/// Indicates if DataManager should be restarted when it is Initialized.
		/// It is useful to ensure that it is not initiated when a scena is reloaded.
		/// </summary>
		/// <value><c>true</c> if force data manager init; otherwise, <c>false</c>.</value>
		public bool ForceDataManagerInit = true;

		// Editor: The tracks width
		public float TrackWidth = 3.0f;

		#region EVENTS
		
		/// <summary>
		/// Static events, so a listener gets events from any game mode.
		/// </summary>
		public static event Action<GameMode> OnGameModeStarted;
		public static event Action<GameMode> OnGameModeFinished;

		#endregion

		#region MonoBehaviour METHODS
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		protected virtual void Init()
		{
			// Register game mode
			Singleton<GameManager>.Instance.ChangeGameMode(this);
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected virtual void Awake()
		{
			// Init 
			Init();
		}

		/// <summary>
		/// On enable this instance.
		/// </summary>
		protected virtual void OnEnable()
		{
			// Bind all events from GameManager
			BindEvents();
		}
		
		/// <summary>
		/// On disable this instance.
		/// </summary>
		protected virtual void OnDisable()
		{
			// Un bind all events from GameManager
			UnBindEvents();
		}

		#endregion

		#region ACTIONS METHODS

		/// <summary>
		/// Starts the game mode.
		/// </summary>
		public virtual void StartGameMode()
		{
			// Load all controllers in game logic scene
			LoadControllers();
			
			// Init all controllers in game logic scene
			InitControllers();
		}

		/// <summary>
		/// Finishs the game mode.
		/// </summary>
		public virtual void FinishGameMode()
		{
			// Notify listeners that the GameMode is finished
			RaiseOnGameModeFinished();
		}

		#endregion

		#region EVENT HANDLERS

		/// <summary>
		/// Binds all events.
		/// </summary>
		protected virtual void BindEvents()
		{
		}

		/// <summary>
		/// Unbind all events.
		/// </summary>
		protected virtual void UnBindEvents()
		{
		}

		#endregion

		#region CONTROLLER INITIALIZER

		/// <summary>
		/// Loads the controllers.
		/// </summary>
		protected virtual void LoadControllers()
		{
			// If we don't have a data manager object
			if(DataManager == null)
			{
				// Try to find it
				DataManager = GameObject.FindObjectOfType<DataManager>();
			}
		}

		/// <summary>
		/// Inits all controllers.
		/// </summary>
		protected virtual void InitControllers()
		{
			// Init DataManager
			if(DataManager != null)
			{
				// ForceDataManagerInit decides whether data is reset when this mode starts, for
				// example when a scene reloads.
				DataManager.Init(ForceDataManagerInit);
			}
		}

		#endregion

		#region RAISE EVENTS
		
		/// <summary>
		/// Raises on game mode started.
		/// </summary>
		protected virtual void RaiseOnGameModeStarted()
		{
			// Check if we have sattached to this state
			if (OnGameModeStarted != null)
			{
				// The base StartGameMode never raises this; a subclass must call this method
				// itself.
				OnGameModeStarted(this);
			}
		}

		/// <summary>
		/// Raises the on game mode finished.
		/// </summary>
		protected virtual void RaiseOnGameModeFinished()
		{
			// Check if we have sattached to this state
			if (OnGameModeFinished != null)
			{
				// Raised by the base FinishGameMode, so every subclass that calls base notifies
				// listeners.
				OnGameModeFinished(this);
			}
		}

		#endregion
	}
}

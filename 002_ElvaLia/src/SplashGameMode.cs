using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Core -> Script implemeneted -> Splash game mode to start all necessary data.
	/// </summary>
	public class SplashGameMode : GameMode 
	{
		#region EVENTS
		
		/// <summary>
		/// Event on splah loading started.
		/// </summary>
		public static event Action OnSplashLoadingStarted;
		
		/// <summary>
		/// Event on splash loading finished.
		/// </summary>
		public static event Action OnSplashLoadingFinished;
		
		#endregion

		#region ACTIONS METHODS

		/// <summary>
		/// Starts the game mode.
		/// </summary>
		public override void StartGameMode()
		{
			// Raise event
			if(OnSplashLoadingStarted != null)
			{
				// Raised before the controllers are loaded, so listeners can react before config
				// loading begins.
				OnSplashLoadingStarted();
			}

			// The base loads and inits controllers, and this class's InitControllers starts the
			// config manager first.
			base.StartGameMode();
		}

		/// <summary>
		/// Finishs the game mode.
		/// </summary>
		public override void FinishGameMode()
		{
			// The base raises OnGameModeFinished before the splash finished event.
			base.FinishGameMode();

			// Raise event
			if(OnSplashLoadingFinished != null)
			{
				// Any of the three config handlers calls FinishGameMode, so this can be raised
				// more than once.
				OnSplashLoadingFinished();
			}
		}

		#endregion

		#region EVENT HANDLERS
		
		/// <summary>
		/// Binds all events.
		/// </summary>
		protected override void BindEvents()
		{
			// Call parent
			base.BindEvents();

			// Bind event handlers
			ConfigManager.OnLocalDataLoaded += HandleOnLocalDataLoaded;
			// Handlers are bound in OnEnable, so config events from before it are missed.
			ConfigManager.OnRemoteDataLoaded += HandleOnRemoteDataLoaded;
			// Unbound in OnDisable to keep a destroyed mode from receiving events.
			ConfigManager.OnConfigLoadFinished += HandleOnConfigLoadFinished;
		}
		
		/// <summary>
		/// Unbind all events.
		/// </summary>
		protected override void UnBindEvents()
		{
			// Call parent
			base.UnBindEvents();

			// UnBind event handlers
			ConfigManager.OnLocalDataLoaded -= HandleOnLocalDataLoaded;
			// Must match the bindings above to remove every handler.
			ConfigManager.OnRemoteDataLoaded -= HandleOnRemoteDataLoaded;
			// Each removal must name the same method that was added.
			ConfigManager.OnConfigLoadFinished -= HandleOnConfigLoadFinished;
		}
		
		#endregion
		
		#region CONTROLLER INITIALIZER
		
		/// <summary>
		/// Loads the controllers.
		/// </summary>
		protected override void LoadControllers()
		{
			// Only the data manager is searched for.
			base.LoadControllers();
		}
		
		/// <summary>
		/// Inits all controllers.
		/// </summary>
		protected override void InitControllers()
		{
			// Init ConfigManager
			Singleton<GameManager>.Instance.ConfigManager.Init(false);

			// The config manager is inited before the data manager.
			base.InitControllers();
		}

		/// <summary>
		/// Raises the on local data loaded event.
		/// </summary>
		/// <param name="success">If set to <c>true</c> success.</param>
		protected virtual void HandleOnLocalDataLoaded(bool success)
		{
			// Start splash finishing
			FinishGameMode();
		}
		
		/// <summary>
		/// Raises the read remote file (manual trigger).
		/// </summary>
		/// <param name="success">If set to <c>true</c> success.</param>
		protected virtual void HandleOnRemoteDataLoaded(bool success)
		{
			// Start splash finishing
			FinishGameMode();
		}
		
		/// <summary>
		/// Raises the on config load finished event.
		/// </summary>
		/// <param name="success">If set to <c>true</c> success.</param>
		protected virtual void HandleOnConfigLoadFinished(bool success)
		{
			// Start splash finishing
			FinishGameMode();
		}
		
		#endregion
	}

}

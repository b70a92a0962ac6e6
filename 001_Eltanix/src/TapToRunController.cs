/*
 * Moves the player from the menu into a run. TapToRun switches to the Gameplay game mode. When
 * that mode reports it has started, the player leaves the Rustbucket and the current level starts.
 * When the level generator reports the level ready, StartRunning turns on camera follow, resets
 * transformations, puts the player in the run state and starts any special action for the level,
 * and the Rustbucket opens and removes itself. TapToRunEnabled blocks further taps from the tap
 * until the run has started.
 */
namespace Eltanix
{
	using UnityEngine;

	using ElvaLia;

	/// <summary>
	/// Specific game TapToRunController. All settings and logic for running phase are here.
	/// </summary>
	public class TapToRunController : MonoBehaviour
	{

		#region Data

		public Rustbucket Rustbucket;
		public Ben10PlayerController PlayerController;

		public bool TapToRunEnabled;

		#endregion

		#region Init

		/// <summary>
		/// Determines if the screen is initialized.
		/// </summary>
		/// <value><c>true</c> if is initialized; otherwise, <c>false</c>.</value>
		public bool IsInitialized { get; protected set; }

		/// <summary>
		/// Init this instance.
		/// </summary>
		public virtual void Init ()
		{
			// Set before the lookups, so a later TapToRun does not retry Init even if the player
			// controller was still null.
			IsInitialized = true;
			PlayerController = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController;

			if (Rustbucket == null) {
				Rustbucket = FindObjectOfType<Rustbucket>();
			}

			TapToRunEnabled = true;
		}

		#endregion

		#region Unity calls

		protected virtual void OnEnable ()
		{
			// Events are received only while this component is enabled, and the bindings do not
			// depend on Init.
			BindEvents ();
		}

		protected virtual void OnDisable ()
		{
			UnBindEvents ();
		}

		#endregion

		#region Events

		protected virtual void BindEvents ()
		{
			GameMode.OnGameModeStarted += HandleOnGameModeStarted;
			ModuleGenerator.OnLevelInitFinished += HandleOnLevelInitFinished;
		}

		protected virtual void UnBindEvents ()
		{
			GameMode.OnGameModeStarted -= HandleOnGameModeStarted;
			ModuleGenerator.OnLevelInitFinished -= HandleOnLevelInitFinished;
		}

		#endregion

		#region API

		/// <summary>
		/// Tap To Run! 
		/// Starts the running phase.
		/// </summary>
		public virtual void TapToRun (GameModeInitialData initialData = null)
		{
			if (!IsInitialized) {
				Init ();
			}

			if (TapToRunEnabled) {
				// Cleared before the mode change so repeated taps are ignored until StartRunning
				// sets it back.
				TapToRunEnabled = false;
				Ben10GameManager.Instance.ChangeGameMode ((int)Ben10GameModeType.Gameplay, initialData);
			}
		}

		#endregion

		#region Event handling

		protected virtual void HandleOnGameModeStarted (GameMode gameMode)
		{
			// When any other game mode starts, nothing happens.
			if (gameMode != null && gameMode.GameModeType == (int)Ben10GameModeType.Gameplay) {

				if (PlayerController != null) {
					PlayerController.ChangeState((int)Ben10PlayerStateEnum.LeaveRustbucket);
				}

				Ben10GameManager.Instance.StartCurrentLevel ();
			}
		}

		protected virtual void HandleOnLevelInitFinished (LevelData level)
		{
			StartRunning ();

			if (Rustbucket != null) {
				Rustbucket.OpenDoor ();
				Rustbucket.AutoDestroy ();
			}
		}

		#endregion

		#region Utils

		/// <summary>
		/// Starts the running phase.
		/// </summary>
		protected virtual void StartRunning ()
		{
			if(PlayerController != null
			   && PlayerController.TransformationManager != null)
			{
				EnableCameraFollow();

				PlayerController.TransformationManager.Init(true);
				// The invulnerable effect is off only for the BackToMainCharacter call and is
				// turned back on straight after.
				PlayerController.ShowInvulnerableEffect = false;
		
				PlayerController.BackToMainCharacter(PlayerController.CurrentCharacter);

				PlayerController.ShowInvulnerableEffect = true;
			
				PlayerController.ChangeState((int)Ben10PlayerStateEnum.Run);

				SpecialActions initAction = Ben10GameManager.Instance.SpecialActionsManager.GetSpecialInitActionByLevel(Ben10GameManager.Instance.CurrentGameplayGameMode.LevelIdToInit);
				if (initAction != null && initAction.IsActive) {
					initAction.StartLevelAction();
				}
			} else {
				ElvaLia.Debug.LogError("[Ben10TapToRunController] PlayerController is null or there is no TransformationManager inside PlayerController");
			}

			// Re-enabled even when the player controller check failed, so tapping works again
			// either way.
			TapToRunEnabled = true;
		}

		/// <summary>
		/// Enables the camera follow.
		/// </summary>
		protected virtual void EnableCameraFollow()
		{
			var follower = FindObjectOfType<AlphaCameraFollowTest>();
            
			if (follower != null) {
				follower.StartRunProcess ();
			}
		}
		
		#endregion
		
	}
}

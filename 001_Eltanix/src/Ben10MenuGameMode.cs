/*
 * Runs the main menu game mode and brings the game's managers up in a fixed chain driven by load
 * events. InitControllers starts the core managers, including the config manager. When the config
 * finishes loading, a coroutine initializes the remaining managers one per frame and ends by
 * starting the store. When the store finishes loading, the player is put in a menu state, the main
 * menu is shown, the initial data is applied and the mode reports that it has started.
 * ShowMainMenu and HideMainMenu swap the gameplay HUD and main menu windows.
 */
namespace Eltanix
{
	using UnityEngine;
	using System.Collections;
	
	using ElvaLia;

	public class Ben10MenuGameMode : GameMode
	{
		#region Data

		public TapToRunController TapToRunController;
		public AudioClip GameModeAudioClip;

		public UIWindowController UIHUDGameplay;
		public UIWindowController UIHUDMainMenu;

		#endregion

		#region Unity calls
        
		/// <summary>
		/// Left empty, so base.Awake does not run for this mode.
		/// </summary>
		protected override void Awake ()
		{
		}
        
		protected override void OnEnable ()
		{
			base.OnEnable ();
		}

		#endregion

		#region GameMode

		protected override void Init ()
		{
			if (GameModeAudioClip != null) {
				((Ben10SoundManager)Ben10GameManager.Instance.SoundManager).PlayGameModeMusic (GameModeAudioClip);
			}

			Ben10GameManager.Instance.ChangeGameMode (this);
		}
        
		protected override void BindEvents ()
		{
			base.BindEvents ();
			// The two handlers below are the second and third stages of start-up. UnBindEvents
			// removes both before the base unbinding.
			ConfigManager.OnConfigLoadFinished += HandleOnConfigLoadFinished;
			StoreManager.OnStoreLoadFinished += HandleOnStoreLoadFinished;
		}

		protected override void UnBindEvents ()
		{
			ConfigManager.OnConfigLoadFinished -= HandleOnConfigLoadFinished;
			StoreManager.OnStoreLoadFinished -= HandleOnStoreLoadFinished;
			base.UnBindEvents ();
		}

		protected override void LoadControllers ()
		{
			base.LoadControllers ();

			if (TapToRunController == null) {
				TapToRunController = Ben10GameManager.Instance.TapToRunController;
			}
		}
        
		protected override void InitControllers ()
		{
			// The game manager and navigation start before the base controllers, and loading,
			// config and sound start after them.
			Ben10GameManager.Instance.Init (true);
			Ben10GameManager.Instance.NavigationManager.Init ();
			
			base.InitControllers ();

			Ben10GameManager.Instance.LoadingManager.Init ();
			Ben10GameManager.Instance.Ben10ConfigManager.Init (false);
			Ben10GameManager.Instance.SoundManager.Init ();
		}

		/// <summary>
		/// Starts the game mode.
		/// </summary>
		public override void StartGameMode ()
		{
			base.StartGameMode ();

			// Music
			if (GameModeAudioClip != null) {
				((Ben10SoundManager)Ben10GameManager.Instance.SoundManager).PlayGameModeMusic (GameModeAudioClip);
			}

			// Clears cached pop-ups, then frees unreferenced assets and forces a garbage
			// collection, which can cause a visible pause when the mode starts.
			Singleton<Ben10PopUpManager>.Instance.ClearCache ();
			Resources.UnloadUnusedAssets ();
			System.GC.Collect();
		}

		public void HideMainMenu ()
		{
			if (UIHUDMainMenu != null) {
				UIHUDMainMenu.Close ();
			}
		}

		public void ShowMainMenu (bool forceShow = false)
		{
			if (UIHUDGameplay != null) {
				if (UIHUDGameplay.isActiveAndEnabled) {
					// If the gameplay HUD is showing, it is closed first and deactivated only in
					// the close callback. If it is already inactive, it is just deactivated.
					UIHUDGameplay.Close (false, (controller) => {
						UIHUDGameplay.gameObject.SetActive (false);
					});
				} else {
					UIHUDGameplay.gameObject.SetActive (false);
				}
			}

			if (UIHUDMainMenu != null) {
				UIHUDMainMenu.Init (false);
				
				// Open is called only when the menu is not yet active or forceShow is set, so a
				// menu that is already visible is not opened a second time.
				if (!UIHUDMainMenu.isActiveAndEnabled || forceShow) {
					UIHUDMainMenu.gameObject.SetActive (true);
					UIHUDMainMenu.Open ();
				} else {
					UIHUDMainMenu.gameObject.SetActive (true);
				}
			}
		}

		protected virtual IEnumerator InitControllersCoroutine ()
		{
			Ben10GameManager.Instance.PopUpManager.Init (false);
			// Each wait puts the next manager's Init on a later frame, so start-up spreads over
			// about one manager per frame. The order is kept, so the player manager is ready
			// before LoadLastPlayedLevel runs.
			yield return new WaitForEndOfFrame ();
			
			Ben10GameManager.Instance.Ben10LevelManager.Init (false);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.MissionManager.Init (false);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.UITutorialsManager.Init (true);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.MapManager.Init (false);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.ItemsManager.Init (false);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.CharacterManager.Init (false);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.CharacterAvatarManager.Init (false);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.OmnitrixManager.Init (false);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.Ben10PlayerManager.Init (true);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.LoadLastPlayedLevel ();
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.ExperienceManager.Init (true);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.NotificationManager.Init (true);
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.DailyChallengeManager.Init (false);
			yield return new WaitForEndOfFrame ();

			if (TapToRunController != null) {
				TapToRunController.Init ();
				yield return new WaitForEndOfFrame ();
			}
			
			Ben10GameManager.Instance.Ben10AnalyticsManager.Init ();
			yield return new WaitForEndOfFrame ();

			Ben10GameManager.Instance.StoreManager.Init (false);
			yield return new WaitForEndOfFrame ();
			
		}
		#endregion
        
		#region Event handling

		protected virtual void HandleOnConfigLoadFinished (bool success)
		{
			// The success flag is not checked, so the second stage starts whether or not the
			// config loaded.
			StartCoroutine (InitControllersCoroutine ());
		}

		protected virtual void HandleOnStoreLoadFinished (bool success)
		{
			// Puts the player controller in state 59, then shows the menu and applies initial data
			// before RaiseOnGameModeStarted, so listeners see a menu that is fully set up.
			Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.ChangeState (59);
			ShowMainMenu ();
			Ben10GameManager.Instance.ApplyInitialData (this);

			Resources.UnloadUnusedAssets ();
			System.GC.Collect();

			RaiseOnGameModeStarted ();
		}

		#endregion
	}
}

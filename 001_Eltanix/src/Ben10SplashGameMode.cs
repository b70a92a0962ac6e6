/*
 * Runs the splash game mode, which prepares data and managers and then ends. It clears the last
 * played level and starts the core managers and the data manager. After the config load finishes,
 * it initializes more managers one per frame, ending with the store. The store-finished event
 * raises the started event and calls FinishGameMode, which is left empty.
 */
namespace Eltanix 
{
	using System.Collections;

	using UnityEngine;
	using ElvaLia;
	
	public class Ben10SplashGameMode : SplashGameMode
	{
		#region Data

		protected bool IsInitialized{ get; set; }

		#endregion

		#region Unity calls

		protected override void Awake ()
		{
			// Only sets the target frame rate to 40; base.Awake is not called.
			Application.targetFrameRate = 40;
		}

		protected override void Init ()
		{
			// The guard makes base.Init run once, even though OnEnable calls Init each time the
			// object is enabled.
			if (!IsInitialized) {
				IsInitialized = true;
				
				base.Init ();
			}
		}

		protected override void OnEnable ()
		{
			base.OnEnable ();
			
			Init ();
		}

		#endregion
		
		#region GameMode

		protected override void BindEvents ()
		{
			base.BindEvents ();
			StoreManager.OnStoreLoadFinished += HandleOnStoreLoadFinished;
		}

		protected override void UnBindEvents ()
		{
			StoreManager.OnStoreLoadFinished -= HandleOnStoreLoadFinished;
			base.UnBindEvents ();
		}
        
		protected override void InitControllers ()
		{
			// Runs before any other manager starts, and base.InitControllers is not called.
			Ben10GameManager.Instance.Ben10PlayerManager.ClearLastPlayedLevel ();

			Ben10GameManager.Instance.Init (true);
			Ben10GameManager.Instance.NavigationManager.Init ();
			
			Ben10GameManager.Instance.Ben10ConfigManager.Init (false);

			if (DataManager != null) {
				DataManager.Init (ForceDataManagerInit);
			}
		}

		protected override void HandleOnConfigLoadFinished (bool success)
		{
			StartCoroutine (InitControllersCoroutine ());
		}

		/// <summary>
		/// Both data-loaded handlers replace the base reactions with nothing, so the config and
		/// store events drive start-up.
		/// </summary>
		protected override void HandleOnLocalDataLoaded (bool success)
		{
		}

		protected override void HandleOnRemoteDataLoaded (bool success)
		{
		}

		protected virtual IEnumerator InitControllersCoroutine ()
		{
			yield return new WaitForEndOfFrame ();
			Ben10GameManager.Instance.LoadingManager.Init ();

			yield return new WaitForEndOfFrame ();
			Ben10GameManager.Instance.Ben10LevelManager.Init (true);
			
			yield return new WaitForEndOfFrame ();
			Ben10GameManager.Instance.Ben10PlayerManager.Init (true);

			yield return new WaitForEndOfFrame ();
			Ben10GameManager.Instance.NotificationManager.Init (true);
			
			yield return new WaitForEndOfFrame ();
			Ben10GameManager.Instance.Ben10AnalyticsManager.Init ();

			yield return new WaitForEndOfFrame ();
			Ben10GameManager.Instance.PopUpManager.Init (true);

			yield return new WaitForEndOfFrame ();
			Ben10GameManager.Instance.StoreManager.Init (true);

			yield return new WaitForEndOfFrame ();
		}

		protected virtual void HandleOnStoreLoadFinished (bool success)
		{
			RaiseOnGameModeStarted ();
			FinishGameMode ();
		}

		/// <summary>
		/// Finishes the game mode.
		/// </summary>
		public override void FinishGameMode ()
		{
		}

		#endregion
	}
}

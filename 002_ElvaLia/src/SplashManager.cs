using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElvaLia
{
    /// <summary>
    /// Tool used to handle scene Splash.
    /// </summary>
    public class SplashManager : MonoBehaviour
    {
        #region INSPECTOR

        /// <summary>
        /// Time to change scene.
        /// </summary>
        public float TimeToChangeScene = 5f;

        #endregion

        #region BASIC

        /// <summary>
        /// Initialize all data and values.
        /// Should be called after the Managers has been loaded or created.
        /// </summary>
        public virtual void Init()
        {
            // Each OnEnable starts another coroutine, so re-enabling the object runs the load and
            // scene change again.
            StartCoroutine(InitCoroutine());
        }

        /// <summary>
        /// Called when the object is enabled. Do not use Awake or Start.
        /// </summary>
        protected virtual void OnEnable()
        {
            BindEvents();

            Init();
        }

        /// <summary>
        /// Called when the object is disabled. Do not use Awake or Start.
        /// </summary>
        protected virtual void OnDisable()
        {
            UnBindEvents();
        }

		#endregion

		#region EVENTS HANDLERS

		/// <summary>
		/// Binds the events.
		/// </summary>
		protected virtual void BindEvents()
		{
		}

		/// <summary>
		/// Unbinds the events.
		/// </summary>
		protected virtual void UnBindEvents()
		{
		}

		#endregion

		#region METHODS


		protected IEnumerator InitCoroutine()
        {
            // DataManager is force-loaded first, then ConfigManager a frame later, so each gets
            // its own frame.
            if (Singleton<GameManager>.Instance.DataManager != null)
            {
                // We need to load the datamanager earlier
                Singleton<GameManager>.Instance.DataManager.Init(true);
            }

            yield return null;

            if (Singleton<GameManager>.Instance.ConfigManager != null)
            {
                // We need to load the ConfigManager earlier
                Singleton<GameManager>.Instance.ConfigManager.Init();
            }

            yield return null;

            // Waits extra frames before the timed delay, so the real splash time is a little over
            // TimeToChangeScene.
            yield return null;

            yield return new WaitForSeconds(TimeToChangeScene);

            // The build index comes from the Scenes enum order, so that order must match the build
            // settings, e.g. SCENE_MENU is 1.
            SceneManager.LoadScene((int)Constants.Scenes.SCENE_MENU);

            yield return null;
        }

		#endregion
	}
}

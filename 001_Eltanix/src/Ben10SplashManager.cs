/*
 * Waits for the splash game mode to start, then either asks the player to accept the terms of use
 * or moves them on. A player with saved data for the first level goes to the gameplay scene in
 * menu mode. A new player sees the first story cinematic, which leads into gameplay at the first
 * level.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10SplashManager : MonoBehaviour
    {
        #region Constants

        public const string FIRST_LEVEL_ID = "LVL_0001";
        public const string FIRST_STORY_ID = "UI_Cinematic_00";
        /// <summary>
        /// PlayerPrefs key; a stored 0, or no value at all, means the terms have not been accepted.
        /// </summary>
        public const string TOU_ACCEPTED = "TOU_ACCEPTED";

        #endregion

        #region Fields

		public float TimeToChangeScene = 5f;

		#endregion

		#region Init

		public virtual void Init()
        {
        }

        #endregion

        #region Unity Methods

        protected virtual void OnEnable()
        {
            BindEvents();
        }
		protected virtual void OnDisable()
		{
            UnBindEvents();
        }

		#endregion

		#region Custom Methods

		protected virtual void BindEvents()
		{
            GameMode.OnGameModeStarted += HandleOnSplashLoadingFinished;
        }
		protected virtual void UnBindEvents()
		{
            GameMode.OnGameModeStarted -= HandleOnSplashLoadingFinished;
        }

        private static void ContinueLoading()
        {
            if (Ben10GameManager.Instance.Ben10PlayerManager != null && Ben10GameManager.Instance.Ben10PlayerManager.GetLevelPlayerData(FIRST_LEVEL_ID) != null)
            {
                Ben10GameManager.Instance.LoadingManager.SwitchScene((int)SceneEnum.Gameplay, false, (int)Ben10GameModeType.Menu, (int)MenuSection.None, (int)Ben10PopUpType.None);
            }
            else
            {
                Ben10StoryGameMode.ShowStoryScene(FIRST_STORY_ID, Ben10GameModeType.Gameplay, Ben10SplashManager.FIRST_LEVEL_ID);
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Reacts only to the Splash game mode and ignores all other mode starts. When the terms
        /// are not accepted, it shows their pop-up and returns without loading further.
        /// </summary>
        protected void HandleOnSplashLoadingFinished(GameMode gameMode)
        {
            if (gameMode != null && gameMode.GameModeType == (int)Ben10GameModeType.Splash)
            {
                Ben10AnalyticsManager.Instance.TrackGameLaunch();
				Resources.UnloadUnusedAssets();

                if (PlayerPrefs.GetInt(TOU_ACCEPTED, 0) == 0)
				{
					Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.TermsOfUsePopUp, false);
                    return;
                }

                ContinueLoading();
            }
        }
        #endregion
    }
}

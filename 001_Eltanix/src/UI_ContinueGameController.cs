/*
 * Runs the continue pop-up: Init pauses the game after base initialization. ContinueLevel resumes
 * from the checkpoint, restores the camera, unpauses, raises the static OnContinueGame event and
 * closes the pop-up. Retry shows the in-game menu pop-up instead.
 */
using System;

namespace Eltanix
{
    public class UI_ContinueGameController : UIWindowController
    {
        /// <summary>
        /// Static, so subscribers hear it from any instance; it is raised only in ContinueLevel,
        /// after the game is unpaused.
        /// </summary>
        public static event Action OnContinueGame;

        public UILivesController LivesController;

        #region Initialization Methods
        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
            Ben10GameManager.Instance.PauseGame(true);
        }

        public override void InitControllers(bool forceLoad = false)
        {
            base.InitControllers(forceLoad);
            if (LivesController != null)
            {
                LivesController.Init(forceLoad);
            }
        }
        #endregion

        #region PopUp Actions

        public virtual void Retry()
        {
            // Shows the menu without closing this window or unpausing the game.
            Ben10GameManager.Instance.PopUpManager.Show((int)ElvaLia.PopUpManager.PopUps.IN_GAME_MENU, true);
        }

        public virtual void ContinueLevel()
        {
            // The checkpoint is restored before the camera, and the game is unpaused before
            // listeners are notified.
            Ben10GameManager.Instance.ContinueLevelFromCheckPoint();
            RestoreCameraPosition();
            Ben10GameManager.Instance.PauseGame(false);

            if (OnContinueGame != null)
            {
                OnContinueGame();
            }

            ClosePopUp(false);
        }
        #endregion

        #region protected methods

        public virtual void RestoreCameraPosition()
        {            
            // Uses the main camera; if it has no Ben10FollowTarget component, its position is left
            // as is.
            Ben10FollowTarget cameraLookHandler = UnityEngine.Camera.main.GetComponent<Ben10FollowTarget>();
            if (cameraLookHandler != null)
            {
                cameraLookHandler.RestorePosition();
            }
        }
        #endregion
    }
}

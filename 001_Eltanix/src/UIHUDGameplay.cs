using ElvaLia;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    /// <summary>
    /// UIHUD gameplay.
    /// </summary>
    public class UIHUDGameplay : UIWindowController
    {
        #region Variables

        /// <summary>
        /// The scoreboard controller.
        /// </summary>
        public UIHUDScoreboardController ScoreboardController;
        public UIHUDWinConditionsController WinConditionsController;
        public UIBoosterController BoostersController;
        public UIHUDOmnitrixController OmnitrixController;
        public UIHUDHitPointsController HitPointsController;
        public UIHUDCollectibleItemController CollectibleItemController;
        #endregion

        #region Init

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// Binds the events.
        /// </summary>
        public override void BindEvents()
        {
            base.BindEvents();

            // Continuing after a game over reopens the HUD.
            UI_ContinueGameController.OnContinueGame += HandleContinueGame;
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        public override void UnBindEvents()
        {
            base.UnBindEvents();

            UI_ContinueGameController.OnContinueGame -= HandleContinueGame;
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load the object.</param>
        public override void InitControllers(bool forceLoad = false)
        {
            if (ScoreboardController != null)
            {
                ScoreboardController.Init(forceLoad);
            }

            if (WinConditionsController != null)
            {
                WinConditionsController.Init(forceLoad);
            }

            if (BoostersController != null)
            {
                BoostersController.Init(forceLoad);
            }

            if (HitPointsController != null)
            {
                HitPointsController.Init(forceLoad);
            }

            if (OmnitrixController != null)
            {
                OmnitrixController.Init(forceLoad);
            }

            if (CollectibleItemController != null)
            {
                CollectibleItemController.Init(forceLoad);
            }
        }

        /// <summary>
        /// Handles the on pop up dismissed.
        /// </summary>
        /// <param name="uiManager">The UIManager.</param>
        public override void HandleOnPopUpDismissed(UIManager uiManager)
        {
            base.HandleOnPopUpDismissed(uiManager);

            // Every popup except the result screen hides the HUD while shown and reopens it on
            // dismissal; the result screen leaves it as it is.
            if (uiManager != null)
            {
                if (uiManager.PopUpType != (int)Ben10PopUpType.LevelCompleted)
                {
                    Open(false, null);
                }   
            }
        }

        /// <summary>
        /// Handles the on pop up showed.
        /// </summary>
        /// <param name="uiManager">The UIManager.</param>
        public override void HandleOnPopUpShowed(UIManager uiManager)
        {
            // Closing happens before base handling, so the HUD is hidden before the popup's own
            // handling runs.
            if (uiManager != null)
            {
                if (uiManager.PopUpType != (int)Ben10PopUpType.LevelCompleted)
                {
                    Close(false, null);
                }
            }

            base.HandleOnPopUpShowed(uiManager);
        }
        #endregion

        /// <summary>
        /// Handles the back button pressed.
        /// </summary>
        /// <param name="thereArePopUpsInQueue">If set to <c>true</c> there are pop ups in queue.</param>
        public override void BackButtonPressed(bool thereArePopUpsInQueue)
        {
            // The back button pauses only when no popups are queued and this window is marked as
            // affected.
            if (!thereArePopUpsInQueue && IsAffectedByBackButton)
            {
                Pause();
            }
        }

        /// <summary>
        /// Handles the continue game.
        /// </summary>
        public virtual void HandleContinueGame()
        {
            Open(false, null);
        }

        /// <summary>
        /// Handles the game pause.
        /// </summary>
        /// <param name="pause">If set to <c>true</c> pause.</param>
        public virtual void HandleGamePause(bool pause)
        {
            // hide/show the menu depending if is paused or not
            if (pause)
            {
                Close(false, null);
            }
        }

        /// <summary>
        /// Pause this instance.
        /// </summary>
        public void Pause()
        {
            // check if paused or not
            if (!Ben10GameManager.Instance.IsPaused)
            {
                // hide the menu
                Close(false, null);
                Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.Pause, false);
            }
        }

        /// <summary>
        /// Hides the omnitrix.
        /// </summary>
        /// <param name="hide">If set to <c>true</c> hide.</param>
        public void HideOmnitrix(bool hide) 
        {
            // Only the omnitrix object is toggled; its controller state is kept.
            this.OmnitrixController.gameObject.SetActive(!hide);
        }
    }
}

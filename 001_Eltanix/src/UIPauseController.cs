using UnityEngine;
using ElvaLia;

namespace Eltanix {
    /// <summary>
    /// UI PauseController.
    /// </summary>
    public class UIPauseController : UIWindowController
    {
        /// <summary>
        /// The Stars
        /// </summary>
        public UILevelStarsController StarsController;
        /// <summary>
        /// The win conditions
        /// </summary>
        public UIHUDWinConditionsController WinConditionsController;
        /// <summary>
        /// The coins
        /// </summary>
        public UICoinsController CoinsController;

        /// <summary>
        /// The close with animation
        /// </summary>
        public bool CloseWithAnimation = true;
        /// <summary>
        /// The exit with animation
        /// </summary>
        public bool ExitWithAnimation = true;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public override void Init (bool forceLoad = false)
        {
            // Base init runs first; the game is paused only once the window is set up.
            base.Init (forceLoad);

            Pause();
        }

        /// <summary>
        /// Initializes the components of this instance.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public override void InitControllers(bool forceLoad = false)
        {
            if (StarsController != null)
            {
                StarsController.Init (true);

            }

            if (WinConditionsController != null) 
            {
                // The level id is set before Init so the win conditions load for the level now
                // being played.
                WinConditionsController.LevelId = Ben10GameManager.Instance.CurrentGameplayGameMode.LevelIdToInit;
                WinConditionsController.Init (true);
            }
            if (CoinsController != null) 
            {
                CoinsController.Init (true);
            }
        }

        /// <summary>
        /// Closes the specified window.
        /// </summary>
        /// <param name="clearQueue">If we should clear the queue after closing this menu.</param>
        public override void ClosePopUp(bool clearQueue)
        {
            // Unpausing happens here rather than in Continue, so any path that closes this popup
            // resumes the game.
            Ben10GameManager.Instance.PauseGame (false);

            base.ClosePopUp (clearQueue);
        }

        /// <summary>
        /// Continues the game.
        /// </summary>
        public virtual void Continue()
        {
            // The flag is inverted because Close takes a skip-animation argument; the popup is
            // dismissed only after the close finishes.
            Close (!CloseWithAnimation, delegate(UIWindowController windowController) {
                ClosePopUp (true);
            });
        }

        /// <summary>
        /// Gos to map.
        /// </summary>
        public virtual void Exit()
        {
            Close (!ExitWithAnimation, delegate(UIWindowController windowController) {
                Ben10GameManager.Instance.QuitLevelAndGoToMap ();
            });
        }

        /// <summary>
        /// Gos to menu.
        /// </summary>
        public virtual void GoToMenu()
        {
            Close (!ExitWithAnimation, delegate(UIWindowController windowController) {
                Ben10GameManager.Instance.QuitLevel ();
            });
        }

        /// <summary>
        /// Opens the settings.
        /// </summary>
        public virtual void OpenSettings()
        {
            // Without a window manager the button does nothing and the pause menu stays open.
            if (WindowManager != null) 
            {
                Close(!ExitWithAnimation, delegate(UIWindowController windowController) {

                    // The pause window is hidden rather than dismissed, so the game stays paused
                    // while the options popup is shown.
                    gameObject.SetActive(false);
                    WindowManager.ShowPopUp((int)Ben10PopUpType.Settings, false);
                });
            }
        }

        /// <summary>
        /// Pause the game.
        /// </summary>
        protected virtual void Pause()
        {
            Ben10GameManager.Instance.PauseGame (true);
        }
    }
}

using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Sends the device back button (Escape) to the window on top: the shown pop-up when there is
    /// one, otherwise the HUD of the running game mode (menu HUD or gameplay HUD).
    /// </summary>
    public class UINavigationManager : Singleton<UINavigationManager>
    {
        public KeyCode BackKey = KeyCode.Escape;

        public bool IsInitialized { get; protected set; }

        /// <summary>
        /// Called by every game mode start; the back button is listened to from then on.
        /// </summary>
        public virtual void Init()
        {
            IsInitialized = true;
        }

        protected virtual void Update()
        {
            if (IsInitialized && Input.GetKeyDown(BackKey))
            {
                BackButtonPressed();
            }
        }

        public virtual void BackButtonPressed()
        {
            UIWindowController popUp = GetTopPopUpController();
            bool thereArePopUpsInQueue = popUp != null;

            UIWindowController target = thereArePopUpsInQueue ? popUp : GetActiveHUDController();

            if (target != null)
            {
                target.BackButtonPressed(thereArePopUpsInQueue);
            }
        }

        protected virtual UIWindowController GetTopPopUpController()
        {
            UIWindowController controller = null;
            Ben10PopUpManager popUpManager = Ben10GameManager.Instance.PopUpManager;

            if (popUpManager != null)
            {
                UIManager popUp = popUpManager.GetPreviousPopUp();
                if (popUp != null)
                {
                    controller = GameObjectUtils.GetComponentInHierarchy<UIWindowController>(popUp.gameObject, true, true);
                }
            }

            return controller;
        }

        protected virtual UIWindowController GetActiveHUDController()
        {
            GameMode gameMode = Ben10GameManager.Instance.CurrentGameMode;

            if (gameMode is Ben10GameplayGameMode)
            {
                return ((Ben10GameplayGameMode)gameMode).UIHUDGameplay;
            }
            if (gameMode is Ben10MenuGameMode)
            {
                return ((Ben10MenuGameMode)gameMode).UIHUDMainMenu;
            }

            return null;
        }
    }
}

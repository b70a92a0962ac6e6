using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Eltanix {
    /// <summary>
    /// Boosters controller.
    /// </summary>
    public class UIHUDBoostersController : UIWindowController
    {
        #region Variables
        /// <summary>
        /// The boosters.
        /// </summary>
        public List<UIHUDBoosterComponent> Boosters;
        /// <summary>
        /// The is active and no touch.
        /// </summary>
        protected bool IsActiveAndNoTouch;
        /// <summary>
        /// The open button.
        /// </summary>
        public GameObject OpenButton;
        /// <summary>
        /// The use button.
        /// </summary>
        public GameObject UseButton;
        /// <summary>
        /// If this is a popup.
        /// </summary>
        public bool IsPopUp;
        /// <summary>
        /// If tutorial is active.
        /// </summary>
        public bool IsTutorialActive;

        /// <summary>
        /// The auto close time.
        /// </summary>
        public float AutoCloseTime = 3f;
        /// <summary>
        /// The on booster use event to notify the HUD.
        /// </summary>
        public static event Action<string, bool> OnBoosterUse;
        /// <summary>
        /// The on booster pop up out.
        /// </summary>
        public static event Action OnBoosterPopUpOut;

        #endregion

        #region Init

        #region Updates
        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            // The countdown runs only while the panel is shown untouched and no tutorial is
            // running.
            if (!IsTutorialActive && IsActiveAndNoTouch) {
                this.AutoCloseTime -= Time.deltaTime;
                if (this.AutoCloseTime <= 0) 
                {
                    // The timer is reset to 3 for the next opening, ignoring any inspector value.
                    this.AutoCloseTime = 3;
                    // Clearing the flag first stops the close from repeating on the following
                    // frames.
                    this.IsActiveAndNoTouch = false;
                    if (OnBoosterPopUpOut != null) 
                    {
                        OnBoosterPopUpOut();
                    }
                    ClosePopUp(false);
                }
            }
        }
        #endregion

        /// <summary>
        /// Binds the events.
        /// </summary>
        public override void BindEvents()
        {
            // The pause subscription is bound for every instance; tutorial hooks only when this is
            // the popup.
            Ben10GameManager.OnGamePause += HideBoosterSelection;
            if (this.IsPopUp) 
            {
                UITutorialBooster.OnBoosterTutorialStart += HandleOnBoosterTutorialStart;
                UITutorialBooster.OnOpenBoosterTutorial += HandleOnOpenBoosterTutorial;
                UITutorialBooster.OnSelectRunTutorial += HandleOnSelectRunTutorial;
            }
            base.BindEvents();
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        public override void UnBindEvents()
        {
            Ben10GameManager.OnGamePause -= HideBoosterSelection;
            if (this.IsPopUp) {
                UITutorialBooster.OnBoosterTutorialStart -= HandleOnBoosterTutorialStart;
                UITutorialBooster.OnOpenBoosterTutorial -= HandleOnOpenBoosterTutorial;
                UITutorialBooster.OnSelectRunTutorial -= HandleOnSelectRunTutorial;
            }
            base.UnBindEvents();
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public override void InitControllers(bool forceLoad = false)
        {
            // init each booster
            if (this.Boosters != null && this.Boosters.Count > 0) 
            {
                foreach (var booster in this.Boosters) 
                {
                    if (booster != null) 
                    {
                        booster.Init(false);
                    }
                }

                // The auto-close countdown starts only when at least one booster slot exists.
                this.IsActiveAndNoTouch = true;
            }
        }

        /// <summary>
        /// Checks if the screen should execute a tutorial.
        /// </summary>
        public override bool CheckForTutorials()
        {
            return base.CheckForTutorials();
        }
        #endregion

        /// <summary>
        /// Opens the booster selection.
        /// </summary>
        public virtual void OpenBoosterSelection()
        {
            // Opening requires all three references; otherwise the panel keeps counting toward
            // auto-close.
            if (OpenButton != null && UseButton != null && Animator != null)
            {
                // Clearing the flag stops auto-close while the player chooses, and the game stays
                // paused until UseBoosters.
                this.IsActiveAndNoTouch = false;
                this.OpenButton.SetActive(false);
                this.UseButton.SetActive(true);
                Ben10GameManager.Instance.PauseGame(true);
                Animator.SetTrigger("Display");
            }
        }

        /// <summary>
        /// Uses the boosters.
        /// </summary>
        public virtual void UseBoosters()
        {
            // The game resumes before boosters are applied.
            Ben10GameManager.Instance.PauseGame (false);
            Animator.SetTrigger ("Display_out");

            // init the boosters
            BoosterManager.Instance.Init(false);

            if (this.Boosters != null && this.Boosters.Count > 0) 
            {
                foreach (var booster in this.Boosters) 
                {
                    if (booster != null && booster.IsSelected) 
                    {
                        // Listeners are notified before the booster is consumed and removed from
                        // the player's stock.
                        if (OnBoosterUse != null)
                        {
                            OnBoosterUse(booster.BoosterId, true);
                        }

                        Ben10GameManager.Instance.BoosterManager.UseBooster(booster.BoosterId);

                        // remove the playerbooster
                        ((Ben10PlayerManager)Ben10GameManager.Instance.PlayerManager).RemovePlayerBooster(booster.BoosterId);

                        // add in the actual PlayingController
                        Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.AddActiveBooster(booster.BoosterId);
                    }
                }
            }
            // The out event fires even when nothing was selected, so listeners always learn the
            // panel has left.
            if (OnBoosterPopUpOut != null) 
            {
                OnBoosterPopUpOut();
            }
            ClosePopUp(false);
        }

        /// <summary>
        /// Hides the booster selection.
        /// </summary>
        /// <param name="pause">If set to <c>true</c> pause.</param>
        public virtual void HideBoosterSelection(bool pause)
        {
            // The panel closes on pause only while the open button still shows, that is before
            // selection was opened, and never during the tutorial.
            if (!IsTutorialActive && pause && OpenButton != null && OpenButton.activeSelf) 
            {
                if (OnBoosterPopUpOut != null) 
                {
                    OnBoosterPopUpOut();
                }
                ClosePopUp(false);
            }
        }

        #region Tutorial
        /// <summary>
        /// Handles the on booster tutorial start.
        /// </summary>
        protected virtual void HandleOnBoosterTutorialStart()
        {
            // Setting the flag stops both auto-close and pause-triggered closing for the rest of
            // this panel's life.
            this.IsTutorialActive = true;
        }
        /// <summary>
        /// Handles the on open booster tutorial.
        /// </summary>
        protected virtual void HandleOnOpenBoosterTutorial()
        {
            OpenBoosterSelection();
        }
        /// <summary>
        /// Handles the on select run tutorial.
        /// </summary>
        protected virtual void HandleOnSelectRunTutorial()
        {
            UseBoosters();
        }
        #endregion
    }
}

using System;
using UnityEngine;
using ElvaLia;
using UnityEngine.UI;

namespace Eltanix {
    /// <summary>
    /// UIHUD booster controller.
    /// </summary>
    public class UIHUDBoosterComponent : UIBaseController
    {
        #region Variables
        /// <summary>
        /// The booster identifier
        /// </summary>
        public string BoosterId;

        /// <summary>
        /// The selection effect
        /// </summary>
        public GameObject SelectedEffect;
        /// <summary>
        /// The prize button
        /// </summary>
        public GameObject PrizeContainer;
        /// <summary>
        /// The amount container
        /// </summary>
        public GameObject AmountContent;

        /// <summary>
        /// The amount container
        /// </summary>
        public Text Amount;
        /// <summary>
        /// The prize container
        /// </summary>
        public Text Prize;

        /// <summary>
        /// The is available
        /// </summary>
        public bool IsAvailable;
        /// <summary>
        /// The is selected
        /// </summary>
        public bool IsSelected;
        #endregion

        #region Init
        /// <summary>
        /// Init
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load the object.</param>
        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
            // Configuration runs after base init, so the booster state is read fresh on every
            // Init.
            ConfigBooster();
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load the object.</param>
        public override void InitControllers(bool forceLoad = false)
        {
        }
        #endregion

        #region Events
        /// <summary>
        /// Binds the events.
        /// </summary>
        public override void BindEvents()
        {
            base.BindEvents();
            UITutorialBooster.OnSelectBoosterTutorial += HandleOnSelectBoosterTutorial;
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        public override void UnBindEvents()
        {
            base.UnBindEvents();

            UITutorialBooster.OnSelectBoosterTutorial -= HandleOnSelectBoosterTutorial;
        }
        #endregion
        /// <summary>
        /// Configs the booster.
        /// </summary>
        public virtual void ConfigBooster()
        {
            var playerBooster = Ben10GameManager.Instance.PlayerManager.GetPlayerBooster(this.BoosterId);

            // Owning at least one booster shows the count; owning none shows the purchase price
            // instead.
            if (playerBooster != null && playerBooster.Amount > 0)
            {
                AmountContent.SetActive(true);
                this.PrizeContainer.SetActive(false);
                // The count is shown with an x prefix, e.g. 2 boosters read "x2".
                this.Amount.text = "x" + playerBooster.Amount;
                this.IsAvailable = true;
            }
            else
            {
                AmountContent.SetActive(false);
                this.PrizeContainer.SetActive(true);

                this.Prize.text = "300";
                this.IsAvailable = false;
            }
        }

        /// <summary>
        /// Activates the booster.
        /// </summary>
        public virtual void SetActive()
        {
            // Available boosters toggle their selection; unavailable ones start a purchase and
            // then reconfigure so a completed buy shows the new count.
            if (IsAvailable)
            {
                // select or deselect the booster
                if (IsSelected)
                {
                    this.IsSelected = false;
                }
                else
                {
                    this.IsSelected = true;
                }

                // activate/deactivate the effect
                this.SelectedEffect.SetActive(IsSelected);
            } 
            else 
            {
                Ben10StoreManager.Instance.StartBuyProcess(this.BoosterId);
                Init(true);
            }
        }

        /// <summary>
        /// Handles the on select booster tutorial.
        /// </summary>
        /// <param name="boosterId">Booster identifier.</param>
        protected virtual void HandleOnSelectBoosterTutorial(string boosterId)
        {
            // Only the component whose id matches reacts, and empty ids never match.
            if (!String.IsNullOrEmpty (boosterId) && !String.IsNullOrEmpty (this.BoosterId) && this.BoosterId.Equals (boosterId)) {
                // The tutorial marks the booster available even if none is owned, so it can be
                // selected for free.
                this.IsAvailable = true;
                // The booster is selected only when not already selected, because SetActive
                // toggles and would otherwise deselect it.
                if (!IsSelected) {
                    SetActive ();
                }
            }
        }
    }
}

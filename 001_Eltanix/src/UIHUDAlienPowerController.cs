using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// UIHUD alien power controller.
    /// </summary>
    public class UIHUDAlienPowerController : UIBaseController, IUILiveController
    {
        #region Variables
        /// <summary>
        /// The animation trigger in
        /// </summary>
        protected const string ANIM_TRIGGER_IN = "in";
        /// <summary>
        /// The animation trigger out
        /// </summary>
        protected const string ANIM_TRIGGER_OUT = "out";

        /// <summary>
        /// The fill image.
        /// </summary>
        public Image FillImage;

        /// <summary>
        /// Time to recharge each power.
        /// </summary>
        public float RechargeTime = 3f;
        /// <summary>
        /// The animator.
        /// </summary>
        protected Animator Animator;
        /// <summary>
        /// The current recharge time.
        /// </summary>
        protected float CurrentRechargeTime;

        /// <summary>
        /// The is active.
        /// </summary>
        protected bool IsActive;
        #endregion

        #region Init

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public override void Init(bool forceLoad = false)
        {
            Animator = gameObject.GetComponentInHierarchy<Animator>(true, true);
            // The container is hidden first, so Show always begins from an inactive animator
            // object.
            DisableContainer();
            UpdateFillImage();
            // Resetting the time to zero means each Show refills the bar from empty.
            this.CurrentRechargeTime = 0f;
            base.Init(forceLoad);
            // IsActive is cleared after base init; Show sets it back to true once the container is
            // shown.
            IsActive = false;
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public override void InitControllers(bool forceLoad = false)
        { 
        }
        #endregion

        #region Update

        /// <summary>
        /// Updates the action every frame.
        /// </summary>
        public virtual void LateUpdate()
        {
            UpdateAction (Time.deltaTime);
        }

        /// <summary>
        /// Updates the action.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public void UpdateAction(float deltaTime)
        {
            // The timer only advances while shown; Hide resets it to zero.
            if (this.IsActive) 
            {
                this.CurrentRechargeTime += deltaTime;

                    // Clamped to RechargeTime, so the fill stops at 1; e.g. 3.2s elapsed with
                    // RechargeTime 3 gives a fill of 1.
                    if (this.CurrentRechargeTime >= this.RechargeTime)
                    {
                        this.CurrentRechargeTime = this.RechargeTime;
                    }

                UpdateFillImage();
            }
        }

        #endregion

        /// <summary>
        /// Show this instance.
        /// </summary>
        public void Show()
        {
            Init(false);
            ShowContainer(true);
            IsActive = true;
        }

        /// <summary>
        /// Hide this instance.
        /// </summary>
        public void Hide()
        {
           IsActive = false;
            this.CurrentRechargeTime = 0f;
            ShowContainer(false);
        }

        /// <summary>
        /// Updates the fill image.
        /// </summary>
        protected void UpdateFillImage() 
        {
            if (FillImage != null)
            {
                // Fill is the elapsed share of RechargeTime, e.g. 1.5s of 3s gives 0.5.
                FillImage.fillAmount = this.CurrentRechargeTime / this.RechargeTime;
            }
        }

        #region Container Control
        /// <summary>
        /// Shows the container.
        /// </summary>
        /// <param name="show">If set to <c>true</c> show.</param>
        protected void ShowContainer(bool show) 
        {
            if (!show)
            {
                // The out trigger is only set while the object is active, so an already hidden
                // container is not animated.
                if (Animator.gameObject.activeInHierarchy)
                {
                    Animator.SetTrigger(ANIM_TRIGGER_OUT);
                }

                // The one-second delay leaves time for the out animation to play before the
                // containers are disabled.
                this.Invoke("DisableAllContainers", 1f);
            }
            else
            {
                // The object is activated before the trigger so the in animation can play.
                Animator.gameObject.SetActive(true);
                Animator.SetTrigger(ANIM_TRIGGER_IN);
            }
        }

        /// <summary>
        /// Disables the container.
        /// </summary>
        protected void DisableContainer() 
        {
            Animator.gameObject.SetActive(false);
        }
        #endregion
    }
}

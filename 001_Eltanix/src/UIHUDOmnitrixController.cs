using ElvaLia;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix {
    /// <summary>
    /// UIHUD omnitrix controller.
    /// </summary>
    public class UIHUDOmnitrixController : UIBaseController, IUILiveController
    {
        /// <summary>
        /// The animation trigger in
        /// </summary>
        protected const string ANIM_TRIGGER_IN = "in";
        /// <summary>
        /// The animation trigger out
        /// </summary>
        protected const string ANIM_TRIGGER_OUT = "out";
        /// <summary>
        /// The animation trigger mid charged
        /// </summary>
        protected const string ANIM_TRIGGER_MID_CHARGED = "mid_charged";

        /// <summary>
        /// The animator
        /// </summary>
        public Animator ThisAnimator;

        /// <summary>
        /// The fill image
        /// </summary>
        public Image FillImage;

        /// <summary>
        /// The low sprite
        /// </summary>
        public Sprite LowChargeSprite;
        /// <summary>
        /// The medium sprite
        /// </summary>
        public Sprite MidChargeSprite;
        /// <summary>
        /// The high charge sprite
        /// </summary>
        public Sprite HighChargeSprite;
        /// <summary>
        /// The discharge sprite
        /// </summary>
        public Sprite DischargeSprite;

        /// <summary>
        /// The transform options controller
        /// </summary>
        public UIHUDTransformContainerController TransformOptionsController;
        /// <summary>
        /// The charged effect controller
        /// </summary>
        public UIHUDOmnitrixChargeEffectController ChargedEffectController;
        /// <summary>
        /// The crystals controller
        /// </summary>
        public UIHUDOmnitrixCrystalsController CrystalsController;

        /// <summary>
        /// The alien silhouette
        /// </summary>
        public Image AlienSilhouette01;
        /// <summary>
        /// The alien silhouette
        /// </summary>
        public Image AlienSilhouette02;
        /// <summary>
        /// The alien silhouette
        /// </summary>
        public Image AlienSilhouette03;

        /// <summary>
        /// The transformation manager
        /// </summary>
        protected TransformationManager TransformationManager;
        /// <summary>
        /// The is charged
        /// </summary>
        protected bool IsCharged;

        #region Init

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="forceLoad">if set to <c>true</c> [force load].</param>
        public override void Init(bool forceLoad = false)
        {
            // The manager is fetched here, before base.Init, because BindEvents subscribes on this
            // reference and InitControllers hands it to the transform options.
            this.TransformationManager = GameManager.Instance.PlayerManager.PlayerController.GetComponent<TransformationManager>();

            // An animator assigned in the inspector takes precedence; the component on this object
            // is only a fallback.
            if (this.ThisAnimator == null)
            {
                this.ThisAnimator = GetComponent<Animator>();
            }

            // Every init starts uncharged, so the fill follows the recharge percentage until the
            // charged event arrives.
            SetCharged(false);

            // Base init runs last so that child controllers and event binding see the manager and
            // animator already set.
            base.Init(forceLoad);
        }

        /// <summary>
        /// Initializes the components of this instance.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public override void InitControllers(bool forceLoad = false)
        {
            // Each child controller is optional; a missing reference is skipped rather than
            // failing the whole HUD init.
            if (this.TransformOptionsController != null)
            {
                this.TransformOptionsController.Init(this.TransformationManager, forceLoad);
            }

            if (this.ChargedEffectController != null)
            {
                this.ChargedEffectController.Init(forceLoad);
            }

            if (this.CrystalsController != null)
            {
                this.CrystalsController.Init(forceLoad);
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates the action.
        /// </summary>
        protected virtual void LateUpdate()
        {
            // LateUpdate reads the manager after gameplay scripts have updated it this frame, so
            // the bar shows the current value.
            UpdateAction(Time.deltaTime);
        }

        /// <summary>
        /// Updates the action.
        /// </summary>
        /// <param name="deltaTime">The delta time.</param>
        public void UpdateAction(float deltaTime)
        {
            // Without a manager nothing is drawn, and the fill keeps its last amount.
            if (this.TransformationManager != null)
            {
                // Three states: recharging shows the recharge share, transformed shows the
                // remaining transformation time, and charged but idle stays full.
                if (!IsCharged)
                {
                    // If not charged the omnitrix is recharging
                    var rechargePercentage = this.TransformationManager.GetRechargePercentage();
                    UpdateFillImage(rechargePercentage, false);
                }
                else
                {
                    if (this.TransformationManager.IsTransfromed)
                    {
                        // When transformed, the bar goes down as it transforms time goes down
                        var transformationTimePerc = this.TransformationManager.GetTransformationTimePercentage();
                        UpdateFillImage(transformationTimePerc, true);
                    } 
                    else
                    {
                        // When charged and didn't selected any character, keep bar full
                        UpdateFillImage(1f, false);
                    }
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Binds the events.
        /// </summary>
        public override void BindEvents()
        {
            base.BindEvents();

            // These subscriptions rely on Init having set the manager first; binding before that
            // would dereference null.
            TransformationManager.OnOmnitrixCharged += HandleOnOmnitrixCharged;
            TransformationManager.OnOmnitrixMidCharged += HandleOnOmnitrixMidCharged;
            TransformationManager.OnOmnitrixHighCharged += HandleOnOmnitrixHighCharged;

            TransformationManager.OnTransformed += HandleOnTransformed;
            TransformationManager.OnTransformationEnds += HandleOnTransformationEnds;
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        public override void UnBindEvents()
        {
            base.UnBindEvents();

            // Every handler bound above is removed here, so a destroyed or reinitialised HUD is
            // not called back.
            TransformationManager.OnOmnitrixCharged -= HandleOnOmnitrixCharged;
            TransformationManager.OnOmnitrixMidCharged -= HandleOnOmnitrixMidCharged;
            TransformationManager.OnOmnitrixHighCharged -= HandleOnOmnitrixHighCharged;

            TransformationManager.OnTransformed -= HandleOnTransformed;
            TransformationManager.OnTransformationEnds -= HandleOnTransformationEnds;
        }

        /// <summary>
        /// Handles the on omnitrix charged.
        /// </summary>
        protected virtual void HandleOnOmnitrixCharged()
        {
            // The guard makes a repeated charged event a no-op, so the out trigger and full-charge
            // options fire once per charge.
            if (!IsCharged) 
            {
                SetCharged(true);

                if (this.FillImage != null && this.HighChargeSprite != null) 
                {
                    this.FillImage.overrideSprite = this.HighChargeSprite;
                }

                if (this.TransformOptionsController != null)
                {
                    this.TransformOptionsController.ShowFullChargedOptions(false);
                }

                // The animator is enabled before the trigger so the trigger is not set on a
                // disabled animator.
                if (this.ThisAnimator != null) {
                    this.ThisAnimator.enabled = true;
                    this.ThisAnimator.SetTrigger(ANIM_TRIGGER_OUT);
                }
            }
        }

        /// <summary>
        /// Handles the on omnitrix mid charged.
        /// </summary>
        protected virtual void HandleOnOmnitrixMidCharged()
        {
            if (this.ThisAnimator != null) {
                this.ThisAnimator.enabled = true;
                this.ThisAnimator.SetTrigger(ANIM_TRIGGER_MID_CHARGED);
            }

            if (this.FillImage != null && this.MidChargeSprite != null) 
            {
                this.FillImage.overrideSprite = this.MidChargeSprite;
            }

            if (this.TransformOptionsController != null)
            {
                this.TransformOptionsController.ShowMidChargedOptions();
            }
        }

        /// <summary>
        /// Handles the on omnitrix high charged.
        /// </summary>
        protected virtual void HandleOnOmnitrixHighCharged()
        {
            if (this.FillImage != null && this.HighChargeSprite != null) 
            {
                this.FillImage.overrideSprite = this.HighChargeSprite;
            }

            if (this.TransformOptionsController != null)
            {
                this.TransformOptionsController.ShowFullChargedOptions(true);
            }
        }

        /// <summary>
        /// Handles the transformed.
        /// </summary>
        /// <param name="character">The character.</param>
        protected virtual void HandleOnTransformed(GameCharacter character)
        {
            // A transformation counts as charged, so UpdateAction switches to the draining
            // transformation-time bar.
            SetCharged(true);
            if (this.ThisAnimator != null) {
                this.ThisAnimator.enabled = true;
                this.ThisAnimator.SetTrigger(ANIM_TRIGGER_IN);
            }

            if (this.FillImage != null && this.DischargeSprite != null) 
            {
                this.FillImage.overrideSprite = this.DischargeSprite;
            }

            if (this.TransformOptionsController != null)
            {
                this.TransformOptionsController.ShowTransformedOptions();
            }
        }

        /// <summary>
        /// Handles the transformation ends.
        /// </summary>
        /// <param name="character">The character.</param>
        protected virtual void HandleOnTransformationEnds(GameCharacter character)
        {
            // Clearing the flag returns the bar to recharge mode; the next charged event can fire
            // its handler again.
            SetCharged(false);

            if (this.FillImage != null && this.LowChargeSprite != null) 
            {
                this.FillImage.overrideSprite = this.LowChargeSprite;
            }

            if (this.TransformOptionsController != null)
            {
                this.TransformOptionsController.ShowDischargedOptions();
            }
        }

        /// <summary>
        /// Updates the fill image.
        /// </summary>
        /// <param name="amount">The amount.</param>
        /// <param name="isTransformed">If set to <c>true</c> is transformed.</param>
        protected virtual void UpdateFillImage(float amount, bool isTransformed)
        {
            // The amount is written unclamped; callers pass values such as 1f for a full bar.
            if (this.FillImage != null) 
            {
                this.FillImage.fillAmount = amount;
            }
        }

        /// <summary>
        /// Sets the charged.
        /// </summary>
        /// <param name="charged">If set to <c>true</c> charged.</param>
        public void SetCharged(bool charged) 
        {
            this.IsCharged = charged;
        }

        #endregion
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// HUD hit points controller.
    /// </summary>
    public class UIHUDHitPointsController : UIBaseController, IUILiveController
    {
        #region Variables

        /// <summary>
        /// The fill image
        /// </summary>
        public Image FillImage;

        /// <summary>
        /// The values of each HP spot
        /// </summary>
        public List<float> HitPointsPerc;
        /// <summary>
        /// The current hit points.
        /// </summary>
        protected float CurrentHitPoints;
        /// <summary>
        /// The max hit points.
        /// </summary>
        protected float MaxHitPoints;
        #endregion

        #region Init

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load the object.</param>
        public override void Init(bool forceLoad = false)
        {
            // Lives are read before base init so the first counter update shows the real value.
            CurrentHitPoints = PlayerManager.Instance.GetPlayerLives ();

            // The maximum equals the number of configured fill steps, one entry per hit point.
            MaxHitPoints = this.HitPointsPerc.Count;

            base.Init(forceLoad);

            UpdateHitPointsCounter();
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load the object.</param>
        public override void InitControllers(bool forceLoad = false)
        {
        }
        #endregion

        #region Update

        /// <summary>
        /// Updates the action every frame.
        /// </summary>
        protected virtual void LateUpdate()
        {
            UpdateAction(Time.deltaTime);
        }

        /// <summary>
        /// Updates the action.
        /// </summary>
        /// <param name="deltaTime">The delta time.</param>
        public void UpdateAction(float deltaTime)
        {
            // Lives are re-read every frame, so the bar follows the player even without a hit
            // event.
            CurrentHitPoints = PlayerManager.Instance.GetPlayerLives ();

            UpdateHitPointsCounter();
        }
        #endregion

        #region Events

        /// <summary>
        /// Binds the events.
        /// </summary>
        public override void BindEvents()
        {
            base.BindEvents();
            PlayerController.OnHitPointLost += HandleOnHitPointLost;
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        public override void UnBindEvents()
        {
            PlayerController.OnHitPointLost -= HandleOnHitPointLost;
            base.UnBindEvents();
        }
        #endregion

        /// <summary>
        /// Updates the hitpoints counter.
        /// </summary>
        public virtual void UpdateHitPointsCounter()
        {
            if (FillImage != null) 
            {
                // The value is clamped to 1..Max before indexing; e.g. 0 lives shows the first
                // step, and 5 lives with 3 steps shows the third.
                if (this.CurrentHitPoints > this.MaxHitPoints)
                {
                    this.CurrentHitPoints = this.MaxHitPoints;
                }

                if (this.CurrentHitPoints <= 0)
                {
                    this.CurrentHitPoints = 1;
                }

                // A hit point count n uses entry n-1, so the list must hold one fill value per hit
                // point.
                var perc = this.HitPointsPerc [(int)this.CurrentHitPoints - 1];

                this.FillImage.fillAmount = perc;
            }
        }

        /// <summary>
        /// Handles the on hit point lost.
        /// </summary>
        /// <param name="hitPointsLeft">Hit points left.</param>
        protected virtual void HandleOnHitPointLost(int hitPointsLeft)
        {
            // The event value is clamped the same way as the polled one.
            CurrentHitPoints = hitPointsLeft;
            UpdateHitPointsCounter();
        }
    }
}

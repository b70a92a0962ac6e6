using System.Collections.Generic;
using ElvaLia;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix {
    /// <summary>
    /// UIHUD omnitrix crystals controller.
    /// </summary>
    public class UIHUDOmnitrixCrystalsController : UIBaseController, IUILiveController
    {
        #region Variables

        /// <summary>
        /// The crystals.
        /// </summary>
        public List<Image> Crystals;
        /// <summary>
        /// The high charged sprite
        /// </summary>
        public Sprite HighChargedSprite;
        /// <summary>
        /// The medium charged sprite
        /// </summary>
        public Sprite MidChargedSprite;
        /// <summary>
        /// The low charged sprite
        /// </summary>
        public Sprite LowChargedSprite;

        /// <summary>
        /// The transformation manager
        /// </summary>
        protected TransformationManager TransformationManager;

        #endregion

        #region Init

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public override void Init(bool forceLoad = false)
        {
            // The manager is fetched before base.Init so that BindEvents can subscribe to it.
            this.TransformationManager = GameManager.Instance.PlayerManager.PlayerController.GetComponent<TransformationManager>();

            base.Init(forceLoad);
        }

        /// <summary>
        /// Initializes the components of this instance.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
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

            // The sprite sequence follows the transformation: high on start, mid at mid time, low
            // when ending, hidden at the end.
            TransformationManager.OnTransformationMidTime += HandleOnTransformationMidTime;
            TransformationManager.OnTransformed += HandleOnTransformed;
            TransformationManager.OnTransformationEnding += HandleOnTransformationEnding;
            TransformationManager.OnTransformationEnds += HandleOnTransformationEnds;
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        public override void UnBindEvents()
        {
            base.UnBindEvents();

            TransformationManager.OnTransformationMidTime -= HandleOnTransformationMidTime;
            TransformationManager.OnTransformed -= HandleOnTransformed;
            TransformationManager.OnTransformationEnding -= HandleOnTransformationEnding;
            TransformationManager.OnTransformationEnds -= HandleOnTransformationEnds;
        }

        /// <summary>
        /// Updates the action.
        /// </summary>
        public void UpdateAction(float deltaTime)
        {
        }

        /// <summary>
        /// Handles the on transformation mid time.
        /// </summary>
        protected virtual void HandleOnTransformationMidTime()
        {
            SetCrystalsSprite(this.MidChargedSprite);
        }

        /// <summary>
        /// Handles the on transformed.
        /// </summary>
        /// <param name="character">The character.</param>
        protected virtual void HandleOnTransformed(GameCharacter character)
        {
            SetCrystalsSprite(this.HighChargedSprite);
        }

        /// <summary>
        /// Handles the on transformation ends.
        /// </summary>
        /// <param name="character">The character.</param>
        protected virtual void HandleOnTransformationEnds(GameCharacter character)
        {
            SetCrystalsSprite(null);
        }

        /// <summary>
        /// Handles the on transformation ending.
        /// </summary>
        protected virtual void HandleOnTransformationEnding()
        {
            SetCrystalsSprite(this.LowChargedSprite);
        }

        /// <summary>
        /// Sets the crystals sprite.
        /// </summary>
        /// <param name="sprite">The sprite.</param>
        protected void SetCrystalsSprite(Sprite sprite) 
        {
            // A null or empty list makes every sprite change a no-op.
            if (this.Crystals != null && this.Crystals.Count > 0) 
            {
                // A null sprite hides the crystals, and any sprite shows them, so visibility and
                // sprite always change together.
                var isActive = sprite != null;

                foreach (var item in this.Crystals) 
                {
                    item.gameObject.SetActive(isActive);
                    item.overrideSprite = sprite;
                }
            }
        }

        #endregion
    }
}

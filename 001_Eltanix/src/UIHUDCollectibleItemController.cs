using ElvaLia;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    /// <summary>
    /// Ui HUDC ollectible item controller.
    /// </summary>
    public class UIHUDCollectibleItemController : UIWindowController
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
        /// The image of the item
        /// </summary>
        public Image ItemImage;
        #endregion

        #region Init
        /// <summary>
        /// Init
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load the object.</param>
        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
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
            TransformationManager.OnTransformationStart += HandleOnTransformationStart;
            TransformationManager.OnTransformationEnds += HandleOnTransformationEnds;
        }

        /// <summary>
        /// Unbinds the events.
        /// </summary>
        public override void UnBindEvents()
        {
            base.UnBindEvents();

            TransformationManager.OnTransformationStart -= HandleOnTransformationStart;
            TransformationManager.OnTransformationEnds -= HandleOnTransformationEnds;
        }

        /// <summary>
        /// Handles the on transformation start.
        /// </summary>
        /// <param name="character">Character.</param>
        protected virtual void HandleOnTransformationStart(GameCharacter character)
        {
            // A null character skips the item display entirely.
            if (character != null)
            {
                var pChar = Ben10GameManager.Instance.Ben10PlayerManager.GetPlayerCharacter(character.Id);

                // Only the first inventory entry is shown; an empty inventory leaves the container
                // hidden.
                if (pChar.Inventory != null && pChar.Inventory.Count > 0)
                {
                    ShowContainer(true);

                    var item = ItemsManager.Instance.GetItem(pChar.Inventory[0]);

                    SetItemEquipableImage(item);
                }
            }
        }

        /// <summary>
        /// Handles the on transformation ends.
        /// </summary>
        /// <param name="character">Character.</param>
        protected virtual void HandleOnTransformationEnds(GameCharacter character)
        {
            // Ending a transformation hides the item even if none was shown.
            if (character != null)
            {
                ShowContainer(false);
            }
        }
        #endregion

        /// <summary>
        /// Shows the container.
        /// </summary>
        /// <param name="show">If set to <c>true</c> show.</param>
        protected void ShowContainer(bool show) 
        {
            if (!show)
            {

                if (Animator != null)
                {
                    // The animator is enabled before each trigger so the trigger can take effect.
                    Animator.enabled = true;
                    Animator.SetTrigger(ANIM_TRIGGER_OUT);
                }

                this.ItemImage.gameObject.SetActive (false);
            }
            else
            {
                if (Animator != null)
                {
                    Animator.enabled = true;
                    Animator.SetTrigger(ANIM_TRIGGER_IN);
                }

                this.ItemImage.gameObject.SetActive (true);
            }
        }

        /// <summary>
        /// Sets the item equipable image.
        /// </summary>
        /// <param name="item">Item.</param>
        public virtual void SetItemEquipableImage(ItemData item)
        {
            // The sprite comes from the generic atlas by the item's image path.
            ItemImage.overrideSprite = SpriteProvider.Instance.GetAtlasSprite (SpriteAtlas.Generic, item.ImagePath);
        }
    }
}

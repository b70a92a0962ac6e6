/*
 * One transform-option button on the HUD, tied to a position in the transformation manager's alien
 * selection. Init stores the manager and points the avatar at the character in that position
 * before the base init runs. InitControllers inits the avatar and hides the tutorial arrow.
 * TransformIntoAlien picks the position, or a random one when RandomTransform is set. It shows
 * that character's portrait and then asks the manager to transform.
 */
using System;
using ElvaLia;
using UnityEngine;


namespace Eltanix
{
    public class UIHUDTransformController : UIBaseController {
        
        public AlienSelectionPosition AlienPosition;
        public UIHUDCharacterPortraitController PortraitController;
        public bool RandomTransform;
        public UIHUDAlien Avatar;
        public GameObject Arrow;

        [HideInInspector]
        protected TransformationManager TransformationManager;

        public override void BindEvents()
        {
            base.BindEvents();
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();
        }

        /// <summary>
        /// LoadAvatarSprite reads the manager straight away, so a non-null manager must be passed
        /// here.
        /// </summary>
        public virtual void Init(TransformationManager transformationManager, bool forceLoad = false)
        {
            TransformationManager = transformationManager;
            
            LoadAvatarSprite();

            base.Init(forceLoad);
        }
        
        public override void InitControllers(bool forceLoad = false)
        {
            if (Avatar != null)
            {
                Avatar.Init(forceLoad);
            }

            SetArrow(false);
        }

        public virtual void SetShowed(bool showed)
        {
            gameObject.SetActive(showed);
        }

        public virtual void SetArrow(bool showed)
        {
            if (Arrow != null)
            {
                Arrow.SetActive(showed);
            }
        }

        
        public virtual void TransformIntoAlien()
        {
            if (TransformationManager != null)
            {
                AlienSelectionPosition position = AlienPosition;
                
                // Range with int arguments excludes the upper bound, so the pick is 0, 1 or 2,
                // cast to AlienSelectionPosition. The configured AlienPosition is then ignored,
                // and RandomTransform is passed on to the manager.
                if (RandomTransform)
                {
                    int randomInt = UnityEngine.Random.Range(0, 3);
                    position = (AlienSelectionPosition) randomInt;
                }
                
                string characterId = TransformationManager.GetCharacterAtPosition(position);

                if (PortraitController != null)
                {
                    PortraitController.ShowPortrait(characterId);
                }
                
                TransformationManager.TransformIntoAlien(position, RandomTransform);
            }
        }

        protected void LoadAvatarSprite()
        {
            string characterId = TransformationManager.GetCharacterAtPosition(AlienPosition);

            if (Avatar != null)
            {
                Avatar.CharacterDataId = characterId;
            }
        }
    }
}

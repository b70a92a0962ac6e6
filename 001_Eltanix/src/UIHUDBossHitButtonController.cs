/*
 * Shows one boss-hit marker on the HUD as an Image whose sprite follows a two-valued state. On
 * shows the on sprite with the Checker hidden, and Off shows the off sprite with the Checker
 * shown. InitControllers draws whatever State already holds. SetState stores a new state and
 * redraws, so State and the image stay in step as long as callers go through SetState.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIHUDBossHitButtonController : UIBaseController
    {   
        public int Index;
        
        public BossHitButtonState State;
        
        public Image HitButtonImage;

        public RectTransform Checker;

        public Sprite HitButtonOn;
        public Sprite HitButtonOff;
       
        /// <summary>
        /// Missing references are only logged, not treated as errors; UpdateSprite copes with a
        /// null image or sprite.
        /// </summary>
        public override void InitControllers(bool forceLoad = false)
        {
            if (HitButtonImage == null)
            {
                Debug.LogWarning("[UIHUDBossButtonController] HitButtonImage is null");   
            }
            if (HitButtonOn == null)
            {
                Debug.LogWarning("[UIHUDBossButtonController] HitButtonOn is null");
            }
            
            if (HitButtonOff == null)
            {
                Debug.LogWarning("[UIHUDBossButtonController] HitButtonOff is null");
            }
            
            UpdateSprite(State);
        }

        public void SetState(BossHitButtonState newState)
        {
            State = newState;
            UpdateSprite(State);
        }

        protected void UpdateSprite(BossHitButtonState state)
        {
            if (HitButtonImage != null)
            {
                Sprite targetSprite = null;
                bool checker = false;

                // Any state other than On or Off falls back to the On look, with the Checker
                // hidden.
                switch (state)
                {
                    case BossHitButtonState.On:
                        targetSprite = HitButtonOn;
                        checker = false;
                        break;
                    case BossHitButtonState.Off:
                        targetSprite = HitButtonOff;
                        checker = true;
                        break;
                    default:
                        targetSprite = HitButtonOn;
                        checker = false;
                        break;
                }

                // The sprite is still assigned after the warning, so a null override leaves the
                // Image showing its base sprite.
                if (targetSprite == null)
                {
                    Debug.LogWarning("[UIHUDBossHitButtonController] The sprite you are trying to use is null");
                }
                
                if (Checker != null)
                {
                    Checker.gameObject.SetActive(checker);
                }


                HitButtonImage.overrideSprite = targetSprite;
            }
        }
    }
}

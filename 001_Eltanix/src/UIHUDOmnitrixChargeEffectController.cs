/*
 * Drives the HUD charge indicator for the player's transformation. Init takes the
 * TransformationManager from the player object, and BindEvents subscribes to four of its events.
 * Each handler swaps the charged sprite or fires the "in"/"out" animator trigger. Init must run
 * before BindEvents and UnBindEvents, since both dereference TransformationManager.
 * RandomTransformation can be called from outside: once the recharge has passed the mid-charge
 * threshold, it transforms into a random alien, except on a fixed list of levels.
 */
using ElvaLia;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Eltanix
{
    public class UIHUDOmnitrixChargeEffectController : UIBaseController, IUILiveController
    {
        /// <summary>
        /// Trigger names fired on the animator when a transformation starts and when it ends.
        /// </summary>
        protected const string ANIM_TRIGGER_IN = "in";
        protected const string ANIM_TRIGGER_OUT = "out";
        public Image ChargedEffect;
        public Sprite HighChargedSprite;
        public Sprite MidChargedSprite;
        public Sprite LowChargedSprite;
        public Animator ThisAnimator;
        public UIHUDCharacterPortraitController PortraitController;
        protected TransformationManager TransformationManager;
        protected bool IsCharged;

        public override void Init(bool forceLoad = false)
        {
            // Reached through the game manager singleton, so the player controller must already
            // exist when Init runs.
            PlayerController playerController = Singleton<GameManager>.Instance.PlayerManager.PlayerController;
            TransformationManager = playerController.GetComponent<TransformationManager>();

            if (ThisAnimator == null) ThisAnimator = gameObject.GetComponent<Animator>();
            base.Init(forceLoad);
        }

        public override void InitControllers(bool forceLoad = false)
        {
        }

        public override void BindEvents()
        {
            base.BindEvents();
            TransformationManager.OnTransformationMidTime += HandleOnTransformationMidTime;
            TransformationManager.OnTransformed += HandleOnTransformed;
            TransformationManager.OnTransformationEnding += HandleOnTransformationEnding;
            TransformationManager.OnTransformationEnds += HandleOnTransformationEnds;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();
            // Detaches the same handlers BindEvents attached; otherwise the manager's events would
            // keep referencing and calling into this controller.
            TransformationManager.OnTransformationMidTime -= HandleOnTransformationMidTime;
            TransformationManager.OnTransformed -= HandleOnTransformed;
            TransformationManager.OnTransformationEnding -= HandleOnTransformationEnding;
            TransformationManager.OnTransformationEnds -= HandleOnTransformationEnds;
        }

        public void UpdateAction(float deltaTime)
        {
        }

        protected virtual void HandleOnTransformationMidTime()
        {
            if (ChargedEffect != null)
            {
                ChargedEffect.overrideSprite = MidChargedSprite;
            }
        }

        protected virtual void HandleOnTransformed(GameCharacter character)
        {
            if (ThisAnimator != null)
            {
                // The animator is re-enabled first because HideChargedEffect can switch it off,
                // and a disabled Animator does not act on triggers.
                ThisAnimator.enabled = true;
                ThisAnimator.SetTrigger(ANIM_TRIGGER_IN);
            }
            if (ChargedEffect != null)
            {
                ChargedEffect.overrideSprite = HighChargedSprite;
            }
        }

        protected virtual void HandleOnTransformationEnds(GameCharacter character)
        {
            if (ThisAnimator != null)
            {
                ThisAnimator.enabled = true;
                ThisAnimator.SetTrigger(ANIM_TRIGGER_OUT);
            }
            if (PortraitController != null)
            {
                // Going back to the base form resets the portrait to the fixed "Ben" character ID.
                PortraitController.ShowPortrait("Ben");
            }
        }

        protected virtual void HandleOnTransformationEnding()
        {
            if (ChargedEffect != null)
            {
                ChargedEffect.overrideSprite = LowChargedSprite;
            }
        }

        /// <summary>
        /// The show parameter defaults to false, so a call with no argument hides the effect
        /// object.
        /// </summary>
        protected void ShowChargedEffect(bool show=false)
        {
            Debug.Log("Hide Effect");
            if (ChargedEffect != null)
            {
                ChargedEffect.gameObject.SetActive(show);
            }
        }

        protected void HideChargedEffect()
        {
            if (ThisAnimator != null)
            {
                // Because the animator is switched off here, the transformation handlers re-enable
                // it before setting a trigger.
                ThisAnimator.enabled = false;
            }
            ShowChargedEffect(false);
        }

        public virtual void RandomTransformation()
        {

            string currentLevelID = Ben10GameManager.Instance.GetCurrentLevelId();
            // Transformation is blocked on any of these six level IDs; any other ID, including
            // null, passes.
            bool isValidForTransformation = !(currentLevelID == "LVL_0002" || 
                                              currentLevelID == "LVL_0003" || 
                                              currentLevelID == "LVL_0004" || 
                                              currentLevelID == "LVL_0005" || 
                                              currentLevelID == "LVL_0010" || 
                                              currentLevelID == "LVL_0015");

            if ( TransformationManager != null && isValidForTransformation )
            {
                float currentRechargeTime = TransformationManager.CurrentRechargeTime;
                float timeToCharge = TransformationManager.RechargeTime;
                float midChargePercentage = TransformationManager.MidRechargePercentage;


                // Passes once the recharge time reaches (1 − MidRechargePercentage) of
                // RechargeTime, e.g. RechargeTime 10 and MidRechargePercentage 0.3 give a
                // threshold of 7, so 7 or more passes.
                if ( currentRechargeTime >= (timeToCharge * (1.0f - midChargePercentage) ) )
                {
                    // The integer Range excludes its upper bound, so the position is 0, 1 or 2,
                    // cast to the first three AlienSelectionPosition values.
                    int random_Position = UnityEngine.Random.Range( 0, 3);
                    AlienSelectionPosition newPosition = (AlienSelectionPosition)random_Position;
                    string newCharacterID = TransformationManager.GetCharacterAtPosition(newPosition);

                    if (PortraitController != null)
                    {
                        // The portrait is switched to the chosen character before the
                        // transformation is requested.
                        PortraitController.ShowPortrait(newCharacterID);
                    }

                    TransformationManager.TransformIntoAlien(newPosition, true);
                }               
            }
        }
    }
}

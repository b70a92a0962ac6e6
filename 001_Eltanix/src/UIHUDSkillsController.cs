/*
 * Drives the HUD button for the current character's special skill, shown as an off image and an on
 * image whose fill amount tracks the skill's progress. Init reads the player's current character
 * and skill, swaps both images to that character's sprite pair and resets the fill. While Show has
 * made the widget active, LateUpdate passes each frame's delta to UpdateAction, which turns the
 * skill's state into a fill value. The static OnSkillUsed event swaps in the used skill and
 * restarts the fill at zero. Hide stops the updates and deactivates both images.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using ElvaLia;

namespace Eltanix
{
    public class UIHUDSkillsController : UIBaseController, IUILiveController {

        protected const string ANIM_TRIGGER_IN = "in";
        protected const string ANIM_TRIGGER_OUT = "out";
        
        public GameObject Container;
        
        public Image SkillImageOff;
        public Image SkillImageOn;
        public Sprite SkillImageHeatblast;
        public Sprite SkillImageHeatblastOff;
        public Sprite SkillImageDiamondHead;
        public Sprite SkillImageDiamondHeadOff;
        public Sprite SkillImageFourArms;
        public Sprite SkillImageFourArmsOff;
        public Sprite SkillImageXLR8;
        public Sprite SkillImageXLR8Off;
        public Sprite SkillImageCannonBolt;
        public Sprite SkillImageCannonBoltOff;

        protected Animator Animator;

        /// <summary>
        /// Fill fraction copied to SkillImageOn.fillAmount, which Unity clamps to the 0 to 1 range.
        /// </summary>
        protected float CurrentRechargeTime;

        protected bool IsActive;
        private string ActualAlien;
        
        protected PlayerController PlayerController;
        /// <summary>
        /// UpdateAction moves the bar only while this is false.
        /// </summary>
        protected bool IsCharged;
        protected GameCharacterSkill Skill;

        /// <summary>
        /// Needs GameManager's player controller and its current character. Ends with IsActive
        /// false, so Init alone leaves the bar idle until Show sets it active after this call.
        /// </summary>
        public override void Init(bool forceLoad = false)
        {            

            PlayerController = GameManager.Instance.PlayerManager.PlayerController;
            Skill = PlayerController.CurrentCharacter.SpecialSkill;

            ActualAlien = PlayerController.CurrentCharacter.Id;

            ChangeSkillImage(ActualAlien);

            // The Animator is found by searching this object's hierarchy on every Init.
            Animator = GameObjectUtils.GetComponentInHierarchy<Animator>(this.gameObject, true, true);

            UpdateFillImage();

            CurrentRechargeTime = 0.0f;

            base.Init(forceLoad);
            IsActive = false;
            IsCharged = false;
        }
        
        public override void InitControllers(bool forceLoad = false)
        {
            
        }

        public virtual void LateUpdate()
        {
            UpdateAction(Time.deltaTime);
        }

        public void UpdateAction(float deltaTime)
        {
            if (IsActive && !IsCharged)
            {
                if (Skill != null)
                {
                    // Using shows the remaining use time as 1 minus the elapsed share, so the bar
                    // drains. Freeze shows the freeze progress directly, so the bar refills. Any
                    // other state shows a full bar. Example: GetSkillTimePassed of 0.25 while
                    // Using gives a fill of 0.75.
                    switch (Skill.CurrentState)
                    {
                        case CharacterSkillState.Using:
                            CurrentRechargeTime = 1 - Skill.GetSkillTimePassed();
                            break;
                        case CharacterSkillState.Freeze:
                            CurrentRechargeTime = Skill.GetFreezeTimePassed();
                            break;
                        default:
                            CurrentRechargeTime = 1;
                            break;
                    }
                }
                
                UpdateFillImage();
            }
        }

        public override void BindEvents()
        {
            base.BindEvents();

            // OnSkillUsed is static, so this handler hears skill use from any GameCharacterSkill,
            // not only the one read in Init.
            GameCharacterSkill.OnSkillUsed += HandleOnSkillUsed;
        }

        /// <summary>
        /// A non-null skill replaces the tracked one and restarts the fill at zero; a null skill is
        /// ignored.
        /// </summary>
        protected virtual void HandleOnSkillUsed(GameCharacterSkill skill)
        {
            if (skill != null)
            {
                Skill = skill;

                IsCharged = false;
                CurrentRechargeTime = 0.0f;
            }
        }

        /// <summary>
        /// Only the five listed ids change the images; any other id leaves both images and their
        /// sprites as they were. The parameter hides the field of the same name.
        /// </summary>
        public void ChangeSkillImage(string ActualAlien)
        {
            switch (ActualAlien)
            {
                case "HeatBlast":
                    SkillImageOff.gameObject.SetActive(true);
                    SkillImageOn.gameObject.SetActive(true);
                    SkillImageOff.overrideSprite = SkillImageHeatblastOff;
                    SkillImageOn.overrideSprite = SkillImageHeatblast;
                    break;
                case "DiamondHead":
                    SkillImageOff.gameObject.SetActive(true);
                    SkillImageOn.gameObject.SetActive(true);
                    SkillImageOff.overrideSprite = SkillImageDiamondHeadOff;
                    SkillImageOn.overrideSprite = SkillImageDiamondHead;
                    break;
                case "FourArms":
                    SkillImageOff.gameObject.SetActive(true);
                    SkillImageOn.gameObject.SetActive(true);
                    SkillImageOff.overrideSprite = SkillImageFourArmsOff;
                    SkillImageOn.overrideSprite = SkillImageFourArms;
                    break;
                case "XLR8":
                    SkillImageOff.gameObject.SetActive(true);
                    SkillImageOn.gameObject.SetActive(true);
                    SkillImageOff.overrideSprite = SkillImageXLR8Off;
                    SkillImageOn.overrideSprite = SkillImageXLR8;
                    break;
                    
                case "CannonBolt":
                    SkillImageOff.gameObject.SetActive(true);
                    SkillImageOn.gameObject.SetActive(true);
                    SkillImageOff.overrideSprite = SkillImageCannonBoltOff;
                    SkillImageOn.overrideSprite = SkillImageCannonBolt;
                    break;
                    

            }
        }

        /// <summary>
        /// Does nothing unless a skill exists and reports IsReady and a player controller is set.
        /// XLR8 runs its special skill directly; any other character is switched to the Shoot
        /// player state instead.
        /// </summary>
        public void StartSkill()
        {
            if (Skill != null && Skill.IsReady && PlayerController != null)
            {
                IsCharged = false;
                CurrentRechargeTime = 0.0f;

                if (PlayerController.CurrentCharacter != null && PlayerController.CurrentCharacter.Id.Equals("XLR8"))
                {
                    PlayerController.CurrentCharacter.DoSpecialSkill();
                }
                else
                {
                    PlayerController.ChangeState((int)Ben10PlayerStateEnum.Shoot);
                }
            }
        }

        /// <summary>
        /// Init runs first because it clears IsActive; setting the flag afterwards is what lets
        /// LateUpdate start moving the bar.
        /// </summary>
        public void Show()
        {
            Init(false);

            ShowContainer(true);

            IsCharged = false;
            IsActive = true;
        }

        /// <summary>
        /// Hiding deactivates only the two skill images; the Animator's object is left as it is.
        /// </summary>
        public void Hide()
        {
            IsCharged = false;
            IsActive = false;
            CurrentRechargeTime = 0.0f;
            
            ShowContainer(false);
        }

        protected void UpdateFillImage()
        {
            if (SkillImageOn != null)
            {
                SkillImageOn.fillAmount = CurrentRechargeTime;
            }
        }

        protected void ShowContainer(bool show)
        {
            if (!show)
            {
                DisableContainer();
            }
            else
            {
                if (Animator != null)
                {
                    Animator.gameObject.SetActive(true);

                    Animator.SetTrigger(UIHUDSkillsController.ANIM_TRIGGER_IN);
                }
            }
        }

        protected void DisableContainer()
        {
            SkillImageOff.gameObject.SetActive(false);
            SkillImageOn.gameObject.SetActive(false);
        }
    }
}

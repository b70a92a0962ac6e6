using System.Collections;
using ElvaLia;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIHUDTransformContainerController : UIBaseController {

        protected enum TransformContainerState
        {
            Discharged,
            MidCharged,
            FullyCharged,
            Transformed,
        }

        protected const string ANIM_TRIGGER_IN = "in";
        protected const string ANIM_TRIGGER_OUT = "out";
        
        public Sprite LowChargeSprite;
        public Sprite MidChargeSprite;
        public Sprite HighChargeSprite;
        public Sprite DischargeSprite;
        
        public Animator BackgroundContainer;
        public Animator MidOptionsContainer;
        public Animator AllOptionsContainer;
        public Animator GlowContainer;
        public Image GlowContainerImage;
        public UIHUDSkillsController AlienPowerController;
        
        public System.Collections.Generic.List<UIHUDTransformController> TransformOptions;

        protected TransformContainerState CurrentState;

        protected TransformationManager TransformationManager;
        
        protected bool ShowLeftOption = true;
        protected bool ShowCenterOption = true;
        protected bool ShowRightOption = true;

        public virtual void Init(TransformationManager transformationManager, bool forceLoad = false)
        {
            TransformationManager = transformationManager;

            Init(forceLoad);
        }

        public override void Init(bool forceLoad = false)
        {
            CurrentState = TransformContainerState.Discharged;
            
            DisableAllContainers();
            
            base.Init(forceLoad);

            if (TransformationManager != null)
            {
                SetOptions(TransformationManager.Options);
            }
        }
        
        public override void InitControllers(bool forceLoad = false)
        {
            if (TransformOptions != null && TransformOptions.Count > 0)
            {
                for (int i = 0, count = TransformOptions.Count; i < count; i++)
                {
                    UIHUDTransformController component = TransformOptions[i];
                    if (component != null)
                    {
                        component.Init(TransformationManager, true);
                    }
                }
                
                ApplyOptions(false);
            }
        }

        public override void BindEvents()
        {
            base.BindEvents();

            TransformationManager.OnOptionsChanged += HandleOnOptionsChanged;
            TransformationManager.OnDisableTutorialArrows += TransformationManager_OnDisableTutorialArrows;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();

            TransformationManager.OnOptionsChanged -= HandleOnOptionsChanged;
            TransformationManager.OnDisableTutorialArrows -= TransformationManager_OnDisableTutorialArrows;
        }

        public virtual void ShowDischargedOptions()
        {
            ChangeState(TransformContainerState.Discharged);
            
            HideAlienPower();
            
            if (GlowContainerImage != null && LowChargeSprite != null)
            {
                GlowContainerImage.overrideSprite = LowChargeSprite;
            }
        }
        
        public virtual void ShowMidChargedOptions()
        {
            ChangeState(TransformContainerState.MidCharged);
            
            if (GlowContainerImage != null && MidChargeSprite != null)
            {
                GlowContainerImage.overrideSprite = MidChargeSprite;
            }
        }
        
        public virtual void ShowFullChargedOptions(bool onlyGlow = false)
        {
            ChangeState(TransformContainerState.FullyCharged, onlyGlow);
            
            if (GlowContainerImage != null && HighChargeSprite != null)
            {
                GlowContainerImage.overrideSprite = HighChargeSprite;
            }
        }
        
        public virtual void ShowTransformedOptions()
        {
            ChangeState(TransformContainerState.Transformed);
            
            ShowAlienPower();

            if (GlowContainerImage != null && HighChargeSprite != null)
            {
                GlowContainerImage.overrideSprite = HighChargeSprite;
            }
        }

        protected virtual void HandleOnOptionsChanged(TransformationManager.TransformationManagerOptions options, bool fromTutorial)
        {
            SetOptions(options, fromTutorial);
        }

        void TransformationManager_OnDisableTutorialArrows()
        {
            for (int i = 0, count = TransformOptions.Count; i < count; i++)
            {
                UIHUDTransformController component = TransformOptions[i];
                if (component != null)
                {
                    component.SetArrow(false);
                }
            }
        }

        public virtual void SetOptions(TransformationManager.TransformationManagerOptions options, bool fromTutorial = false)
        {
            if (options != null)
            {
                ShowLeftOption = options.ShowLeftOption;
                ShowCenterOption = options.ShowCenterOption;
                ShowRightOption = options.ShowRightOption;

                ApplyOptions(fromTutorial);
            }
        }

        public virtual void ApplyOptions(bool fromTutorial = false)
        {
            for (int i = 0, count = TransformOptions.Count; i < count; i++)
            {
                UIHUDTransformController component = TransformOptions[i];
                if (component != null)
                {
                    bool showed = false;
                    
                    switch (i)
                    {
                        case 1:
                            showed = ShowLeftOption;
                            break;
                        case 0:
                            showed = ShowCenterOption;
                            break;
                        case 2:
                            showed = ShowRightOption;
                            break;
                        default:
                            showed = false;
                            break;
                    }
                    
                    component.SetShowed(showed);
                    
#if UNITY_EDITOR                    
                    if (isActiveAndEnabled)
#endif
                    {
                        StartCoroutine(SetArrow(component, fromTutorial && showed));
                    }
                }
            }
        }

        protected IEnumerator SetArrow(UIHUDTransformController option, bool showed)
        {
            yield return new WaitForSeconds(0.5f);
            
            option.SetArrow(showed);
        }
        
        protected void ChangeState(TransformContainerState newState, bool onlyGlow = false)
        {
            if (newState != CurrentState)
            {
                switch (newState)
                {
                    case TransformContainerState.Discharged:
                        break;
                    case TransformContainerState.MidCharged:
                        ShowContainers(true, false, true);
                        break;
                    case TransformContainerState.FullyCharged:
                        ShowContainers(true, onlyGlow);
                        break;
                    case TransformContainerState.Transformed:
                        ShowContainers(false);
                        break;
                    default:
                        break;
                }
            }
        }
        
        protected void ShowContainers(bool show, bool onlyGlow = false, bool midCharge = false)
        {
            if (!show)
            {
                if (BackgroundContainer != null && BackgroundContainer.gameObject.activeInHierarchy)
                {
                    BackgroundContainer.SetTrigger(ANIM_TRIGGER_OUT);
                }
                
                if (MidOptionsContainer != null && MidOptionsContainer.gameObject.activeInHierarchy)
                {
                    MidOptionsContainer.SetTrigger(ANIM_TRIGGER_OUT);
                }
                
                if (AllOptionsContainer != null && AllOptionsContainer.gameObject.activeInHierarchy)
                {
                    AllOptionsContainer.SetTrigger(ANIM_TRIGGER_OUT);
                }
                
                if (GlowContainer != null && GlowContainer.gameObject.activeInHierarchy)
                {
                    
                }

                Invoke("DisableAllContainers", 1.0f);
            }
            else
            {
                if (BackgroundContainer != null)
                {
                    BackgroundContainer.gameObject.SetActive(true);
                    BackgroundContainer.SetTrigger(ANIM_TRIGGER_IN);
                }
                
                if (AllOptionsContainer != null && !onlyGlow && !midCharge)
                {
                    AllOptionsContainer.gameObject.SetActive(true);
                    AllOptionsContainer.SetTrigger(ANIM_TRIGGER_IN);

                    if (MidOptionsContainer != null && MidOptionsContainer.gameObject.activeInHierarchy)
                    {
                        MidOptionsContainer.SetTrigger(ANIM_TRIGGER_OUT);
                        MidOptionsContainer.gameObject.SetActive(false);
                    }
                }
                
                if (MidOptionsContainer != null && midCharge)
                {
                    MidOptionsContainer.gameObject.SetActive(true);
                    MidOptionsContainer.SetTrigger(ANIM_TRIGGER_IN);
                }
                
                if (GlowContainer != null)
                {
                    GlowContainer.gameObject.SetActive(true);
                    GlowContainer.SetTrigger(ANIM_TRIGGER_IN);
                }
            }
        }

        protected void DisableAllContainers()
        {
            if (MidOptionsContainer != null)
            {
                MidOptionsContainer.gameObject.SetActive(false);
            }

            if (AllOptionsContainer != null)
            {
                AllOptionsContainer.gameObject.SetActive(false);
            }
            
            if (GlowContainer != null)
            {
                GlowContainer.gameObject.SetActive(false);
            }

            if (BackgroundContainer != null)
            {
                BackgroundContainer.gameObject.SetActive(false);
            }
        }
        
        protected void ShowAlienPower()
        {
            if (AlienPowerController != null)
            {
                AlienPowerController.Show();
            }
        }

        protected void HideAlienPower()
        {
            if (AlienPowerController != null)
            {
                AlienPowerController.Hide();
            }
        }
    }
}

/*
 * One on/off switch in the settings window. InitControllers reads its value from the settings
 * field chosen by Type and snaps the animator there with an instant trigger. Toggle flips the
 * value, announces it on a static event shared by all options, and then animates. Saving is left
 * to listeners such as the settings window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UISettingsOptionController : UIBaseController
    {
        /// <summary>
        /// Raised with the option and its new value. Because it is static, subscribers receive
        /// changes from every instance.
        /// </summary>
        public static event System.Action<UISettingsOptionController, bool> OnSettingOptionChanged;

        public UISettingOptionType Type;

        public bool IsOn = false;

        protected Animator Animator;

        public string OnTriggerName = "on";
        public string OffTriggerName = "off";

        public string OnInstantTriggerName = "on_instant";
        public string OffInstantTriggerName = "off_instant";

        public override void InitControllers(bool forceLoad = false)
        {
            if (Animator == null)
            {
                Animator = GetComponent<Animator>();
            }

            LoadState();
            // No animation at startup, so the switch appears already in its stored position.
            ApplyState(false);
        }

        public void Toggle()
        {
            IsOn = !IsOn;

            if (OnSettingOptionChanged != null)
            {
                // IsOn is flipped before the event is raised, so listeners that read it, as Save
                // does, get the new value.
                OnSettingOptionChanged(this, IsOn);
            }

            ApplyState(true);
        }

        protected void LoadState()
        {
            Ben10GameSettings settings = Ben10GameManager.Instance.Settings as Ben10GameSettings;

            if (settings != null)
            {
                // If the settings cast fails, or Type matches none of these four cases, IsOn keeps
                // its serialized value.
                switch (Type)
                {
                    case UISettingOptionType.Music:
                        IsOn = settings.MusicEnabled;
                        break;
                    case UISettingOptionType.Sound:
                        IsOn = settings.SoundEnabled;
                        break;
                    case UISettingOptionType.Notifications:
                        IsOn = settings.NotificationsEnabled;
                        break;
                    case UISettingOptionType.ParentalControl:
                        IsOn = settings.ParentalControl;
                        break;
                }
            }
        }

        protected void ApplyState(bool useAnimation)
        {
            if (Animator != null)
            {
                string triggerName = null;

                if (IsOn)
                {
                    if (useAnimation)
                    {
                        triggerName = OnTriggerName;
                    }
                    else
                    {
                        triggerName = OnInstantTriggerName;
                    }
                }
                else
                {
                    if (useAnimation)
                    {
                        triggerName = OffTriggerName;
                    }
                    else
                    {
                        triggerName = OffInstantTriggerName;
                    }
                }

                // An empty trigger name set in the inspector skips the animation without error.
                if (!string.IsNullOrEmpty(triggerName))
                {
                    // The Animator is switched on before the trigger, so the change plays even if
                    // it was disabled.
                    Animator.enabled = true;
                    Animator.SetTrigger(triggerName);
                }
            }
        }
    }
}

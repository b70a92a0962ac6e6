/*
 * Settings window. On Init it takes the game manager's settings object, lets each toggle load its
 * state, prints the version and shows the current language's name. Any toggle flip raises the
 * static option event, and the handler writes all toggles plus the current language into the
 * settings, then stores and applies them. The credits, language and terms buttons close this
 * window with a callback that hides it and opens the matching pop-up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

namespace Eltanix
{
    public class UISettingsController : UIWindowController
    {
        public UISettingsOptionController Music;

        public UISettingsOptionController Sound;

        public UISettingsOptionController Notifications;

        public UISettingsOptionController ParentalControl;

        public Text Version;

        public Text LanguageText;
        /// <summary>
        /// Indexed by the Language enum's int value, so the entries must follow the enum's order.
        /// </summary>
        public List<string> LanguageKeys;

        protected Ben10GameSettings Settings;

        public override void Init(bool forceLoad = false)
        {
            // Uses the same guard as base.Init, so Settings is fetched exactly when
            // InitControllers is about to run.
            if (!IsInitialized || forceLoad)
            {
                Settings = Ben10GameManager.Instance.Settings as Ben10GameSettings;
            }

            base.Init(forceLoad);
        }

        public override void BindEvents()
        {
            base.BindEvents();
            // The option event is static, so this window hears flips from every option controller,
            // not just its own four.
            UISettingsOptionController.OnSettingOptionChanged += UISettingsOptionController_OnSettingOptionChanged;
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += HandleOnChangeLanguage;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();
            UISettingsOptionController.OnSettingOptionChanged -= UISettingsOptionController_OnSettingOptionChanged;

            // Checked first, so unbinding during teardown only touches a language manager that
            // already exists.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= HandleOnChangeLanguage;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Runs on every enable, after base.OnEnable has bound the events.
            Singleton<Ben10AnalyticsManager>.Instance.TrackGameMenu();
        }

        public override void InitControllers(bool forceLoad = false)
        {
            if (Music != null)
            {
                Music.InitControllers(forceLoad);
            }

            if (Sound != null)
            {
                Sound.InitControllers(forceLoad);
            }

            if (Notifications != null)
            {
                Notifications.InitControllers(forceLoad);
            }

            if (ParentalControl != null)
            {
                ParentalControl.InitControllers(forceLoad);
            }

            if (Version != null)
            {
                Version.text = "v" + Ben10GameManager.Instance.GetCurrentVersion();
            }

            InitLanguageText();
        }

        public override void HandleOnPopUpDismissed(ElvaLia.UIManager uiManager)
        {
            base.HandleOnPopUpDismissed(uiManager);

            // Coming back from the language pop-up may mean the language changed, so the label is
            // rebuilt.
            if (uiManager != null && uiManager.PopUpType == (int)Ben10PopUpType.Language)
            {
                InitLanguageText();
            }
        }

        protected void UISettingsOptionController_OnSettingOptionChanged(UISettingsOptionController arg1, bool arg2)
        {
            // Both arguments are ignored, because Save rereads every assigned toggle.
            Save();
        }

        public void OpenCredits()
        {
            // Close receives a callback that hides this window and opens the credits pop-up
            // through the pop-up manager.
            Close(false, (uiController) =>
                  {
                      gameObject.SetActive(false);
                      Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.Credits, false);
                  }
            );
        }

        public void OpenSupport()
        {

        }

        public void OpenLegal()
        {

        }

        public void OpenLanguage()
        {
            Close(false, (uiController) =>
                  {
                      gameObject.SetActive(false);
                      Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.Language, false);
                  }
            );
        }

        public void RestorePurchases()
        {
        }

        public void Save()
        {
            if (Music != null)
            {
                // An unassigned option leaves its stored value as it was.
                Settings.MusicEnabled = Music.IsOn;
            }

            if (Sound != null)
            {
                Settings.SoundEnabled = Sound.IsOn;
            }

            if (Notifications != null)
            {
                Settings.NotificationsEnabled = Notifications.IsOn;
            }

            if (ParentalControl != null)
            {
                Settings.ParentalControl = ParentalControl.IsOn;
            }

            Settings.CurrentLanguage = (int)Ben10GameManager.Instance.LanguageManager.CurrentLanguage;

            // Stores the edited settings and then applies them; both steps run on every toggle
            // flip.
            Ben10GameManager.Instance.ChangeSettings(Settings);
            Ben10GameManager.Instance.ApplySetting();
        }

        public virtual void Close()
        {
            ClosePopUp();
        }

        public void SaveAndClose()
        {
            Save();
            Close();
        }

        protected void OpenUrl(string url)
        {
        }

        protected void InitLanguageText()
        {
            Language language = Ben10GameManager.Instance.LanguageManager.CurrentLanguage;
            int languageInt = (int)language;

            // For example, a language whose int value is 2 needs at least three keys; with fewer,
            // the label is left unchanged.
            if (languageInt >= 0
                && LanguageText != null
                && LanguageKeys != null && LanguageKeys.Count > languageInt)
            {
                var langKey = LanguageKeys[languageInt];
                Ben10GameManager.Instance.LanguageManager.ChangeTextValueByTextId(langKey, LanguageText, true);
            }
        }

        protected virtual void HandleOnChangeLanguage(LanguageManager languageManager)
        {
            InitLanguageText();
        }

        // Debug Functions
        public virtual void OpenDebugScreen()
        {
            Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.Debug, false);
        }

        // TERMS AND POLICIES
        public virtual void OpenTermsAndPolicy(bool isPolicy)
        {
            // Set before Close, because the detail window reads this static on enable to pick
            // between the policy and the terms.
            UITermsAndPolicyDetailController.IsPolicy = isPolicy;
            Close(false, (uiController) =>
                  {
                      gameObject.SetActive(false);
                      Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.TermsOfUseDetail, false);
                  }
            );
        }
    }
}

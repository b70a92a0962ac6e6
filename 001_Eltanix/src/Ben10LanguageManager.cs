/*
 * Wraps the SmartLocalization LanguageManager. It reads the chosen language from the game settings
 * and turns it into an ISO code, or uses the device culture when the choice is Default, then
 * pushes that code to the LanguageManager. Text lookups pass through it so Japanese strings get a
 * space between characters. Each Text it fills gets the Russian-capable font when the language is
 * Russian or Turkish, and the default font otherwise; both fonts are loaded by Init.
 */
using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix 
{
    public class Ben10LanguageManager : Singleton<Ben10LanguageManager> 
	{
        // Default values.
        protected const string DEFAULT_LANG_ISO = "en";
        public const string DEFAULT_FONT_PATH = "Fonts/Ahkio/Ahkio-Regular";
        public const string RUSSIAN_FONT_PATH = "Fonts/ExtLatin/FREDFREDBURGERHEADLINE-BLACK";

        // Cache.
        protected Font DefaultFont;
        protected Font RussianFont;

        /// <summary>
        /// Indexed by the numeric value of Language, so the order must match that enum; index 0,
        /// the Default slot, maps to English.
        /// </summary>
        protected string[] LanguageIsos = new string[] 
                                        { 
                                          "en",     // Default
                                          "en",     // English
                                          "fr",     // French
                                          "it",     // Italian
                                          "ru",     // Russian
                                          "tr",     // Turkish
                                          "es",     // Spanish
                                          "pt",     // Portuguese
                                          "ko",     // Korean
                                          "ja"      // Japanese
                                        };

        public bool IsInitialized {get; protected set;}

        public Language CurrentLanguage { get; protected set; }

        /// <summary>
        /// Reads the language from settings only on the first call or when forced, but reapplies it
        /// to the LanguageManager on every call; each font loads from Resources the first time it
        /// is missing.
        /// </summary>
        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;
                CurrentLanguage = LoadCurrentLanguage();
            }

            ApplyCurrentLanguage();

            if (DefaultFont == null)
            {
                DefaultFont = Resources.Load<Font>(DEFAULT_FONT_PATH);
            }

            if (RussianFont == null)
            {
                RussianFont = Resources.Load<Font>(RUSSIAN_FONT_PATH);
            }
        }

        public virtual string GetTextValue(string textId)
        {
            // A null or empty id returns an empty string without calling the LanguageManager.
            string newText = String.Empty;
            if (!String.IsNullOrEmpty(textId))
            {
                newText = LanguageManager.Instance.GetTextValue(textId);
                // Japanese is recognized either as the explicit choice or, under Default, from a
                // device ISO code containing "ja"; such text goes through Spaced.
                if (CurrentLanguage == Language.Ja || (CurrentLanguage == Language.Default && GetSystemLanguageIsoCode().Contains("ja")))
                {
                    newText = Spaced(newText);
                }
            }
            return newText;
        }

        /// <summary>
        /// Looks up the text for textId, optionally spaces it for Japanese, writes it to
        /// textToChange and updates its font; a null or empty id writes an empty string.
        /// </summary>
        public virtual void ChangeTextValueByTextId(string textId, Text textToChange = null, bool applySpacedText = true)
        {
            string newText = String.Empty;
            if (!String.IsNullOrEmpty(textId))
            {
                newText = LanguageManager.Instance.GetTextValue(textId);
                if (applySpacedText)
                {
                    if (CurrentLanguage == Language.Ja || (CurrentLanguage == Language.Default && GetSystemLanguageIsoCode().Contains("ja")))
                    {
                        newText = Spaced(newText);
                    }
                }
            }
            if (textToChange != null)
            {
                textToChange.text = newText;
                ChangeFontByLanguage(textToChange);
            }
        }

        /// <summary>
        /// Works like ChangeTextValueByTextId but takes text that is already resolved; a null or
        /// empty newText clears the Text, and the font is updated in both cases.
        /// </summary>
        public virtual void ChangeTextValue(string newText, Text textToChange, bool applySpacedText = true)
        {
            if (textToChange != null)
            {
                if (!String.IsNullOrEmpty(newText))
                {
                    if (applySpacedText)
                    {
                        if (CurrentLanguage == Language.Ja || (CurrentLanguage == Language.Default && GetSystemLanguageIsoCode().Contains("ja")))
                        {
                            newText = Spaced(newText);
                        } 
                    }
                    textToChange.text = newText;

                }
                else
                {
                    textToChange.text = String.Empty;
                }
                ChangeFontByLanguage(textToChange);
            }
        }

        /// <summary>
        /// Reapplies only when the language actually changes unless forceApply is set; nothing here
        /// writes the choice back to settings.
        /// </summary>
        public virtual void ApplyNewLanguage(Language newLanguage, bool forceApply = false)
        {
            if (CurrentLanguage != newLanguage || forceApply)
            {
                CurrentLanguage = newLanguage;
                ApplyCurrentLanguage();
            }
        }

        /// <summary>
        /// Falls back to Default when the settings object is null; the stored setting is cast
        /// straight to Language, so its numbers must follow the enum.
        /// </summary>
        protected virtual Language LoadCurrentLanguage()
        {
            // Default language by default. 
            Language language = Language.Default;

            // Init with current settings.
            Ben10GameSettings settings = (Ben10GameSettings)Ben10GameManager.Instance.Settings;
            if (settings != null)
            {
                language = (Language)settings.CurrentLanguage;
            }

            return language;
        }

        /// <summary>
        /// Default defers to the device culture; any other value is turned into an ISO code through
        /// LanguageIsos.
        /// </summary>
        protected virtual void ApplyCurrentLanguage()
        {
            if (CurrentLanguage == Language.Default)
            {
                ApplyDefaultLanguage();
            }
            else
            {
                string currentLanguageIso = GetLanguageIsoCode(CurrentLanguage);
                LanguageManager.Instance.ChangeLanguage(currentLanguageIso);
            }
        }

        protected virtual void ApplyDefaultLanguage()
        {
            LanguageManager manager = LanguageManager.Instance;
            if (manager != null)
            {
                manager.ChangeLanguage(GetSystemLanguageIsoCode());
            }
        }

        /// <summary>
        /// Returns the device culture's language code when SmartLocalization supports that culture,
        /// otherwise "en"; a supported culture with an empty code also gives "en".
        /// </summary>
        public virtual string GetSystemLanguageIsoCode()
        {
            string deviceIsoCode = null;
            LanguageManager manager = LanguageManager.Instance;
            SmartCultureInfo deviceInfo = manager.GetDeviceCultureIfSupported();
            if (deviceInfo != null)
            {
                deviceIsoCode = deviceInfo.languageCode;
            }
            // Default language.
            if (String.IsNullOrEmpty(deviceIsoCode))
            {
                deviceIsoCode = DEFAULT_LANG_ISO;
            }
            return deviceIsoCode;
        }

        public virtual string GetLanguageIsoCode(Language language)
        {
            // Default language.
            string languageIso = DEFAULT_LANG_ISO;
            int intLanguage = (int)language;
            // Values outside the array, negative or past its end, fall back to "en".
            if (LanguageIsos != null && intLanguage >= 0 && LanguageIsos.Length > intLanguage)
            {
                languageIso = LanguageIsos[intLanguage];
            }
            return languageIso;
        }

        /// <summary>
        /// Inserts a space after every character except the last and except after '{', '}' and '0',
        /// so placeholders like {0} stay intact; for example "ab{0}" becomes "a b {0}".
        /// </summary>
        public virtual string Spaced(string stringToSpace)
        {
            if (string.IsNullOrEmpty(stringToSpace))
            {
                return string.Empty;
            }

            char[] ch = stringToSpace.ToCharArray();
            // At most one space follows each of the first n-1 characters, so 2n-1 slots always
            // suffice; only the first j are returned.
            char[] chRet = new char[(ch.Length * 2)- 1];

            int j = 0;
            for (int i = 0; i < ch.Length; i++)
            {
                chRet[j++] = ch[i];

                if (i < (ch.Length - 1)) 
                {
                    char c = ch[i];
                    if (!c.Equals('{') && !c.Equals('}') && !c.Equals('0')) 
                    {
                        chRet[j++] = ' ';
                    }
                }
            }
            return new String(chRet, 0, j);
        }
        /// <summary>
        /// Applies the Russian font for Russian or Turkish; otherwise it resets to the default font
        /// only when the Russian font is on, so any other font set on the Text is kept.
        /// </summary>
        public virtual void ChangeFontByLanguage(Text textToChange)
        {
            if (textToChange != null)
            {
                if (CurrentLanguangeNeedRussianFont())
                {
                    if (textToChange.font != RussianFont) 
                    {
                        textToChange.font = RussianFont;
                    } 
                }
                else 
                {
                    if (textToChange.font == RussianFont) 
                    {
                        textToChange.font = DefaultFont;
                    }
                }
            }
        }

        public virtual bool IsCurrentLanguageRussian()
        {
            return (CurrentLanguage == Language.Ru || (CurrentLanguage == Language.Default && GetSystemLanguageIsoCode().Contains("ru")));
        }

        public virtual bool IsCurrentLanguageTurkish()
        {
            return (CurrentLanguage == Language.Tr || (CurrentLanguage == Language.Default && GetSystemLanguageIsoCode().Contains("tr")));
        }

        /// <summary>
        /// Under Default the device ISO code decides, and any code containing "ru" or "tr" needs
        /// the Russian font; an explicit language other than Ru or Tr never does, because the
        /// device code then stays empty.
        /// </summary>
        public virtual bool CurrentLanguangeNeedRussianFont() 
        {
            string deviceIsoCode = String.Empty;
            if (CurrentLanguage == Language.Default)
            {
                deviceIsoCode = GetSystemLanguageIsoCode();
            }
            return (CurrentLanguage == Language.Ru || CurrentLanguage == Language.Tr || (!String.IsNullOrEmpty(deviceIsoCode) && (deviceIsoCode.Contains("ru") || deviceIsoCode.Contains("tr"))));
        }
	}
}

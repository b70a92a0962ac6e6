/*
 * On enable and on each language change, fetches the Text component if it is missing and refills
 * it from localizedKey; upper-casing comes after the text and font have been set.
 */
using System;
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix 
{
    /// <summary>
    /// Localized text that uses the Eltanix manager for spacing and font choice and can force
    /// upper case.
    /// </summary>
    public class Ben10LocalizedText : LocalizedText 
	{
        /// <summary>
        /// Passed to the language manager; turning it off skips Japanese character spacing for this
        /// text.
        /// </summary>
        public bool ApplySpacedText = true;

        protected override void OnEnable()
        {
            if (textObject == null)
            {
                textObject = GetComponent<Text>();
            }
            
            LanguageManager manager = LanguageManager.Instance;
            OnChangeLanguage(manager);
        }

        protected override void OnChangeLanguage(LanguageManager languageManager)
        {
            if (textObject == null)
            {
                textObject = GetComponent<Text>();
            }

            if (textObject != null)
            {
                Ben10LanguageManager.Instance.ChangeTextValueByTextId(localizedKey, textObject, ApplySpacedText);
                // Upper-casing runs after spacing and the font change, so it only alters letter
                // case; an exception here is logged and the text stays as already set.
                if (!String.IsNullOrEmpty(textObject.text) && ShowTextInUpperCase)
                {
                    try
                    {
                        textObject.text = textObject.text.ToUpper();
                    }
                    catch(Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
	}
}

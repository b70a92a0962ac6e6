// Stand-in for the Smart Localization plugin's (locally extended) LocalizedText: shows the text of a key in a UI Text and follows language changes.
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// Subscribes to language changes once, in Start, so subclasses that override OnEnable without calling it
	/// still follow them; OnEnable re-applies the text whenever the object is shown.
	/// </summary>
	public class LocalizedText : MonoBehaviour
	{
		public string localizedKey;
		public Text textObject;
		public bool ShowTextInUpperCase;

		protected virtual void Start()
		{
			LanguageManager manager = LanguageManager.Instance;
			manager.OnChangeLanguage += OnChangeLanguage;
			OnChangeLanguage(manager);
		}

		protected virtual void OnEnable()
		{
			OnChangeLanguage(LanguageManager.Instance);
		}

		protected virtual void OnDestroy()
		{
			if (LanguageManager.HasInstance)
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		protected virtual void OnChangeLanguage(LanguageManager languageManager)
		{
			if (textObject == null)
			{
				textObject = GetComponent<Text>();
			}
			if (textObject != null)
			{
				string value = languageManager.GetTextValue(localizedKey);
				textObject.text = (value != null && ShowTextInUpperCase) ? value.ToUpper() : value;
			}
		}
	}
}

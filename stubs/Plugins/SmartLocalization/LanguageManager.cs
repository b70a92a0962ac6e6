// Stand-in for the Smart Localization plugin's manager: texts per language from Resources/Localization/<code>.json (flat JSON object key -> text).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SmartLocalization
{
	/// <summary>
	/// Keeps the texts of the loaded language. Created on first access to <see cref="Instance"/> on a GameObject
	/// kept across scenes; loads "en" at start when that file exists.
	/// </summary>
	public class LanguageManager : MonoBehaviour
	{
		/// <summary>
		/// Resources folder of the language files: Localization/en.json, Localization/fr.json ...
		/// </summary>
		public const string LanguagesFolder = "Localization/";
		const string StartLanguage = "en";

		static LanguageManager instance;

		/// <summary>
		/// Raised after a language has been loaded.
		/// </summary>
		public event Action<LanguageManager> OnChangeLanguage;

		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("LanguageManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<LanguageManager>();
				}
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		protected virtual void Awake()
		{
			if (instance != null && instance != this)
			{
				Destroy(this);
				return;
			}
			instance = this;
			Dictionary<string, string> loaded = LoadLanguageFile(StartLanguage);
			if (loaded != null)
			{
				texts = loaded;
			}
			else
			{
				Debug.LogWarning("LanguageManager: no " + LanguagesFolder + StartLanguage + " file; no texts loaded");
			}
		}

		protected virtual void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>
		/// Loads the texts of a language and raises OnChangeLanguage. A language without a (valid) file is refused
		/// with an error and the loaded texts stay.
		/// </summary>
		public void ChangeLanguage(string languageCode)
		{
			Dictionary<string, string> loaded = LoadLanguageFile(languageCode);
			if (loaded == null)
			{
				Debug.LogError("LanguageManager: language '" + languageCode + "' is not available");
				return;
			}
			texts = loaded;
			if (OnChangeLanguage != null)
			{
				OnChangeLanguage(this);
			}
		}

		/// <summary>
		/// Text of a key in the loaded language, or null when the key is missing.
		/// </summary>
		public string GetTextValue(string key)
		{
			string value;
			if (key != null && texts.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// The device's language (two-letter code of the current UI culture) if there is a file for it, else null.
		/// </summary>
		public SmartCultureInfo GetDeviceCultureIfSupported()
		{
			string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			if (string.IsNullOrEmpty(code) || Resources.Load<TextAsset>(LanguagesFolder + code) == null)
			{
				return null;
			}
			return new SmartCultureInfo(code);
		}

		/// <summary>
		/// Reads Localization/&lt;code&gt; as a JSON object of texts; null when missing or not a JSON object.
		/// </summary>
		static Dictionary<string, string> LoadLanguageFile(string languageCode)
		{
			if (string.IsNullOrEmpty(languageCode))
			{
				return null;
			}
			TextAsset asset = Resources.Load<TextAsset>(LanguagesFolder + languageCode);
			if (asset == null)
			{
				return null;
			}
			Dictionary<string, object> table = MiniJSON.Json.Deserialize(asset.text) as Dictionary<string, object>;
			if (table == null)
			{
				Debug.LogError("LanguageManager: " + LanguagesFolder + languageCode + " is not a JSON object");
				return null;
			}
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> pair in table)
			{
				result[pair.Key] = pair.Value == null ? null : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
			}
			return result;
		}
	}
}

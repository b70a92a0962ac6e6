// Stand-in for the Smart Localization plugin's culture description (only the language code is used).
namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		/// <summary>
		/// Two-letter language code, e.g. "en".
		/// </summary>
		public string languageCode;

		public SmartCultureInfo(string languageCode)
		{
			this.languageCode = languageCode;
		}
	}
}

/*
 * Game settings extended with a language index, parental control and an original-version flag,
 * stored as one flat JSON object under short tags. Deserialize lets the base parse the shared
 * fields and copies them into a new derived instance before reading the extra tags. Serialize
 * writes all seven fields itself.
 */
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
    public class Ben10GameSettings : GameSettings
    {
        #region Labeling
        
        /// <summary>
        /// Short JSON keys for the extra fields; changing them makes previously saved values fall
        /// back to their defaults.
        /// </summary>
        protected const string TAG_ORIGINAL_VERSION = "ov";
        protected const string TAG_PARENTAL_CONTROL = "pctrl";
        protected const string TAG_LANGUAGE = "lan";

        #endregion	

        #region Game Settings

		// Always set a good default value into the constructor!

        public int CurrentLanguage =  0;       
        public bool OriginalVersion = true;
        public bool ParentalControl = true;

        /// <summary>
        /// These defaults match the fallbacks Deserialize uses (true, true, 0).
        /// </summary>
        public Ben10GameSettings() : base ()
        {
            OriginalVersion = true;
            ParentalControl = true;
            CurrentLanguage =  0;
        }

        #endregion

        #region Json methods

        /// <summary>
        /// Builds a fresh instance rather than returning the base result, so the returned object is
        /// always the derived type. Missing tags default to true, true and 0.
        /// </summary>
        public override GameSettings Deserialize (Dictionary<string, object> objectDict)
        {
			Ben10GameSettings result = new Ben10GameSettings ();
            GameSettings oldResult = base.Deserialize(objectDict);
            if (oldResult != null)
            {
                result.ChildMode = oldResult.ChildMode;
                result.MusicEnabled = oldResult.MusicEnabled;
                result.NotificationsEnabled = oldResult.NotificationsEnabled;
                result.SoundEnabled = oldResult.SoundEnabled;
            }

            result.OriginalVersion = JsonUtils.DeserializeBoolParam(TAG_ORIGINAL_VERSION, objectDict, true);
            result.ParentalControl = JsonUtils.DeserializeBoolParam(TAG_PARENTAL_CONTROL, objectDict, true);
            result.CurrentLanguage = JsonUtils.DeserializeIntParam(TAG_LANGUAGE, objectDict, 0);
			return result;
        }

		public override string Serialize (GameSettings objectToSerialize)
        {
			string result = null;
  
			if (objectToSerialize != null && objectToSerialize is Ben10GameSettings)
            {
				Ben10GameSettings settingsToSerialize = (Ben10GameSettings)objectToSerialize;
				string resultString = string.Empty;

				// These four keys must match the keys base.Deserialize reads, since the shared
				// fields are read back only through it.
				resultString += JsonUtils.SerializeBoolParam("chm", settingsToSerialize.ChildMode, true);
				resultString += JsonUtils.SerializeBoolParam("msc", settingsToSerialize.MusicEnabled, true);
				resultString += JsonUtils.SerializeBoolParam("ntf", settingsToSerialize.NotificationsEnabled, true);
				resultString += JsonUtils.SerializeBoolParam("snd", settingsToSerialize.SoundEnabled, true);

                resultString += JsonUtils.SerializeBoolParam(TAG_ORIGINAL_VERSION, settingsToSerialize.OriginalVersion, true);
                resultString += JsonUtils.SerializeBoolParam(TAG_PARENTAL_CONTROL, settingsToSerialize.ParentalControl, true);
                resultString += JsonUtils.SerializeIntParam(TAG_LANGUAGE, settingsToSerialize.CurrentLanguage, true);

                // If the built string ends in a comma, that comma is removed before the parameters
                // are wrapped in braces.
                if (resultString != null && resultString.Length > 0)
                {
					if (resultString.LastIndexOf(",").Equals(resultString.Length - 1))
                    {
						resultString = resultString.Remove(resultString.Length -1, 1);
                    }
                }
                
				result = "{" + resultString + "}";
            }
            else
            {
                // Settings of any other type are handed to the base serializer.
                result = base.Serialize(objectToSerialize);
            }
			
			return result;
        }

        #endregion
    }
}

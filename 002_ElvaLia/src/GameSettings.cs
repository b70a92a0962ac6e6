using System;
using System.Collections.Generic;
using MiniJSON;

namespace ElvaLia
{
	/// <summary>
	/// Out game persistence data.
	/// </summary>
	[System.Serializable]
	public class GameSettings : ISerializableObject<GameSettings> 
	{
		/// <summary>
		/// The json section tag.
		/// </summary>
		public const string JSON_SECTION_TAG = "game_settings";
		
		/// <summary>
		/// The tag for this tye of serializable objects
		/// </summary>
		protected  const string TAG_THIS = "game_settings";
		
		/// <summary>
		/// The tag for Music property
		/// </summary>
		protected  const string TAG_MUSIC = "msc";
		
		/// <summary>
		/// The tag for Sound property
		/// </summary>
		protected  const string TAG_SOUND = "snd";
		
		/// <summary>
		/// The tag for Notifications property
		/// </summary>
		protected  const string TAG_NOTIFICATIONS = "ntf";
		
		/// <summary>
		/// The tag for ChildMode property
		/// </summary>
		protected  const string TAG_CHILD_MODE = "chm";

		/// <summary>
		/// Indicates if Music is Enabled
		/// </summary>
		public bool MusicEnabled;
		
		/// <summary>
		/// Indicates if Sound is Enabled
		/// </summary>
		public bool SoundEnabled;
		
		/// <summary>
		/// Indicates if Notifications is Enabled
		/// </summary>
		public bool NotificationsEnabled;

		/// <summary>
		/// Indicates if ChilMode has to be activated
		/// </summary>
		public bool ChildMode;

		/// <summary>
		/// Defaults are all true, but Deserialize uses false for missing keys, so a saved object
		/// without a key reads differently from a new one.
		/// </summary>
		public GameSettings() : base()
		{	
			// Default settings
			MusicEnabled = true;
			SoundEnabled = true;
			NotificationsEnabled = true;
			ChildMode = true;
		}
		
		/// <summary>
		/// Return an object according to the serialized passed as parameter
		/// </summary>
		/// <param name="serializedObject">The string with the serialized object</param>
		public virtual GameSettings Deserialize(string serializedObject)
		{
			// Stays null when the string is null or empty, or when the JSON is not an object.
			GameSettings result = null;
			
			// Can not create an object from a null/empty strng
			if(!String.IsNullOrEmpty(serializedObject))
			{
				// Object list of all stored items
				Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;			
				
				// Deserialize from Dictionary
				result = Deserialize(objectDict);
			}
			
			return result;
		}
		
		/// <summary>
		/// Return an object according to the serialized passed as parameter
		/// </summary>
		/// <param name="objectDict">The dictionary with the serialized object</param>
		public virtual GameSettings Deserialize(Dictionary<string, object> objectDict)
		{
			// Accepts either a flat dictionary or one wrapped under the game_settings key.
			GameSettings result = null;
			
			// Can not create an object from a null/empty object
			if(objectDict != null && objectDict.Count > 0)
			{
				// Check if we have a subdata packet within the json
				if(objectDict.ContainsKey(GameSettings.JSON_SECTION_TAG))
				{
					// Get sub dictionary
					objectDict = objectDict[GameSettings.JSON_SECTION_TAG] as Dictionary<string, object>;
				}
				
				// Checked again because the game_settings entry may not be an object or may be
				// empty.
				if(objectDict != null && objectDict.Count > 0)
				{
					// Create game settings object
					result = new GameSettings();

					// Set object members
					result.MusicEnabled = JsonUtils.DeserializeBoolParam(TAG_MUSIC, objectDict, false);
					// Each missing key becomes false.
					result.SoundEnabled = JsonUtils.DeserializeBoolParam(TAG_SOUND, objectDict, false);
					result.NotificationsEnabled = JsonUtils.DeserializeBoolParam(TAG_NOTIFICATIONS, objectDict, false);
					result.ChildMode = JsonUtils.DeserializeBoolParam(TAG_CHILD_MODE, objectDict, false);
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Transforms object to serialized string
		/// </summary>
		public virtual string Serialize()
		{
			// The output is flat, with no game_settings wrapper; Deserialize reads either form.
			return Serialize(this);
		}
		
		/// <summary>
		/// Transforms object to serialized string
		/// </summary>
		/// <param name="objectToSerialize">The object to serialize</param>
		public virtual string Serialize(GameSettings objectToSerialize)
		{
			// Returned json inline string
			string serializedString = null;
			
			// Construct result
			if(objectToSerialize != null)
			{
				// This memnber
				string thisItemLine = string.Empty;
				// Add member as pair key/value
				thisItemLine += "\"" + TAG_MUSIC + "\":\"" + objectToSerialize.MusicEnabled + "\",";
				// Booleans are written as the strings "True"/"False" that JsonUtils.DeserializeBoolParam reads.
				thisItemLine += "\"" + TAG_SOUND + "\":\"" + objectToSerialize.SoundEnabled + "\",";
				thisItemLine += "\"" + TAG_NOTIFICATIONS + "\":\"" + objectToSerialize.NotificationsEnabled + "\",";
				thisItemLine += "\"" + TAG_CHILD_MODE + "\":\"" + objectToSerialize.ChildMode + "\",";
				
				// Norlmalize comma
				// Remove last comma form json inline
				if(thisItemLine.Length > 0)
				{
					// Get last comma position
					if(thisItemLine.LastIndexOf(",").Equals(thisItemLine.Length - 1))
					{
						// Last character
						thisItemLine = thisItemLine.Remove(thisItemLine.Length - 1, 1);
					}
				}
				
				// Convert to json
				serializedString = "{" + thisItemLine + "}";
			}
			
			// Null only when the object passed in is null.
			return serializedString;
		}

		/// <summary>
		/// Validate the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		public virtual bool Validate(string key = "")
		{
			// Result
			bool isValid = true;

			// Every key passes; the key argument is not read.
			return isValid;
		}
	}
}

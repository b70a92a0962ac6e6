/*
 * Holds the player's profile and converts it to and from JSON: ids, currencies, lives, team, and
 * lists of character, achievement, inventory, booster and level records. Deserialize(string)
 * parses the text with MiniJSON and hands the resulting dictionary to the dictionary overload.
 * That overload accepts the fields either directly or wrapped under "player", and builds a new
 * instance. Serialize concatenates one JsonUtils fragment per field, drops a trailing comma and
 * wraps the result in braces.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace ElvaLia
{
	[Serializable]
	public class PlayerData : ISerializableObject<PlayerData>
	{
		#region Constantes, variables y propiedades privadas

		/// <summary>
		/// Wrapper key checked by the dictionary Deserialize; Serialize does not write it.
		/// </summary>
		public const string JSON_SECTION_TAG = "player";
		
		protected const string TAG_THIS = "player";
		/// <summary>
		/// These keys are shared by Serialize and Deserialize, so changing one stops previously
		/// saved text from matching that field.
		/// </summary>
		protected const string TAG_ID = "id";
		protected const string TAG_NAME = "name";
		protected const string TAG_SHORTNAME = "s_name";
		protected const string TAG_SOFTCOINS = "s_coins";
        protected const string TAG_HARDCOINS = "h_coins";
        protected const string TAG_LIVES = "lives";
		protected const string TAG_TEAM = "team";
		protected const string TAG_CHARACTERS = "chars";
		protected const string TAG_ACHIEVEMENTS = "achivs";
		protected const string TAG_INVENTORY = "inv";
        protected const string TAG_BOOSTERS = "boosters";
        protected const string TAG_LEVELS = "levels";

        #endregion

        #region Variables publicas

        public string Id;
		public string Name;
		public string ShortName;
		public float SoftCoins;
        public float HardCoins;
        public float Lives;
		public List<string> Team;
		public List<PlayerCharacterLevelData> Characters;
        public List<PlayerAchievementData> Achievements;
        public List<PlayerCollectibleItemData> Inventory;
        public List<PlayerBoosterData> Boosters;
        public List<PlayerLevelData> Levels;

        #endregion

        #region Constructor

        /// <summary>
        /// Strings start empty, and every list starts empty rather than null.
        /// </summary>
        public PlayerData ()
		{
            Id = string.Empty;
            Name = Id;
			ShortName = Name;
			SoftCoins = 0;
			HardCoins = 0;
			Lives = 0;
			Team = new List<string> ();
			Characters = new List<PlayerCharacterLevelData> ();
			Achievements = new List<PlayerAchievementData> ();
			Inventory = new List<PlayerCollectibleItemData> ();
            Boosters = new List<PlayerBoosterData> ();
            Levels = new List<PlayerLevelData>();
		}

		#endregion

		#region Implementación de ISerializableObject, Métodos de creación, serializado y deserializado a JSON

		/// <summary>
		/// Variante de deserialización que aplica sobre cadenas en lugar de referencias a objetos
		/// </summary>
		public virtual PlayerData Deserialize (string serializedObject)
		{
			// Returns null for a null or empty string. It also returns null when the JSON's top
			// level is not an object, because the as cast then yields null and the dictionary
			// overload rejects null.
			PlayerData data = null;
			if (!string.IsNullOrEmpty (serializedObject)) 
			{
				Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
				data = Deserialize (objectDict);
			}
			return data;
		}

		/// <summary>
		/// Implements deserializing a dictionary that holds data from a json structure. Takes the key "player" if present and assumes that the appended
		/// dictionary contains this data
		/// </summary>
		/// <param name="objectDict"></param>
		/// <returns></returns>
		public virtual PlayerData Deserialize (Dictionary<string, object> objectDict)
		{
			PlayerData data = null;
			
			// Solo si tenemos datos rellenamos opciones
			if (objectDict != null && objectDict.Count > 0)
			{
				// Entramos en la subestructura dentro de la que deben venir los datos que queremos 
				// capturar. 0. Si se utiliza el tronco del arbol no habria necesidad de meterse en la estructura
				if (objectDict.ContainsKey (PlayerData.JSON_SECTION_TAG))
				{
					// Both {"player":{"id":"a"}} and {"id":"a"} yield Id "a". If the "player"
					// value is not an object, the cast gives null and the check below returns
					// null.
					objectDict = objectDict [PlayerData.JSON_SECTION_TAG] as Dictionary<string, object>;
				}
				
				if (objectDict != null && objectDict.Count > 0)
				{
					// A new instance is built and returned; the instance this method is called on
					// is left unchanged.
					data = new PlayerData();
					
					data.Id = JsonUtils.DeserializeStringParam (TAG_ID, objectDict);
					data.Name = JsonUtils.DeserializeStringParam (TAG_NAME, objectDict);
					data.ShortName = JsonUtils.DeserializeStringParam (TAG_SHORTNAME, objectDict);
					// Coin and life counts are stored and read as floats.
					data.SoftCoins = JsonUtils.DeserializeFloatParam (TAG_SOFTCOINS, objectDict);
                    data.HardCoins = JsonUtils.DeserializeFloatParam(TAG_HARDCOINS, objectDict);
                    data.Lives = JsonUtils.DeserializeFloatParam (TAG_LIVES, objectDict);
					data.Team = JsonUtils.DeserializeStringListParam (TAG_TEAM, objectDict);
					data.Characters = JsonUtils.DeserializeListParam <PlayerCharacterLevelData> (TAG_CHARACTERS, objectDict, new PlayerCharacterLevelData());
					data.Achievements = JsonUtils.DeserializeListParam <PlayerAchievementData> (TAG_ACHIEVEMENTS, objectDict, new PlayerAchievementData());
					data.Inventory = JsonUtils.DeserializeListParam <PlayerCollectibleItemData> (TAG_INVENTORY, objectDict, new PlayerCollectibleItemData());
                    data.Boosters = JsonUtils.DeserializeListParam<PlayerBoosterData>(TAG_BOOSTERS, objectDict, new PlayerBoosterData());
                    data.Levels = JsonUtils.DeserializeListParam<PlayerLevelData>(TAG_LEVELS, objectDict, new PlayerLevelData());
                }
			}
			return data;
		}

		public virtual string Serialize ()
		{
			return Serialize (this);
		}

		public virtual string Serialize (PlayerData objectToSerialize)
		{
			// A null argument yields null rather than "{}".
			string serializedObject = null;
			if (objectToSerialize != null)
			{
				string serializedDataThis = string.Empty;
				
				serializedDataThis += JsonUtils.SerializeStringParam (TAG_ID, objectToSerialize.Id, true);
				serializedDataThis += JsonUtils.SerializeStringParam (TAG_NAME, objectToSerialize.Name, true);
				serializedDataThis += JsonUtils.SerializeStringParam (TAG_SHORTNAME, objectToSerialize.ShortName, true);
				serializedDataThis += JsonUtils.SerializeFloatParam (TAG_SOFTCOINS, objectToSerialize.SoftCoins, true);
                serializedDataThis += JsonUtils.SerializeFloatParam (TAG_HARDCOINS, objectToSerialize.HardCoins, true);
                serializedDataThis += JsonUtils.SerializeFloatParam (TAG_LIVES, objectToSerialize.Lives, true);
				serializedDataThis += JsonUtils.SerializeStringListParam (TAG_TEAM, objectToSerialize.Team, true);
				serializedDataThis += JsonUtils.SerializeListParam<PlayerCharacterLevelData> (TAG_CHARACTERS, objectToSerialize.Characters, true);
				serializedDataThis += JsonUtils.SerializeListParam<PlayerAchievementData> (TAG_ACHIEVEMENTS, objectToSerialize.Achievements, true);
				serializedDataThis += JsonUtils.SerializeListParam<PlayerCollectibleItemData> (TAG_INVENTORY, objectToSerialize.Inventory, true);
                serializedDataThis += JsonUtils.SerializeListParam<PlayerBoosterData>(TAG_BOOSTERS, objectToSerialize.Boosters, true);
                serializedDataThis += JsonUtils.SerializeListParam<PlayerLevelData>(TAG_LEVELS, objectToSerialize.Levels, true);

                // Only one trailing comma is removed, and only when the text ends with one. For
                // instance, text ending in "[]," ends in "[]" before the braces are added.
                if (serializedDataThis.Length > 0)
				{
					// Solo coger el separador de lista
					if (serializedDataThis.LastIndexOf (",").Equals (serializedDataThis.Length - 1))
					{
						serializedDataThis = serializedDataThis.Remove (serializedDataThis.Length - 1, 1);
					}
				}
				
				// The output is flat, with no "player" wrapper; Deserialize still reads it because
				// the wrapper lookup is optional.
				serializedObject = "{" + serializedDataThis + "}";
			}
			return serializedObject;
		}

		/// <summary>
		/// Valida los datos internos recolectados por la instancia para que sean razonables. Devuelve true si son validos sino false
		/// </summary>
		public virtual bool Validate(string levelId = "")
		{
			// Every instance passes, and levelId is not read.
			bool isValid = true;

			return isValid;
		}
		#endregion
    }
}

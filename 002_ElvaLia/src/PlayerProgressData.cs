using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

namespace ElvaLia
{
    /// <summary>
	/// PlayerProgressData on JSON serialization
	/// </summary>
	[Serializable]
    public class PlayerProgressData : ISerializableObject<PlayerProgressData>
    {

        #region Constantes, variables y propiedades privadas

        /// <summary>
        /// Public section tag. TAG_THIS, not this constant, is what Deserialize unwraps.
        /// </summary>
        public const string JSON_SECTION_TAG = "progress_data";
        protected const string TAG_THIS = "player_data";
        protected const string TAG_ID = "id";

        #endregion

        #region Variables publicas

        public string UserId;
        /// <summary>
        /// Levels is left null by the constructor and is never read or written by the JSON methods,
        /// so it never survives a save and load.
        /// </summary>
        public Dictionary<string, PlayerLevelData> Levels;

        #endregion

        #region Constructors

        /// <summary>
        /// UserId and Levels both start null.
        /// </summary>
        public PlayerProgressData()
        {
        }

        #endregion Constructors

        #region Implementación de ISerializableObject, Métodos de creación, serializado y deserializado a JSON 

        public virtual PlayerProgressData Deserialize(string serializedObject)
        {
            PlayerProgressData data = null;
            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                data = Deserialize(objectDict);
            }
            return data;
        }

        public virtual PlayerProgressData Deserialize(Dictionary<string, object> objectDict)
        {
            // Null for empty input, or when the "player_data" value is not a non-empty object.
            PlayerProgressData data = null;

            // Solo si tenemos datos rellenamos opciones
            if (objectDict != null && objectDict.Count > 0)
            {
                // Entramos en la subestructura dentro de la que deben venir los datos que queremos 
                // capturar. 0. Si se utiliza el tronco del arbol no habria necesidad de meterse en la estructura
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                if (objectDict != null && objectDict.Count > 0)
                {
                    data = new PlayerProgressData();

                    // Only the id is restored. Everything else in the object is ignored.
                    data.UserId = JsonUtils.DeserializeStringParam(TAG_ID, objectDict);
                }
            }
            return data;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        public virtual string Serialize(PlayerProgressData objectToSerialize)
        {
            string serializedObject = null;

            if (objectToSerialize != null)
            {
                string serializedDataThis = string.Empty;

                // Only UserId is written. The trailing comma is trimmed below, giving
                // "{\"id\":...}".
                serializedDataThis += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.UserId, true);

                if (serializedDataThis.Length > 0)
                {
                    // Solo coger el separador de lista
                    if (serializedDataThis.LastIndexOf(",").Equals(serializedDataThis.Length - 1))
                    {
                        serializedDataThis = serializedDataThis.Remove(serializedDataThis.Length - 1, 1);
                    }
                }

                serializedObject = "{" + serializedDataThis + "}";
            }
            return serializedObject;
        }

        /// <summary>
        /// Valida los datos internos recolectados por la instancia para que sean razonables. Devuelve true si son validos sino false
        /// </summary>
        public virtual bool Validate(string levelId = "")
        {
            // Always true.
            bool isValid = true;

            return isValid;
        }

        #endregion

    }
}

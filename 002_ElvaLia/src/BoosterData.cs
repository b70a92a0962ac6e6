using System;
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
    /// <summary>
    /// Clase BoosterData.
    /// </summary>
	[Serializable]
    public class BoosterData : DataObject, ISerializableObject<BoosterData>
    {
        #region Consts

        // JSON TAGS
        protected const string TAG_THIS = "booster";
        protected const string TAG_TYPE = "type";
        protected const string TAG_USES = "uses";
        protected const string TAG_PERCENTAGE = "percentage";
        protected const string TAG_QUANTITY = "quantity";
        /// <summary>
        /// Serialized with the key "time", while the field is named TimeDuration.
        /// </summary>
        protected const string TAG_TIME = "time";

        #endregion

        #region Members
				
		/// <summary>
		/// Define la finalidad de la mejora directamente como atributs. Definido en la clase BoosterConsts.
		/// </summary>
		public int Type;

		/// <summary>
		/// Indica de cuanto es la mejora a aplicar (si es aplicable). Solo si ApplyType es APPLY_TYPE_PERCENTAGE
		/// </summary>
		public float Percentage;

		/// <summary>
		/// Define la vida útil del booster. acepta valores en negativo y positivo. Se usa en caso de ser positivo al descontarse
		/// el personaje es kickeado. Si es negativo significa que no hay limites. Se descuenta por cada interval manager.
		/// </summary>
		public int Uses;

        /// <summary>
        /// Obtiene o asigna la cantidad de dinero que se ofrecerá por la compra de un determinado booster.
        /// </summary>
        public int Quantity;

        public float TimeDuration;

        #endregion

        #region ISerializable implementation
               
        /// <summary>
        /// Uses starts at 1 here, but Deserialize falls back to 0 when the "uses" key is absent, so
        /// the two defaults differ.
        /// </summary>
        public BoosterData()
        {
            this.Type = 0;
            this.Uses = 1;
            this.Percentage = 0;
            this.Quantity = 0;
            this.TimeDuration = 0;
        }

        /// <summary>
        /// A null or empty string yields a default instance rather than null, unlike
        /// AchievementData.
        /// </summary>
        public virtual BoosterData Deserialize(string serializedObject)
        {
            BoosterData boosterData = new BoosterData();

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
                boosterData = this.Deserialize(objectDict);
            }

            return boosterData;
        }

        /// <summary>
        /// Accepts either a bare booster object or one wrapped under "booster"; when the wrapper is
        /// present, the inner dictionary is used.
        /// </summary>
        public virtual BoosterData Deserialize(Dictionary<string, object> objectDict)
        {
            BoosterData boosterData = new BoosterData();

            if (objectDict != null && objectDict.Count > 0)
            {
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    // If the wrapped value is not a dictionary, the cast produces null and that
                    // null is passed on to the reads below.
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                // Replaces the default instance built above, so constructor defaults survive only
                // for an empty or null dictionary.
                boosterData = this.DeserializeDataObject<BoosterData>(objectDict);

                boosterData.Type = JsonUtils.DeserializeIntParam(TAG_TYPE, objectDict, 0);
                boosterData.Uses = JsonUtils.DeserializeIntParam(TAG_USES, objectDict, 0);
                boosterData.Quantity = JsonUtils.DeserializeIntParam(TAG_QUANTITY, objectDict, 0);
                boosterData.Percentage = JsonUtils.DeserializeFloatParam(TAG_PERCENTAGE, objectDict, (float)0);
                boosterData.TimeDuration = JsonUtils.DeserializeFloatParam(TAG_TIME, objectDict, (float)0);
            }

            return boosterData;
        }

        public virtual string Serialize()
        {
            return this.Serialize(this);
        }

        public virtual string Serialize(BoosterData objectToSerialize)
        {
            string serializedObject = string.Empty;

            if (objectToSerialize != null)
            {
                // The DataObject cast selects the base-class serializer for the shared fields
                // before the booster fields are appended.
                string baseSerialize = this.SerializeDataObject((DataObject)objectToSerialize);
                baseSerialize += JsonUtils.SerializeIntParam(TAG_TYPE, objectToSerialize.Type);
                baseSerialize += JsonUtils.SerializeIntParam(TAG_USES, objectToSerialize.Uses);
                baseSerialize += JsonUtils.SerializeIntParam(TAG_QUANTITY, objectToSerialize.Quantity);
                baseSerialize += JsonUtils.SerializeFloatParam(TAG_PERCENTAGE, objectToSerialize.Percentage);
                // TimeDuration is written, but Booster.ToData never sets it, so prefab exports
                // always write the constructor value 0.
                baseSerialize += JsonUtils.SerializeFloatParam(TAG_TIME, objectToSerialize.TimeDuration);
                
                if (baseSerialize.Length > 0)
                {
                    if (baseSerialize.LastIndexOf(",").Equals((baseSerialize.Length - 1)))
                    {
                        baseSerialize = baseSerialize.Remove(baseSerialize.Length - 1, 1);
                    }
                }

                serializedObject = "{" + baseSerialize + "}";
            }

            return serializedObject;
        }

        public bool Validate(string key = "")
        {
            bool isValid = true;
            return isValid;
        }
        #endregion
    }
}

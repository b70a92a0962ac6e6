using UnityEngine;
using System;

namespace ElvaLia
{
    /// <summary>
    /// Clase Booster.
    /// </summary>  
    public class Booster:DataComponent, ISerializableComponent<BoosterData>
    {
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

        #region ISerializableComponent Implemetation

        /// <summary>
        /// Empty constructor; field values come from the inspector or from FromData.
        /// </summary>
        public Booster()
        {
           
        }

        /// <summary>
        /// Explicitly converts 
        /// </summary>
        /// <returns>The data.</returns>
        public BoosterData ToData()
        {
            // ToDataObject may return null, in which case the booster fields are skipped and null
            // is returned.
            BoosterData boosterData = this.ToDataObject<BoosterData> (this.CreateDataInstance ());
            if (boosterData != null)
            {
                boosterData.Type = this.Type;
                boosterData.Uses = this.Uses;
                boosterData.Percentage = this.Percentage;
                boosterData.Quantity = this.Quantity;
            }
            return boosterData;
        }

        /// <summary>
        /// A null argument leaves the component untouched, including its base fields.
        /// </summary>
        public void FromData(BoosterData data)
        {
            if (data != null)
            {
                this.FromDataObject(data);
                this.Type = data.Type;
                this.Uses = data.Uses;
                this.Percentage = data.Percentage;
                this.Quantity = data.Quantity;
            }
        }

        public BoosterData CreateDataInstance()
        {
            BoosterData data = new BoosterData ();
            return data;
        }
        #endregion 
    }
}

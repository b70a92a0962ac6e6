using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Clase Achievement.  
    /// </summary>
    public class Achievement : DataComponent, ISerializableComponent<AchievementData>
    {
        #region Members

        /// <summary>
        /// Define la finalidad del mismo. Definido en la clase AchievementConsts.
        /// </summary>
        public int Type;

        /// <summary>
        /// Si el achievement es de tipo PRIZE, indica 
        /// el identificador del Prize. 
        /// </summary>
        public string PrizeId;
        #endregion


		#region ISerializableComponent implementation

		/// <summary>
		/// Copies the base DataObject fields through ToDataObject first, then the fields declared
		/// on this class.
		/// </summary>
		public AchievementData ToData ()
		{
			AchievementData AchievementData = this.ToDataObject<AchievementData> (this.CreateDataInstance ());

            AchievementData.Type = Type;
            AchievementData.PrizeId = PrizeId;

			return AchievementData;
		}

        /// <summary>
        /// Mirror of ToData: base fields come from FromDataObject, then Type and PrizeId are
        /// overwritten from the data.
        /// </summary>
        public void FromData(AchievementData data)
        {
            this.FromDataObject(data);

            Type = data.Type;
            PrizeId = data.PrizeId;
        }

        public AchievementData CreateDataInstance ()
		{
			return new AchievementData ();
		}
		#endregion
	}
}

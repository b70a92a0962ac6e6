/*
 * Models a win condition as a scene component and as a data record, with the same fields and JSON
 * format as the lose condition: Id, Type and Quantity, the numbers written as quoted strings and
 * read back with int.Parse. Unlike the lose condition, the component's methods are virtual, so
 * subclasses can change how data is copied.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	public class WinCondition : MonoBehaviour, ISerializableComponent<WinConditionData>
	{
		public string Id;
		[HideInInspector]
		public int Type;
		public int Quantity;

		#region Public methods
		public virtual WinConditionData ToData ()
		{
			WinConditionData data = CreateDataInstance ();
			
			data.Id = this.Id;
			data.Type = this.Type;
			data.Quantity = this.Quantity;
			
			return data;
		}
		
		public virtual void FromData (WinConditionData data)
		{
			if ( data != null ) {
				this.Id = data.Id;
				this.Type = data.Type;
				this.Quantity = data.Quantity;
			}
		}
		
		public virtual WinConditionData CreateDataInstance ()
		{
			return new WinConditionData();
		}
		#endregion
	}

	[System.Serializable]
	public class WinConditionData : ISerializableObject<WinConditionData>
	{
		#region Serialization Keys
		
		protected const string TAG_THIS						= "win_cond";
		protected const string TAG_ID                       = "id";
		protected const string TAG_TYPE						= "type";
		protected const string TAG_QUANTITY					= "qty";
		#endregion
		#region Data attributes
		public string Id;
		public int Type;
		public int Quantity;
		#endregion
		#region Constructors
		public WinConditionData ()
		{
			this.Id = string.Empty;
			this.Type = 0;
			// The default of 1 is kept only when the JSON has no qty key; a qty that fails to
			// parse becomes 0.
			this.Quantity = 1;
		}
		#endregion
		#region Serialization methods
		public virtual WinConditionData Deserialize(string serializedObject)
		{
			WinConditionData data = null;
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;
				data = Deserialize (objectDict);
			}
			return data;
		}
		public virtual WinConditionData Deserialize(Dictionary<string, object> objectDict)
		{
			WinConditionData data = null;
			if (objectDict != null && objectDict.Count > 0) {
				// Accepts the record wrapped under "win_cond" or bare; a non-object under that key
				// makes the result null.
				if (objectDict.ContainsKey (TAG_THIS)) {
					objectDict = objectDict [TAG_THIS] as Dictionary<string, object>;
				}
				if (objectDict != null && objectDict.Count > 0) {
					// Parse data
					data = new WinConditionData ();

					if (objectDict.ContainsKey (TAG_ID)) {
						data.Id = objectDict [TAG_ID] as string;
					}

					if (objectDict.ContainsKey (TAG_TYPE)) {
						try {
							// A non-string type value makes the as cast yield null, so int.Parse
							// throws and Type falls back to 0 after the exception is logged.
							data.Type = int.Parse (objectDict [TAG_TYPE] as string);
						} catch ( System.Exception ex ) {
							Debug.LogException( ex );
							data.Type = 0;
						}
					}
					if (objectDict.ContainsKey (TAG_QUANTITY)) {
						try {
							data.Quantity = int.Parse (objectDict [TAG_QUANTITY] as string);
						} catch ( System.Exception ex ) {
							Debug.LogException( ex );
							data.Quantity = 0;
						}
					}
				}
			}
			return data;
		}
        public virtual string Serialize ()
        {
            return Serialize(this);
        }
        public virtual string Serialize(WinConditionData objectToSerialize)
		{
			string serializedObject = null;
			
			if (objectToSerialize != null) {
				serializedObject = string.Empty;
				
                // Id "w1", Type 0 and Quantity 1 serialize as {"id":"w1","type":"0","qty":"1"}; an
                // empty Id drops the id pair.
                if (!string.IsNullOrEmpty(objectToSerialize.Id))
                {
                    serializedObject += "\"" + TAG_ID + "\":\"" + objectToSerialize.Id + "\",";
                }
                serializedObject += "\"" + TAG_TYPE + "\":\"" + objectToSerialize.Type + "\",";
                serializedObject += "\"" + TAG_QUANTITY + "\":\"" + objectToSerialize.Quantity + "\"";

                if (serializedObject.Length > 0)
                {
                    if (serializedObject.LastIndexOf(",").Equals(serializedObject.Length - 1))
                    {
                        serializedObject = serializedObject.Remove(serializedObject.Length - 1, 1);
                    }
                }

                serializedObject = "{" + serializedObject + "}";
			}

			return serializedObject;
		}
		#endregion
		
		#region Validation methods
		/// <summary>
		/// No checks are made; every record counts as valid.
		/// </summary>
		public virtual bool Validate (string key = "")
		{
			bool status = true;
			
			return status;
		}
		#endregion
	}
}

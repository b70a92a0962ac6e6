/*
 * Pairs a scene component holding an environment Id with a plain data class that converts that Id
 * to and from JSON text. ToData and FromData copy the Id between component and data object, and
 * the data class parses with MiniJSON and builds its JSON output by hand.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia {
	[System.Serializable]
	public class Environment : MonoBehaviour, ISerializableComponent<EnvironmentData> {

		public string Id = string.Empty;

		#region ISerializableComponent implementation
		public EnvironmentData ToData ()
		{
			EnvironmentData data = CreateDataInstance ();
			
			data.Id = this.Id;
			
			return data;
		}
		
		public void FromData (EnvironmentData data)
		{
			// A null data object leaves the current Id unchanged.
			if ( data != null ) {
				this.Id = data.Id;
			}
		}
		#endregion
		
		#region ISerializableComponent implementation
		public EnvironmentData CreateDataInstance ()
		{
			return new EnvironmentData();
		}
		#endregion
	}

	[System.Serializable]
	public class EnvironmentData : ISerializableObject<EnvironmentData>
	{
		#region Serialization Keys
		
		protected const string TAG_THIS						= "env";
		protected const string TAG_ID                       = "id";
		
		#endregion
		#region Data attributes
		public string Id = string.Empty;
		#endregion
		#region Constructors
		public EnvironmentData ()
		{
			this.Id = string.Empty;
		}
		#endregion
		#region Serialization methods
		public virtual EnvironmentData Deserialize(string serializedObject)
		{
			EnvironmentData data = null;
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;
				data = Deserialize (objectDict);
			}
			return data;
		}
		public virtual EnvironmentData Deserialize(Dictionary<string, object> objectDict)
		{
			EnvironmentData data = null;
			if (objectDict != null && objectDict.Count > 0) {
				// Accepts a payload wrapped under "env" as well as a bare one; if the "env" value
				// is not an object, the cast gives null and the method returns null.
				if (objectDict.ContainsKey (TAG_THIS)) {
					objectDict = objectDict [TAG_THIS] as Dictionary<string, object>;
				}
				if (objectDict != null && objectDict.Count > 0) {
					// Parse data
					data = new EnvironmentData ();
					
					if (objectDict.ContainsKey (TAG_ID)) {
						// A non-string id value becomes null through the as cast.
						data.Id = objectDict [TAG_ID] as string;
					}
				}
			}
			return data;
		}
        public virtual string Serialize ()
        {
            return Serialize(this);
        }
        public virtual string Serialize(EnvironmentData objectToSerialize)
		{
			string serializedObject = null;
			
			if (objectToSerialize != null) {
				serializedObject = string.Empty;
				
                // An empty Id is left out, so Id "forest" gives {"id":"forest"} while an empty Id
                // gives {}; the output is never wrapped under "env", which Deserialize accepts as
                // the bare form.
                if (!string.IsNullOrEmpty(objectToSerialize.Id))
                {
                    serializedObject += "\"" + TAG_ID + "\":\"" + objectToSerialize.Id + "\"";
                }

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
		/// No checks are made; every instance counts as valid.
		/// </summary>
		public virtual bool Validate (string key = "")
		{
			bool status = true;
			
			return status;
		}
		#endregion
	}
}

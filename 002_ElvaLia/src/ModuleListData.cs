/*
 * Keeps module data keyed by id and converts it to and from JSON with MiniJSON under the "modules"
 * key. Deserialize accepts the list either at top level or nested one level deep under the same
 * key. Serialize writes the non-null values as a list under that key.
 */
using System.Collections.Generic;

namespace ElvaLia
{
	[System.Serializable]
	public class ModuleListData : ISerializableObject<ModuleListData>
	{
		public const string JSON_SECTION_TAG = "modules"; 
		
		// *** Static properties/methods **********************************************************
		// tag to look for the element in json string
		protected const string TAG_THIS = "modules";

		// *** Public properties ******************************************************************
		public Dictionary<string, ModuleData> Modules;

		// *** Protected properties ***************************************************************

		// *** Public methods *********************************************************************

		
		public ModuleListData()
		{
			// The constructor creates the dictionary so callers and Serialize never see it null.
			this.Modules = new Dictionary<string, ModuleData>();
		}


		/// <summary>
		/// Deserialize the specified serializedObject.
		/// </summary>
		/// <param name="serializedObject">Serialized object.</param>
		public virtual ModuleListData Deserialize (string serializedObject)
		{
			ModuleListData result = null;
			if (!string.IsNullOrEmpty(serializedObject))
			{
				// Input that is not a JSON object gives a null dictionary, and the overload then
				// returns null.
				Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				result = this.Deserialize(dictionary);
			}

			return result;
		}

		/// <summary>
		/// Deserializes from the dictionary.
		/// </summary>
		/// <returns><c>true</c>, if dictionary was deserialized, <c>false</c> otherwise.</returns>
		/// <param name="objectDict">Object dict.</param>
		public virtual ModuleListData Deserialize (Dictionary<string, object> objectDict)
		{
			ModuleListData result = null;
			if (objectDict != null && objectDict.Count > 0)
			{
				List<object> dbList = null;
				// Unwraps the nested form, for example {"modules":{"modules":[...]}}, before
				// reading the list.
				if (objectDict.ContainsKey(TAG_THIS) && objectDict[TAG_THIS] is Dictionary<string, object>)
				{
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}

				if (objectDict.ContainsKey(TAG_THIS))
				{
					dbList = objectDict[TAG_THIS] as List<object>;
					if (dbList != null && dbList.Count > 0)
					{
						// Fills a fresh instance, not this one. A missing or empty list returns
						// null rather than an empty instance.
						result = new ModuleListData();
						foreach(object objInDB in dbList)
						{
							Dictionary<string, object> dic = objInDB as Dictionary<string, object>;
							ModuleData data = new ModuleData().Deserialize(dic);
							// A later entry with the same Id overwrites the earlier one.
							result.Modules[data.Id] = data;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Serialize this instance.
		/// </summary>
		public virtual string Serialize ()
		{
			string result = this.Serialize (this);

			return result;
		}

		/// <summary>
		/// Serialize the specified objectToSerialize.
		/// </summary>
		/// <param name="objectToSerialize">Object to serialize.</param>
		public virtual string Serialize (ModuleListData objectToSerialize)
		{
			string result = null;
			// dbObject
			if (objectToSerialize != null)
			{
				string strSerializedElement = string.Empty;

				// dbList
				if (objectToSerialize.Modules != null && objectToSerialize.Modules.Count > 0)
				{
					List<ModuleData> dbList = new List<ModuleData>();
					
					foreach (string key in objectToSerialize.Modules.Keys)
					{
						ModuleData data = objectToSerialize.Modules[key];
						if (data != null)
						{
							dbList.Add(data);
						}
					}
					
					strSerializedElement += JsonUtils.SerializeListParam<ModuleData>(TAG_THIS, dbList, true);
				}
				
				if (strSerializedElement.Length > 0)
				{
					// Strips a trailing comma that the list serializer may leave at the end.
					if (strSerializedElement.LastIndexOf(",").Equals(strSerializedElement.Length-1))
					{
						strSerializedElement = strSerializedElement.Remove(strSerializedElement.Length-1,1);
					}
				}
					
				// With no modules the output is just "{}".
				result = "{"+strSerializedElement+"}";
			}
			
			return result;
		}

		/// <summary>
		/// Validate this instance.
		/// </summary>
		public virtual bool Validate (string key = "")
		{
			// Accepts every instance, and the key is not read.
			bool result = true;

			return result;
		}
	}
}

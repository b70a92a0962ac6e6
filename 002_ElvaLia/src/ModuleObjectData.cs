/*
 * Holds one module object's Id, prefab path and constraint setting and converts it to and from
 * JSON. Deserialize parses text with MiniJSON into a dictionary, unwraps a module_object entry if
 * present, and reads the id, setting and path keys through JsonUtils; Serialize writes the same
 * three keys into one object. The Prefab property asks the game's InstantiateManager for an object
 * keyed by Id and loaded from under ModuleObjects/. Validate checks that Id, Setting and
 * PrefabPath are filled and no prefab reference is held, and CompareTo orders entries by Id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace ElvaLia
{
	[System.Serializable]
	public class ModuleObjectData : ISerializableObject<ModuleObjectData>, IComparable
	{
		#region constants
		
		/// <summary>
		/// Prefix joined to PrefabPath to form the load path: a PrefabPath of "Rocks/Big" gives
		/// "ModuleObjects/Rocks/Big".
		/// </summary>
		public const string MODULE_OBJECT_RES_PATH = "ModuleObjects/";
		
		/// <summary>
		/// Wrapper key that Deserialize unwraps when present; Serialize does not write it.
		/// </summary>
		protected const string TAG_THIS = "module_object";

		protected const string TAG_ID = "id";
		protected const string TAG_MODULE_OBJECT_SETTING = "mod_obj_setting";

        protected const string TAG_PATH = "path";
		

		#endregion
		
		#region fields and properties
		
		public string Id;
        public string PrefabPath;

		public ModuleObjectSetting Setting;
		
		/// <summary>
		/// Cleared by UnloadPrefab, and Validate reports the entry invalid while it is set; the
		/// Prefab getter below does not write to it.
		/// </summary>
		protected ModuleObject _prefab;
		#endregion

        #region constructors
		
		public ModuleObjectData()
		{
			this.Id = string.Empty;
			this.Setting = new ModuleObjectSetting();
            this.PrefabPath = string.Empty;
		}
		#endregion

		#region methods

		public void UnloadPrefab()
		{
			_prefab = null;
		}

		public ModuleObject Prefab
		{
			get
			{					
				// Each read calls GetObject again with Id as the key and the prefixed path, so
				// what comes back is decided by that manager, not by _prefab.
				return GameManager.Instance.InstantiateManager.GetObject<ModuleObject>(this.Id, MODULE_OBJECT_RES_PATH + this.PrefabPath);			
			}			
		}


		#region de / serialization
		
		public virtual ModuleObjectData Deserialize(string serializedObject)
		{
			ModuleObjectData deserializedObject = null;
			
			if(!string.IsNullOrEmpty(serializedObject))
			{
				// Text whose root is not a JSON object becomes null through the as cast, and the
				// dictionary overload then returns null.
				Dictionary<string, object> deserializedDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				
				deserializedObject = Deserialize(deserializedDict);
			}
			
			return deserializedObject;
		}
		
		
		public virtual ModuleObjectData Deserialize(Dictionary<string, object> objectDict)
		{
			ModuleObjectData deserializedData = null;
			
			if(objectDict != null && objectDict.Count > 0)
			{
				// get 'this' data if present (used when the dict is the generic container)
				if(objectDict.ContainsKey(TAG_THIS))
				{
					// If the wrapped value is not an object, objectDict becomes null and the
					// method returns null. For {"module_object":{"id":"a"}} the inner object is
					// read, giving Id "a".
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;						
				}
				
				if(objectDict != null && objectDict.Count > 0 )
				{
					deserializedData = new ModuleObjectData ();
					// Empty strings and a new ModuleObjectSetting are passed as the fallback
					// values for the three keys.
					deserializedData.Id = JsonUtils.DeserializeStringParam (TAG_ID, objectDict, string.Empty);
					deserializedData.Setting = JsonUtils.DeserializeSerializableParam<ModuleObjectSetting> (TAG_MODULE_OBJECT_SETTING, objectDict, new ModuleObjectSetting(), null);
					deserializedData.PrefabPath = JsonUtils.DeserializeStringParam (TAG_PATH, objectDict, string.Empty);
				}
				

			}
			
			return deserializedData;
		}	
		
		public virtual string Serialize()
		{
			return Serialize (this);
		}
		
		public virtual string Serialize (ModuleObjectData objectToSerialize)
		{
			string serializedData = null;
			
			if(objectToSerialize != null)
			{
				string serializedParams = string.Empty;
				
				serializedParams += JsonUtils.SerializeStringParam (TAG_ID, objectToSerialize.Id, true);	
				serializedParams += JsonUtils.SerializeSerializableParam<ModuleObjectSetting>
					(TAG_MODULE_OBJECT_SETTING, objectToSerialize.Setting, true);
				serializedParams += JsonUtils.SerializeStringParam (TAG_PATH, objectToSerialize.PrefabPath, true);	
					
				// The three parameters are concatenated in order; if the text ends with a comma,
				// that comma is removed before the braces close it.
				if(serializedParams.Length > 0)
				{
					if(serializedParams.LastIndexOf (",").Equals (serializedParams.Length - 1))
					{
						serializedParams = serializedParams.Remove (serializedParams.Length - 1, 1);
					}
				}
				
				serializedData = "{" + serializedParams + "}";
			}

			return serializedData;
		}
		
		
		#endregion
		
		
		public virtual bool Validate(string key = "")
		{
			// Every check runs and logs its own warning, so one call can report several problems;
			// the result is true only if none failed.
			bool valid = true;
			
			// Id is necessary in all Module Objects
			if(string.IsNullOrEmpty (Id))
			{
				Debug.LogWarning("[ModuleObjectData] Module Object Id is null or empty " + Deserialize (Serialize ()));
				valid = false;
			}
			
			// Settings are not null
			if(Setting == null)
			{
				Debug.LogWarning("[ModuleObjectData] Module Object " + Id + ": Setting is null");
				valid = false;
			}
			else if(!Setting.Validate (Id))
			{
				// setting obj is not valid
				Debug.LogWarning("[ModuleObjectData] Module Object " + Id + ": Setting is not valid");
				valid = false;
			}
			
			
			// Prefab is not loaded
			if(_prefab != null)
			{
				Debug.LogWarning("[ModuleObjectData] Module Object " + Id + ": prefab is not null");
				valid = false;
			}

            // Prefab path is not null
            if (string.IsNullOrEmpty(PrefabPath))
            {
                Debug.LogWarning("[ModuleObjectData] Module Object " + Id + ": PrefabPath null or empty ");
                valid = false;
            }
			
			
			return valid;
		}
		
		
		public int CompareTo(object other)
		{
			int comparedValue = 0;   
			
			if(other is ModuleObjectData)
			{
				ModuleObjectData otherData = (ModuleObjectData)other;
				string otherDataId = otherData.Id;
			
				// An empty Id on the other entry makes this one compare greater, and an empty Id
				// here makes this one smaller, so entries without an Id sort first.
				if (string.IsNullOrEmpty(otherDataId))
				{
					comparedValue = 1;
				}

				else if (string.IsNullOrEmpty(Id))
				{
					comparedValue = -1;
				} 
				
				else 
				{
					// With both Ids present the order is that of string.CompareTo, which is
					// culture-sensitive.
					comparedValue = Id.CompareTo(otherDataId);
				}				
			}
			else
			{
				// Any other object, null included, compares as 1, placing this entry after it.
				comparedValue = 1;
			}
            
			return comparedValue;
		}
		#endregion
	}
}

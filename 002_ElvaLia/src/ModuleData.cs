/*
 * Describes a module with an id, a prefab path under Resources/Modules and a nested
 * ModuleSettingData. It goes to and from JSON through MiniJSON, checks itself in Validate, and
 * loads its prefab lazily and caches it. Modules sort by Id. Serialize leaves out empty fields,
 * and Deserialize keeps the constructor defaults for any key it does not find, so the two stay
 * consistent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

namespace ElvaLia
{
    [Serializable]
    public class ModuleData : ISerializableObject<ModuleData>, IComparable<ModuleData>
    {
        #region CONSTANTS
            public const string MODULE_RES_PATH = "Modules/";

            protected const string TAG_THIS = "module";
            protected const string TAG_ID = "id";
            protected const string TAG_MODULE_SETTING = "module_setting";
            protected const string TAG_PATH = "path";
        #endregion
        #region MEMBERS
            public string Id;                                               // Module Id
            public string PrefabPath;
            public ModuleSettingData Setting;

            /// <summary>
            /// Filled by the Prefab getter and cleared by UnloadPrefab.
            /// </summary>
            protected Module _prefab;
         #endregion // MEMBERS

        #region CONSTRUCTOR
            /// <summary>
            /// Non-null defaults, so Setting exists right after construction.
            /// </summary>
            public ModuleData()
            {
                Id = string.Empty;
                PrefabPath = string.Empty;
                Setting = new ModuleSettingData();
            }
        #endregion // CONSTRUCTOR

        #region METHODS

            /// <summary>
            /// Returns 1 when other or other.Id is null, and -1 when only this Id is null;
            /// otherwise it compares the Id strings. Example: "a" against "b" gives a negative
            /// value.
            /// </summary>
            public int CompareTo(ModuleData other)
            {
                int comparison = 0;
                if (other != null && other.Id != null)
                {
                    if (Id != null)
                    {
                        comparison = Id.CompareTo(other.Id);
                    }
                    else
                    {
                        comparison = -1;
                    }
                }
                else
                {
                    comparison = 1;
                }
                return comparison;
            }
        #endregion // METHODS

        #region SERIALIZATION
            public virtual ModuleData Deserialize(string serializedObject)
            {
                ModuleData newObject = null;

                if(!string.IsNullOrEmpty(serializedObject))
                {
                    var objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
                    newObject = Deserialize(objectDict);
                }

                return newObject;
            }

            /// <summary>
            /// Accepts {"module":{...}} or the bare object. A missing id or path keeps the empty
            /// string. When the module_setting key is present, Setting becomes whatever
            /// ModuleSettingData.Deserialize returns for that nested value.
            /// </summary>
            public virtual ModuleData Deserialize(Dictionary<string, object> objectDict)
            {
                ModuleData newObject = null;

                if(objectDict != null && objectDict.Count > 0)
                {
                    if (objectDict.ContainsKey(TAG_THIS))
                    {
                        objectDict = objectDict[TAG_THIS] as Dictionary<string,object>;
                    }

                    if(objectDict != null && objectDict.Count > 0)
                    {
                        newObject = new ModuleData();

                        if (objectDict.ContainsKey(TAG_ID))
                        {
                            newObject.Id = objectDict[TAG_ID] as string;
                        }

                        if (objectDict.ContainsKey(TAG_MODULE_SETTING))
                        {
                            newObject.Setting = new ModuleSettingData().Deserialize(objectDict[TAG_MODULE_SETTING] as Dictionary<string, object>);
                        }

                        if(objectDict.ContainsKey(TAG_PATH))
                        {
                            newObject.PrefabPath = objectDict[TAG_PATH] as string;
                        }
                    }
                }

                return newObject;
            }

            public virtual string Serialize()
            {
                return Serialize(this);
            }

            /// <summary>
            /// Example: Id "a" and path "p" give {"id":"a","module_setting":&lt;setting
            /// JSON&gt;,"path":"p"}. The setting is embedded as an object, not a string, which
            /// matches the dictionary cast in Deserialize.
            /// </summary>
            public virtual string Serialize(ModuleData objectToSerialize)
            {
                string data = null;

                if(objectToSerialize != null)
                {
                    string internalData = string.Empty;

                    if(!string.IsNullOrEmpty(objectToSerialize.Id))
                    {
                        internalData += "\"" + TAG_ID + "\":\"" + objectToSerialize.Id + "\",";
                    }

                    if(objectToSerialize.Setting != null)
                    {
                        internalData += "\"" + TAG_MODULE_SETTING + "\":" + objectToSerialize.Setting.Serialize() + ",";
                    }

                    if(!string.IsNullOrEmpty(objectToSerialize.PrefabPath))
                    {
                        // The path is written last with no comma. When it is empty, the check
                        // below strips the comma left after the setting.
                        internalData += "\"" + TAG_PATH + "\":\"" + objectToSerialize.PrefabPath + "\"";
                    }

                    if(internalData.Length > 0)
                    {
                        if(internalData.LastIndexOf(",").Equals(internalData.Length - 1))
                        {
                            internalData = internalData.Remove(internalData.Length-1, 1);
                        }
                    }

                    data = "{" + internalData + "}";
                }

                return data;
            }

            /// <summary>
            /// Logs each problem without stopping at the first, so one call reports them all; the
            /// key is not used. The missing-id message builds a round-tripped copy through
            /// Serialize and Deserialize for its text.
            /// </summary>
            public virtual bool Validate(string key = "")
            {
                bool valid = true;

                // Id
                if(string.IsNullOrEmpty(Id))
                {
                    Debug.LogWarning("[ModuleData] Module Id is null or empty " + Deserialize(Serialize()));
                    valid = false;
                }

                if(Setting == null)
                {
                    Debug.LogWarning("[ModuleData] Module " + Id + ": Setting is null");
                    valid = false;
                }
                else
                {
                    if(!Setting.Validate(Id))
                    {
                        Debug.LogWarning("[ModuleData] Module " + Id + ": Setting is not valid");
                        valid = false;
                    }
                }


                // Prefab
                if(_prefab != null)
                {
                    Debug.LogWarning("[ModuleData] Module " + Id + ": prefab is not null");
                    valid = false;
                }
                if(string.IsNullOrEmpty(PrefabPath))
                {
                    Debug.LogWarning("[ModuleData] Module " + Id + ": PrefabPath null or empty ");
                    valid = false;
                }

                return valid;
            }
        #endregion // SERIALIZATION

        #region ACCESSORS

            /// <summary>
            /// Drops the cached reference; the next Prefab access loads it again.
            /// </summary>
            public void UnloadPrefab()
            {
                _prefab = null;
            }
            
            /// <summary>
            /// Loads "Modules/" + PrefabPath on first access and caches it. If nothing is found it
            /// returns null, and because null is not cached, the next access tries again.
            /// </summary>
            public Module Prefab 
            {
                get
                {
                    if(_prefab == null)
                    {
                        _prefab = Resources.Load<Module>(MODULE_RES_PATH+PrefabPath);
                    }

                    return _prefab;
                }
            }
        #endregion
    }
}

/*
 * Marks a connection point on a module by lane, height and depth, with a left/right flag. Anchors
 * sort by index and go to and from a flat JSON object through MiniJSON. Serialize writes the
 * numbers as quoted strings and the flag as a bare boolean, and Deserialize expects exactly those
 * forms, so the two must change together. GetAnchorPosition converts lane units to a world offset
 * using the current game mode's track width, and reads a Z of -1 as the far end of the module.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ElvaLia
{
    [Serializable]
    public class ModuleAnchorPoint : ISerializableObject<ModuleAnchorPoint>, System.IComparable
    {
        #region CONTANTS
            /// <summary>
            /// TAG_THIS is used only to unwrap an anchor object nested under that key.
            /// </summary>
            protected const string TAG_THIS = "anchor";
            protected const string TAG_INDEX = "idx";
            protected const string TAG_LANE = "lane";
            protected const string TAG_Y = "y";
            protected const string TAG_Z = "z";
            protected const string TAG_IS_LEFT_ANCHOR = "left";
        #endregion
        #region MEMBERS

            public int AnchorPointIndex; // unique identifier of the anchor point
            public int AnchorPointLane;
            public int AnchorPointY;
            /// <summary>
            /// -1 means "at the end of the module"; GetAnchorPosition and the gizmos in Module
            /// resolve it.
            /// </summary>
            public int AnchorPointZ = -1;

            public bool IsLeftAnchor = true; // is used to get anchor sequentially, in order to match left and right anchor
        #endregion // MEMBERS

        #region CONSTRUCTORS
            public ModuleAnchorPoint()
            {
                AnchorPointIndex = 0;
                AnchorPointLane = 0;
                AnchorPointY = 0;
                AnchorPointZ = -1;

                IsLeftAnchor = true;
            }
        #endregion // CONSTRUCTORS

        #region METHODS
            /// <summary>
            /// Sorts by AnchorPointIndex, lowest first. Against null or a non-anchor, this anchor
            /// counts as greater and returns 1.
            /// </summary>
            public int CompareTo(object other)
            {
                int comparison = 0;

                if(other != null && other is ModuleAnchorPoint)
                {
                    ModuleAnchorPoint otherAnchor = (ModuleAnchorPoint)other;
                    comparison = AnchorPointIndex.CompareTo(otherAnchor.AnchorPointIndex);
                }
                else
                {
                    comparison = 1;
                }

                return comparison;
            }
        #endregion // METHODS

        #region SERIALIZATION
            /// <summary>
            /// A null or empty string gives null, and so does text that does not parse to a JSON
            /// object.
            /// </summary>
            public virtual ModuleAnchorPoint Deserialize(string serializedObject)
            {
                ModuleAnchorPoint newObject = null;

                if(!string.IsNullOrEmpty(serializedObject))
                {
                    var objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
                    newObject = Deserialize(objectDict);
                }

                return newObject;
            }

            public virtual ModuleAnchorPoint Deserialize(Dictionary<string, object> objectDict)
            {
                ModuleAnchorPoint newObject = null;

                // Accepts either {"anchor":{...}} or the bare object; an empty inner object gives
                // null.
                if(objectDict != null && objectDict.Count > 0)
                {
                    if (objectDict.ContainsKey(TAG_THIS))
                    {
                        objectDict = objectDict[TAG_THIS] as Dictionary<string,object>;
                    }

                    if(objectDict != null && objectDict.Count > 0)
                    {
                        newObject = new ModuleAnchorPoint();

                        if (objectDict.ContainsKey(TAG_INDEX))
                        {
                            try
                            {
                                // Each number must be stored as a string. A JSON number makes the
                                // "as string" cast null, so int.Parse throws, the exception is
                                // logged, and the default is used. Example: "2" gives 2, while 2
                                // gives 0 plus a log entry.
                                newObject.AnchorPointIndex = int.Parse(objectDict[TAG_INDEX] as string);
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                                newObject.AnchorPointIndex = 0;
                            }
                        }

                        if (objectDict.ContainsKey(TAG_LANE))
                        {
                            try
                            {
                                newObject.AnchorPointLane = int.Parse(objectDict[TAG_LANE] as string);
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                                newObject.AnchorPointLane = 0;
                            }
                        }

                        if (objectDict.ContainsKey(TAG_Y))
                        {
                            try
                            {
                                newObject.AnchorPointY = int.Parse(objectDict[TAG_Y] as string);
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                                newObject.AnchorPointY = 0;
                            }
                        }

                        if (objectDict.ContainsKey(TAG_Z))
                        {
                            try
                            {
                                // On failure Z goes back to -1, which keeps its "module end"
                                // meaning.
                                newObject.AnchorPointZ = int.Parse(objectDict[TAG_Z] as string);
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                                newObject.AnchorPointZ = -1;
                            }
                        }

                        if (objectDict.ContainsKey(TAG_IS_LEFT_ANCHOR))
                        {
                            try
                            {
                                // The value must be a real JSON boolean; the string "true" fails
                                // the cast and the flag falls back to true.
                                newObject.IsLeftAnchor = (bool)objectDict[TAG_IS_LEFT_ANCHOR];

                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                                newObject.IsLeftAnchor = true;
                            }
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
            /// Example: index 1, lane 2 and defaults give
            /// {"idx":"1","lane":"2","y":"0","z":"-1","left":true}. The output is not wrapped under
            /// TAG_THIS, and Deserialize accepts that form. A null argument gives null.
            /// </summary>
            public virtual string Serialize(ModuleAnchorPoint objectToSerialize)
            {
                string data = null;

                if(objectToSerialize != null)
                {
                    string internalData = string.Empty;

                    //---INDEX---
                    internalData += "\"" + TAG_INDEX + "\":\"" + objectToSerialize.AnchorPointIndex + "\",";

                    //---LANE
                    internalData += "\"" + TAG_LANE + "\":\"" + objectToSerialize.AnchorPointLane + "\",";

                    //---Y---
                    internalData += "\"" + TAG_Y + "\":\"" + objectToSerialize.AnchorPointY + "\",";

                    //---Z---
                    internalData += "\"" + TAG_Z + "\":\"" + objectToSerialize.AnchorPointZ + "\",";

                    //---Is Left Anchor---
                    internalData += "\"" + TAG_IS_LEFT_ANCHOR + "\":" + objectToSerialize.IsLeftAnchor.ToString().ToLower() + ",";

                    if(internalData.Length > 0)
                    {
                        // Strips the comma that the last field always leaves behind.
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
            /// Checks only index and lane, and each must be zero or more; Y, Z and the key are not
            /// used.
            /// </summary>
            public virtual bool Validate(string key = "")
            {
                bool valid = true;

                // ANCHOR INDEX
                if(AnchorPointIndex < 0)
                {
                    Debug.LogWarning("[ModuleAnchorPoint] The Anchor Index is incorrect. It must be > 0.");
                    valid = false;
                }

                // ANCHOR LANE
                if(AnchorPointLane < 0)
                {
                    Debug.LogWarning("[ModuleAnchorPoint] The Anchor Lane is incorrect. It must be > 0");
                    valid = false;
                }

                return valid;
            }
        #endregion // SERIALIZATION

        #region TYPES
        /// <summary>
        /// Example: lane 2, width 3, Y 1 and Z -1 with a module length of 120 give (6, 1, 120). The
        /// resolved length is written back into AnchorPointZ, so later calls use it instead of -1.
        /// Requires GameManager.Instance.CurrentGameMode.
        /// </summary>
        public virtual Vector3 GetAnchorPosition(ModuleData moduleData)
        {
            Vector3 position = Vector3.zero;

            float laneW = GameManager.Instance.CurrentGameMode.TrackWidth;
            if(AnchorPointZ == -1)
            {
                AnchorPointZ = (int)moduleData.Setting.ModuleLength;
            }
            position = new Vector3(AnchorPointLane * laneW, AnchorPointY, AnchorPointZ);

            return position;
        }
        #endregion // TYPES
    }
}

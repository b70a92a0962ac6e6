/*
 * Models a lose condition twice: as a scene component (Id, a Type hidden from the Inspector, and a
 * Quantity) and as a data record that converts to and from JSON. ToData and FromData copy the
 * three fields across. The data class parses with MiniJSON and writes its JSON by hand, storing
 * Type and Quantity as quoted strings that the parser reads back with int.Parse.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
    [System.Serializable]
    public class LoseCondition : MonoBehaviour, ISerializableComponent<LoseConditionData>
    {
        public string Id;
        /// <summary>
        /// Kept out of the Inspector; FromData sets it from the record.
        /// </summary>
        [HideInInspector]
        public int Type;
        public int Quantity;

        #region ISerializableComponent implementation
        public LoseConditionData ToData()
        {
            LoseConditionData data = CreateDataInstance();

            data.Id = this.Id;
            data.Type = this.Type;
            data.Quantity = this.Quantity;

            return data;
        }

        public void FromData(LoseConditionData data)
        {
            // Null data leaves the fields as they are.
            if (data != null)
            {
                this.Id = data.Id;
                this.Type = data.Type;
                this.Quantity = data.Quantity;
            }
        }
        #endregion

        #region ISerializableComponent implementation
        public LoseConditionData CreateDataInstance()
        {
            return new LoseConditionData();
        }
        #endregion
    }

    [System.Serializable]
    public class LoseConditionData : ISerializableObject<LoseConditionData>
    {
        #region Serialization Keys

        protected const string TAG_THIS = "lose_cond";
        protected const string TAG_ID = "id";
        protected const string TAG_TYPE = "type";
        protected const string TAG_QUANTITY = "qty";
        #endregion
        #region Data attributes
        public string Id;
        public int Type;
        public int Quantity;
        #endregion
        #region Constructors
        public LoseConditionData()
        {
            this.Id = string.Empty;
            this.Type = 0;
            // A new record counts once by default; this value survives parsing only when the JSON
            // has no qty key.
            this.Quantity = 1;
        }
        #endregion
        #region Serialization methods
        public virtual LoseConditionData Deserialize(string serializedObject)
        {
            LoseConditionData data = null;
            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
                data = Deserialize(objectDict);
            }
            return data;
        }
        public virtual LoseConditionData Deserialize(Dictionary<string, object> objectDict)
        {
            LoseConditionData data = null;
            if (objectDict != null && objectDict.Count > 0)
            {
                // Accepts the record wrapped under "lose_cond" or bare; a non-object under that
                // key makes the result null.
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }
                if (objectDict != null && objectDict.Count > 0)
                {
                    // Parse data
                    data = new LoseConditionData();

                    if (objectDict.ContainsKey(TAG_ID))
                    {
                        data.Id = objectDict[TAG_ID] as string;
                    }

                    if (objectDict.ContainsKey(TAG_TYPE))
                    {
                        try
                        {
                            // The value must be a JSON string: a bare number or other non-string
                            // makes the as cast yield null, int.Parse throws, and the exception is
                            // logged with Type set to 0.
                            data.Type = int.Parse(objectDict[TAG_TYPE] as string);
                        }
                        catch (System.Exception ex)
                        {
                            Debug.LogException(ex);
                            data.Type = 0;
                        }
                    }
                    if (objectDict.ContainsKey(TAG_QUANTITY))
                    {
                        try
                        {
                            data.Quantity = int.Parse(objectDict[TAG_QUANTITY] as string);
                        }
                        catch (System.Exception ex)
                        {
                            Debug.LogException(ex);
                            // A bad qty gives 0, not the default of 1: "3" parses to 3, while an
                            // unquoted 3 or "x" logs an exception and leaves 0.
                            data.Quantity = 0;
                        }
                    }
                }
            }
            return data;
        }
        public virtual string Serialize()
        {
            return Serialize(this);
        }
        public virtual string Serialize(LoseConditionData objectToSerialize)
        {
            string serializedObject = null;

            if (objectToSerialize != null)
            {
                serializedObject = string.Empty;

                // Id is written only when non-empty, while Type and Quantity are always written,
                // so Type 2, Quantity 5 and no Id give {"type":"2","qty":"5"}.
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
        public virtual bool Validate(string key = "")
        {
            bool status = true;

            return status;
        }
        #endregion
    }

}

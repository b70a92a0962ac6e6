/*
 * Serializable win condition data that adds a valid enemy type list, read and written as an int
 * list under "valid_enemies" next to the base fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    [Serializable]
    public class Ben10WinConditionData : WinConditionData 
    {
        // Serialization tags.
        protected const string TAG_VALIDENEMIES = "valid_enemies";

        public List<int> ValidEnemyTypes;

        public Ben10WinConditionData() : base()
        {
            ValidEnemyTypes = new List<int>();
        }

        public override WinConditionData Deserialize(Dictionary<string, object> objectDict)
        {
            // Builds a fresh instance and copies only Id, Quantity and Type from the base result;
            // the enemy list is then read with null as the default.
            Ben10WinConditionData data = new Ben10WinConditionData();
            WinConditionData winCondData = base.Deserialize(objectDict);
            if (winCondData != null)
            {
                data.Id = winCondData.Id;
                data.Quantity = winCondData.Quantity;
                data.Type = winCondData.Type;
            }
            data.ValidEnemyTypes = JsonUtils.DeserializeIntListParam(TAG_VALIDENEMIES, objectDict, null);
            return data;
        }

        public override string Serialize(WinConditionData objectToSerialize)
        {
            // A null objectToSerialize gives null.
            string meta = null;
            if (objectToSerialize != null)
            {
                string objDataStr = base.Serialize(objectToSerialize);
                // Strips the first and last characters, the braces of the base JSON object, so the
                // enemy param can be appended inside the same object before the braces are
                // restored.
                objDataStr = objDataStr.Substring(1,objDataStr.Length - 2);
                if (ValidEnemyTypes != null && ValidEnemyTypes.Count > 0)
                {
                    objDataStr = objDataStr + "," + JsonUtils.SerializeIntListParam(TAG_VALIDENEMIES, ValidEnemyTypes, true);
                }
                
                if (objDataStr.Length > 0)
                {
                    // A trailing comma is dropped here, since a comma right before the closing
                    // brace would not be valid JSON.
                    if (objDataStr.LastIndexOf(",").Equals(objDataStr.Length - 1))
                    {
                        objDataStr = objDataStr.Remove(objDataStr.Length - 1, 1);
                    }
                }
                meta = "{" + objDataStr + "}";
            }
            return meta;
        }

        public override bool Validate(string key = "")
        {
            return base.Validate(key);
        }
    }
}

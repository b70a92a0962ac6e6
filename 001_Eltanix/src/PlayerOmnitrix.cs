/*
 * The player's Omnitrix progress, its level and experience, as a plain serializable class and its
 * data form. PlayerOmnitrix copies both fields to and from PlayerOmnitrixData. The data class
 * writes them as JSON under "level" and "exp" and reads them back from a bare dictionary or from
 * one wrapped under "omnitrix".
 */
using ElvaLia;
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


namespace Eltanix
{
	[Serializable]
	public class PlayerOmnitrix : ISerializableComponent<PlayerOmnitrixData> {
		public int Level;
        public float Exp;

        public PlayerOmnitrixData ToData()
        {
            PlayerOmnitrixData data = CreateDataInstance();
            data.Level = Level;
            data.Exp = Exp;
           
            return data;
        }

        /// <summary>
        /// Null data leaves the current level and experience in place.
        /// </summary>
        public void FromData(PlayerOmnitrixData data)
        {
            if (data != null)
            {
                Level = data.Level;
                Exp = data.Exp;
             }
        }

        public PlayerOmnitrixData CreateDataInstance()
        {
            return new PlayerOmnitrixData();
        }
    }

    [Serializable]
    public class PlayerOmnitrixData : ISerializableObject<PlayerOmnitrixData> {

        protected const string TAG_THIS = "omnitrix";
        protected const string TAG_LEVEL = "level";
        protected const string TAG_EXP = "exp";

        public int Level;
        public float Exp;

        /// <summary>
        /// Null or empty text gives null.
        /// </summary>
        public PlayerOmnitrixData Deserialize(string serializedObject)
        {
			PlayerOmnitrixData jetPack = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> levelDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                jetPack = Deserialize(levelDict);
            }

            return jetPack;
        }

		/// <summary>
		/// Null or empty input, or a wrapped value that is not a dictionary, returns null rather
		/// than a zeroed object.
		/// </summary>
		public PlayerOmnitrixData Deserialize(Dictionary<string, object> objectDict)
        {
			PlayerOmnitrixData jetPack = null;

            if (objectDict != null && objectDict.Count > 0)
            {
                // Accepts {"omnitrix": {"level": ..., "exp": ...}} as well as the bare form.
                if (objectDict.ContainsKey(TAG_THIS))
				{
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}

                if (objectDict != null && objectDict.Count > 0)
                {
					jetPack = new PlayerOmnitrixData();
                    jetPack.Level = JsonUtils.DeserializeIntParam(TAG_LEVEL, objectDict);
                    jetPack.Exp = JsonUtils.DeserializeFloatParam(TAG_EXP, objectDict);
                }
            }

            return jetPack;
        }

        public string Serialize()
        {
            return Serialize(this);
        }

        public string Serialize(PlayerOmnitrixData objectToSerialize)
        {
            // A null argument gives an empty string.
            string serializedObject = string.Empty;

            if (objectToSerialize != null)
            {
                string json = string.Empty;
                // Written in the order level, exp; a trailing comma is cut before the braces are
                // added, and the result is not wrapped under "omnitrix".
                json += JsonUtils.SerializeIntParam(TAG_LEVEL, objectToSerialize.Level);
                json += JsonUtils.SerializeFloatParam(TAG_EXP, objectToSerialize.Exp);

                if (json.Length > 0)
                {
                    if (json.LastIndexOf(",").Equals(json.Length - 1))
                    {
                        json = json.Remove(json.Length - 1, 1);
                    }
                }

                serializedObject = "{" + json + "}";
            }

            return serializedObject;
        }

        /// <summary>
        /// Always true; no checks are made.
        /// </summary>
        public bool Validate(string key = "")
        {
            bool valid = true;

            return valid;
        }
    }
}

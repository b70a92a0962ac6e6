/*
 * Per-level Omnitrix settings, kept as a component and as a serializable data object. The
 * component copies its five fields to and from OmnitrixLevelData. The data object writes those
 * fields as JSON under short keys and reads them back from either a bare dictionary or one wrapped
 * under "omnitrixlevel". New data starts with a recharge time of 5, a transformation time of 20
 * and a randomness of 0.5.
 */
using ElvaLia;
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


namespace Eltanix
{
	public class OmnitrixLevel : MonoBehaviour, ISerializableComponent<OmnitrixLevelData> {
		public int Level;
        public float ExpToNextLevel;
        public float RechargingTime;
        public float TransformationTime;
        public float Randomness;

        public OmnitrixLevelData ToData()
        {
            OmnitrixLevelData data = CreateDataInstance();
            data.Level = Level;
            data.ExpToNextLevel = ExpToNextLevel;
            data.RechargingTime = RechargingTime;
            data.TransformationTime = TransformationTime;
            data.Randomness = Randomness;

			return data;
		}

		public void FromData(OmnitrixLevelData data)
		{
            // Null data leaves all the current values in place.
            if (data != null)
            {
                Level = data.Level;
                ExpToNextLevel = data.ExpToNextLevel;
                RechargingTime = data.RechargingTime;
                TransformationTime = data.TransformationTime;
                Randomness = data.Randomness;
            }
        }

		public OmnitrixLevelData CreateDataInstance()
		{
			return new OmnitrixLevelData();
		}
	}

	[Serializable]
	public class OmnitrixLevelData : ISerializableObject<OmnitrixLevelData> {

		protected const string TAG_THIS = "omnitrixlevel";
		protected const string TAG_LEVEL = "level";
        protected const string TAG_EXP_TO_NEXT_LEVEL = "exp";
        protected const string TAG_RECHARGING_TIME = "recharge";
        protected const string TAG_TRANSFORMATION_TIME = "transform";
        protected const string TAG_RANDOMNESS = "random";

        public int Level;
        public float ExpToNextLevel;
        public float RechargingTime;
        public float TransformationTime;
        public float Randomness;

        /// <summary>
        /// These defaults survive only for new objects and for empty or null input to Deserialize;
        /// with a non-empty dictionary every field is overwritten with whatever the JSON helper
        /// returns for its key.
        /// </summary>
        public OmnitrixLevelData()
        {
            Level = 0;
            ExpToNextLevel = 0;
            RechargingTime = 5;
            TransformationTime = 20;
            Randomness = 0.5f;
        }

		public OmnitrixLevelData Deserialize(string serializedObject)
		{
			OmnitrixLevelData diamond = null;

			// Null or empty text gives null, while the dictionary overload returns a
			// default-filled object for empty input.
			if (!string.IsNullOrEmpty(serializedObject))
			{
				Dictionary<string, object> levelDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
				diamond = Deserialize(levelDict);
			}

			return diamond;
		}

		public OmnitrixLevelData Deserialize(Dictionary<string, object> objectDict)
		{
			OmnitrixLevelData jetPack = new OmnitrixLevelData();

			if (objectDict != null && objectDict.Count > 0)
			{
				// Accepts input wrapped as {"omnitrixlevel": {...}}; if the wrapped value is not a
				// dictionary, objectDict becomes null and the default-filled object is returned.
				if (objectDict.ContainsKey(TAG_THIS))
				{
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}

				if (objectDict != null && objectDict.Count > 0) 
				{
					jetPack = new OmnitrixLevelData();
					jetPack.Level = JsonUtils.DeserializeIntParam(TAG_LEVEL, objectDict);
                    jetPack.ExpToNextLevel = JsonUtils.DeserializeFloatParam(TAG_EXP_TO_NEXT_LEVEL, objectDict);
                    jetPack.RechargingTime = JsonUtils.DeserializeFloatParam(TAG_RECHARGING_TIME, objectDict);
                    jetPack.TransformationTime = JsonUtils.DeserializeFloatParam(TAG_TRANSFORMATION_TIME, objectDict);
                    jetPack.Randomness = JsonUtils.DeserializeFloatParam(TAG_RANDOMNESS, objectDict);
                }
                
			}

			return jetPack;
		}

		public string Serialize()
		{
			return Serialize(this);
		}

		public string Serialize(OmnitrixLevelData objectToSerialize)
		{
			string serializedObject = string.Empty;

			if (objectToSerialize != null)
			{
				string json = string.Empty;
				// Fields are written in a fixed order: level, exp, recharge, transform, random.
				json += JsonUtils.SerializeIntParam(TAG_LEVEL, objectToSerialize.Level);
                json += JsonUtils.SerializeFloatParam(TAG_EXP_TO_NEXT_LEVEL, objectToSerialize.ExpToNextLevel);
                json += JsonUtils.SerializeFloatParam(TAG_RECHARGING_TIME, objectToSerialize.RechargingTime);
                json += JsonUtils.SerializeFloatParam(TAG_TRANSFORMATION_TIME, objectToSerialize.TransformationTime);
                json += JsonUtils.SerializeFloatParam(TAG_RANDOMNESS, objectToSerialize.Randomness);

                // If the text ends in a comma, that comma is cut before the braces are added.
                if (json.Length > 0)
				{
					if (json.LastIndexOf(",").Equals(json.Length - 1))
					{
						json = json.Remove(json.Length - 1, 1);
					}
				}

				// The output is not wrapped under the TAG_THIS key, so Deserialize reads it
				// through its bare-dictionary path.
				serializedObject = "{" + json + "}";
			}

			return serializedObject;
		}

		/// <summary>
		/// No checks are made; every object counts as valid.
		/// </summary>
		public bool Validate(string key = "")
		{
			bool valid = true;

			return valid;
		}
	}
}

/*
 * Omnitrix component and its serializable data form. ToData fills the base data fields and
 * converts each non-null level component into level data, while FromData restores only the base
 * fields and not the levels. OmnitrixData reads and writes JSON with its levels kept as a list
 * under the "levels" key.
 */
using ElvaLia;
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


namespace Eltanix
{
	public class Omnitrix : DataComponent, ISerializableComponent<OmnitrixData> {
		public List<OmnitrixLevel> Levels;

		public OmnitrixData ToData()
		{
			OmnitrixData data = ToDataObject(CreateDataInstance());

			// Levels is set to a new list on every call, so it is never null, even for a component
			// without levels.
			data.Levels = new List<OmnitrixLevelData>();

			if(Levels != null && Levels.Count > 0)
			{
				foreach(OmnitrixLevel level in Levels)
				{
					if(level != null)
					{
						data.Levels.Add(level.ToData());
					}
				}
			}

			return data;
		}

		public void FromData(OmnitrixData data)
		{
			// Level data is not copied back into the Levels components.
			FromDataObject(data);
		 }

		public OmnitrixData CreateDataInstance()
		{
			return new OmnitrixData();
		}
	}

	[Serializable]
	public class OmnitrixData : DataObject, ISerializableObject<OmnitrixData> {

		protected const string TAG_THIS = "omnitrix";
		protected const string TAG_LEVELS = "levels";

		public List<OmnitrixLevelData> Levels;

		protected override string GetThisObjectTag()
		{
			return TAG_THIS;
		}

		public OmnitrixData Deserialize(string serializedObject)
		{
			// Null or empty text gives null instead of an object.
			OmnitrixData diamond = null;

			if (!string.IsNullOrEmpty(serializedObject))
			{
				Dictionary<string, object> levelDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
				diamond = Deserialize(levelDict);
			}

			return diamond;
		}

		public OmnitrixData Deserialize(Dictionary<string, object> objectDict)
		{
			OmnitrixData diamond = this.DeserializeDataObject<OmnitrixData>(objectDict);

			// Levels is read only when the dictionary has entries; otherwise it stays as the base
			// deserializer left it.
			if (objectDict != null && objectDict.Count > 0)
			{
				diamond.Levels = JsonUtils.DeserializeListParam(TAG_LEVELS, objectDict, new OmnitrixLevelData(), null);
			}

			return diamond;
		}

		public string Serialize()
		{
			return Serialize(this);
		}

		public string Serialize(OmnitrixData objectToSerialize)
		{
			// A null argument gives an empty string, not {}.
			string serializedObject = string.Empty;

			if (objectToSerialize != null)
			{
				string json = SerializeDataObject(objectToSerialize);

				json += JsonUtils.SerializeListParam(TAG_LEVELS, objectToSerialize.Levels, true);

				if (json.Length > 0)
				{
					// If the built text ends in a comma, that comma is removed before the braces
					// are added, e.g. "a":1, becomes {"a":1}.
					if (json.LastIndexOf(",").Equals(json.Length - 1))
					{
						json = json.Remove(json.Length - 1, 1);
					}
				}

				serializedObject = "{" + json + "}";
			}

			return serializedObject;
		}

		public bool Validate(string key = "")
		{
			// Only the base data object checks are applied; the levels are not validated.
			bool valid = ValidateDataObject();			

			return valid;
		}
	}
}

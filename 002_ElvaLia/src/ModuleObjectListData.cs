/*
 * Keeps a set of module objects keyed by id and converts it to and from a JSON object whose
 * "module_objects" entry is a list. Deserialize parses the text with MiniJSON and builds each
 * entry through ModuleObjectData. Serialize writes the non-null entries through JsonUtils.
 */
using System.Collections.Generic;
using MiniJSON;
using System;

namespace ElvaLia
{
	[Serializable]
	public class ModuleObjectListData : ISerializableObject<ModuleObjectListData> {
		public const string JSON_SECTION_TAG = "module_objects";
		protected const string TAG_THIS = "module_objects";

		/// <summary>
		/// Keyed by each object's Id, so a later entry with the same Id replaces an earlier one.
		/// </summary>
		public Dictionary<string, ModuleObjectData> ModuleObjects;

		public ModuleObjectListData(){
			ModuleObjects = new Dictionary<string, ModuleObjectData> ();
		}

		#region ISerializableObject implementation

		/// <summary>
		/// Returns null for a null or empty string. Text that is not a JSON object reaches the
		/// overload as null and also yields null.
		/// </summary>
		public virtual ModuleObjectListData Deserialize (string serializedObject)
		{
			ModuleObjectListData instance = null;

			if (!string.IsNullOrEmpty (serializedObject)) {
				var obj = Json.Deserialize (serializedObject) as Dictionary<string, object>;
				instance = Deserialize (obj);
			}

			return instance;
		}

		public virtual ModuleObjectListData Deserialize (Dictionary<string, object> objectDict)
		{
			ModuleObjectListData instance = null;

			if (objectDict != null && objectDict.Count > 0) {
				List<object> moduleObjectList = null;

				// TAG_THIS and JSON_SECTION_TAG hold the same key. Both {"module_objects":[...]}
				// and that same list wrapped one level deeper under the key are accepted.
				if (objectDict.ContainsKey (TAG_THIS) && objectDict [TAG_THIS] is Dictionary<string, object>) {
					objectDict = objectDict [TAG_THIS] as Dictionary<string, object>;
				}

				if (objectDict.ContainsKey (JSON_SECTION_TAG)) {
					moduleObjectList = objectDict [JSON_SECTION_TAG] as List<object>;

					// A missing, non-list or empty list gives null rather than an empty instance.
					if (moduleObjectList != null && moduleObjectList.Count > 0) {
						instance = new ModuleObjectListData ();

						foreach (var obj in moduleObjectList) {
							var moduleObjectDict = obj as Dictionary<string, object>;
							var moduleObject = new ModuleObjectData ().Deserialize (moduleObjectDict);
							instance.ModuleObjects [moduleObject.Id] = moduleObject;
						}
					}
				}
			}

			return instance;
		}

		public virtual string Serialize ()
		{
			return Serialize (this);
		}

		public virtual string Serialize (ModuleObjectListData objectToSerialize)
		{
			string serializedObject = null;

			if (objectToSerialize != null) {
				string serializedAttr = "";

				if (objectToSerialize.ModuleObjects != null && objectToSerialize.ModuleObjects.Count > 0) {
					var moduleObjectList = new List<ModuleObjectData> ();
					foreach (var moduleObjectId in objectToSerialize.ModuleObjects.Keys) {
						var moduleObject = objectToSerialize.ModuleObjects [moduleObjectId];
						if (moduleObject != null) {
							moduleObjectList.Add (moduleObject);
						}
					}

					serializedAttr += JsonUtils.SerializeListParam<ModuleObjectData> (JSON_SECTION_TAG, moduleObjectList, true);
				}

				// Drops a trailing comma if the helper output ends with one; with no entries the
				// result is "{}".
				if (serializedAttr.Length > 0) {
					if (serializedAttr.LastIndexOf (",").Equals (serializedAttr.Length - 1)) {
						serializedAttr = serializedAttr.Remove (serializedAttr.Length - 1, 1);
					}
				}

				serializedObject = "{" + serializedAttr + "}";
			}

			return serializedObject;
		}

		/// <summary>
		/// Performs no checks and always returns true.
		/// </summary>
		public virtual bool Validate (string key = "")
		{
			bool isValid = true;

			return isValid;
		}

		#endregion

	}

}

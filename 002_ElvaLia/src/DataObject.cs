/*
 * Serializable base record holding an id, a name, a description, a prefab path and an image path.
 * It writes them as JSON key fragments under fixed tags and reads them back from a MiniJSON
 * dictionary. When read, a record may sit bare or nested under its type's own tag, which
 * subclasses set by overriding GetThisObjectTag.
 */
namespace ElvaLia {
	
	using System;
	using System.Collections.Generic;
	using MiniJSON;

	[Serializable]
	public class DataObject {
		/// <summary>
		/// Wrapper key that deserialization looks for before reading the fields.
		/// </summary>
		protected const string TAG_THIS_OBJECT = "dataobject";
		protected const string TAG_ID = "id";
		protected const string TAG_NAME = "name";
		protected const string TAG_DESC = "desc";
		protected const string TAG_PREFAB_PATH = "prefab";
		protected const string TAG_IMAGE_PATH = "image";
		protected const string OPEN_BRACE = "{";
		protected const string CLOSE_BRACE = "}";
		protected const string EMPTY_STRING = "";

		public String Id;
		public String Name;
		public String Description;
		public String PrefabPath;
		public String ImagePath;

		/// <summary>
		/// Fields start as empty strings, not null.
		/// </summary>
		public DataObject() {
			this.Id = String.Empty;
			this.Name = String.Empty;
			this.Description = String.Empty;
			this.PrefabPath = String.Empty;
			this.ImagePath = String.Empty;
		}

		protected virtual String SerializeDataObject() {
			return this.SerializeDataObject(this);
		}

		/// <summary>
		/// Concatenates the five key fragments with no surrounding braces, which the caller adds. A
		/// null object gives an empty string.
		/// </summary>
		protected virtual String SerializeDataObject(DataObject objectToSerialize) {
			String serializedObject = string.Empty;

			if (objectToSerialize != null) {
				serializedObject += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id, true);
				serializedObject += JsonUtils.SerializeStringParam(TAG_NAME, objectToSerialize.Name, true);
				serializedObject += JsonUtils.SerializeStringParam(TAG_DESC, objectToSerialize.Description, true);
				serializedObject += JsonUtils.SerializeStringParam(TAG_PREFAB_PATH, objectToSerialize.PrefabPath, true);
				serializedObject += JsonUtils.SerializeStringParam(TAG_IMAGE_PATH, objectToSerialize.ImagePath, true);
			}

			return serializedObject;
		}

		/// <summary>
		/// A null or empty string returns null rather than a default T. Otherwise the text is
		/// parsed, and JSON that is not an object becomes a null dictionary and so a default T.
		/// </summary>
		protected virtual T DeserializeDataObject<T>(String serializedObject) where T : DataObject, new() {
			T deserializedObject = null;

			if (!String.IsNullOrEmpty(serializedObject)) {
				Dictionary<String, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<String, object>;
				deserializedObject = this.DeserializeDataObject<T>(objectDict);
			}

			return deserializedObject;
		}

		/// <summary>
		/// Always returns a new T, never this. If the dictionary contains the wrapper tag, the
		/// nested object is read: for example, {"dataobject":{"id":"a"}} and {"id":"a"} both give
		/// Id "a". A wrapped value that is not an object leaves every field empty, and missing keys
		/// read as string.Empty.
		/// </summary>
		public virtual T DeserializeDataObject<T>(Dictionary<String, object> objectDict) where T : DataObject, new() {
			T deserializedObject = new T();

			if (objectDict != null && objectDict.Count > 0) {
				String tagThisObject = this.GetThisObjectTag();
				if (!String.IsNullOrEmpty(tagThisObject) && objectDict.ContainsKey(tagThisObject)) {
					objectDict = objectDict[tagThisObject] as Dictionary<String, object>;
				}

				if (objectDict != null && objectDict.Count > 0) {
					deserializedObject.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
					deserializedObject.Name = JsonUtils.DeserializeStringParam(TAG_NAME, objectDict, string.Empty);
					deserializedObject.Description = JsonUtils.DeserializeStringParam(TAG_DESC, objectDict, string.Empty);
					deserializedObject.PrefabPath = JsonUtils.DeserializeStringParam(TAG_PREFAB_PATH, objectDict, string.Empty);
					deserializedObject.ImagePath = JsonUtils.DeserializeStringParam(TAG_IMAGE_PATH, objectDict, string.Empty);
				}
			}

			return deserializedObject;
		}

		/// <summary>
		/// The base version accepts everything; subclasses add their own checks.
		/// </summary>
		protected virtual Boolean ValidateDataObject() {
			bool isValid = true;

			return isValid;
		}

		protected virtual string GetThisObjectTag() {
			return DataObject.TAG_THIS_OBJECT;
		}
	}
}

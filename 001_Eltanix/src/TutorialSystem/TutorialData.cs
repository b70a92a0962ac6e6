/*
 * Plain data form of a tutorial, read from and written to JSON with MiniJSON and the JsonUtils
 * helpers. Deserialize(string) parses text into a dictionary and hands it to
 * Deserialize(dictionary). That overload reads each field by its short tag and falls back to the
 * constructor's defaults when a key is missing. Serialize writes the same tags, so Deserialize can
 * read its output back. Steps are kept as a list of TutorialStepData under "steps".
 */
using ElvaLia;
using MiniJSON;
using System.Collections.Generic;
using System.Text;

namespace Eltanix.TutorialSystem
{
    /// <summary>
    /// <c>TutorialData</c>
    /// </summary>
    [System.Serializable]
    public class TutorialData : ISerializableObject<TutorialData>
    {
        #region MEMBERS

        /// <summary>
        /// Optional wrapper key: a dictionary that holds it is unwrapped one level before the
        /// fields are read.
        /// </summary>
        protected const string TAG_THIS = "tutorial";
        protected const string TAG_ID = "id";
        protected const string TAG_TYPE = "type";
        protected const string TAG_STEP = "steps";
        protected const string TAG_PATH = "path";
        protected const string TAG_CHARACTER = "char";
        protected const string TAG_PASSED = "passed";

        public string Id;
        /// <summary>
        /// Holds a TutorialType constant, UI (0) or Game (1).
        /// </summary>
        [EnumType(typeof(TutorialType))] public int Type;
        public bool IsPassed;
        public string PrefabPath;
        /// <summary>
        /// Stored as an int here; Tutorial.ToData and FromData cast it to and from
        /// TutorialCharacterType.
        /// </summary>
        public int Character;
        public List<TutorialStepData> Steps;

        #endregion

        #region METHODS

        /// <summary>
        /// Defaults are an empty id and path, UI type, not passed, character 0 and an empty step
        /// list.
        /// </summary>
        public TutorialData()
        {
            Id = string.Empty;
            Type = TutorialType.UI;
            IsPassed = false;
            Steps = new List<TutorialStepData>();
            PrefabPath = string.Empty;
            Character = 0;
        }

        #endregion

        #region ISERIALIZABLEOBJECT_METHODS

        public TutorialData Deserialize(string serializedObject)
        {
            // Null or empty text yields null, while any other text yields a non-null result from
            // the dictionary overload.
            TutorialData obj = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;

                obj = Deserialize(objectDict);
            }

            return obj;
        }

        public TutorialData Deserialize(Dictionary<string, object> objectDict)
        {
            // Never returns null: a null or empty dictionary, or a wrapper whose value is not a
            // dictionary, gives a default TutorialData.
            TutorialData obj = new TutorialData();

            if (objectDict != null && objectDict.Count > 0)
            {
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    // If the "tutorial" value is not a dictionary, the cast gives null and the
                    // defaults are kept.
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                if (objectDict != null && objectDict.Count > 0)
                {
                    obj = new TutorialData();
                    obj.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
                    obj.Type = JsonUtils.DeserializeIntParam(TAG_TYPE, objectDict, TutorialType.UI);
                    obj.Steps = JsonUtils.DeserializeListParam<TutorialStepData>(TAG_STEP, objectDict, new TutorialStepData());
                    obj.IsPassed = JsonUtils.DeserializeBoolParam(TAG_PASSED, objectDict, false);
                    obj.PrefabPath = JsonUtils.DeserializeStringParam(TAG_PATH, objectDict, string.Empty);
                    obj.Character = JsonUtils.DeserializeIntParam(TAG_CHARACTER, objectDict, 0);
                }
            }

            return obj;
        }

        public string Serialize()
        {
            return Serialize(this);
        }

        public string Serialize(TutorialData objectToSerialize)
        {
            string serializedObj = string.Empty;

            if (objectToSerialize != null)
            {
                StringBuilder fields = new StringBuilder();
                fields.Append(JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id, true));
                fields.Append(JsonUtils.SerializeIntParam(TAG_TYPE, objectToSerialize.Type, true));
                fields.Append(JsonUtils.SerializeListParam<TutorialStepData>(TAG_STEP, objectToSerialize.Steps, true));
                fields.Append(JsonUtils.SerializeBoolParam(TAG_PASSED, objectToSerialize.IsPassed, true));
                fields.Append(JsonUtils.SerializeStringParam(TAG_PATH, objectToSerialize.PrefabPath, true));
                fields.Append(JsonUtils.SerializeIntParam(TAG_CHARACTER, objectToSerialize.Character, true));

                // Removes a comma left after the last field before the braces are added.
                if (fields.Length > 0)
                {
                    if (fields[fields.Length - 1] == ',')
                    {
                        fields.Remove(fields.Length - 1, 1);
                    }
                }

                serializedObj = "{" + fields + "}";
            }

            return serializedObj;
        }

        public bool Validate(string key = "")
        {
            // Always reports valid, and key is ignored.
            bool isOk = true;
            return isOk;
        }

        #endregion
    }
}

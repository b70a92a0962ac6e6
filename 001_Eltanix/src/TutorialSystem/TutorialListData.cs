/*
 * Holds all tutorial data keyed by tutorial Id and converts it to and from JSON whose list sits
 * under a "tutorials" key. Deserialize(string) parses the text and passes the dictionary to
 * Deserialize(dictionary), which reads each list entry through TutorialData.Deserialize. Serialize
 * writes the non-null entries as a "tutorials" list, the shape Deserialize reads back.
 */
using ElvaLia;
using MiniJSON;
using System.Collections.Generic;

namespace Eltanix.TutorialSystem
{
    [System.Serializable]
    public class TutorialListData : ISerializableObject<TutorialListData>
    {
        #region CONSTANTS

        public const string JSON_SECTION_TAG = "tutorials";

        #endregion

        #region PROTECTED_MEMBERS

        protected const string TAG_THIS = "tutorials";

        #endregion

        #region PUBLIC_MEMBERS

        /// <summary>
        /// Keyed by tutorial Id; deserializing stores each entry under its parsed Id.
        /// </summary>
        public Dictionary<string, TutorialData>     Tutorials;

        #endregion

        #region METHODS

        public TutorialListData()
        {
            Tutorials = new Dictionary<string, TutorialData>();
        }

        #endregion

        #region ISERIALIZABLEOBJECT_IMPLEMENTATION

        public virtual TutorialListData Deserialize(string serializedObject)
        {
            // Null for null or empty text; otherwise the result of the dictionary overload, which
            // can also be null.
            TutorialListData obj = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> rootDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;

                obj = Deserialize(rootDict);
            }

            return obj;
        }

        public virtual TutorialListData Deserialize(Dictionary<string, object> objectDict)
        {
            // Returns null rather than an empty list when there is no usable data.
            // TutorialManager.LoadAllTutorials then stores that null, and Init leaves the manager
            // uninitialized.
            TutorialListData obj = null;

            if (objectDict != null && objectDict.Count > 0)
            {
                List<object> levelObjList = null;

                // Unwraps one "tutorials" object, so the list is read from both
                // {"tutorials":{"tutorials":[...]}} and {"tutorials":[...]}.
                if (objectDict.ContainsKey(JSON_SECTION_TAG) && objectDict[JSON_SECTION_TAG] is Dictionary<string, object>)
                {
                    objectDict = objectDict[JSON_SECTION_TAG] as Dictionary<string, object>;
                }

                if (objectDict.ContainsKey(JSON_SECTION_TAG))
                {
                    levelObjList = objectDict[JSON_SECTION_TAG] as List<object>;

                    // An empty list, or a "tutorials" value that is not a list, also gives null.
                    if (levelObjList != null && levelObjList.Count > 0)
                    {
                        obj = new TutorialListData();

                        foreach (object aux in levelObjList)
                        {
                            Dictionary<string, object> curObjDict = aux as Dictionary<string, object>;
                            // An entry that is not a dictionary still yields a default
                            // TutorialData stored under the empty Id, and duplicate Ids keep the
                            // last entry.
                            TutorialData curLevelData = new TutorialData().Deserialize(curObjDict);
                            obj.Tutorials[curLevelData.Id] = curLevelData;
                        }
                    }
                }
            }

            return obj;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Null entries are dropped, and an empty map gives "{}".
        /// </summary>
        public virtual string Serialize(TutorialListData objectToSerialize)
        {
            string serializedObj = null;

            if (objectToSerialize != null)
            {
                string fields = string.Empty;

                if (objectToSerialize.Tutorials != null && objectToSerialize.Tutorials.Count > 0)
                {
                    List<TutorialData> levelObjList = new List<TutorialData>();
                    // Entries are written in the dictionary's enumeration order; keys are not
                    // written, since each TutorialData carries its own Id.
                    foreach (string key in objectToSerialize.Tutorials.Keys)
                    {
                        TutorialData curLevelData = objectToSerialize.Tutorials[key];
                        if (curLevelData != null)
                        {
                            levelObjList.Add(curLevelData);
                        }
                    }

                    fields += JsonUtils.SerializeListParam<TutorialData>(JSON_SECTION_TAG, levelObjList, true);
                }

                // Drops a trailing comma so the braces close a valid JSON object.
                if (fields.Length > 0)
                {
                    if (fields.LastIndexOf(",").Equals(fields.Length - 1))
                    {
                        fields = fields.Remove(fields.Length - 1, 1);
                    }
                }

                serializedObj = "{" + fields + "}";
            }

            return serializedObj;
        }

        public virtual bool Validate(string key = "")
        {
            // Always reports valid, and key is ignored.
            bool isOk = true;
            return isOk;
        }

        #endregion
    }
}

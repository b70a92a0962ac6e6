/*
 * Holds a team as a list of string ids and converts it to and from JSON under the "team" key.
 * Deserialize(string) parses text with MiniJSON and passes the object to the dictionary overload,
 * which unwraps an optional "teamdata" section. Serialize writes the list through JsonUtils and
 * wraps it in braces.
 */
using System.Collections.Generic;
using MiniJSON;

namespace ElvaLia
{
    /// <summary>
    /// Stores data for storage.
    /// </summary>
    [System.Serializable]
    public class TeamData : ISerializableObject<TeamData>
    {
        protected const string TAG_THIS = "teamdata";

        // Store list of items
        protected const string TAG_TEAM = "team";

        public List<string> Team; 

        /// <summary>
        /// Starts with an empty list, so a new TeamData has a non-null Team.
        /// </summary>
        public TeamData()
        {
            Team = new List<string>();
        }

        #region SERIALIZEOBJECT

        public virtual TeamData Deserialize(string serializedObject)
        {
            TeamData returnValue = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                returnValue = Deserialize(objectDict);
            }

            return returnValue;
        }

        public virtual TeamData Deserialize(Dictionary<string, object> objectDict)
        {
            TeamData returnValue = null;

            // Returns null for a null or empty dictionary, or when the "teamdata" section is not a
            // non-empty object.
            if (objectDict != null && objectDict.Count > 0)
            {
                // If section has been sent, extract
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                if (objectDict != null && objectDict.Count > 0)
                {
                    returnValue = new TeamData();

                    // Passes null as the fallback instead of an empty list.
                    returnValue.Team = JsonUtils.DeserializeStringListParam(TAG_TEAM, objectDict, null);
                }
            }

            return returnValue;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Returns null for a null argument. Otherwise the single list fragment is wrapped in
        /// braces after any trailing comma is removed.
        /// </summary>
        public virtual string Serialize(TeamData objectToSerialize)
        {
            string returnValue = null;

            if (objectToSerialize != null)
            {
                string strReturn = string.Empty;

                // Team items

                strReturn += JsonUtils.SerializeStringListParam(TAG_TEAM, objectToSerialize.Team, true);

                if (strReturn.Length > 0)
                {
                    if (strReturn.LastIndexOf(",").Equals(strReturn.Length - 1))
                    {
                        strReturn = strReturn.Remove(strReturn.Length - 1, 1);
                    }
                }

                returnValue = "{" + strReturn + "}";
            }

            return returnValue;
        }

        /// <summary>
        /// Always returns true; the key is ignored.
        /// </summary>
        public bool Validate(string key = "")
        {
            bool returnValue = true;

            return returnValue;
        }

        #endregion
    }
}

/*
 * Plain data form of one tutorial step: title and text ids, step number, pause flag and delay,
 * position, gesture and the input-block flag. It follows the same JSON pattern as TutorialData.
 * The string overload parses with MiniJSON and defers to the dictionary overload, which reads each
 * tag with a default. Serialize writes the same tags back. Enums are stored as their int values,
 * and TutorialData keeps these objects in its "steps" list.
 */
using ElvaLia;
using MiniJSON;
using System.Collections.Generic;
using System.Text;

namespace Eltanix.TutorialSystem
{
    /// <summary>
    /// <c>TutorialStepData</c>
    /// </summary>
    [System.Serializable]
    public class TutorialStepData : ISerializableObject<TutorialStepData>
    {
        #region MEMBERS

        /// <summary>
        /// Optional wrapper key, unwrapped one level when present.
        /// </summary>
        protected const string TAG_THIS = "tutorialstep";
        protected const string TAG_TITLEID = "titleid";
        protected const string TAG_TEXTID = "textid";
        protected const string TAG_STEP = "step";
        protected const string TAG_PAUSE = "pause";
        protected const string TAG_PAUSE_DELAY = "p_delay";
        protected const string TAG_POSITION = "position";
        protected const string TAG_GESTURE = "gesture";
        protected const string TAG_BLOCK_INPUT = "block_input";

        public string TitleId;
        public string TextId;
        public int Step;
        public bool PauseGame;
        public float PauseDelay;
        public bool BlockInputAfterThisStep;
        public TutorialPosition Position;
        public TutorialGestureEnum GestureId;

        #endregion

        #region METHODS

        /// <summary>
        /// Constructor defaults are empty ids, step 0, PauseGame true, no delay, position Up,
        /// gesture TapEvent and input not blocked.
        /// </summary>
        public TutorialStepData()
        {
            TitleId = string.Empty;
            TextId = string.Empty;
            Step = 0;
            PauseGame = true;
            PauseDelay = 0f;
            Position = TutorialPosition.Up;
            GestureId = TutorialGestureEnum.TapEvent;
            BlockInputAfterThisStep = false;
        }

        #endregion

        #region ISERIALIZABLEOBJECT_METHODS

        public TutorialStepData Deserialize(string serializedObject)
        {
            // Null or empty text yields null; anything else goes through the dictionary overload,
            // which never returns null.
            TutorialStepData obj = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;

                obj = Deserialize(objectDict);
            }

            return obj;
        }

        public TutorialStepData Deserialize(Dictionary<string, object> objectDict)
        {
            // A null or empty dictionary returns these constructor defaults, with PauseGame true.
            TutorialStepData obj = new TutorialStepData();
            
            if (objectDict != null && objectDict.Count > 0)
            {
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    // A "tutorialstep" value that is not a dictionary becomes null here, and the
                    // constructor defaults are returned.
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                if (objectDict != null && objectDict.Count > 0)
                {
                    obj = new TutorialStepData();
                    obj.TitleId = JsonUtils.DeserializeStringParam(TAG_TITLEID, objectDict, string.Empty);
                    obj.TextId = JsonUtils.DeserializeStringParam(TAG_TEXTID, objectDict, string.Empty);
                    // Stored ints are cast straight to the enums, and a missing key gives Up or
                    // TapEvent.
                    obj.Position = (TutorialPosition)JsonUtils.DeserializeIntParam(TAG_POSITION, objectDict, (int)TutorialPosition.Up);
                    obj.Step = JsonUtils.DeserializeIntParam(TAG_STEP, objectDict, 0);
                    // A missing "pause" key gives false, unlike the constructor, where PauseGame
                    // starts true. For example, {"step":1} yields a step that does not pause.
                    obj.PauseGame = JsonUtils.DeserializeBoolParam(TAG_PAUSE, objectDict, false);
                    obj.PauseDelay = JsonUtils.DeserializeFloatParam(TAG_PAUSE_DELAY, objectDict, 0f);
                    obj.GestureId = (TutorialGestureEnum)JsonUtils.DeserializeIntParam(TAG_GESTURE, objectDict, (int)TutorialGestureEnum.TapEvent);
                    obj.BlockInputAfterThisStep = JsonUtils.DeserializeBoolParam(TAG_BLOCK_INPUT, objectDict, false);
                }
            }

            return obj;
        }

        public string Serialize()
        {
            return Serialize(this);
        }

        public string Serialize(TutorialStepData objectToSerialize)
        {
            string serializedObj = string.Empty;

            if (objectToSerialize != null)
            {
                StringBuilder fields = new StringBuilder();
                fields.Append(JsonUtils.SerializeStringParam(TAG_TITLEID, objectToSerialize.TitleId, true));
                fields.Append(JsonUtils.SerializeStringParam(TAG_TEXTID, objectToSerialize.TextId, true));
                // Position and gesture are written before step, out of field order, which does not
                // matter because reading is by key.
                fields.Append(JsonUtils.SerializeIntParam(TAG_POSITION, (int)objectToSerialize.Position, true));
                fields.Append(JsonUtils.SerializeIntParam(TAG_GESTURE, (int)objectToSerialize.GestureId, true));
                fields.Append(JsonUtils.SerializeIntParam(TAG_STEP, objectToSerialize.Step, true));
                fields.Append(JsonUtils.SerializeBoolParam(TAG_PAUSE, objectToSerialize.PauseGame, true));
                fields.Append(JsonUtils.SerializeFloatParam(TAG_PAUSE_DELAY, objectToSerialize.PauseDelay, true));
                fields.Append(JsonUtils.SerializeBoolParam(TAG_BLOCK_INPUT, objectToSerialize.BlockInputAfterThisStep, true));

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

/*
 * Makes level data deserialize into the game's own types: new instances are Ben10LevelData, and
 * the "lvl_setting" entry is read with a Ben10LevelSettingData template, which in turn reads Ben10
 * win conditions. The setting is written back under the same key.
 */
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
    public class Ben10LevelData : LevelData
    {
        public Ben10LevelData() : base() { }

        protected override LevelData CreateDeserializeInstance()
        {
            return new Ben10LevelData();
        }

        protected override LevelSettingData DeserializeLevelSetting(Dictionary<string, object> objectDict)
        {
            return JsonUtils.DeserializeSerializableParam<LevelSettingData>("lvl_setting", objectDict, new Ben10LevelSettingData(), null);
        }

        protected override string SerializeLevelSetting(LevelData objectToSerialize)
        {
            return JsonUtils.SerializeSerializableParam<LevelSettingData>("lvl_setting", objectToSerialize.Setting, true);
        }
    }
}

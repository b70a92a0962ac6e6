/*
 * Makes level settings deserialize as Ben10LevelSettingData and read the "win_conds" list with a
 * Ben10WinConditionData template, so each win condition also gets its valid enemy types; the list
 * is written back under the same key.
 */
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
    public class Ben10LevelSettingData : LevelSettingData
    {
        public Ben10LevelSettingData() : base() { }

        protected override LevelSettingData CreateDeserializeInstance()
        {
            return new Ben10LevelSettingData();
        }

        protected override List<WinConditionData> DeserializeWinConditions(Dictionary<string, object> objectDict)
        {
            return JsonUtils.DeserializeListParam<WinConditionData>("win_conds", objectDict, new Ben10WinConditionData(), null);
        }

        protected override string SerializeWinConditions(LevelSettingData objectToSerialize)
        {
            return JsonUtils.SerializeListParam<WinConditionData>("win_conds", objectToSerialize.WinConditions, true);
        }
    }
}

/*
 * Makes a level list create itself as Ben10LevelListData and each of its levels as Ben10LevelData,
 * so lists loaded through Ben10LevelManager carry the game's setting and win condition types;
 * levels are serialized under the "levels" key.
 */
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
    public class Ben10LevelListData : LevelListData
    {
        public Ben10LevelListData() : base() {}

        protected override LevelListData CreateLevelListDataInstance()
        {
            return new Ben10LevelListData();
        }

        protected override LevelData CreateLevelDataInstance()
        {
            return new Ben10LevelData();
        }

        protected override string SerializeLevels(List<LevelData> levels, LevelListData objectToSerialize)
        {
            return JsonUtils.SerializeListParam<LevelData>("levels", levels, true);
        }
    }
}

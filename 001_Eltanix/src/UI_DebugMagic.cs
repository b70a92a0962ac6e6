/*
 * Static debug shortcuts that mark a level id as completed and reload the menu on the map, grant
 * 100 coins or 100 hard coins, plus an Exit that reloads the menu scene with no section or pop-up.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace Eltanix
{
    public class UI_DebugMagic : UIWindowController
    {
        public static void UnLockAllLevels()
        {
            UnLockLevelsUntilLevelId("LVL_0060");
        }

        public static void UnLockAllA1Levels()
        {
            UnLockLevelsUntilLevelId("LVL_0030");
        }

        /// <summary>
        /// Adds a single completed record for levelId with 3 stars and one unlocked-star flag, then
        /// reloads the menu scene opening the map section.
        /// </summary>
        public static void UnLockLevelsUntilLevelId(string levelId)
        {
            ElvaLia.PlayerLevelData newLevelData = new ElvaLia.PlayerLevelData();
            newLevelData.Id = levelId;
            newLevelData.Stars = 3;
            newLevelData.UnlockedStars = new List<bool> { true };
            Ben10GameManager.Instance.Ben10PlayerManager.AddCompleteLevel(newLevelData);

            // The same scene reload as Exit except for the section, the map.
            Singleton<Ben10LoadingManager>.Instance.ReloadScene((int)Ben10GameModeType.Menu, (int)MenuSection.Map, (int)Ben10PopUpType.None, null);
        }

        public static void AddCoins()
        {
            Ben10GameManager.Instance.Ben10PlayerManager.AddCoins(100);
        }

        public static void AddExperience()
        {
            Ben10GameManager.Instance.Ben10PlayerManager.AddHardCoins(100);
        }

        public void Exit()
        {
            Singleton<Ben10LoadingManager>.Instance.ReloadScene((int)Ben10GameModeType.Menu, (int)MenuSection.None, (int)Ben10PopUpType.None, null);
        }
    }
}

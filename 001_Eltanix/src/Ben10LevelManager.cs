/*
 * Game-specific level manager that names levels "LVL_" plus a four-digit number and works out
 * progression from those numbers. It finds the next level, the highest unlocked level from the
 * player's saved levels, and whether a level is locked against both that number and the configured
 * TopLevel. Its Instance property replaces a plain LevelManager at runtime by adding this
 * component to the same GameObject, carrying over the loaded level list and disabling the old
 * component. Loaded lists use Ben10LevelListData, which leads on to the Ben10 level, setting and
 * win condition data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10LevelManager : LevelManager
    {
        protected const string LEVEL_NAME_PREFIX = "LVL_";
        /// <summary>
        /// Pads to four digits: the number 7 gives "LVL_0007", and numbers above 9999 simply get
        /// more digits.
        /// </summary>
        protected const string LEVEL_NAME_FORMAT = LEVEL_NAME_PREFIX + "{0:D4}";
        public static new Ben10LevelManager Instance
        {
            get
            {
                // Upgrades whatever manager the base singleton holds: a plain LevelManager gets a
                // Ben10LevelManager added beside it, and the GameObject is renamed "(s) " plus the
                // full type name.
                if (LevelManager._instance == null || !(LevelManager._instance is Ben10LevelManager))
                {
                    LevelManager currentManager = LevelManager.Instance;
                    if (!(currentManager is Ben10LevelManager))
                    {
                        GameObject go = currentManager.gameObject;
                        Ben10LevelManager manager = go.AddComponent<Ben10LevelManager>();
                        // The level list is copied before the new component is published as the
                        // instance.
                        RestoreFromPreviousInstance(manager);
                        LevelManager._instance = manager;
                        LevelManager._instance.gameObject.name = "(s) " + typeof(Ben10LevelManager);
                    }
                    else
                    {
                        LevelManager._instance = currentManager;
                    }
                }

                return (Ben10LevelManager)LevelManager._instance;
            }
        }

        public virtual string GetNextLevelIdTo(string levelId)
        {
            string nextLevelId = null;

            if (!String.IsNullOrEmpty(levelId))
            {
                int nextLevelIdNumber = GetNextLevelIdNumber(levelId);
                // Without an app config no next id is produced; otherwise the next number must not
                // pass TopLevel, so with TopLevel "LVL_0020" the id "LVL_0020" gives 21 and
                // returns null.
                if (Ben10GameManager.Instance.Ben10ConfigManager.AppConfig != null && nextLevelIdNumber <= GetLevelIdNumber(Ben10GameManager.Instance.Ben10ConfigManager.AppConfig.TopLevel))
                {
                    nextLevelId = GetLevelIdFromNumber(nextLevelIdNumber); 
                }
            }

            return nextLevelId;
        }

        public virtual LevelData GetNextLevelTo(string levelId)
        {
            LevelData nextLevel = null;

            string nextLevelId = GetNextLevelIdTo(levelId);
            if (!String.IsNullOrEmpty(nextLevelId))
            {
                nextLevel = GetLevel(nextLevelId);
            }

            return nextLevel;
        }

        /// <summary>
        /// Parses only ids that start with the prefix, so "LVL_0012" gives 12. Null, empty or
        /// unprefixed ids give 0, and a non-numeric remainder logs an error and also gives 0.
        /// </summary>
        public virtual int GetLevelIdNumber(string levelId)
        {
            int levelIdNumber = 0;
            
            if (!String.IsNullOrEmpty(levelId))
            {
                string levelIdNumberStr = String.Empty;
                if (levelId.StartsWith(LEVEL_NAME_PREFIX))
                {
                    // Replace removes every occurrence of the prefix, not only the leading one.
                    levelIdNumberStr = levelId.Replace(LEVEL_NAME_PREFIX, String.Empty);
                }

                if (!String.IsNullOrEmpty(levelIdNumberStr))
                {
                    try
                    {
                        levelIdNumber = int.Parse(levelIdNumberStr);
                    }
                    catch(Exception e)
                    {
                        Debug.LogError("[Ben10LevelManager] Level Id format is not correct: " + levelId);
                        Debug.LogException(e);
                    }
                }
                
            }

            return levelIdNumber;
        }

        public virtual int GetNextLevelIdNumber(string levelId)
        {
            int nextLevelIdNumber = 0;

            int levelIdNumber = GetLevelIdNumber(levelId);
            nextLevelIdNumber = levelIdNumber + 1;

            return nextLevelIdNumber;
        }

        public virtual string GetLevelIdFromNumber(int levelIdNumber)
        {
            string levelId = String.Format(LEVEL_NAME_FORMAT,levelIdNumber);
            return levelId;
        }

        public virtual string GetFirstLevelId()
        {
            string firstLevelId = GetLevelIdFromNumber(1);
            return firstLevelId;
        }

        public virtual LevelData GetFirstLevel()
        {
            LevelData firstLevel = GetLevel(GetFirstLevelId());
            return firstLevel;
        }

        /// <summary>
        /// Takes a full level id despite the parameter name. An empty id counts as locked;
        /// otherwise a level is locked when its number exceeds either the highest unlocked number
        /// or the TopLevel number.
        /// </summary>
        public virtual bool IsLevelLocked(string levelIdNumber)
        {
            if (String.IsNullOrEmpty(levelIdNumber))
            {
                return true;
            }

            int levelNumber = GetLevelIdNumber(levelIdNumber);
            int levelTop = GetLevelIdNumber(Ben10ConfigManager.Instance.AppConfig.TopLevel);
            int maxLevelUnlocked = GetMaxLevelUnlocked();
            return (levelNumber > maxLevelUnlocked || levelNumber > levelTop) ? true : false;
        }

        /// <summary>
        /// A level counts as unlocked up to one past the highest level number found in the player's
        /// saved level data, so saved data reaching LVL_0005 unlocks LVL_0006.
        /// </summary>
        public virtual int GetMaxLevelUnlocked()
        {
            List<PlayerLevelData> levelsPlayerData = Ben10PlayerManager.Instance.GetPlayerLevels();

            string lastUnlockedLevel = String.Empty;
            if (levelsPlayerData != null && levelsPlayerData.Count > 0)
            {
                lastUnlockedLevel = levelsPlayerData[levelsPlayerData.Count - 1].Id;
            }


            int maxLevelUnlocked = 0;
            if (levelsPlayerData != null)
            {
                foreach (PlayerLevelData levelPlayerData in levelsPlayerData)
                {
                    int levelNumber = GetLevelIdNumber(levelPlayerData.Id);
                    if (levelNumber > maxLevelUnlocked)
                    {
                        maxLevelUnlocked = levelNumber;
                    }
                }
            }


            // With the parsing here, the last entry is one of those scanned, so its number never
            // exceeds the maximum and the increment runs; a null or empty list gives 1, unlocking
            // only the first level.
            if (Ben10LevelManager.Instance.GetLevelIdNumber(lastUnlockedLevel) <= maxLevelUnlocked)
            {
                maxLevelUnlocked ++;
            }

            return maxLevelUnlocked;
        }

        /// <summary>
        /// Walks down from TopLevel to level 1 and returns the first level that is not locked; if
        /// none is found, GetLevel receives an empty id.
        /// </summary>
        public virtual LevelData GetLastUnlockedLevel()
        {
            string lastUnlockedLevelId = String.Empty;


            int topMapLevelNumber = GetLevelIdNumber(Ben10ConfigManager.Instance.AppConfig.TopLevel);
            for (int levelNumber = topMapLevelNumber; levelNumber > 0; levelNumber--)
            {
                string levelId = GetLevelIdFromNumber(levelNumber);
                if (!IsLevelLocked(levelId))
                {
                    lastUnlockedLevelId = levelId;
                    break;
                }
            }

            LevelData lastLevel = GetLevel(lastUnlockedLevelId);

            return lastLevel;
        }

        /// <summary>
        /// Takes the level list from every other LevelManager in the scene and disables each of
        /// them; when several exist, the one visited last supplies the list. IsInitialized is true
        /// only if that list and its Levels are non-null.
        /// </summary>
        protected static void RestoreFromPreviousInstance(Ben10LevelManager managerToRestore)
        {
            if(managerToRestore != null)
            {
                LevelManager[] levelManagers = FindObjectsOfType<LevelManager>();
                if (levelManagers != null && levelManagers.Length > 0)
                {
                    foreach(LevelManager levelManager in levelManagers)
                    {
                        if (levelManager != null && !levelManager.Equals(managerToRestore))
                        {
                            managerToRestore.LevelList = levelManager.LevelList;
                            
                            managerToRestore.IsInitialized = (managerToRestore.LevelList != null && managerToRestore.LevelList.Levels != null);

                            levelManager.enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes loaded level lists use the Eltanix data types.
        /// </summary>
        protected override LevelListData CreateLevelListDataInstance()
        {
            return new Ben10LevelListData();
        }
    }
}

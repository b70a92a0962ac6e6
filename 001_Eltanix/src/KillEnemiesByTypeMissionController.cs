/*
 * Narrows the kill mission to enemies whose configured type is in a list taken from the
 * win-condition data. The list is loaded after the base setup, and only deaths that pass both the
 * base enemy check and the type match advance the count.
 */
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class KillEnemiesByTypeMissionController : KillEnemiesMissionController
    {
        public List<int> ValidEnemyTypes;

        protected override void LoadControllerWithMissionData()
        {
            base.LoadControllerWithMissionData();

            if (MissionData != null && IsValidMissionType(MissionData.Type))
            {
                // This cast throws if the data object is not a Ben10WinConditionData. The list is
                // shared by reference, not copied.
                Ben10WinConditionData data = (Ben10WinConditionData)MissionData;
                ValidEnemyTypes = data.ValidEnemyTypes;
            }
            else
            {
                ValidEnemyTypes = new List<int>();
            }
        }

        protected override bool IsValidMissionType(int missionType)
        {
            return missionType == (int)Ben10WinConditionType.KillEnemiesByType;
        }

        protected override bool IsValidEnemy(DestructibleObject destructibleObject)
        {
            bool isValid = false;

            // If the list is null or empty, no death counts. A matching enemy without an
            // EnemyController or config is also rejected, but without a log.
            if (base.IsValidEnemy(destructibleObject) && ValidEnemyTypes != null && ValidEnemyTypes.Count > 0)
            {
                EnemyController enemy = destructibleObject.GetComponent<EnemyController>();
                if (enemy != null && enemy.EnemyConfig != null)
                {
                    int enemyType = enemy.EnemyConfig.Type;
                    // The first equal entry ends the search, and duplicate entries in the list
                    // have no extra effect.
                    foreach (int validType in ValidEnemyTypes)
                    {
                        if (validType == enemyType)
                        {
                            isValid = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                Debug.Log("[DefeatEnemiesMissionByTypeController] This destructible object is not valid: " + destructibleObject);
            }

            return isValid;
        }
    }
}

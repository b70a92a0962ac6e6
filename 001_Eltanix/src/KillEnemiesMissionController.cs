/*
 * Counts enemy deaths reported by the static destructible-object event. Each death that passes the
 * overridable enemy check adds one and re-evaluates the mission, so subclasses narrow what counts
 * by overriding only the check.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class KillEnemiesMissionController : MissionController
    {
        protected int MissionValue;

        protected override void BindEvents()
        {
            DestructibleObject.OnDied += HandleOnEnemyDied;
        }

        protected override void UnBindEvents()
        {
            DestructibleObject.OnDied -= HandleOnEnemyDied;
        }

        protected override bool IsValidMissionType(int missionType)
        {
            return missionType == (int)Ben10WinConditionType.KillEnemies;
        }

        public override void UpdateMissionState()
        {
            if (MissionState != null)
            {
                MissionState.CurrentObjectiveCount = MissionValue;
                CheckMissionState();
            }
        }

        protected virtual void HandleOnEnemyDied(DestructibleObject enemy)
        {
            if (IsValidEnemy(enemy))
            {
                // The count only grows. It is never reset here, so re-initialising the controller
                // keeps earlier kills.
                MissionValue++;
                UpdateMissionState();
            }
        }

        protected virtual bool IsValidEnemy(DestructibleObject enemy)
        {
            // Only objects whose config marks them as ENEMY count. Destroyed props and null
            // references are ignored.
            return enemy != null && enemy.Config != null && enemy.Config.ObjectType == ModuleObjectType.ENEMY;
        }
    }
}

/*
 * Turns boss damage into mission progress. When the mission starts, the maximum hit count is read
 * from the scene's boss, and the hit list is reset. After that, every hurt event records which
 * button caused it and recomputes progress as lives lost.
 */
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class BossHitMissionController : MissionController
    {
        /// <summary>
        /// Used as the hit target only when no boss with data is found at load, because otherwise
        /// its value is replaced by the boss's starting lives.
        /// </summary>
        public int MaxHits = 3;

        public List<int> BossButtonsHits;

        protected int MissionValue;

        protected override void BindEvents()
        {
            Ben10BossEnemyController.OnGetHurt += HandleOnBossHurt;
        }

        protected override void UnBindEvents()
        {
            Ben10BossEnemyController.OnGetHurt -= HandleOnBossHurt;
        }

        protected override bool IsValidMissionType(int missionType)
        {
            // One controller serves two mission types, so the factory can map both BossHit and
            // HexHit to this prefab.
            return missionType == (int)Ben10WinConditionType.BossHit || missionType == (int)Ben10WinConditionType.HexHit;
        }

        protected override void LoadControllerWithMissionData()
        {
            base.LoadControllerWithMissionData();

            // FindObjectOfType returns the first active boss it finds, so a scene with several
            // bosses bases the target on only one of them.
            Ben10BossEnemyController boss = GameObject.FindObjectOfType<Ben10BossEnemyController>();
            if (boss != null && boss.BossData != null)
            {
                MaxHits = boss.BossData.Lives;
            }

            BossButtonsHits = new List<int>();
        }

        public override void UpdateMissionState()
        {
            if (MissionState != null)
            {
                MissionState.CurrentObjectiveCount = MissionValue;
                CheckMissionState();
            }
        }

        /// <summary>
        /// The handler is subscribed to a static event, so hurt events from any boss in the scene
        /// reach it.
        /// </summary>
        protected virtual void HandleOnBossHurt(Ben10BossEnemyController boss, ModuleObject damageSource)
        {
            if (boss != null)
            {
                if (damageSource != null && damageSource is BossHurtButtonTrigger)
                {
                    BossHurtButtonTrigger btn = (BossHurtButtonTrigger)damageSource;
                    int btnIdx = btn.Index;
                    BossButtonsHits.Add(btnIdx);
                }
                else
                {
                    // Without a button source, the hit count before this hit is stored instead of
                    // a button index, which keeps one entry per hit.
                    int btnIdx = MissionValue;
                    BossButtonsHits.Add(btnIdx);
                }

                // Progress is lives lost, not a running counter. For example, MaxHits 3 and 1 life
                // left gives 2. A boss with more lives than MaxHits would give a negative value,
                // which is clamped to 0.
                MissionValue = MaxHits - boss.BossData.Lives;
                if (MissionValue <= 0)
                {
                    MissionValue = 0;
                }

                UpdateMissionState();
            }
        }
    }
}

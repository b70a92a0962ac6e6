/*
 * When launched, finds a boss controller in the scene, if one exists, and forces its die state.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class BossDieTriggerModuleObject: TriggerModuleObject
	{
		public override void LaunchTrigger()
		{
			Ben10BossEnemyController boss = FindObjectOfType<Ben10BossEnemyController>();
			
			if (boss != null)
			{
				boss.ChangeState((int) BossStateEnum.Die);
			}
		}
	}
}

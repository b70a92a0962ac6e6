/*
 * When launched, finds a boss controller in the scene, if one exists, and switches it to landing.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class BossStopTriggerModuleObject: TriggerModuleObject
	{
		public override void LaunchTrigger()
		{
			Ben10BossEnemyController boss = FindObjectOfType<Ben10BossEnemyController>();
			
			if (boss != null)
			{
				boss.ChangeState((int) BossStateEnum.Landing);
			}
		}
	}
}

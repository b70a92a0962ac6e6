/*
 * When launched, finds a boss controller in the scene, if one exists, and switches it to
 * shoot-charge.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class BossStartShootModuleObject: TriggerModuleObject
	{
		public override void LaunchTrigger()
		{
			Ben10BossEnemyController boss = FindObjectOfType<Ben10BossEnemyController>();
			
			if (boss != null)
			{
				boss.ChangeState((int) BossStateEnum.ShootCharge);
			}
		}
	}
}

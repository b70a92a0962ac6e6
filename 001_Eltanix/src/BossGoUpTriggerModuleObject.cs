/*
 * When launched, finds a boss controller in the scene, if one exists, and switches it to the go-up
 * state.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class BossGoUpTriggerModuleObject: TriggerModuleObject
	{
		public override void LaunchTrigger()
		{
			Ben10BossEnemyController boss = FindObjectOfType<Ben10BossEnemyController>();
			
			if (boss != null)
			{
				boss.ChangeState((int) BossStateEnum.GoUp);
			}
		}
	}
}

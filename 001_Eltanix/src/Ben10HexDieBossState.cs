/*
 * Boss state that, on entry, disables the hex boss's collider.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexDieBossState: BossEnemyState
	{
		public override void StartState()
		{
			base.StartState();

			(BossController as Ben10HexBossController).HexCollider.enabled = false;
		}



	}
}

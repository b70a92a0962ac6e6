/*
 * Boss state that waits IdleTime seconds on the ground, then goes to ground charge-shoot, but only
 * while ground shots remain.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexGroundIdleBossState : BossEnemyState 
	{		
		public float IdleTime;
		
		public override void StartState ()
		{
			base.StartState ();
		}
		
		public virtual void Update ()
		{
			if (!IsPaused) {
				IdleTime -= Time.deltaTime;

				if (IdleTime <= 0 && BossController.BossData.ShootsOnGround > 0) {
					ChangeState ((int)BossStateEnum.GroundChargeShoot, true);
				}
			}
		}
	}
}

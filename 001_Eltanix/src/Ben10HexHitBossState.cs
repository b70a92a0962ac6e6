/*
 * Boss state entered on a hit: it disables the collider, sets ground shots to 1, deals one damage,
 * and raises air shots by one up to 2. It then drifts along z for GoBackTime seconds before going
 * to go-up, or to die with no lives left. The collider is re-enabled when the state finishes.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexHitBossState: BossEnemyState
	{

		public float GoBackTime;

		protected float Speed;

		public override void StartState()
		{
			base.StartState();
			(BossController as Ben10HexBossController).HexCollider.enabled = false;
			(BossController as Ben10HexBossController).SetNumberOfGroundShoots (1);
			BossController.GetHurt( 1, null ) ;

			if (BossController.BossData.ShootsOnAir < 2) {
				BossController.BossData.ShootsOnAir++;
			}

			Speed = BossController.BossData.GoBackSpeed;
		}

		
		public override void FinishState()
		{
			(BossController as Ben10HexBossController).HexCollider.enabled = true;
			base.FinishState ();
		}
		
		public virtual void Update()
		{
			if (!IsPaused)
			{
				GoBackTime -= Time.deltaTime;
				
				float offset = Time.deltaTime * (Speed);
				BossController.transform.position += new Vector3(0, 0, offset);
				
				if( GoBackTime <= 0 )
				{
					if( BossController.BossData.Lives > 0 )
					{
						ChangeState((int)BossStateEnum.GoUp, true);
					}else
					{
						ChangeState((int)BossStateEnum.Die, true);
					}
				}
			}
		}
	}
}

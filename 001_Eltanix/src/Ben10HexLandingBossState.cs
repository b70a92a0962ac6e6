/*
 * Boss state that lowers the boss by GoUpHeight: it drifts along z at go-back speed, starts
 * descending at landing velocity after OffsetToGoDown seconds, and switches to ground idle once y
 * reaches the entry height minus GoUpHeight.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexLandingBossState: BossEnemyState
	{
		protected float Height;
		protected float Speed;
		protected float ActualHeight;

		public float OffsetToGoDown = 1;

		public override void StartState()
		{
			base.StartState();

			Height = BossController.BossData.GoUpHeight;
			Speed = BossController.BossData.LandingVelocity;
			ActualHeight = BossController.gameObject.transform.position.y;
		}

		public override void FinishState()
		{
			base.FinishState();
		}

		public virtual void Update()
		{
			if (!IsPaused)
			{
				float offset = Time.deltaTime * (Speed);
				float offsetZ = Time.deltaTime * (BossController.BossData.GoBackSpeed);

				// OffsetToGoDown is a delay counted down in place; with 1, the boss only moves
				// along z for the first second.
				OffsetToGoDown -= Time.deltaTime;

				if( OffsetToGoDown <= 0 )
				{
					BossController.transform.position += new Vector3(0, -offset, offsetZ);
				}else{
					BossController.transform.position += new Vector3(0, 0, offsetZ);
				}

				if( BossController.transform.position.y <= ActualHeight - Height )
				{
					ChangeState((int)BossStateEnum.GroundIdle, true);
				}
			}
		}
	}
}

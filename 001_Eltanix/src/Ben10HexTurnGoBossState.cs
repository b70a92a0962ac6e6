/*
 * Boss state that raises the boss along y at landing velocity by GoUpHeight, then switches to
 * idle-shoot; entering at y 2 with height 15 ends at y 17 or above.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexTurnGoBossState: BossEnemyState
	{
		protected float Height;
		protected float Speed;
		protected float ActualHeight;
		
		public override void StartState()
		{
			base.StartState();

			Height= BossController.BossData.GoUpHeight;
			Speed = BossController.BossData.LandingVelocity;
			ActualHeight = BossController.gameObject.transform.position.y;
		}

		public virtual void Update()
		{
			if (!IsPaused)
			{
				float offset = Time.deltaTime * (Speed);
				BossController.transform.position += new Vector3(0, offset, 0);
				
				if( BossController.transform.position.y >= ActualHeight + Height )
				{
					ChangeState((int)BossStateEnum.IdleShoot, true);
				}
			}
		}
	}
}

/*
 * Boss state that slides the boss 3 units left or right along x at the change-lane speed, then
 * switches to ground idle once it reaches or passes the destination.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexChangeLaneBossState: BossEnemyState
	{
		public BossChangeLaneDirecction Direction;

		protected float Destination;
		protected float Speed;


		public override void StartState()
		{
			base.StartState();

			Speed = BossController.BossData.ChangeLaneSpeed;

			if( Direction.Equals(BossChangeLaneDirecction.Left) )
			{
				Destination = BossController.transform.position.x - 3;
				// Speed is negated for left moves so Update can add it unchanged; from x 0 going
				// left, the destination is -3 and x falls each frame.
				Speed = -Speed;
			}else
			{
				Destination = BossController.transform.position.x + 3;
			}
		}

		public virtual void Update()
		{
			if (!IsPaused)
			{
				float offset = Time.deltaTime * (Speed);
				BossController.transform.position += new Vector3(offset,0, 0);

				// The comparison follows the move direction, so overshooting in one frame still
				// ends the state.
				if( Direction.Equals(BossChangeLaneDirecction.Left) )
				{
					if( BossController.transform.position.x <= Destination )
					{
						ChangeState((int)BossStateEnum.GroundIdle, true);
					}
				}else
				{
					if( BossController.transform.position.x >= Destination )
					{
						ChangeState((int)BossStateEnum.GroundIdle, true);
					}
				}
			}
		}
	}
}

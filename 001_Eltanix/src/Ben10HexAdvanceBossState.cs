/*
 * Boss state that moves the boss forward along z at the go-back speed until it reaches a target z,
 * then switches to idle-shoot.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexAdvanceBossState: BossEnemyState
	{
		public float Distance;

		protected float Speed;

		protected float ActualPosition;

		public override void StartState()
		{
			base.StartState();

			ActualPosition = BossController.gameObject.transform.position.z;

			// Turns Distance into an absolute z target: starting at z 40 with Distance 15 gives
			// 55.
			Distance += ActualPosition;

			Speed = BossController.BossData.GoBackSpeed;
		}

		public virtual void Update()
		{
			if (!IsPaused)
			{
				float offset = Time.deltaTime * (Speed);
				BossController.transform.position += new Vector3(0, 0, offset);

				if( BossController.transform.position.z >= Distance )
				{
					ChangeState((int)BossStateEnum.IdleShoot, true);
				}
			}
		}
	}
}

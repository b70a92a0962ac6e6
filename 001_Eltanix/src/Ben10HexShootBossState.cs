/*
 * Boss state that releases the staged projectiles on entry and, after ShootingTime, goes to
 * idle-shoot in air mode or to ground idle otherwise. In air mode it moves along z at the player's
 * speed; in ground mode it uses up one ground shot.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexShootBossState: BossEnemyState
	{

		public float ShootingTime;

		protected float Speed;

		public bool MustMove = true;

		public override void StartState()
		{
			base.StartState();
			
			Speed = Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.Data.CurrentSpeed;
			(BossController as Ben10HexBossController).ShootProjectiles();

			if( !MustMove )
			{
				// Using up a ground shot here is what eventually stops ground idle from returning
				// to charge-shoot.
				BossController.BossData.ShootsOnGround--;
			}
		}

		
		public override void OnHitTrigger()
		{

		}

		public virtual void Update()
		{


			if (!IsPaused)
			{
				Speed = Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.Data.CurrentSpeed;
				float offset = Time.deltaTime * (Speed);
				ShootingTime -= Time.deltaTime;

				if( MustMove )
				{
					BossController.transform.position += new Vector3(0, 0, offset);

					if( ShootingTime <= 0 )
					{
						ChangeState((int)BossStateEnum.IdleShoot, true);
					}
				}else
				{
					if ( ShootingTime <= 0 )
					{
						ChangeState((int)BossStateEnum.GroundIdle, true);
					}
				}
			}
		}
	}
}

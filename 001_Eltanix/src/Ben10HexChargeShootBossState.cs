/*
 * Boss state that stages projectiles on entry, moves the boss along z at the player's current
 * speed while MustMove is set, and picks the next state once RechargeTime runs out. With MustMove
 * it goes to die-advance; without it, it goes to ground idle with ground shots zeroed when lives
 * are 1 or fewer, otherwise to die-landing.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexChargeShootBossState: BossEnemyState
	{

		public float RechargeTime;


		protected float Speed;
		public bool MustMove = true;

		public override void StartState()
		{
			base.StartState();

			Speed = Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.Data.CurrentSpeed;

			// Projectiles are skipped only for a grounded boss on its last life; MustMove is
			// passed as the in-air flag, so air mode spawns ShootsOnAir projectiles.
			if (!(BossController != null && BossController.BossData.Lives <= 1 && !MustMove)) {
				(BossController as Ben10HexBossController).InstantiateProjectiles( MustMove, BossController.BossData.ShootsOnAir );
			}
		}

		/// <summary>
		/// Empty override, so hit triggers have no effect during this state.
		/// </summary>
		public override void OnHitTrigger()
		{
		}

		public virtual void Update()
		{		
			if (!IsPaused)
			{
				Speed = Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.Data.CurrentSpeed;
				float offset = Time.deltaTime * (Speed);
				RechargeTime -= Time.deltaTime;

				if( MustMove )
				{
					BossController.transform.position += new Vector3(0, 0, offset);
				}

				if( RechargeTime <= 0 )
				{
					if(MustMove)
					{
						ChangeState((int)BossStateEnum.DieAdvance, true);
					}else
					{
						if( BossController != null && BossController.BossData.Lives <= 1 )
						{
							BossController.BossData.ShootsOnGround = 0;
							ChangeState((int)BossStateEnum.GroundIdle, true);
						}else
						{
							ChangeState((int)BossStateEnum.DieLanding, true);
						}
					}
				}
			}
		}
	}
}

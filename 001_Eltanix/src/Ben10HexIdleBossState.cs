/*
 * Opening hex boss state: sets lives to 3 on entry and, after IdleTime seconds, goes to go-up if
 * ground shots remain.
 */
using UnityEngine;

namespace Eltanix
{
	public class Ben10HexIdleBossState : BossEnemyState
	{

		public float IdleTime;


		public override void StartState()
		{
			base.StartState();
			(BossController as Ben10HexBossController).BossData.Lives = 3;
		}

		public virtual void Update()
		{		
			if (!IsPaused)
			{
				IdleTime -= Time.deltaTime;

				if( IdleTime <= 0  && BossController.BossData.ShootsOnGround > 0)
				{
					ChangeState((int)BossStateEnum.GoUp, true);
				}
			}
		}
	}
}

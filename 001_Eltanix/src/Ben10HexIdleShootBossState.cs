/*
 * Boss state with no exit of its own: it keeps the boss moving along z at the player's current
 * speed while MustMove is set and ignores hit triggers, until another object changes the boss
 * state.
 */
using UnityEngine;
namespace Eltanix
{
	public class Ben10HexIdleShootBossState: BossEnemyState
	{
		protected float Speed;
		
		
		public bool MustMove = true;

		public override void StartState()
		{
			base.StartState();
			
			Speed = Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.Data.CurrentSpeed;
		}

		public override void OnHitTrigger()
		{
		}

		public virtual void Update()
		{		
			if (!IsPaused)
			{
				// Speed is read again each frame so the boss keeps pace as the player's speed
				// changes.
				Speed = Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.Data.CurrentSpeed;
				float offset = Time.deltaTime * (Speed);


				if( MustMove )
				{
					BossController.transform.position += new Vector3(0, 0, offset);
				}
			}
		}
	}
}

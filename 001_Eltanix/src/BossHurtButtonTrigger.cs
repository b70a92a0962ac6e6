/*
 * Button trigger that, when the boss can be hurt, damages it by Damage, raises the crystal
 * animation and, after 3 seconds, swaps the crystal for its disabled version and hides the button.
 * If the boss cannot be hurt and the trigger disables its collider on collide, the collider is
 * restored after 2 seconds.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class BossHurtButtonTrigger : TriggerModuleObject
	{
		public int Index ;
		public int Damage;
		
		public Animator CristalAnimator;
		public GameObject CristalDisable;

		public override void LaunchTrigger ()
		{

			Ben10BossEnemyController boss = FindObjectOfType<Ben10BossEnemyController>();

			if (boss != null && boss.CanGetHurt)
			{
		 		boss.GetHurt(Damage,this);
				if (CristalAnimator != null)
				{					
					CristalAnimator.SetTrigger("GoUp");
				}


				if (CristalDisable != null)
				{
					Invoke("EnableCristal", 3f);
				}
			}else if (DisableColliderOnCollide)
			{
				Invoke("RestoreCollider", 2f);
			}
		}

		public virtual void EnableCristal()
		{
			CristalAnimator.gameObject.SetActive(false);
			CristalDisable.gameObject.SetActive(true);

			this.gameObject.SetActive(false);
		}

		public virtual void RestoreCollider()
		{
			// The collider is looked up in the hierarchy the first time it is needed and kept.
			if (Collider == null)
			{
				Collider = GameObjectUtils.GetComponentInHierarchy<Collider>(gameObject, true, true);
			}
			
			if (Collider != null)
			{
				Collider.enabled = true;
			}
		}
	}
}

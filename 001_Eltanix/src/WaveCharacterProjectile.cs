/*
 * Projectile that travels along its move direction for LifeTime seconds. It sinks at FallSpeed
 * unless a module object of type 0 or 1 lies within 1 unit below it. Through trigger contacts it
 * acts on the gates, enemies and destructible boxes it passes through.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix 
{
	public class WaveCharacterProjectile : CharacterProjectile 
	{
		public float FallSpeed = 0.3f;
		
		public float LifeTime;
		public AudioClip SFX;
		
		protected float CurrentLifeTime;
		
		/// <summary>
		/// The sound plays once when the object is created, not on each activation.
		/// </summary>
		private void Awake()
		{
			if(this.SFX != null)
			{
				Ben10GameManager.Instance.SoundManager.PlaySound(this.SFX);
			}
		}
		public override void SetActive(bool active)
		{
			if(active)
			{
				// The lifetime restarts on every activation.
				CurrentLifeTime = this.LifeTime;
			}
			
			base.SetActive(active);
		}
		
		#region CharacterProjectile members
		/// <summary>
		/// Physical collisions do nothing; hits are handled only through OnTriggerEnter.
		/// </summary>
		protected override void CollisionActions(Collision collision)
		{
		}
		
		protected override void Update()
		{
			if(this.IsActive)
			{
				float deltaTime = Time.deltaTime;
				
				float moveDistance = deltaTime * Velocity;
				
				CurrentLifeTime-=deltaTime;
				
				RaycastHit hit;
				
				if (Physics.Raycast(transform.position, Vector3.down, out hit, 1))
				{
					ModuleObject moduleObject = hit.collider.gameObject.GetComponentInParent<ModuleObject>();
					
					if(moduleObject != null && (moduleObject.Config.ObjectType == 0 || moduleObject.Config.ObjectType == 1))
					{
						MoveDirection.y = 0;
					}
					else
					{
						MoveDirection.y = -FallSpeed;
					}
				}
				else
				{
					MoveDirection.y = -FallSpeed;
				}
				
				transform.position += MoveDirection*moveDistance;
				
				if(this.CurrentLifeTime <= 0)
				{
					DestroySelf();
				}
			}
		}
		
		#endregion
		
		public virtual void OnTriggerEnter(Collider collider)
		{
			ColliderActions(collider);
		}
		
		/// <summary>
		/// The projectile does not destroy itself on a hit, so it can affect several objects before
		/// its lifetime runs out. A gate and an enemy on the same object both react, while a
		/// destructible box is hurt only when no enemy is present.
		/// </summary>
		protected virtual void ColliderActions(Collider collider)
		{
			if(collider != null && collider.gameObject != null)
			{
				if(collider.gameObject.GetComponent<GateModuleObject>() != null)
				{
					collider.gameObject.GetComponent<GateModuleObject>().ApplyAction();
				}
				
				EnemyController enemy = collider.gameObject.GetComponent<EnemyController>();
				
				if(enemy != null)
				{
					enemy.ShootCollided();
				}
				else
				{
					
					Ben10DestructibleBoxController destroyableObj = collider.gameObject.GetComponent<Ben10DestructibleBoxController>();
					
					if(destroyableObj != null)
					{
						destroyableObj.GetHurt(1, true);
					}
				}
			}
		}
	}
}

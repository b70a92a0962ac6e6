/*
 * Projectile that moves toward -z at Speed until MaxLifeTime passes or it touches something, then
 * destroys its own GameObject. While enabled, it listens to the game pause event, and pausing
 * freezes both its movement and its lifetime.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;

	public class Ben10EnemyProjectile : MonoBehaviour 
	{
		
		#region Public attributes
		
		public float Speed;
		public float MaxLifeTime;
		public bool IsAlive = true;
		
		#endregion
		
		#region Protected attributes
		
		protected bool IsPaused;
		protected float CurrentLifeTime;
		
		#endregion

		#region Protected methods
		
		protected virtual void OnEnable()
		{
			Ben10GameManager.OnGamePause += HandleOnGamePause;
		}
		
		protected virtual void OnDisable()
		{
			Ben10GameManager.OnGamePause -= HandleOnGamePause;
		}
		
		protected virtual void Update()
		{
			if (IsAlive && !IsPaused)
			{
				float deltaTime = Time.deltaTime;
				float distanceToMove = deltaTime * Speed;
				// Lifetime only advances while the projectile is alive and unpaused, so paused
				// time does not count toward MaxLifeTime.
				CurrentLifeTime += deltaTime;
				if (CurrentLifeTime >= MaxLifeTime)
				{
					IsAlive = false;
					SelfDestroy();
				}
				else
				{
					transform.position += Vector3.back * distanceToMove;
				}
			}
		}
		
		protected virtual void OnCollisionEnter(Collision col)
		{
			SelfDestroy();

		}
		protected virtual void OnTriggerEnter(Collider collider)
		{
			if (collider != null)
			{
				// Triggers on the CoinMagnet layer pass through. Any other trigger destroys the
				// projectile.
				if (!collider.gameObject.layer.Equals(LayerMask.NameToLayer("CoinMagnet")))
				{
					SelfDestroy();
				}
			}			
		}
		protected void SelfDestroy()
		{
			IsAlive = false;
			Destroy(gameObject);
		}

		protected virtual void HandleOnGamePause(bool paused)
		{
			IsPaused = paused;
		}
		
		#endregion

	}
}

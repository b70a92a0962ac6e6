using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Character projectile.
	/// </summary>
	public class CharacterProjectile : MonoBehaviour
	{
		public ParticleSystem ImpactParticles; /**< Impact particles */

		public float Velocity = 10; /**< Velocity */
		/// <summary>
		/// Default travel distance used when no destination has been set before activation.
		/// </summary>
		public float ShootDistance = 25f; /**< Shoot distance */

		protected Vector3 MoveDirection = new Vector3 (0.0f, 0.0f, 1.0f); /**< Move direction */
		protected Vector3 Destination = Vector3.zero; /**< Destination */
		protected bool IsActive; /**< Is active */

		/// <summary>
		/// Update this instance.
		/// </summary>
		protected virtual void Update ()
		{
			if ( IsActive ) {
				// Movement scales with frame time, so Velocity is in units per second.
				var velocity = Time.deltaTime * Velocity;
				transform.position += MoveDirection * velocity;
				// Within 0.5 units counts as arrival; a very high speed could carry the projectile
				// past this range in a single frame.
				if ( Vector3.Distance ( transform.position, Destination ) <= 0.5f ) {
					DestroySelf ();
				}
			}
		}

		/// <summary>
		/// Raises the collision enter event.
		/// </summary>
		/// <param name="collision">Collision.</param>
		protected virtual void OnCollisionEnter (Collision collision)
		{
			CollisionActions (collision);
		}

		/// <summary>
		/// Collisions the actions.
		/// </summary>
		/// <param name="collision">Collision.</param>
		protected virtual void CollisionActions (Collision collision)
		{
			if ( collision != null && collision.gameObject != null ) {
				// Only objects with an EnemyController react; other collisions leave the
				// projectile flying.
				var controller = collision.gameObject.GetComponent<EnemyController> ();
				if ( controller != null ) {					
					controller.ShootCollided();
					DestroySelf ();
				}
			}
		}		

		/// <summary>
		/// Destroies the self.
		/// </summary>
		protected virtual void DestroySelf() {
			if ( ImpactParticles != null ) {
				// The impact effect is a separate object, so it keeps playing after the projectile
				// is destroyed.
				var instance = Instantiate ( ImpactParticles );
				instance.transform.position = transform.position;
				instance.Play(true);
			}
			Destroy ( gameObject ); 
		}

		/// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="active">If set to <c>true</c> active.</param>
		public virtual void SetActive ( bool active ) {
			// Vector3.zero marks an unset destination, so a real target at the world origin is
			// treated as unset.
			if ( Destination == Vector3.zero ) {
				SetDestination ( transform.position + MoveDirection * ShootDistance );
			}
			IsActive = active;
		}

		/// <summary>
		/// Sets the destination.
		/// </summary>
		/// <param name="newDestination">New destination.</param>
		public virtual void SetDestination ( Vector3 newDestination ) {
			Destination = newDestination;
			// Leaves the direction unchanged when the destination is the origin.
			if ( Destination != Vector3.zero ) {
				SetMoveDirection ( ( Destination - transform.position ).normalized );
			}
		}

		/// <summary>
		/// Sets the move direction.
		/// </summary>
		/// <param name="newMoveDirection">New move direction.</param>
		public virtual void SetMoveDirection ( Vector3 newMoveDirection ) {
			MoveDirection = newMoveDirection;
		}
	}
}

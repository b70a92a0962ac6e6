/*
 * Base component for things the player can touch. At Awake it caches a collider found in its
 * hierarchy and enables it. When DisableColliderOnCollide is set, it turns that collider off after
 * a collision involving the player, so the receiver reacts once until re-enabled.
 */
namespace ElvaLia {
	using UnityEngine;

	public class CollisionReceiver : MonoBehaviour {
		/// <summary>
		/// Ids of CollisionReceiverType: what kind of receiver the player touched.
		/// </summary>
		public static class Type {
			public const int MODULE_OBJECT = 0;
			public const int COLLECTIBLE = 1;
			public const int TRIGGER = 2;
			public const int PROJETILE = 3;
			public const int TUTORIAL = 4;
		}

		/// <summary>
		/// Holds one of the Type ids above. It is hidden from the inspector and is what
		/// CollisionManager reports in its events.
		/// </summary>
		[HideInInspector]
		public int CollisionReceiverType;
		public bool DisableColliderOnCollide = true;
		protected Collider Collider;

		protected virtual void Awake() {
			// Enabling the collider here undoes a disable left from an earlier collision.
			this.Collider = GameObjectUtils.GetComponentInHierarchy<Collider>(this.gameObject, true, true);
			if (this.Collider != null) {
				this.Collider.enabled = true;
			}
		}

		/// <summary>
		/// The player is looked up from hit.controller, the moving CharacterController, not from
		/// the object that was hit.
		/// </summary>
		public virtual void Collide(ControllerColliderHit hit) {
			if (hit != null && hit.gameObject != null && DisableColliderOnCollide) {
				PlayerController player = GameObjectUtils.GetComponentInHierarchy<PlayerController>(hit.controller.gameObject, true, true);
				if (player != null && this.Collider != null) {
					this.Collider.enabled = false;
				}
			}
		}

		/// <summary>
		/// The trigger version only checks that GameManager has a PlayerController. It does not
		/// check that the entering collider belongs to that player.
		/// </summary>
		public virtual void Collide(Collider collider) {
			if (collider != null && collider.gameObject != null && DisableColliderOnCollide) {
				PlayerController player = null;
				player = GameManager.Instance.PlayerManager.PlayerController;
				if (player != null && this.Collider != null) {
					this.Collider.enabled = false;
				}
			}
		}

	}
}

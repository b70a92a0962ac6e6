/*
 * Entry point for Unity's physics callbacks. For a controller hit or a trigger enter, it gathers
 * every CollisionReceiver in the touched object's hierarchy and calls Collide on each. After each
 * receiver it raises a static event carrying that receiver's type id. OnEnable runs Init and then
 * BindEvents, and OnDisable calls UnBindEvents; all three hooks are empty here for subclasses to
 * fill.
 */
namespace ElvaLia {
	
	using System;
	using UnityEngine;
	
	public class CollisionManager : MonoBehaviour {
		
		public virtual void Init() { }
		
		protected virtual void OnEnable() {
			this.Init();
			this.BindEvents();
		}
		
		protected virtual void OnDisable() {
			this.UnBindEvents();
		}
		
		protected virtual void BindEvents() { }
		
		protected virtual void UnBindEvents() { }


		public static event Action<Int32, ControllerColliderHit> OnCollisionDetected;
		public static event Action<Int32, CollisionReceiver> OnTriggerDetected;

		/// <summary>
		/// Unity calls this on the object whose CharacterController moved into a collider.
		/// </summary>
		protected virtual void OnControllerColliderHit(ControllerColliderHit hit) {
			NotifyCollisionToCollisionReceiver(hit);
		}

		protected virtual void OnTriggerEnter(Collider collider) {
			NotifyCollisionToTrigger(collider);
		}

		/// <summary>
		/// The event fires once per receiver, not once per hit. A hit on an object with two
		/// receivers raises OnCollisionDetected twice, each time after that receiver's own Collide.
		/// </summary>
		protected virtual void NotifyCollisionToCollisionReceiver(ControllerColliderHit hit) {
			if (hit != null && hit.gameObject) {
				CollisionReceiver[] collisionReceivers = GameObjectUtils.GetComponentsInHierarchy<CollisionReceiver>(hit.gameObject, true, true);

				if (collisionReceivers != null && collisionReceivers.Length > 0) {
					foreach (CollisionReceiver collisionReceiver in collisionReceivers) {
						collisionReceiver.Collide(hit);

						if (CollisionManager.OnCollisionDetected != null) {
							CollisionManager.OnCollisionDetected(collisionReceiver.CollisionReceiverType, hit);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same fan-out as the controller path, but the trigger event passes the receiver itself
		/// instead of the collider.
		/// </summary>
		protected virtual void NotifyCollisionToTrigger(Collider collider) {
			if (collider != null && collider.gameObject) {
				CollisionReceiver[] collisionReceivers = GameObjectUtils.GetComponentsInHierarchy<CollisionReceiver>(collider.gameObject, true, true);

				if (collisionReceivers != null && collisionReceivers.Length > 0) {
					foreach (CollisionReceiver collisionReceiver in collisionReceivers) {
						collisionReceiver.Collide(collider);

						if (CollisionManager.OnTriggerDetected != null) {
							CollisionManager.OnTriggerDetected(collisionReceiver.CollisionReceiverType, collisionReceiver);
						}
					}
				}
			}
		}

	}
}

using UnityEngine;
using ElvaLia;
using SmartLocalization;

namespace Eltanix {	
	// Class Ben10BossCollisionManager. Handles the collison flow through the boss triggers
	public class Ben10BossCollisionManager : CollisionManager {
		// Events
		public static event System.Action<int, CollisionReceiver> OnBossTriggerDetected;
		
		// Events to trigger actions
		protected override void NotifyCollisionToTrigger(Collider collider) {
			if(collider != null && collider.gameObject) {
				// Receivers are collected from across the collider's hierarchy.
				CollisionReceiver[] collisionReceivers = GameObjectUtils.GetComponentsInHierarchy<CollisionReceiver>(collider.gameObject, true, true);

				// Only objects on the BossTriggers layer are handled; all other collisions are
				// ignored.
				if(collider.gameObject.layer == LayerMask.NameToLayer("BossTriggers") && collisionReceivers != null && collisionReceivers.Length > 0) {
					foreach(CollisionReceiver collisionReceiver in collisionReceivers) {
						// Collides the trigger
						collisionReceiver.Collide(collider);
						
						// Notifies if the collided trigger event is one of the targeted for the boss.
						if(OnBossTriggerDetected != null) {
							// Fires once per receiver, after that receiver's own Collide, with its
							// type as the first argument.
							OnBossTriggerDetected(collisionReceiver.CollisionReceiverType, collisionReceiver);
						}
					}
				}
			}			
		}						
	}
}

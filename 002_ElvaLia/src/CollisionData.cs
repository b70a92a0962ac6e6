/*
 * Bundles one controller hit with a receiver type id and the module object that was touched. It
 * turns the hit's surface normal into a direction, then asks that object's collision config which
 * action belongs to that direction.
 */
namespace ElvaLia {
	
	using System;
	using UnityEngine;
	
	public class CollisionData {
		
		public ControllerColliderHit HitInfo;
		public Int32 ReceiverType;
		public ModuleObject ModuleObject;

		public CollisionData(ControllerColliderHit hitInfo, Int32 receiverType, ModuleObject moduleObject) {
			this.HitInfo = hitInfo;
			this.ReceiverType = receiverType;
			this.ModuleObject = moduleObject;
		}

		/// <summary>
		/// Returns Front when no hit is stored. Otherwise the hit normal and the offset go to
		/// VectorUtils to pick the direction.
		/// </summary>
		public VectorDirection GetDirection(float offset = 0.1f) {
			VectorDirection direction = VectorDirection.Front;

			if (HitInfo != null) {
				direction = VectorUtils.GetVectorDirection(HitInfo.normal, offset);
			}

			return direction;
		}

		/// <summary>
		/// Stays None unless the module object, its collision config and the hit are all present,
		/// so a partly filled record resolves to no action.
		/// </summary>
		public CollisionAction GetCollisionAction(float offset = 0.1f) {
			CollisionAction action = CollisionAction.None;

			if (this.ModuleObject != null && this.ModuleObject.CollisionConfig != null && HitInfo != null) {
				VectorDirection direction = this.GetDirection(offset);
				action = ModuleObject.CollisionConfig.GetCollisionAction(direction);
			}

			return action;
		}


	}
}

/*
 * Holds one collision response chosen in the inspector for this object. It has a default action,
 * plus six per-face actions that apply only when AdvancedConfig is set, and GetCollisionAction
 * resolves a direction to one of them.
 */
using UnityEngine;

namespace ElvaLia
{
	public class CollisionConfig : MonoBehaviour {
		public CollisionAction
		DefaultCollisionAction;
		public bool
		AdvancedConfig;
		public CollisionAction
		FrontCollisionAction;
		public CollisionAction
		BackCollisionAction;
		public CollisionAction
		TopCollisionAction;
		public CollisionAction
		BottomCollisionAction;
		public CollisionAction
		LeftCollisionAction;
		public CollisionAction
		RightCollisionAction;

		/// <summary>
		/// Left, Right, Front and Back pick the action of the opposite face, while Up and Down pick
		/// Top and Bottom. Any other direction, or AdvancedConfig turned off, yields
		/// DefaultCollisionAction.
		/// </summary>
		public CollisionAction GetCollisionAction(VectorDirection direction)
		{
			CollisionAction collisionAction = DefaultCollisionAction;

			if (AdvancedConfig) {
				switch (direction) {
				case VectorDirection.Left:
					collisionAction = RightCollisionAction;
					break;
				case VectorDirection.Right:
					collisionAction = LeftCollisionAction;
					break;
				case VectorDirection.Up:
					collisionAction = TopCollisionAction;
					break;
				case VectorDirection.Down:
					collisionAction = BottomCollisionAction;
					break;
				case VectorDirection.Front:
					collisionAction = BackCollisionAction;
					break;
				case VectorDirection.Back:
					collisionAction = FrontCollisionAction;
					break;
				default:
					break;
				}
			}

			return collisionAction;
		}
	}
}

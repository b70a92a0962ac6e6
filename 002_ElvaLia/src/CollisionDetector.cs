/*
 * A receiver that runs the base collision handling and then raises a static event for hits that
 * pass a filter. The filter can be limited to objects carrying a PlayerController. On enable it
 * resolves its ModuleObject by searching children first, then parents. The file also holds a
 * serializable box description (location, offset, extents) with an empty and a full constructor.
 */
namespace ElvaLia {

	using System;
	using UnityEngine;

	public class CollisionDetector : CollisionReceiver {
		/// <summary>
		/// Static, so one subscription hears hits from every detector instance.
		/// </summary>
		public static event Action<ControllerColliderHit> OnCollisionDetected;
		public bool NotifyPlayerOnly;
		public ModuleObject ModuleObject;

		public virtual void Init() {
			GetModuleObject();
		}

		protected virtual void OnEnable() {
			this.Init();
		}

		/// <summary>
		/// The base call runs first, so the receiver's collider may already be disabled when
		/// listeners are notified.
		/// </summary>
		public override void Collide(ControllerColliderHit hit) {
			base.Collide(hit);

			if (hit != null && CheckNotify(hit.gameObject)) {
				NotifyCollision(hit);
			}
		}

		protected virtual void NotifyCollision(ControllerColliderHit hit) {
			if (CollisionDetector.OnCollisionDetected != null) {
				CollisionDetector.OnCollisionDetected(hit);
			}
		}

		/// <summary>
		/// With NotifyPlayerOnly off, any object passes. With it on, only an object that has a
		/// PlayerController component on itself passes; a null object fails.
		/// </summary>
		protected virtual bool CheckNotify(GameObject other) {
			bool notify = false;
			if (this.NotifyPlayerOnly) {
				if (other != null && other.gameObject) {
					PlayerController player = other.gameObject.GetComponent<PlayerController>();
					notify = (player != null);
				}
			} else {
				notify = true;
			}
			return notify;
		}

		/// <summary>
		/// Searches only when the field is unset, so a value assigned in the inspector is kept.
		/// Children are tried before parents.
		/// </summary>
		protected virtual void GetModuleObject() {
			if (this.ModuleObject == null) {
				this.ModuleObject = GetComponentInChildren<ModuleObject>();

				if (this.ModuleObject == null) {
					this.ModuleObject = GetComponentInParent<ModuleObject>();
				}
			}
		}

	}

	[System.Serializable]
	public class CollisionDetectorData {
		public EnemyLocation Location;
		public Vector3 BoxOffSet;
		public Vector3 BoxExtends;

		public CollisionDetectorData() {

		}

		public CollisionDetectorData(EnemyLocation location, Vector3 boxOffSet, Vector3 boxExtends) {
			this.Location = location;
			this.BoxOffSet = boxOffSet;
			this.BoxExtends = boxExtends;
		}
	}
}

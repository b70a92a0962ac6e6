/*
 * A coin that spins every frame and, once MoveToPosition gets a non-null target, moves toward that
 * target's current position each frame at MoveSpeed units per second. Collecting it plays
 * CollectSound, if set, through the game's sound manager, then runs the base collection.
 */
using UnityEngine;
using ElvaLia;
using ElvaLia.Plugins;

namespace Eltanix {
    // Class Ben10Coin. Inherits from Coin. A collectible of type coin.
    public class Ben10Coin : Coin {

        protected bool CoinMagnetAffected;
        protected Transform Targetposition;
        public float MoveSpeed = 10f;
        public float RotationSpeed = 3f;
        public float MinDegreesBetweenCoins = 10f;

		// Initializes the object
		protected override void Awake () {			
			base.Awake ();
            // Staggers each coin's starting spin by its depth. A coin at z = 40 with 10 degrees
            // starts turned 400 % 360 = 40 degrees.
            transform.Rotate(Vector3.up * ((transform.position.z * MinDegreesBetweenCoins) % 360));
		}

        protected virtual void Update() {
            if (CoinMagnetAffected) {
                float step = MoveSpeed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, Targetposition.position, step);
            }
            transform.Rotate(Vector3.up * RotationSpeed);
        }

		// Collectible collection event
		public override void Collect() {
            if (CollectSound != null) {
				Ben10GameManager.Instance.SoundManager.PlaySound(CollectSound);
			}
			base.Collect();
		}

        public virtual void MoveToPosition(Transform target) {
            if (target != null) {
                // The target is stored before the flag is raised because Update reads
                // Targetposition as soon as CoinMagnetAffected is true.
                Targetposition = target;
                CoinMagnetAffected = true;
            }
        }
    }
}

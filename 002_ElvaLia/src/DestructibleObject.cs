/*
 * Base behaviour for objects the player can destroy or avoid. It spawns a destruction particle and
 * plays a sound, works out which lane the object sits in from its x position, and raises static
 * events when the object dies, is avoided, or has its state lock changed. Because the events are
 * static, a subscriber hears about every instance and tells them apart by the argument passed.
 * GetHurt and ShootCollided do nothing here and are left for subclasses to override.
 */
using UnityEngine;
using System;

namespace ElvaLia {
	public class DestructibleObject : ModuleObject {

        [Header("Destruction Attributes")]
        public AudioClip            DestructionSFX;
		public ParticleSystem       DestructionParticle;
        public Transform            DestructionParticleContainer;

		public Transform 			AttackPosition;

		/// <summary>
		/// Written by LockState, which also raises OnStateLocked after changing it.
		/// </summary>
		public bool					isStateLocked;
        
        [Header("Score Attributes")]
        public float                ScorePerDefeated = 150;
        public float                ScorePerAvoided = 90;

        /// <summary>
        /// Static, so subscribers receive notifications from every instance; each handler is given
        /// the instance that raised it.
        /// </summary>
        public static event Action<DestructibleObject> OnDied;
        public static event Action<DestructibleObject> OnAvoided;

        public static event Action<DestructibleObject> OnStateLocked;

		public virtual void GetHurt(int attack, bool applyPushIfPossible = true){
			
		}

		public virtual int GetActualLane(){

			float x = transform.position.x;
			
			// Rounds x to the nearest whole number and integer-divides by 3 before the decimal
			// cast, so lanes are 3 units wide: x = 7.4 rounds to 7, 7 / 3 = 2, and the method
			// returns 1.
			int laneInstance = (int)Math.Floor((decimal)(Mathf.RoundToInt(x)/ 3));
			
			return laneInstance-1;
			
		}

		public virtual void DestroyObject(){
            
            if (DestructionParticle != null) {
                // Used only when there is no container: half the configured minimum size on each
                // axis, with the x part made negative when the rotation's x component is negative
                // (Mathf.Sign gives 1 for zero).
                Vector3 instanceOffset = new Vector3(Config.MinWidth / 2 * Mathf.Sign(transform.rotation.x), Config.MinHeight / 2, Config.MinLength / 2);

                ParticleSystem destructionParticle = Instantiate(DestructionParticle);
                if (DestructionParticleContainer != null)
                {
                    destructionParticle.transform.position = DestructionParticleContainer.position;
                }
                else
                {
                    destructionParticle.transform.position = transform.position + instanceOffset;
                    destructionParticle.transform.parent = null;
                }
                // The particle is always spawned upright, whatever the object's own rotation.
                destructionParticle.transform.rotation = Quaternion.identity;
                destructionParticle.Play();
			}

            if (DestructionSFX != null)
            {
                Singleton<GameManager>.Instance.SoundManager.PlaySound(DestructionSFX);
            }
        }

        /// <summary>
        /// Notifies that the object has died.
        /// </summary>
        public virtual void NotifyDied()
        {
            if ( OnDied != null )
            {
                DestructibleObject.OnDied( this );
            }
        }

        /// <summary>
        /// Locks the state to be not changed by other components
        /// </summary>
        public virtual void LockState( bool _lockState = true )
        {
            // The flag is set before the event fires so handlers read the new value; the event
            // fires for unlocking (false) as well as locking.
            isStateLocked = _lockState;

            if ( OnStateLocked != null )
            {
                DestructibleObject.OnStateLocked( this );
            }
        }

        /// <summary>
        /// Notifies that the player avoided the object.
        /// </summary>
        public virtual void NotifyAvoided()
        {
            if ( OnAvoided != null )
            {
                DestructibleObject.OnAvoided( this );
            }
        }
        public virtual void ShootCollided(){}
	}
}

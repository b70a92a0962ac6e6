/*
 * Moves a projectile along ProjectilePath each frame at Speed units per second until MaxLifeTime
 * seconds have passed or it enters any trigger collider, then destroys its GameObject. Init must
 * be called to start it; it destroys itself at once if no player controller is found.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyProjectile : MonoBehaviour
    {
       
        public float Speed;
        public float MaxLifeTime;
        public bool IsAlive;
        
        protected float CurrentLifeTime;
        
        /// <summary>
        /// Starts as Vector3.zero, so the projectile does not move until a direction is assigned.
        /// </summary>
        protected Vector3 ProjectilePath = Vector3.zero;

        // Use this for initialization
        public void Init()
        {
            PlayerController player = GameManager.Instance.PlayerManager.PlayerController;
            if (player != null)
            {
                this.CurrentLifeTime = 0;
                this.IsAlive= true;
            }
            else
            {
                SelfDestroy();
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (IsAlive)
            {
                float deltaTime = Time.deltaTime;

                float movementDelta = deltaTime * this.Speed;

                CurrentLifeTime += deltaTime;

                // Example: MaxLifeTime 2 at 60 frames per second ends the flight after about 120
                // frames.
                if (CurrentLifeTime >= MaxLifeTime)
                {
                    IsAlive = false;
                    SelfDestroy();
                }
                else
                {                    
                    this.transform.position += ProjectilePath*movementDelta;
                }
            }
        }

        protected virtual void OnTriggerEnter(Collider collider)
        {
            if (collider != null)
            {
                SelfDestroy();
            }
        }

        protected void SelfDestroy()
        {
            this.IsAlive = false;

            Destroy(this.gameObject);
        }
    }
}

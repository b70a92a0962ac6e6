/*
 * Attack state that turns the enemy toward the player's side, widens and shifts its box collider
 * toward the player's lane, shows the ball particles, and destroys the enemy after DestroyDelay
 * seconds. StartActions reads CanFly and calls ChangeColliderPosition before LookAt, because that
 * method sets both the collider and LookAtPoint.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyAttackState : EnemyState
    {
        protected bool CanFly;
        public float MoveControllerOffset = 3;
        public float DestroyDelay =3.0f;
        protected BoxCollider EnemyCollider;
        protected Transform EnemyObject;
        public float ColliderXSize = 4.5f;
        protected Vector3 LookAtPoint;

        protected override void StartActions()
        {
            base.StartActions();

            this.CanFly = this.EnemyController.EnemyConfig.CanFly;
            ChangeColliderPosition(GameManager.Instance.PlayerManager.PlayerController.Data.ActualLane);
            EnemyObject = this.EnemyController.transform.GetChild(0).transform;
            EnemyObject.transform.LookAt(LookAtPoint);
            this.EnemyController.ActivateBall(true);
        }


        /// <summary>
        /// Compares lanes to pick a shift of MoveControllerOffset. Example: enemy lane 0 and player
        /// lane 1 give moveXoffset -3 and a look point 4.5 to the enemy's right; a ground enemy at
        /// or below the player's height moves the collider center 3 left, and a flyer moves it 3
        /// right. With equal lanes the collider is left as it is and LookAtPoint stays
        /// Vector3.back.
        /// </summary>
        protected virtual void ChangeColliderPosition(int PlayerLane)
        {
            EnemyCollider = this.EnemyController.gameObject.GetComponent<BoxCollider>();
            float moveXoffset = 0.0f;
            Vector3 colliderCenter = EnemyCollider.center;
            Vector3 newColliderCenter = Vector3.zero;
            int enemyLane = this.EnemyController.GetActualLane();
            LookAtPoint = Vector3.back;
            if (enemyLane != PlayerLane)
            {
                if (enemyLane < PlayerLane)
                {
                    moveXoffset = -MoveControllerOffset;
                    LookAtPoint= this.EnemyController.transform.position + new Vector3(4.5f,0,0);
                }

                else if (enemyLane > PlayerLane)
                {
                    moveXoffset = MoveControllerOffset;
                    LookAtPoint = this.EnemyController.transform.position+ new Vector3(-1.5f, 0, 0);
                }

                if (!CanFly)
                {
                    if (this.EnemyController.transform.position.y <= this.EnemyController.Player.transform.position.y)
                    {
               
                        newColliderCenter = new Vector3(colliderCenter.x + moveXoffset, colliderCenter.y, colliderCenter.z);
                      
                    }
                }

                if (CanFly)
                {
                    newColliderCenter = new Vector3(colliderCenter.x - moveXoffset, colliderCenter.y, colliderCenter.z);
                 
                }

                //Change X collider size 
                EnemyCollider.size = new Vector3(ColliderXSize, EnemyCollider.size.y, EnemyCollider.size.z);

                // For a ground enemy above the player's height, newColliderCenter is still
                // Vector3.zero here.
                EnemyCollider.center = newColliderCenter;
            }

            // Invoke finds DestroySelf by name, so renaming that method silently stops the delayed
            // destroy; it is scheduled in every lane case.
            Invoke("DestroySelf",DestroyDelay);
        }

        /// <summary>
        ///Destroys the enemy object.
        /// </summary>
        public virtual void DestroySelf()
        {
            Destroy(this.EnemyController.gameObject);
        }

    }
}

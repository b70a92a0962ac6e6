/*
 * Kills the enemy: sets Defeated so no later state change is accepted, notifies the base death
 * handling, spawns the optional explosion offset from the enemy, makes the box collider a trigger
 * so it stops blocking, and destroys the enemy object after DestroyDelay seconds.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyDieState : EnemyState
    {

        public GameObject ExplosionParticle;

        public float DestroyDelay = 0.5f;

        public Vector3 PositionOffsetForParticle = new Vector3(1.5f, 1.0f, 0.0f);

        protected override void StartActions()
        {
            base.StartActions();
            this.EnemyController.Defeated = true;
            this.EnemyController.NotifyDied();
            DestroyEnemy();
        }

        protected virtual void DestroyEnemy()
        {
            if (ExplosionParticle != null)
            {
                Instantiate(ExplosionParticle, this.EnemyController.transform.position + PositionOffsetForParticle, Quaternion.identity);
            }
            BoxCollider boxc = this.EnemyController.gameObject.GetComponent<BoxCollider>();
            boxc.isTrigger = true;
            Destroy(this.EnemyController.gameObject, DestroyDelay);
        }
    }
}

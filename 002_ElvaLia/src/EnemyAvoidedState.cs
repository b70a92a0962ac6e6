/*
 * Marks the enemy as defeated, which makes EnemyController ignore further state changes, then
 * destroys the enemy object after DestroyDelay seconds through Invoke.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyAvoidedState : EnemyState
    {

        public float DestroyDelay = 2.0f;

        protected override void StartActions()
        {
            base.StartActions();
            this.EnemyController.Defeated = true;
            Invoke("DestroySelf",DestroyDelay);
        }

        protected virtual void DestroySelf()
        {
            Destroy(this.EnemyController.gameObject);
        }

    }
}

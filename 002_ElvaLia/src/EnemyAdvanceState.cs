/*
 * Moves the enemy straight toward negative z at the configured advance speed; the speed is copied
 * from the enemy's config when the state starts and applied every frame.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyAdvanceState : EnemyState
    {
        protected float AdvanceSpeed;

        protected override void StartActions()
        {
            base.StartActions();
            this.AdvanceSpeed = this.EnemyController.EnemyConfig.AdvanceSpeed;           
        }

        protected override void FinishActions()
        {
            base.FinishActions();            
        }

        protected virtual void Update()
        {
            // Speed is in units per second; AdvanceSpeed stays 0 until StartActions copies it, so
            // the enemy does not move before then.
            float movementDelta = Time.deltaTime * AdvanceSpeed;
            this.EnemyController.transform.position += (new Vector3(0, 0, -movementDelta));
        }
    }
}

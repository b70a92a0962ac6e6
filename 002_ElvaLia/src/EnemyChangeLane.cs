/*
 * Slides the enemy sideways toward the player's lane while it keeps advancing along negative z,
 * and requests the Idle state once its x position falls inside a window around the destination.
 * StartActions fixes the speed, direction and window once; Update only moves and checks.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyChangeLane : EnemyState
    {

        protected float AdvanceSpeed;
        protected float ChangeLaneSpeed;
        protected PlayerController PlayerController;
        protected int EnemyLane;
        public float Offset;
        protected float DestinationLaneXPosition;
        protected float MinDestinationX;
        protected float MaxDestinationX;

        protected override void StartActions()
        {
            base.StartActions();
            this.AdvanceSpeed = this.EnemyController.EnemyConfig.AdvanceSpeed;
            // The sideways speed is the advance speed plus 5; it is negated below when the
            // player's lane number is lower, so the enemy then moves toward negative x.
            this.ChangeLaneSpeed = this.AdvanceSpeed + 5.0f;
            this.PlayerController = GameManager.Instance.PlayerManager.PlayerController;

            float playerLOffestToEnemy = 1.5f;

            this.EnemyLane = this.EnemyController.GetActualLane();

            if (PlayerController.Data.ActualLane < this.EnemyLane)
            {
                this.ChangeLaneSpeed = -ChangeLaneSpeed;
                this.DestinationLaneXPosition = this.PlayerController.transform.position.x - playerLOffestToEnemy;
            }
            else if (PlayerController.Data.ActualLane > this.EnemyLane)
            {
                this.DestinationLaneXPosition = this.PlayerController.transform.position.x - playerLOffestToEnemy;
            }
            else if (PlayerController.Data.ActualLane == this.EnemyLane)
            {
                // With equal lanes the destination is the enemy's current x, so the first Update
                // finds it inside the window and goes to Idle.
                this.DestinationLaneXPosition = this.EnemyController.transform.position.x;
            }

            // Example: player x 3 and Offset 0.5 give a destination of 1.5 and a window from 1.0
            // to 2.0; with Offset 0 the x must match exactly.
            MinDestinationX = this.DestinationLaneXPosition - Offset;
            MaxDestinationX = this.DestinationLaneXPosition + Offset;
        }

        protected override void FinishActions()
        {
            base.FinishActions();            
        }

        protected virtual void Update()
        {
            float movementDelta = Time.deltaTime * this.AdvanceSpeed;
            float changeLaneMovement = Time.deltaTime * this.ChangeLaneSpeed;

            if (this.EnemyController.transform.position.x >= MinDestinationX &&
                 this.EnemyController.transform.position.x <= MaxDestinationX)
            {
                ChangeState((int)EnemyStateEnum.Idle, true);
            }
            else
            {
                this.EnemyController.transform.position += (new Vector3(changeLaneMovement, 0, -movementDelta));
            }
        }
    }
}

/*
 * Drops straight down at the constant DropVelocity while moving forward at half the run speed. A
 * floor hit ends it by applying the queued transition, ROLL by default. Jump, roll and lane input
 * only choose what follows the landing.
 */
using UnityEngine;

namespace ElvaLia
{
    public class DropPlayerState : PlayerState
    {
        protected float DropSpeed;

        public override void OnJump()
        {
            TransitionOnFinish = (int)StatesEnum.JUMP;
        }

        public override void OnRoll()
        {
            TransitionOnFinish = (int)StatesEnum.ROLL;
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            if (_direction == ChangeLaneDirection.Left)
            {
                TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_LEFT;
            }
            else
            {
                TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_RIGHT;
            }
        }

        /// <summary>
        /// Landing is this class's only exit; Update never ends the state.
        /// </summary>
        public override void OnHitFloor(CollisionData collisionData)
        {
            ApplyTransitionOnFinish();
        }

        protected override void StartActions()
        {
            base.StartActions();

            if (PlayerController != null)
            {
                DropSpeed = PlayerController.Config.DropConfig.DropVelocity;

                if (TransitionOnFinish == (int)StatesEnum.NONE)
                {
                    // With nothing queued, landing leads to ROLL.
                    TransitionOnFinish = (int)StatesEnum.ROLL;
                }
            }
        }

        protected override void FinishActions()
        {
            base.FinishActions();
        }



        protected virtual void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused)
            {
                if (PlayerController != null)
                {
                    if (PlayerController.CharacterController != null)
                    {
                        float delta = Time.deltaTime;

                        // Example: DropVelocity 20, CurrentSpeed 10 and a 0.02 s frame move 0.4
                        // down and 0.1 forward, the forward part halved from 0.2.
                        float moveDistanceY = delta * DropSpeed;
                        float moveDistanceZ = delta * PlayerController.Data.CurrentSpeed;
                        PlayerController.CharacterController.Move(new Vector3(0, -moveDistanceY, moveDistanceZ / 2));

                    }
                }
            }
        }
    }
}

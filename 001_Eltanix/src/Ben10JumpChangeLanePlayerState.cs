/*
 * Moves the player sideways into a new lane while rising. Sideways motion stops once the lane is
 * reached, and the state leaves when both the lane and the target height are reached. A repeat of
 * the current direction chains another jump lane change, while a new direction goes through
 * ChangeLane, which picks a side attack, a lane change state or, for a blocked lane, Run.
 * ApplyTransitionOnFinish routes queued lane, jump and roll transitions through the same enemy
 * checks. The detector is cached in StartActions, and each enemy check is skipped while it is
 * null.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific: OnRoll uses full attack logic (drop attack via EnemyDetector).
    /// </summary>
    public class Ben10JumpChangeLanePlayerState : JumpChangeLanePlayerState
    {
        protected Ben10EnemyDetector EnemyDetector;
        /// <summary>
        /// Set to 0.05 in StartActions and used as the vertical step of every Move call, so it
        /// applies per frame rather than per second.
        /// </summary>
        protected float JumpSpeed;

        public Ben10JumpChangeLanePlayerState() : base()
        {
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            //Check if can change lane
            if (PlayerController != null && PlayerController.CanChangeLane(_direction))
            {
                if (EnemyDetector == null)
                {
                    base.OnChangeLane(_direction);
                }
                else
                {
                    // A second input in the direction already being taken starts a new jump lane
                    // change. Left maps to JumpChangeLaneRight and Right to JumpChangeLaneLeft,
                    // the same inverted pairing that ChangeLane uses for lane states.
                    if (_direction == CurrentChangeDirection)
                    {
                        //Charging another change to left/right
                        if (_direction == ChangeLaneDirection.Left)
                        {
                            ChangeState((int)Ben10PlayerStateEnum.JumpChangeLaneRight);
                        }
                        else
                        {
                            ChangeState((int)Ben10PlayerStateEnum.JumpChangeLaneLeft);
                        }
                    }
                    else
                    {
                        ChangeLane(_direction);
                    }
                }
            }
        }

        protected override void ApplyTransitionOnFinish()
        {
            // Queued lane values go back through ChangeLane with the opposite direction. For
            // example, a queued ChangeLaneLeft calls ChangeLane(Right), which, with no enemy
            // right-mid, switches to ChangeLaneLeft again.
            switch (TransitionOnFinish)
            {
                case (int)Ben10PlayerStateEnum.ChangeLaneLeft:
                    ChangeLane(ChangeLaneDirection.Right);
                    break;

                case (int)Ben10PlayerStateEnum.ChangeLaneRight:
                    ChangeLane(ChangeLaneDirection.Left);
                    break;

                case (int)Ben10PlayerStateEnum.Jump:
                    // A queued jump becomes UpAttack only when JumpAttack is on and an enemy is
                    // below; otherwise the queued Jump state is entered.
                    if (PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector != null && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_BELOW))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.UpAttack);
                    }
                    else
                    {
                        ChangeState(TransitionOnFinish);
                    }
                    break;

                case (int)Ben10PlayerStateEnum.Roll:
                    // A queued roll checks the front area rather than front-below, and RollAttack
                    // rather than DropAttack, to choose DropAttack over Roll.
                    if (PlayerController.Config.AttackConfig.RollAttack && EnemyDetector != null && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_FRONT))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.DropAttack);
                    }
                    else
                    {
                        ChangeState(TransitionOnFinish);
                    }
                    break;

                default:
                    // Any other queued value falls back to the base transition rules.
                    base.ApplyTransitionOnFinish();
                    break;
            }
        }

        protected virtual void ChangeLane(ChangeLaneDirection _direction)
        {
            //Check if can change lane
            if (PlayerController != null && PlayerController.CanChangeLane(_direction))
            {
                // The lane is checked again because ApplyTransitionOnFinish calls this method
                // directly. With a null detector the base lane change runs. A side attack needs
                // MoveAttack and an enemy at mid height on that side.
                if (EnemyDetector == null)
                {
                    base.OnChangeLane(_direction);
                }
                else if (_direction == ChangeLaneDirection.Left)
                {
                    if (PlayerController.Config.AttackConfig.MoveAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_LEFT_MID))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.RightAttack);
                    }
                    else
                    {
                        ChangeState((int)Ben10PlayerStateEnum.ChangeLaneRight);
                    }
                }
                else
                {
                    if (PlayerController.Config.AttackConfig.MoveAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_RIGHT_MID))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.LeftAttack);
                    }
                    else
                    {
                        ChangeState((int)Ben10PlayerStateEnum.ChangeLaneLeft);
                    }
                }
            }
            //Player can't change lane
            else
            {
                // Blocked lane: leave the jump through the run state.
                ChangeState((int)Ben10PlayerStateEnum.Run);
            }
        }

        protected override void StartActions()
        {
            base.StartActions();
            JumpSpeed = 0.05f;
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        protected override void ConfigJump()
        {
            // Height is measured from the current position up to Data.JumpDestinationHeight, so a
            // player already above that height gets a negative JumpHeight.
            JumpHeight = PlayerController.Data.JumpDestinationHeight - PlayerController.transform.position.y;
            JumpTime = PlayerController.Config.JumpConfig.JumpTime;
            JumpCurve = PlayerController.Config.JumpConfig.JumpCurve;
        }

        protected override void Update()
        {
            //Check if is inside
            if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
            {
                float deltaTime = Time.deltaTime;
                CurrentTime += deltaTime;

                // The curve height is only stored in LastHeight; the vertical move below uses
                // JumpSpeed instead.
                float height = JumpCurve.Evaluate(CurrentTime / JumpTime) * JumpHeight;

                //Movimento no Eixo da Faixa
                float speedX = deltaTime * PlayerController.Data.CurrentSpeed;

                //Calculo de Desaceleração na conclusão do eixo da faixa
                bool IsJumpFinished = PlayerController.transform.position.y > PlayerController.Data.JumpDestinationHeight;

                // The horizontal distance left to the lane's center x drives the braking below.
                float distanceXDestination = Mathf.Abs(DestinationLaneXPosition - PlayerController.transform.position.x);
                float speed = CurrentChangeLaneSpeed;

                if (distanceXDestination < ChangeLaneBrakeThreshold)
                {
                    // Inside the brake threshold, the sideways speed is the remaining distance
                    // times CurrentChangeLaneSpeed. For example, with 0.5 left and a speed of 10,
                    // the player moves at 5 units per second, and the speed shrinks as the
                    // distance does.
                    speed = (distanceXDestination) * CurrentChangeLaneSpeed;
                }

                float speedLaneX = deltaTime * speed;

                //Travamento no Eixo da Faixa
                if (!LaneReached)
                {
                    // Once x enters the window from MinDestinationX to MaxDestinationX, it is
                    // snapped to DestinationLaneXPosition and LaneReached stays set, so later
                    // frames make no sideways move.
                    if (PlayerController.transform.position.x >= MinDestinationX)
                    {
                        if (PlayerController.transform.position.x <= MaxDestinationX)
                        {
                            speedLaneX = 0f;

                            var laneXPosition = PlayerController.transform.position.x;

                            laneXPosition = DestinationLaneXPosition;

                            PlayerController.transform.position = new Vector3(laneXPosition, PlayerController.transform.position.y, PlayerController.transform.position.z);
                            LaneReached = true;
                        }
                    }
                }

                //Lane reached
                if (LaneReached == true)
                {
                    speedLaneX = 0f;
                }

                // The state ends only when the player is above the destination height and in the
                // lane. JumpDestinationHeight is reset to 0 before the switch to
                // TransitionOnFinish.
                if (IsJumpFinished == true && LaneReached == true)
                {
                    IsStarted = false;
                    PlayerController.Data.JumpDestinationHeight = 0f;
                    ChangeState(TransitionOnFinish);
                }
                else
                {
                    // Each frame moves by the braked lane step on x, the fixed JumpSpeed on y and
                    // the run speed on z.
                    PlayerController.CharacterController.Move(new Vector3(speedLaneX, JumpSpeed, speedX));

                    // Save values
                    LastHeight = height;
                }
            }
        }
    }
}

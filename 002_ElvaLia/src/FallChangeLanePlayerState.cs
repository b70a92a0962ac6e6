/*
 * Changes lane while airborne. StartActions shifts ActualLane by one and computes the destination
 * x and arrival window as the grounded lane change does. Update then shifts x at a constant
 * MoveSpeed per second, drops a fixed 0.15 each frame and advances at run speed. Once x lies in
 * the window, it is snapped onto the lane and the queued transition, FALL by default, is applied.
 * A return-type collision always ends the state, in either a wall run or a hit state.
 */
using UnityEngine;

namespace ElvaLia
{
    public class FallChangeLanePlayerState : PlayerState
    {
        public ChangeLaneDirection CurrentChangeDirection;

        protected float ChangeLaneSpeed;
        protected float DestinationLaneXPosition;
		protected float MinDestinationX;
		protected float MaxDestinationX;
		/// <summary>
		/// Half-width of the arrival window; it is also passed to IsSideMoving as the threshold in
		/// OnCollisionActionReturn.
		/// </summary>
		public float Offset;
        protected float CurrentChangeLaneSpeed;
        protected float CurrentJumpSpeed;

        /// <summary>
        /// Set once x has been snapped onto the destination, and reset in StartActions.
        /// </summary>
        protected bool LaneReached;

        protected float FallSpeed;
        protected float FallHeight;
        protected AnimationCurve FallCurve;

        protected float CurrentTime;
        protected float LastHeight;
        protected float LastDeltaFall;

        /// <summary>
        /// Jump input is ignored during an airborne lane change.
        /// </summary>
        public override void OnJump()
        {
        }

        /// <summary>
        /// Roll is queued and becomes FAST_FALL on arrival, rather than interrupting the change.
        /// </summary>
        public override void OnRoll()
        {
            TransitionOnFinish = (int)StatesEnum.FAST_FALL;
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            if (_direction == CurrentChangeDirection)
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
            else if (_direction == ChangeLaneDirection.Left)
            {
                ChangeState((int)StatesEnum.CHANGE_LANE_LEFT);
            }
            else
            {
                ChangeState((int)StatesEnum.CHANGE_LANE_RIGHT);
            }
        }

        protected override void OnCollisionActionReturn(CollisionData data)
        {
            base.OnCollisionActionReturn(data);

            // Unlike the grounded lane change, every return-type hit leads somewhere: a wall run
            // when both checks pass, otherwise the hit state for the current direction.
            if (CanDoWallRun(data) && IsSideMoving(data.HitInfo.normal, Offset))
            {
                if (CurrentChangeDirection == ChangeLaneDirection.Left)
                {
                    ChangeState((int)StatesEnum.WALL_RUN_LEFT);
                }
                else
                {
                    ChangeState((int)StatesEnum.WALL_RUN_RIGHT);
                }
            }
            else if (CurrentChangeDirection == ChangeLaneDirection.Left)
            {
                ChangeState((int)StatesEnum.HIT_CHANGE_LANE_LEFT);
            }
            else
            {
                ChangeState((int)StatesEnum.HIT_CHANGE_LANE_RIGHT);
            }
        }

        protected override void StartActions()
        {
            base.StartActions();

            if (PlayerController != null)
            {
                CurrentTime = 0;
                LastHeight = 0;
                LaneReached = false;

                FallCurve = PlayerController.Config.FallConfig.FallCurve;
                FallHeight = PlayerController.Config.FallConfig.FallHeight;
                FallSpeed = PlayerController.Config.FallConfig.FallVelocity;

                ChangeLaneSpeed = PlayerController.Config.MoveConfig.MoveSpeed;
                PlayerController.Data.PreviousLane = PlayerController.Data.ActualLane;
                CurrentJumpSpeed = PlayerController.Config.JumpConfig.JumpVelocity;

                if (CurrentChangeDirection == ChangeLaneDirection.Right)
                {
                    PlayerController.Data.ActualLane ++;
                    CurrentChangeLaneSpeed = ChangeLaneSpeed;

                }
                else
                {
                    PlayerController.Data.ActualLane --;
                    CurrentChangeLaneSpeed = -ChangeLaneSpeed;
                }
                // With InitialXOffset -2 and TrackWidth 2, moving right from lane 2 to lane 3
                // targets x 2.
                DestinationLaneXPosition = PlayerController.Data.InitialXOffset + (PlayerController.Data.ActualLane-1) * (PlayerController.Data.TrackWidth);
				MinDestinationX = DestinationLaneXPosition - Offset;
				MaxDestinationX = DestinationLaneXPosition + Offset;

                if (TransitionOnFinish == (int)StatesEnum.NONE)
                {
                    TransitionOnFinish = (int)StatesEnum.FALL;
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
                        float deltaTime = Time.deltaTime;

                        CurrentTime += deltaTime;

                        // The sideways step is constant, not shrinking near the lane. Example:
                        // MoveSpeed 10 and 0.02 s frames move 0.2 per frame, so from x 0 toward 2
                        // with Offset 0.1, x reaches 2.0 after ten frames and is snapped on the
                        // next.
                        float moveDistanceX = deltaTime * CurrentChangeLaneSpeed;
                        float currentFallHeight = FallCurve.Evaluate(CurrentTime / FallSpeed) * FallHeight;
                        float moveDistanceZ = deltaTime * PlayerController.Data.CurrentSpeed;

                        if (!LaneReached)
                        {
							// The window test uses the position from before this frame's move.
							if (PlayerController.transform.position.x >= MinDestinationX && PlayerController.transform.position.x <= MaxDestinationX)
                            {
                                moveDistanceX = 0;

								float xPos = PlayerController.transform.position.x;

								xPos = DestinationLaneXPosition;

								PlayerController.transform.position = new Vector3(xPos, PlayerController.transform.position.y, PlayerController.transform.position.z);

                                LaneReached = true;

                            }

                        }
                        if (LaneReached)
                        {
                            moveDistanceX = 0;
                        }
                        // The transition is applied before the move below, so the arrival frame
                        // still moves down 0.15 and forward, with x held at zero.
                        if (LaneReached)
                        {
                            IsStarted = false;
                            ApplyTransitionOnFinish();

                        }

                        // The vertical step is a fixed 0.15 per frame, whatever the frame time.
                        PlayerController.CharacterController.Move(new Vector3(moveDistanceX, -0.15f, moveDistanceZ));
                        LastHeight = currentFallHeight;
                    }
                }
            }
        }
    }
}

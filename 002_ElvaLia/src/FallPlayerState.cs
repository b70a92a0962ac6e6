/*
 * Moves the player along a configured vertical curve while advancing at run speed. FallCurve is
 * sampled at CurrentTime divided by FallSpeed, so FallSpeed acts as the fall's duration in
 * seconds. Each frame moves by the change in curve value times FallHeight since the last frame.
 * When CurrentTime passes FallSpeed, the queued transition runs, ROLL by default. Jump can start a
 * double jump, roll switches to FAST_FALL and lane input to an airborne lane change, all at once.
 */
using UnityEngine;

namespace ElvaLia
{
	public class FallPlayerState : PlayerState
    {
        protected float FallSpeed;
        protected float FallHeight;
        protected AnimationCurve FallCurve;

        protected float CurrentTime;
        protected float LastHeight;
        protected float LastDeltaFall;

        public override void OnJump()
        {
            // Needs both the config to allow double jumps and the per-player flag, which
            // DoubleJumpState clears when it starts.
            if (PlayerController.Config.JumpConfig.CanDoubleJump && PlayerController.Data.DoubleJumpEnable)
            {
                ChangeState((int)StatesEnum.DOUBLE_JUMP);

            }
        }

        public override void OnRoll()
        {
            ChangeState((int)StatesEnum.FAST_FALL);
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            if (_direction == ChangeLaneDirection.Left)
            {
                ChangeState((int)StatesEnum.FALL_CHANGE_LANE_LEFT);
            }
            else
            {
                ChangeState((int)StatesEnum.FALL_CHANGE_LANE_RIGHT);
            }
        }

        protected override void StartActions()
        {
            base.StartActions();

            if (PlayerController != null)
            {
                CurrentTime = 0;
                LastHeight = 0;

                FallCurve = PlayerController.Config.FallConfig.FallCurve;
                FallHeight = PlayerController.Config.FallConfig.FallHeight;
                FallSpeed = PlayerController.Config.FallConfig.FallVelocity;

                if (TransitionOnFinish == (int)StatesEnum.NONE)
                {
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
                        float deltaTime = Time.deltaTime;

                        CurrentTime += deltaTime;
                        // The frame that crosses the duration does not move; it only applies the
                        // transition.
                        if (CurrentTime > FallSpeed)
                        {
                            IsStarted = false;
                            ApplyTransitionOnFinish();
                        }
                        else
                        {
                            // Example: FallSpeed 0.5 and CurrentTime 0.25 read the curve at 0.5. A
                            // curve value of -0.3 with FallHeight 4 gives an offset of -1.2, and
                            // the move is -1.2 minus the previous offset.
                            float currentMove = FallCurve.Evaluate(CurrentTime / FallSpeed) * FallHeight;
                            float deltaFall = (currentMove - LastHeight);
                            float moveDistanceZ = deltaTime * PlayerController.Data.CurrentSpeed;

                            PlayerController.CharacterController.Move(new Vector3(0, deltaFall, moveDistanceZ));
                            LastHeight = currentMove;
                            LastDeltaFall = deltaFall;
                        }
                    }
                }
            }
        }
    }
}

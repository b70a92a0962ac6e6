/*
 * Replaces the curve-driven fall with a constant descent at FastFallVelocity and forward motion at
 * run speed. The inherited input handling and setup are kept. This Update contains no exit of its
 * own.
 */
using UnityEngine;

namespace ElvaLia
{
	public class FastFallPlayerState : FallPlayerState
    {
        protected float FastFallSpeed;

        protected override void StartActions()
        {
            base.StartActions();

            if (PlayerController != null)
            {
                CurrentTime = 0;
                LastHeight = 0;

                // base.StartActions has already loaded the curve settings; only the fast fall
                // speed is added here.
                FastFallSpeed = PlayerController.Config.FallConfig.FastFallVelocity;

                if (TransitionOnFinish == (int)StatesEnum.NONE)
                {
                    // Overrides the base default of ROLL, because base.StartActions already
                    // put ROLL there. As a result, a fast fall never goes on to RUN.
                    TransitionOnFinish = (int)StatesEnum.RUN;
                }
            }
        }

        protected override void FinishActions()
        {
            base.FinishActions();
        }

        protected override void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused)
            {
                if (PlayerController != null)
                {
                    if (PlayerController.CharacterController != null)
                    {
                        float deltaTime = Time.deltaTime;

                        // Example: FastFallVelocity 30 and a 0.02 s frame move 0.6 down, and
                        // CurrentSpeed 10 moves 0.2 forward.
                        float moveDistanceY = deltaTime * FastFallSpeed;
                        float moveDistanceZ = deltaTime * PlayerController.Data.CurrentSpeed;

                        PlayerController.CharacterController.Move(new Vector3(0, -moveDistanceY, moveDistanceZ));
                    }
                }
            }
        }
    }
}

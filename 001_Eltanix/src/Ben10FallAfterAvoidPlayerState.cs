/*
 * Drives the fall that follows an avoid by moving the player each frame along FallCurve, scaled by
 * FallHeight, while carrying the run speed forward. Inputs turn into up attack, double jump, drop,
 * drop attack, shoot or an XLR8 dash. Lane inputs, and jump inputs that fail the double-jump
 * checks, are only written to TransitionOnFinish and applied when the fall time runs out.
 * StartActions must run before the handlers so that EnemyDetector is set; while it is null the
 * enemy checks are skipped.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific: ChangeLane transitions to ChangeLaneLeft/ChangeLaneRight (generic).
    /// </summary>
    public class Ben10FallAfterAvoidPlayerState : FallPlayerState
    {
        /// <summary>
        /// Cached from the Ben10PlayerController in StartActions and null until then; each use
        /// checks it first.
        /// </summary>
        protected Ben10EnemyDetector EnemyDetector;

        public Ben10FallAfterAvoidPlayerState()
            : base()
        {
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            // Only queues the lane change for the end of the fall, without asking whether the lane
            // is free. A Right input stores ChangeLaneLeft and a Left input ChangeLaneRight, the
            // same pairing that Ben10JumpChangeLanePlayerState.ChangeLane uses.
            if (_direction == ChangeLaneDirection.Right)
            {
                TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneLeft;
            }
            else
            {
                TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneRight;
            }
        }

        public override void OnJump()
        {
            // An immediate double jump needs the detector, JumpAttack and CanDoubleJump all at
            // once. If any of them is missing, Jump is queued for the end of the fall instead.
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.JumpAttack && PlayerController.Config.JumpConfig.CanDoubleJump)
            {
                if (PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_BELOW))
                {
                    ChangeState((int)Ben10PlayerStateEnum.UpAttack);
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.DoubleJump);
                }
            }
            else
            {
                TransitionOnFinish = (int)Ben10PlayerStateEnum.Jump;
            }
        }

        public override void OnRoll()
        {
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.DropAttack)
            {
                // A drop attack is taken only when an enemy is front-below. Every other case ends
                // in a plain Drop, including a missing detector or DropAttack being off.
                if (EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_FRONT_BELOW))
                {
                    ChangeState((int)Ben10PlayerStateEnum.DropAttack);
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.Drop);
                }
            }
            else
            {
                ChangeState((int)Ben10PlayerStateEnum.Drop);
            }
        }

        public override void OnTap()
        {
            if (PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
                // The XLR8 character dashes through its own special skill instead of switching to
                // Shoot.
                if (PlayerController.CurrentCharacter != null && PlayerController.CurrentCharacter.Id.Equals("XLR8"))
                {
                    //Is in XLR8 state to dash
                    PlayerController.CurrentCharacter.DoSpecialSkill();
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.Shoot);
                }
            }
        }

        protected override void StartActions()
        {
            base.StartActions();
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        protected override void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
            {
                float deltaTime = Time.deltaTime;
                CurrentTime += deltaTime;

                // Check time
                if (CurrentTime > FallSpeed)
                {
                    // FallSpeed works as the fall's length in seconds. IsStarted is cleared before
                    // the transition so that overrides such as Ben10FallJumpPlayerState can tell a
                    // fall that ended on time.
                    IsStarted = false;
                    ApplyTransitionOnFinish();
                }
                else
                {
                    // Example: FallSpeed 0.5 and CurrentTime 0.25 sample the curve at 0.5, and
                    // that value times FallHeight is the target height. Only the change since
                    // LastHeight is moved this frame.
                    float height = FallCurve.Evaluate(CurrentTime / FallSpeed) * FallHeight;
                    float deltaFall = height - LastHeight;

                    // The forward step on z keeps the current run speed during the fall.
                    float speedX = deltaTime * PlayerController.Data.CurrentSpeed;

                    PlayerController.CharacterController.Move(new Vector3(0f, deltaFall, speedX));

                    // Save values
                    LastHeight = height;
                    LastDeltaFall = deltaFall;
                }
            }
        }
    }
}

/*
 * Runs the regular fall. Each frame moves the player down a curve scaled by FallHeight while
 * carrying the run speed forward, and when the fall time passes it hands control to
 * ApplyTransitionOnFinish. Inputs during the fall can switch straight to air attacks, a double
 * jump, a drop or a skill, or queue a jump for the end. Ben10FallJumpPlayerState and
 * Ben10FallDoubleJumpPlayerState derive from this class, and the first relies on IsStarted being
 * false when the fall ends on time.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific fall state with full attack logic and PWRUP XLR8 dash.
    /// </summary>
    public class Ben10FallPlayerState : FallPlayerState
    {
        /// <summary>
        /// Set in StartActions from the controller; the handlers check it for null before any enemy
        /// query.
        /// </summary>
        protected Ben10EnemyDetector EnemyDetector;

        public Ben10FallPlayerState()
            : base()
        {
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            //Check if can change lane
            if (PlayerController != null && PlayerController.CanChangeLane(_direction))
            {
                // The lane input is dropped when the controller reports the lane as blocked.
                // Otherwise, with MoveAttack on and an enemy below on that side, the enemies there
                // are queued for destruction and the matching air attack starts. Left pairs with
                // RightAttackOnAir and Right with LeftAttackOnAir.
                if (EnemyDetector != null && PlayerController.Config.AttackConfig.MoveAttack)
                {
                    if (_direction == ChangeLaneDirection.Left && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_LEFT_BELOW) != null)
                    {
                        // Collects the DestructibleObject items tagged "Enemy" in the left-below
                        // area through a fresh GetComponentInChildren lookup. They are added to
                        // the detector's destroy list before the state changes.
                        var enemies = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.ENEMY_LEFT_BELOW, "Enemy");

                        PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(enemies);

                        ChangeState((int)Ben10PlayerStateEnum.RightAttackOnAir);
                    }
                    else if (_direction == ChangeLaneDirection.Right && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_RIGHT_BELOW) != null)
                    {
                        var enemies = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.ENEMY_RIGHT_BELOW, "Enemy");

                        PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(enemies);

                        ChangeState((int)Ben10PlayerStateEnum.LeftAttackOnAir);
                    }
                    else
                    {
                        base.OnChangeLane(_direction);
                    }
                }
                else
                {
                    base.OnChangeLane(_direction);
                }
            }
        }

        public override void OnJump()
        {
            // CanDoubleJump alone decides between acting now and waiting. With it set, an enemy
            // below and JumpAttack give UpAttack, and anything else gives DoubleJump. Without it,
            // the jump waits in TransitionOnFinish until the fall ends.
            if (PlayerController.Config.JumpConfig.CanDoubleJump)
            {
                if (EnemyDetector != null && PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_BELOW))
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
            // Only an enemy front-below with DropAttack on gives DropAttack; the no-detector and
            // no-enemy cases both end in Drop. Unlike the jump state, no enemies are queued for
            // destruction here.
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.DropAttack)
            {
                if (EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_FRONT_BELOW))
                {
                    ChangeState((int)Ben10PlayerStateEnum.DropAttack);
                }
                else
                {
                    //Is in normal state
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
            // Skill use needs both CanDoSkill and IsSkillAvailable; otherwise the tap is ignored.
            if (PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
                //Pwrup XLR8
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

        /// <summary>
        /// Update state
        /// </summary>
        protected override void Update()
        {
            // All of these must hold, so a paused, finished or unstarted state, or one without a
            // CharacterController, does not move.
            if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
            {
                float deltaTime = Time.deltaTime;
                CurrentTime += deltaTime;

                // Check time
                if (CurrentTime > FallSpeed)
                {
                    // Clearing IsStarted first lets Ben10FallJumpPlayerState see that the fall
                    // ended on time, so it can turn a queued Jump into FastFall.
                    IsStarted = false;
                    ApplyTransitionOnFinish();
                }
                else
                {
                    // FallSpeed acts as the fall's duration. For example, with FallSpeed 0.4 and
                    // CurrentTime 0.1 the curve is sampled at 0.25 and then scaled by FallHeight.
                    float height = FallCurve.Evaluate(CurrentTime / FallSpeed) * FallHeight;
                    // Only the height change since the last frame is applied, and LastHeight is
                    // updated after the move, so the position keeps following the curve whatever
                    // the frame timing.
                    float deltaFall = height - LastHeight;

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

/*
 * Handles an airborne lane change that falls rather than rises, reusing the movement of the base
 * JumpChangeLanePlayerState with a negated fall velocity and a zero jump time. A lane input over
 * an enemy first queues the enemies in that lane for destruction and then starts an air attack.
 * Jump and roll inputs can lead to up attack, double jump, drop attack or drop. StartActions
 * caches the enemy detector; with no detector, jump and roll inputs do nothing here.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific: OnRoll uses full attack logic.
    /// </summary>
    public class Ben10FallChangeLanePlayerState : JumpChangeLanePlayerState
    {
        protected Ben10EnemyDetector EnemyDetector;

        public Ben10FallChangeLanePlayerState()
            : base()
        {
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            //Check if can change lane
            if (PlayerController != null && PlayerController.CanChangeLane(_direction))
            {
                // A Left input with an enemy left-below switches to RightAttackOnAir, and a Right
                // input with an enemy right-below switches to LeftAttackOnAir. With no such enemy,
                // or with MoveAttack off, the base lane change runs.
                if (EnemyDetector != null && PlayerController.Config.AttackConfig.MoveAttack)
                {
                    if (_direction == ChangeLaneDirection.Left && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_LEFT_BELOW) != null)
                    {
                        // The detector is looked up again through GetComponentInChildren rather
                        // than read from the cached field. Every DestructibleObject tagged "Enemy"
                        // in that area is handed to its destroy list before the state change.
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
            // Unlike the other fall states, a double jump here also needs Data.DoubleJumpEnable.
            // When any check fails the input does nothing; it is not queued.
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.JumpAttack && PlayerController.Config.JumpConfig.CanDoubleJump)
            {
                if (PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_BELOW))
                {
                    ChangeState((int)Ben10PlayerStateEnum.UpAttack);
                }
                else if (PlayerController.Data.DoubleJumpEnable)
                {
                    ChangeState((int)Ben10PlayerStateEnum.DoubleJump);
                }
            }
        }

        public override void OnRoll()
        {
            // With no detector, or with DropAttack off, the roll is ignored in this state. With an
            // enemy front-below, those enemies are queued for destruction before DropAttack
            // starts.
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.DropAttack)
            {
                if (EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_FRONT_BELOW))
                {
                    var enemies = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.ENEMY_FRONT_BELOW, "Enemy");

                    PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(enemies);

                    ChangeState((int)Ben10PlayerStateEnum.DropAttack);
                }
                else
                {
                    //Is in normal state
                    ChangeState((int)Ben10PlayerStateEnum.Drop);
                }
            }
        }

        public override void OnTap()
        {
            if (PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
            }
        }

        protected override void StartActions()
        {
            base.StartActions();
            // The configured fall velocity is negated into FallSpeed, and JumpTime is zeroed
            // before the base movement uses them.
            FallSpeed = -PlayerController.Config.FallConfig.FallVelocity;
            JumpTime = 0f;

            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }
    }
}

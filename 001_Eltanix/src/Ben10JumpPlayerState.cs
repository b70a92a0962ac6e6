/*
 * Jump state that adds enemy-aware choices to the library jump. Lane inputs can become air attacks
 * that first queue the side enemies for destruction, and a jump over an enemy becomes an up
 * attack. A roll becomes a drop attack or a drop, and a tap an XLR8 dash or a shot. StartActions
 * plays the jump sound for the default controller and caches the enemy detector that the handlers
 * depend on.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific jump state with full attack logic.
    /// </summary>
    public class Ben10JumpPlayerState : JumpPlayerState
    {
        protected Ben10EnemyDetector EnemyDetector;

        public Ben10JumpPlayerState() : base()
        {
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            //Check if can change lane
            if (PlayerController != null && PlayerController.CanChangeLane(_direction))
            {
                // Inputs toward blocked lanes are ignored. With MoveAttack on, an enemy below-left
                // on a Left input leads to RightAttackOnAir, and an enemy below-right on a Right
                // input leads to LeftAttackOnAir. Otherwise the base lane change runs.
                if (EnemyDetector != null && PlayerController.Config.AttackConfig.MoveAttack)
                {
                    if (_direction == ChangeLaneDirection.Left && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_LEFT_BELOW) != null)
                    {
                        // The enemies tagged "Enemy" in that area are handed to the destroy list
                        // of a freshly looked-up detector before the attack state starts.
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
            // An up attack needs the detector, JumpAttack and an enemy below; the base jump
            // handling covers every other case.
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_BELOW))
            {
                ChangeState((int)Ben10PlayerStateEnum.UpAttack);
            }
            else
            {
                base.OnJump();
            }
        }

        public override void OnRoll()
        {
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.DropAttack)
            {
                // Only this branch queues the front-below enemies for destruction. Without a
                // detector, or with DropAttack off, the player still drops.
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
            else
            {
                ChangeState((int)Ben10PlayerStateEnum.Drop);
            }
        }

        public override void OnTap()
        {
            if (PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
                // XLR8 dashes through its special skill; any other character switches to Shoot.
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

        /// <summary>
        /// Start state actions
        /// </summary>
        protected override void StartActions()
        {
            base.StartActions();

            // The jump sound plays only when an SFX is set and the ControllerId is
            // "DefaultController".
            if (SFX != null && PlayerController.Config.ControllerId.Equals("DefaultController"))
            {
                GameManager.Instance.SoundManager.PlaySound(SFX);
            }
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }
    }
}

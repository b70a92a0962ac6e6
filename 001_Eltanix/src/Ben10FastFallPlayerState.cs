/*
 * Fast fall state that adds enemy-aware choices on top of the library's fast fall. Lane inputs may
 * become a side attack, jump inputs an up attack or a double jump, and roll inputs a drop attack
 * or a drop. Taps give an XLR8 dash or a shoot queued for the end. The enemy detector is cached in
 * StartActions, and each enemy query is guarded by a null check on it.
 */
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Eltanix-specific fast fall state with full attack logic and PWRUP skill.
    /// </summary>
    public class Ben10FastFallPlayerState : FastFallPlayerState
    {
        protected Ben10EnemyDetector EnemyDetector;

        public Ben10FastFallPlayerState() : base()
        {
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            // Unlike the other air states, this makes no CanChangeLane check and uses the
            // mid-height side areas. Left with an enemy left-mid gives RightAttack and Right gives
            // LeftAttack, and nothing is queued for destruction.
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.MoveAttack)
            {
                if (_direction == ChangeLaneDirection.Left && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_LEFT_MID) != null)
                {
                    ChangeState((int)Ben10PlayerStateEnum.RightAttack);
                }
                else if (_direction == ChangeLaneDirection.Right && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ENEMY_RIGHT_MID) != null)
                {
                    ChangeState((int)Ben10PlayerStateEnum.LeftAttack);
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

        public override void OnJump()
        {
            // Needs the detector, JumpAttack and CanDoubleJump together. Otherwise Jump is queued
            // for when the fast fall finishes.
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
            // An enemy front-below with DropAttack on gives DropAttack; every other case drops.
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
                //Is in normal state
                ChangeState((int)Ben10PlayerStateEnum.Drop);
            }
        }

        public override void OnTap()
        {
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
                    // Characters other than XLR8 do not shoot at once here: Shoot is queued and
                    // applied when the fast fall ends.
                    TransitionOnFinish = (int)Ben10PlayerStateEnum.Shoot;
                }
            }
        }

        protected override void StartActions()
        {
            base.StartActions();
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }
    }
}

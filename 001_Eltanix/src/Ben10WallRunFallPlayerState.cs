/*
 * Adds attack options while falling off a wall. With MoveAttack on, lane input becomes LeftAttack
 * or RightAttack when the detector sees enemies in the Up or Down zone. Enemies there tagged
 * "Enemy" are first added to the detector's destroy list, which the side attack's
 * AttackAffectedEnemies later damages. Jump and roll act only once StartActions has cached the
 * detector, and tap either fires a special skill or queues Drop.
 */
using UnityEngine;
using ElvaLia;
using System.Collections.Generic;

namespace Eltanix
{
    public class Ben10WallRunFallPlayerState : WallRunFallPlayerState
    {
        #region Variables

        protected Ben10EnemyDetector EnemyDetector;
		#endregion

		#region EventHandler

		public override void OnChangeLane(ElvaLia.ChangeLaneDirection _direction)
        {
            if (PlayerController.Config.AttackConfig.MoveAttack)
            {
                // This path looks the detector up with GetComponentInChildren on every call, so it
                // does not depend on the cached field.
                if (_direction == ChangeLaneDirection.Left && null != ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.LocationUp))
                {
                    List<DestructibleObject> enemyList = ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.LocationUp, "Enemy");
                    ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(enemyList);
                    ChangeState((int)Ben10PlayerStateEnum.LeftAttack, true);
                }
                else if (_direction == ChangeLaneDirection.Right && null != ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.LocationDown))
                {
                    List<DestructibleObject> enemyList = ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.LocationDown, "Enemy");
                    ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(enemyList);
                    ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
                }
                else
                {
                    // A lane input with no enemy in the matching zone is a plain base lane change.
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
            // Jump input is ignored unless the detector is set and both JumpAttack and
            // CanDoubleJump are true. An enemy in the Around zone turns it into UpAttack,
            // otherwise Jump.
            if(null != EnemyDetector && PlayerController.Config.AttackConfig.JumpAttack && PlayerController.Config.JumpConfig.CanDoubleJump)
            {
                if (PlayerController.Config.AttackConfig.JumpAttack && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationAround))
                {
                    ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.Jump, true);
                }
            }
        }

        public override void OnRoll()
        {
            if (null != EnemyDetector && PlayerController.Config.AttackConfig.DropAttack)
            {
                // With DropAttack on, a roll queues the enemies in the Behind zone and enters
                // FrontAttack, or enters FastFall when there are none. Without the detector or the
                // flag, a roll is ignored.
                if (null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationBehind))
                {
                    List<DestructibleObject> enemyList = ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.LocationBehind, "Enemy");
                    ((Component)PlayerController).GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(enemyList);
                    ChangeState((int)Ben10PlayerStateEnum.FrontAttack, true);
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.FastFall, true);
                }
            }
        }

        public override void OnTap()
        {
            // Both skill flags must be set. A current character with id "XLR8" uses its special
            // skill at once; any other character, or none, queues Drop for the end of the fall.
            if(PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
                if (null!= PlayerController.CurrentCharacter && PlayerController.CurrentCharacter.Id.Equals("XLR8"))
                {
                    PlayerController.CurrentCharacter.DoSpecialSkill();
                }
                else
                {
                    TransitionOnFinish = (int)Ben10PlayerStateEnum.Drop;
                }
            }
        }

        #endregion

		#region BaseState

		protected override void StartActions()
        {
            base.StartActions();
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        #endregion
    }
}

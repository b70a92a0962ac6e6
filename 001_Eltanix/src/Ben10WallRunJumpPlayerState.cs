/*
 * A jump off a wall that also shifts the lane index. WallRunJumpLeft moves one lane down and any
 * other id one lane up, with the old lane saved first. At the end, queued lane changes, jumps and
 * rolls pass through the same detector checks as the wall-run lane change. The inherited
 * EnemyDetector is refreshed in StartActions, and ConfigJump swaps in the configured jump height.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10WallRunJumpPlayerState : Ben10JumpPlayerState
	{
		#region BaseState

		public override void StartState()
        {
            base.StartState();
            // Example: ActualLane 2 under WallRunJumpLeft gives PreviousLane 2 and ActualLane 1;
            // any other id gives 3. No bounds are checked here.
            if ((int)Ben10PlayerStateEnum.WallRunJumpLeft == Id) // Kickback
            {
                PlayerController.Data.PreviousLane = PlayerController.Data.ActualLane;
                PlayerController.Data.ActualLane--;
            }
            else
            {
                PlayerController.Data.PreviousLane = PlayerController.Data.ActualLane;
                PlayerController.Data.ActualLane++;
            }
        }
        protected override void ApplyTransitionOnFinish()
        {
            switch (TransitionOnFinish)
            {
                case (int)Ben10PlayerStateEnum.ChangeLaneLeft:
                    {
                        ChangeLane(ChangeLaneDirection.Left);
                        break;
                    }
                case (int)Ben10PlayerStateEnum.ChangeLaneRight:
                    {
                        ChangeLane(ChangeLaneDirection.Right);
                        break;
                    }
                case (int)Ben10PlayerStateEnum.Jump:
                    {
                        // A queued jump becomes UpAttack only with JumpAttack on, a detector and
                        // an enemy in the Around zone.
                        if (PlayerController.Config.AttackConfig.JumpAttack && null != EnemyDetector && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationAround))
                        {
                            ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
                        }
                        else
                        {
                            ChangeState(TransitionOnFinish, true);
                        }
                        break;
                    }
                case (int)Ben10PlayerStateEnum.Roll:
                    {
                        // A queued roll becomes FrontAttack only with RollAttack on, a detector
                        // and an enemy in the Front zone.
                        if (PlayerController.Config.AttackConfig.RollAttack && null != EnemyDetector && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationFront))
                        {
                            ChangeState((int)Ben10PlayerStateEnum.FrontAttack, true);
                        }
                        else
                        {
                            ChangeState(TransitionOnFinish, true);
                        }
                        break;
                    }
                default:
                    {
                        base.ApplyTransitionOnFinish();
                        break;
                    }
            }
        }

        /// <summary>
        /// With a detector and MoveAttack on, Left attacks when the Up zone holds an enemy and
        /// Right when the Down zone does. A refused lane or a null controller gives Fall.
        /// </summary>
        protected virtual void ChangeLane(ChangeLaneDirection _direction)
        {
            if (null != PlayerController && PlayerController.CanChangeLane(_direction))
            {
                if (null == EnemyDetector)
                {
                    base.OnChangeLane(_direction);
                }
                else if (_direction == ChangeLaneDirection.Left)
                {
                    if (PlayerController.Config.AttackConfig.MoveAttack && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationUp))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.LeftAttack, true);
                    }
                    else
                    {
                        ChangeState((int)Ben10PlayerStateEnum.ChangeLaneLeft, true);
                    }
                }
                else
                {
                    if (PlayerController.Config.AttackConfig.MoveAttack && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationDown))
                    {
                        ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
                    }
                    else
                    {
                        ChangeState((int)Ben10PlayerStateEnum.ChangeLaneRight, true);
                    }
                }
            }
            else
            {
                ChangeState((int)Ben10PlayerStateEnum.Fall, true);
            }
        }

        protected override void StartActions()
        {
            base.StartActions();
            // The detector is taken after base.StartActions, so checks made during the base start
            // see the earlier value.
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        protected override void ConfigJump()
        {
            base.ConfigJump();
            // JumpHeight is read from JumpConfig after the base setup, so it replaces whatever
            // height the base set.
            JumpHeight = PlayerController.Config.JumpConfig.JumpHeight;
        }

        #endregion
    }
}

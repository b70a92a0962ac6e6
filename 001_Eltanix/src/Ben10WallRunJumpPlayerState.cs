using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Wall-run jump that moves the lane index by one and attack-routes any queued input.
    /// </summary>
    public class Ben10WallRunJumpPlayerState : Ben10JumpPlayerState
	{
		#region BaseState

		public override void StartState()
        {
            base.StartState();
            // Kickback moves the lane index down by one; every other id moves it up by one. The
            // previous lane is saved first.
            if ((int)ECharacterStates.Kickback == Id) // Kickback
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
                case (int)(EStateTransitions.Left):
                    {
                        ChangeLane(ChangeLaneDirection.Left);
                        break;
                    }
                case (int)(EStateTransitions.Right):
                    {
                        ChangeLane(ChangeLaneDirection.Right);
                        break;
                    }
                case (int)(EStateTransitions.Jump):
                    {
                        if (PlayerController.Config.AttackConfig.JumpAttack && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationAround))
                        {
                            ChangeState((int)(EStateTransitions.JumpAttack), true);
                        }
                        else
                        {
                            ChangeState(TransitionOnFinish, true);
                        }
                        break;
                    }
                case (int)(EStateTransitions.Roll):
                    {
                        if (PlayerController.Config.AttackConfig.RollAttack && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationFront))
                        {
                            ChangeState((int)(EStateTransitions.ToRollAttack), true);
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
        /// Same routing as the wall-run change-lane state: Left checks LocationUp, Right checks
        /// LocationDown, and a blocked change falls.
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
                        ChangeState((int)(EStateTransitions.AttackSideLeft), true);
                    }
                    else
                    {
                        ChangeState((int)(EStateTransitions.Left), true);
                    }
                }
                else
                {
                    if (PlayerController.Config.AttackConfig.MoveAttack && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationDown))
                    {
                        ChangeState((int)(EStateTransitions.AttackSideRight), true);
                    }
                    else
                    {
                        ChangeState((int)(EStateTransitions.Right), true);
                    }
                }
            }
            else
            {
                ChangeState((int)(EStateTransitions.Fall), true);
            }
        }

        protected override void StartActions()
        {
            base.StartActions();
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        protected override void ConfigJump()
        {
            base.ConfigJump();
            // Replaces whatever height the base set with the configured jump height.
            JumpHeight = PlayerController.Config.JumpConfig.JumpHeight;
        }

        #endregion
    }
}

using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Wall-run roll with the same input routing as the wall-run change-lane state.
    /// </summary>
    public class Ben10WallRunRollPlayerState : WallRunRollPlayerState
    {
        #region Variables

        protected Ben10EnemyDetector EnemyDetector;
		#endregion

		#region EventHandler

		public override void OnChangeLane(ElvaLia.ChangeLaneDirection _direction)
        {
            if (null == EnemyDetector)
            {
                base.OnChangeLane(_direction);
            }

            else if (_direction == CurrentChangeDirection)
            {
                if (_direction == ChangeLaneDirection.Left)
                {
                    TransitionOnFinish = (int)(EStateTransitions.Left);
                }
                else
                {
                    TransitionOnFinish = (int)(EStateTransitions.Right);
                }
            }
            else
            {
                ChangeLane(_direction);
            }
        }
        #endregion

        #region CustomMethods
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
                            // Here a roll near a front enemy goes to Attack, not the ToRollAttack
                            // used by the other wall states.
                            ChangeState((int)(EStateTransitions.Attack), true);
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
        /// If the lane cannot be changed, the player falls; with no detector, the base lane change
        /// runs.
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

/*
 * Handles a roll made during a wall run and adds attack options drawn from the enemy detector.
 * Lane input in the current direction is queued, and input the other way changes lane at once
 * through ChangeLane. When the roll ends, a queued lane change, jump or roll becomes an attack if
 * the matching AttackConfig flag is on and the detector sees an enemy in the matching zone; a
 * queued roll becomes AttackEnemy. Without a detector, lane requests go to the base handler.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10WallRunRollPlayerState : WallRunRollPlayerState
    {
        #region Variables

        /// <summary>
        /// Null until StartActions runs, and every method checks for that before using it.
        /// </summary>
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
                    TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneLeft;
                }
                else
                {
                    TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneRight;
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
                        // Jump attack needs JumpAttack, the detector, and an enemy in the Around
                        // zone.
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
                        // A roll with RollAttack on and an enemy in the Front zone enters
                        // AttackEnemy; otherwise the queued Roll is entered.
                        if (PlayerController.Config.AttackConfig.RollAttack && null != EnemyDetector && null != EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.LocationFront))
                        {
                            ChangeState((int)Ben10PlayerStateEnum.AttackEnemy, true);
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
        /// Left attacks on an Up-zone enemy and Right on a Down-zone enemy, and only when
        /// MoveAttack is on. A missing controller or refused lane drops to Fall.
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

        #endregion

        #region BaseState

        protected override void StartActions()
        {
            base.StartActions();
            // The detector is fetched only after the base start has run.
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        #endregion

    }
}

/*
 * Handles a lane change made during a wall run and adds attack options drawn from the enemy
 * detector. Input in the current direction is queued in TransitionOnFinish, while input the other
 * way changes lane at once through ChangeLane. At the end, ApplyTransitionOnFinish turns a queued
 * lane change, jump or roll into an attack state when the matching AttackConfig flag is on and the
 * detector sees an enemy in the matching zone; otherwise it enters the plain state. While no
 * detector is set, lane requests go to the base handler.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10WallRunChangeLanePlayerState : WallRunChangeLanePlayerState
	{
        #region Variables

        /// <summary>
        /// Stays null until StartActions fetches it. Every method here falls back to base behaviour
        /// while it is null.
        /// </summary>
        protected Ben10EnemyDetector EnemyDetector;

		#endregion

		#region EventHandler

		public override void OnChangeLane(ElvaLia.ChangeLaneDirection _direction)
        {
            if(null == EnemyDetector)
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

		#region BaseState

		protected override void SetAnimationTrigger()
        {
            // Only the first entry of StateConfig.AnimationTriggers is used, so the list needs at
            // least one trigger.
            PlayerController.Animator.SetTrigger(StateConfig.AnimationTriggers[0]);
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
                        // Queued jumps and rolls consult the detector only when StartActions
                        // has set it.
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
                // A roll becomes FrontAttack only with RollAttack on and an enemy in the Front
                // zone; otherwise the queued Roll is entered.
                case (int)Ben10PlayerStateEnum.Roll:
                    {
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
        /// Left checks the Up zone and Right the Down zone, and attacks only when MoveAttack is on.
        /// If PlayerController is null or refuses the lane, the state drops to Fall.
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
            // The detector is fetched after base.StartActions, so it is null while the base start
            // runs.
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

        #endregion
    }
}

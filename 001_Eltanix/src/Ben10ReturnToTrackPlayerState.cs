/*
 * Return-to-track state whose input handlers choose the next player state. It uses the
 * Ben10EnemyDetector under the player controller to turn a lane change, jump or roll into an
 * attack when the matching AttackConfig option is on. Lane changes need CanChangeLane to allow the
 * direction. If it refuses, or the controller is null, the player goes straight back to Run. Every
 * handler ends in exactly one ChangeState call with the force flag set.
 */
using ElvaLia;
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    public class Ben10ReturnToTrackPlayerState : ReturnToTrackPlayerState
    {
        protected Ben10EnemyDetector EnemyDetector;

        public override void StartState()
        {
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
            base.StartState();
        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            // The null check covers the lane-change path only. OnJump and OnRoll use
            // PlayerController without checking it.
            if (PlayerController != null && PlayerController.CanChangeLane(_direction))
            {
                if (PlayerController.Config.AttackConfig.MoveAttack)
                {
                    // Buscamos un enemigo que esté en un carril a la izquierda
                    if (_direction == ChangeLaneDirection.Left && PlayerController.GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.LeftSideLane) != null)
                    {
                        // The DestructibleObject enemies in the left lane, filtered with "Enemy",
                        // are queued on the detector for destruction before the left attack state
                        // takes over.
                        List<DestructibleObject> list = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.LeftSideLane, "Enemy");
                        PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(list);
                        ChangeState((int)Ben10PlayerStateEnum.LeftAttack, true);
                    }
                    // Buscamos un enemigo que esté en un carril a la derecha
                    else if (_direction == ChangeLaneDirection.Right && PlayerController.GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.RightSideLane) != null)
                    {
                        // Same as the left case, using the right side lane and the right attack
                        // state.
                        List<DestructibleObject> list = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.RightSideLane, "Enemy");
                        PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(list);
                        ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
                    }
                    else if (_direction == ChangeLaneDirection.Right)
                    {
                        ChangeState((int)Ben10PlayerStateEnum.ChangeLaneLeft, true);
                    }
                    else
                    {
                        ChangeState((int)Ben10PlayerStateEnum.ChangeLaneRight, true);
                    }
                }
                else if (_direction == ChangeLaneDirection.Right)
                {
                    ChangeState((int)Ben10PlayerStateEnum.ChangeLaneLeft, true);
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.ChangeLaneRight, true);
                }
            }
            else
            {
                // A refused lane change or a missing controller ends the return and resumes
                // running.
                ChangeState((int)Ben10PlayerStateEnum.Run, true);
            }
        }

        /// <summary>
        ///  Evento que se lanza cuando detecta una interacción de salto
        /// </summary>
        public override void OnJump()
        {
            //Si el ataque de salto está potenciado y llevamos encima un enemigo, ataco
            if (PlayerController.Config.AttackConfig.JumpAttack)
            {
                // With JumpAttack on, an enemy at the floor location turns the jump into the up
                // attack. Without one, or with JumpAttack off, it is a plain jump.
                if (PlayerController.GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.Floor) != null)
                {
                    ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.Jump, true);
                }
            }
            else
            {
                ChangeState((int)Ben10PlayerStateEnum.Jump, true);
            }

        }

        /// <summary>
        /// Evento que se lanza cuando detecta una interacción de deslizamiento
        /// </summary>
        public override void OnRoll()
        {
            //Si el ataque de roll está potenciado y llevamos encima un enemigo, ataco
            if (PlayerController.Config.AttackConfig.RollAttack)
            {
                // With RollAttack on, an enemy at the head location turns the roll into the front
                // attack. Otherwise the player rolls.
                if (PlayerController.GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.Head) != null)
                {
                    ChangeState((int)Ben10PlayerStateEnum.FrontAttack, true);
                }
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.Roll, true);
                }
            }
            else
            {
                ChangeState((int)Ben10PlayerStateEnum.Roll, true);
            }
        }
    }
}

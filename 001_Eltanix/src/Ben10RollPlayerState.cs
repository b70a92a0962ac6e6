using ElvaLia;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Roll state that turns lane changes, jumps and rolls into attacks when the matching upgrades
    /// are on and an enemy is in place.
    /// </summary>
    public class Ben10RollPlayerState : RollPlayerState
    {
        protected Ben10EnemyDetector EnemyDetector;

        /// <summary>
        ///  Evento que se lanza cuando detecta una interacción de cambio de carril
        /// </summary>
        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            // Lane input the player cannot act on is ignored here; the run state behaves the same
            // way, while return-to-track falls back to running.
            if(PlayerController != null && PlayerController.CanChangeLane(_direction))
            {
                if (PlayerController.Config.AttackConfig.MoveAttack)
                {
                    // Buscamos un enemigo que esté en un carril a la izquierda
                    if(_direction == ChangeLaneDirection.Left && PlayerController.GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.LeftSideLane) != null)
                    {
                        List<DestructibleObject> list = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.LeftSideLane, "Enemy");
                        PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(list);
                        ChangeState((int)Ben10PlayerStateEnum.LeftAttack, true);
                    }
                    // Buscamos un enemigo que esté en un carril a la derecha
                    else if (_direction == ChangeLaneDirection.Right && PlayerController.GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.RightSideLane) != null)
                    {
                        List<DestructibleObject> list = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.RightSideLane, "Enemy");
                        PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(list);
                        ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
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

        /// <summary>
        ///  Evento que se lanza cuando detecta una interacción de salto
        /// </summary>
        public override void OnJump()
        {
            //Si el ataque de salto está potenciado y llevamos encima un enemigo, ataco
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.JumpAttack && PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Floor))
            {
                ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
            }

            // base.OnJump runs even after the attack state change, so both transitions are
            // requested.
            base.OnJump();

        }

        /// <summary>
        /// Evento que se lanza cuando detecta una interacción de deslizamiento
        /// </summary>
        public override void OnRoll()
        {
            //Si el ataque de roll está potenciado y llevamos encima un enemigo, ataco
            if (EnemyDetector != null && PlayerController.Config.AttackConfig.RollAttack && PlayerController.Config.AttackConfig.RollAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Head))
            {
                ChangeState((int)Ben10PlayerStateEnum.FrontAttack, true);
            }
            // A roll during a roll does not change state at once; it sets the next roll to start
            // when this one finishes.
            TransitionOnFinish = (int)Ben10PlayerStateEnum.Roll;
        }

        public override void OnTap()
        {
            if (PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
            }
        }

        protected override void StartActions()
        {
            if ((Ben10PlayerController)PlayerController != null)
            {
                ((Ben10PlayerController)PlayerController).EnableShadow(true);
            }
            base.StartActions();

            // The roll sound plays only for the controller with this id.
            if (SFX != null && PlayerController.Config.ControllerId.Equals("DefaultController"))
            {
                GameManager.Instance.SoundManager.PlaySound(SFX);
            }
            EnemyDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
        }

    }
}

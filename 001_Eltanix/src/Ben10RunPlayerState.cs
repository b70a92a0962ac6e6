using ElvaLia;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Run state with lane-centering movement, a steady downward push and ground checking that
    /// drops the player into the fall after a short time without floor contact.
    /// </summary>
    public class Ben10RunPlayerState : RunPlayerState
    {
        /// <summary>
        /// A small downward move every frame keeps the CharacterController pressed on the floor so
        /// CollidedBelow keeps being reported.
        /// </summary>
        public float VerticalMovement = -0.05f;
        public float OffsetToNotifyDie = 0.1f;
        /// <summary>
        ///  Evento que se lanza cuando detecta una interacción de cambio de carril
        /// </summary>
        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            if (PlayerController != null && PlayerController.CanChangeLane(_direction))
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
            if (PlayerController.Config.AttackConfig.JumpAttack)
            {
                Ben10EnemyDetector eDetector = ((Ben10PlayerController)PlayerController).GetEnemyDetector();
                if (eDetector != null)
                {
                    ModuleObject auxObject = eDetector.GetNearestEnemyAtLocation(EnemyLocation.Floor);
                    if (auxObject != null && auxObject is EnemyController)
                    {
                        EnemyController e = ((EnemyController)auxObject);
                        // An enemy on another lane is jumped over instead of attacked.
                        if (e != null && e.GetActualLane() != PlayerController.Data.ActualLane)
                        {
                            ChangeState((int)Ben10PlayerStateEnum.Jump, true);
                        }
                        else
                        {
                            ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
                        }
                    }
                    else
                    {
                        base.OnJump();
                    }
                }
                else
                {

                    base.OnJump();
                }

            }
            else
            {
                base.OnJump();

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
                if (PlayerController.GetComponentInChildren<Ben10EnemyDetector>().GetNearestEnemyAtLocation(EnemyLocation.Head) != null)
                {
                    ChangeState((int)Ben10PlayerStateEnum.FrontAttack, true);
                }
                else
                {
                    base.OnRoll();
                }
            }
            else
            {
                base.OnRoll();
            }
        }

        public override void OnTap()
        {
            if (PlayerController.Config.AttackConfig.CanDoSkill && PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
                // Si el héroe es XLR8, el skill funciona sin estado
                if (PlayerController.CurrentCharacter != null && PlayerController.CurrentCharacter.Id.Equals("XLR8"))
                {
                    PlayerController.CurrentCharacter.DoSpecialSkill();
                }
                // En todos los demás casos necesitamos el estado porque tiene que controlar el tiempo que dura
                else
                {
                    ChangeState((int)Ben10PlayerStateEnum.Shoot, true);
                }
            }
        }

        protected override void StartActions()
        {
            if ((Ben10PlayerController)PlayerController != null)
            {
                ((Ben10PlayerController)PlayerController).EnableShadow(true);

                if (((Ben10PlayerController)PlayerController).StepsEffect != null)
                {
                    ((Ben10PlayerController)PlayerController).StepsEffect.gameObject.SetActive(true);
                    ((Ben10PlayerController)PlayerController).StepsEffect.Play();
                }
            }

            // Si el player no está corriendo a la velocidad dee RunSpeed, variable que obtengo del archivo config (por designers)
            if (PlayerController.Data.CurrentSpeed != PlayerController.Config.MoveConfig.RunSpeed)
            {
                PlayerController.Data.CurrentSpeed = PlayerController.Config.MoveConfig.RunSpeed;

            }

            base.StartActions();
        }

        protected override void FinishActions()
        {
            if ((Ben10PlayerController)PlayerController != null)
            {
                ((Ben10PlayerController)PlayerController).EnableShadow(false);

                if (((Ben10PlayerController)PlayerController).StepsEffect != null)
                {
                    ((Ben10PlayerController)PlayerController).StepsEffect.Stop();
                    ((Ben10PlayerController)PlayerController).StepsEffect.gameObject.SetActive(false);
                }
            }

            base.FinishActions();

        }

        public override void PauseState(bool pause)
        {
            // Footstep particles follow pause and resume so they do not keep playing while the
            // game is paused.
            if(((Ben10PlayerController)PlayerController).StepsEffect != null)
            {
                if (pause)
                {
                    ((Ben10PlayerController)PlayerController).StepsEffect.Stop();
                }
                else
                {
                    ((Ben10PlayerController)PlayerController).StepsEffect.Play();
                }
            }

            base.PauseState(pause);
        }

        protected override void FixedUpdate()
        {
            if (IsStarted && !IsFinished && !IsPaused && PlayerController != null)
            {
                //Comprobación de suelo
                bool touchingFloor = ((PlayerController.CharacterController.collisionFlags & CollisionFlags.CollidedBelow) != 0);
                PlayerController.Data.TouchingFloor = touchingFloor;
                if (!touchingFloor)
                {
                    // Time off the floor builds up; at the default 0.1 it takes about six frames
                    // at 60 fps before the fall starts. The counter is reset when that
                    // happens or when the floor is touched again.
                    OffsetBeforeNotify += Time.deltaTime;
                    if (OffsetBeforeNotify >= OffsetToNotifyDie)
                    {
                        // IsStarted is cleared first so Update and FixedUpdate stop moving the
                        // player before the state change.
                        IsStarted = false;
                        this.ChangeState((int)Ben10PlayerStateEnum.Fall, true);
                        OffsetBeforeNotify = 0;
                    }
                }
                else
                {
                    OffsetBeforeNotify = 0;
                }
            }
        }

        // Update is called once per frame
        protected override void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
            {
                float delta = Time.deltaTime;

                float increaseSpeed = Acceleration * delta;
                // Speed grows by Acceleration per second up to MaxSpeed.
                CurrentSpeed += increaseSpeed;
                if (CurrentSpeed > MaxSpeed)
                {
                    CurrentSpeed = MaxSpeed;
                }

                float yDistance = CurrentSpeed * delta;
                // Lane 1 is the center: with InitialXOffset 0 and TrackWidth 2, lanes 0, 1 and 2
                // sit at x = -2, 0 and 2.
                float targetX = PlayerController.Data.InitialXOffset + (PlayerController.Data.ActualLane - 1) * PlayerController.Data.TrackWidth;

                // The sideways step is proportional to the distance left, so the player eases into
                // the lane. At speed 9 and 60 fps it covers 5% of the gap each frame.
                float xDistance = (targetX - PlayerController.transform.position.x) * delta * (CurrentSpeed / 3);

                PlayerController.CharacterController.Move(new Vector3(xDistance, VerticalMovement, yDistance));
            }
        }


    }

}

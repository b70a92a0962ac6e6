/*
 * Timed shooting state built on the run state. Starting it triggers the current character's
 * special skill and sets a countdown from DefenseConfig.DefendingTime. When the countdown reaches
 * zero, the state changes to TransitionOnFinish. Jump and roll input only choose that target, taps
 * are ignored, and hurt collisions do nothing here.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10ShootPlayerState : Ben10RunPlayerState
    {
        public float ShootTime = 0.5f;

        public override void OnJump()
        {
            // No state change happens yet. The jump is applied when the countdown in Update
            // expires.
            TransitionOnFinish = (int)Ben10PlayerStateEnum.Jump;
        }

        public override void OnRoll()
        {
            TransitionOnFinish = (int)Ben10PlayerStateEnum.Roll;
        }

        public override void OnTap()
        {
            
        }

        protected override void OnCollisionActionHurt(CollisionData data)
        {
            
        }

        protected override void StartActions()
        {
            base.StartActions();
            ((Ben10PlayerController)PlayerController).CurrentCharacter.DoSpecialSkill();

            // This replaces the serialized default on each start. With DefendingTime 2 at 60 fps,
            // the countdown ends after about 120 frames.
            ShootTime = PlayerController.Config.DefenseConfig.DefendingTime;
        }

        // Update is called once per frame
        protected override void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused)
            {
                float delta = Time.deltaTime;

                float increaseSpeed = Acceleration * delta;
                CurrentSpeed = CurrentSpeed + increaseSpeed;
                if (CurrentSpeed > MaxSpeed)
                {
                    CurrentSpeed = MaxSpeed;
                }

                float yDistance = delta * CurrentSpeed;

                // Unlike the run state, there is no lane-centering term here, only forward speed
                // and a fixed downward push.
                PlayerController.CharacterController.Move(new Vector3(0, -0.05f, yDistance));

                ShootTime = ShootTime - Time.deltaTime;
                if (ShootTime <= 0)
                {
                    IsStarted = false;
                    ChangeState(TransitionOnFinish, true);
                }

            }
        }

        protected override void FinishActions()
        {
            base.FinishActions();
        }
    }

}

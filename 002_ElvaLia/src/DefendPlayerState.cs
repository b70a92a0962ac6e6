/*
 * Grants invulnerability on entry, then leaves on its first running Update through the queued
 * transition, ignoring taps and hurt collisions meanwhile.
 */
using UnityEngine;



namespace ElvaLia
{
    public class DefendPlayerState : PlayerState
    {
        protected float DefendingTime = 1f;

        public override void OnJump()
        {
            // Jump and roll input only choose the state that follows the immediate exit.
            TransitionOnFinish = (int)StatesEnum.JUMP;
        }

        public override void OnRoll()
        {
            TransitionOnFinish = (int)StatesEnum.ROLL;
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

            PlayerController.StartInvulnerableTime();

        }


        protected virtual void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused)
            {
                IsStarted = false;
                ApplyTransitionOnFinish();
            }
        }

    }

}

/*
 * Timed attack state for hitting an enemy: on start it plays the sound, spawns a hit particle,
 * turns on the camera shake and arms a countdown from AttackTime. Update counts down each frame
 * while pushing the character slightly down and, unless MustStopMovement is set, forward at the
 * current run speed; at zero it moves to TransitionOnFinish. Jump and roll inputs only queue that
 * transition, and FinishState turns off the drop-attack effect that StartActions enabled.
 */
namespace Eltanix
{
    using UnityEngine;
    using ElvaLia;

    public class Ben10AttackEnemyPlayerState : PlayerState
    {

        public GameObject HitParticle;

        // Attack Info
        public float AttackTime = 0.5f;
        protected float CurrentAttackTime;
        public bool MustStopMovement;

        #region Public Methods

        #region Input

        /// <summary>
        /// Queues the jump for when the timer runs out instead of interrupting the attack.
        /// </summary>
        public override void OnJump()
        {
            this.TransitionOnFinish = (int)Ben10PlayerStateEnum.Jump;
        }

        public override void OnRoll()
        {
            this.TransitionOnFinish = (int)Ben10PlayerStateEnum.Roll;
        }

        public override void OnTap()
        {
            // Skill 1
            if (this.PlayerController.Config.AttackConfig.CanDoSkill && this.PlayerController.Config.AttackConfig.IsSkillAvailable)
            {
            }
        }

        #endregion

        #endregion

        #region CollisionActions

        protected override void OnCollisionActionRun(CollisionData data)
        {

        }

        protected override void OnCollisionActionHurt(CollisionData data)
        {
        }

        protected override void OnCollisionActionReturn(CollisionData data)
        {

        }
        #endregion

        #region Physics

        public override void OnHitFloor(CollisionData collisionData)
        {
        }
        #endregion

        #region Internal Methods

        protected override int GetIndexAnimationTrigger()
        {
            return Ben10PlayerState.AlternativeAnimationTrigger(this);
        }

        protected override void StartActions()
        {
            base.StartActions();
            // The sound plays only for the controller whose ControllerId is "DefaultController".
            if (this.SFX != null && PlayerController.Config.ControllerId.Equals("DefaultController")) Singleton<GameManager>.Instance.SoundManager.PlaySound(this.SFX);

            if (this.HitParticle != null)
            {
                // Spawned one unit toward negative z from the player and parented to the
                // character's particle emitter so it follows the character.
                GameObject newParticle = Instantiate(this.HitParticle, PlayerController.transform.position + Vector3.back, Quaternion.identity) as GameObject;
                newParticle.transform.SetParent(PlayerController.CurrentCharacter.ParticleEmitter.gameObject.transform);
            }

            // Paired with the call in FinishState, which turns the same effect off when
            // MustStopMovement is set.
            if (MustStopMovement)
            {
                ((Ben10GameCharacter)PlayerController.CurrentCharacter).ActiveDropAttackEffect(true);
            }

            CurrentAttackTime = AttackTime;

            Camera.main.gameObject.GetComponent<CameraShake>().enabled = true;
        }

        protected override void FinishActions()
        {
            base.FinishActions();
            // Turns off the attack effects in the Up direction once the state ends; skipped when
            // no character is loaded.
            if (PlayerController.CurrentCharacter != null)
            {
                PlayerController.CurrentCharacter.ActivateAttackEffects(ChangeLaneDirection.Up, false);
            }
        }

        public override void OnHitModuleObject(CollisionData collisionData)
        {
            base.OnHitModuleObject(collisionData);           
        }

        public override void FinishState()
        {
            if (MustStopMovement)
            {
                ((Ben10GameCharacter)PlayerController.CurrentCharacter).ActiveDropAttackEffect(false);
            }
            base.FinishState();
        }

        protected virtual void Update()
        {
            if (this.IsStarted && !this.IsFinished && !this.IsPaused)
            {
                CurrentAttackTime -= Time.deltaTime;

                float deltaTime = Time.deltaTime;
                // Forward step for this frame: speed 10 and deltaTime 0.02 give 0.2 units along z.
                float newX = deltaTime * PlayerController.Data.CurrentSpeed;

                if (MustStopMovement)
				{
                    PlayerController.CharacterController.Move(new Vector3(0, -0.05f, 0));
                }
                else
                {

                    PlayerController.CharacterController.Move(new Vector3(0, -0.05f, newX));
                }

                if (CurrentAttackTime <= 0)
                {
                    // Cleared first so the countdown block is skipped on later frames while the
                    // state change takes effect.
                    IsStarted = false;
                    ChangeState(TransitionOnFinish, true);
                }

            }


        }

        #endregion
    }
}

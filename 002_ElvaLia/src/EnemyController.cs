/*
 * Drives an enemy through a chain of state objects: each ChangeState finishes and destroys the
 * current state's GameObject, asks EnemyStatesFactory for the next one and starts it. Enabling the
 * component resets Defeated and enters Idle. Damage and projectile hits are forwarded to the
 * active state, and the particle toggles are called by states such as aggro and attack.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyController : DestructibleObject
    {
        protected const string ANIM_TRIGGER_MELEE_ATTACK = "melee";
        protected const string ANIM_TRIGGER_SHOOT_ATTACK = "shoot";
        protected const string ANIM_TRIGGER_ADVANCE = "advance";
        protected const string ANIM_TRIGGER_STOP = "stop";
        protected const string ANIM_TRIGGER_DIE = "die";
        protected const string ANIM_TRIGGER_GOBACK = "goback";
        protected const string ANIM_TRIGGER_IDLE = "idle";
        protected const string ANIM_TRIGGER_READYTOATTACK = "beforeattack";


        public EnemyConfig EnemyConfig;
        /// <summary>
        /// Once true, ChangeState ignores every request, so the die and avoided states freeze the
        /// state machine.
        /// </summary>
        public bool Defeated;
        public PlayerController Player;
        protected EnemyState ActiveState;
        public EnemyStatesFactory EnemyStatesFactory;

        public Animator Animator;

        public ParticleSystem RaysSystem;
        public ParticleSystem BallSystem;
        public ParticleSystem DustSystem;
        public bool IsAlive =true;

        protected virtual void Init()
        {
            this.Defeated = false;
            this.Animator = GetComponentInChildren<Animator>();
            this.Player = GameManager.Instance.PlayerManager.PlayerController;
            ChangeState((int)EnemyStateEnum.Idle, true);
        }

        protected virtual void OnEnable()
        {
            Init();
        }

        protected virtual void OnDisable() {         
        }


        /// <summary>
        /// With finishCurrentState false the old state is neither finished nor destroyed.
        /// ActiveState is replaced only when the factory returns a state.
        /// </summary>
        public virtual void ChangeState(int _newStateId, bool finishCurrentState)
        {
            if (!Defeated)
            {
                if (ActiveState != null && finishCurrentState)
                {
                    ActiveState.FinishState();
                    Destroy(ActiveState.gameObject);
                }

                EnemyState newState = EnemyStatesFactory.Create(_newStateId, this);
                if (newState != null)
                {
                    newState.StartState();
                    this.ActiveState = newState;
                }
            }
        }

        public override void Collide(ControllerColliderHit hit)
        {
            base.Collide(hit);
        }
        

        public override void ShootCollided()
        {
            // Relies on ActiveState having been set by an earlier ChangeState.
            ActiveState.OnHitProjectile();
            
        }

        public override void GetHurt(int attack, bool applyPushIfPossible=true)
        {
            // Health is lowered on the config component before the active state is told of the
            // hit.
            EnemyConfig.Health -= attack;
            ActiveState.OnHitPlayer(applyPushIfPossible);
        }

        public override void NotifyDied()
        {
            base.NotifyDied();
            
        }

        public override void NotifyAvoided()
        {
            // The state change runs before the base notification, and only takes effect if
            // Defeated is not already set.
            ChangeState((int)EnemyStateEnum.ForceDie, true);
            base.NotifyAvoided();
        }

        /// <summary>
        /// Each particle toggle skips silently when its system is not assigned.
        /// </summary>
        public void ActivateRays(bool activate)
        {
            if (RaysSystem != null)
            {
                RaysSystem.gameObject.SetActive(activate);
            }
        }

        public void ActivateBall(bool activate)
        {
            if (BallSystem != null)
            {
                BallSystem.gameObject.SetActive(activate);
            }
        }

        public void ActivateDust(bool activate)
        {
            if (DustSystem != null)
            {
                DustSystem.gameObject.SetActive(activate);
            }
        }
    }
}

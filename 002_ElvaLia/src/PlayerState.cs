/*
 * Abstract base for the runner's per-action states, each a MonoBehaviour that the player
 * controller creates and switches between. Input triggers and collision callbacks decide a next
 * state id and call ChangeState, which forwards to PlayerController.ChangeState at once or, while
 * the animator's base layer is mid-transition, through a coroutine that waits for it to end and
 * for the state to be unpaused. Collisions are routed by the action CollisionData reports, and a
 * hurt contact is resolved by an ordered chain: stomp, defend, lose a life, invulnerable hit, then
 * death. StartState and FinishState each run once, guarded by flags, and raise static events
 * shared by every state instance.
 */
using UnityEngine;
using System;
using System.Collections;

namespace ElvaLia
{
    /// <summary>
    /// StateConfig is read without a null check in FinishActions and SetAnimationTrigger, so it
    /// must reference a config before the state starts or finishes.
    /// </summary>
    [RequireComponent(typeof(PlayerStateConfig))]
    public abstract class PlayerState : MonoBehaviour
    {
        /// <summary>
        /// The m identifier.
        /// </summary>
        [HideInInspector]
        public int Id;

        /// <summary>
        /// Default Event when the State finish the animation.
        /// </summary>
        [HideInInspector]
        public int DefaultTransitionOnFinish;

        /// <summary>
        /// The state configuration.
        /// </summary>
        public PlayerStateConfig StateConfig;

        /// <summary>
        /// The player controller.
        /// </summary>
        public PlayerController PlayerController;

        /// <summary>
        /// The state sfx
        /// </summary>
        public AudioClip SFX;

        #region Protected Properties
        /// <summary>
        /// Copied from DefaultTransitionOnFinish in Init and consumed by ApplyTransitionOnFinish;
        /// subclasses may overwrite it before the state ends.
        /// </summary>
        protected int TransitionOnFinish;

        // Validations for the state
        protected bool IsStarted;
        /// <summary>
        /// Set once by FinishState; pending coroutines check it so a finished state never issues a
        /// late change or trigger.
        /// </summary>
        protected bool IsFinished;
        /// <summary>
        /// Set by PauseState; while true the deferred state change keeps waiting.
        /// </summary>
        protected bool IsPaused;

        #endregion

        /// Abstract Trigger methods
        public abstract void OnJump();
        public abstract void OnRoll();

        /// <summary>
        /// When TRUE, state changes wait until the animator transition has finished.
        /// </summary>
        public bool WaitForTransitionToFinish = true;

        /// <summary>
        /// Static events, so one subscription hears every state instance; the sender is the state
        /// itself.
        /// </summary>
        public static event Action<PlayerState> OnPlayerStateStarted;
        public static event Action<PlayerState> OnPlayerStateFinished;
        public static event Action<PlayerState, bool> OnPlayerStatePaused;

        #region Virtual Methods to Override
        /// <summary>
        /// Resets lifecycle flags so StartState and FinishState can run again on a fresh instance.
        /// </summary>
        protected virtual void Init()
        {
            IsStarted = false;
            IsFinished = false;
            IsPaused = false;
            TransitionOnFinish = DefaultTransitionOnFinish;
        }

        /// <summary>
        /// Runs Init on every instantiated copy, so prefab flag values do not carry over.
        /// </summary>
        protected virtual void Awake()
        {
            Init();
        }
        #endregion

        #region Triggers
        public virtual void OnTap()
        {
        }

        public virtual void OnDoubleTap()
        {
            ChangeState(22);
        }

        public virtual void OnChangeLane(ChangeLaneDirection _direction)
        {
            // Any direction other than Left requests the right lane change state.
            if (_direction == ChangeLaneDirection.Left)
                ChangeState((int)StatesEnum.CHANGE_LANE_LEFT);
            else
                ChangeState((int)StatesEnum.CHANGE_LANE_RIGHT);
        }

        #endregion

        #region On Collisions
        /// <summary>
        /// Raises the hit module object event.
        /// </summary>
        public virtual void OnHitModuleObject(CollisionData data)
        {
            // A null collision is ignored, so no handler below runs for it.
            if (data != null)
            {
                CheckCollisionAction(data);
            }
        }

        protected virtual void CheckCollisionAction(CollisionData collisionData)
        {
            if (collisionData != null)
            {
                // The collision data itself chooses the action; this state only reacts to it.
                CollisionAction action = collisionData.GetCollisionAction();
                OnCollisionAction(collisionData, action);
            }
        }

        protected virtual void OnCollisionAction(CollisionData collisionData, CollisionAction action)
        {
            // Actions without a case fall to default and are ignored.
            switch (action)
            {
                case CollisionAction.None:
                    OnCollisionActionNone(collisionData);
                    break;
                case CollisionAction.Run:
                    OnCollisionActionRun(collisionData);
                    break;
                case CollisionAction.Block:
                    OnCollisionActionBlock(collisionData);
                    break;
                case CollisionAction.Hurt:
                    OnCollisionActionHurt(collisionData);
                    break;
                case CollisionAction.Return:
                    OnCollisionActionReturn(collisionData);
                    break;
                default:
                    break;
            }
        }

        protected virtual void OnCollisionActionNone(CollisionData data)
        {
            ;
        }

        protected virtual void OnCollisionActionRun(CollisionData data)
        {
            if (data != null)
            {
                // Skips the change when already running, so a run contact does not restart the
                // state that is already running.
                if (this.Id != (int)StatesEnum.RUN)
                    ChangeState((int)StatesEnum.RUN);
            }
        }

        /// <summary>
        /// A blocking contact always leads to the death state, with no life or invulnerability
        /// check.
        /// </summary>
        protected virtual void OnCollisionActionBlock(CollisionData data)
        {
            if (data != null)
                ChangeState((int)StatesEnum.DIE);
        }

        /// <summary>
        /// The checks are tried in order and the first that passes wins; for example, with 2 lives,
        /// a non-enemy contact and no defence, CanLoseLife passes and one life is taken, while with
        /// 1 life the same contact falls through to the invulnerability check and, if that is off,
        /// to Die.
        /// </summary>
        protected virtual void OnCollisionActionHurt(CollisionData data)
        {
            if (CanAttackFromAbove(data))
            {
                ChangeState(24);
            }
            else if (CanDefend(data))
            {
                PlayerController.Defend(data.ModuleObject);
            }
            else if (CanLoseLife(data))
            {
                PlayerController.GetHurt(1, data.ModuleObject);
            }
            else if (this.PlayerController.CurrentCharacter.Config.InvulnerabilityConfig.IsActive == true)
            {
                PlayerController.InvulnerableCollision(data.ModuleObject);
            }
            else
            {
                PlayerController.Die();
            }
        }

        protected virtual void OnCollisionActionReturn(CollisionData data)
        {
            ;
        }

        public virtual void OnHitCollectible(CollisionData collisionData)
        {
            if (collisionData != null && collisionData.HitInfo != null && collisionData.HitInfo.gameObject != null)
            {
                // Searches the hit object's hierarchy for a Collectible and collects it; a hit
                // with no Collectible does nothing.
                Collectible collectible = collisionData.HitInfo.gameObject.GetComponentInHierarchy<Collectible>(true, true);
                if (collectible != null)
                {
                    collectible.Collect();
                }
            }
        }

        /// <summary>
        /// Touching any floor always returns to running, whatever state the runner is in.
        /// </summary>
        public virtual void OnHitFloor(CollisionData collisionData)
        {
            ChangeState((int)StatesEnum.RUN);
        }

        /// <summary>
        /// Projectiles share the hurt chain, so they can also be stomped, defended or cost a life.
        /// </summary>
        public virtual void OnHitProjectile(CollisionData collisionData)
        {
            //Get Hurt or Die
            OnCollisionActionHurt(collisionData);
        }

        public virtual void OnHitTrigger(CollisionData collisionData)
        {
            ;
        }

        public virtual void OnHitTutorial(CollisionData collisionData)
        {
            ;
        }
        #endregion

        #region State Methods
        public virtual void StartState()
        {
            // Unpauses before starting so the animator speed is back to 1 when the animation
            // trigger fires; a second call does nothing.
            if (!IsStarted)
            {
                PauseState(false);

                StartActions();
                IsStarted = true;
            }
        }

        /// <summary>
        /// Not guarded, so repeated calls re-raise the paused event each time.
        /// </summary>
        public virtual void PauseState(bool pause)
        {
            IsPaused = pause;
            PauseActions(IsPaused);
        }

        public virtual void FinishState()
        {
            // Runs the finish actions only once, even if several collisions finish the state.
            if (!IsFinished)
            {
                FinishActions();
                IsFinished = true;
            }
        }

        protected virtual void StartActions()
        {
            if (OnPlayerStateStarted != null)
                OnPlayerStateStarted(this);

            SetAnimationTrigger();
        }

        protected virtual void PauseActions(bool isPaused)
        {
            if (OnPlayerStatePaused != null)
                OnPlayerStatePaused(this, isPaused);

            if (PlayerController != null && PlayerController.Animator != null)
                PlayerController.Animator.speed = (IsPaused == true) ? 0 : 1;
        }

        protected virtual void FinishActions()
        {
            // Cancels this state's pending deferred changes and triggers before listeners hear it
            // finished and before it may be destroyed.
            StopAllCoroutines();

            if (OnPlayerStateFinished != null)
                OnPlayerStateFinished(this);

            // When set, the state's whole GameObject is removed after finishing, so no reference
            // to it should be kept.
            if (StateConfig.DestroyOnFinish)
                Destroy(this.gameObject);
        }

        public virtual void ChangeState(int newStateId, bool finishCurrentState = true)
        {
            ChangeState(this, newStateId, finishCurrentState);
        }

        /// <summary>
        /// The animator is read here without a null check, so a controller must have an Animator
        /// before any change is requested.
        /// </summary>
        public virtual void ChangeState(PlayerState fromState, int newStateId, bool finishCurrentState = true)
        {
            if (PlayerController != null)
            {
                // Defers only when waiting is enabled and the base layer is blending; otherwise
                // the controller switches in the same frame.
                if (WaitForTransitionToFinish && PlayerController.Animator.IsInTransition(0))
                    StartCoroutine(ChangeStateCoroutine(fromState, newStateId, finishCurrentState));
                else
                    PlayerController.ChangeState(fromState, newStateId, finishCurrentState);
            }
            else
            {
                Debug.LogWarning("[PlayerState] Player Controller is NULL");
            }
        }

        protected virtual bool CanDefend(CollisionData collisionData)
        {
            return PlayerController.CanDefend(collisionData);
        }

        protected virtual bool CanLoseLife(CollisionData collisionData)
        {
            // Reads lives through the GameManager singleton rather than this state's own
            // PlayerController; the test is strictly greater than 1, so with 1 life left a hit
            // never takes the last one here.
            bool result = GameManager.Instance.PlayerManager.PlayerController.Data.Lives > 1;
            return result;
        }

        protected virtual bool CanDoWallRun(CollisionData collisionData)
        {
            // All conditions must hold: the hit object allows wall runs, the contact normal is
            // lateral, and the player's config enables wall running.
            bool result = (collisionData != null && collisionData.ModuleObject != null
                && collisionData.ModuleObject.Config != null && collisionData.ModuleObject.Config.IsWallRunEnabled
                && collisionData.HitInfo != null
                && IsSideMoving(collisionData.HitInfo.normal)
                && this.PlayerController != null && this.PlayerController.Config != null && this.PlayerController.Config.WallRunConfig.CanWallRun == true);

            return result;
        }

        protected virtual bool CanAttackFromAbove(CollisionData collisionData)
        {
            // Enemies are the only type that can be attacked from above.
            bool result = (collisionData != null && collisionData.ModuleObject != null
                && collisionData.ModuleObject.Config != null
                && collisionData.ModuleObject.Config.ObjectType == ModuleObjectType.ENEMY
                && IsDownMoving(collisionData.HitInfo.normal));

            return result;
        }

        protected virtual bool IsSideMoving(Vector3 direction, float offset = 0f)
        {
            return direction.IsLateral(offset);
        }

        protected virtual bool IsDownMoving(Vector3 direction)
        {
            return direction.IsUp(0.1f);
        }

        /// <summary>
        /// When the queued lane change is blocked, the runner falls back to running.
        /// </summary>
        protected virtual void ApplyTransitionOnFinish()
        {
            // Falls back to running when the queued lane change cannot be made, as the summary
            // above says, and otherwise requests the stored transition.
            if (CanApplyTransitionOnFinish())
                ChangeState(TransitionOnFinish);
            else
                ChangeState((int)StatesEnum.RUN);
        }

        protected virtual bool CanApplyTransitionOnFinish()
        {
            bool result = true;

            if (PlayerController != null)
            {
                // Transition 5 is checked against Left and 6 against Right.
                if ((TransitionOnFinish == (int)StatesEnum.CHANGE_LANE_LEFT && !PlayerController.CanChangeLane(ChangeLaneDirection.Left)) ||
                    (TransitionOnFinish == (int)StatesEnum.CHANGE_LANE_RIGHT && !PlayerController.CanChangeLane(ChangeLaneDirection.Right)))
                {
                    result = false;
                }
            }

            return result;
        }

        protected virtual void SetAnimationTrigger()
        {
            // Nothing is triggered when there is no controller, no trigger list, an empty list or
            // no animator.
            if (PlayerController != null && StateConfig.AnimationTriggers != null && StateConfig.AnimationTriggers.Count > 0)
            {
                if (PlayerController.Animator != null)
                {
                    int indexAnimation = GetIndexAnimationTrigger();
                    string animationTrigger = StateConfig.AnimationTriggers[indexAnimation];

                    // An empty trigger name in the list is skipped, so that entry plays no
                    // animation.
                    if (!string.IsNullOrEmpty(animationTrigger))
                    {
                        // Deferred whenever the base layer is blending, whether or not
                        // WaitForTransitionToFinish is set.
                        if (PlayerController.Animator.IsInTransition(0))
                            StartCoroutine(SetTriggerCoroutine(animationTrigger));
                        else
                            PlayerController.Animator.SetTrigger(animationTrigger);
                    }
                }
            }
        }

        protected virtual int GetIndexAnimationTrigger()
        {
            int indexAnimation = 0;
            int lenghtAnimations = StateConfig.AnimationTriggers.Count;
            if (StateConfig.RandomAnimation == true)
            {
                // The upper bound is exclusive for integers, so with 3 triggers the index is 0, 1
                // or 2.
                indexAnimation = UnityEngine.Random.Range(0, lenghtAnimations);
            }
            else
            {
                indexAnimation = 0;
            }

            return indexAnimation;
        }

        protected virtual void SetAnimatorLayerWeight(int Layer, float Weight)
        {
            if (PlayerController != null && PlayerController.Animator != null)
            {
                // Skipped silently when the controller or animator is missing.
                PlayerController.Animator.SetLayerWeight(Layer, Weight);
            }
        }
        #endregion

        #region Co-Routines
        protected virtual IEnumerator ChangeStateCoroutine(PlayerState fromState, int newStateId, bool finishCurrentState)
        {
            // Checks once per frame end; a paused state keeps waiting here even after the
            // transition ends.
            while (PlayerController.Animator.IsInTransition(0) || IsPaused)
            {
                //Wait for the transitions
                yield return new WaitForEndOfFrame();
            }

            // Drops the change if this state finished while waiting.
            if (!IsFinished)
            {
                PlayerController.ChangeState(fromState, newStateId, finishCurrentState);
            }

            yield return new WaitForEndOfFrame();
        }

        protected virtual IEnumerator SetTriggerCoroutine(string animationTrigger)
        {
            // Unlike the state change coroutine, this waits only for the transition, not for an
            // unpause.
            while (PlayerController.Animator.IsInTransition(0))
            {
                //Wait for the transitions
                yield return new WaitForEndOfFrame();
            }

            // A finished state fires no late trigger.
            if (!IsFinished)
            {
                PlayerController.Animator.SetTrigger(animationTrigger);
            }

            yield return new WaitForEndOfFrame();
        }
        #endregion
    }
}

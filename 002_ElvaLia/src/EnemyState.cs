using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Enemy state.
	/// </summary>
	public class EnemyState : MonoBehaviour 
	{
		/// <summary>
		/// The state identifier.
		/// </summary>
		[HideInInspector]
		public int Id;

		/// <summary>
		/// The default state after this one is finished.
		/// </summary>
		[HideInInspector]
		public int DefaultTransitionOnFinish;

		/// <summary>
		/// The animation triggers to be applied on this state.
		/// </summary>
		public List<string> AnimationTriggers;

		/// <summary>
		/// The enemy controller.
		/// </summary>
		public EnemyController EnemyController;

		/// <summary>
		/// If the state is exclusive, it must be NOT destroyed when unload all previous loaded states.
		/// </summary>
		public bool IsExclusiveState;

		/// <summary>
		/// The sound effect.
		/// </summary>
		public AudioClip SFX;

		/// <summary>
		/// If set to <c>true</c>, animations should be played randomly.
		/// </summary>
		public bool RandomAnimation = true;

		/// <summary>
		/// If set to <c>true</c>, should destroy on finish.
		/// </summary>
		public bool DestroyOnFinish = true;

		/// <summary>
		/// The state identifier that should be applied on finish.
		/// </summary>
		protected int TransitionOnFinish;

		/// <summary>
		/// if set to <c>true</c> the state was started.
		/// </summary>
		protected bool IsStarted;

		/// <summary>
		/// if set to <c>true</c> the state is finished.
		/// </summary>
		protected bool IsFinished;

		/// <summary>
		/// if set to <c>true</c> the state is paused.
		/// </summary>
		protected bool IsPaused;

		#region EVENTS
		
		/// <summary>
		/// These events are static, so a listener receives events from every enemy state in the
		/// scene, not just one enemy.
		/// </summary>
		public static event Action<EnemyState> OnEnemyStateStarted;
		public static event Action<EnemyState> OnEnemyStateFinished;
		public static event Action<EnemyState, bool> OnEnemyStatePaused;
		
		#endregion

		#region INITIALIZATION METHODS

		/// <summary>
		/// Init this instance.
		/// </summary>
		protected virtual void Init()
		{
			// Init status
			IsStarted = false;
			// Init is not called by StartState or FinishState, so these flags start from their
			// field defaults unless a subclass or caller runs Init.
			IsFinished = false;
			IsPaused = false;

			// Set default transition
			TransitionOnFinish = DefaultTransitionOnFinish;
		}

		#endregion

		#region ACTIONS METHODS
		
		/// <summary>
		/// Any state can be cut short by a projectile hit; this always requests dying and
		/// finishes the current state.
		/// </summary>
		public virtual void OnHitProjectile()
		{
			// Set to dead state due to is instantiated by the front roller
			ChangeState((int)EnemyStateEnum.Dying);
		}
		
		/// <summary>
		/// A push back wins whenever GoBackDistance is above zero, even for an enemy with no
		/// health left; with no push allowed, an enemy that is still alive stays in its current
		/// state.
		/// </summary>
		public virtual void OnHitPlayer(bool applyPushIfPossible = true)
		{
			// If enemy push is possible
			if(applyPushIfPossible && EnemyController.EnemyConfig.GoBackDistance > 0.0f)
			{
				ChangeState((int)EnemyStateEnum.GoBack, true);
			}
			else if(EnemyController.EnemyConfig.Health <= 0)
			{
				// Set to dead state due to is instantiated by the player (veto if hit player is forced)
				ChangeState((int)EnemyStateEnum.Dying);
			}
		}
	
		#endregion

		#region STATES METHODS
		
		/// <summary>
		/// StartState runs at most once per instance; later calls do nothing because IsStarted is
		/// already set.
		/// </summary>
		public virtual void StartState()
		{
			// Avoid State restart
			if(!IsStarted)
			{
				// Start paused
				PauseState(false);
				
				// IsStarted is set only after StartActions returns, so a ChangeState called from
				// inside StartActions still sees the state as not started.
				StartActions();
				
				// Update controll var
				IsStarted = true;
			}
		}

		/// <summary>
		/// Fires the paused event on every call, even when the flag does not change.
		/// </summary>
		public virtual void PauseState(bool pause)
		{
			// Update pause flag
			IsPaused = pause;
			
			// Call pause actions
			PauseActions(IsPaused);
		}

		/// <summary>
		/// Runs FinishActions at most once; IsFinished is set after it, so it is set even after the
		/// object is queued for destruction.
		/// </summary>
		public virtual void FinishState()
		{
			// Avoid State restart
			if(!IsFinished)
			{
				FinishActions();
				
				// Update controll var
				IsFinished = true;
			}
		}

		#endregion
		
		#region ACTION METHODS OVERRIDDEN BY OTHER STATE TYPES
		
		/// <summary>
		/// Methods for this state objects.
		/// </summary>
		protected virtual void StartActions()
		{
			// Check if we have sattached to this state
			if (OnEnemyStateStarted != null)
			{
				// Listeners are told before the sound and the animation trigger are applied.
				OnEnemyStateStarted(this);
			}

			// Play sfx
			if(SFX != null)
			{
				// Uses the game manager's sound manager, so a GameManager must exist when any
				// state with a sound effect starts.
				Singleton<GameManager>.Instance.SoundManager.PlaySound(SFX);
			}

			// Set animation trigger to parent animator
			SetAnimationTrigger();
		}
		
		/// <summary>
		/// Overrides should call this base method, or pause listeners are not notified.
		/// </summary>
		protected virtual void PauseActions(bool isPaused)
		{
			// Check if we have sattached to this state
			if (OnEnemyStatePaused != null)
			{
				OnEnemyStatePaused(this, isPaused);
			}
		}

		/// <summary>
		/// Methods for this state objects.
		/// </summary>
		protected virtual void FinishActions()
		{
			// Check if we have sattached to this state
			if (OnEnemyStateFinished != null)
			{
				// Listeners are told before the destroy request, so they can still read this
				// state.
				OnEnemyStateFinished(this);
			}

			// Destroy state if enabled
			if(DestroyOnFinish)
			{
				// Destroy takes effect at the end of the frame, so the rest of this frame's code
				// still runs on the state.
				Destroy(this.gameObject);
			}
		}
		
		#endregion

		#region CHANGE STATE

		/// <summary>
		/// Changes the state.
		/// </summary>
		/// <param name="newStateId">New state.</param>
		/// <param name="finishCurrentState">If set to <c>true</c> finish current state.</param>
		public virtual void ChangeState(int newStateId, bool finishCurrentState = true)
		{
			// Every change goes through the enemy controller; the state itself does not pick or
			// build the next one.
			ChangeState(this, newStateId, finishCurrentState);
		}

		/// <summary>
		/// Changes the state.
		/// </summary>
		/// <returns>The state.</returns>
		/// <param name="currentState">Current state.</param>
		/// <param name="newStateId">New state.</param>
		public virtual void ChangeState(EnemyState currentState, int newStateId, bool finishCurrentState = true)
		{
			// Check if we have the enemy controller
			if(EnemyController != null)
			{
				// Change state delegation
				EnemyController.ChangeState(newStateId, finishCurrentState);
			}
			else
			{
				// Debug warning
				Debug.LogWarning("[EnemyState] Enemy Controller is NULL");
			}
		}

		#endregion
	
		#region OTHERS
		
		/// <summary>
		/// Set animation trigger to parent animator.
		/// </summary>
		protected virtual void SetAnimationTrigger()
		{
			// Set animation trigger to parent animator
			if(EnemyController != null && 
			   AnimationTriggers != null && 
			   AnimationTriggers.Count > 0 &&
			   EnemyController.Animator != null)
			{
				// Get parent animator variable an animation trigger             
				int animCount = AnimationTriggers.Count;
				// Select a triggre to be applied.
				// If RandomAnimation is set to false, only play the first animation.
				int animationTriggerPos = RandomAnimation ? UnityEngine.Random.Range(0, animCount) : 0;
				// Range with int bounds excludes the max, so the index is always from 0 to
				// animCount minus 1; an empty entry in the list means no trigger is set.
				string animationTrigger = AnimationTriggers[animationTriggerPos];

				// If we have an animation trigger for this state
				if(!string.IsNullOrEmpty(animationTrigger))
				{
					// Apply animation triggger
					EnemyController.Animator.SetTrigger(animationTrigger);
				}
			}
		}

		#endregion
	}
}

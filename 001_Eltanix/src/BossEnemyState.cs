/*
 * Base class for boss states. Each state is a MonoBehaviour that listens to the game pause event
 * while enabled, runs its start actions once, and on finishing runs its finish actions once,
 * destroying its object by default. Switching goes through the boss controller's ChangeState,
 * which can finish the current state first. The subclasses shown check IsPaused in Update, while
 * the base pauses the boss animator.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
	public class BossEnemyState: MonoBehaviour
	{
		public BossStateEnum Id;

		/// <summary>
		/// State id copied into TransitionOnFinish on Init and again on each start.
		/// </summary>
		public BossStateEnum DefaultTransitionOnFinish;

		public List<string> AnimationTriggers;

		public Ben10BossEnemyController BossController;

		public bool RandomAnimation = true;
		
		public bool DestroyOnFinish = true;

		public bool IsExclusiveState; 

		public bool CanGetHurt = true;

		public AudioClip SFX;

		protected int TransitionOnFinish;

		protected bool IsStarted;

		protected bool IsFinished;

		protected bool IsPaused;

		protected virtual void Init()
		{ 
			IsStarted = false;
			IsFinished = false;
			IsPaused = false;
			TransitionOnFinish = (int) DefaultTransitionOnFinish;
		}

		public virtual void OnEnable()
		{	
			Ben10GameManager.OnGamePause += PauseState;
		}

		public virtual void OnDisable ()
		{
			Ben10GameManager.OnGamePause -= PauseState;
		}

		public virtual void OnHitTrigger()
		{

		}
		
		public virtual void OnHitPlayer()
		{
		}
		
		public virtual void StartState()
		{
			if (!IsStarted)
			{
				// Start clears any pause left over, so a state created during a pause begins
				// running.
				PauseState(false);
				StartActions();
				IsStarted = true;
			}
		}
		
		public virtual void PauseState(bool pause)
		{
			IsPaused = pause;

			PauseActions(IsPaused);
		}

		public virtual void FinishState()
		{
			if (!IsFinished)
			{
				FinishActions();
				IsFinished = true;
			}
		}

		protected virtual void StartActions()
		{
			SetAnimationTrigger();
			TransitionOnFinish = (int) DefaultTransitionOnFinish;
			BossController.CanGetHurt = CanGetHurt;
		}

		protected virtual void PauseActions(bool isPaused)
		{
			if (BossController != null && BossController.Animator != null)
			{
				BossController.Animator.enabled = !isPaused;
			}
		}

		protected virtual void FinishActions()
		{
			if (DestroyOnFinish)
			{
				Destroy (gameObject);
			}
		}
		
		public virtual void ChangeState(int newStateId, bool finishCurrentState = true)
		{
			ChangeState (this, newStateId, finishCurrentState);
		}

		/// <summary>
		/// Finishing first lets the old state run its finish actions, and by default destroy
		/// itself, before the controller sets up the new state; pass false to keep it.
		/// </summary>
		public virtual void ChangeState(BossEnemyState currentState, int newStateId, bool finishCurrentState = true)
		{
			if ( BossController != null )
			{
				if (finishCurrentState)
				{
					currentState.FinishState();
				}
				
				BossController.ChangeState(newStateId);
			}
			else
			{
				Debug.LogWarning("[BossState] BossController Controller is NULL");
			}
		}

		protected virtual void SetAnimationTrigger()
		{
			if ( BossController != null && AnimationTriggers != null && AnimationTriggers.Count > 0 && BossController.Animator != null )
			{
				int triggersCount = AnimationTriggers.Count;
				// With RandomAnimation, one trigger is picked uniformly: with three triggers the
				// index is 0, 1 or 2, since the integer Random.Range excludes the upper bound.
				int triggerIndex = RandomAnimation ? Random.Range(0, triggersCount) : 0;
			
				string triggerName = AnimationTriggers[triggerIndex];
				// A null or empty entry means no trigger is set on that start.
				if (!string.IsNullOrEmpty(triggerName))
				{
					BossController.Animator.SetTrigger(triggerName);
				}
			}
		}
	}
}

using System;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Boss driven by one BossEnemyState at a time, each made by the BossStatesFactory from its state id
	/// (BossStateEnum). Hurt buttons and states take lives away; the level-end trigger moves it to the
	/// Defeated pseudo state, which completes the level.
	/// </summary>
	public class Ben10BossEnemyController : MonoBehaviour
	{
		#region Data

		/// <summary>
		/// Ids handled by the controller itself, outside the BossStateEnum range of state prefabs.
		/// </summary>
		public enum BossState
		{
			Defeated = -1
		}

		/// <summary>
		/// Raised on every hit with the boss and the object that caused it (null for hits from a state).
		/// </summary>
		public static event Action<Ben10BossEnemyController, ModuleObject> OnGetHurt;

		public BossData BossData = new BossData();
		public BossStatesFactory StatesFactory;
		public Animator Animator;
		public BossEnemyState ActiveStates;

		public bool CanGetHurt;
		public bool IsDefeated { get; protected set; }
		public bool IsInitialized { get; protected set; }

		#endregion

		#region Unity calls

		protected virtual void OnEnable()
		{
			Ben10BossCollisionManager.OnBossTriggerDetected += CollisionTriggerBehaviour;
		}

		protected virtual void OnDisable()
		{
			Ben10BossCollisionManager.OnBossTriggerDetected -= CollisionTriggerBehaviour;
		}

		/// <summary>
		/// A boss placed in a module starts by itself; one instantiated by a trigger was already initialized.
		/// </summary>
		protected virtual void Start()
		{
			if (!IsInitialized)
			{
				Init();
			}
		}

		#endregion

		#region Boss

		public virtual void Init()
		{
			IsInitialized = true;
			IsDefeated = false;
			CanGetHurt = false;
		}

		/// <summary>
		/// Finishes the running state and starts the one built for the id; an id with no state prefab
		/// keeps the current state. Defeated ends the fight instead.
		/// </summary>
		public virtual void ChangeState(int newStateId)
		{
			if (IsDefeated)
			{
				return;
			}

			if (newStateId == (int)BossState.Defeated)
			{
				Defeat();
				return;
			}

			BossEnemyState previousState = ActiveStates;
			BossEnemyState newState = StatesFactory.Create(newStateId, this);

			if (newState != null)
			{
				if (previousState != null && previousState != newState)
				{
					previousState.FinishState();
				}

				ActiveStates = newState;
				newState.StartState();
			}
		}

		/// <summary>
		/// Takes the damage from the lives (never below zero) and reports the hit; the states and the
		/// level-end trigger decide what a boss with no lives does.
		/// </summary>
		public virtual void GetHurt(int damage, ModuleObject source)
		{
			if (IsDefeated)
			{
				return;
			}

			BossData.Lives = Mathf.Max(0, BossData.Lives - damage);

			if (OnGetHurt != null)
			{
				OnGetHurt(this, source);
			}
		}

		/// <summary>
		/// Stops the fight: no more hits or state changes, the last state is finished and the level is
		/// completed like a normal level end.
		/// </summary>
		protected virtual void Defeat()
		{
			IsDefeated = true;
			CanGetHurt = false;

			if (ActiveStates != null)
			{
				ActiveStates.FinishState();
				ActiveStates = null;
			}

			Ben10GameManager.Instance.LevelCompleted(null);
		}

		/// <summary>
		/// Track triggers touched by the boss (BossTriggers layer) are passed to the running state.
		/// </summary>
		protected virtual void CollisionTriggerBehaviour(int collisionReceiverType, CollisionReceiver collisionReceiver)
		{
			if (ActiveStates != null)
			{
				ActiveStates.OnHitTrigger();
			}
		}

		#endregion
	}
}

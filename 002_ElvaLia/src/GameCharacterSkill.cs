/*
 * Timed skill cycle advanced every frame. It goes from Ready, through Use, to Using for SkillTime
 * seconds, then Freeze for FreezeTime seconds, then Ready again. Every move goes through
 * ChangeState, which finishes the old state before starting the new one. Starting Ready or
 * NotReady sets the player's IsSkillAvailable flag, starting Using raises OnSkillUsed and leaving
 * Using raises OnSkillFinished. Subclasses fill UseAction and the other empty hooks.
 */
namespace ElvaLia {

	using System;
	using UnityEngine;

	using ElvaLia.Plugins;

	public class GameCharacterSkill : MonoBehaviour {

		public CharacterSkillType Type;
		/// <summary>
		/// IsReady decides whether Use works. IsActive gates all timer updates.
		/// </summary>
		public bool IsReady { get; protected set; }
		public bool IsActive { get; protected set; }
		public float SkillTime = 5;
		public float FreezeTime = 2;
		protected float CurrentFreezeTime;
		protected float CurrentSkillTime;
		protected PlayerController PlayerController;

		public CharacterSkillState CurrentState;

		public static event Action<GameCharacterSkill> OnSkillUsed;
		public static event Action<GameCharacterSkill> OnSkillFinished;

		/// <summary>
		/// CurrentState is set to NotReady directly, so SetReady(true) is a real change and its
		/// StartState marks the skill available. A full freeze timer makes GetFreezeTimePassed
		/// report 1 from the start.
		/// </summary>
		public virtual void Init() {
			// Get Player Controller
			PlayerController = GameManager.Instance.PlayerManager.PlayerController;

			CurrentState = CharacterSkillState.NotReady;
			this.CurrentFreezeTime = this.FreezeTime;
			this.CurrentSkillTime = 0;
			this.IsActive = true;
			this.SetReady(true);
		}

		/// <summary>
		/// Runs the timers after all Update calls in each frame.
		/// </summary>
		protected virtual void LateUpdate() {
			this.UpdateAction(Time.deltaTime);
		}

		/// <summary>
		/// Ignored unless ready. UseAction runs before any state change. SetReady(false) then moves
		/// Ready to NotReady, clearing availability, and the change to Using raises OnSkillUsed.
		/// </summary>
		public virtual void Use() {
			if (this.IsReady) {
				this.CurrentFreezeTime = 0;
				this.CurrentSkillTime = 0;
				this.UseAction();

				this.SetReady(false);
				this.ChangeState(CharacterSkillState.Using);
			}
		}

		/// <summary>
		/// Fraction of the freeze elapsed. For example, FreezeTime 2 with 0.5 elapsed gives 0.25. A
		/// zero FreezeTime reports 1 instead of dividing by zero.
		/// </summary>
		public virtual float GetFreezeTimePassed() {
			return (this.FreezeTime != 0 ? this.CurrentFreezeTime / this.FreezeTime : 1);
		}

		/// <summary>
		/// Same ratio for the active phase; a zero SkillTime reports 1.
		/// </summary>
		public virtual float GetSkillTimePassed() {
			return (this.SkillTime != 0 ? this.CurrentSkillTime / this.SkillTime : 1);
		}

		protected virtual void UseAction() {
			// Override to implement your skill
		}

		/// <summary>
		/// Advances only while active and not ready. In Using, time builds until SkillTime, is
		/// clamped to it and switches to Freeze. In Freeze, it builds until FreezeTime and then
		/// SetReady(true) returns to Ready. With the defaults 5 and 2, a skill is usable again
		/// about 7 seconds after Use. Time past each limit in the last frame is dropped by the
		/// clamp.
		/// </summary>
		protected virtual void UpdateAction(float deltaTime) {
			// Override to implement your skill
			if (this.IsActive) {
				if (!this.IsReady) {
					switch (this.CurrentState) {
						case CharacterSkillState.Freeze:
							this.CurrentFreezeTime += deltaTime;
							if (this.CurrentFreezeTime >= this.FreezeTime) {
								this.CurrentFreezeTime = this.FreezeTime;
								this.SetReady(true);
							}
							break;
						case CharacterSkillState.Using:
							this.CurrentSkillTime += deltaTime;
							if (this.CurrentSkillTime >= this.SkillTime) {
								this.CurrentSkillTime = this.SkillTime;
								this.ChangeState(CharacterSkillState.Freeze);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// The state follows the flag: Ready when true, NotReady when false.
		/// </summary>
		protected virtual void SetReady(bool ready) {
			// Override to implement your skill
			this.IsReady = ready;
			if (this.IsReady)
				this.ChangeState(CharacterSkillState.Ready);
			else
				this.ChangeState(CharacterSkillState.NotReady);
		}

		/// <summary>
		/// A request for the current state does nothing, so no finish or start handlers run twice.
		/// </summary>
		protected virtual void ChangeState(CharacterSkillState newState) {
			// Override to implement your skill
			if (newState != this.CurrentState) {
				this.FinishState(this.CurrentState);
				this.StartState(newState);
			}
		}

		/// <summary>
		/// Only leaving Using has an effect: it raises OnSkillFinished.
		/// </summary>
		protected virtual void FinishState(CharacterSkillState state) {
			switch (state) {
				case CharacterSkillState.NotReady:

					break;
				case CharacterSkillState.Ready:

					break;
				case CharacterSkillState.Using:
					if (GameCharacterSkill.OnSkillFinished != null)
						GameCharacterSkill.OnSkillFinished(this);
					break;
				case CharacterSkillState.Freeze:

					break;
			}
		}

		/// <summary>
		/// CurrentState is assigned before the switch, so handlers already see the new state. The
		/// availability flag is written only when the player and its Config are present.
		/// </summary>
		protected virtual void StartState(CharacterSkillState state) {
			// Override to implement your skill
			this.CurrentState = state;
			switch (state) {
				case CharacterSkillState.NotReady:
					if (this.PlayerController != null && this.PlayerController.Config != null) {
						this.PlayerController.Config.AttackConfig.IsSkillAvailable = false;
					}
					break;
				case CharacterSkillState.Ready:
					if (this.PlayerController != null && this.PlayerController.Config != null) {
						this.PlayerController.Config.AttackConfig.IsSkillAvailable = true;
					}
					break;
				case CharacterSkillState.Using:
					if (GameCharacterSkill.OnSkillUsed != null)
						GameCharacterSkill.OnSkillUsed(this);
					break;
				case CharacterSkillState.Freeze:
					break;
			}
		}

		protected virtual void ActivateParticles(bool activate) {
			// Override to implement your skill
		}

	}
}

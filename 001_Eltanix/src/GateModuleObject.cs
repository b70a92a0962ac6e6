using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Breakable gate on the track. Every hit (the player running into it, or a wave projectile)
	/// counts; once HitsToOpen hits are taken it opens and lets the player through. Only the
	/// characters in ValidCharacters (any, when empty) can break it; the others collide as with a
	/// normal obstacle.
	/// </summary>
	public class GateModuleObject : ModuleObject
	{
		public const string ANIM_TRIGGER_OPEN = "open";

		public int HitsToOpen = 1;
		public List<string> ValidCharacters;
		public Animator Animator;

		public int Hits { get; protected set; }
		public bool IsOpen { get; protected set; }

		/// <summary>
		/// The player's own hit lets the current character react (attack, push...) before the hit is counted.
		/// </summary>
		public override void Collide(ControllerColliderHit hit)
		{
			if (!IsOpen && CanBreak())
			{
				Ben10GameCharacter character = GetCurrentCharacter() as Ben10GameCharacter;
				if (character != null)
				{
					character.CollisionWithGate();
				}
			}

			// The collider stays on until the gate opens, so an unbroken gate keeps blocking.
			if (IsOpen)
			{
				base.Collide(hit);
			}
		}

		/// <summary>
		/// Counts one hit; returns true when the gate is (now) open, meaning the hit was absorbed and
		/// the collision must not hurt the player.
		/// </summary>
		public virtual bool ApplyAction()
		{
			if (!IsOpen && CanBreak())
			{
				Hits++;
				if (Hits >= HitsToOpen)
				{
					Open();
				}
			}

			return IsOpen;
		}

		protected virtual void Open()
		{
			IsOpen = true;

			foreach (Collider gateCollider in GetComponentsInChildren<Collider>())
			{
				gateCollider.enabled = false;
			}

			if (Animator == null)
			{
				Animator = GetComponentInChildren<Animator>();
			}

			if (Animator != null)
			{
				Animator.SetTrigger(ANIM_TRIGGER_OPEN);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		protected virtual GameCharacter GetCurrentCharacter()
		{
			Ben10PlayerController player = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController;
			return player != null ? player.CurrentCharacter : null;
		}

		protected virtual bool CanBreak()
		{
			if (ValidCharacters == null || ValidCharacters.Count == 0)
			{
				return true;
			}

			GameCharacter character = GetCurrentCharacter();
			return character != null && ValidCharacters.Contains(character.Id);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Breakable gate on the track. A hit (the player running into it, or a wave projectile) by one of
	/// the characters in ValidCharacters opens it and lets the player through; the others collide as
	/// with a normal obstacle, and its collider stays on until it opens, so it keeps blocking.
	/// </summary>
	public class GateModuleObject : ModuleObject
	{
		public List<string> ValidCharacters;

		public bool IsOpen { get; protected set; }

		/// <summary>
		/// The player's own hit lets the current character react (attack, push...) before the hit is counted.
		/// </summary>
		public override void Collide(ControllerColliderHit hit)
		{
			if (CanBreak())
			{
				((Ben10GameCharacter)GetCurrentCharacter()).CollisionWithGate();
			}
		}

		/// <summary>
		/// A hit by a character that can break the gate opens it; returns true when the gate is (now) open,
		/// meaning the hit was absorbed and the collision must not hurt the player.
		/// </summary>
		public virtual bool ApplyAction()
		{
			if (!IsOpen && CanBreak())
			{
				Open();
			}

			return IsOpen;
		}

		protected virtual void Open()
		{
			IsOpen = true;
			gameObject.SetActive(false);
		}

		protected virtual GameCharacter GetCurrentCharacter()
		{
			return Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.CurrentCharacter;
		}

		protected virtual bool CanBreak()
		{
			return ValidCharacters.Contains(GetCurrentCharacter().Id);
		}
	}
}

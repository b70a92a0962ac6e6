using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Jump: JumpCurve gives the height fraction over the normalized jump time; the jump lasts
	/// JumpTime seconds and rises JumpHeight units.
	/// </summary>
	[Serializable]
	public class JumpConfig
	{
		public bool CanDoubleJump = true;

		public AnimationCurve JumpCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

		public float JumpTime = 0.6f;

		public float JumpHeight = 2.5f;

		/// <summary>
		/// Vertical speed (units per second) of a jump combined with a lane change.
		/// </summary>
		public float JumpVelocity = 8f;

		public float JumpAfterAboveAttackMultiplier = 1f;

		public float DoubleJumpMultiplier = 1f;
	}
}

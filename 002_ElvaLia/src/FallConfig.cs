using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Fall: FallCurve gives the fraction of FallHeight (negative, downwards) over the normalized
	/// fall time, which lasts FallVelocity seconds; FastFallVelocity is in units per second.
	/// </summary>
	[Serializable]
	public class FallConfig
	{
		public AnimationCurve FallCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

		public float FallHeight = -3f;

		public float FallVelocity = 0.6f;

		public float FastFallVelocity = 20f;
	}
}

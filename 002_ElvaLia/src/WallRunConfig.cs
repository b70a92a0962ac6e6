using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Wall run: StartWallRunCurve gives the height fraction while climbing to WallRunHeight over
	/// JumpSpeed seconds; the run lasts WallRunDistance units unless InfiniteWallRun.
	/// </summary>
	[Serializable]
	public class WallRunConfig
	{
		public bool CanWallRun = false;

		public bool InfiniteWallRun = false;

		public float JumpSpeed = 0.5f;

		public float WallRunDistance = 20f;

		public float WallRunHeight = 1.5f;

		public AnimationCurve StartWallRunCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	}
}

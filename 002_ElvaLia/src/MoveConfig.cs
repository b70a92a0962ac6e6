using System;

namespace ElvaLia
{
	/// <summary>
	/// Ground movement: speeds in units per second, Acceleration in units per second squared.
	/// </summary>
	[Serializable]
	public class MoveConfig
	{
		/// <summary>
		/// Sideways speed of a lane change.
		/// </summary>
		public float MoveSpeed = 10f;

		/// <summary>
		/// Forward speed a run starts with.
		/// </summary>
		public float RunSpeed = 10f;

		public float MaxVelocity = 20f;

		public float Acceleration = 0.2f;
	}
}

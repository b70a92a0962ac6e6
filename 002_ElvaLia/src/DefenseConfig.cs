using System;

namespace ElvaLia
{
	/// <summary>
	/// What hurts the character, and how long a defense lasts (seconds).
	/// </summary>
	[Serializable]
	public class DefenseConfig
	{
		public bool AffectedByEnemies = true;

		public bool AffectedByObstacles = true;

		public bool AffectedByProjectiles = true;

		/// <summary>
		/// Hit objects are destroyed instead of hurting.
		/// </summary>
		public bool DestroyCollidedObject = false;

		public float DefendingTime = 1f;
	}
}

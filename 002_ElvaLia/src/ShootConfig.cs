using System;

namespace ElvaLia
{
	/// <summary>
	/// Enemy shot: the projectile's resource path, its speed (units per second) and lifetime
	/// (seconds).
	/// </summary>
	[Serializable]
	public class ShootConfig
	{
		public string Projectile = string.Empty;

		public float ShootVelocity = 20f;

		public float ShootLifeTime = 3f;
	}
}

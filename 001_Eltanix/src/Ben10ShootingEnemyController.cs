using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Enemy that fires projectiles from ShootSource; LaserShoot is its charged-laser effect, shown
	/// while it is alive and hidden by the shoot state when the projectile leaves.
	/// </summary>
	public class Ben10ShootingEnemyController : Ben10EnemyController
	{
		public GameObject LaserShoot;
		public Transform ShootSource;

		protected override void Init()
		{
			if (LaserShoot != null)
			{
				LaserShoot.SetActive(true);
			}

			base.Init();
		}
	}
}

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
		public const string SHOOT_SOURCE_TAG = "ShootSource";

		public GameObject LaserShoot;
		public Transform ShootSource;

		/// <summary>
		/// Without an assigned source, the first child tagged ShootSource is used.
		/// </summary>
		protected override void Init()
		{
			if (ShootSource == null)
			{
				foreach (Transform child in GetComponentsInChildren<Transform>(true))
				{
					if (child != transform && child.CompareTag(SHOOT_SOURCE_TAG))
					{
						ShootSource = child;
						break;
					}
				}
			}

			if (LaserShoot != null)
			{
				LaserShoot.SetActive(true);
			}

			base.Init();
		}
	}
}

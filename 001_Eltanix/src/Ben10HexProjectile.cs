/*
 * Enemy projectile that StartToRun marks alive and, when one is set, shows its shoot effect.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class Ben10HexProjectile: Ben10EnemyProjectile
	{

		public GameObject ShootFX;


		public virtual void StartToRun()
		{
			IsAlive = true;
			if( ShootFX != null)
			{
				ShootFX.SetActive(true);
			}
		}

	}
}

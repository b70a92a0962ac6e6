/*
 * Shoot state that, on entry, loads the configured projectile prefab from Resources and spawns it
 * at the enemy's ShootSource, hiding LaserShoot. Nothing happens when no projectile name is
 * configured. The base StartState is not called.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;

	
	/// <summary>
	/// EnemyShoot state.
	/// Estado en q el enemigo puede disparar un proyectil.
	/// </summary>
	public class Ben10EnemyShootState : EnemyShootState 
	{
		
		
		#region Constructors
		
		public Ben10EnemyShootState() : base()
		{
		}

		#endregion
		
		#region IState
		
		public override void StartState()
		{
			if (!string.IsNullOrEmpty(EnemyController.EnemyConfig.ShootConfig.Projectile))
			{
				string projectilePath = ProjectilesPath + EnemyController.EnemyConfig.ShootConfig.Projectile;
				Ben10EnemyProjectile prefab = Resources.Load<Ben10EnemyProjectile>(projectilePath);
				Ben10EnemyProjectile projectileShooted = Instantiate(prefab);
				
				// The projectile already exists at this point, so without a ShootSource it keeps
				// the prefab's position and only an error is logged.
				if (((Ben10ShootingEnemyController)EnemyController).ShootSource != null)
				{
					if (((Ben10ShootingEnemyController)EnemyController).LaserShoot != null)
					{
						((Ben10ShootingEnemyController)EnemyController).LaserShoot.SetActive(false);
					}
					
					projectileShooted.transform.position = ((Ben10ShootingEnemyController)EnemyController).ShootSource.position;
				}
				else
				{
					ElvaLia.Debug.LogError("Shooting Enemy hasnt ShootSource associated");
				}
			}
		}
		
		#endregion
	}
}

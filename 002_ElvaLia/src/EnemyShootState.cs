using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Enemy "Shoot" state.
	/// </summary>
	public class EnemyShootState : EnemyState 
	{
		/// <summary>
		/// Path for projectiles.
		/// </summary>
		public string ProjectilesPath = string.Empty;

		#region STATE METHODS
		
		/// <summary>
		/// Begin this state.
		/// </summary>
		public override void StartState()
		{
			// Call base method
			base.StartState();

			// Iinstantiate a projectile, if enemy has one
			if(!String.IsNullOrEmpty(this.EnemyController.EnemyConfig.ShootConfig.Projectile))
			{
				// Get projectile full path
				string projectilePath = ProjectilesPath + this.EnemyController.EnemyConfig.ShootConfig.Projectile;
				
				// Load ptojectile
				EnemyProjectile enemyProjectile = Resources.Load<EnemyProjectile>(projectilePath);
				
				// Instantiate projectile as instance
				EnemyProjectile projectile = GameObject.Instantiate(enemyProjectile) as EnemyProjectile;
				
				// Save constructed variables
				projectile.Speed = this.EnemyController.EnemyConfig.ShootConfig.ShootVelocity;
				// Speed and lifetime come from the enemy's shoot config; the projectile is spawned
				// 1 unit above and 1.5 units ahead of the enemy on z.
				projectile.MaxLifeTime = this.EnemyController.EnemyConfig.ShootConfig.ShootLifeTime;
				
				// Save initial position
				projectile.transform.position = new Vector3(this.EnemyController.transform.position.x, 
				                                            this.EnemyController.transform.position.y + 1.0f, 
				                                            this.EnemyController.transform.position.z + 1.5f);

				projectile.Init();
			}
		}
		
		#endregion
	}
}

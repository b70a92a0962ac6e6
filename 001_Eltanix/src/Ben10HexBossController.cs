/*
 * Boss controller that stages projectiles and releases them later: InstantiateProjectiles spawns
 * copies of a prefab loaded from Resources into a pending list, and ShootProjectiles starts every
 * pending one and empties the list. Trigger collisions with a start-shoot object switch the boss
 * to shoot-charge, and with a stop object to landing. Init must run before staging, since it
 * creates the pending list.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
	public class Ben10HexBossController : Ben10BossEnemyController 
	{
		public List<Transform> AirShootSource;
		public Transform GroundShootSource;
		public string ProjectilePath;
		public BoxCollider HexCollider; 

		/// <summary>
		/// Projectiles spawned but not yet running; filled by InstantiateProjectiles and cleared by
		/// ShootProjectiles.
		/// </summary>
		protected List<Ben10HexProjectile> ProjectileToShoot;


		public virtual void SetNumberOfGroundShoots( int amount )
		{
			BossData.ShootsOnGround = 1;
		}

		public override void Init()
		{
			base.Init();

			ChangeState ((int)BossStateEnum.Idle);

			ProjectileToShoot = new List<Ben10HexProjectile>();
		}

		protected override void CollisionTriggerBehaviour(int collisionReceiverType, CollisionReceiver collisionReceiver)
		{	
			if (collisionReceiver.gameObject.GetComponent<BossStartShootModuleObject> () != null) {
				ChangeState((int) BossStateEnum.ShootCharge);
			}else if (collisionReceiver.gameObject.GetComponent<BossStopTriggerModuleObject> () != null)
			{
				ChangeState((int) BossStateEnum.Landing);
			}
			
		}

		public virtual void InstantiateProjectiles( bool IsOnAir, int numberOfShoot )
		{
			Ben10HexProjectile projectile = Resources.Load<Ben10HexProjectile>(ProjectilePath);

			// A ground shot spawns one projectile at the ground source, whatever numberOfShoot is.
			if( !IsOnAir )
			{
				Ben10HexProjectile gProjectile = (Ben10HexProjectile)Instantiate(projectile, GroundShootSource.position, Quaternion.identity);
				gProjectile.transform.position = GroundShootSource.transform.position;
				gProjectile.GetComponent<Collider>().enabled = true;

				ProjectileToShoot.Add(gProjectile);
			}
			else
			{
				// Each air shot takes a distinct random air source and repeated draws are retried,
				// so numberOfShoot must not exceed AirShootSource.Count or the loop cannot finish.
				List<int> positionsUsed = new List<int>();

				while (numberOfShoot>0)
				{
					int rand = Random.Range(0, AirShootSource.Count);

					if ( !positionsUsed.Contains( rand ) )
					{
						positionsUsed.Add( rand );

						Ben10HexProjectile aProjectile = (Ben10HexProjectile)Instantiate(projectile, AirShootSource[rand].position, Quaternion.identity);
						aProjectile.transform.position = AirShootSource[rand].transform.position;
						aProjectile.GetComponent<Collider>().enabled = true;

						ProjectileToShoot.Add(aProjectile);

						numberOfShoot--;
					}
				}
			}
		}
		
		public virtual void ShootProjectiles()
		{
			if ( ProjectileToShoot != null && ProjectileToShoot.Count > 0 )
			{
				foreach(Ben10HexProjectile projectile in ProjectileToShoot)
				{
					projectile.StartToRun();
				}

				// Clearing after starting means each staged projectile is started once.
				ProjectileToShoot.Clear();
			}
		}
	}
}

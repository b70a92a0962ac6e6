/*
 * Skill that fires a projectile loaded from Resources after a fixed delay, aimed at the nearest
 * enemy the detector reports at EnemyLocation.MIDDLE when there is one. Init must run before use,
 * since it loads the prefab for the current character, locates the enemy detector and defaults the
 * shot source. UseAction then starts a delay coroutine that ends in ShootProjectile.
 */
using UnityEngine;
using System.Collections;
using ElvaLia;

namespace Eltanix 
{
	public class ShootCharacterSkill : Ben10GameCharacterSkill 
	{
		public const string PROJECTILES_PATH = "Models/Projectiles/";
		
		/// <summary>
		/// Seconds between using the skill and the projectile appearing.
		/// </summary>
		public float ShootProjectileDelay = 1f;
		public Transform ShotSource;
		
		public bool DetectEnemies = true;
		
		protected string ProjectilePath;
		protected CharacterProjectile ProjectilePrefab;
		protected Ben10EnemyDetector EnemyDetector;
		
		public override void Init() 
		{
			base.Init();
			
			// The prefab path is the fixed folder prefix plus the current character's attack
			// config path; if no resource exists at that path, Resources.Load leaves
			// ProjectilePrefab null.
			ProjectilePath = ShootCharacterSkill.PROJECTILES_PATH + Singleton<PlayerManager>.Instance.PlayerController.CurrentCharacter.Config.AttackConfig.ProjectilePath;
			ProjectilePrefab = Resources.Load<CharacterProjectile>(ProjectilePath);
			
			EnemyDetector = GameObjectUtils.GetComponentInHierarchy<Ben10EnemyDetector>(PlayerController.gameObject, true, true);
			
			if(this.ShotSource == null)
			{
				this.ShotSource = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.CurrentCharacter.transform;
			}
		}
		
		#region CharacterSkillAction members
		/// <summary>
		///    Uses a skill if it is available and it is not curently active.
		/// </summary>
		protected override void UseAction()
		{
			base.UseAction();
			
			if(EnemyDetector != null && DetectEnemies)
			{
				ModuleObject nearestEnemy = EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.MIDDLE);
				
				if(nearestEnemy != null && ProjectilePrefab != null)
				{
					Vector3 shotDestination = nearestEnemy.transform.position;
					StartCoroutine(ShootProjectileCoroutine(this.ShotSource.transform, shotDestination));
				}
				else
				{
					// Without a target the destination is the default zero vector.
					StartCoroutine(ShootProjectileCoroutine(this.ShotSource.transform));
				}
			}
			else
			{
				StartCoroutine(ShootProjectileCoroutine(this.ShotSource.transform));
			}
		}
		#endregion
		
		protected virtual IEnumerator ShootProjectileCoroutine(Transform shotSource, Vector3 destination = default(Vector3))		
		{
			yield return new WaitForSeconds(ShootProjectileDelay);
			
			ShootProjectile(shotSource.position, destination);
		}
		
		protected virtual IEnumerator ShootProjectileCoroutine(Vector3 shotPosition = default(Vector3), Vector3 destination = default(Vector3))
		{
			yield return new WaitForSeconds(ShootProjectileDelay);
			
			ShootProjectile(shotPosition, destination);
		}
		
		protected virtual void ShootProjectile(Vector3 shotPosition = default(Vector3), Vector3 destination = default(Vector3))
		{
			CharacterProjectile newProjectile = Instantiate(ProjectilePrefab) as CharacterProjectile;
			
			// The passed shotPosition is replaced here: the projectile spawns 1 unit above the
			// player and 1.5 units ahead in z, so a player at (2, 0, 10) spawns it at (2, 1,
			// 11.5).
			shotPosition = new Vector3(PlayerController.transform.position.x, PlayerController.transform.position.y + 1, PlayerController.transform.position.z + 1.5f);
			
			newProjectile.transform.position = shotPosition;
			
			newProjectile.SetDestination(destination);
			
			newProjectile.SetActive(true);
		}
	}
}

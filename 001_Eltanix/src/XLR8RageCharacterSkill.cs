/*
 * Rage skill that, while in use, picks the closest enemy inside a box around the player and steers
 * the player toward it with lateral, jump or down moves. After a successful move, the next check
 * waits MinTimeBetweenChecks. UseAction primes the timer so that the first check runs on the first
 * update.
 */
using System.Collections.Generic;

using UnityEngine;

using ElvaLia;

namespace Eltanix
{
	public class XLR8RageCharacterSkill : RageCharacterSkill 
	{
		#region Hit Configuration

		[Header("Hit Configuration")]

		/// <summary>
		///     Hit the range rect extents.
		/// </summary>
		public Vector3 HitRangeRectExtents = Vector3.zero;
		public Vector3 HitRangeRectCenter = Vector3.zero;
		/// <summary>
		///		HORIZONTAL & VERTICAL detection configuration 
		/// </summary>
		public float XDetectionOffset = 0.3f;
		
		/// <summary>
		/// Properties for testing how many enemies to attack
		/// </summary>
		public float MinTimeBetweenChecks = 2f;
		
		#endregion

		#region Protected members ------------------------------------------------------------------

		protected List<ModuleObject> Targets;
		protected Ben10EnemyDetector EnemyDetector;

		protected float TimeFromLastCheck;

		#endregion
		
		public override void Init()
		{
			base.Init();
			
			Targets = new List<ModuleObject>();
			
			EnemyDetector = GameObjectUtils.GetComponentInHierarchy<Ben10EnemyDetector>(PlayerController.gameObject, true, true);
			
			TimeFromLastCheck = 0;
		}
		
		#region RageCharacterSkill members

		/// <summary>
		/// ActivateParticles does nothing here, so this skill shows no rage particles.
		/// </summary>
		protected override void ActivateParticles(bool activate)
		{
		}
		
		/// <summary>
		///    Uses a skill if it is available and it is not curently active.
		/// </summary>
		protected override void UseAction()
		{
			// Hackish solution to force a Hit Action instantly
			TimeFromLastCheck = MinTimeBetweenChecks;
			
			base.UseAction();
		}

		protected override void UpdateAction(float deltaTime)
		{
			base.UpdateAction(deltaTime);
			
			if(IsActive && !IsReady)
			{
				TimeFromLastCheck += deltaTime;
				
				// TimeFromLastCheck is reset only by HitEnemy, so a check runs on every update
				// while no enemy is found; after a hit, the next check comes 2 s later with the
				// default setting.
				if(TimeFromLastCheck >= MinTimeBetweenChecks)
				{
					HitActions();
				}
			}
		}
		#endregion
		
		protected virtual void HitActions()
		{			
			if(IsActive && !IsReady && CurrentState == CharacterSkillState.Using && EnemyDetector != null)
			{
				List<ModuleObject> enemiesInRectArea = EnemyDetector.EnemiesInArea<ModuleObject>(HitRangeRectExtents, 
					(Singleton<PlayerManager>.Instance.PlayerController.transform.position + this.HitRangeRectCenter),
					"Enemy");
				
				if(enemiesInRectArea != null && enemiesInRectArea.Count > 0)
				{
					EnemyController closestEnemy = null;
					
					foreach(ModuleObject moduleObject in enemiesInRectArea)
					{
						// Enemies in Targets and objects without an EnemyController are ignored;
						// distances are measured from this skill's transform.
						if(moduleObject != null && !Targets.Contains(moduleObject))
						{
							EnemyController currentEnemy = moduleObject.gameObject.GetComponent<EnemyController>();
							
							if(currentEnemy != null)
							{
								if(closestEnemy == null)
								{
									closestEnemy = currentEnemy;
								}
								else
								{
									float currentEnemyDistance = Vector3.Distance(transform.position, closestEnemy.transform.position);
									float newEnemyDistance = Vector3.Distance(transform.position, currentEnemy.transform.position);
									
									if(currentEnemyDistance > newEnemyDistance)
									{
										closestEnemy = currentEnemy;
									}
								}
							}
						}
					}
					
					if(closestEnemy != null)
					{
						HitEnemy(closestEnemy);
					}
				}
			}
		}
		
		protected virtual void HitEnemy(EnemyController enemy)
		{
			if(enemy != null)
			{
				// PRECISION TWEAK
				float enemyX = enemy.transform.position.x + Ben10GameManager.Instance.CurrentGameMode.TrackWidth/2;
				// The player's x is compared with a window of width 2 x XDetectionOffset around
				// the enemy's x shifted by half TrackWidth: with TrackWidth 6 and enemy x -1, the
				// window is 1.7 to 2.3, so a player at x 3 moves left and one at x 2 stays
				// straight.
				float xllX = PlayerController.transform.position.x;
				
				float enemyXLeftDetection = enemyX - XDetectionOffset;
				float enemyXRightDetection = enemyX + XDetectionOffset;
				
				// An enemy counts as airborne when its config is present and EnemyConfig.Type is 1
				// or 3.
				bool enemyInAir = (enemy.Config != null && (enemy.EnemyConfig.Type == 1 || enemy.EnemyConfig.Type == 3) );
				
				Debug.LogError("[XLL8skill] Attaking Enemy: " + enemy.name + " -- " + enemyInAir);
				
				// A lateral move is followed by MoveUp for an airborne enemy; inside the window,
				// an airborne enemy gets MoveUp and a grounded one MoveDown.
				if(xllX > enemyXRightDetection)
				{
					// Move to the left
					PlayerController.MoveLeft();
					
					if(enemyInAir) 
					{
						Debug.LogError("[XLL8skill] Attaking LEFT - ONAIR");
						PlayerController.MoveUp();
					}
					else
					{
						Debug.LogError("[XLL8skill] Attaking LEFT");
					}
				}
				else if(xllX < enemyXLeftDetection)
				{
					// Move to the right
					PlayerController.MoveRight();
					
					if(enemyInAir) 
					{
						Debug.LogError("[XLL8skill] Attaking RIGHT - ONAIR");
						PlayerController.MoveUp();
					}
					else
					{
						Debug.LogError("[XLL8skill] Attaking RIGHT");
					}
				}
				else // STRAIT STATE
				{
					// If the enemy is on the air, jump, if it`s on the floor, make a basic attack
					if(enemyInAir) 
					{
						Debug.LogError("[XLL8skill] Attaking UP - ONAIR");
						PlayerController.MoveUp();
					}
					else
					{
						Debug.LogError("[XLL8skill] Attaking FRONT");
						PlayerController.MoveDown();
					}
				}
				
				// The timer is reset only after a move, which starts the wait before the next
				// check.
				TimeFromLastCheck = 0;
			}
		}
	}
}

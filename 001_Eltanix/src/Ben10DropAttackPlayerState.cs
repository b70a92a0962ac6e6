using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	/// <summary>
	/// Drop that steers straight toward the attack point of the enemy below; when no target exists
	/// it falls back to the normal drop.
	/// </summary>
	public class Ben10DropAttackPlayerState : DropPlayerState
	{

		protected Ben10EnemyDetector EnemyDetector;
		protected Vector3 TargetPosition;
		protected bool IgnoreTargetPosition;


		#region CollisionActions

		public override void OnHitModuleObject(CollisionData collisionData)
		{
			if (collisionData != null && collisionData.ModuleObject != null && collisionData.ModuleObject.Config != null && collisionData.ModuleObject.Config.ObjectType == ModuleObjectType.ENEMY)
			{
				// Without AvoidAttack, every queued enemy is hurt; with it, the enemy is told it
				// was avoided and the player attacks from above instead.
				if (!PlayerController.Config.AttackConfig.AvoidAttack)
				{
					this.AttackAffectedEnemies(collisionData);
					this.ChangeState((int)Ben10PlayerStateEnum.DropHitAttack, true);
				}
				else
				{
					if (collisionData.HitInfo.gameObject.GetComponent<EnemyController>() != null)
					{
						PlayerController.Data.AttackPosition = false;
						collisionData.HitInfo.gameObject.GetComponent<EnemyController>().NotifyAvoided();
					}
					this.ChangeState((int)Ben10PlayerStateEnum.AttackFromAbove, true);
				}
			}
			else
			{
				base.OnHitModuleObject(collisionData);
			}
		}

		#endregion

		protected override void StartActions()
		{
			base.StartActions();

			PlayerController.Data.AttackPosition = true;

			/// not ignoring target position
			IgnoreTargetPosition = false;

			///gets the enemy detector
			EnemyDetector = ((Ben10PlayerController)this.PlayerController).GetEnemyDetector();

			///gets the nearest enemy at attack position
			if (EnemyDetector != null)
			{
				ElvaLia.ModuleObject nearestEnemyControler = EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Down);
				if (nearestEnemyControler != null && nearestEnemyControler is DestructibleObject)
				{
					Debug.LogError("[Ben10DropAttackPlayerState] AttackPosition Pre: " + this.TargetPosition);
					// if he is a dectructible object, sets his target position
					TargetPosition = ((DestructibleObject)nearestEnemyControler).AttackPosition.position;
					// The player's own x is kept so the drop stays in the current lane and only y
					// and z follow the target.
					TargetPosition = new Vector3(PlayerController.transform.position.x, TargetPosition.y, TargetPosition.z);

					Debug.LogError("[Ben10DropAttackPlayerState] AttackPosition Pos: " + this.TargetPosition);
				}
				else
				{
					Debug.LogError("[Ben10DropAttackPlayerState] No Enemy Near" );
					// if no enemy was found,ignore the target position to gravity effect
					IgnoreTargetPosition = true;
				}
			}
			else
			{
				Debug.LogError("[Ben10DropAttackPlayerState] No Enemy Detector" );
				// if no detectur was found,ignore the target position to gravity effect
				IgnoreTargetPosition = true;
			}

			if (this.PlayerController.CurrentCharacter != null)
			{
				this.PlayerController.CurrentCharacter.ActivateAttackEffects(ChangeLaneDirection.Up, true);
			}
		}

		protected override void Update()
		{
			// checks if needs to ignore
			if (IgnoreTargetPosition)
			{
				// if he wants to ignore target, use normal drop
				base.Update();
			}
			else if (this.IsStarted && !this.IsFinished && !this.IsPaused && this.PlayerController != null && this.PlayerController.CharacterController != null)
			{
				// attacking
				float dt = Time.deltaTime;
				// The direction is normalized and scaled to AttackSpeed, giving a constant speed;
				// when the player reaches the target the vector is zero and no further movement
				// happens.
				Vector3 newVector = TargetPosition - PlayerController.transform.position;
				newVector = newVector.normalized * this.PlayerController.Config.AttackConfig.AttackSpeed;

				Debug.LogError("[Ben10DropAttackPlayerState] AttackPosition Update: " + this.TargetPosition);

				this.PlayerController.CharacterController.Move(newVector * dt);
			}

		}

		protected virtual void AttackAffectedEnemies(ElvaLia.CollisionData collisionData)
		{
			List<DestructibleObject> destructibleObjects = new List<DestructibleObject>();

			// The list of queued enemies comes from the detector, filled by the air and double
			// jump roll handlers.
			destructibleObjects = EnemyDetector.ObjectsToDestroy;

			if (destructibleObjects != null && destructibleObjects.Count > 0)
			{
				foreach (ElvaLia.EnemyController destructibleObject in destructibleObjects)
				{
					// Cleared once for each hit enemy; an empty list leaves AttackPosition set.
					PlayerController.Data.AttackPosition = false;
					destructibleObject.GetHurt(this.PlayerController.CurrentCharacter.Level.Attack, true);


				}
			}
		}

	}
}

using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	/// <summary>
	/// A jump state that turns lane changes, jumps and rolls into attacks when a matching enemy is
	/// detected.
	/// </summary>
	public class Ben10AttackOnAirPlayerState : JumpPlayerState
	{
		protected Ben10EnemyDetector EnemyDetector;

		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			// Change Lane: Left and Right are chaning the type of attack
			if (EnemyDetector != null && this.PlayerController.Config.AttackConfig.MoveAttack)
			{
				if (_direction == ChangeLaneDirection.Left)
				{
					// changing to left attack
					// gets the nearest enemy at left
					ElvaLia.ModuleObject nearestEnemyController = EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.MiddleLeft);

					if (nearestEnemyController != null)
					{
						// gets the distances from player
						float enemyXPositon = nearestEnemyController.gameObject.transform.position.x;

						// The left target must be less than one TrackWidth away on x, for example
						// less than 3 when TrackWidth is 3.
						if (enemyXPositon - this.PlayerController.transform.position.x < Ben10GameManager.Instance.CurrentMenuGameMode.TrackWidth)
						{
							// if he is in a valid position to move, changes the state
							// changing to left-forward attack
							this.ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
							// Return so the base lane change does not run after the attack state
							// has been entered.
							return;
						}
					}

					// didnt attacking, normal change
					base.OnChangeLane(_direction);
				}
				else if (_direction == ChangeLaneDirection.Right)
				{
					// gets the nearest enemy at right
					ElvaLia.ModuleObject nearestEnemyController = EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.MiddleRight);

					if (nearestEnemyController != null)
					{
						// gets the distances from player
						float enemyXPositon = nearestEnemyController.gameObject.transform.position.x;

						// The right side allows TrackWidth + 2, for example 5 when TrackWidth is
						// 3, which is looser than the left check.
						if (this.PlayerController.transform.position.x - enemyXPositon < Ben10GameManager.Instance.CurrentMenuGameMode.TrackWidth + 2)
						{
							// changing to right-forward attack
							this.ChangeState((int)Ben10PlayerStateEnum.LeftAttack, true);
							return;
						}
					}

					// didnt attacking, normal change
					base.OnChangeLane(_direction);
				}
				else
				{
					base.OnChangeLane(_direction);
				}
			}
			else
			{
				base.OnChangeLane(_direction);
			}
		}

		public override void OnJump()
		{
			// Jump: Upwards double jump atack
			base.OnJump();
			// The upward attack can replace the state that base.OnJump produced.
			if (EnemyDetector != null && this.PlayerController.Config.AttackConfig.JumpAttack && this.PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Up) != null)
			{
				this.ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
			}
		}

		public override void OnRoll()
		{
			// Roll: Drop attack
			if (EnemyDetector != null && PlayerController.Config.AttackConfig.DropAttack)
			{
				if (EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Down) != null)
				{
					// attacking with focus
					List<DestructibleObject> targets = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.Down, "Enemy");
					PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(targets);

					this.ChangeState((int)Ben10PlayerStateEnum.DropAttack, true);
				}
				else
				{
					// change to drop attack = slide
					this.ChangeState((int)Ben10PlayerStateEnum.Drop, true);
				}
			}
		}

		public override void OnTap()
		{
			// Skill 1
			if (this.PlayerController.Config.AttackConfig.CanDoSkill && this.PlayerController.Config.AttackConfig.IsSkillAvailable)
			{
				// do nothing
			}
		}

		#region CollisionActions

		protected override void OnCollisionActionHurt(CollisionData data)
		{
		}

		protected override void StartActions()
		{
			base.StartActions();

			// Is on air not attack Position
			PlayerController.Data.AttackPosition = false;

			// gets the detector
			EnemyDetector = ((Ben10PlayerController)this.PlayerController).GetEnemyDetector();
		}
		#endregion

		protected override void ConfigJump()
		{
			base.ConfigJump();

			// For example, a base height of 2 with a multiplier of 1.5 gives 3.
			JumpHeight *= PlayerController.Config.JumpConfig.JumpAfterAboveAttackMultiplier;
		}
	}
}

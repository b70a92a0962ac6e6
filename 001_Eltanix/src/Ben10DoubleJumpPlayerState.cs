using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	/// <summary>
	/// Double jump in which lane changes and rolls can become attacks; a further jump is ignored.
	/// </summary>
	public class Ben10DoubleJumpPlayerState : DoubleJumpState
	{
		protected Ben10EnemyDetector EnemyDetector;

		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			//  checks PlayerController
			if (PlayerController != null && PlayerController.CanChangeLane(_direction))
			{
				// while double jump, the player can turn to the ground before perfom the attack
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

							if (enemyXPositon - this.PlayerController.transform.position.x < Ben10GameManager.Instance.CurrentMenuGameMode.TrackWidth)
							{
								// if he is in a valid position to move, changes the state
								// changing to left-forward attack
								this.ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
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
		}

		/// <summary>
		/// Empty so that a third jump cannot start.
		/// </summary>
		public override void OnJump()
		{
		}

		public override void OnRoll()
		{
			// Roll: Drop attack
			if (EnemyDetector != null && PlayerController.Config.AttackConfig.DropAttack)
			{
				// Here targets are queued after ChangeState, while the air attack state queues
				// them before it.
				if (EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Down))
				{
					// attacking with focus
					this.ChangeState((int)Ben10PlayerStateEnum.DropAttack, true);
					List<DestructibleObject> targets = PlayerController.GetComponentInChildren<Ben10EnemyDetector>().EnemiesAtLocation<DestructibleObject>(EnemyLocation.Down, "Enemy");
					PlayerController.GetComponentInChildren<Ben10EnemyDetector>().AddObjectsToDestroy(targets);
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
			}
		}

		#region Internal Methods

		// Inits the state.
		protected override void StartActions()
		{
			base.StartActions();

			// gets the detector
			this.EnemyDetector = ((Ben10PlayerController)this.PlayerController).GetEnemyDetector();

			((Ben10GameCharacter)((Ben10PlayerController)this.PlayerController).CurrentCharacter).ActivateDoubleJumpEffects(true);
		}


		public override void FinishState()
		{
			((Ben10GameCharacter)((Ben10PlayerController)this.PlayerController).CurrentCharacter).ActivateDoubleJumpEffects(false);
			base.FinishState();
		}
		#endregion
	}
}

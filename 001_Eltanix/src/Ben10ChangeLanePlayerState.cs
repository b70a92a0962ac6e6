using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	/// <summary>
	/// Lane change state that can queue a follow-up lane change or turn the change into a side
	/// attack when an enemy is close enough.
	/// </summary>
	public class Ben10ChangeLanePlayerState : ChangeLanePlayerState
	{
		protected Ben10EnemyDetector EnemyDetector;

		#region Public Methods

		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			//  checks PlayerController
			if (PlayerController != null && PlayerController.CanChangeLane(_direction))
			{
				if (EnemyDetector == null)
				{
					base.OnChangeLane(_direction);
				}
				else
				{
					// if the new direction wants to change to the direction that the player is going
					if (_direction == this.CurrentChangeDirection)
					{
						if (_direction == ChangeLaneDirection.Left)
						{
							this.TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneLeft;
						}
						else
						{
							this.TransitionOnFinish = (int)Ben10PlayerStateEnum.ChangeLaneRight;
						}
					}
					else
					{

						// if the player wants to change to a new direction
						ChangeLane(_direction);
					}
				}
			}
			else
			{
				// When no lane is available the player goes back to running.
				this.ChangeState((int)Ben10PlayerStateEnum.Run, true);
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


		protected override void ApplyTransitionOnFinish()
		{
			// transition on finish in
			switch (this.TransitionOnFinish)
			{
				case (int)Ben10PlayerStateEnum.ChangeLaneRight:
					ChangeLane(ChangeLaneDirection.Right);
					break;
				case (int)Ben10PlayerStateEnum.ChangeLaneLeft:
					ChangeLane(ChangeLaneDirection.Left);
					break;
				case (int)Ben10PlayerStateEnum.Jump:
					// EnemyDetector may be null here, as in OnChangeLane; without it the queued
					// transition is applied as is.
					if (PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector != null && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Up) != null)
					{
						this.ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
					}
					else
					{
						this.ChangeState(this.TransitionOnFinish, true);
					}
					break;
				case (int)Ben10PlayerStateEnum.Roll:
					if (PlayerController.Config.AttackConfig.RollAttack && EnemyDetector != null && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.DownForward))
					{
						this.ChangeState((int)Ben10PlayerStateEnum.FrontAttack, true);
					}
					else
					{
						this.ChangeState(this.TransitionOnFinish, true);
					}
					break;
				default:
					base.ApplyTransitionOnFinish();
					break;
			}
		}

		/// <summary>
		/// Performs the lane change or a side attack, picking between them by the distance to the
		/// nearest enemy on that side.
		/// </summary>
		protected virtual void ChangeLane(ChangeLaneDirection _direction)
		{
			// checks PlayerController
			if (PlayerController != null && PlayerController.CanChangeLane(_direction))
			{
				if (EnemyDetector == null)
				{
					base.OnChangeLane(_direction);
				}
				else if (_direction == ChangeLaneDirection.Left)
				{
					if (PlayerController.Config.AttackConfig.MoveAttack)
					{
						// gets the nearest enemy at left
						ElvaLia.ModuleObject nearestEnemyController = EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.MiddleLeft);

						if (nearestEnemyController != null)
						{
							// gets the distances from player
							float enemyXPositon = nearestEnemyController.gameObject.transform.position.x;

							// The same thresholds as in the air states apply: TrackWidth on the
							// left and TrackWidth + 2 on the right.
							if (enemyXPositon - this.PlayerController.transform.position.x < Ben10GameManager.Instance.CurrentMenuGameMode.TrackWidth)
							{
								// if he is in a valid position to move, changes the state
								// changing to left-forward attack
								this.ChangeState((int)Ben10PlayerStateEnum.RightAttack, true);
								return;
							}
						}

						// didnt attacking, normal change
						this.ChangeState((int)Ben10PlayerStateEnum.ChangeLaneLeft, true);
					}
					else
					{
						// normal change
						this.ChangeState((int)Ben10PlayerStateEnum.ChangeLaneLeft, true);
					}
				}
				else if (PlayerController.Config.AttackConfig.MoveAttack)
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
					this.ChangeState((int)Ben10PlayerStateEnum.ChangeLaneRight, true);
				}
				else
				{
					// change normal
					this.ChangeState((int)Ben10PlayerStateEnum.ChangeLaneRight, true);
				}

			}
			else
			{
				// not enough lanes avaiable
				this.ChangeState((int)Ben10PlayerStateEnum.Run, true);
			}
		}
		// Inits the state.
		protected override void StartActions()
		{
			if ((Ben10PlayerController)this.PlayerController != null)
			{
				((Ben10PlayerController)this.PlayerController).EnableShadow(true);
			}
			base.StartActions();

			// gets the detector
			EnemyDetector = ((Ben10PlayerController)this.PlayerController).GetEnemyDetector();
		}
		#endregion

		#endregion
	}
}

/*
 * Airborne state after an attack from above that turns lane, jump, roll and tap inputs into
 * follow-up attacks. This happens when the enemy detector, fetched in StartActions, finds an enemy
 * in the matching area and the attack config allows it. Without a detector or an enabled option,
 * lane changes fall back to the inherited behaviour.
 */
using System;
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	public class Ben10AttackFromAbovePlayerState : AttackFromAbovePlayerState
	{
		protected Ben10EnemyDetector EnemyDetector;

		// Inits the state.
		protected override void StartActions()
		{
			base.StartActions();

			// gets the detector
			EnemyDetector = ((Ben10PlayerController)this.PlayerController).GetEnemyDetector();
		}

		#region Public Methods
		#region Input

		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			// Change Lane: Left and Right are chaning the type of attack
			if (EnemyDetector != null && this.PlayerController.Config.AttackConfig.MoveAttack)
			{
                // A left input with an enemy ahead-left switches to RightAttackOnAir, and a right
                // input with one ahead-right switches to LeftAttackOnAir; anything else is a plain
                // lane change.
                if (_direction == ChangeLaneDirection.Left && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ForwardLeft) != null)
				{
                    // changing to left-forward attack
                    this.ChangeState((int)Ben10PlayerStateEnum.RightAttackOnAir, true);
				}
                else if (_direction == ChangeLaneDirection.Right && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.ForwardRight) != null)
				{
                    // changing to right-forward attack
                    this.ChangeState((int)Ben10PlayerStateEnum.LeftAttackOnAir, true);
				}
				else
				{
					// normal change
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

    			// The inherited jump runs first; the up attack then replaces it only when an enemy
    			// is above.
    			base.OnJump();
                // Jump: Upwards double jump atack
                if (this.EnemyDetector != null && this.PlayerController.Config.AttackConfig.JumpAttack  && this.PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Up))
                {
                    this.ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
                }



		}

		public override void OnRoll()
		{
			// Roll: Drop attack
			if (EnemyDetector != null && PlayerController.Config.AttackConfig.DropAttack)
			{

                // With an enemy below, the drop becomes DropAttack, otherwise a Drop slide; when
                // DropAttack is off or there is no detector, the roll does nothing.
                if (EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Down))
				{
					// attacking with focus
					this.ChangeState((int)Ben10PlayerStateEnum.DropAttack, true);
				}
				else
				{
					// change to drop attack, slide
					this.ChangeState((int)Ben10PlayerStateEnum.Drop, true);
				}
			}
		}

		public override void OnTap()
		{
			// Skill 1
			if (this.PlayerController.Config.AttackConfig.CanDoSkill && this.PlayerController.Config.AttackConfig.IsSkillAvailable)
			{
				// checks for the XLR8 skill before transition
				if (this.PlayerController.CurrentCharacter != null &&
                    this.PlayerController.CurrentCharacter.Id.Equals("XLR8"))
					this.PlayerController.CurrentCharacter.DoSpecialSkill();
				else
					this.TransitionOnFinish = (int)Ben10PlayerStateEnum.Shoot;
			}
		}

		#endregion

		#endregion

	}
}

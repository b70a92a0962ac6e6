/*
 * Short dodge over an enemy, built on the attack-from-above state: it hides the shadow, spawns a
 * hit particle, resets the attack timer and jumps higher than a normal jump. Hits on module
 * objects, hurt collisions and floor hits are swallowed by empty overrides. A jump input goes
 * straight to UpAttack when an enemy is above.
 */
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	public class Ben10AvoidPlayerState : Ben10AttackFromAbovePlayerState
	{


		public GameObject HitParticle;

		// Attack Info
		public float AttackTime = 0.1f;
		protected float CurrentAttackTime;

		#region CollisionActions

		public override void OnHitModuleObject(CollisionData data)
		{
		}

		protected override void OnCollisionActionHurt(CollisionData data)
		{

		}

		public override void OnHitProjectile(CollisionData collisionData)
		{
			base.OnHitProjectile(collisionData);
		}
		#endregion


		#region Physics

		public override void OnHitFloor(CollisionData collisionData)
		{
		}



		#endregion



		#region Internal Methods End

		#region Input
		public override void OnJump()
		{
			 //Jump: Upwards double jump atack
			if (this.EnemyDetector != null && this.PlayerController.Config.AttackConfig.JumpAttack  && this.PlayerController.Config.AttackConfig.JumpAttack && EnemyDetector.GetNearestEnemyAtLocation(EnemyLocation.Up))
			{
				this.ChangeState((int)Ben10PlayerStateEnum.UpAttack, true);
				// Returning skips the inherited jump handling, so only the up attack starts.
				return;
			}
			base.OnJump();
		}

		#endregion
		protected override int GetIndexAnimationTrigger()
		{
			return Ben10PlayerState.AlternativeAnimationTrigger(this);
		}

		// Inits the state.
		protected override void StartActions()
		{
			if ((Ben10PlayerController)this.PlayerController != null)
			{
				((Ben10PlayerController)this.PlayerController).EnableShadow(false);
			}

			// gets the detector
			EnemyDetector = ((Ben10PlayerController)this.PlayerController).GetEnemyDetector();

			base.StartActions();

			if (this.HitParticle != null)
			{
				GameObject newParticle = Instantiate(this.HitParticle, PlayerController.transform.position + Vector3.back, Quaternion.identity) as GameObject;
				// Unlike the enemy-attack state, the particle is parented to the player object
				// itself.
				newParticle.transform.SetParent(PlayerController.gameObject.transform);
			}

			// starts ttimer for dodge attack
			PlayerController.Data.AttackPosition = false;
			CurrentAttackTime = AttackTime;
		}

		protected override void FinishActions()
		{
			base.FinishActions();
		}

		protected override void ConfigJump()
		{
			// Builds the jump from config without the inherited ConfigJump: JumpHeight 2 with
			// multiplier 1.5 gives 3, and JumpTime 1 gives JumpSpeed 0.5.
			JumpHeight = PlayerController.Config.JumpConfig.JumpHeight;
			JumpSpeed = PlayerController.Config.JumpConfig.JumpTime * 0.5f;
			JumpCurve = PlayerController.Config.JumpConfig.JumpCurve;

			JumpHeight *= PlayerController.Config.JumpConfig.JumpAfterAboveAttackMultiplier;
		}
        #endregion
	}
}

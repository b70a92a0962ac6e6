/*
 * Rolls the player forward a fixed distance with a shortened collider. StartActions halves the
 * CharacterController height around a zero center and picks a speed. Each Update adds speed times
 * frame time to CurrentDistance and moves that far along z. Once the configured distance is
 * passed, the finish transition is applied. FinishActions restores the configured center and
 * height.
 */
using UnityEngine;

namespace ElvaLia
{
	public class RollPlayerState : PlayerState
	{
		#region Roll parameters
		/// <summary>
		/// Reference to the roll speed
		/// </summary>
		protected float RollSpeed;
		/// <summary>
		/// Reference to the max roll distance.
		/// </summary>
		protected float MaxRollDistance;
		#endregion

		#region Configuration
		protected ControllerConfig Config;
		#endregion

		protected float OffsetBeforeNotify;
		protected float CurrentDistance;

		#region Init
		public override void OnJump()
		{
			ChangeState((int)StatesEnum.JUMP);
		}
		public override void OnRoll()
		{
			ChangeState((int)StatesEnum.ROLL);
		}
		/// <summary>
		/// Left empty so run collisions and floor hits don't change state mid-roll.
		/// </summary>
		protected override void OnCollisionActionRun(CollisionData data)
		{

		}
		public override void OnHitFloor(CollisionData collisionData)
		{
		}
		/// <summary>
		/// Starts the actions.
		/// </summary>
		protected override void StartActions()
		{
			base.StartActions();
			if (PlayerController != null)
			{
				CurrentDistance = 0;
				// Halves the controller's current height, not the configured one.
				SetCharacterController(Vector3.zero, PlayerController.CharacterController.height / 2f);
				// A stored speed of zero falls back to the configured run speed, so a roll never
				// starts at a standstill.
				RollSpeed = PlayerController.Data.CurrentSpeed == 0 ? PlayerController.Config.MoveConfig.RunSpeed : PlayerController.Data.CurrentSpeed;
				MaxRollDistance = PlayerController.Config.RollConfig.RollDistance;
			}
		}
		#endregion

		#region Finish
		protected override void FinishActions()
		{
			// Restores from configuration rather than from the values seen at start.
			SetCharacterController(PlayerController.Config.CharacterControllerConfig.Center, PlayerController.Config.CharacterControllerConfig.Height);
			base.FinishActions();
		}
		#endregion

		#region Update behaviors
		protected virtual void Update()
		{
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
			{
				// Despite its name this is the distance for the frame. For example, RollSpeed 10
				// at 0.02 s gives 0.2 units.
				float deltaTime = Time.deltaTime * RollSpeed;
				CurrentDistance += deltaTime;
				if (CurrentDistance > MaxRollDistance)
				{
					// Clearing IsStarted stops Update from moving again before the transition
					// takes over.
					IsStarted = false;
					ApplyTransitionOnFinish();
				}
				else
				{
					// The -0.05 y step is per frame and not scaled by frame time.
					PlayerController.CharacterController.Move(new Vector3(0f, -0.05f, deltaTime));
				}
			}
		}
		#endregion

		/// <summary>
		/// Sets the character controller.
		/// </summary>
		/// <param name="center">Center.</param>
		/// <param name="height">Height.</param>
		protected virtual void SetCharacterController(Vector3 center, float height)
		{
			PlayerController.CharacterController.center = center;
			PlayerController.CharacterController.height = height;
		}
	}
}

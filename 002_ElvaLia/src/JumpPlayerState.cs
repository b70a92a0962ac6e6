using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represents the jump player state on the state machine
	/// </summary>
	public class JumpPlayerState : PlayerState
	{
		#region Jump
		/// <summary>
		/// Reference to the jump speed.
		/// </summary>
		protected float JumpSpeed;
		/// <summary>
		/// Reference to the jump height.
		/// </summary>
		protected float JumpHeight;
		/// <summary>
		/// Reference to the jump curve.
		/// </summary>
		protected AnimationCurve JumpCurve;
		/// <summary>
		/// Reference to the current jump time.
		/// </summary>
		protected float CurrentTime;
		/// <summary>
		/// Reference to the last actual heigh configured.
		/// </summary>
		protected float LastHeight;
		#endregion

		#region Init
		/// <summary>
		/// Execute double jump if you can double jump
		/// </summary>
		public override void OnJump()
		{
			// Only queued; the double jump starts when this jump finishes, and only while running
			// has re-enabled it.
			if (PlayerController.Config.JumpConfig.CanDoubleJump && PlayerController.Data.DoubleJumpEnable)
			{
				TransitionOnFinish = (int)StatesEnum.DOUBLE_JUMP;
			}
		}
		/// <summary>
		/// Execute the drop behavior.
		/// </summary>
		public override void OnRoll()
		{
			ChangeState((int)StatesEnum.DROP);
		}
		/// <summary>
		/// Rawise a change lane behavior.
		/// </summary>
		/// <param name="_direction">Reference to the change direction.</param>
		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			if (_direction == ChangeLaneDirection.Left)
			{
				ChangeState((int)StatesEnum.JUMP_CHANGE_LANE_LEFT);
			}
			else
			{
				ChangeState((int)StatesEnum.JUMP_CHANGE_LANE_RIGHT);
			}
		}
		/// <summary>
		/// Rawises the Fall.
		/// </summary>
		/// <param name="collisionData">Collision data.</param>
		public override void OnHitFloor(CollisionData collisionData)
		{
			// Landing ends the jump early with whatever transition was queued.
			ApplyTransitionOnFinish();
		}
		/// <summary>
		/// Starts the actions.
		/// </summary>
		protected override void StartActions()
		{
			base.StartActions();
			if (PlayerController != null)
			{
				CurrentTime = 0;
				LastHeight = 0;
				ConfigJump();
				// Stored so a mid-air lane change or wall jump can aim at the same peak height.
				PlayerController.Data.JumpDestinationHeight = PlayerController.transform.position.y + JumpHeight;
				if (TransitionOnFinish == (int)StatesEnum.NONE)
				{
					TransitionOnFinish = (int)StatesEnum.FALL;
				}
			}
		}
		#endregion

		#region Jump
		/// <summary>
		/// Configurates the jump.
		/// </summary>
		protected virtual void ConfigJump()
		{
			JumpHeight = PlayerController.Config.JumpConfig.JumpHeight;
			JumpSpeed = PlayerController.Config.JumpConfig.JumpTime;
			JumpCurve = PlayerController.Config.JumpConfig.JumpCurve;
		}
		#endregion

		#region Finish
		protected override void FinishActions()
		{
			base.FinishActions();
		}
		#endregion

		#region Update behaviors
		protected virtual void Update()
		{
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
			{
				float deltaTime = Time.deltaTime;
				CurrentTime += deltaTime;
				// JumpSpeed holds the jump duration from JumpTime, so the curve is sampled from 0
				// to 1 over that time.
				if (CurrentTime > JumpSpeed)
				{
					IsStarted = false;
					PlayerController.Data.JumpDestinationHeight = 0;
					ApplyTransitionOnFinish();
				}
				else
				{
					float actualHeight = JumpCurve.Evaluate(CurrentTime / JumpSpeed) * JumpHeight;
					// The curve gives absolute height, so only the difference from last frame is
					// passed to Move.
					float changeHeightJump = actualHeight - LastHeight;
					float actualSpeed = deltaTime * PlayerController.Data.CurrentSpeed;
					PlayerController.CharacterController.Move(new Vector3(0f, changeHeightJump, actualSpeed));
					LastHeight = actualHeight;
				}

			}
		}
		#endregion
	}
}

using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represents the run player state of the state machin.
	/// </summary>
	public class RunPlayerState : PlayerState
	{
		#region Speed Properties
		/// <summary>
		/// The run speed for the character.
		/// </summary>
		protected float RunSpeed;
		/// <summary>
		/// The max speed for the character.
		/// </summary>
		protected float MaxSpeed;
		/// <summary>
		/// The acceleration for the character.
		/// </summary>
		protected float Acceleration;
		/// <summary>
		/// The actual speed of the player character.
		/// </summary>
		protected float CurrentSpeed;
		#endregion

		/// <summary>
		/// The offset before notify the fall state.
		/// </summary>
		protected float OffsetBeforeNotify;

		#region Actions
		public override void OnJump()
		{
			ChangeState((int)StatesEnum.JUMP);
		}
		public override void OnRoll()
		{
			ChangeState((int)StatesEnum.ROLL);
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
				// Touching ground while running re-arms the double jump.
				PlayerController.Data.DoubleJumpEnable = true;
				RunSpeed = PlayerController.Data.CurrentSpeed == 0 ? PlayerController.Config.MoveConfig.RunSpeed : PlayerController.Data.CurrentSpeed;
				MaxSpeed = PlayerController.Config.MoveConfig.MaxVelocity;
				Acceleration = PlayerController.Config.MoveConfig.Acceleration;
				CurrentSpeed = RunSpeed;
				OffsetBeforeNotify = 0f;
			}
		}
		/// <summary>
		/// Finishes the actions and store the player speed.
		/// </summary>
		protected override void FinishActions()
		{
			if (PlayerController != null)
			{
				// Speed is stored on exit so jumps, rolls and the next run keep the accelerated
				// pace.
				PlayerController.Data.CurrentSpeed = CurrentSpeed;
				PlayerController.Data.TouchingFloor = false;
			}
			base.FinishActions();
		}
		#endregion

		#region Update behaviors
		protected virtual void FixedUpdate()
		{
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null)
			{
				// The Below flag counts as grounded, also together with a side contact.
				bool isOnFloor = (PlayerController.CharacterController.collisionFlags & CollisionFlags.Below) != 0;
				PlayerController.Data.TouchingFloor = isOnFloor;
				if (!isOnFloor)
				{
					OffsetBeforeNotify += Time.deltaTime;
					// Falling starts after 0.1 seconds without ground, so short gaps or bumps do
					// not trigger it.
					if (OffsetBeforeNotify >= 0.1f)
					{
						IsStarted = false;
						ChangeState((int)StatesEnum.FALL);
						OffsetBeforeNotify = 0;
					}
				}
				else
				{
					OffsetBeforeNotify = 0;
				}
			}
		}
		protected virtual void Update()
		{
			Debug.Log("RunUpdate");
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
			{
				float deltaTime = Time.deltaTime;
				float actualAcceleration = deltaTime * Acceleration;
				CurrentSpeed += actualAcceleration;
				// Acceleration adds speed each frame up to MaxSpeed; at 2 per second from 10 it
				// reaches 12 in one second.
				if (CurrentSpeed > MaxSpeed)
				{
					CurrentSpeed = MaxSpeed;
				}
				float actualSpeed = deltaTime * CurrentSpeed;
				float newLaneX = PlayerController.Data.InitialXOffset + ((PlayerController.Data.ActualLane - 1) * PlayerController.Data.TrackWidth);
				// Sideways motion is the distance to the lane centre times delta time, pulling the
				// player back toward it proportionally.
				float deltaXMove = (newLaneX - PlayerController.transform.position.x) * deltaTime;
				Debug.Log("deltaXMove: " + deltaXMove + " -- " + newLaneX + " -- " + PlayerController.Data.ActualLane);
				PlayerController.CharacterController.Move(new Vector3(deltaXMove, -0.05f, actualSpeed));
			}
		}
		#endregion
	}
}

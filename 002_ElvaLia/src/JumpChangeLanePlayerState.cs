using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represents the change lane player state.
	/// </summary>
	public class JumpChangeLanePlayerState : PlayerState
	{
		#region Public Properties
		/// <summary>
		/// The actual change direction, used to check if on finish change or break the lane change if the player press the opposite change.
		/// </summary>
		public ChangeLaneDirection CurrentChangeDirection;
		/// <summary>
		/// Lane changing speed
		/// </summary>
		protected float ChangeLaneSpeed;
		/// <summary>
		/// Represents the lane that go to.
		/// </summary>
		protected float DestinationLaneXPosition;
		/// <summary>
		/// Represents the min value of the destination lane configured by an offset.
		/// </summary>
		protected float MinDestinationX;
		/// <summary>
		/// Represents the max value of the destination lane configured by an offset.
		/// </summary>
		protected float MaxDestinationX;
		/// <summary>
		/// Represents the destination lane offset for the change.
		/// </summary>
		public float Offset;
		/// <summary>
		/// Represetns the current change lane speed.
		/// </summary>
		protected float CurrentChangeLaneSpeed;
		/// <summary>
		/// Represents the current jump speed.
		/// </summary>
		protected float CurrentJumpSpeed;
		/// <summary>
		/// Represetns if the player reachec the lane or not.
		/// </summary>
		protected bool LaneReached;
		/// <summary>
		/// Reference to change before the lane determine where the player will be.
		/// </summary>
		public float ChangeLaneBrakeThreshold = 1;
		#endregion

		#region Jump
		/// <summary>
		/// Reference to the jump duration
		/// </summary>
		protected float JumpTime;
		/// <summary>
		/// Reference to the jump height
		/// </summary>
		protected float JumpHeight;
		/// <summary>
		/// Reference to the jump actual duration time.
		/// </summary>
		protected float CurrentTime;
		/// <summary>
		/// Reference to the last height
		/// </summary>
		protected float LastHeight;
		/// <summary>
		/// Reference to the jump curve
		/// </summary>
		protected AnimationCurve JumpCurve;
		/// <summary>
		/// Reference to the falling speed
		/// </summary>
		protected float FallSpeed;
		#endregion

		#region Init
		/// <summary>
		/// Ignores the jump input.
		/// </summary>
		public override void OnJump()
		{

		}
		/// <summary>
		/// Start the roll behavior.
		/// </summary>
		public override void OnRoll()
		{

			// The roll is only queued here, so the drop starts once the lane change finishes
			// rather than cutting it short.
			TransitionOnFinish = (int)StatesEnum.DROP;

		}
		/// <summary>
		/// Pressing the direction already in progress queues a change back to the opposite side for
		/// when this one ends, while the opposite direction changes state at once.
		/// </summary>
		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			if (_direction == CurrentChangeDirection)
			{
				if (_direction == ChangeLaneDirection.Left)
				{
					TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_RIGHT;
				}
				else
				{
					TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_LEFT;
				}
				return;
			}
			else
			{
				if (_direction == ChangeLaneDirection.Left)
				{
					ChangeState((int)StatesEnum.CHANGE_LANE_RIGHT);
				}
				else
				{
					ChangeState((int)StatesEnum.CHANGE_LANE_LEFT);
				}
			}

		}
		protected override void OnCollisionActionReturn(CollisionData data)
		{
			base.OnCollisionActionReturn(data);
			// A side hit against a wall-runnable surface while still moving sideways starts a wall
			// run on the side of travel; any other return hit turns the jump into a falling lane
			// change.
			if (CanDoWallRun(data) && IsSideMoving(data.HitInfo.normal, Offset))
			{
				if (CurrentChangeDirection == ChangeLaneDirection.Left)
				{
					ChangeState((int)StatesEnum.WALL_RUN_LEFT);
				}
				else
				{
					ChangeState((int)StatesEnum.WALL_RUN_RIGHT);
				}
			}
			else
			{
				if (CurrentChangeDirection == ChangeLaneDirection.Left)
				{
					ChangeState((int)StatesEnum.FALL_CHANGE_LANE_LEFT);
				}
				else
				{
					ChangeState((int)StatesEnum.FALL_CHANGE_LANE_RIGHT);
				}
			}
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
				LaneReached = false;
				// Fixed per-frame downward step passed to Move, so the body sinks steadily during
				// the change instead of following the jump curve.
				FallSpeed = -0.15f;
				ConfigJump();
				ChangeLaneSpeed = PlayerController.Config.MoveConfig.MoveSpeed;
				PlayerController.Data.PreviousLane = PlayerController.Data.ActualLane;
				CurrentJumpSpeed = PlayerController.Config.JumpConfig.JumpVelocity;
				if (CurrentChangeDirection == ChangeLaneDirection.Left)
				{
					// Left increments ActualLane and right decrements it, and the speed sign
					// follows the same convention, so both must be changed together.
					PlayerController.Data.ActualLane++;
					CurrentChangeLaneSpeed = ChangeLaneSpeed;
				}
				else
				{
					PlayerController.Data.ActualLane--;
					CurrentChangeLaneSpeed = -ChangeLaneSpeed;
				}
				// Lane centre X is InitialXOffset plus (lane - 1) times TrackWidth; with offset 0,
				// width 2 and lane 3 this gives 4.
				DestinationLaneXPosition = PlayerController.Data.InitialXOffset + ((PlayerController.Data.ActualLane - 1) * PlayerController.Data.TrackWidth);
				// The snap window is the lane centre plus or minus Offset; with Offset 0 the
				// window is a single point and may never be hit.
				MinDestinationX = DestinationLaneXPosition - Offset;
				MaxDestinationX = DestinationLaneXPosition + Offset;
				// Keeps a transition queued before the state started, such as a roll, and only
				// defaults to falling when nothing was queued.
				if (TransitionOnFinish == (int)StatesEnum.NONE)
				{
					TransitionOnFinish = (int)StatesEnum.FALL;
				}
			}
		}
		/// <summary>
		/// Finishes the actions.
		/// </summary>
		protected override void FinishActions()
		{
			base.FinishActions();
		}
		#endregion

		#region Jump
		/// <summary>
		/// Configurates the jump.
		/// </summary>
		protected virtual void ConfigJump()
		{
			// Height is measured from the current Y up to the target set by the previous jump, so
			// the change lane continues toward the same peak.
			JumpHeight = PlayerController.Data.JumpDestinationHeight - PlayerController.transform.position.y;
			JumpTime = PlayerController.Config.JumpConfig.JumpTime;
			JumpCurve = PlayerController.Config.JumpConfig.JumpCurve;
		}
		#endregion

		#region Update behaviors
		protected virtual void Update()
		{
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
			{
				float deltaTime = Time.deltaTime;
				CurrentTime += deltaTime;
				// Computed for the curve but not applied to movement here; vertical motion uses
				// FallSpeed.
				float actualHeight = JumpCurve.Evaluate(CurrentTime / JumpTime) * JumpHeight;
				float actualSpeed = deltaTime * PlayerController.Data.CurrentSpeed;

				bool IsFinishTime = CurrentTime > JumpTime;

				float actualDistance = Mathf.Abs(DestinationLaneXPosition - PlayerController.transform.position.x);
				float actualVelocity = CurrentChangeLaneSpeed;
				// Inside ChangeLaneBrakeThreshold the sideways speed scales with the remaining
				// distance, so at half a unit it moves at half speed and eases into the lane.
				if (actualDistance < ChangeLaneBrakeThreshold)
				{
					actualVelocity = actualDistance * CurrentChangeLaneSpeed;
				}
				float actualChange = deltaTime * actualVelocity;

				if (!LaneReached)
				{
					// Once X enters the snap window it is set exactly to the lane centre so later
					// lane maths starts from a clean position.
					if (PlayerController.transform.position.x >= MinDestinationX && PlayerController.transform.position.x <= MaxDestinationX)
					{
						actualChange = 0;
						float newPosition = PlayerController.transform.position.x;
						newPosition = DestinationLaneXPosition;
						PlayerController.transform.position = new Vector3(newPosition, PlayerController.transform.position.y, PlayerController.transform.position.z);
						LaneReached = true;
					}
				}
				if (LaneReached)
				{
					actualChange = 0;
				}
				// The state ends only when both the lane is reached and the jump time has passed;
				// either alone keeps moving.
				if (LaneReached && IsFinishTime)
				{
					IsStarted = false;
					// Clearing the target height tells following states that no jump peak is
					// pending.
					PlayerController.Data.JumpDestinationHeight = 0;
					ApplyTransitionOnFinish();
				}
				else
				{
					PlayerController.CharacterController.Move(new Vector3(actualChange, FallSpeed, actualSpeed));
					LastHeight = actualHeight;
				}

			}
		}
		#endregion
	}
}

using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Wall run player state.
	/// </summary>
	public class WallRunRollPlayerState : PlayerState
	{
		#region WallRun
		/// <summary>
		/// The actual change direction.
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
		/// Reference to the drop velocity
		/// </summary>
		protected float DropSpeed;
		#endregion

		#region Actions
		/// <summary>
		/// All inputs only set the next state, applied after the roll off the wall ends.
		/// </summary>
		public override void OnJump()
		{
			TransitionOnFinish = (int)StatesEnum.JUMP;
		}
		public override void OnRoll()
		{
			TransitionOnFinish = (int)StatesEnum.ROLL;
		}

		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			if (_direction == ChangeLaneDirection.Left)
			{
				TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_LEFT;
			}
			else
			{
				TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_RIGHT;
			}
		}
		protected override void OnCollisionActionReturn(CollisionData data)
		{

		}
		public override void OnHitFloor(CollisionData collisionData)
		{
			// Landing ends the roll early with the queued transition.
			ApplyTransitionOnFinish();
		}
		/// <summary>
		/// Starts the actions.
		/// </summary>
		protected override void StartActions()
		{
			base.StartActions();
			LaneReached = false;
			if (PlayerController != null)
			{
				DropSpeed = PlayerController.Config.DropConfig.DropVelocity;
				ChangeLaneSpeed = PlayerController.Config.MoveConfig.MoveSpeed;
				PlayerController.Data.PreviousLane = PlayerController.Data.ActualLane;
				if (CurrentChangeDirection == ChangeLaneDirection.Left)
				{
					// Left increments ActualLane and right decrements it, the same convention as
					// the jump lane change.
					PlayerController.Data.ActualLane++;
					CurrentChangeLaneSpeed = ChangeLaneSpeed;
				}
				else
				{
					PlayerController.Data.ActualLane--;
					CurrentChangeLaneSpeed = -ChangeLaneSpeed;
				}
				// Same lane centre formula as running: InitialXOffset plus (lane - 1) times
				// TrackWidth.
				DestinationLaneXPosition = PlayerController.Data.InitialXOffset + ((PlayerController.Data.ActualLane - 1) * PlayerController.Data.TrackWidth);
				MinDestinationX = DestinationLaneXPosition - Offset;
				MaxDestinationX = DestinationLaneXPosition + Offset;
				if (TransitionOnFinish == (int)StatesEnum.NONE)
				{
					// Defaults to a normal roll when nothing was queued before the state started.
					TransitionOnFinish = (int)StatesEnum.ROLL;
				}
			}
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
				// Drop speed is per second and scaled by delta time, unlike the fixed steps in
				// other states.
				float dropSpeed = deltaTime * DropSpeed;
				float actualChange = deltaTime * CurrentChangeLaneSpeed;
				float actualSpeed = deltaTime * PlayerController.Data.CurrentSpeed;
				if (!LaneReached)
				{
					if (PlayerController.transform.position.x >= MinDestinationX && PlayerController.transform.position.x <= MaxDestinationX)
					{
						actualChange = 0;
						float newPosition = PlayerController.transform.position.x;
						newPosition = DestinationLaneXPosition;
						PlayerController.transform.position = new Vector3(newPosition, PlayerController.transform.position.y, PlayerController.transform.position.z);
						LaneReached = true;
					}
				}
				else
				{
					actualChange = 0;
					IsStarted = false;
					ApplyTransitionOnFinish();
				}
				// Forward speed is halved while rolling off the wall.
				PlayerController.CharacterController.Move(new Vector3(actualChange, -dropSpeed, actualSpeed / 2));
			}
		}
		#endregion
	}
}

/*
 * Jumps off a wall toward a lane, using the inherited lane-change setup but its own vertical
 * motion. ConfigJump scales the curve by JumpDestinationHeight itself, rather than by its
 * difference from the current y as the parent does. Each Update moves by the frame's change in
 * curve height. It steps x toward the destination lane until the player enters the offset window,
 * then snaps to the lane. Once the jump time has passed and the lane is reached, it clears
 * JumpDestinationHeight and applies the finish transition.
 */
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represents the jump from wall.
	/// </summary>
	public class WallRunJumpPlayerState : JumpChangeLanePlayerState
	{
		#region OnCollisionAction Override
		/// <summary>
		/// Override return action to avoid change state on return.
		/// </summary>
		/// <param name="data">Data.</param>
		protected override void OnCollisionActionReturn(CollisionData data)
		{
		}
		#endregion

		#region Jump update behavior
		/// <summary>
		/// Update the behavior until finish the jump.
		/// </summary>
		protected override void Update()
		{
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
			{
				float deltaTime = Time.deltaTime;
				CurrentTime += deltaTime;
				float actualHeight = JumpCurve.Evaluate(CurrentTime / JumpTime) * JumpHeight;
				// Moving by the difference from last frame keeps total lift on the curve. For
				// example, heights 0.4 then 0.7 move up 0.3.
				float changeHeightJump = actualHeight - LastHeight;
				float actualSpeed = deltaTime * PlayerController.Data.CurrentSpeed;

				bool IsFinishTime = CurrentTime > JumpTime;

				float actualDistance = Mathf.Abs(DestinationLaneXPosition - PlayerController.transform.position.x);
				float actualVelocity = CurrentChangeLaneSpeed;
				// Inside the brake threshold, speed scales with the remaining distance. For
				// example, 0.5 units left at speed 8 gives 4 per second.
				if (actualDistance < ChangeLaneBrakeThreshold)
				{
					actualVelocity = actualDistance * CurrentChangeLaneSpeed;
				}
				float actualChange = deltaTime * actualVelocity;
				if (!LaneReached)
				{
					if (PlayerController.transform.position.x >= MinDestinationX && PlayerController.transform.position.x <= MaxDestinationX)
					{
						actualChange = 0;
						float newPosition = PlayerController.transform.position.x;
						newPosition = DestinationLaneXPosition;
						// Snaps x exactly onto the lane center once inside the window.
						PlayerController.transform.position = new Vector3(newPosition, PlayerController.transform.position.y, PlayerController.transform.position.z);
						LaneReached = true;
					}
				}
				if (LaneReached)
				{
					actualChange = 0;
				}
				// After the time runs out, vertical motion stops but sideways motion continues
				// until the lane is reached.
				if (IsFinishTime)
				{
					changeHeightJump = 0;
				}
				if (LaneReached && IsFinishTime)
				{
					// Clearing IsStarted stops later Updates before the transition.
					IsStarted = false;
					PlayerController.Data.JumpDestinationHeight = 0;
					ApplyTransitionOnFinish();
				}
				else
				{
					PlayerController.CharacterController.Move(new Vector3(actualChange, changeHeightJump, actualSpeed));
					LastHeight = actualHeight;
				}
			}
		}
		/// <summary>
		/// Override Jump Config because we use the JumpHeight to determine the destination height.
		/// </summary>
		protected override void ConfigJump()
		{
			// This stored value was set by the wall run as an absolute y.
			JumpHeight = PlayerController.Data.JumpDestinationHeight;
			JumpTime = PlayerController.Config.JumpConfig.JumpTime;
			JumpCurve = PlayerController.Config.JumpConfig.JumpCurve;
		}
		#endregion
	}
}

using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represetns a wall run fall behavior used when on wall run duration finish or player does a change lane during the wall run.
	/// </summary>
	public class WallRunFallPlayerState : ChangeLanePlayerState
	{
		/// <summary>
		/// The side fall percentage.
		/// </summary>
		public float FallSpeedXPercentage = 0.5f;
		/// <summary>
		/// The y velocity used to fall.
		/// </summary>
		public float FallSpeedYVelocity = -0.1f;
		#region Special Behavior
		/// <summary>
		/// Avoids the override.
		/// </summary>
		/// <param name="_direction">Direction.</param>
		public override void OnChangeLane(ChangeLaneDirection _direction)
		{

		}
		#endregion

		#region Overrides
		/// <summary>
		/// Overrides the Transition to Run State.
		/// </summary>
		protected override void ApplyTransitionOnFinish()
		{
			ChangeState((int)StatesEnum.RUN);
		}
		/// <summary>
		/// Overrides the default behavior to do a diagonal fall.
		/// </summary>
		protected override void Update()
		{
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
			{
				float deltaTime = Time.deltaTime;
				float actualSpeed = deltaTime * PlayerController.Data.CurrentSpeed;
				// Sideways speed is a fraction of lane change speed; at the default 0.5 and speed
				// 8 it drifts 4 units per second, giving a diagonal fall.
				float xVelocity = CurrentChangeLaneSpeed * FallSpeedXPercentage;
				float xSpeed = deltaTime * xVelocity;
				// Applied as a fixed step per frame, so the fall rate depends on frame rate.
				float ySpeed = FallSpeedYVelocity;

				PlayerController.CharacterController.Move(new Vector3(xSpeed, ySpeed, actualSpeed));
				// Ends once X enters the destination window; the fall continues indefinitely if
				// that window is never reached.
				if (PlayerController.transform.position.x >= MinDestinationX && PlayerController.transform.position.x <= MaxDestinationX)
				{
					IsStarted = false;
					BackToCenterLane();
					ApplyTransitionOnFinish();
				}

			}
		}
		/// <summary>
		/// Avoids the Transition to fall when hit the floor.
		/// </summary>
		protected override void FixedUpdate()
		{

		}
		#endregion
	}
}

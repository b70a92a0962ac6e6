/*
 * Runs along a wall. The player moves forward at the shared current speed, is pushed sideways into
 * the wall by a fixed per-frame step, and is lifted along a curve toward a configured height.
 * StartActions sets JumpDestinationHeight to the current y plus that height, signs the wall push
 * by wall side, and presets the matching wall-run fall as the finish transition. The run ends when
 * Update has spent WallRunDistance on non-infinite runs, or when FixedUpdate sees no contacts
 * after the run time. Jump, roll, tap and lane changes away from the wall switch straight to
 * wall-run states.
 */
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Wall run player state.
	/// </summary>
	public class WallRunPlayerState : PlayerState
	{
		#region WallRun
		/// <summary>
		/// A reference to the max wall run time
		/// </summary>
		protected float WallRunTime;
		/// <summary>
		/// A reference to the wall run height.
		/// </summary>
		protected float WallRunHeight;
		/// <summary>
		/// A reference to the wall run curve.
		/// </summary>
		protected AnimationCurve WallRunCurve;
		/// <summary>
		/// A reference to the wall run distance.
		/// </summary>
		protected float WallRunDistance;
		/// <summary>
		/// The direction of the wall.
		/// </summary>
		public ChangeLaneDirection CurrentWallDirection;
		#endregion
		#region Update vars
		protected float CurrentTime;
		protected float LastHeight;
		/// <summary>
		/// This is a per-frame x step, not scaled by frame time. Its sign is set in StartActions.
		/// </summary>
		protected float FixVelocityToWall = 0.025f;
		#endregion
		#region Overrides
		public override void OnJump()
		{
			if (CurrentWallDirection == ChangeLaneDirection.Left)
			{
				ChangeState((int)StatesEnum.WALL_RUN_JUMP_LEFT);
			}
			else
			{
				ChangeState((int)StatesEnum.WALL_RUN_JUMP_RIGHT);
			}

		}
		public override void OnRoll()
		{
			if (CurrentWallDirection == ChangeLaneDirection.Left)
			{
				ChangeState((int)StatesEnum.WALL_RUN_ROLL_LEFT);
			}
			else
			{
				ChangeState((int)StatesEnum.WALL_RUN_ROLL_RIGHT);
			}

		}
		public override void OnChangeLane(ChangeLaneDirection _direction)
		{
			// A change toward the wall's own side is ignored.
			if (_direction != CurrentWallDirection)
			{
				if (_direction == ChangeLaneDirection.Left)
				{
					ChangeState((int)StatesEnum.WALL_RUN_CHANGE_LANE_LEFT);
				}
				else
				{
					ChangeState((int)StatesEnum.WALL_RUN_CHANGE_LANE_RIGHT);
				}
			}
		}
		public override void OnTap()
		{
			ChangeState((int)StatesEnum.WALL_RUN_TAP);
		}
		/// <summary>
		/// Left empty so return collisions and floor hits don't end the run.
		/// </summary>
		protected override void OnCollisionActionReturn(CollisionData data)
		{
		}
		public override void OnHitFloor(CollisionData collisionData)
		{

		}
		protected override void StartActions()
		{
			base.StartActions();
			if (PlayerController != null)
			{
				CurrentTime = 0;
				LastHeight = 0;
				WallRunHeight = PlayerController.Config.WallRunConfig.WallRunHeight;
				WallRunCurve = PlayerController.Config.WallRunConfig.StartWallRunCurve;
				// The run duration comes from the config field named JumpSpeed.
				WallRunTime = PlayerController.Config.WallRunConfig.JumpSpeed;
				WallRunDistance = PlayerController.Config.WallRunConfig.WallRunDistance;
				PlayerController.Data.JumpDestinationHeight = PlayerController.transform.position.y + WallRunHeight;
				if (CurrentWallDirection == ChangeLaneDirection.Left)
				{
					// Always negative for a left wall, however many runs start on this component.
					FixVelocityToWall = -Mathf.Abs(FixVelocityToWall);
				}
				else
				{
					FixVelocityToWall = Mathf.Abs(FixVelocityToWall);
				}
				// Overwrites any previously queued transition with the fall for this wall side.
				if (CurrentWallDirection == ChangeLaneDirection.Left)
				{
					TransitionOnFinish = (int)StatesEnum.WALL_RUN_FALL_LEFT;
				}
				else
				{
					TransitionOnFinish = (int)StatesEnum.WALL_RUN_FALL_RIGHT;
				}
			}
		}
		#endregion
		protected override void FinishActions()
		{
			base.FinishActions();
		}
		#region Update behaviors
		protected virtual void FixedUpdate()
		{

			if (IsStarted && !IsFinished && !IsPaused)
			{
				// True only when the last Move touched nothing, meaning wall contact was lost.
				bool isOnWall = PlayerController.CharacterController.collisionFlags == CollisionFlags.None;
				if (CurrentTime > WallRunTime && isOnWall)
				{
					ApplyTransitionOnFinishWall();
				}
			}
		}
		protected virtual void Update()
		{
			if (IsStarted && !IsFinished && !IsPaused && PlayerController != null && PlayerController.CharacterController != null)
			{
				float deltaTime = Time.deltaTime;
				CurrentTime += deltaTime;

				// With infinite wall runs, the distance keeps falling below zero without ending
				// the run.
				if (PlayerController.Config.WallRunConfig.InfiniteWallRun == false && WallRunDistance <= 0)
				{
					ApplyTransitionOnFinishWall();
				}

				else
				{
					// Samples the curve by elapsed time over run time. This goes past 1 once the
					// run time is exceeded, so the curve's end behaviour then applies.
					float actualHeight = WallRunCurve.Evaluate(CurrentTime / WallRunTime) * WallRunHeight;
					float changeHeightJump = actualHeight - LastHeight;
					float actualSpeed = deltaTime * PlayerController.Data.CurrentSpeed;

					PlayerController.CharacterController.Move(new Vector3(FixVelocityToWall, changeHeightJump, actualSpeed));
					LastHeight = actualHeight;
					// Forward distance moved this frame is spent from the remaining wall distance.
					WallRunDistance -= actualSpeed;
				}
			}
		}
		/// <summary>
		/// Applies the transition on finish, used when you will fall from the wall.
		/// </summary>
		protected virtual void ApplyTransitionOnFinishWall()
		{
			// Clearing IsStarted first stops both Update and FixedUpdate from triggering again.
			IsStarted = false;
			PlayerController.Data.JumpDestinationHeight = 0;
			ApplyTransitionOnFinish();
		}
		#endregion
	}
}

using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represents a change lane player state.
	/// </summary>
	public class WallRunChangeLanePlayerState : ChangeLanePlayerState
	{
		#region Start
		/// <summary>
		/// Overrides the start state to not forbid change to left lane if you are on zero line
		/// </summary>
		public override void StartState()
		{
			// The base start already shifted one lane; this shifts one more in the same direction,
			// so the target is two lanes from where the wall run began.
			base.StartState();
			if (CurrentChangeDirection == ChangeLaneDirection.Left)
			{
				PlayerController.Data.ActualLane--;
				MinDestinationX -= PlayerController.Data.TrackWidth;
				MaxDestinationX -= PlayerController.Data.TrackWidth;
				DestinationLaneXPosition -= PlayerController.Data.TrackWidth;
			}
			else
			{
				PlayerController.Data.ActualLane++;
				MinDestinationX += PlayerController.Data.TrackWidth;
				MaxDestinationX += PlayerController.Data.TrackWidth;
				DestinationLaneXPosition += PlayerController.Data.TrackWidth;
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Empty so a missing floor during this change does not start a fall.
		/// </summary>
		protected override void FixedUpdate()
		{

		}
		/// <summary>
		/// Always falls when the change ends, ignoring any queued transition.
		/// </summary>
		protected override void ApplyTransitionOnFinish()
		{
			ChangeState((int)StatesEnum.FALL);
		}
		#endregion
	}
}

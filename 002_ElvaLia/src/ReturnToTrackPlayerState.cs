/*
 * While the inherited lane change runs, jump, roll and lane-change input only record the next
 * state in TransitionOnFinish instead of switching at once, and return collisions are ignored.
 */
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represents a change lane player state.
	/// </summary>
	public class ReturnToTrackPlayerState : ChangeLanePlayerState
	{
		public override void OnJump()
		{
			TransitionOnFinish = (int)StatesEnum.JUMP;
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
		public override void OnRoll()
		{
			TransitionOnFinish = (int)StatesEnum.ROLL;
		}
		/// <summary>
		/// Left empty so a return collision cannot interrupt the move back.
		/// </summary>
		protected override void OnCollisionActionReturn(CollisionData data)
		{

		}
	}
}

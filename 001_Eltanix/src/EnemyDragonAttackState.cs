/*
 * Attack state that behaves like its base, except that it leaves the attack collider where it is
 * instead of moving it to the player's lane.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;

	public class EnemyDragonAttackState : EnemyAttackState
	{
		#region Constructors

		public EnemyDragonAttackState() : base()
		{
		}

		#endregion

		#region  State
		public override void StartState()
		{
			base.StartState();
		}

		protected override void FinishActions()
		{
			base.FinishActions();
		}
		protected override void StartActions()
		{
			base.StartActions();
		}

		protected override void ChangeColliderPosition(int PlayerLane)
		{  }
		#endregion

	}
}

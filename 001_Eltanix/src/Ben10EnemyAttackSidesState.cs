/*
 * Enemy attack state that chooses its animation trigger from where the enemy stands relative to
 * the player. StartActions compares the enemy's lane with the player's current lane and stores the
 * result in AttackLane before running the base actions. SetAnimationTrigger then fires the trigger
 * that matches that side.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;
	
	public class Ben10EnemyAttackSidesState : EnemyAttackState
	{
		public AttackLaneEnum AttackLane;


		#region Constructors

		public Ben10EnemyAttackSidesState() : base()
		{
		}

		#endregion

		
		#region IState

		public override void StartState()
		{
			base.StartState();
		}
		
		#endregion
		
		#region State
		
		protected override void StartActions()
		{
			AttackLane = GetAttackLane(GameManager.Instance.PlayerManager.PlayerController.Data.ActualLane);
			base.StartActions();
		}
		
		protected override void FinishActions()
		{
			base.FinishActions();
		}
		
		//Lanz AnimationTrigger 
		protected override void SetAnimationTrigger()
		{
			if (EnemyController != null )
			{
				if (AnimationTriggers != null && AnimationTriggers.Count > 0)
				{
					if (EnemyController.Animator != null)
					{
						int numTriggers = AnimationTriggers.Count;
						int index = 0;
						// The trigger index is 0 for Front, 1 for Left and 2 for Right. With only
						// two triggers configured, a Right attack fires nothing.
						if(AttackLane == AttackLaneEnum.Left)
						{
							index = 1;
						}
						else if(AttackLane == AttackLaneEnum.Right)
						{
							index = 2;
						}
						if (index < numTriggers)
						{
							string trigger = AnimationTriggers[index];
							if (!string.IsNullOrEmpty (trigger))
							{
								EnemyController.Animator.SetTrigger (trigger);
							}
						}
					}
				}
			}
		}
		
		#endregion
		protected AttackLaneEnum GetAttackLane(int PlayerLane)
		{
			int actualLane = EnemyController.GetActualLane();
			// An enemy lane lower than the player's gives Right, and a higher one gives Left. For
			// example, enemy lane 0 and player lane 1 give Right.
			if (actualLane == PlayerLane)
			{
				return AttackLaneEnum.Front;
			
			}
			else if (actualLane < PlayerLane)
			{
				return AttackLaneEnum.Right;
			}
			else if (actualLane > PlayerLane)
			{
				return AttackLaneEnum.Left;
			}
			
			return AttackLaneEnum.Front;
		}
	}
}

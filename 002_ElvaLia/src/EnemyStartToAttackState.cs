using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Enemy "Start to attack" state.
	/// </summary>
	public class EnemyStartToAttackState : EnemyState 
	{
		/// <summary>
		/// The enemy object.
		/// </summary>
		protected Transform EnemyObject;

		/// <summary>
		/// The look at point.
		/// </summary>
		protected Vector3 LookAtPoint;

		#region STATE METHODS
		
		/// <summary>
		/// Methods for "start to attack" state objects.
		/// </summary>
		protected override void StartActions()
		{
			// Call base method
			base.StartActions();

			// Change look at point
			ChangeLookAtPoint(Singleton<GameManager>.Instance.PlayerManager.PlayerController.Data.ActualLane);

			// Save enemy pointer
			EnemyObject = this.EnemyController.transform.GetChild(0).transform;

			// Start to look at point
			EnemyObject.transform.LookAt(LookAtPoint);
		}
		
		#endregion

		/// <summary>
		/// Changes the look at point.
		/// </summary>
		/// <param name="PlayerLane">Player lane.</param>
		protected virtual void ChangeLookAtPoint(int PlayerLane)
		{
			// Get actual eneny lane
			int enemyLane = this.EnemyController.GetActualLane();

			// Default look at point
			LookAtPoint = Vector3.back;

			// Check if the enemy should turn right
			if(enemyLane < PlayerLane)
			{
				// Player in the right (1.5 offset + 3 due to enemy is 2 blocks wide
				LookAtPoint = this.EnemyController.transform.position + new Vector3(4.5f, 0, 0);
			}
			else if(enemyLane > PlayerLane)
			{
				// The player is in the left
				LookAtPoint = this.EnemyController.transform.position + new Vector3(-1.5f, 0, 0);
			}
		}
	}
}

using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Enemy "Go Up" state.
	/// </summary>
	public class EnemyGoUpState : EnemyState 
	{
		/// <summary>
		/// Speed of "Go Up"
		/// </summary>
		protected float UpSpeed;
		
		#region STATE METHODS
		
		/// <summary>
		/// Reads the speed after base.StartState, so StartActions runs before UpSpeed is set;
		/// UpSpeed is still zero if Update runs before this call.
		/// </summary>
		public override void StartState ()
		{
			// Call base method
			base.StartState();
			
			// Get up speed from enemy controoler
			UpSpeed = this.EnemyController.EnemyConfig.GoUpSpeed;
		}
		
		#endregion

		#region STATE METHODS

		/// <summary>
		/// Methods for "go up" state objects.
		/// </summary>
		protected override void FinishActions()
		{
			// Call base method
			base.FinishActions();
		}
		
		#endregion
		
		#region MonoBehaviours METHODS
		
		/// <summary>
		/// Updates
		/// </summary>
		protected virtual void Update()
		{
			// Calculate incrementeal up steap
			float step = Time.deltaTime * UpSpeed;

			// If we have reached the player position
			if(this.EnemyController.transform.position.y >= this.EnemyController.Player.transform.position.y)
			{
				// Once the enemy reaches or passes the player's height it goes to idle; the
				// last step can overshoot by up to one frame's movement.
				ChangeState((int)EnemyStateEnum.Idle, true);
			}
			else
			{
				// Go up a little more
				this.EnemyController.transform.position += new Vector3(0, step, 0);
			}
		}
		
		#endregion
	}

}

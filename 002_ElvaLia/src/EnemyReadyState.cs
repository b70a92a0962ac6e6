using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Enemy "Ready" state.
	/// </summary>
	public class EnemyReadyState : EnemyState 
	{
		#region STATE METHODS
		
		/// <summary>
		/// Methods for "ready" state objects.
		/// </summary>
		protected override void StartActions()
		{
			// Deactivate rays
			this.EnemyController.ActivateRays(false);

			// Deactivate ball
			this.EnemyController.ActivateBall(false);

			// Call base method
			base.StartActions();
		}
		
		#endregion		
	}
}

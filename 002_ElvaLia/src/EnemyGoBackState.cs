using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Enemy "Go back" state.
	/// </summary>
	public class EnemyGoBackState : EnemyState 
	{
		/// <summary>
		/// Go back speed.
		/// </summary>
		protected float BackSpeed;
		/// <summary>
		/// Distance traveled.
		/// </summary>
		protected float Distance;
		/// <summary>
		/// Distance to go.
		/// </summary>
		protected float TotalDistance;

		#region MonoBehaviour METHODS
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		protected virtual void Update()
		{
			// Calculate movement to be maded on this frame
			float move = (Time.deltaTime * BackSpeed);

			// Save move to total distance counter
			Distance += move;

			// If we have traveled all the distance required
			if (Distance >= TotalDistance)
			{
				// If enemy is dead
				if(EnemyController.EnemyConfig.Health <= 0)
				{
					// The go-back state sends a dead enemy to dying and a living one to idle;
					// OnHitProjectile and OnHitPlayer also send a dead enemy to dying.
					ChangeState((int)EnemyStateEnum.Dying, true);
				}
				else
				{
					// The enemy is still alive
					ChangeState((int)EnemyStateEnum.Idle, true);
				}
			}
			else
			{
				// Update position
				EnemyController.transform.position += new Vector3(0, 0, move);
			}
		}
		
		#endregion

		/// <summary>
		/// Methods for "go back" state objects.
		/// </summary>
		protected override void StartActions()
		{
			// Call base method
			base.StartActions();
			
			// Save onstructed variables
			BackSpeed = EnemyController.EnemyConfig.GoBackSpeed;
			Distance = 0;
			// Distance is reset here, so each push counts from zero; with
			// GoBackSpeed 6 and GoBackDistance 3 the push lasts about half a second.
			TotalDistance = EnemyController.EnemyConfig.GoBackDistance;

			// Deactivate enemy controller
			EnemyController.gameObject.GetComponent<EnemyController>().enabled = false;
		}

		/// <summary>
		/// Methods for "go back" state objects.
		/// </summary>
		protected override void FinishActions()
		{
			// Call base method
			base.FinishActions();
		}
	}
}

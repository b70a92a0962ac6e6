using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Enemy "Prepare to attack" state.
	/// </summary>
	public class EnemyPrepareToAttackState : EnemyState 
	{
		/// <summary>
		/// The move controller offset to start to attack.
		/// </summary>
		public float MoveControllerOffset = 3.0f;

		/// <summary>
		/// Enemy collider.
		/// </summary>
		protected BoxCollider EnemyCollider;

		/// <summary>
		/// The enemy object.
		/// </summary>
		protected Transform EnemyObject;

		/// <summary>
		/// The player transform.
		/// </summary>
		protected Transform PlayerTransform;

		#region STATE METHODS
		
		/// <summary>
		/// Methods for "prepare to attack" state objects.
		/// </summary>
		protected override void StartActions()
		{
			// Call base method
			base.StartActions();

			// Save enemy and player pointers
			EnemyObject = this.EnemyController.transform.GetChild(0).transform;
			// Both transforms are stored once at start; Update skips the turn while EnemyObject is
			// null, but PlayerTransform is never checked.
			PlayerTransform = Singleton<GameManager>.Instance.PlayerManager.PlayerController.transform;

			// Activate rays
			this.EnemyController.ActivateRays(true);
		}

		#endregion

		#region MonoBehaviour METHODS

		/// <summary>
		/// Update this instance.
		/// </summary>
		public virtual void Update()
		{
			// Check if the state is active
			if(IsStarted && !IsFinished && !IsPaused)
			{
				// Check if we have a valid enemy object
				if (EnemyObject != null) 
				{
					// Save up target to look at
					Vector3 upTarget = new Vector3(PlayerTransform.position.x, EnemyObject.transform.position.y, PlayerTransform.position.z);

					// Look at critical target
					EnemyObject.transform.LookAt(upTarget);
				}
			}
		}
		
		#endregion
	}

}

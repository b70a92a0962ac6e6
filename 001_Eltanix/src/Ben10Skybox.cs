namespace Eltanix 
{
	using UnityEngine;

	using ElvaLia;
	using ElvaLia.AI;
	using ElvaLia.Editor;

	/// <summary>
	/// Skybox that follows the player along the run.
	/// </summary>
	public class Ben10Skybox : MonoBehaviour
	{	
		#region Data
		public Transform TargetTransform;
		public Vector3 Offset;

		#endregion

		#region Properties

		/// <summary>
		/// Determines if the current instance is initialized.
		/// </summary>
		/// <value><c>true</c> if is initialized; otherwise, <c>false</c>.</value>
		public bool IsInitialized { get; protected set; }

		#endregion

		#region Initialization

		/// <summary>
		/// Init the instance.
		/// </summary>
		public virtual void Init (bool forceLoad = true)
		{
			// Without forceLoad, repeated calls do nothing once the skybox is initialised.
			if (!IsInitialized || forceLoad) {

				LoadTargetTransform ();

				// Resets the position to the origin until the first LateUpdate places it by the
				// target.
				transform.position = Vector3.zero;

				IsInitialized = true;
			} 
		}

		#endregion

		#region Unity calls

		protected void LateUpdate()
		{
			if (IsInitialized && TargetTransform != null) {
				// For example, a player at z 120 with Offset.z 50 puts the skybox at (0, 0, 170).
				// Offset.x and Offset.y are ignored.
				transform.position = new Vector3(0, 0, TargetTransform.position.z + Offset.z);
			}
		}

		#endregion

		#region TargetTransform
		
		/// <summary>
		/// Loads the target transform.
		/// </summary>
		protected virtual void LoadTargetTransform()
		{
			// TargetTransform keeps its old value when the player controller is missing or is not
			// a PlayerController.
			var playerController = GameManager.Instance.PlayerManager.PlayerController as PlayerController;
			if (playerController != null) {
				TargetTransform = playerController.transform;
			}
		}

		#endregion

	}
}

using UnityEngine;

namespace Eltanix
{
	/// <summary>
	/// Component that controlle the functional needs of the rustbuckt prop.
	/// </summary>
	public class Rustbucket : MonoBehaviour
	{
		/// <summary>
		/// Trigger reference for animation change.
		/// </summary>
		public const string TRIGGER_OPEN_DOOR = "OpenDoor";

		/// <summary>
		/// The Rustbucket door.
		/// </summary>
		public Transform Door;

		/// <summary>
		/// The player spawn location.
		/// </summary>
		public Transform PlayerSpawn;

		/// <summary>
		/// Indica si el player fue o no spawneado
		/// </summary>
		public bool PlayerSpawned;

		/// <summary>
		/// The rustbucket animator.
		/// </summary>
		public Animator Animator;

		/// <summary>
		/// The player the controller.
		/// </summary>
		protected Ben10PlayerController PlayerController;

		/// <summary>
		/// The position offset to look at.
		/// </summary>
		public Vector3 PositionOffsetToLookAt = Vector3.back * 10f;

		/// <summary>
		/// Occurs when on door opened.
		/// </summary>
		public static event System.Action<Rustbucket> OnDoorOpened;

		/// <summary>
		/// Opens the door.
		/// </summary>
		public virtual void OpenDoor()
		{
			if(Door != null && Animator != null)
			{
				//Open door from animation
				Animator.SetTrigger(TRIGGER_OPEN_DOOR);
			}
		}

		/// <summary>
		/// Shows the ben high for the cinematic of the level exit.
		/// </summary>
		public virtual void ShowBenHigh()
		{
			PlayerController = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController;

			// The flag makes this run once until AutoDestroy clears it, so the model is not added
			// twice.
			if(PlayerController != null && PlayerSpawned == false)
			{
				//Add ben high model
				TransformationManager transformationManager = PlayerController.GetComponent<TransformationManager>();

				transformationManager.InstantiateCharacter("BenHigh");
				PlayerSpawned = true;
			}
		}

		/// <summary>
		/// Repositions the player.
		/// </summary>
		public virtual void RepositionPlayer()
		{
			PlayerController = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController;

			if(PlayerController != null)
			{
				PlayerController.transform.position = PlayerSpawn.position;
                // The player faces the spawn point plus the offset; the default looks ten units
                // along the back direction.
                PlayerController.transform.LookAt(PlayerController.transform.position + PositionOffsetToLookAt);
			}
		}

		/// <summary>
		/// Raises the on door opend event.
		/// </summary>
		protected virtual void RaiseOnDoorOpened()
		{
			//Triggger Event when door was opened
			if(OnDoorOpened != null) OnDoorOpened(this);
		}

		/// <summary>
		/// Auto destroies the instance.
		/// </summary>
		public virtual void AutoDestroy()
		{
			PlayerSpawned = false;
			// The delay lets the exit sequence finish; DestroySelf is called by name, so renaming
			// it breaks the call.
			Invoke("DestroySelf", 5f);
		}

		/// <summary>
		/// Destroies self.
		/// </summary>
		protected virtual void DestroySelf()
		{
			Destroy(gameObject);
		}
	}
}

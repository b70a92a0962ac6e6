namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;

	/// <summary>
	/// Module object whose trigger collider fires a one-shot action when the player runs through it.
	/// The player's collision manager reports it with receiver type TRIGGER (2) and Ben10PlayerController
	/// calls LaunchTrigger; subclasses that must stay alive after firing (timers, Invoke, boss reads) skip the base call.
	/// </summary>
	public class TriggerModuleObject : ModuleObject
	{
		#region Data

		/// <summary>
		/// When set, the base LaunchTrigger switches the whole object off once it has fired.
		/// </summary>
		public bool DisableOnLaunch = true;

		public bool IsLaunched { get; protected set; }

		#endregion

		#region Unity calls

		protected override void Awake ()
		{
			base.Awake ();

			CollisionReceiverType = CollisionReceiver.Type.TRIGGER;
			IsLaunched = false;
		}

		#endregion

		#region TriggerModuleObject

		/// <summary>
		/// Marks the trigger as fired, turns its collider off so it cannot fire again, and hides the
		/// object when DisableOnLaunch is set.
		/// </summary>
		public virtual void LaunchTrigger ()
		{
			IsLaunched = true;

			if (Collider != null)
			{
				Collider.enabled = false;
			}

			if (DisableOnLaunch)
			{
				gameObject.SetActive (false);
			}
		}

		#endregion
	}
}

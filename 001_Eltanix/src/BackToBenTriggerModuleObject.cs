namespace Eltanix 
{
	using ElvaLia;

	/// <summary>
	/// Determines a specific action for the game 
	/// </summary>
	public class BackToBenTriggerModuleObject : TriggerModuleObject 
	{
		#region TriggerModuleObject
		
		public override void LaunchTrigger()
		{
			base.LaunchTrigger ();

			// Cuts the remaining transformation time to 0.1, so it ends almost at once.
			Ben10GameManager.Instance.TransformationManager.CurrentTransformationTime = 0.1f;
		}

		#endregion
	}
}

namespace Eltanix 
{
	using ElvaLia;

	/// <summary>
	/// Determines a specific action for the game depending of the type project
	/// </summary>
	public class LevelFinishedTriggerModuleObject : TriggerModuleObject 
	{
		#region TriggerModuleObject
		
		public override void LaunchTrigger()
		{
			base.LaunchTrigger ();

			// Completes the current level, passing null for the completion argument.
			Ben10GameManager.Instance.LevelCompleted (null);
		}
        
		#endregion
	}
}

/*
 * Starts the player running on launch. It first shows the in-game tap-to-run pop-up, unless the
 * current level is LVL_0001 to LVL_0005, LVL_0010 or LVL_0015. State 1 is set even when no level
 * id is known.
 */
namespace Eltanix 
{
	using ElvaLia;

	/// <summary>
	/// Determines a specific action for the game 
	/// </summary>
	public class StartToRunTriggerModuleObject : TriggerModuleObject 
	{
		#region TriggerModuleObject
		
		public override void LaunchTrigger()
		{
			base.LaunchTrigger ();

			string level = Ben10GameManager.Instance.GetCurrentLevelId();

			if(!string.IsNullOrEmpty(level))
			{
				if (!level.Equals("LVL_0001") && !level.Equals("LVL_0002") && !level.Equals("LVL_0003") && !level.Equals("LVL_0004") &&
				    		!level.Equals("LVL_0005") && !level.Equals("LVL_0010") && !level.Equals("LVL_0015")) {
					
					Ben10GameManager.Instance.PopUpManager.Show ((int)Ben10PopUpType.TapToRunInGame);
				}
			}

			Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.ChangeState (1);
		}
        
		#endregion
	}
}

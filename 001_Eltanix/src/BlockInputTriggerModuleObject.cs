/*
 * On launch, enables or disables the player's event listening according to InputsEnabled, but only
 * while the gameplay level is LVL_0001 or LVL_0002. In any other level, or with no level id, it
 * does nothing.
 */
namespace Eltanix 
{
	using ElvaLia;

	public class BlockInputTriggerModuleObject : TriggerModuleObject 
	{
		#region Data

		//Input enabled flag
		public bool InputsEnabled;

		#endregion

		public override void LaunchTrigger ()
		{
			base.LaunchTrigger ();

			string level = Ben10GameManager.Instance.CurrentGameplayGameMode.LevelIdToInit;

			if(!string.IsNullOrEmpty(level))
			{
				if (level.Equals("LVL_0001") || level.Equals("LVL_0002")) {
					if (InputsEnabled) {
						Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.RestoreListenEvent();
					} else {
						Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.DisableListenEvent();
					}
				}
			}
		}

	}
}

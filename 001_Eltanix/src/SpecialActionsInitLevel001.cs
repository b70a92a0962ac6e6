/*
 * At level start, finds the HUD object by name, hides its Omnitrix, and turns off the player's
 * Omnitrix model.
 */
using UnityEngine;

namespace Eltanix
{
	public class SpecialActionsInitLevel001 : SpecialActions 
	{
		public string OmnitrixHUDName = "UI_GameHUD";

		public override void StartLevelAction()
		{
			UIHUDGameplay SpecificHUD = GameObject.Find(OmnitrixHUDName).GetComponent<UIHUDGameplay>();
			if(SpecificHUD != null)
			{
				SpecificHUD.HideOmnitrix(true);
			}

			Ben10PlayerManager pm = Ben10GameManager.Instance.Ben10PlayerManager;
			pm.Ben10PlayerController.ActiveOmnitrixModel(false);
		}
	}
}

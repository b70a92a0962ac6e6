/*
 * When the level finishes, quits it through the game manager.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class SpecialActionsFinishLevel002 : SpecialActions
	{
	
		public override void FinishLevelAction()
		{
			Ben10GameManager.Instance.QuitLevel();
		}
	}
}

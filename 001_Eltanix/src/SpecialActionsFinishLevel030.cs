/*
 * On level finish, if NextLevelId is set, shows story cinematic CinematicId with the Menu mode
 * type and that level id; otherwise does nothing.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class SpecialActionsFinishLevel030 : SpecialActions
	{
		public string NextLevelId;
		public bool MustShowExperienceScreen;
		public bool MustGoToNextLevel;
		public string CinematicId = "UI_Cinematic_02";

		public override void FinishLevelAction()
		{
			if(!string.IsNullOrEmpty(NextLevelId))
			{
				Ben10StoryGameMode.ShowStoryScene(CinematicId, Ben10GameModeType.Menu, NextLevelId);
			}
		}
	}
}

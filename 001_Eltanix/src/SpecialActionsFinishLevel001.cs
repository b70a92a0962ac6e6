/*
 * On level finish, if NextLevelId is set, shows story cinematic CinematicId with the Gameplay mode
 * type and that level id; otherwise does nothing.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class SpecialActionsFinishLevel001 : SpecialActions 
	{
		public string NextLevelId;
		public bool MustShowExperienceScreen;
		public bool MustGoToNextLevel;
		public string CinematicId = "UI_Cinematic_01";

		public override void FinishLevelAction()
		{
			if(!string.IsNullOrEmpty(NextLevelId))
			{
				Ben10StoryGameMode.ShowStoryScene(CinematicId, Ben10GameModeType.Gameplay, NextLevelId);
			}
		}
	}
}

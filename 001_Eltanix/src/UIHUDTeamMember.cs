/*
 * Team-slot version of the alien HUD widget: after base setup it calls the avatar's experience
 * check with 0, and it loads the avatar sprite from CharacterAvatarManager by character id and
 * avatar type.
 */
using UnityEngine;
using ElvaLia;
using UnityEngine.UI;

namespace Eltanix {
	public class UIHUDTeamMember : UIHUDAlien {

		public int TeamMemberIndex;

		public override void InitControllers (bool forceLoad = false)
		{
			base.InitControllers (forceLoad);

			if (Avatar != null) {
				Avatar.CheckExperienceCompleted (0f);
			}
		}

		protected override Sprite LoadAvatarSprite ()
		{
			return CharacterAvatarManager.GetAvatar(CharacterDataId, AvatarType);
		}
	}
}

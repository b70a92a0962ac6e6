/*
 * Holds one character's avatar sprites by use, and GetSprite maps an avatar type to the matching
 * loadable sprite, loading it on demand. It returns null when that slot is unassigned or the type
 * has no case.
 */
using UnityEngine;

namespace Eltanix
{
	public class CharacterAvatarData : MonoBehaviour
	{
		/// <summary>
		/// Key CharacterAvatarManager uses to index this data; entries with an empty id are skipped
		/// there.
		/// </summary>
		public string CharacterId;

		public LoadableSprite TeamSelectionAvatar;
		public LoadableSprite TeamSelectionAvatarLittle;
		public LoadableSprite TransformationAvatar;
		public LoadableSprite HUDAvatar;

		public Sprite GetSprite(CharacterAvatarType type)
		{
			Sprite ret = null;

			switch(type)
			{
				case CharacterAvatarType.TeamSelection :
				{
					if (TeamSelectionAvatar != null)
					{
						ret = TeamSelectionAvatar.GetSprite();
					}

					break;
				}
				case CharacterAvatarType.TeamSelectionLittle :
				{
					if (TeamSelectionAvatarLittle != null)
					{
						ret = TeamSelectionAvatarLittle.GetSprite();
					}
					
					break;
				}
				case CharacterAvatarType.Transformation :
				{
					if (TransformationAvatar != null)
					{
						ret = TransformationAvatar.GetSprite();
					}

					break;
				}
				case CharacterAvatarType.HUD :
				{
					if (HUDAvatar != null)
					{
						ret = HUDAvatar.GetSprite();
					}

					break;
				}
			}

			return ret;
		}
	}
}

/*
 * Sets Avatar to the sprite the CharacterAvatarManager gives for CharacterId and AvatarType when
 * the controller is initialised.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    /// <summary>
    /// Portrait of Ben (character "Eltanix") taken from the CharacterAvatarManager for AvatarType.
    /// </summary>
    public class UIBenSkinAvatar : UIBaseController
    {
        public Image Avatar;
        public string CharacterId = "Eltanix";
        public CharacterAvatarType AvatarType = CharacterAvatarType.TeamSelection;

        public override void InitControllers(bool forceLoad = false)
        {
            CharacterAvatarManager avatarManager = Ben10GameManager.Instance.CharacterAvatarManager;

            // Both Avatar and the manager must exist. The manager's Init runs before each lookup.
            if (Avatar != null && avatarManager != null)
            {
                avatarManager.Init();
                Sprite sprite = avatarManager.GetAvatar(CharacterId, AvatarType);
                // When no sprite is found, the image keeps whatever sprite it already had.
                if (sprite != null)
                {
                    Avatar.sprite = sprite;
                }
            }
        }
    }
}

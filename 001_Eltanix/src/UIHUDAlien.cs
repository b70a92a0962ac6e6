/*
 * Shows one alien character in a HUD slot. Init takes the character and avatar managers from the
 * game manager, loads the level data and player data for CharacterDataId, then copies both into
 * the avatar and sets its sprite before the base Init runs. A character that the aliens config
 * lists as not allowed gets the lock sprite, and its button is disabled. In TeamSelectionLittle
 * mode, InitControllers dims the avatar if the character is already in the transformation
 * manager's team. The order in Init matters: the managers must be set before LoadCharacterData,
 * and the data must be loaded before LoadAvatarData copies it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ElvaLia.Plugins.Images;
using ElvaLia;

namespace Eltanix
{
    public class UIHUDAlien : UIBaseController
    {
        public string CharacterDataId;

        public UIAlienAvatar Avatar;

		public CharacterAvatarType AvatarType = CharacterAvatarType.TeamSelectionLittle;

		public Sprite AlienLockImage;
		public Button AlienButton;

        public CharacterLevelData CharacterLevelData
        {
            get;
            set;
        }

        public PlayerCharacterLevelData PlayerCharacterLevelData
        {
            get;
            set;
        }

        protected ElvaLia.CharacterManager CharacterManager;

		protected CharacterAvatarManager CharacterAvatarManager;


        public override void Init(bool forceLoad = false)
        {
            CharacterManager = Ben10GameManager.Instance.CharacterManager;
			CharacterAvatarManager = Ben10GameManager.Instance.CharacterAvatarManager;


            LoadCharacterData(forceLoad);

            LoadAvatarData(forceLoad);

            base.Init(forceLoad);
        }

		public override void InitControllers(bool forceLoad = false)
        {
            if (Avatar != null)
            {
                Avatar.Init(forceLoad);
            }

			if (AvatarType == CharacterAvatarType.TeamSelectionLittle) 
			{
				CheckAlienSelected();
			}
        }

		public virtual void LoadCharacterData (bool forceLoad = false)
		{
			CharacterLevelData = CharacterManager.GetActualLevelData (CharacterDataId);
			PlayerCharacterLevelData = CharacterManager.GetPlayerCharacterLevelData (CharacterDataId);
		}

		protected virtual Sprite LoadAvatarSprite ()
		{
			return CharacterAvatarManager.GetAvatar (CharacterDataId, AvatarType);
		}

		protected virtual void LoadAvatarData(bool forceLoad = false)
		{
			if (Avatar == null)
			{
				// If no avatar was assigned, a UIAlienAvatar is looked up in this game object's
				// hierarchy.
				Avatar = GameObjectUtils.GetComponentInHierarchy<UIAlienAvatar> (gameObject, true, false);
			}

			if (Avatar != null)
			{
				Avatar.CharacterLevelData = CharacterLevelData;
				Avatar.PlayerCharacterLevelData = PlayerCharacterLevelData;
                // Only ids missing from the not-allowed list get their own avatar sprite.
                if (!Ben10ConfigManager.Instance.AliensConfig.AliensNotAllowed().Contains(CharacterDataId))
                {
                    Avatar.SetSprite(LoadAvatarSprite());
                }
                else
                {
                    Avatar.SetSprite(AlienLockImage);
                    AlienButton.enabled = false;
                }
			}
		}

		public virtual void CheckAlienSelected ()
		{
			var value = 1f;

            // The team list is built on demand. If it is null, the transformation manager is first
            // initialised with true so that the Contains call below has a list to query.
            if (Ben10GameManager.Instance.TransformationManager.CharactersTeam == null)
            {
                Ben10GameManager.Instance.TransformationManager.Init(true);
            }


			if (Ben10GameManager.Instance.TransformationManager.CharactersTeam.Contains(CharacterDataId))
			{
				value = 0.4f;
			}

			// Only alpha changes and RGB is kept. Team members are drawn at 0.4 and all others at
			// full opacity 1.
			Avatar.Avatar.color = new Color(Avatar.Avatar.color.r, Avatar.Avatar.color.g,Avatar.Avatar.color.b, value);
		}
    }
}

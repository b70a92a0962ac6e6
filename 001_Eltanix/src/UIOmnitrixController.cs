/*
 * Loads the player's omnitrix state for one OmnitrixId and hands it to the avatar. Init takes the
 * omnitrix manager from the game manager and initialises it with true. It then reads the player's
 * omnitrix data, looks up the level data for the player's level and this id, copies both to the
 * avatar, and runs base Init.
 */
using UnityEngine;
using ElvaLia;
using UnityEngine.UI;

namespace Eltanix
{
	public class UIOmnitrixController : UIBaseController
	{
        public OmnitrixLevelData OmnitrixLevelData
        {
            get;
            set;
        }

        public PlayerOmnitrixData PlayerOmnitrixLevelData
        {
            get;
            set;
        }

		public OmnitrixManager OmnitrixManager;

        public UIOmnitrixAvatar OmnitrixAvatar;


		public string OmnitrixId;

		public Sprite OmnitrixAvatarSprite;

		public UIOmnitrixController ()
		{
		}

		public override void Init (bool forceLoad = false)
		{
            this.OmnitrixManager = Ben10GameManager.Instance.OmnitrixManager;

			if (OmnitrixManager != null)
			{
				OmnitrixManager.Init(true);
			}

            LoadOmnitrixData(forceLoad);

            LoadAvatarData(forceLoad);

			base.Init(forceLoad);
		}

		public override void InitControllers (bool forceLoad = false)
        {
            if (OmnitrixAvatar != null)
            {
                OmnitrixAvatar.Init(forceLoad);
            }
        }

        public virtual void LoadOmnitrixData(bool forceLoad = false)
        {
            PlayerOmnitrixLevelData = OmnitrixManager.GetPlayerOmnitrixLevelData();


            // If the player has no omnitrix data, OmnitrixLevelData keeps its previous value (null
            // on first load), and the avatar receives that value.
            if (PlayerOmnitrixLevelData != null)
            {
				OmnitrixLevelData = OmnitrixManager.GetLevelData(PlayerOmnitrixLevelData.Level, OmnitrixId);
            }
        }

        protected virtual void LoadAvatarData(bool forceLoad = false)
        {
            if (OmnitrixAvatar != null)
            {
                OmnitrixAvatar.OmnitrixLeveData = OmnitrixLevelData;
                OmnitrixAvatar.PlayerOmnitrixLevelData = PlayerOmnitrixLevelData;
            }
        }
	}
}

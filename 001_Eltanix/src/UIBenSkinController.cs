/*
 * Represents one skin entry in the skins UI: it holds a skin identifier and, when initialized,
 * passes the force-load flag on to its avatar if one is assigned.
 */
using UnityEngine;

namespace Eltanix
{
    public class UIBenSkinController : UIBaseController
    {
        public string SkinId;
        public UIBenSkinAvatar Avatar;

        #region Initialization Methods

        /// <summary>
        /// Only the avatar is initialized here, and a missing avatar is skipped without error.
        /// </summary>
        public override void InitControllers(bool forceLoad = false)
        {
            if (Avatar != null)
            {
                Avatar.Init(forceLoad);
            }
        }
        #endregion
        #region Buttons
        public void SelectSkin()
        {

        }

        #endregion

        #region protected Methods

        protected virtual void ChangePlayerSkin(string skinId)
        {

        }

        #endregion
    }
}

/*
 * Runs a skins window: it initializes its coin display and every listed skin entry, and on quit
 * reverts to the previous skin before closing as a pop-up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    public class UIBenSkinsController : UIWindowController
    {
        public UICoinsController CoinsController;
        public List<UIBenSkinController> Skins;

        #region Initialization Methods

        public override void InitControllers(bool forceLoad = false)
        {
            if (CoinsController != null)
            {
                CoinsController.Init(forceLoad);
            }

            // A null or empty list is skipped, and null entries are passed over, so an unassigned
            // slot in the list does not stop the other skins from initializing.
            if (Skins != null && Skins.Count > 0)
            {
                foreach (UIBenSkinController skin in Skins)
                {
                    if (skin != null)
                    {
                        skin.Init(forceLoad);
                    }
                }
            }
        }
        /// <summary>
        /// The previous skin is restored before ClosePopUp(false) runs, so the revert happens while
        /// the window is still open.
        /// </summary>
        public virtual void Quit()
        {
            ReturnToPreviousSkin();
            ClosePopUp(false);
        }
        #endregion
        #region Protected Methods
        protected virtual void ReturnToPreviousSkin()
        {

        }
        #endregion
    }
}

using UnityEngine;

namespace Eltanix
{
    public class UICreditsController : UIWindowController
    {
        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
        }

        /// <summary>
        /// Closes the credits pop-up, so the window below it comes back.
        /// </summary>
        public void BackButton()
        {
            ClosePopUp(false);
        }
    }
}

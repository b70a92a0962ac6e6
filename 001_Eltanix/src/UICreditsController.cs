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
        /// Closes the credits window with no follow-up callback.
        /// </summary>
        public void BackButton()
        {
            Close(false, null);
        }
    }
}

using ElvaLia.Plugins.UI;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// UIHUD scoreboard controller.
    /// </summary>
    public class UIHUDScoreboardController : UIBaseController
    {
        public UIScoreLiveController Score;
        public UICoinsController Coins;

        #region Init

        /// <summary>
        /// Initializes the components.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load the object.</param>
        public override void InitControllers(bool forceLoad = false)
        {
            // Both children are optional and start with the same force-load flag.
            if (Score != null)
            {
                Score.Init(forceLoad);
            }

            if (Coins != null)
            {
                Coins.Init(forceLoad);
            }
        }
        #endregion
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Gameplay HUD strip of the boosters in use this run: each icon is a child object named after a
    /// booster id, shown when the booster panel reports that booster used.
    /// </summary>
    public class UIBoosterController : UIBaseController
    {
        public List<GameObject> BoosterIcons;

        public override void BindEvents()
        {
            base.BindEvents();
            UIHUDBoostersController.OnBoosterUse += HandleOnBoosterUse;
        }

        public override void UnBindEvents()
        {
            UIHUDBoostersController.OnBoosterUse -= HandleOnBoosterUse;
            base.UnBindEvents();
        }

        /// <summary>
        /// A run starts with no booster in use.
        /// </summary>
        public override void InitControllers(bool forceLoad = false)
        {
            if (BoosterIcons != null)
            {
                foreach (GameObject icon in BoosterIcons)
                {
                    if (icon != null)
                    {
                        icon.SetActive(false);
                    }
                }
            }
        }

        protected virtual void HandleOnBoosterUse(string boosterId, bool inUse)
        {
            if (BoosterIcons != null)
            {
                foreach (GameObject icon in BoosterIcons)
                {
                    if (icon != null && icon.name == boosterId)
                    {
                        icon.SetActive(inUse);
                    }
                }
            }
        }
    }
}

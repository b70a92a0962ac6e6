/*
 * Adds a per-frame Update call but overrides UpdateAction with an empty body, so neither Update
 * nor the inherited LateUpdate changes the text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIScoreMultiplierLiveController : UIScoreMultiplierController, IUILiveController
    {
        protected virtual void Update()
        {
            UpdateAction(Time.deltaTime);
        }

        public override void UpdateAction(float deltaTime)
        {

        }
    }
}

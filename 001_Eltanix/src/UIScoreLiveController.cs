/*
 * Score label that polls every frame. Update passes the frame time to UpdateAction, which rewrites
 * the text only when the score changed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIScoreLiveController : UIScoreController, IUILiveController
    {
        protected virtual void Update()
        {
            UpdateAction(Time.deltaTime);
        }

        public virtual void UpdateAction(float deltaTime)
        {
            UpdateValue();
        }
    }
}

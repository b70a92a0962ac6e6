/*
 * Shows the current gameplay mode's real score multiplier as a percentage, refreshed each frame in
 * LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIScoreMultiplierController : UIBaseController, IUILiveController
    {
        public Text MultiplierText;

        public override void InitControllers(bool forceLoad = false)
        {
        }

        private void LateUpdate()
        {
            UpdateAction(Time.deltaTime);
        }

        public virtual void UpdateAction(float deltaTime)
        {
            // For example, a multiplier of 1.5 becomes 150 and is shown as 150%.
            float overallMultiplier = Ben10GameManager.Instance.CurrentGameplayGameMode.ScoreManager.GetRealScoreMultiplier() * 100;

            MultiplierText.text = overallMultiplier.ToString() + "%";
        }
    }
}

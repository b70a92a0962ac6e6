/*
 * Raises a static event when the tutorial's action is taken, then advances to the next step.
 */
using UnityEngine;
namespace Eltanix
{
    public class UITutorialImproveOmnitrix : UITutorial
    {
        public static event System.Action OnImproveOmnitrixTutorial;
        public override void TutorialAction()
        {
            if (OnImproveOmnitrixTutorial != null)
                OnImproveOmnitrixTutorial();
            NextStep();
        }
    }
}

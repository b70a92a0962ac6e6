/*
 * Raises a static event when its action is taken and, unlike the sibling windows, does not advance
 * the step itself.
 */
using UnityEngine;
namespace Eltanix
{
    public class UITutorialImproveAlien : UITutorial
    {
        public static event System.Action OnImproveAlienTutorial;
        public override void TutorialAction()
        {
            if (OnImproveAlienTutorial != null)
                OnImproveAlienTutorial();
        }
    }
}

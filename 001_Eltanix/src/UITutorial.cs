/*
 * Base tutorial window that shows a list of step objects one at a time and removes its own
 * component after the last one. Init activates the first step, and each NextStep hides the current
 * step and shows the next.
 */
using UnityEngine;
using System.Collections.Generic;
using Eltanix;
using UnityEngine.UI;

namespace Eltanix
{
    public class UITutorial : UIWindowController
    {	
		public Text								TutorialText;
		public List<GameObject>					TutorialsSteps;
		protected int							TutorialStepsCount;
		protected int							ActualStep;

        public override void BindEvents()
        {
            base.BindEvents();
        }
        public override void UnBindEvents()
        {
            base.UnBindEvents();
        }

        public override void Init(bool forceLoad = false)
        {
            Debug.LogError("[UITutorial] Initializing Tutorial: " + name + " -- " + TutorialText );
			if (TutorialsSteps != null && TutorialsSteps.Count > 0) 
			{
				TutorialStepsCount = TutorialsSteps.Count;
				ActualStep = 0;
				TutorialsSteps [ActualStep].gameObject.SetActive (true);
			}
        }
		public virtual void NextStep()
		{
			// Counts the remaining steps. With 3 steps, the third NextStep brings the count to 0
			// and calls FinishTutorial instead of showing a step.
			TutorialStepsCount--;
			TutorialsSteps[ActualStep].gameObject.SetActive(false);
			ActualStep ++;
			if( TutorialStepsCount > 0 )
			{
				TutorialsSteps[ActualStep].gameObject.SetActive(true);
			}
			else 
			{
				FinishTutorial();
			}
		}
		public virtual void FinishTutorial()
		{

			// Destroys only this component; the GameObject and its step objects remain.
			Destroy ( this );
		}

        public virtual void TutorialAction()
        {
        }
    }
}

/*
 * Booster tutorial window that pauses the game one second after Init. When its action is taken, it
 * raises static events at set steps for listeners elsewhere, then advances.
 */
using UnityEngine;
namespace Eltanix
{
    public class UITutorialBooster : UITutorial
    {
        public static event System.Action OnBoosterTutorialStart;
        public static event System.Action OnOpenBoosterTutorial;
        public static event System.Action<string> OnSelectBoosterTutorial;
        public static event System.Action OnSelectRunTutorial;
        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
            // Invoke calls the method by its name, so renaming PauseGameForTutorial breaks this
            // delayed pause.
            Invoke("PauseGameForTutorial", 1.0f);
        }

        /// <summary>
        /// Pauses the game with a delay for initialization.
        /// </summary>
        public void PauseGameForTutorial()
        {
            if (OnBoosterTutorialStart != null)
                OnBoosterTutorialStart();

            Debug.LogError("[TUTORIALBOOSTER] PAUSING");
            Ben10GameManager.Instance.PauseGame(true);
        }

        public override void TutorialAction()
        {
            // Only steps 0, 4 and 5 raise an event, with step 4 passing "CoinMagnet"; every step
            // then advances.
            switch (ActualStep)
            {
                case 0:
                    if (OnOpenBoosterTutorial != null)
                        OnOpenBoosterTutorial();
                    break;
                case 4:
                    if (OnSelectBoosterTutorial != null)
                        OnSelectBoosterTutorial("CoinMagnet");
                    break;
                case 5:
                    if (OnSelectRunTutorial != null)
                        OnSelectRunTutorial();
                    break;
            }
            NextStep();
        }

    }
}

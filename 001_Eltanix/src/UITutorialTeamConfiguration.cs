using System;

namespace Eltanix
{
    /// <summary>
    /// Team selection tutorial: its step buttons select an alien or an item through the same
    /// handlers as the team selection window, then move on to the next step.
    /// </summary>
    public class UITutorialTeamConfiguration : UITutorial
    {
        public static event Action<string> OnSelectAlienTutorial;
        public static event Action<string> OnSelectItemTutorial;

        /// <summary>
        /// Button handler with the alien id to put in the selected team slot.
        /// </summary>
        public virtual void SelectAlien(string alienId)
        {
            if (OnSelectAlienTutorial != null)
            {
                OnSelectAlienTutorial(alienId);
            }
            NextStep();
        }

        /// <summary>
        /// Button handler with the item id to equip on the selected alien.
        /// </summary>
        public virtual void SelectItem(string itemId)
        {
            if (OnSelectItemTutorial != null)
            {
                OnSelectItemTutorial(itemId);
            }
            NextStep();
        }
    }
}

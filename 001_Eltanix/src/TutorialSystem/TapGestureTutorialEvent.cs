namespace Eltanix.TutorialSystem
{
    using ElvaLia;

    /// <summary>
    /// Handling the tutorial for the attack and use gear event that is shared within all the game.
    /// </summary>
    public class TapGestureTutorialEvent : GestureTutorialEvent
    {
        /// <summary>
        /// This Event manage the TutorialEvent when the event is TapEvent.
        /// </summary>
        public override void OnTap()
        {
            // The tap is passed straight to the first active state, so attacks and gear work while
            // normal input is blocked.
            GameManager.Instance.PlayerManager.PlayerController.ActiveStates[0].OnTap();
            EndEvent();
        }
    }
}

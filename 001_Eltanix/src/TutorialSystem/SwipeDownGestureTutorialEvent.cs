namespace Eltanix.TutorialSystem
{
    using ElvaLia;

    /// <summary>
    /// Tutorial event for the swipe down gesture.
    /// </summary>
    public class SwipeDownGestureTutorialEvent : GestureTutorialEvent
    {
        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeDownEvent.
        /// </summary>
        public override void OnSwipeDown()
        {
            // The roll is applied to the first active state directly, because the player's own
            // input listeners may be blocked during the tutorial pause.
            GameManager.Instance.PlayerManager.PlayerController.ActiveStates[0].OnRoll();
            EndEvent();
        }
    }
}

namespace Eltanix.TutorialSystem
{
    using ElvaLia;

    /// <summary>
    /// Tutorial event for the swipe up gesture.
    /// </summary>
    public class SwipeUpGestureTutorialEvent : GestureTutorialEvent
    {
        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeUpEvent.
        /// </summary>
        public override void OnSwipeUp()
        {
            // The jump goes straight to the first active state, so it happens even while normal
            // input is blocked.
            GameManager.Instance.PlayerManager.PlayerController.ActiveStates[0].OnJump();
            EndEvent();
        }
    }
}

namespace Eltanix.TutorialSystem
{
    using ElvaLia;

    /// <summary>
    /// Tutorial event for the swipe left gesture.
    /// </summary>
    public class SwipeLeftGestureTutorialEvent : GestureTutorialEvent
    {
        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeLeftEvent.
        /// </summary>
        public override void OnSwipeLeft()
        {
            // The lane change goes straight to the first active state, so the move happens even
            // while normal input is blocked.
            GameManager.Instance.PlayerManager.PlayerController.ActiveStates[0].OnChangeLane(ChangeLaneDirection.Left);
            EndEvent();
        }
    }
}

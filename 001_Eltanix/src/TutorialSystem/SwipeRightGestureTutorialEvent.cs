namespace Eltanix.TutorialSystem
{
    using ElvaLia;

    /// <summary>
    /// Tutorial event for the swipe right gesture.
    /// </summary>
    public class SwipeRightGestureTutorialEvent : GestureTutorialEvent
    {
        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeRightEvent.
        /// </summary>
        public override void OnSwipeRight()
        {
            // The lane change goes straight to the first active state, so the move happens even
            // while normal input is blocked.
            GameManager.Instance.PlayerManager.PlayerController.ActiveStates[0].OnChangeLane(ChangeLaneDirection.Right);
            EndEvent();
        }
    }
}

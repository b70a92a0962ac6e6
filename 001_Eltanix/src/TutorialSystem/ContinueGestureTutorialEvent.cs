namespace Eltanix.TutorialSystem
{
    using UnityEngine;

    /// <summary>
    /// Tutorial event that continues on any gesture or after a delay.
    /// </summary>
    public class ContinueGestureTutorialEvent : GestureTutorialEvent
    {
        /// <summary>
        /// The DisableTime.
        /// </summary>
        public float DisableTime = 2.0f;

        /// <summary>
        /// Ends the event once the disable time runs out.
        /// </summary>
        public virtual void Update()
        {
            // Each instance is created from a prefab, so the countdown starts fresh for every
            // step.
            this.DisableTime -= Time.deltaTime;
            if (this.DisableTime <= 0)
            {
                // Update keeps running after EndEvent until Destroy takes effect at the end of the
                // frame, so a gesture on the same frame can advance the step twice.
                this.EndEvent();
            }
        }

        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeDownEvent.
        /// </summary>
        public override void OnSwipeDown()
        {
            this.EndEvent();
        }

        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeLeftEvent.
        /// </summary>
        public override void OnSwipeLeft()
        {
		    this.EndEvent();
        }

        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeUpEvent.
        /// </summary>
        public override void OnSwipeUp()
        {
		    this.EndEvent();
        }

        /// <summary>
        /// This Event manage the TutorialEvent when the event is SwipeRightEvent.
        /// </summary>
        public override void OnSwipeRight()
        {
		    this.EndEvent();
        }

        /// <summary>
        /// This Event manage the TutorialEvent when the event is TapEvent.
        /// </summary>
        public override void OnTap()
        {
            this.EndEvent();
        }
    }
}

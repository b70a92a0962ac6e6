namespace Eltanix.TutorialSystem
{
    using UnityEngine;

    /// <summary>
    /// Base class to manage the Tutorial gesture events..
    /// </summary>
    public class GestureTutorialEvent : MonoBehaviour
    {
        /// <summary>
        /// The identifier of the event.
        /// </summary>
        public TutorialGestureEnum Id;

        public bool ShowArrows;

        /// <summary>
        /// Parent TutorialGameEvent that is populated with the Tutorial information.
        /// </summary>
        protected GameTutorialEvent Event;

        /// <summary>
        /// Init this instance.
        /// </summary>
        public virtual void Init(GameTutorialEvent parentEvent = null)
        {
            // Event is set only once, so a later parent passed to Init is ignored.
            if (Event == null)
            {
                if (parentEvent == null)
                {
                    // Without a parent, the controller is searched for in the hierarchy, and the
                    // result may be null, in which case no arrow is shown.
                    Event = ElvaLia.GameObjectUtils.GetComponentInHierarchy<GameTutorialEvent>(gameObject, false, true);
                }
                else
                {
                    Event = parentEvent;
                }
            }
            StartEvent();
            ShowArrow();
        }

        /// <summary>
        /// Sets the necessary events until this GUI is enabled.
        /// </summary>
        protected virtual void OnEnable()
        {
            BindEvents();
        }

        /// <summary>
        /// Restores the events until this GUI is disabled.
        /// </summary>
        protected virtual void OnDisable()
        {
            UnBindEvents();
        }

        /// <summary>
        /// Binds to events.
        /// </summary>
        protected virtual void BindEvents()
        {
        }

        /// <summary>
        /// Unbinds from events.
        /// </summary>
        protected virtual void UnBindEvents()
        {
        }

        /// <summary>
        /// This Event manage the TutorialEvent when the event is TapEvent.
        /// </summary>
        public virtual void OnTap()
        {
        }

        /// <summary>
        /// Manage the OnSwipeDown InputEventArgs
        /// </summary>
        public virtual void OnSwipeDown()
        {
        }

        /// <summary>
        /// Manage the OnSwipeUp InputEventArgs
        /// </summary>
        public virtual void OnSwipeUp()
        {
        }

        /// <summary>
        /// Manage the OnSwipeRight InputEventArgs
        /// </summary>
        public virtual void OnSwipeRight()
        {
        }

        /// <summary>
        /// Manage the OnSwipeLeft InputEventArgs
        /// </summary>
        public virtual void OnSwipeLeft()
        {
        }

        /// <summary>
        /// Called when the event starts.
        /// </summary>
        public virtual void StartEvent()
        {
        }

        /// <summary>
        /// On end event also is called the NextStep method into the ParentTutorialEvent that allows to manage the Steps of the tutorial.
        /// </summary>
        public virtual void EndEvent()
        {
		    // This advances the tutorial held by TutorialManager rather than Event, so both must
		    // refer to the same controller.
		    TutorialManager.Instance.ActualTutorial.NextStep();
        }

        /// <summary>
        /// Gets the Event.
        /// </summary>
        /// <returns>The event.</returns>
        public virtual GameTutorialEvent GetEvent()
        {
            return Event;
        }

        /// <summary>
        /// Shows the arrow for the swipe gestures.
        /// </summary>
        protected virtual void ShowArrow()
        {
            if (Event != null)
            {
                Event.ShowArrow(this.Id);
            }
        }
    }
}

using System;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// One page of a story. Shown by the StoryManager, it finishes on a tap (InputManager.Tap) or on
    /// its Next button once MinShowTime has passed. OnPageShowed is raised for every page; OnPageFinished
    /// only when the last page of the story is finished, since the story game mode leaves the scene on it.
    /// </summary>
    public class StoryPage : MonoBehaviour
    {
        public static event Action<StoryPage> OnPageShowed;
        public static event Action<StoryPage> OnPageFinished;

        /// <summary>
        /// Taps before this many seconds are ignored, so a page cannot be skipped by accident.
        /// </summary>
        public float MinShowTime = 0.5f;

        public bool IsLastPage { get; set; }
        public bool IsShowed { get; protected set; }

        protected float ShowedTime;
        protected Action<StoryPage> FinishedCallback;

        /// <summary>
        /// Activates the page; the callback tells the manager when it is done.
        /// </summary>
        public virtual void Show(Action<StoryPage> finishedCallback = null)
        {
            FinishedCallback = finishedCallback;
            ShowedTime = 0f;
            gameObject.SetActive(true);

            if (!IsShowed)
            {
                IsShowed = true;
                InputManager.Tap += HandleOnTap;
            }

            if (OnPageShowed != null)
            {
                OnPageShowed(this);
            }
        }

        /// <summary>
        /// Button handler; finishes the page. The last page stays on screen while the next scene loads.
        /// </summary>
        public virtual void Next()
        {
            if (!IsShowed || ShowedTime < MinShowTime)
            {
                return;
            }

            IsShowed = false;
            InputManager.Tap -= HandleOnTap;

            if (!IsLastPage)
            {
                gameObject.SetActive(false);
            }

            if (IsLastPage && OnPageFinished != null)
            {
                OnPageFinished(this);
            }

            if (FinishedCallback != null)
            {
                FinishedCallback(this);
            }
        }

        protected virtual void Update()
        {
            if (IsShowed)
            {
                ShowedTime += Time.deltaTime;
            }
        }

        protected virtual void OnDestroy()
        {
            InputManager.Tap -= HandleOnTap;
        }

        protected virtual void HandleOnTap(InputEventArgs eventArgs)
        {
            Next();
        }
    }
}

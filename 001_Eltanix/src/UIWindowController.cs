/*
 * Base for UI windows and pop-ups. Open and Close show or hide the window through its Animator's
 * open/close triggers or by toggling GameObjects, then call the supplied callback immediately.
 * Pop-ups are driven through the game manager's PopUpManager and the window's UIWindowManager.
 * ShowPopUp records whether this window should wait, HandleOnPopUpShowed opens it when its pop-up
 * type comes up, and ClosePopUp dismisses it. When there is an animator, the dismiss is deferred
 * to the window manager's animation-finished callback.
 */
using SmartLocalization;
using System;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using Animator = UnityEngine.Animator;
using Vectrosity;

namespace Eltanix
{
    public abstract class UIWindowController : UIBaseController
    {
        public const string TRIGGER_NAME_OPEN = "open";
        public const string TRIGGER_NAME_CLOSE = "close";
        public string OpenTriggerName = TRIGGER_NAME_OPEN;
        public string CloseTriggerName = TRIGGER_NAME_CLOSE;
        /// <summary>
        /// When false, BackButtonPressed never closes this window.
        /// </summary>
        public bool IsAffectedByBackButton = true;
        public UnityEngine.Animator Animator;
        public UIWindowManager WindowManager;
        /// <summary>
        /// Set by ShowPopUp when the previous pop-up is kept; the next matching HandleOnPopUpShowed
        /// consumes it and skips one Open.
        /// </summary>
        public bool IsWaitingForOtherPopUpDismiss;

        public override void Init(bool forceLoad = false)
        {
            if (WindowManager == null)
            {
                // The window manager and animator are looked up in the hierarchy only when not
                // assigned, and before base.Init runs.
                WindowManager = gameObject.GetComponentInHierarchy<UIWindowManager>(true, true);
            }
            if (Animator == null)
            {
                    Animator = gameObject.GetComponentInHierarchy<Animator>(true, false);
            }

            base.Init(forceLoad);
        }

        public override void InitControllers(bool forceLoad = false)
        {
        }

        /// <summary>
        /// Function to open this window, it can be used with or without callbacks.
        /// </summary>
        /// <param name="instantAction">Not used when opening.</param>
        /// <param name="openedCallback">The callback raised once the window has been opened.</param>
        public virtual void Open(bool instantAction = false, Action<UIWindowController> openedCallback = null)
        {
            // With an open trigger the animation is expected to reveal the window; the
            // Animator's GameObject is activated first in case Hide turned it off.
            if (Animator != null && !string.IsNullOrEmpty(OpenTriggerName))
            {
                Animator.gameObject.SetActive(true);
                Animator.enabled = true;
                Animator.SetTrigger(OpenTriggerName);
            }
            else
            if (Animator != null)
            {
                // Without an open trigger, the animator's object is just activated and no
                // animation is started.
                Animator.enabled = true;
                Animator.gameObject.SetActive(true);
            }
            else
            {
                // Without an animator, the window's own object is shown.
                gameObject.SetActive(true);
            }
            // Raised right after the open starts, not when an animation finishes.
            RaiseOpenCallback(openedCallback);
        }

        /// <summary>
        /// Function to close this window, it can be used with or without callbacks.
        /// </summary>
        /// <param name="instantAction">If true, the window is hidden at once, otherwise the close Animation is triggered when there is one.</param>
        /// <param name="closedCallback">The callback raised once the window has been closed.</param>
        public virtual void Close(bool instantAction = false, Action<UIWindowController> closedCallback = null)
        {
            // instantAction skips the close animation and hides the window at once.
            if (instantAction)
            {
                Hide();
            }
            else
            if (Animator != null && !string.IsNullOrEmpty(CloseTriggerName))
            {
                Animator.enabled = true;
                // The window is not hidden here and is left to the close animation, yet the
                // callback below still runs right away.
                Animator.SetTrigger(CloseTriggerName);
            }
            else
            {
                Hide();
            }
            RaiseCloseCallback(closedCallback);
        }

        public virtual void ShowPopUp(int popUpId, bool dismissPrevious = false)
        {
            // Keeping the previous pop-up means this window waits instead of opening on the next
            // matching show event.
            IsWaitingForOtherPopUpDismiss = !dismissPrevious;
            Ben10GameManager.Instance.PopUpManager.Show(popUpId, dismissPrevious);
        }

        public virtual void ClosePopUp(bool clearQueue = false)
        {
            if (WindowManager != null)
            {
                WindowManager.ClosePopUp();
                if (Animator != null)
                {
                    // With an animator, the dismiss waits for the window manager's
                    // animation-finished callback, replacing any callback set earlier.
                    WindowManager.AnimationFinishedCallback = ((uimanager) =>
                    {
                        WindowManager.Dismiss(clearQueue);
                    });
                }
                else
                {
                    WindowManager.Dismiss(clearQueue);
                }
            }
            else
            {
                bool instant = Animator == null || !string.IsNullOrEmpty(CloseTriggerName);
                Close(instant, (uiWindowController) => {
                    if (WindowManager != null)
                    {
                        WindowManager.Dismiss(clearQueue);
                    }
                });
            }
        }

        public virtual void BackButtonPressed(bool thereArePopUpsInQueue)
        {
            if (thereArePopUpsInQueue && this.IsAffectedByBackButton)
            {
                // Closes without clearing the queue, so the pop-ups waiting behind this one
                // remain.
                this.ClosePopUp(false);
            }
        }

        public virtual void Hide()
        {
            if (Animator != null && Animator.gameObject != null)
            {
                // Hiding the animator's object rather than this one is why Open reactivates that
                // object first.
                Animator.gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        protected virtual void RaiseOpenCallback(Action<UIWindowController> callback)
        {
            RaiseCallback(callback);
        }

        protected virtual void RaiseCloseCallback(Action<UIWindowController> callback)
        {
            RaiseCallback(callback);
        }

        protected virtual void RaiseCallback(Action<UIWindowController> callback)
        {
            // Null callbacks are ignored; both open and close callbacks pass through here with
            // this window as the argument.
            if (callback != null)
            {
                callback(this);
            }
        }

        public virtual void HandleOnPopUpDismissed(UIManager uiManager)
        {
        }

        public virtual void HandleOnPopUpShowed(UIManager uiManager)
        {
            // Reacts only to shows of this window manager's pop-up type.
            if (uiManager != null && WindowManager != null && uiManager.PopUpType == WindowManager.PopUpType)
            {
                if (!IsWaitingForOtherPopUpDismiss)
                {
                    Open();
                }
                else
                {
                    // The skipped show clears the flag, so the next matching show opens the
                    // window.
                    IsWaitingForOtherPopUpDismiss = false;
                }
            }
        }
    }
}

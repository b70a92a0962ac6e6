using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Root of a window on the pop-up stack. The UIWindowControllers below it find it as their
	/// WindowManager: it closes and dismisses their pop-up, and tells them which pop-ups are
	/// shown or dismissed while it is active.
	/// </summary>
	public class UIWindowManager : UIManager
	{
		/// <summary>
		/// Called once the close started by ClosePopUp has finished.
		/// </summary>
		public Action<UIManager> AnimationFinishedCallback;

		#region Unity Methods

		protected virtual void OnEnable()
		{
			ElvaLia.PopUpManager.OnPopUpShowed += HandleOnPopUpShowed;
			ElvaLia.PopUpManager.OnPopUpDismissed += HandleOnPopUpDismissed;
		}

		protected virtual void OnDisable()
		{
			ElvaLia.PopUpManager.OnPopUpShowed -= HandleOnPopUpShowed;
			ElvaLia.PopUpManager.OnPopUpDismissed -= HandleOnPopUpDismissed;
		}

		#endregion

		#region Pop-Up Methods

		public virtual void ShowPopUp(int popUpId, bool dismissPrevious = false)
		{
			Ben10GameManager.Instance.PopUpManager.Show(popUpId, dismissPrevious);
		}

		/// <summary>
		/// Starts the close of the window (its Animator's close trigger when it has one). The
		/// finished callback runs on the next frame, so a callback set just after this call is
		/// the one raised.
		/// </summary>
		public virtual void ClosePopUp()
		{
			Animator animator = GetComponent<Animator>();

			if (animator != null)
			{
				animator.enabled = true;
				animator.SetTrigger(UIWindowController.TRIGGER_NAME_CLOSE);
			}

			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(RaiseAnimationFinishedNextFrame());
			}
			else
			{
				RaiseAnimationFinished();
			}
		}

		/// <summary>
		/// Takes this window off the pop-up stack; clearQueue dismisses every other pop-up too.
		/// </summary>
		public virtual void Dismiss(bool clearQueue)
		{
			AnimationFinishedCallback = null;
			Ben10GameManager.Instance.PopUpManager.Dismiss(this, clearQueue);
		}

		#endregion

		#region Event Handling

		protected virtual IEnumerator RaiseAnimationFinishedNextFrame()
		{
			yield return null;

			RaiseAnimationFinished();
		}

		protected virtual void RaiseAnimationFinished()
		{
			Action<UIManager> callback = AnimationFinishedCallback;
			AnimationFinishedCallback = null;

			if (callback != null)
			{
				callback(this);
			}
		}

		protected virtual void HandleOnPopUpShowed(UIManager popUp)
		{
			foreach (UIWindowController window in GetWindows())
			{
				window.HandleOnPopUpShowed(popUp);
			}
		}

		protected virtual void HandleOnPopUpDismissed(UIManager popUp)
		{
			foreach (UIWindowController window in GetWindows())
			{
				window.HandleOnPopUpDismissed(popUp);
			}
		}

		/// <summary>
		/// The windows below this object (hidden ones too) that use it as their manager.
		/// </summary>
		protected virtual List<UIWindowController> GetWindows()
		{
			List<UIWindowController> windows = new List<UIWindowController>();

			foreach (UIWindowController window in GetComponentsInChildren<UIWindowController>(true))
			{
				if (window.WindowManager == this)
				{
					windows.Add(window);
				}
			}

			return windows;
		}

		#endregion
	}
}

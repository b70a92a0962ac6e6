/*
 * One animated menu tab tied to a single page of a ScrollSnap. It fires its select or deselect
 * animator trigger as its active state changes. It follows page moves on its own scroll, becoming
 * selected when the page equals PageIndex. It also deselects when the menu controller reports
 * closing while this tab is active. The page event is static and shared, so moves from other
 * ScrollSnap instances are filtered out.
 */
using UnityEngine;
using System;
using UnityEngine.UI.Extensions;

namespace Eltanix
{
	public class UIHUDMenuButtonController : UIWindowController 
	{
		public ScrollSnap Scroll;

		public int PageIndex;

		public string SelectTriggerName = "Selected";
		public string DeselectTriggerName = "Unselected";

		protected bool IsActive;

		public UIHUDMenuButtonController ()
		{

		}

		public override void InitControllers (bool forceLoad = false)
		{

		}

        public override void BindEvents()
        {
            base.BindEvents();

            ScrollSnap.OnPageMoved += HandleOnPageMoved;

			UIHUDMenuController.OnMenuClosed += HandleOnMenuClosed;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();

            ScrollSnap.OnPageMoved -= HandleOnPageMoved;
            UIHUDMenuController.OnMenuClosed -= HandleOnMenuClosed;
        }

		/// <summary>
		/// Plain Select toggles, so a second call on an active tab deselects it. With forceSelect,
		/// an active tab stays selected and no trigger is replayed.
		/// </summary>
		public void Select(bool forceSelect = false)
		{
			if (!IsActive)
			{
				IsActive = true;

				if (Animator != null)
				{
					// The animator is enabled before the trigger is set so that a disabled
					// animator still plays the transition.
					Animator.enabled = true;
					Animator.SetTrigger(SelectTriggerName);
				}
			}

			else if(!forceSelect)
			{
				Deselect();
			}
		}

		public void Deselect(bool forceDeselect = false)
		{
			// forceDeselect replays the deselect trigger even when the tab is already inactive.
			if (IsActive || forceDeselect)
			{
				IsActive = false;

				if (Animator != null)
				{
					Animator.enabled = true;
					Animator.SetTrigger(DeselectTriggerName);
				}
			}
		}
			

		protected virtual void HandleOnPageMoved(ScrollSnap scroll, int page)
		{
			if (Scroll != null && Scroll.Equals(scroll))
			{
				if (page == PageIndex)
				{
					Select(true);
				}

				else
				{
					Deselect();
				}
			}
		}
			

		protected virtual void HandleOnMenuClosed(UIHUDMenuController controller)
		{
			if (controller != null && !controller.IsShowed && IsActive)
			{
				Deselect();
			}
		}
	}
}

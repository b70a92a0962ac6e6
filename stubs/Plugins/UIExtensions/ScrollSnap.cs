// Stand-in for the Unity UI Extensions ScrollSnap (locally extended with OnPageMoved): pages of a menu, one shown at a time; there is no scroll view to animate.
using System;
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// Snaps a paged view to one page. Every page change is announced through the static events, which all
	/// ScrollSnaps share (listeners compare the sender).
	/// </summary>
	public class ScrollSnap : MonoBehaviour
	{
		/// <summary>
		/// Raised with the new page index when a ScrollSnap settles on a page.
		/// </summary>
		public static event Action<int> onPageChange;

		/// <summary>
		/// Raised with the ScrollSnap and the page it settled on.
		/// </summary>
		public static event Action<ScrollSnap, int> OnPageMoved;

		/// <summary>
		/// Page shown when the component starts.
		/// </summary>
		public int startingPageIndex;

		protected virtual void Start()
		{
			ChangePage(startingPageIndex, true);
		}

		/// <summary>
		/// Moves to a page. immediate means without the scrolling animation; as nothing is drawn here the page is
		/// reached at once either way. The events are raised even when the page is the current one, so listeners
		/// re-sync (e.g. a tab button is selected when its menu opens on the current page).
		/// </summary>
		public void ChangePage(int page, bool immediate)
		{
			if (page < 0)
			{
				return;
			}
			if (onPageChange != null)
			{
				onPageChange(page);
			}
			if (OnPageMoved != null)
			{
				OnPageMoved(this, page);
			}
		}
	}
}

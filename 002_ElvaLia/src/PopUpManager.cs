using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Stack of the shown pop-up windows. Only the top one is visible: showing a new pop-up
	/// dismisses or hides the current one, and dismissing the top one shows the one below again.
	/// The game says where the window of each id lives.
	/// </summary>
	public abstract class PopUpManager : MonoBehaviour
	{
		#region TYPES

		/// <summary>
		/// Pop-ups the framework names; the values are the numbers of Eltanix.Ben10PopUpType.
		/// </summary>
		public enum PopUps
		{
			LEVEL_COMPLETE = 3,
			IN_GAME_MENU = 7,
			REWARD = 20
		}

		#endregion

		#region GLOBAL EVENTS

		public static event Action<UIManager> OnPopUpShowed;

		/// <summary>
		/// Raised after the pop-up has left the stack, so GetPreviousPopUp already returns the
		/// one below it.
		/// </summary>
		public static event Action<UIManager> OnPopUpDismissed;

		#endregion

		#region PROPERTIES

		public bool IsInitialized { get; protected set; }

		#endregion

		#region CLASS MEMBERS

		/// <summary>
		/// Shown pop-ups, the last one on top.
		/// </summary>
		protected List<UIManager> PopUpStack = new List<UIManager>();

		/// <summary>
		/// Window prefabs already loaded, by resource path.
		/// </summary>
		protected Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>();

		#endregion

		#region BASIC

		/// <summary>
		/// A forced init drops every pop-up still on the stack.
		/// </summary>
		public virtual void Init(bool forceLoad = false)
		{
			if (!IsInitialized || forceLoad)
			{
				ClearStack();
				IsInitialized = true;
			}
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Shows the window of the given id on top of the stack. The current top pop-up is
		/// dismissed when dismissPrevious is set, otherwise it is hidden until this one is dismissed.
		/// </summary>
		/// <returns>The shown window, or null when the id has no window.</returns>
		public virtual UIManager Show(int id, bool dismissPrevious = false)
		{
			UIManager previous = GetPreviousPopUp();
			UIManager popUp = CreatePopUp(id);

			if (popUp == null)
			{
				Debug.LogWarning("[PopUpManager] No window for pop-up " + id);
				return null;
			}

			popUp.PopUpType = id;

			if (previous != null)
			{
				if (dismissPrevious)
				{
					PopUpStack.Remove(previous);
				}
				else
				{
					previous.gameObject.SetActive(false);
				}
			}

			PopUpStack.Add(popUp);

			// The dismissed event goes out after the new pop-up is on the stack, so listeners do
			// not see an empty stack in between.
			if (previous != null && dismissPrevious)
			{
				RaiseOnPopUpDismissed(previous);
				Destroy(previous.gameObject);
			}

			popUp.gameObject.SetActive(true);
			RaiseOnPopUpShowed(popUp);

			return popUp;
		}

		/// <summary>
		/// Removes the pop-up from the stack and destroys it. With clearQueue every other pop-up
		/// goes too; otherwise the one below is shown again when the dismissed one was on top.
		/// </summary>
		public virtual void Dismiss(UIManager popUp, bool clearQueue = false)
		{
			if (popUp == null || !PopUpStack.Contains(popUp))
			{
				return;
			}

			bool wasOnTop = popUp == GetPreviousPopUp();
			List<UIManager> dismissed = new List<UIManager>();

			PopUpStack.Remove(popUp);
			dismissed.Add(popUp);

			if (clearQueue)
			{
				for (int i = PopUpStack.Count - 1; i >= 0; i--)
				{
					dismissed.Add(PopUpStack[i]);
				}
				PopUpStack.Clear();
			}

			// The window below is back before the dismissed event, so it hears the pop-up it opened close.
			UIManager below = GetPreviousPopUp();

			if (wasOnTop && below != null)
			{
				below.gameObject.SetActive(true);
			}

			foreach (UIManager each in dismissed)
			{
				if (each != null)
				{
					RaiseOnPopUpDismissed(each);
					Destroy(each.gameObject);
				}
			}

			if (wasOnTop && below != null)
			{
				RaiseOnPopUpShowed(below);
			}
		}

		/// <summary>
		/// The pop-up on top of the stack, or null when none is shown.
		/// </summary>
		public virtual UIManager GetPreviousPopUp()
		{
			PopUpStack.RemoveAll((popUp) => popUp == null);

			return PopUpStack.Count > 0 ? PopUpStack[PopUpStack.Count - 1] : null;
		}

		/// <summary>
		/// Destroys every pop-up (without dismissed events) and forgets the loaded prefabs, so
		/// their memory can be released.
		/// </summary>
		public virtual void ClearCache()
		{
			ClearStack();
			PrefabCache.Clear();
		}

		protected virtual void ClearStack()
		{
			foreach (UIManager popUp in PopUpStack)
			{
				if (popUp != null)
				{
					Destroy(popUp.gameObject);
				}
			}
			PopUpStack.Clear();
		}

		/// <summary>
		/// Loads (once) the prefab of the id, instantiates it under this manager and returns its
		/// root UIManager, adding one when the prefab has none.
		/// </summary>
		protected virtual UIManager CreatePopUp(int id)
		{
			string path = GetPopUpPath(id);

			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			GameObject prefab;

			if (!PrefabCache.TryGetValue(path, out prefab) || prefab == null)
			{
				prefab = Resources.Load<GameObject>(path);
				PrefabCache[path] = prefab;
			}

			if (prefab == null)
			{
				return null;
			}

			GameObject window = Instantiate<GameObject>(prefab);
			window.transform.SetParent(transform);

			UIManager popUp = window.GetComponent<UIManager>();

			if (popUp == null)
			{
				popUp = AddUIManager(window);
			}

			popUp.PopUpType = id;

			return popUp;
		}

		/// <summary>
		/// Resource path of the window prefab of a pop-up id.
		/// </summary>
		protected abstract string GetPopUpPath(int id);

		protected virtual UIManager AddUIManager(GameObject window)
		{
			return window.AddComponent<UIManager>();
		}

		#endregion

		#region EVENTS HANDLERS

		protected virtual void RaiseOnPopUpShowed(UIManager popUp)
		{
			if (OnPopUpShowed != null)
			{
				OnPopUpShowed(popUp);
			}
		}

		protected virtual void RaiseOnPopUpDismissed(UIManager popUp)
		{
			if (OnPopUpDismissed != null)
			{
				OnPopUpDismissed(popUp);
			}
		}

		#endregion
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Component lookups over a GameObject's hierarchy: the object itself first, then its active
	/// children, then its parents.
	/// </summary>
	public static class GameObjectUtils
	{
		/// <summary>
		/// Returns the first T on the object, else in its children (when searchChildren), else in its
		/// parents (when searchParents); null when none is found.
		/// </summary>
		public static T GetComponentInHierarchy<T>(this GameObject go, bool searchChildren = true, bool searchParents = true) where T : class
		{
			T result = null;

			if (go != null)
			{
				result = go.GetComponent<T>();

				if (result == null && searchChildren)
				{
					result = go.GetComponentInChildren<T>();
				}

				if (result == null && searchParents)
				{
					result = go.GetComponentInParent<T>();
				}
			}

			return result;
		}

		/// <summary>
		/// Every T on the object, plus those in its children and parents as asked, each once. Never
		/// null.
		/// </summary>
		public static T[] GetComponentsInHierarchy<T>(this GameObject go, bool searchChildren = true, bool searchParents = true) where T : class
		{
			List<T> result = new List<T>();

			if (go != null)
			{
				AddMissing(result, go.GetComponents<T>());

				if (searchChildren)
				{
					AddMissing(result, go.GetComponentsInChildren<T>());
				}

				if (searchParents)
				{
					AddMissing(result, go.GetComponentsInParent<T>());
				}
			}

			return result.ToArray();
		}

		private static void AddMissing<T>(List<T> list, T[] components) where T : class
		{
			if (components != null)
			{
				foreach (T component in components)
				{
					if (component != null && !list.Contains(component))
					{
						list.Add(component);
					}
				}
			}
		}
	}
}

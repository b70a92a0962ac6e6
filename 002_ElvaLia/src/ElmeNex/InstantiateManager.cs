using System.Collections.Generic;
using UnityEngine;

namespace ElmeNex
{
	/// <summary>
	/// Keeps the prefabs of the objects it hands out: the first request for an id loads the prefab
	/// from its resource path, and every later request for that id reuses the loaded one.
	/// </summary>
	public class InstantiateManager<T> : MonoBehaviour where T : Component
	{
		protected Dictionary<string, T> LoadedObjects;

		/// <summary>
		/// Starts with an empty cache; prefabs loaded before are loaded again on their next request.
		/// </summary>
		public virtual void Init()
		{
			LoadedObjects = new Dictionary<string, T>();
		}

		/// <summary>
		/// Returns the prefab for id, loading it from resourcePath the first time. Null when the path
		/// holds no such object; a failed load is tried again on the next request.
		/// </summary>
		public virtual K GetObject<K>(string id, string resourcePath) where K : T
		{
			if (LoadedObjects == null)
			{
				Init();
			}

			string key = string.IsNullOrEmpty(id) ? resourcePath : id;
			T loadedObject = null;

			if (key != null && LoadedObjects.TryGetValue(key, out loadedObject) && loadedObject != null)
			{
				return loadedObject as K;
			}

			K result = Resources.Load<K>(resourcePath);
			if (result != null && key != null)
			{
				LoadedObjects[key] = result;
			}

			return result;
		}
	}
}

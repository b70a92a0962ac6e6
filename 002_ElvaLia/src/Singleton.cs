using UnityEngine;

/// <summary>
/// Scene-wide single instance of T. Instance returns the registered instance, else the one in the
/// scene, else creates "(s) T" under a DontDestroyOnLoad container named SINGLETON_CONTAINER_NAME.
/// A destroyed instance compares equal to null, so the next read looks it up again.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public const string SINGLETON_CONTAINER_NAME = "_Singletons";

	protected static T _instance;

	protected static object _lock = new object();

	/// <summary>
	/// Set when the application quits; from then on Instance only returns an instance still in the
	/// scene and never creates one.
	/// </summary>
	protected static bool applicationIsQuitting = false;

	public static T Instance
	{
		get
		{
			if (applicationIsQuitting)
			{
				Debug.LogWarning("[Singleton] Instance '" + typeof(T) +
					"' already destroyed on application quit." +
					" Won't create again - returning the one in the scene, if any.");
				return (T)FindObjectOfType(typeof(T));
			}

			lock (_lock)
			{
				if (_instance == null)
				{
					_instance = (T)FindObjectOfType(typeof(T));

					// With duplicates, the first one found is returned and the rest are left alone.
					if (FindObjectsOfType(typeof(T)).Length > 1)
					{
						Debug.LogError("[Singleton] Something went really wrong " +
							" - there should never be more than 1 singleton!" +
							" Reopening the scene might fix it.");
						return _instance;
					}

					if (_instance == null)
					{
						GameObject container = GameObject.Find(SINGLETON_CONTAINER_NAME);
						if (container == null)
						{
							container = new GameObject(SINGLETON_CONTAINER_NAME);
						}
						container.transform.SetAsFirstSibling();
						if (Application.isPlaying)
						{
							DontDestroyOnLoad(container);
						}

						GameObject singleton = new GameObject();
						if (Application.isPlaying)
						{
							DontDestroyOnLoad(singleton);
						}
						singleton.transform.parent = container.transform;
						_instance = singleton.AddComponent<T>();
						singleton.name = "(s) " + typeof(T).ToString();

						Debug.Log("[Singleton] An instance of " + typeof(T) +
							" is needed in the scene, so '" + singleton +
							"' was created with DontDestroyOnLoad.");
					}
				}

				return _instance;
			}
		}
	}

	/// <summary>
	/// An instance placed in the scene registers itself when no live instance is registered yet.
	/// </summary>
	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
	}

	/// <summary>
	/// Makes this component the registered instance, replacing any earlier one; used by a subtype
	/// that takes over from a base-type singleton.
	/// </summary>
	protected virtual void Reload()
	{
		_instance = this as T;
	}

	/// <summary>
	/// Scenes are reloaded during play, so a destroyed singleton only clears its registration and
	/// the next Instance read finds or creates a new one.
	/// </summary>
	public virtual void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	protected virtual void OnApplicationQuit()
	{
		applicationIsQuitting = true;
	}
}

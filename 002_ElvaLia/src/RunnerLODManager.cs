/*
 * Gives RunnerLODManager its own singleton Instance accessor. The accessor reuses a scene instance
 * or creates one under a shared container object kept across scene loads.
 */
using UnityEngine;
using ElmeNex;
namespace ElvaLia
{
	public class RunnerLODManager : LODManager<LODElement>
	{
		/// <summary>
		/// Enables this instance.
		/// </summary>
		protected override void OnEnable ()
		{
			// Only forwards to the base; kept as an override point.
			base.OnEnable ();
		}
		
		//******************************************************************
		//Singleton
		//******************************************************************
		public static new RunnerLODManager Instance
		{ 
			get 
			{
				// While the application is quitting in play mode, it only adopts an instance still
				// present in the scene and returns null otherwise, clearing the flag either way.
				// Outside that case the flag is simply cleared.
				if (applicationIsQuitting && Application.isPlaying)
				{
					Debug.LogWarning("[Singleton] Instance '"+ typeof(RunnerLODManager) + "' already destroyed on application quit." + " Won't create again - returning null.");
					RunnerLODManager existingInstance = GameObject.FindObjectOfType (typeof(RunnerLODManager)) as RunnerLODManager;
					if (existingInstance == null)
					{
						applicationIsQuitting = false;
						return null;
					}
					_instance = existingInstance;
				}
				else
				{
					applicationIsQuitting = false;
				}
				
				// The check-and-create runs under the shared lock so two concurrent callers cannot
				// both create an instance.
				lock(_lock)
				{
					if (_instance == null)
					{
						// Search for existing instance.
						_instance = (RunnerLODManager) FindObjectOfType (typeof(RunnerLODManager));
						
						// More than one instance found
						if (FindObjectsOfType (typeof(RunnerLODManager)).Length > 1)
						{
							// With duplicates present it logs and returns the first one found,
							// without creating or removing any.
							Debug.LogError ("[Singleton] Something went really wrong " +
								" - there should never be more than 1 singleton!" + 
								" Reopening the scene might fix it.");
							return (RunnerLODManager) _instance;
						}
						// No instance found, so create a gameobject that holds the singleton
						if (_instance == null)
						{
							// All created singletons share one container found by name, moved to
							// the top of the hierarchy; container and object persist across scene
							// loads only in play mode.
							GameObject containerGameObject = GameObject.Find (SINGLETON_CONTAINER_NAME);
							if (containerGameObject == null)
							{
								containerGameObject = new GameObject (SINGLETON_CONTAINER_NAME);
								containerGameObject.transform.SetAsFirstSibling ();
							}
							else
							{
								containerGameObject.transform.SetAsFirstSibling ();
							}
							if (Application.isPlaying)
							{
								DontDestroyOnLoad (containerGameObject);
							}
							GameObject singleton = new GameObject ();
							if (Application.isPlaying)
							{
								DontDestroyOnLoad (singleton);
							}
							singleton.transform.parent = containerGameObject.transform;
							// The new component becomes the instance, and the object is renamed
							// "(s) ElvaLia.RunnerLODManager" so it is easy to spot in the
							// hierarchy.
							_instance = singleton.AddComponent<RunnerLODManager> ();
							singleton.name = "(s) " + typeof(RunnerLODManager).ToString ();
							
							Debug.Log ("[Singleton] An instance of " + typeof(RunnerLODManager) +
								" is needed in the scene, so '" + singleton +
								"' was created with DontDestroyOnLoad.");
						}
						else
						{
							Debug.Log ("[Singleton] Using instance already created: " +
								_instance.gameObject.name);
						}
					}
					
					return (RunnerLODManager)_instance;
				}
			} 
		}
	}
}

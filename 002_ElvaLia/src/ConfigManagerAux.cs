/*
 * ConfigManager subclass whose own Instance accessor hides the base one and always resolves to a
 * ConfigManagerAux. While the application is quitting, it reuses one found in the scene or returns
 * null. Otherwise, if the stored singleton is missing or of another type, it destroys that object
 * and then finds or creates an Aux one under a shared container. Its LoadLocalData only logs, so
 * Init on it raises no local-data event.
 */
namespace ElvaLia {
	using UnityEngine;

	using ElvaLia.MiniJSON;

	public class ConfigManagerAux : ConfigManager {

		/// <summary>
		/// "new" hides the base Instance. The stored _instance field is the base singleton's, so
		/// after this runs, ConfigManager.Instance hands back the Aux object too.
		/// </summary>
		public new static ConfigManagerAux Instance {
			get {
				if (applicationIsQuitting) {
					Debug.LogWarning("[Singleton] Instance '"+ typeof(ConfigManagerAux) +
						"' already destroyed on application quit." +
						" Won't create again - returning null.");
					var instance = GameObject.FindObjectOfType<ConfigManagerAux>();
					if (instance == null) return null;
					else _instance = instance;
				}

				lock(_lock)
				{
					// A plain ConfigManager in the slot is replaced, and its whole GameObject is
					// destroyed along with it.
					if (_instance == null || !(_instance is ConfigManagerAux)) {
						if (_instance != null) {
							// Another instance is already present
							GameObject.Destroy(_instance.gameObject);
						}
						_instance =(ConfigManagerAux) FindObjectOfType(typeof(ConfigManagerAux));
						
						// When more than one Aux exists, it logs an error and returns the one
						// found without creating another.
						if ( FindObjectsOfType(typeof(ConfigManagerAux)).Length > 1 )
						{
							Debug.LogError("[Singleton] Something went really wrong " +
								" - there should never be more than 1 singleton!" +
								" Reopening the scene might fix it.");
							return _instance as ConfigManagerAux;
						}
						
						// Nothing found in the scene, so a new object is built under the
						// container, which is moved to the first sibling. Both objects survive
						// scene loads only in play mode.
						if (_instance == null) {
							GameObject singletonContainer = GameObject.Find(SINGLETON_CONTAINER_NAME);
							if(singletonContainer == null) {
								singletonContainer = new GameObject(SINGLETON_CONTAINER_NAME);
								singletonContainer.transform.SetAsFirstSibling();
							} else {
								singletonContainer.transform.SetAsFirstSibling();
							}

							if (Application.isPlaying) DontDestroyOnLoad(singletonContainer);

							GameObject singleton = new GameObject();

							if (Application.isPlaying) DontDestroyOnLoad(singleton);

							singleton.transform.parent = singletonContainer.transform;
							_instance = singleton.AddComponent<ConfigManagerAux>();
							singleton.name = "(s) " + typeof(ConfigManagerAux).ToString();
							
							Debug.Log("[Singleton] An instance of " + typeof(ConfigManagerAux) + 
								" is needed in the scene, so '" + singleton +
								"' was created with DontDestroyOnLoad.");
						} else {
							Debug.Log("[Singleton] Using instance already created: " +
								_instance.gameObject.name);
						}
					}
					
					return _instance as ConfigManagerAux;
				}
			}
		}

		public override void LoadLocalData() {
			Debug.Log("Aux");
		}

	}
}

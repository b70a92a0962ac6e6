/*
 * Calls Init on the base singleton, then on the Aux accessor, which takes over the shared
 * instance, and then on base Instance again.
 */
namespace ElvaLia {
	using UnityEngine;
	
	public class ConfigManagerTest : MonoBehaviour {

		void Start () {
			ConfigManager configManager = ConfigManager.Instance;
			configManager.Init();

			ConfigManagerAux configManagerAux = ConfigManagerAux.Instance;
			configManagerAux.Init();

			ConfigManager configManagerB = ConfigManager.Instance;
			configManagerB.Init();
		}

	}
}

/*
 * Editor-only helper that, when the loading manager is not enabled, switches the language to
 * English and one second later clears the last played level and changes to the game mode chosen in
 * the inspector; in every other case it deactivates its own GameObject. On Awake it also makes
 * sure a Ben10PopUpManager exists, creating one from the prefab under the "_Gameplay" object when
 * none is found.
 */
using UnityEngine;

namespace Eltanix
{    
    public class Ben10GameModeStarter : MonoBehaviour
    {
        public GameObject              Ben10PopUpManagerPrefab;
        public Ben10GameModeType       AutoStartGameMode = Ben10GameModeType.Menu;

        protected void OnEnable()
        {
            // COMMON: Check if the app is running in the editor
            // Start with the specific Game-Mode to debug it
            if (Application.isEditor && !Ben10GameManager.Instance.LoadingManager.isEnabled)
            {
                SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
                // Invoke finds the method by its name, so renaming AutoStart quietly stops the
                // auto start.
                Invoke("AutoStart", 1f);

            }
            else
            {
                // Awake still runs before this, so the pop-up manager check happens even when the
                // starter turns itself off.
                gameObject.SetActive(false);
            }
        }

        protected void Awake()
        {
            CheckPopUpManager();
        }

        protected void AutoStart()
        {
            Ben10GameManager.Instance.Ben10PlayerManager.ClearLastPlayedLevel();
            Debug.LogWarning("[Ben10GameModeChecker] Changing Game Mode through Game Mode Checker (only for editor): " + AutoStartGameMode);
            Ben10GameManager.Instance.ChangeGameMode((int)AutoStartGameMode, null);
        }


        protected void CheckPopUpManager()
        {
            // Unity 5.5.0f: It's not possible to find an inactive scene. Need to implement a workaround...
            Ben10PopUpManager popUpManager = FindObjectOfType<Ben10PopUpManager>();
            GameObject popUpManagerGameObject = null;
            if (popUpManager != null)
            {
                popUpManagerGameObject = popUpManager.gameObject;
            }

            if ( popUpManagerGameObject == null && 
                Ben10PopUpManagerPrefab != null)
            {
                GameObject gameplay = GameObject.Find("_Gameplay");                
                GameObject instantiatedPopUpManager = Instantiate<GameObject>(Ben10PopUpManagerPrefab);
                instantiatedPopUpManager.transform.SetParent(gameplay.transform);
            }
        }
    }
}

/*
 * Editor-only key bindings: L applies a random language, R shows the paid store dialog pop-up.
 */
using UnityEngine;

public class TestLanguage : MonoBehaviour
{
    public bool IsEnabled = true;

    private void Update()
    {
        if (IsEnabled && Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.L))
            {
                // The integer overload of Range excludes its upper bound, so this yields 0 to 9,
                // cast straight to Language.
                int randomLanguage = UnityEngine.Random.Range(0, 10);
                Eltanix.Ben10GameManager.Instance.LanguageManager.ApplyNewLanguage((Eltanix.Language)randomLanguage, false);
            }
            else if (Input.GetKeyDown (KeyCode.R)) {
				Eltanix.Ben10GameManager.Instance.PopUpManager.Show((int)Eltanix.Ben10PopUpType.PaidStoreDialogPopUp, true);
			}
        }
    }
}

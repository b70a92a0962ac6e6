/*
 * Terms acceptance window. The two link buttons choose which text the detail window will show and
 * switch to it. Accept records acceptance in PlayerPrefs and moves on into the game.
 */
using UnityEngine;

namespace Eltanix
{
    public class UITermsAndPolicyController : UIWindowController
    {
        public void TermOfUse()
        {
            // The static flag must be set before the detail window is enabled, since that window
            // reads it in OnEnable.
            UITermsAndPolicyDetailController.IsPolicy = false;
            Close(false, (uiController) =>
                  {
                      gameObject.SetActive(false);
                      Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.TermsOfUseDetail, false);
                  }
            );
        }

        public void PrivacyPolicy()
        {
            UITermsAndPolicyDetailController.IsPolicy = true;
            Close(false, (uiController) =>
                  {
                      gameObject.SetActive(false);
                      Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.TermsOfUseDetail, false);
                  }
            );
        }

        public void Accept()
        {
            PlayerPrefs.SetInt("TOU_ACCEPTED", 1);

            // If the player already has data for LVL_0001, the gameplay scene loads in menu mode.
            // Otherwise the UI_Cinematic_00 story scene is shown, set to continue into LVL_0001 in
            // gameplay mode.
            if (Ben10GameManager.Instance.Ben10PlayerManager != null && Ben10GameManager.Instance.Ben10PlayerManager.GetLevelPlayerData("LVL_0001") != null)
            {
                Ben10GameManager.Instance.LoadingManager.SwitchScene((int)SceneEnum.Gameplay, false, (int)Ben10GameModeType.Menu, (int)MenuSection.None, (int)Ben10PopUpType.None, null);
            }
            else
            {
                Ben10StoryGameMode.ShowStoryScene("UI_Cinematic_00", Ben10GameModeType.Gameplay, "LVL_0001");
            }
        }
    }
}

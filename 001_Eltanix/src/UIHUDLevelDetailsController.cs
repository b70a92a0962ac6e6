/*
 * Shows the title and win conditions of the next level to play. Init runs once unless forced. It
 * takes the level manager, asks the game manager for the next level id and loads that level's
 * data. InitControllers then passes the same id to the win-conditions controller and writes the
 * title. The title is redrawn on every language change. Dismissing a level-info pop-up reopens the
 * main menu HUD. ShowLevelInfo does the reverse: it hides the main menu, makes this level current
 * and shows the level-info pop-up.
 */
using UnityEngine;
using ElvaLia;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIHUDLevelDetailsController : UIBaseController
    {
        public Text Title;

        public UIHUDWinConditionsController WinConditionsController;

        protected LevelData LevelData;

        protected Ben10LevelManager LevelManager;

		public string LevelTitleFormatKey = "MAIN_MENU_LEVEL";

        public string LevelId
        {
            get;
            set;
        }

        public override void Init(bool forceLoad = false)
        {
            // Without forceLoad, a second Init leaves the level id and data as they were.
            if (!IsInitialized || forceLoad)
            {
                LevelManager = Ben10GameManager.Instance.Ben10LevelManager;

                LevelId = Ben10GameManager.Instance.GetNextLevelIdToPlay();

                LoadLevelDetails(LevelId);

                base.Init(forceLoad);
            }
        }

        public override void InitControllers(bool forceLoad = false)
        {
            if (WinConditionsController != null)
            {
                WinConditionsController.LevelId = LevelId;
                WinConditionsController.Init(forceLoad);
            }

            InitLevelDetails();
        }

        public override void BindEvents()
        {
            base.BindEvents();

            PopUpManager.OnPopUpDismissed += HandleOnPopUpDismissed;

            SmartLocalization.LanguageManager languageManager =  SmartLocalization.LanguageManager.Instance;
            languageManager.OnChangeLanguage += HandleOnChangeLanguage;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();

            PopUpManager.OnPopUpDismissed -= HandleOnPopUpDismissed;

            // HasInstance is checked before Instance, so unbinding only touches a language manager
            // that exists.
            if (SmartLocalization.LanguageManager.HasInstance)
            {
                SmartLocalization.LanguageManager.Instance.OnChangeLanguage -= HandleOnChangeLanguage;
            }
        }

        public virtual void ShowLevelInfo()
        {
            Ben10GameManager.Instance.CurrentMenuGameMode.HideMainMenu();
            Ben10GameManager.Instance.SetCurrentLevel(LevelId);
            Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.LevelInfo);
        }


        protected virtual void LoadLevelDetails(string levelId)
        {
            LevelData = LevelManager.GetLevel(levelId);

        }

        protected virtual void InitLevelDetails()
        {
            if (LevelData != null && Title != null)
            {
				// With a key, the localized text is used as a format string with the level number
				// as {0}. For example, a template "Stage {0}" with level number 3 gives "Stage 3".
				// Without a key, the literal "Level " plus the number is used.
				if (!string.IsNullOrEmpty (LevelTitleFormatKey))
				{
					string textFormat = Ben10GameManager.Instance.LanguageManager.GetTextValue (LevelTitleFormatKey);
					string fill = string.Format(textFormat, LevelManager.GetLevelIdNumber(LevelId));
					Ben10GameManager.Instance.LanguageManager.ChangeTextValue(fill, Title);
				}

				else
				{
            		Title.text = "Level " + LevelManager.GetLevelIdNumber(LevelId);
				}
            }
        }

        protected virtual void HandleOnPopUpDismissed(UIManager uiManager)
        {
            // Only level-info pop-ups reopen the main menu. Null managers and other pop-up types
            // are ignored.
            if (uiManager != null && uiManager.PopUpType == (int)Ben10PopUpType.LevelInfo)
            {
                Ben10GameManager.Instance.CurrentMenuGameMode.UIHUDMainMenu.Open();
            }
        }

        protected virtual void HandleOnChangeLanguage(SmartLocalization.LanguageManager languageManager)
        {
            InitLevelDetails();
        }
    }
}

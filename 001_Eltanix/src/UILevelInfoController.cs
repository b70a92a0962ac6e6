/*
 * Runs the pre-level info window. Init reads the current level id and whether the game mode is
 * UpToSpeed. InitControllers always forces the base and lives initialization, hands LevelId to the
 * win conditions and sets the title. The window re-initializes whenever the team selection or an
 * improve screen closes. StartLevel either restarts the level in UpToSpeed mode or closes the
 * window and starts the run. Closing restarts the game unless the mode is XenoTournament.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UILevelInfoController : UITeamConfigController
    {
        public UILivesController LivesController;
        public UIHUDWinConditionsController WinConditionsController;
        public Text Title;
        public string LevelId { get; set; }

        public string TitleFormatKey = "LEVEL_INFO_TITLE";

        /// <summary>
        /// Computed in Init; when there is no current game mode it stays false.
        /// </summary>
        protected bool StartLevelUpToSpeed = false;

        #region Initialization Methods

        public override void Init(bool forceLoad = false)
        {
            LevelId = Ben10GameManager.Instance.GetCurrentLevelId();
            StartLevelUpToSpeed = (Ben10GameManager.Instance.CurrentGameMode != null && Ben10GameManager.Instance.CurrentGameMode.GameModeType == (int)Ben10GameModeType.UpToSpeed);
            base.Init(forceLoad);
        }

        public override void InitControllers(bool forceLoad = false)
        {
            // The base and the lives display are always forced, while the win conditions follow
            // forceLoad.
            base.InitControllers(true);
            if (LivesController != null)
            {
                LivesController.Init(true);
            }
            if (WinConditionsController != null)
            {
                WinConditionsController.LevelId = LevelId;
                WinConditionsController.Init(forceLoad);
            }
            ShowTitleText();
        }

        public override void BindEvents()
        {
            base.BindEvents();
            UIHUDTeamSelectionController.OnTeamSelectionClosed += HandleOnPopUpDismissed;
            UIImproveAlienController.OnImproveAlienClosed += HandleOnPopUpDismissed;
            UIImproveOmnitrixController.OnImproveOmnitrixClosed += HandleOnPopUpDismissed;
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += HandleOnChangeLanguage;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();
            UIHUDTeamSelectionController.OnTeamSelectionClosed -= HandleOnPopUpDismissed;
            UIImproveAlienController.OnImproveAlienClosed -= HandleOnPopUpDismissed;
            UIImproveOmnitrixController.OnImproveOmnitrixClosed -= HandleOnPopUpDismissed;
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= HandleOnChangeLanguage;
            }
        }

        #endregion

        #region PopUp Events

        public override void ClosePopUp(bool clearQueue)
        {
            // Outside XenoTournament mode, closing restarts the whole game; only in that mode does
            // the window close normally.
            if (Ben10GameManager.Instance.CurrentGameMode.GameModeType != (int)Ben10GameModeType.XenoTournament)
            {
                Ben10GameManager.Instance.RestartGame();
            }
            else
            {
                base.ClosePopUp(clearQueue);
            }
        }

        public virtual void ClosePopUpButton()
        {
            ClosePopUp(false);
        }

        public virtual void StartLevel()
        {
            if (StartLevelUpToSpeed)
            {
                // The level is set before the restart, so the restart loads this level.
                Ben10GameManager.Instance.SetCurrentLevel(LevelId);
                Ben10GameManager.Instance.RestartLevel();
            }
            else
            {                
                Ben10GameManager.Instance.SetCurrentLevel(LevelId);
                // This window closes first, then the window manager closes its pop-up, and only
                // then does the run start.
                Close(true);
                WindowManager.ClosePopUp();
                Ben10GameManager.Instance.TapToRun();
            }
        }
        #endregion
        #region Protected Methods

        protected virtual void ShowTitleText()
        {
            if (Title != null)
            {
                if (!string.IsNullOrEmpty(TitleFormatKey))
                {
                    string titleFormat = Ben10GameManager.Instance.LanguageManager.GetTextValue(TitleFormatKey);
                    string title = string.Format(titleFormat, Ben10GameManager.Instance.Ben10LevelManager.GetLevelIdNumber(LevelId));
                    Ben10GameManager.Instance.LanguageManager.ChangeTextValue(title, Title, false);
                }
                else
                {
                    Title.text = "Level " + Ben10GameManager.Instance.Ben10LevelManager.GetLevelIdNumber(LevelId);
                }
            }
        }

        /// <summary>
        /// Runs a full forced Init, which also re-reads the level id and the UpToSpeed flag.
        /// </summary>
        public virtual void HandleOnPopUpDismissed()
        {
            Init(true);
        }

        protected virtual void HandleOnChangeLanguage(LanguageManager languageManager)
        {
            ShowTitleText();
        }
        #endregion
    }
}

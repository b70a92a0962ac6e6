/*
 * Runs the level-complete window. Init reads the current level id, and InitControllers stops the
 * music, initializes the coin and lives displays, hands LevelId to the stars, prize and
 * win-condition controllers, and sets the title. GoToMap, Retry and Next each record the finished
 * level with its star results when the window manager's pop-up type is LEVEL_COMPLETE, then close
 * the window and route onward. A collected reward re-runs Init(true), and a language change
 * rewrites the title.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UILevelCompleteController : UIWindowController
    {
        public Text Title;
        public UICoinsController CoinsController;
        public UILivesController LivesController;      
        public UILevelStarsController LevelStarsController;
        public UILevelPrizeController PrizeController;
        public UIHUDWinConditionsController WinConditionsController;

        /// <summary>
        /// Read in Init before base.Init, so the sub-controllers receive the current level.
        /// </summary>
        public string LevelId { get; set; }

        /// <summary>
        /// Localization key for a format string that receives the level number as its single
        /// argument; when it is empty, the title falls back to "Level N".
        /// </summary>
        public string TitleFormatKey = "LEVEL_COMPLETE_TITLE";

        /// <summary>
        /// Minimum length of the star list when win conditions exist: with 2 conditions the list
        /// still has 3 entries, and the third one stays true.
        /// </summary>
        public int MinStars = 3;

        #region Initialization Methods

        public override void Init(bool forceLoad = false)
        {
            LevelId = Ben10GameManager.Instance.GetCurrentLevelId();
            base.Init(forceLoad);
        }

        public override void BindEvents()
        {
            // A collected reward re-initializes the whole window, which forces the prize section
            // to reload.
            UI_RewardScreenController.OnRewardCollected += RefreshPopUp;
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += HandleOnChangeLanguage;
            base.BindEvents();
        }

        public override void UnBindEvents()
        {
            UI_RewardScreenController.OnRewardCollected -= RefreshPopUp;
            // Avoids reaching LanguageManager.Instance when no instance exists.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= HandleOnChangeLanguage;
            }
            base.UnBindEvents();
        }

        public override void InitControllers(bool forceLoad = false)
        {
            // The music is stopped before any sub-controller starts.
            Ben10GameManager.Instance.SoundManager.MusicSource.Stop();
            base.InitControllers(forceLoad);

            if (CoinsController != null)
            {
                CoinsController.Init(forceLoad);
            }

            if (LivesController != null)
            {
                LivesController.Init(forceLoad);
            }

            if (LevelStarsController != null)
            {
                LevelStarsController.LevelId = LevelId;
                LevelStarsController.Init(forceLoad);
            }

            if (PrizeController != null)
            {                             
                PrizeController.LevelId = LevelId;
                // Always forced, whatever forceLoad is, so the prize section re-runs its chest
                // logic each time this window initializes.
                PrizeController.Init(true);
            }

            if (WinConditionsController != null)
            {
                WinConditionsController.LevelId = LevelId;
                WinConditionsController.Init(forceLoad);
            }

            ShowTitleText();
        }
        #endregion

        #region PopUp Events

        /// <summary>
        /// Closing takes the map route, including level recording, and ignores clearQueue.
        /// </summary>
        public override void ClosePopUp(bool clearQueue)
        {
            GoToMap();
        }

        public virtual void GoToMap()
        {
            if (WindowManager != null)
            {
                // The level is recorded only while the shown pop-up type is LEVEL_COMPLETE, so a
                // subclass shown under another pop-up type records nothing.
                if (WindowManager.PopUpType == (int)ElvaLia.PopUpManager.PopUps.LEVEL_COMPLETE)
                {
                    AddCompletedLevel();
                }
            }

            Close(false, (UIWindowController obj) =>
            {
                Ben10GameManager.Instance.QuitLevelAndGoToMap();
            });
        }

        public virtual void Retry()
        {
            if (WindowManager != null)
            {
                if (WindowManager.PopUpType == (int)ElvaLia.PopUpManager.PopUps.LEVEL_COMPLETE)
                {
                    AddCompletedLevel();
                }
            }

            // The collected chests and the reward list are cleared before the restart, so the
            // replay does not start with them.
            Ben10GameManager.Instance.ChestManager.CleanRewardList();
            Ben10GameManager.Instance.Ben10ScoreManager.RemoveChestsCollected();

            Close(false, (UIWindowController obj) =>
            {
                Ben10GameManager.Instance.RestartLevel();
            });
        }

        public virtual void Next()
        {
            if (WindowManager != null)
            {
                if (WindowManager.PopUpType == (int)ElvaLia.PopUpManager.PopUps.LEVEL_COMPLETE)
                {
                    AddCompletedLevel();
                }
            }

            // If rewards are pending, a PREVIOUS_POPUP marker is stored and the REWARD pop-up is
            // shown while this window stays open. Otherwise an active special finish action for
            // the level runs after closing, and the experience screen opens only when there is no
            // such action.
            if (Ben10GameManager.Instance.ChestManager.RewardList != null && Ben10GameManager.Instance.ChestManager.RewardList.Count > 0)
            {
                PlayerPrefs.SetString("PREVIOUS_POPUP", "Level_Complete");
                Ben10GameManager.Instance.PopUpManager.Show((int)ElvaLia.PopUpManager.PopUps.REWARD, true);
            }
            else
            {
                SpecialActions action = Ben10GameManager.Instance.SpecialActionsManager.GetSpecialFinishActionByLevel(Ben10GameManager.Instance.CurrentGameplayGameMode.LevelIdToInit);
                if (action != null && action.IsActive)
                {
                    Close(false, (UIWindowController obj) =>
                    {
                        action.FinishLevelAction();
                    });
                    return;
                }
                else
                {
                    Close(false, (UIWindowController obj) =>
                    {
                        Ben10GameManager.Instance.GoToExperienceScreen();
                    });
                }
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The stars list has max(MinStars, conditions) entries preset to true, and the first
        /// entries are overwritten by the check results: 2 conditions give [c0, c1, true], and 4
        /// give four checked values. With no win conditions, an empty list is passed.
        /// </summary>
        protected void AddCompletedLevel()
        {
            System.Collections.Generic.List<bool> Stars = new System.Collections.Generic.List<bool>();
            System.Collections.Generic.List<UIWinConditionController> WinConditions = WinConditionsController != null ? WinConditionsController.GetWinConditions() : null;
            if (WinConditions != null && WinConditions.Count > 0)
            {
                for (int i = 0, c = Mathf.Max(MinStars, WinConditions.Count); i < c; i++)
                {
                    Stars.Add(true);
                }

                for (int i = 0, c = WinConditions.Count; i < c; i++)
                {
                    UIWinConditionController winCondition = WinConditions[i];
                    Stars[i] = winCondition.CheckWinCondition();
                }
            }
            Ben10GameManager.Instance.AddCompletedLevel(Stars);
        }

        protected virtual void RefreshPopUp()
        {
            Init(true);
        }

        protected virtual void ShowTitleText()
        {
            if (Title != null)
            {
                if (!string.IsNullOrEmpty(TitleFormatKey))
                {
                    string titleFormat = Ben10GameManager.Instance.LanguageManager.GetTextValue(TitleFormatKey);
                    // The level id is turned into its level number and inserted into the localized
                    // format.
                    string title = string.Format(titleFormat, Ben10GameManager.Instance.Ben10LevelManager.GetLevelIdNumber(LevelId));
                    Ben10GameManager.Instance.LanguageManager.ChangeTextValue(title, Title, false);
                }
                else
                {
                    Title.text = "Level " + Ben10GameManager.Instance.Ben10LevelManager.GetLevelIdNumber(LevelId);
                }
            }
        }

        protected virtual void HandleOnChangeLanguage(LanguageManager languageManager)
        {
            ShowTitleText();
        }
        #endregion
    }
}

/*
 * Runs the experience screen shown after a level. Every enable forces a full initialization.
 * InitControllers reads the level id, initializes the score and experience controllers and sets
 * the title. On the first launch it puts the alien and Omnitrix avatars into check-only state and,
 * after FillBarsDelay, animates their bars and starts the experience bar. Later initializations,
 * for example after an improve screen closes, only re-check the avatars. Closing or Next goes to
 * the next level's details, or to the map when there is no next level.
 */
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UILevelCompleteExperienceController : UITeamConfigController
    {
        public Text Title;
        public UIExperienceController ExperienceController;
        public UIScoreController ScoreController;
        public List<UIAlienAvatar> AlienAvatars;
        public UIOmnitrixAvatar OmnitrixAvatar;

        /// <summary>
        /// Delay in seconds before FillBars is invoked.
        /// </summary>
        public float FillBarsDelay = 1f;
        /// <summary>
        /// Stays true until FillBars runs; after that, every InitControllers on this component
        /// takes the non-animated path.
        /// </summary>
        public bool FirstLaunch = true;
        public string LevelId { get; set; }

        public string TitleFormatKey = "LEVEL_COMPLETE_EXP_TITLE";

        #region Initialization Methods

        protected override void OnEnable()
        {
            base.OnEnable();
            // Forced on each enable, so the screen is rebuilt every time it is shown.
            Init(true);
        }

        public override void InitControllers(bool forceLoad = false)
        {
            LevelId = Ben10GameManager.Instance.GetCurrentLevelId();
            base.InitControllers(forceLoad);
            if (ScoreController != null)
            {
                ScoreController.Init(forceLoad);
            }

            if (ExperienceController != null)
            {
                // Passed false because UIExperienceController.Init returns early once initialized,
                // so the experience is added to the managers only once, even though this screen
                // initializes again on every enable and after each improve screen.
                ExperienceController.Init(false);
            }

            ShowTitleText();

            if (FirstLaunch)
            {
                FillTeamExperienceBar(true);
                FillOmnitrixExperienceBar(true);
                // Invoke finds the method by its name string, so renaming FillBars stops the
                // animation from starting.
                Invoke("FillBars", FillBarsDelay);
            }
            else
            {
                if (AlienAvatars != null && AlienAvatars.Count > 0)
                {
                    foreach (UIAlienAvatar alien in AlienAvatars)
                    {
                        // After the first launch the avatars are not animated; they are only
                        // checked with zero added experience.
                        alien.StartToFill = false;
                        alien.CheckExperienceCompleted(0);
                    }
                }

                if (OmnitrixAvatar != null)
                {
                    OmnitrixAvatar.StartToFill = false;
                    OmnitrixAvatar.CheckExperienceCompleted(0);
                }
            }
        }

        protected virtual void FillBars()
        {
            // Cleared first, so any re-initialization from here on skips the animation.
            FirstLaunch = false;
            FillTeamExperienceBar(false);
            FillOmnitrixExperienceBar(false);
            if (ExperienceController != null)
            {
                ExperienceController.FillBar();
            }
        }


        public override void BindEvents()
        {
            base.BindEvents();
            UIImproveAlienController.OnImproveAlienClosed += HandleOnImproveScreenClosed;
            UIImproveOmnitrixController.OnImproveOmnitrixClosed += HandleOnImproveScreenClosed;
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += HandleOnChangeLanguage;
        }

        public override void UnBindEvents()
        {
            base.UnBindEvents();
            UIImproveAlienController.OnImproveAlienClosed -= HandleOnImproveScreenClosed;
            UIImproveOmnitrixController.OnImproveOmnitrixClosed -= HandleOnImproveScreenClosed;
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= HandleOnChangeLanguage;
            }
        }

        /// <summary>
        /// The tutorial opens only while its PlayerPrefs flag is 0 and an upgrade is ready; the
        /// flag is set to 1 only when a tutorial was actually created. The returned value stays
        /// false in every case.
        /// </summary>
        public override bool CheckForTutorials()
        {
            bool hasToOpenTutorial = false;

            if (!string.IsNullOrEmpty(UITutorialsID))
            {
                int tutorialCompleted = PlayerPrefs.GetInt(UITutorialsID, 0);
                if (tutorialCompleted == 0 && UpgradeReady())
                {
                    UITutorial uiTutorial = Ben10GameManager.Instance.UITutorialsManager.InstantiateTutorial(UITutorialsID);
                    if (uiTutorial != null)
                    {
                        uiTutorial.Init(true);

                        PlayerPrefs.SetInt(UITutorialsID, 1);
                    }
                }
            }

            return hasToOpenTutorial;
        }
        #endregion

        #region Popup Events

        /// <summary>
        /// Closing goes to the next level's info instead of a plain close, and clearQueue is
        /// ignored.
        /// </summary>
        public override void ClosePopUp(bool clearQueue)
        {
            ShowNextLevelInfo();
        }

        public virtual void GoToMap()
        {
            Close(false, (UIWindowController obj) =>
            {
                Ben10GameManager.Instance.QuitLevelAndGoToMap();
            });
        }

        public virtual void Next()
        {
            ShowNextLevelInfo();
        }

        protected virtual void ShowNextLevelInfo()
        {
            // A null or empty next level id means there is no next level, so the map is shown
            // instead.
            if (!string.IsNullOrEmpty(Ben10GameManager.Instance.Ben10LevelManager.GetNextLevelIdTo(LevelId)))
            {
                Ben10GameManager.Instance.GoToNextLevelDetails();
            }
            else
            {
                GoToMap();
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

        protected virtual void HandleOnChangeLanguage(LanguageManager languageManager)
        {
            ShowTitleText();
        }

        protected virtual void FillTeamExperienceBar(bool checkOnly = false)
        {
            if (AlienAvatars != null && AlienAvatars.Count > 0)
            {
                foreach (UIAlienAvatar alien in AlienAvatars)
                {
                    // Each avatar's score is converted at the per-character rate (350 gives 3).
                    // checkOnly chooses between only checking completion and animating the bar.
                    float score = Ben10GameManager.Instance.ExperienceManager.GetCharacterScore(alien.PlayerCharacterLevelData.CharacterId);
                    float exp = ExperienceController.GetAlienExperienceByScore(score);
                    if (checkOnly)
                    {
                        alien.CheckExperienceCompleted(exp);
                    }
                    else
                    {
                        alien.FillExperienceBar(exp);
                    }
                }
            }
        }

        protected virtual void FillOmnitrixExperienceBar(bool checkOnly = false)
        {
            if (OmnitrixAvatar != null)
            {
                // Uses the same "Eltanix" key that UIExperienceController applies to the Omnitrix.
                float score = Ben10GameManager.Instance.ExperienceManager.GetCharacterScore("Eltanix");
                float exp = ExperienceController.GetAlienExperienceByScore(score);
                if (checkOnly)
                {
                    OmnitrixAvatar.CheckExperienceCompleted(exp);
                }
                else
                {
                    OmnitrixAvatar.FillExperienceOmnitrixBar(exp);
                }
            }
        }

        /// <summary>
        /// After an improve screen closes, the controllers are re-initialized with force so
        /// upgraded values appear.
        /// </summary>
        public void HandleOnImproveScreenClosed()
        {
            InitControllers(true);
        }

        /// <summary>
        /// True when either the Omnitrix or an alien can be upgraded.
        /// </summary>
        public virtual bool UpgradeReady()
        {
            bool omni = Ben10GameManager.Instance.Ben10PlayerManager.CheckOmnitrixReadyToUpgrade();
            bool alien = Ben10GameManager.Instance.Ben10PlayerManager.AlienReadyToUpgrade();

            return omni || alien;
        }
        #endregion
    }
}

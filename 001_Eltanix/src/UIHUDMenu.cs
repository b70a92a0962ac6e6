/*
 * Main-menu window that initialises its scoreboard, menu and level-details children and routes
 * menu button presses to them. The store, map and team buttons all go through ShowSection, which
 * toggles the menu controller. If the menu is showing, it is closed and the header is shown again.
 * Otherwise the requested section becomes the starting one, the menu opens and the header is
 * hidden. InitControllers switches tap-to-run off, and Run triggers tap-to-run only while the menu
 * is not showing.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class UIHUDMenu : UIWindowController
    {
        public UIHUDMenuScoreboardController ScoreboardController;

        public UIHUDMenuController MenuController;

        public UIHUDLevelDetailsController LevelDetails;

        public RectTransform Header;

        public override void InitControllers(bool forceLoad = false)
        {
            if (ScoreboardController != null)
            {
                ScoreboardController.Init(forceLoad);
            }

            if (MenuController != null)
            {
                MenuController.Init(forceLoad);
            }

            if (LevelDetails != null)
            {
                // Level details are always reloaded, so the next level id is fetched again each
                // time the menu initialises.
                LevelDetails.Init(true);
            }

            Ben10GameManager.Instance.TapToRunEnabled = false;
        }

        /// <summary>
        /// Back presses go only to the menu controller; without one they do nothing.
        /// </summary>
        public override void BackButtonPressed(bool thereArePopUpsInQueue)
        {
            if (MenuController != null)
            {
                MenuController.BackButtonPressed(thereArePopUpsInQueue);
            }
        }

        #region Menu Signals

        #region Buy Team Section

        public virtual void ShowStore()
        {
            ShowSection(MenuSection.Store);
        }

        public virtual void ShowMap()
        {
            ShowSection(MenuSection.Map);
        }

        public virtual void ShowTeam()
        {
            ShowSection(MenuSection.Team);
        }

		protected virtual void ShowSection(MenuSection section)
		{
			if (MenuController != null)
            {
				// Because this is a toggle, any section button pressed while the menu is open
				// closes it instead of switching section.
				if (MenuController.IsShowed)
				{
					MenuController.Close(true);

					if (Header != null)
					{
						Header.gameObject.SetActive(true);
					}
				}

				else
				{
					MenuController.SetStartingSection(section);

					MenuController.Open();

					if (Header != null)
					{
						Header.gameObject.SetActive(false);
					}
				}
            }
            else
            {
                Debug.LogWarning("[UIHUDMenu] There is no Menu Controller");
            }
		}

        #endregion

        public virtual void ShowSettings()
        {
            ShowPopUp((int)Ben10PopUpType.Settings, true);
        }

        public virtual void OpenChallenge()
        {

        }

        public virtual void OpenPolityPrivacy()
        {
            // The static flag is set before the pop-up is shown, so it is already true when the
            // terms detail pop-up opens.
            UITermsAndPolicyDetailController.IsPolicy = true;

            Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.TermsOfUseDetail);
        }



        public virtual void Run()
        {
            if (!MenuController.IsShowed)
            {
                Ben10GameManager.Instance.TapToRun();
            }
        }

        #endregion
    }
}

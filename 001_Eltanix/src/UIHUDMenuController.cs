/*
 * Menu window holding store, map and team sections on a ScrollSnap, where StartingSection records
 * the visible section and doubles as the page index. OpenSection is the main entry: it opens the
 * closed menu on a section, switches section while open, or closes the menu when asked for the
 * section already shown, hiding or restoring the header and main menu to match. Page swipes feed
 * back through HandleOnPageChanged to keep StartingSection and the shown body in step, and Close
 * resets the section and raises OnMenuClosed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;
using ElvaLia;

namespace Eltanix
{
	public class UIHUDMenuController : UIWindowController
	{
		#region Events

		// Declare the callback signature
		public static event System.Action<UIHUDMenuController> OnMenuClosed;

		#endregion

		#region Properties

		/// <summary>
		/// Set by Open and Close, and set back to true when a Reward pop-up is dismissed; it gates
		/// the back button, page-change handling and the open-or-toggle choice in OpenSection.
		/// </summary>
		public bool IsShowed { get; set; }

		#endregion

		public UIStoreController		    StoreController;
		public UIHUDMapController		    MapController;
		public UIHUDTeamSectionController   TeamSectionController;
		public UIHUDMenuButtonsController   ButtonsController;
		public RectTransform				MenuHeader;

		/// <summary>
		/// Cast to int as the ScrollSnap page index and rebuilt from page numbers, so the enum's
		/// values have to line up with the page order.
		/// </summary>
		public MenuSection StartingSection = MenuSection.None;

		//--TUTORIALS SET ID ON STARTING SECTION
		//It is not the best solution, but due to review time restrictions, 
		//we tried with this attached solution. Maybe later we will implement
		//a more customizable tutorials set-up independent the game mode.
		public string TeamTutorialID;
		public string MapTutorialID;
		public string StoreTutorialID;


		/// <summary>
		/// Each section controller is optional here; the map controller gets this window as its
		/// parent before its Init runs.
		/// </summary>
		public override void InitControllers(bool forceLoad = false)
		{
			if (StoreController != null)
			{
				StoreController.Init(forceLoad);
			}

			if (MapController != null)
			{
                MapController.ParentController = this;
				MapController.Init(forceLoad);
			}

			if (TeamSectionController != null)
			{
				TeamSectionController.Init(forceLoad);
			}

			if (ButtonsController != null)
			{
				ButtonsController.Init(forceLoad);
			}
		}

		public override void Open (bool instantAction = false, System.Action<UIWindowController> openedCallback = null)
		{
			base.Open (instantAction, openedCallback);
            
            // Hides all section bodies, shows the one in StartingSection and jumps the ScrollSnap
            // to its page without animation.
            ShowHideSections(MenuSection.None, (MenuSection)StartingSection);
            FocusStartingSection(true);

			IsShowed = true;
		}		

		public override void Close (bool instantAction = false, System.Action<UIWindowController> closedCallback = null)
		{
			base.Close (instantAction, closedCallback);

            // Clearing the section means a later Open shows no section unless OpenSection sets one
            // first.
            SetStartingSection(MenuSection.None);

            IsShowed = false;

            // Fire the event, if any functions were assigned
            if (OnMenuClosed != null)
            {
                OnMenuClosed(this);
            }
        }

		public override void BindEvents ()
		{
            // These are static events, so a handler bound here stays attached until UnBindEvents
            // removes it.
            ScrollSnap.onPageChange += this.HandleOnPageChanged;
            PopUpManager.OnPopUpDismissed += this.HandleOnPopUpDismissed;

            base.BindEvents ();
		}

		public override void UnBindEvents ()
		{
			base.UnBindEvents ();

            ScrollSnap.onPageChange -= this.HandleOnPageChanged;
            PopUpManager.OnPopUpDismissed -= this.HandleOnPopUpDismissed;
        }

		public override void BackButtonPressed(bool thereArePopUpsInQueue)
		{
            if (IsAffectedByBackButton && !thereArePopUpsInQueue && IsShowed)
            {
                // With the menu shown, asking for the current section again makes OpenSection
                // close the menu, so the back button closes it and restores the main menu.
                OpenSection((MenuSection)StartingSection);                
            }
        }

        //---------------------------------------------------------------------------------
        //------------------ BUTTON CALLBACKS -----------------------------------------
        //---------------------------------------------------------------------------------
        public void OpenStore()
        {
			OpenSection(MenuSection.Store);

			if (!string.IsNullOrEmpty(StoreTutorialID))
			{
				// The tutorial id is set before the check, and only when one is configured for
				// this section.
				UITutorialsID = StoreTutorialID;
				CheckForTutorials();
			}
		}

        public void OpenMap()
        {
			OpenSection(MenuSection.Map);
			
			if (!string.IsNullOrEmpty(MapTutorialID))
			{
				UITutorialsID = MapTutorialID;
				CheckForTutorials();
			}
		}

        public void OpenTeam()
        {
			OpenSection(MenuSection.Team);

			if (!string.IsNullOrEmpty(TeamTutorialID))
			{
				UITutorialsID = TeamTutorialID;
				CheckForTutorials();
			}
		}

        //---------------------------------------------------------------------------------
        //------------------ OPERATIONS -----------------------------------------
        //---------------------------------------------------------------------------------
        public void OpenSection(MenuSection section)
        {
            MenuSection oldStartingSection = (MenuSection)StartingSection;
            SetStartingSection(section);

            // Example: closed menu and OpenSection(Map) opens it on Map and hides header and main
            // menu; open on Team and OpenSection(Map) switches with an animated scroll; open on
            // Map and OpenSection(Map) closes it.
            if (!IsShowed)
            {
                // StartingSection is set just above because Open reads it to pick the section and
                // page.
                Open(true);

                if (MenuHeader != null)
                {
                    MenuHeader.gameObject.SetActive(false);
                }

                if (Ben10GameManager.Instance.CurrentMenuGameMode != null)
                {
                    Ben10GameManager.Instance.CurrentMenuGameMode.HideMainMenu();
                }
                
            }
            else
            {
                if (oldStartingSection != section)
                {
                    // Hide the old one and show the new one
                    ShowHideSections(MenuSection.None, (MenuSection)StartingSection);
                    FocusStartingSection(false);
                }
                else
                {
                    Close(true);

                    if (MenuHeader != null)
                    {
                        MenuHeader.gameObject.SetActive(true);
                    }

                    if (Ben10GameManager.Instance.CurrentMenuGameMode != null)
                    {
                        Ben10GameManager.Instance.CurrentMenuGameMode.ShowMainMenu(true);
                    }
                }
            }            
        }

        public void SetStartingSection(MenuSection newStartingSection)
        {
            StartingSection = newStartingSection;            
        }
        
        protected void FocusStartingSection(bool immediateFocus = true)
        {
			ScrollSnap snapComponent = GetComponentInChildren<ScrollSnap>(true);

            if (snapComponent != null)
            {
                snapComponent.startingPageIndex = (int)StartingSection;
                snapComponent.ChangePage((int)StartingSection, immediateFocus);
            }
        }

        protected void HandleOnPageChanged(int newPageNumber)
        {   
            // Page changes are ignored while the menu is hidden or while the pop-up manager
            // reports a previous pop-up.
            if (IsShowed && Ben10GameManager.Instance.PopUpManager.GetPreviousPopUp() == null)
                {
                MenuSection oldSection = (MenuSection)StartingSection;
                MenuSection newSection = (MenuSection)newPageNumber;

                if (oldSection != newSection)
                {
                    ShowHideSections(oldSection, newSection);
                }
                // Recorded even when unchanged, after the bodies are switched.
                SetStartingSection(newSection);
            }
        }

        /// <summary>
        /// Handles the on pop up dismissed.
        /// When a popup is dismissed it is rechecked if the menu is the current window.
        /// Between the levels, the chests are rewarded as a popup (ChestPopUp). After close it, the
        /// menu needs to be recheked if it is the current window. Otherwise, the player can't press
        /// back button to close it since the input is disabled to all windows.
        /// </summary>
        /// <param name="uiManager">Ui manager.</param>
        public override void HandleOnPopUpDismissed(UIManager uiManager)
        {
            base.HandleOnPopUpDismissed(uiManager);

            if (uiManager != null)
            {
                // Only Reward pop-ups set IsShowed here; other types leave it as it was.
                if (uiManager.PopUpType == (int)Ben10PopUpType.Reward)
                {
                    IsShowed = true;
                }
            }
        }

        /// <summary>
        /// Needs all three section controllers assigned; Store and Team are re-initialised with
        /// forced load on every show, Map is not, and None or any other value leaves every body
        /// hidden.
        /// </summary>
        protected void ShowHideSections(MenuSection currentSection, MenuSection newSection)
        {
            // Hide all the sections
            StoreController.ShowBody(false);
            MapController.ShowBody(false);
			TeamSectionController.ShowBody(false);

            // Show another section
            switch (newSection)
            {
                case MenuSection.Store: 
                    StoreController.Init(true);
					StoreController.ShowBody(true);
					break;

                case MenuSection.Map:
					MapController.ShowBody(true);
					break;

                case MenuSection.Team:
					TeamSectionController.Init(true);
					TeamSectionController.ShowBody(true);
					break;

                default:
                    break;
            }
        }
	}
}

/*
 * Keeps a row of menu tabs in step with the menu controller. Each Open method forwards to the
 * controller and then checks whether the menu is now showing. If it is, the tab for that section
 * is selected (store 0, map 1, team 2 in MenuButtons); if not, every tab is deselected. Because
 * SelectButton clears all tabs before selecting one, at most one tab ends up active.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Eltanix
{
	public class UIHUDMenuButtonsController : UIWindowController 
	{
		public UIHUDMenuController MenuController;

		public List<UIHUDMenuButtonController> MenuButtons;

		public UIHUDMenuButtonsController ()
		{

		}

		public override void InitControllers (bool forceLoad = false)
		{
			if (MenuButtons != null && MenuButtons.Count > 0)
			{
				foreach (var button in MenuButtons)
				{
					button.Init(forceLoad);
				}
			}
		}

		public override void BindEvents ()
		{
			base.BindEvents ();
		}

		public override void UnBindEvents ()
		{
			base.UnBindEvents ();
		}

		public void OpenStore()
		{
			if (MenuController != null)
			{
				MenuController.OpenStore();
			}

			if (MenuController.IsShowed)
			{
				SelectButton(0);
			}
			else
			{
				DeselectAll();
			}

		}

		public void OpenMap()
		{
			if (MenuController != null)
			{
				MenuController.OpenMap();
			}

			if (MenuController.IsShowed)
			{
				SelectButton(1);
			}
			else
			{
				DeselectAll();
			}
		}

		public void OpenTeam()
		{
			if (MenuController != null)
			{
				MenuController.OpenTeam();
			}

			if (MenuController.IsShowed)
			{
				SelectButton(2);
			}
			else
			{
				DeselectAll();
			}
		}


		protected void DeselectAll()
		{
			if (MenuButtons != null && MenuButtons.Count > 0)
			{
				foreach (UIHUDMenuButtonController button in MenuButtons)
				{
					button.Deselect();
				}
			}
		}

		protected void SelectButton(int index)
		{
			DeselectAll();

			// A negative or out-of-range index, or a null entry, leaves every tab deselected.
			if (index >= 0 && MenuButtons != null && MenuButtons.Count > index)
			{
				UIHUDMenuButtonController button = MenuButtons[index];

				if (button != null)
				{
					button.Select();
				}
			}		
		}
	}
}

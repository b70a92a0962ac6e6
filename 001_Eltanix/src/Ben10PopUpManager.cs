using System;
using UnityEngine;
using ElvaLia;
using Eltanix.TutorialSystem;

namespace Eltanix
{
	/// <summary>
	/// Eltanix pop-ups: the window of a Ben10PopUpType id is the prefab Resources/UI/PopUps/name
	/// of the type (the gameplay tutorial uses TutorialManager's path). Its root gets a
	/// UIWindowManager and its outermost controllers are initialised before it is shown.
	/// </summary>
	public class Ben10PopUpManager : ElvaLia.PopUpManager
	{
		public const string POPUPS_RESOURCES_PATH = "UI/PopUps/";

		public static Ben10PopUpManager Instance
		{
			get { return Singleton<Ben10PopUpManager>.Instance; }
		}

		protected override string GetPopUpPath(int id)
		{
			string path = null;

			if (id == (int)Ben10PopUpType.Tutorial)
			{
				path = TutorialManager.TUTORIAL_GAME_UI_PATH;
			}
			else if (Enum.IsDefined(typeof(Ben10PopUpType), id) && id != (int)Ben10PopUpType.None && id != (int)Ben10PopUpType.Count)
			{
				path = POPUPS_RESOURCES_PATH + ((Ben10PopUpType)id).ToString();
			}

			return path;
		}

		protected override UIManager AddUIManager(GameObject window)
		{
			return window.AddComponent<UIWindowManager>();
		}

		protected override UIManager CreatePopUp(int id)
		{
			UIManager popUp = base.CreatePopUp(id);

			if (popUp != null)
			{
				// Controllers inside another controller are initialised by that one.
				foreach (UIBaseController controller in popUp.GetComponentsInChildren<UIBaseController>(true))
				{
					if (IsOutermostController(controller, popUp.transform))
					{
						controller.Init(true);
					}
				}
			}

			return popUp;
		}

		protected virtual bool IsOutermostController(UIBaseController controller, Transform root)
		{
			Transform parent = controller.transform == root ? null : controller.transform.parent;

			while (parent != null)
			{
				if (parent.GetComponent<UIBaseController>() != null)
				{
					return false;
				}
				parent = parent == root ? null : parent.parent;
			}

			return true;
		}
	}
}

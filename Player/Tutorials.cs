// The start: the menu's UI tutorials (prefabs UI/Tutorials/<id> that UITutorialManager loads), one for each menu section.
using UnityEngine;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	public static class Tutorials
	{
		public const string Store = "UI_Tutorial_Store", Map = "UI_Tutorial_Map", Team = "UI_Tutorial_Team";

		public static void Register()
		{
			Tutorial(Store, "Store: spend your coins on lives, boosters and items.");
			Tutorial(Map, "Map: pick a level to play.");
			Tutorial(Team, "Team: choose the aliens you take into a run.");
		}

		/// <summary>
		/// A tutorial window with one step: its text and the label of the button that moves it on (NextStep).
		/// </summary>
		static void Tutorial(string id, string text)
		{
			EngineHost.RegisterPrefab(UITutorialManager.DEFAULT_TUTORIALS_PATH + id, () =>
			{
				GameObject go = new GameObject(id);
				UITutorial tutorial = go.AddComponent<UITutorial>();
				GameObject step = Go("Step1", go, false);
				tutorial.TutorialText = Label("TutorialText", step, text);
				tutorial.TutorialsSteps = new System.Collections.Generic.List<GameObject> { step };
				Label("NextStepLabel", step, "Continue");
				return go;
			});
		}
	}
}

namespace Eltanix 
{
	using SmartLocalization;

	using ElvaLia;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	/// <summary>
	/// Tells a game mode which section, pop-up and level to open when it starts. By default it
	/// opens no section, no pop-up and no level.
	/// </summary>
	[System.Serializable]
	public class GameModeInitialData
	{
		#region Data

		public int SectionToOpen;
		public int PopUpToOpen;
		public string LevelToInit;

		#endregion

		public GameModeInitialData()
		{
			SectionToOpen = (int)MenuSection.None;
			PopUpToOpen = (int)Ben10PopUpType.None;
			LevelToInit = null;
		}

		public GameModeInitialData(int sectionToOpen, int popUpToOpen, string levelToInit)
		{
			this.SectionToOpen = sectionToOpen;
			this.PopUpToOpen = popUpToOpen;
			this.LevelToInit = levelToInit;
		}
	}
}

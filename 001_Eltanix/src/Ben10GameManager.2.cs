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

	/// <summary>
	/// Current and previous player data. Both are null until they are assigned, and Reset nulls
	/// them again.
	/// </summary>
	public class GameState
	{
		#region Data

		public Ben10PlayerData CurrentPlayerData;
		public Ben10PlayerData PreviousPlayerData;

		#endregion

		#region Constructors

		public GameState ()
		{
			Init ();
		}

		#endregion

		#region Init

		/// <summary>
		/// Init the instance.
		/// </summary>
		public virtual void Init ()
		{
			CurrentPlayerData = null;
			PreviousPlayerData = null;
		}

		/// <summary>
		/// Reset the instance.
		/// </summary>
		public virtual void Reset ()
		{
			Init ();
		}

		#endregion
	}
}

/*
 * Plays a story between scenes and passes its arguments through PlayerPrefs. ShowStoryScene stores
 * the story id, the game mode to start and the level id, then switches to the Story scene. When
 * the loading screen finishes, StartStory shows the stored story. When a story page finishes,
 * GoToNextScene reads the mode and level back, switches to the Gameplay scene and clears all three
 * keys.
 */
namespace Eltanix 
{
	using UnityEngine;
	using ElvaLia;

	public class Ben10StoryGameMode : GameMode 
	{
		#region Data

		public const string PREF_STORY_ID = "story_id_pref";
		public const string PREF_GAMEMODETOSTART_ID = "gamemode_to_start_pref";
		public const string PREF_LEVEL_ID = "level_id_pref";

		#endregion
		
		#region Unity calls

		protected override void Awake ()
		{
			base.Awake ();
		}

		protected override void OnEnable ()
		{
			base.OnEnable ();
		}

		#endregion
		
		#region GameMode

		protected override void BindEvents ()
		{
			base.BindEvents ();
			StoryPage.OnPageShowed += HandleOnPageShowed;
			StoryPage.OnPageFinished += HandleOnPageFinished; 

			Ben10LoadingManager.OnLoadingScreenFinished += Ben10LoadingManager_OnLoadingScreenFinished;
		}

		protected override void UnBindEvents ()
		{
			StoryPage.OnPageShowed -= HandleOnPageShowed;
			StoryPage.OnPageFinished -= HandleOnPageFinished;

			Ben10LoadingManager.OnLoadingScreenFinished -= Ben10LoadingManager_OnLoadingScreenFinished;
			base.UnBindEvents ();
		}

		#region Ben10LoadingManager handling

		/// <summary>
		/// Both loading-screen arguments are ignored, so any finished loading screen starts the
		/// story.
		/// </summary>
		void Ben10LoadingManager_OnLoadingScreenFinished (int arg1, int arg2)
		{
			StartStory();
		}

		#endregion
        
		protected override void InitControllers ()
		{
			Ben10GameManager.Instance.Init (true);
			Ben10GameManager.Instance.NavigationManager.Init ();
			
			base.InitControllers ();
			
			Ben10GameManager.Instance.StoryManager.Init (true);
		}

		public void StartStory()
		{
			// With no stored id nothing is shown, but the key is removed either way, so the story
			// plays only once per ShowStoryScene call.
			string id = PlayerPrefs.GetString(PREF_STORY_ID);
			if(!string.IsNullOrEmpty(id))
			{
				Ben10GameManager.Instance.StoryManager.ShowStory(id);
			}

			PlayerPrefs.DeleteKey(PREF_STORY_ID);
		}

		public void GoToNextScene()
		{
			// PlayerPrefs returns 0 for a missing mode, and the level falls back to LVL_0001, so
			// missing keys still lead to a Gameplay scene switch.
			int modeToStart = PlayerPrefs.GetInt(PREF_GAMEMODETOSTART_ID);
			string levelId = PlayerPrefs.GetString(PREF_LEVEL_ID, "LVL_0001");
			Ben10GameManager.Instance.LoadingManager.SwitchScene((int)SceneEnum.Gameplay, false,
			                                                     modeToStart, (int)MenuSection.None, (int)Ben10PopUpType.None, levelId);
			
			CleanPrefs();
		}

		#endregion
        
		#region Event handling

		protected void HandleOnPageShowed (StoryPage storyPage)
		{

		}

		protected void HandleOnPageFinished (StoryPage storyPage)
		{
			// Every finished page leaves the scene; no page count is checked here.
			GoToNextScene();
		}

		#endregion
		#region Utils
		
		/// <summary>
		/// Shows the story scene.
		/// </summary>
		/// <param name="storyId">Story identifier.</param>
		/// <param name="modeTostart">Mode tostart.</param>
		/// <param name="levelIdToStart">Level identifier to start.</param>
		public static void ShowStoryScene(string storyId, Ben10GameModeType modeTostart, 
		                                  string levelIdToStart)
		{
			// The three keys must be written before the scene switch, because the Story scene
			// reads them back after loading.
			PlayerPrefs.SetString(PREF_STORY_ID, storyId);
			PlayerPrefs.SetInt(PREF_GAMEMODETOSTART_ID, (int)modeTostart);
			PlayerPrefs.SetString(PREF_LEVEL_ID, levelIdToStart);
			
			Ben10GameManager.Instance.LoadingManager.SwitchScene((int)SceneEnum.Story, false,
			                                                     (int)Ben10GameModeType.None, (int)MenuSection.None, (int)Ben10PopUpType.None, null);
		}
		
		/// <summary>
		/// Cleans the prefs.
		/// </summary>
		public static void CleanPrefs()
		{
			PlayerPrefs.DeleteKey(PREF_STORY_ID);
			PlayerPrefs.DeleteKey(PREF_LEVEL_ID);
			PlayerPrefs.DeleteKey(PREF_GAMEMODETOSTART_ID);
		}

		#endregion
	}
}

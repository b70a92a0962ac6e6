// The start: the scenes of the build (SceneEnum), with the objects the code finds there and their inspector values.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using Eltanix;
using Eltanix.TutorialSystem;

namespace Player
{
	/// <summary>
	/// One builder per scene index. Each scene's root objects are made inactive, filled, then switched on in
	/// order (data first, game modes last), as the engine wakes a loaded scene's objects.
	/// </summary>
	public static class Scenes
	{
		public const string SettingsPrefName = "game_settings";
		public const string PlayerPrefName = "player_data";

		static readonly List<GameObject> Roots = new List<GameObject>();

		public static void Register()
		{
			EngineHost.RegisterScene((int)SceneEnum.PreSplash, "PreSplash", () => Build(PreSplash));
			EngineHost.RegisterScene((int)SceneEnum.Splash, "Splash", () => Build(Splash));
			EngineHost.RegisterScene((int)SceneEnum.Gameplay, "Gameplay", () => Build(Gameplay));
			EngineHost.RegisterScene((int)SceneEnum.Story, "Story", () => Build(Story));
		}

		static void Build(Action fill)
		{
			Roots.Clear();
			fill();
			List<GameObject> roots = new List<GameObject>(Roots);
			Roots.Clear();
			foreach (GameObject root in roots)
			{
				root.SetActive(true);
			}
		}

		#region helpers

		/// <summary>A scene root, kept off until the whole scene is built.</summary>
		internal static GameObject Root(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			Roots.Add(go);
			return go;
		}

		internal static GameObject Go(string name, GameObject parent, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			if (!active)
			{
				go.SetActive(false);
			}
			return go;
		}

		internal static T Comp<T>(string name, GameObject parent, bool active = true) where T : Component
		{
			return Go(name, parent, active).AddComponent<T>();
		}

		internal static Text Label(string name, GameObject parent, string text = "")
		{
			Text label = Comp<Text>(name, parent);
			label.text = text;
			return label;
		}

		static Camera MainCamera(GameObject root)
		{
			root.tag = "MainCamera";
			return root.AddComponent<Camera>();
		}

		#endregion

		#region PreSplash (0)

		static void PreSplash()
		{
			MainCamera(Root("Main Camera"));
			Root("PreSplash").AddComponent<Ben10PreSplash>();
		}

		#endregion

		#region Splash (1)

		static void Splash()
		{
			MainCamera(Root("Main Camera"));
			Data();
			Canvas();
			Root("SplashManager").AddComponent<Ben10SplashManager>();
			Ben10SplashGameMode mode = Root("SplashGameMode").AddComponent<Ben10SplashGameMode>();
			mode.GameModeType = (int)Ben10GameModeType.Splash;
		}

		#endregion

		#region Story (3)

		static void Story()
		{
			MainCamera(Root("Main Camera"));
			Data();
			Canvas();
			Input();
			Ben10StoryGameMode mode = Root("StoryGameMode").AddComponent<Ben10StoryGameMode>();
			mode.GameModeType = (int)Ben10GameModeType.Story;
		}

		#endregion

		#region shared

		/// <summary>
		/// The DataManager with one child DataController per Ben10DataControllerType id.
		/// </summary>
		internal static DataManager Data()
		{
			GameObject root = Root("DataManager");
			DataManager manager = root.AddComponent<DataManager>();
			Controller<Ben10GameSettingsDataController>(root, Ben10DataControllerType.GameSettings).PlayerPrefName = SettingsPrefName;
			Controller<LevelsDataController>(root, Ben10DataControllerType.Levels);
			Controller<ModulesDataController>(root, Ben10DataControllerType.Modules);
			Controller<ModuleObjectsDataController>(root, Ben10DataControllerType.ModuleObjects);
			Controller<PlayerDataController>(root, Ben10DataControllerType.Player).PlayerPrefName = PlayerPrefName;
			Controller<StoreDataController>(root, Ben10DataControllerType.Store);
			Controller<ItemsDataController>(root, Ben10DataControllerType.Items);
			Controller<BoosterDataController>(root, Ben10DataControllerType.Boosters);
			Controller<CharacterDataController>(root, Ben10DataControllerType.Characters);
			Controller<TutorialDataController>(root, Ben10DataControllerType.Tutorials);
			Controller<OmnitrixDataController>(root, Ben10DataControllerType.Omnitrix);
			Controller<ChestDataController>(root, Ben10DataControllerType.Chests);
			Controller<LevelChestDataController>(root, Ben10DataControllerType.LevelChests);
			return manager;
		}

		static T Controller<T>(GameObject parent, Ben10DataControllerType type) where T : DataController
		{
			T controller = Comp<T>(typeof(T).Name, parent);
			controller.ControllerType = (int)type;
			return controller;
		}

		/// <summary>
		/// The input manager with the gesture recognizers that send it taps, drags and swipes.
		/// </summary>
		internal static InputManager Input()
		{
			GameObject input = Root("InputManager");
			input.AddComponent<ScreenRaycaster>();
			input.AddComponent<TapRecognizer>();
			return input.AddComponent<InputManager>();
		}

		/// <summary>
		/// The UI root the HUDs sit under, with the scene's pop-up manager (its windows go with the scene).
		/// </summary>
		internal static GameObject Canvas()
		{
			GameObject root = Root("_Gameplay");
			root.AddComponent<Canvas>();
			Comp<Ben10PopUpManager>("PopUpManager", root);
			return root;
		}

		#endregion

		#region Gameplay (2): menu and run

		static void Gameplay()
		{
			Camera camera = MainCamera(Root("Main Camera"));
			Ben10FollowTarget follow = camera.gameObject.AddComponent<Ben10FollowTarget>();
			follow.Offset = new Vector3(0f, 4f, -7f);
			follow.Rotation = new Vector3(15f, 0f, 0f);
			follow.FOV = 60f;
			follow.FollowSpeed = 8f;
			// The defaults too: the run's start restores them (RestorePosition) before the follow's first Start.
			follow.DefaultOffset = follow.Offset;
			follow.DefaultRotation = follow.Rotation;
			follow.DefaultFOV = follow.FOV;
			follow.enabled = false;
			camera.gameObject.AddComponent<CameraShake>().enabled = false;
			AlphaCameraFollowTest cameraStart = camera.gameObject.AddComponent<AlphaCameraFollowTest>();
			cameraStart.FollowTarget = follow;

			Data();
			GameObject ui = Canvas();

			Input();
			Managers.Place();

			// Run managers (the gameplay mode finds them).
			Root("ScoreManager").AddComponent<Ben10ScoreManager>().AutoInit = true;
			Root("ModuleGenerator").AddComponent<Ben10ModuleGenerator>();
			Root("InstantiateManager").AddComponent<RunnerInstantiateManager>();
			Root("PerformanceChecker").AddComponent<RunnerPerformanceChecker>();
			Ben10SoundManager sound = Root("SoundManager").AddComponent<Ben10SoundManager>();
			sound.MusicSource = Comp<AudioSource>("Music", sound.gameObject);
			sound.FXSource = Comp<AudioSource>("FX", sound.gameObject);

			GameObject missions = Root("MissionManager");
			MissionManager missionManager = missions.AddComponent<MissionManager>();
			missionManager.MissionControllerFactory = Run.MissionFactory(missions);
			Run.SpecialActions(Root("SpecialActionsManager"));

			// Player and the Rustbucket it starts in.
			Root(PlayerStatesFactory.DEFAULT_PARENT_NAME);
			Ben10PlayerController player = Run.Player();
			Run.Rustbucket();
			follow.Target = player.transform;

			TapToRunController tapToRun = Root("TapToRunController").AddComponent<TapToRunController>();

			// HUDs: the main menu and the run HUD.
			UIHUDMenu menu = Hud.Menu(ui);
			UIHUDGameplay hud = Hud.Gameplay(ui);

			// Debug components of the editor's scene.
			GameObject debug = Root("Debug");
			debug.AddComponent<TestLevelComplete>();
			debug.AddComponent<TestStory>();
			debug.AddComponent<TestLanguage>();
			debug.AddComponent<TestStoreDebug>();
			debug.GetComponent<TestStory>().StoryId = Ben10SplashManager.FIRST_STORY_ID;

			// Game modes last: both live in this scene; the loading manager starts the one it needs. Each
			// finds its data manager and run managers itself; the HUDs and the gameplay's tap-to-run are wired.
			GameObject modes = Root("GameModes");
			Ben10MenuGameMode menuMode = Comp<Ben10MenuGameMode>("MenuGameMode", modes);
			menuMode.GameModeType = (int)Ben10GameModeType.Menu;
			menuMode.UIHUDMainMenu = menu;
			menuMode.UIHUDGameplay = hud;
			menuMode.GameModeAudioClip = new AudioClip { name = "MenuMusic", length = 60f };

			Ben10GameplayGameMode runMode = Comp<Ben10GameplayGameMode>("GameplayGameMode", modes);
			runMode.GameModeType = (int)Ben10GameModeType.Gameplay;
			runMode.TapToRunController = tapToRun;
			runMode.UIHUDMainMenu = menu;
			runMode.UIHUDGameplay = hud;
			runMode.GameModeAudioClip = new AudioClip { name = "GameplayMusic", length = 60f };
		}

		#endregion
	}
}

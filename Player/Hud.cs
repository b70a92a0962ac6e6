// The start: the HUDs of scene 2 (main menu and run HUD) with the texts their controllers write.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using ElvaLia;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	/// <summary>
	/// Builds the run scene's two HUDs in code by creating child objects and wiring each controller
	/// field to them. Menu and Gameplay are the entry points. Score, WinConditions, WinCondition
	/// and WinConditionView are helpers they use, and PopUps reuses WinConditions as well.
	/// </summary>
	public static class Hud
	{
		/// <summary>
		/// The main menu: scoreboard (score, soft coins, lives, hard coins), sections (store, map, team) with
		/// their buttons, and the next level's card.
		/// </summary>
		public static UIHUDMenu Menu(GameObject ui)
		{
			GameObject root = Go("UI_MainMenu", ui, false);
			UIHUDMenu menu = root.AddComponent<UIHUDMenu>();
			// The menu's own part, which its window shows and hides; the sections and their buttons beside it stay when
			// it hides for them, and all go with the menu.
			menu.Animator = Comp<Animator>("Body", root);
			menu.OpenTriggerName = menu.CloseTriggerName = "";
			// The header is a child of the animator's object, so the scoreboard built under it
			// shows and hides together with the body.
			menu.Header = Comp<RectTransform>("Header", menu.Animator.gameObject);

			GameObject board = Go("Scoreboard", menu.Header.gameObject);
			UIHUDMenuScoreboardController scoreboard = board.AddComponent<UIHUDMenuScoreboardController>();
			// Score pairs a UIScoreController with a text label named after it. Here that gives a
			// "HighScore" object holding a "HighScoreText" label.
			scoreboard.HighScore = Score("HighScore", board);
			scoreboard.Coins = Widgets.Coins("SoftCoins", board);
			scoreboard.Lives = Widgets.Lives("Lives", board);
			scoreboard.ExpCoins = Widgets.HardCoins("HardCoins", board);
			menu.ScoreboardController = scoreboard;

			GameObject sections = Go("UI_MenuSections", root, false);
			UIHUDMenuController controller = sections.AddComponent<UIHUDMenuController>();
			// The sections controller receives the header that belongs to the menu body, so it can
			// reach the header even though it sits outside the body.
			controller.MenuHeader = menu.Header;
			controller.StoreTutorialID = Tutorials.Store;
			controller.MapTutorialID = Tutorials.Map;
			controller.TeamTutorialID = Tutorials.Team;
			// This ScrollSnap is the one each section button looks up below. It is created before
			// the pages, so it is the first ScrollSnap found under sections.
			Go("Pages", sections).AddComponent<ScrollSnap>();
			GameObject store = Go("Store", sections);
			UIStoreController storeController = store.AddComponent<UIStoreController>();
			// The store's three balance widgets and its categories are all built under StoreBody
			// rather than under the store root, so they live inside that container.
			storeController.BodyContainer = Comp<RectTransform>("StoreBody", store, false);
			storeController.CoinsController = Widgets.Coins("StoreSoftCoins", storeController.BodyContainer.gameObject);
			storeController.ExperienceController = Widgets.HardCoins("StoreHardCoins", storeController.BodyContainer.gameObject);
			storeController.LivesController = Widgets.Lives("StoreLives", storeController.BodyContainer.gameObject);
			storeController.Categories = Widgets.StoreCategories(storeController.BodyContainer.gameObject);
			controller.StoreController = storeController;
			controller.MapController = Widgets.Map(Go("Map", sections));
			GameObject team = Go("Team", sections);
			UIHUDTeamSectionController teamController = team.AddComponent<UIHUDTeamSectionController>();
			teamController.BodyContainer = Comp<RectTransform>("TeamBody", team, false);
			// Widgets.Team receives the team controller itself and fills it; nothing is returned
			// here.
			Widgets.Team(teamController, teamController.BodyContainer.gameObject);
			teamController.BenAvatar = Comp<UIBenSkinAvatar>("Ben", teamController.BodyContainer.gameObject);
			// The Image goes on the Ben object itself, so the avatar component and its image share
			// one GameObject.
			teamController.BenAvatar.Avatar = teamController.BenAvatar.gameObject.AddComponent<Image>();
			controller.TeamSectionController = teamController;
			menu.MenuController = controller;

			GameObject buttons = Go("MenuButtons", root);
			UIHUDMenuButtonsController buttonsController = buttons.AddComponent<UIHUDMenuButtonsController>();
			buttonsController.MenuController = controller;
			buttonsController.MenuButtons = new List<UIHUDMenuButtonController>();
			// The buttons are built in Store, Map, Team order and named after the section, such as
			// "MapButton". PageIndex is the enum's integer value, so the page order in the scroll
			// view has to follow MenuSection's numeric values.
			foreach (MenuSection section in new[] { MenuSection.Store, MenuSection.Map, MenuSection.Team })
			{
				UIHUDMenuButtonController button = Comp<UIHUDMenuButtonController>(section + "Button", buttons);
				button.PageIndex = (int)section;
				// Passing true lets the search also find a ScrollSnap whose object is inactive.
				// Every button gets the same instance.
				button.Scroll = sections.GetComponentInChildren<ScrollSnap>(true);
				buttonsController.MenuButtons.Add(button);
			}
			// The sections controller and the buttons controller now refer to each other; the
			// reverse link was set before the loop.
			controller.ButtonsController = buttonsController;

			GameObject card = Go("LevelDetails", menu.Animator.gameObject);
			UIHUDLevelDetailsController details = card.AddComponent<UIHUDLevelDetailsController>();
			// The card is built under the animated body, so it goes with the menu part.
			// WinConditions is called without live, so its views read the level's configured
			// conditions.
			details.Title = Label("NextLevel", card);
			details.WinConditionsController = WinConditions(card);
			menu.LevelDetails = details;
			return menu;
		}

		/// <summary>
		/// The run HUD ("UI_GameHUD"): score and coins, win conditions, hit points, omnitrix with its transform
		/// options, collected item and boosters.
		/// </summary>
		public static UIHUDGameplay Gameplay(GameObject ui)
		{
			// The run HUD opens and closes by its animator and hears the pop-ups through its window manager.
			GameObject root = Go("UI_GameHUD", ui, false);
			root.AddComponent<Animator>();
			root.AddComponent<UIWindowManager>().PopUpType = (int)Ben10PopUpType.None;
			UIHUDGameplay hud = root.AddComponent<UIHUDGameplay>();

			GameObject board = Go("Scoreboard", root);
			UIHUDScoreboardController scoreboard = board.AddComponent<UIHUDScoreboardController>();
			// Score and Multiplier are both direct children of the board. The multiplier is still
			// linked into the score controller, which then holds both texts.
			UIScoreLiveController score = Comp<UIScoreLiveController>("Score", board);
			score.ScoreText = Label("ScoreText", score.gameObject);
			score.Multiplier = Comp<UIScoreMultiplierLiveController>("Multiplier", board);
			score.Multiplier.MultiplierText = Label("MultiplierText", score.Multiplier.gameObject);
			scoreboard.Score = score;
			scoreboard.Coins = Widgets.Coins("RunCoins", board);
			hud.ScoreboardController = scoreboard;

			// Passing live as true makes each view that WinCondition builds get
			// UseWinConditionData set to false.
			hud.WinConditionsController = WinConditions(root, true);
			GameObject hitPoints = Go("HitPoints", root);
			UIHUDHitPointsController hits = hitPoints.AddComponent<UIHUDHitPointsController>();
			hits.FillImage = Comp<Image>("Fill", hitPoints);
			// The list of fill fractions rises and ends at 1f, which is a full bar.
			hits.HitPointsPerc = new List<float> { 0.34f, 0.67f, 1f };
			hud.HitPointsController = hits;
			hud.OmnitrixController = Widgets.Omnitrix(Go("Omnitrix", root));
			GameObject item = Go("CollectibleItem", root);
			UIHUDCollectibleItemController itemController = item.AddComponent<UIHUDCollectibleItemController>();
			itemController.ItemImage = Comp<Image>("ItemImage", item);
			hud.CollectibleItemController = itemController;
			// The booster ids come from World.BoosterIds(), the same source the BoosterSelection
			// pop-up uses for its list.
			hud.BoostersController = Widgets.Boosters(Go("Boosters", root), World.BoosterIds());
			return hud;
		}

		static UIScoreController Score(string name, GameObject parent)
		{
			UIScoreController score = Comp<UIScoreController>(name, parent);
			score.ScoreText = Label(name + "Text", score.gameObject);
			return score;
		}

		/// <summary>
		/// A list of win conditions, with one display prefab per condition type that has one.
		/// </summary>
		public static UIHUDWinConditionsController WinConditions(GameObject parent, bool live = false)
		{
			// The container holds the views created at runtime. The prefab list has six entries,
			// and BossHit and HexHit share the boss view type. The same live flag is applied to
			// every entry.
			GameObject go = Go("WinConditions", parent);
			UIHUDWinConditionsController controller = go.AddComponent<UIHUDWinConditionsController>();
			controller.WinConditionContainer = Comp<RectTransform>("Container", go);
			controller.WinConditionsPrefabs = new List<UIHUDWinConditionsController.UIWinConditionData>
			{
				WinCondition<UIHUDMetersWinConditionController>(Ben10WinConditionType.Meters, live),
				WinCondition<UIHUDCoinsWinConditionController>(Ben10WinConditionType.Coins, live),
				WinCondition<UIHUDEnemiesWinConditionController>(Ben10WinConditionType.KillEnemies, live),
				WinCondition<UIHUDEnemiesByTypeWinConditionController>(Ben10WinConditionType.KillEnemiesByType, live),
				WinCondition<UIHUDBossWinConditionController>(Ben10WinConditionType.BossHit, live),
				WinCondition<UIHUDBossWinConditionController>(Ben10WinConditionType.HexHit, live),
			};
			return controller;
		}

		/// <summary>
		/// A condition's display prefab; a live one (run HUD, pause, level end) counts from the running mission.
		/// </summary>
		static UIHUDWinConditionsController.UIWinConditionData WinCondition<T>(Ben10WinConditionType type, bool live) where T : UIWinConditionController
		{
			UIHUDWinConditionsController.UIWinConditionData data = new UIHUDWinConditionsController.UIWinConditionData();
			data.WinConditionType = type;
			// Prefabs.Asset runs this builder through EngineHost.BuildAsset and returns the T on
			// the built object. The parent is null, so each view gets a root of its own named
			// after the type, such as "Coins".
			data.Prefab = Prefabs.Asset(() => { T view = WinConditionView<T>(type.ToString(), null); view.UseWinConditionData = !live; return view; });
			return data;
		}

		/// <summary>
		/// A win-condition display: its text and image.
		/// </summary>
		public static T WinConditionView<T>(string name, GameObject parent) where T : UIWinConditionController
		{
			// A null parent gives a standalone root, which is the path used for prefabs. Otherwise
			// the view becomes a child of the parent.
			GameObject go = parent != null ? Go(name, parent) : new GameObject(name);
			T view = go.AddComponent<T>();
			// The text label is named after the view, such as "MetersGoalText".
			view.WinConditionText = Label(name + "GoalText", go);
			view.WinConditionImage = Comp<Image>("Icon", go);
			view.AccomplishedContainer = Comp<RectTransform>("Accomplished", go, false);
			// The cast succeeds for any view that is a UIHUDBossWinConditionController, which
			// covers both BossHit and HexHit. Every other view gets no hit buttons.
			UIHUDBossWinConditionController boss = view as UIHUDBossWinConditionController;
			if (boss != null)
			{
				// One marker per crystal of the boss's track (BossHurtButtonTrigger.Index).
				boss.HitButtons = new List<UIHUDBossHitButtonController>();
				for (int i = 0; i < 3; i++)
				{
					// This creates "HitButton0" to "HitButton2" with Index 0, 1 and 2, each with
					// an Image on its own object.
					UIHUDBossHitButtonController button = Comp<UIHUDBossHitButtonController>("HitButton" + i, go);
					button.Index = i;
					button.HitButtonImage = button.gameObject.AddComponent<Image>();
					boss.HitButtons.Add(button);
				}
			}
			return view;
		}
	}
}

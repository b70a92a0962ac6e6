// The start: the pop-up windows, one prefab per Ben10PopUpType at UI/PopUps/<name>, with the controller that serves it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using Eltanix;
using Eltanix.TutorialSystem;
using static Player.Scenes;

namespace Player
{
	/// <summary>
	/// Builds every pop-up window in code and registers each builder with EngineHost under a path.
	/// Register is the entry point; Window and Button are the shared construction helpers.
	/// </summary>
	public static class PopUps
	{
		/// <summary>
		/// Each pop-up is registered as this prefix plus its Ben10PopUpType name, such as
		/// "UI/PopUps/Pause".
		/// </summary>
		public const string Path = "UI/PopUps/";

		/// <summary>
		/// Builder of each pop-up's window, by Ben10PopUpType name.
		/// </summary>
		static readonly Dictionary<string, Func<GameObject>> Windows = new Dictionary<string, Func<GameObject>>
		{
			{ "TermsOfUsePopUp", Terms },
			{ "TermsOfUseDetail", TermsDetail },
			{ "Settings", Settings },
			{ "Pause", Pause },
			{ "LevelInfo", LevelInfo },
			{ "LevelCompleted", () => LevelEnd<UILevelCompleteController>("LevelCompleted").gameObject },
			{ "LevelFailed", () => { UILevelLostController lost = LevelEnd<UILevelLostController>("LevelFailed"); lost.TitleFormatKey = "LEVEL_FAILED_TITLE"; return lost.gameObject; } },
			{ "LevelCompleteExperience", Experience },
			{ "Continue", Continue },
			{ "TeamSelection", TeamSelection },
			{ "ImproveAlien", ImproveAlien },
			{ "ImproveOmnitrix", ImproveOmnitrix },
			{ "BenSkin", BenSkin },
			{ "BoosterSelection", BoosterSelection },
			{ "StoreItemInfo", StoreItemInfo },
			{ "ShopSuccess", ShopSuccess },
			{ "StoreItemBuyFailed", StoreItemBuyFailed },
			{ "StoreWaiting", () => Window<UICreditsController>("StoreWaiting").gameObject },
			// The in-game tap to run hint: its full-screen button closes it, and the pop-up below (the booster offer) is back.
			{ "TapToRunInGame", () => Window<UICreditsController>("TapToRunInGame", "BackButton").gameObject },
			{ "Reward", () => Reward("Reward") },
			{ "StoreReward", () => Reward("StoreReward") },
			{ "Language", Language },
			{ "Credits", () => Window<UICreditsController>("Credits", "BackButton").gameObject },
			{ "Debug", () => Window<UI_DebugMagic>("Debug", "UnLockAllLevels", "UnLockAllA1Levels", "AddCoins", "AddExperience", "Exit").gameObject },
		};

		public static void Register()
		{
			// The tutorial window is registered separately under the TutorialManager path, not
			// through the Windows table.
			EngineHost.RegisterPrefab(TutorialManager.TUTORIAL_GAME_UI_PATH, Tutorial);
			// The loop walks the enum names, not the table. An enum name with no builder is
			// skipped, and a table key that matches no enum name is never registered, so a new
			// pop-up needs both entries spelled identically.
			foreach (string name in Enum.GetNames(typeof(Ben10PopUpType)))
			{
				Func<GameObject> build;
				if (Windows.TryGetValue(name, out build))
				{
					// What gets registered is the builder itself, not a window already built.
					EngineHost.RegisterPrefab(Path + name, build);
				}
			}
		}

		#region helpers

		/// <summary>
		/// A window root: its window manager, its controller, a title and a labelled button per action.
		/// </summary>
		internal static T Window<T>(string name, params string[] buttons) where T : Component
		{
			// Each window is a new object with no parent, so it is a root of its own. The window
			// manager is added before the controller.
			GameObject go = new GameObject(name);
			go.AddComponent<UIWindowManager>();
			T controller = go.AddComponent<T>();
			// Each action name becomes a button. For example, "Retry" gives a "RetryButton" object
			// with a "RetryLabel" child. These buttons are not kept; a window that needs a button
			// reference calls Button itself.
			foreach (string button in buttons)
			{
				Button(button, go);
			}
			return controller;
		}

		internal static Button Button(string action, GameObject parent)
		{
			// The label is created as a child of the button object, and the action name is passed
			// to Label as its third argument.
			Button button = Comp<Button>(action + "Button", parent);
			Label(action + "Label", button.gameObject, action);
			return button;
		}

		#endregion

		#region windows

		static GameObject Terms()
		{
			// A window that must be answered: the back key does not close it.
			UITermsAndPolicyController terms = Window<UITermsAndPolicyController>("TermsOfUsePopUp", "Accept", "TermOfUse", "PrivacyPolicy");
			terms.IsAffectedByBackButton = false;
			return terms.gameObject;
		}

		static GameObject TermsDetail()
		{
			UITermsAndPolicyDetailController detail = Window<UITermsAndPolicyDetailController>("TermsOfUseDetail", "ClosePopUp");
			// Both text blocks are created under the scroll object, and each gets its own title
			// label.
			detail.Scroll = Comp<ScrollRect>("Scroll", detail.gameObject);
			detail.TermsText = Go("TermsText", detail.Scroll.gameObject, false);
			detail.PolicyText = Go("PolicyText", detail.Scroll.gameObject, false);
			Label("TermsTitle", detail.TermsText, "TermsOfUse");
			Label("PolicyTitle", detail.PolicyText, "PrivacyPolicy");
			return detail.gameObject;
		}

		static GameObject Settings()
		{
			UISettingsController settings = Window<UISettingsController>("Settings", "SaveAndClose", "OpenLanguage", "OpenCredits");
			GameObject go = settings.gameObject;
			// There is one option per UISettingOptionType member used here, each named after that
			// member.
			settings.Music = Option(UISettingOptionType.Music, go);
			settings.Sound = Option(UISettingOptionType.Sound, go);
			settings.Notifications = Option(UISettingOptionType.Notifications, go);
			settings.ParentalControl = Option(UISettingOptionType.ParentalControl, go);
			settings.Version = Label("Version", go);
			settings.LanguageText = Label("Language", go);
			// The language keys come from World rather than from the window.
			settings.LanguageKeys = World.LanguageKeys();
			return go;
		}

		static UISettingsOptionController Option(UISettingOptionType type, GameObject parent)
		{
			// The object is named after the type, such as "Music", and the type is stored so the
			// option knows which setting it represents.
			UISettingsOptionController option = Comp<UISettingsOptionController>(type.ToString(), parent);
			option.Type = type;
			return option;
		}

		static GameObject Pause()
		{
			UIPauseController pause = Window<UIPauseController>("Pause", "Continue", "Exit", "GoToMenu", "OpenSettings");
			GameObject go = pause.gameObject;
			// Pause shows stars and live win conditions, so its views count from the running
			// mission rather than from the level's data.
			pause.StarsController = Stars(go);
			pause.WinConditionsController = Hud.WinConditions(go, true);
			pause.CoinsController = Widgets.Coins("Coins", go);
			return go;
		}

		static UILevelStarsController Stars(GameObject parent)
		{
			// Three Images, "Star0" to "Star2", are stored in index order. Pause and both
			// level-end windows use this helper.
			UILevelStarsController stars = Comp<UILevelStarsController>("Stars", parent);
			stars.Stars = new List<Image>();
			for (int i = 0; i < 3; i++)
			{
				stars.Stars.Add(Comp<Image>("Star" + i, stars.gameObject));
			}
			return stars;
		}

		static GameObject LevelInfo()
		{
			UILevelInfoController info = Window<UILevelInfoController>("LevelInfo", "StartLevel", "ClosePopUpButton");
			GameObject go = info.gameObject;
			info.Title = Label("Title", go);
			info.LivesController = Widgets.Lives("Lives", go);
			// No live flag is passed, so these views read the level's configured conditions,
			// unlike Pause and the level-end windows.
			info.WinConditionsController = Hud.WinConditions(go);
			Widgets.Team(info, go);
			return go;
		}

		/// <summary>
		/// The constraint lets both level-end windows share this builder: LevelCompleted with
		/// UILevelCompleteController and LevelFailed with UILevelLostController. Both get the same
		/// three buttons.
		/// </summary>
		static T LevelEnd<T>(string name) where T : UILevelCompleteController
		{
			T window = Window<T>(name, "GoToMap", "Retry", "Next");
			GameObject go = window.gameObject;
			window.Title = Label("Title", go);
			window.CoinsController = Widgets.Coins("Coins", go);
			window.LivesController = Widgets.Lives("Lives", go);
			window.LevelStarsController = Stars(go);
			// The prize block holds the tap-to-open text and the chest amount under its own
			// "Prize" child.
			GameObject prize = Go("Prize", go);
			UILevelPrizeController prizeController = prize.AddComponent<UILevelPrizeController>();
			prizeController.TapToOpenText = Label("TapToOpen", prize);
			prizeController.ChestAmount = Label("ChestAmount", prize);
			window.PrizeController = prizeController;
			window.WinConditionsController = Hud.WinConditions(go, true);
			return window;
		}

		static GameObject Experience()
		{
			UILevelCompleteExperienceController window = Window<UILevelCompleteExperienceController>("LevelCompleteExperience", "Next", "GoToMap");
			GameObject go = window.gameObject;
			window.Title = Label("Title", go);
			GameObject exp = Go("Experience", go);
			UIExperienceController experience = exp.AddComponent<UIExperienceController>();
			experience.Result = Label("Result", exp);
			experience.ExperienceBar = Comp<Image>("Bar", exp);
			experience.ExperienceElementsParent = Comp<RectTransform>("Elements", exp);
			window.ExperienceController = experience;
			UIScoreController score = Comp<UIScoreController>("Score", go);
			score.ScoreText = Label("ScoreText", score.gameObject);
			window.ScoreController = score;
			// Widgets.Team must run first. The loop below reads window.Team, and the line after
			// reads window.OmnitrixController, and nothing else shown here sets either of them.
			Widgets.Team(window, go);
			window.AlienAvatars = new List<UIAlienAvatar>();
			// AlienAvatars gets one entry per team member, in team order. These are the same
			// avatar objects the team members hold, not copies.
			foreach (UIHUDTeamMember member in window.Team)
			{
				window.AlienAvatars.Add(member.Avatar);
			}
			// The omnitrix avatar is reused from the omnitrix controller, so both fields point to
			// one object.
			window.OmnitrixAvatar = window.OmnitrixController.OmnitrixAvatar;
			return go;
		}

		static GameObject Continue()
		{
			UI_ContinueGameController window = Window<UI_ContinueGameController>("Continue", "ContinueLevel", "Retry");
			window.LivesController = Widgets.Lives("Lives", window.gameObject);
			return window.gameObject;
		}

		static GameObject TeamSelection()
		{
			UIHUDTeamSelectionController window = Window<UIHUDTeamSelectionController>("TeamSelection", "ClosePopUp");
			GameObject go = window.gameObject;
			// Both init flags are set true, and the lists they refer to are filled below.
			window.MustInitAlienList = true;
			window.MustInitItemsList = true;
			window.Team = new List<UIHUDTeamMember>();
			for (int i = 0; i < 3; i++)
			{
				// Three members, "TeamMember0" to "TeamMember2", are created with TeamMemberIndex
				// 0, 1 and 2.
				UIHUDTeamMember member = Comp<RectTransform>("TeamMember" + i, go).gameObject.AddComponent<UIHUDTeamMember>();
				member.TeamMemberIndex = i;
				member.Avatar = Widgets.Avatar(member.gameObject);
				window.Team.Add(member);
			}
			window.AlienList = new List<UIHUDAlien>();
			GameObject aliens = Go("Aliens", go);
			foreach (string id in World.AlienIds())
			{
				UIHUDAlien alien = Widgets.Alien(id, aliens);
				// The aliens stand in a row, each in its own column, where the selector is moved to.
				RectTransform cell = alien.GetComponent<RectTransform>();
				// Count is read before Add, so it is the alien's index. The first alien spans x
				// from 0 to 0.1, the second from 0.1 to 0.2, and the tenth from 0.9 to 1.0. Ten
				// columns fill the parent's full width.
				cell.anchorMin = new Vector2(window.AlienList.Count * 0.1f, 0f);
				cell.anchorMax = cell.anchorMin + new Vector2(0.1f, 1f);
				window.AlienList.Add(alien);
			}
			window.Items = new List<UIHUDCollectibleItem>();
			GameObject items = Go("Items", go);
			foreach (string id in World.ItemIds())
			{
				// Each item object is named by its id and gets an amount label named "<id>Amount"
				// and an "Equipped" mark.
				UIHUDCollectibleItem item = Comp<RectTransform>(id, items).gameObject.AddComponent<UIHUDCollectibleItem>();
				item.CollectibleItemId = id;
				item.Avatar = Comp<UICollectibleItemAvatar>("Avatar", item.gameObject);
				item.Avatar.Icon = Comp<Image>("Icon", item.Avatar.gameObject);
				item.Avatar.AmountText = Label(id + "Amount", item.Avatar.gameObject);
				item.Avatar.EquippedMark = Go("Equipped", item.Avatar.gameObject, false);
				window.Items.Add(item);
			}
			window.OmnitrixController = Widgets.OmnitrixAvatar(go);
			window.TeamMemberSelector = Comp<Image>("TeamMemberSelector", go);
			window.AlienListMemberSelector = Comp<Image>("AlienSelector", go);
			window.ObjectTitle = Label("ObjectTitle", go);
			window.ObjectDescription = Label("ObjectDescription", go);
			return go;
		}

		static GameObject ImproveAlien()
		{
			UIImproveAlienController window = Window<UIImproveAlienController>("ImproveAlien", "GoBack");
			GameObject go = window.gameObject;
			window.Alien = Comp<RectTransform>("Alien", go).gameObject.AddComponent<UIHUDTeamMember>();
			window.Alien.Avatar = Widgets.Avatar(window.Alien.gameObject);
			window.HardCoins = Widgets.HardCoins("HardCoins", go);
			// These buttons are built directly rather than through Window, so their references can
			// be stored. "GoBack" is built through Window and is not kept.
			window.ImproveButton = Button("ImproveAlien", go);
			window.BuyImprovement = Button("BuyImprove", go);
			window.ButtonText = Label("ButtonText", go);
			window.TitleText = Label("Title", go);
			window.UpgradeInfoText = Label("UpgradeInfo", go);
			return go;
		}

		static GameObject ImproveOmnitrix()
		{
			UIImproveOmnitrixController window = Window<UIImproveOmnitrixController>("ImproveOmnitrix", "GoBack");
			GameObject go = window.gameObject;
			window.Omnitrix = Widgets.OmnitrixAvatar(go);
			window.HardCoins = Widgets.HardCoins("HardCoins", go);
			// Two bars are built, one for the current omnitrix level and one for the next.
			window.ActualLevelBar = LevelBar("ActualLevel", go);
			window.NextLevelBar = LevelBar("NextLevel", go);
			window.TittleText = Label("Title", go);
			window.DescriptionText = Label("Description", go);
			window.Improve = Button("ImproveOmnitrix", go);
			window.ImpoveHardCoin = Button("BuyImproveOmnitrix", go);
			window.PriceText = Label("Price", go);
			return go;
		}

		static UIOmnitrixLevelBarController LevelBar(string name, GameObject parent)
		{
			// Each bar gets a text named after it, such as "ActualLevelText", plus "Random" and
			// "Time" images.
			UIOmnitrixLevelBarController bar = Comp<UIOmnitrixLevelBarController>(name, parent);
			bar.LevelText = Label(name + "Text", bar.gameObject);
			bar.RandomChangeImage = Comp<Image>("Random", bar.gameObject);
			bar.TransformationTimeImage = Comp<Image>("Time", bar.gameObject);
			return bar;
		}

		static GameObject BenSkin()
		{
			UIBenSkinsController window = Window<UIBenSkinsController>("BenSkin", "Quit");
			window.CoinsController = Widgets.Coins("Coins", window.gameObject);
			// The skin list starts empty, and nothing here adds to it.
			window.Skins = new List<UIBenSkinController>();
			return window.gameObject;
		}

		static GameObject BoosterSelection()
		{
			// No action names are passed to Window. The open and use buttons are built below so
			// their GameObjects can be stored.
			UIHUDBoostersController window = Window<UIHUDBoostersController>("BoosterSelection");
			GameObject go = window.gameObject;
			window.IsPopUp = true;
			// The selection slides in and out by its animator ("Display", "Display_out").
			go.AddComponent<Animator>();
			window.Boosters = new List<UIHUDBoosterComponent>();
			foreach (string id in World.BoosterIds())
			{
				// One component per id from World.BoosterIds(), named by that id. Each has a
				// "Selected" effect, a prize label inside "PrizeContainer", and an amount label
				// inside "AmountContainer".
				UIHUDBoosterComponent booster = Comp<UIHUDBoosterComponent>(id, go);
				booster.BoosterId = id;
				booster.SelectedEffect = Go("Selected", booster.gameObject, false);
				booster.PrizeContainer = Go("PrizeContainer", booster.gameObject);
				booster.Prize = Label(id + "Prize", booster.PrizeContainer);
				booster.AmountContent = Go("AmountContainer", booster.gameObject);
				booster.Amount = Label(id + "Amount", booster.AmountContent);
				window.Boosters.Add(booster);
			}
			window.OpenButton = Button("OpenBoosterSelection", go).gameObject;
			window.UseButton = Button("UseBoosters", go).gameObject;
			return go;
		}

		static GameObject StoreItemInfo()
		{
			UIStoreItemDetailsController window = Window<UIStoreItemDetailsController>("StoreItemInfo", "BuyItem", "ClosePopUp");
			GameObject go = window.gameObject;
			window.CoinsController = Widgets.Coins("Coins", go);
			window.StoreItem = Widgets.StoreItem("Item", go);
			// The waiting window is a separate asset built by Prefabs.Asset, named "Waiting". It
			// is not the registered "StoreWaiting" pop-up.
			window.WaitingController = Prefabs.Asset(() => Window<UICreditsController>("Waiting"));
			return go;
		}

		static GameObject ShopSuccess()
		{
			UIStoreItemBuySuccess window = Window<UIStoreItemBuySuccess>("ShopSuccess", "CloseScreen");
			window.ItemText = Label("ItemText", window.gameObject);
			window.ItemSprite = Comp<Image>("ItemImage", window.gameObject);
			window.AutoCloseTime = 3f;
			window.Sprites = Widgets.StoreSprites();
			return window.gameObject;
		}

		/// <summary>
		/// The buy-failed window: the item refused, without the success text.
		/// </summary>
		static GameObject StoreItemBuyFailed()
		{
			// This reuses the success controller with the same close time and sprites, but
			// ItemText is left unassigned here.
			UIStoreItemBuySuccess window = Window<UIStoreItemBuySuccess>("StoreItemBuyFailed", "CloseScreen");
			window.ItemSprite = Comp<Image>("ItemImage", window.gameObject);
			window.AutoCloseTime = 3f;
			window.Sprites = Widgets.StoreSprites();
			return window.gameObject;
		}

		static GameObject Reward(string name)
		{
			// Both the "Reward" and "StoreReward" pop-ups come from this builder and differ only
			// in the root's name. The item template is a store item built inside the window.
			UI_RewardScreenController window = Window<UI_RewardScreenController>(name, "Collect");
			GameObject go = window.gameObject;
			window.ItemsContainer = Go("Items", go).transform;
			window.ItemTemplate = Widgets.StoreItem("ItemTemplate", go);
			return go;
		}

		static GameObject Language()
		{
			UILanguageSelectionController window = Window<UILanguageSelectionController>("Language", "ClosePopUp");
			GameObject go = window.gameObject;
			window.Selector = Comp<RectTransform>("Selector", go);
			window.Languages = new List<UILanguageElementController>();
			// The type name is qualified because, inside a method called Language, the plain name
			// would refer to that method.
			foreach (Eltanix.Language language in Enum.GetValues(typeof(Eltanix.Language)))
			{
				UILanguageElementController element = Comp<UILanguageElementController>(language.ToString(), go);
				element.Language = language;
				element.BGImage = element.gameObject.AddComponent<Image>();
				element.Checker = Comp<RectTransform>("Checker", element.gameObject);
				// Each element is named by the enum member, and its label gets the member's name
				// in lower case as Label's third argument.
				Label(language + "Label", element.gameObject, language.ToString().ToLowerInvariant());
				window.Languages.Add(element);
			}
			return go;
		}

		/// <summary>Gesture event class of each tutorial gesture.</summary>
		static readonly Dictionary<TutorialGestureEnum, Type> GestureTypes = new Dictionary<TutorialGestureEnum, Type>
		{
			{ TutorialGestureEnum.SwipeRightEvent, typeof(SwipeRightGestureTutorialEvent) }, { TutorialGestureEnum.SwipeLeftEvent, typeof(SwipeLeftGestureTutorialEvent) },
			{ TutorialGestureEnum.SwipeUpEvent, typeof(SwipeUpGestureTutorialEvent) }, { TutorialGestureEnum.SwipeDownEvent, typeof(SwipeDownGestureTutorialEvent) },
			{ TutorialGestureEnum.TapEvent, typeof(TapGestureTutorialEvent) }, { TutorialGestureEnum.Continue, typeof(ContinueGestureTutorialEvent) },
		};

		/// <summary>
		/// The in-run tutorial window: the text of the step, the speaker, the arrow and one gesture event prefab
		/// per gesture (the transformation ones serve every Transformation* id).
		/// </summary>
		static GameObject Tutorial()
		{
			GameTutorialEvent window = Window<GameTutorialEvent>("UI_GameHUD_Tutorial");
			GameObject go = window.gameObject;
			window.TutorialText = Label("TutorialText", go);
			window.ContinueButton = Button("Continue", go).gameObject;
			// The continue button is created and then deactivated, so it starts hidden.
			window.ContinueButton.SetActive(false);
			window.GwenSprite = Go("Gwen", go, false);
			window.BenSprite = Go("Ben", go, false);
			window.BossSprite = Go("Boss", go, false);
			window.TutorialArrow = Go("Arrow", go, false);
			List<GestureTutorialEvent> gestures = new List<GestureTutorialEvent>();
			foreach (TutorialGestureEnum id in Enum.GetValues(typeof(TutorialGestureEnum)))
			{
				Type type;
				// Any id missing from GestureTypes falls back to TransformIntoAlienTutorialEvent.
				if (!GestureTypes.TryGetValue(id, out type))
				{
					type = typeof(TransformIntoAlienTutorialEvent);
				}
				// Each gesture becomes its own asset. The lambda captures id and type, which are
				// declared fresh on every pass through the loop, so each builder keeps the values
				// from its own pass.
				gestures.Add(Prefabs.Asset(() =>
				{
					GestureTutorialEvent gesture = (GestureTutorialEvent)new GameObject(id.ToString()).AddComponent(type);
					gesture.Id = id;
					// This compares enum values, so it depends on the declaration order of
					// TutorialGestureEnum. Every id whose value is at or below SwipeDownEvent
					// shows arrows.
					gesture.ShowArrows = id <= TutorialGestureEnum.SwipeDownEvent;
					return gesture;
				}));
			}
			window.Gestures = gestures.ToArray();
			return go;
		}

		#endregion
	}
}

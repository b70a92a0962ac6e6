/*
 * Drives the menu through Player/ with typed commands and checks the printed screen text and the
 * saved player. Most tests start from Engine.BootToMenu, which finishes level 1 and restarts into
 * the menu. They then press controller methods and wait game seconds for windows to open or close.
 * Saved() reboots while keeping the data, so checks made after it read what was written to disk,
 * not what the running game holds. The static config event and the billing answer are set back in
 * finally blocks, so the next test in the "engine" collection starts with them unchanged.
 */
using System;
using System.IO;
using System.Linq;
using Eltanix;
using ElvaLia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The menu, through Player/: sections, map, team, upgrades, store, settings, language, credits, debug, skins.</summary>
	[Collection("engine")]
	public class MenuTests
	{
		/// <summary>
		/// Read through the game manager's singleton on every use, so after a reboot it gives the
		/// new game's player manager, not one from before the restart.
		/// </summary>
		static Ben10PlayerManager Players { get { return Ben10GameManager.Instance.Ben10PlayerManager; } }

		/// <summary>The player as saved: the game restarted and its data read back.</summary>
		static Ben10PlayerData Saved()
		{
			// Boot without fresh keeps the persistent data path, so the new game loads what the
			// previous one saved; the 8 s of game time give the boot time to reach the menu before
			// Players is read.
			Engine.Boot();
			Engine.Type("wait 8");
			return Players.Ben10Player;
		}

		/// <summary>
		/// First throws if the alien id is absent, so a missing alien fails the test with an
		/// exception rather than an assertion.
		/// </summary>
		static PlayerCharacterLevelData Alien(Ben10PlayerData player, string id) { return player.Characters.First(c => c.CharacterId == id); }

		/// <summary>
		/// Like Alien: First throws when no inventory entry has the id.
		/// </summary>
		static int Usages(Ben10PlayerData player, string id) { return player.Inventory.First(i => i.Id == id).MaxUsages; }

		[Fact]
		public void ASectionButtonOpensItsSectionAndTheSameAgainBringsTheMainMenuBack()
		{
			Engine.BootToMenu();
			string store = Engine.Type("press UIHUDMenuButtonsController.OpenStore", "wait 1", "screen");
			Assert.Contains("Bag of coins", store);
			Assert.DoesNotContain("HighScoreText", store);
			string team = Engine.Type("press UIHUDMenuButtonsController.OpenTeam", "wait 1", "screen");
			Assert.DoesNotContain("Bag of coins", team);
			// Pressing the open section's button again brings the main menu back, as HighScoreText
			// shows; ShowMap toggles the same way, and its second press hides LevelNumber.
			Assert.Contains("HighScoreText", Engine.Type("press UIHUDMenuButtonsController.OpenTeam", "wait 1", "screen"));
			Assert.Contains("LevelNumber: 3", Engine.Type("press UIHUDMenu.ShowMap", "wait 1", "screen"));
			Assert.DoesNotContain("LevelNumber", Engine.Type("press UIHUDMenu.ShowMap", "wait 1", "screen"));
		}

		[Fact]
		public void TheMapLocksLevelsByProgressAndTopLevelAndAnOpenOneOpensItsBriefing()
		{
			Engine.BootToMenu();
			string map = Engine.Type("press UIHUDMenuButtonsController.OpenMap", "wait 1", "screen");
			// With only level 1 finished, level 2 is open and level 3 is locked.
			Assert.Contains("LVL_0003: (button off)", map);
			Assert.DoesNotContain("LVL_0002: (button off)", map);
			// A locked level's button prints "is off", and the popup list stays empty.
			Assert.Contains("is off", Engine.Type("press LVL_0003/MapBase.Select"));
			Assert.Contains("popups: \n", Engine.Type("wait 1", "screen"));

			string info = Engine.Type("press LVL_0002/MapBase.Select", "wait 1", "screen");
			Assert.Contains("popups: LevelInfo", info);
			Assert.Contains("Title: Level 2", info);
			Assert.Contains("MetersGoalText: 400", info);
			Assert.Contains("LivesText: 3", info);
			string back = Engine.Type("press UILevelInfoController.ClosePopUpButton", "wait 8", "screen");
			Assert.Contains("popups: \n", back);
			Assert.Contains("mode: Menu", back);

			// A config that tops the game at level 1 locks level 2 although the progress opens it.
			string config = File.ReadAllText(Path.Combine(EngineHost.ResourcesFolder, "Files/JSon/config.json"));
			// The bundled config is copied to the persistent data path with json_version raised
			// from 1 to 2 and LVL_0060 replaced by LVL_0001; the locked level 2 after the boot
			// shows this copy is the one read.
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "config.json"),
				config.Replace("\"json_version\": \"1\"", "\"json_version\": \"2\"").Replace("LVL_0060", "LVL_0001"));
			Engine.Boot();
			Assert.Contains("LVL_0002: (button off)", Engine.Type("wait 8", "press UIHUDMenuButtonsController.OpenMap", "wait 1", "screen"));
		}

		[Fact]
		public void LeavingALevelForTheMapLoadsTheConfigOnceAndLandsOnTheMap()
		{
			int finished = 0;
			Action<bool> count = success => finished++;
			Engine.FirstStart("wait 8", "E", "wait 3");
			// Subscribing only after FirstStart leaves out the loads made while booting, so
			// exactly one load is counted on the way from level complete to the map.
			ConfigManager.OnConfigLoadFinished += count;
			try
			{
				string map = Engine.Type("press UILevelCompleteController.GoToMap", "wait 8", "screen");
				Assert.Equal(1, finished);
				Assert.Contains("mode: Menu", map);
				Assert.Contains("LevelNumber: 3", map);
				Assert.DoesNotContain("HighScoreText", map);
			}
			finally
			{
				ConfigManager.OnConfigLoadFinished -= count;
			}
		}

		[Fact]
		public void TheTeamTakesAnAlienNotInItAndEquipsHeldItemsAndSavesThem()
		{
			Engine.BootToMenu();
			Assert.Contains("popups: TeamSelection", Engine.Type("press UIHUDMenuButtonsController.OpenTeam", "wait 1",
				"press UIHUDTeamSectionController.SelectTeamMember 1", "wait 1", "screen"));
			Engine.Type("press UIHUDTeamSelectionController.SelectAlien DiamondHead");
			Assert.Equal(new[] { "DiamondHead", "HeatBlast", "FourArms" }, Players.GetTeam());
			// XLR8 takes the slot HeatBlast had, giving the team DiamondHead, XLR8, FourArms that
			// is checked after the reboot.
			Engine.Type("press UIHUDTeamSelectionController.SelectAlien XLR8");
			// The alien list's selector stands on the alien chosen.
			UIHUDTeamSelectionController window = UnityEngine.Object.FindObjectOfType<UIHUDTeamSelectionController>();
			Assert.Equal(window.AlienList.Single(a => a.CharacterDataId == "XLR8").GetComponent<RectTransform>().anchorMin, window.AlienListMemberSelector.rectTransform.anchorMin);
			string items = Engine.Type("press UIHUDTeamSelectionController.SelectItem Attack1", "press UIHUDTeamSelectionController.SelectItem Defense1", "screen");
			Assert.Contains("Attack1Amount: x0", items);
			Assert.Contains("ObjectTitle: Attack item 1", items);
			Assert.Contains("Greymatter: (button off)", items);

			// Ben's skins open from the team section and close.
			Assert.Contains("popups: BenSkin", Engine.Type("press UIHUDTeamSelectionController.ClosePopUp false", "wait 1", "press UIHUDTeamSectionController.SelectBen", "wait 1", "screen"));
			Assert.Contains("popups: \n", Engine.Type("press UIBenSkinsController.Quit", "wait 1", "screen"));

			Ben10PlayerData saved = Saved();
			Assert.Equal(new[] { "DiamondHead", "XLR8", "FourArms" }, saved.Team);
			Assert.Equal(new[] { "Attack1" }, Alien(saved, "XLR8").Inventory);
			// Only Attack1 is saved in XLR8's inventory, although Defense1 was selected too, and
			// its usages stay at the 0 shown as x0.
			Assert.Equal(0, Usages(saved, "Attack1"));
		}

		[Fact]
		public void UpgradesTakeExperienceOrHardCoinsAndAreRefusedWithout()
		{
			Engine.BootToMenu();
			Engine.Type("press UIHUDMenuButtonsController.OpenTeam", "wait 1", "press UIHUDTeamSectionController.ShowTeamMemberDetails 0", "wait 1");
			// Without experience or hard coins, ImproveAlien is off and BuyImprove leaves
			// DiamondHead at level 1.
			Assert.Contains("is off", Engine.Type("press UIImproveAlienController.ImproveAlien"));
			Engine.Type("press UIImproveAlienController.BuyImprove");
			Assert.Equal(1, Alien(Players.Ben10Player, "DiamondHead").Level);

			Players.AddHardCoins(100);
			// After 100 hard coins are added, BuyImprove succeeds and the window's title then
			// reads Level 3.
			Assert.Contains("Title: Level 3", Engine.Type("press UIImproveAlienController.BuyImprove", "screen"));
			// The 250 experience pay for the next level through ImproveAlien; reopening the
			// details first shows the window with the new experience.
			Ben10GameManager.Instance.Ben10CharacterManager.AddExperience(250, "DiamondHead");
			Engine.Type("press UIImproveAlienController.GoBack", "wait 1", "press UIHUDTeamSectionController.ShowTeamMemberDetails 0", "wait 1",
				"press UIImproveAlienController.ImproveAlien", "press UIImproveAlienController.GoBack", "wait 1");

			string omnitrix = Engine.Type("press UIHUDTeamSectionController.SelectOmnitrix", "wait 1", "press UIImproveOmnitrixController.BuyImproveOmnitrix", "screen");
			// The omnitrix level costs 50, and ImproveOmnitrix stays off until BuyImproveOmnitrix
			// can be paid with the next 100 hard coins.
			Assert.Contains("Price: 50", omnitrix);
			Assert.Contains("is off", Engine.Type("press UIImproveOmnitrixController.ImproveOmnitrix"));
			Players.AddHardCoins(100);
			Engine.Type("press UIImproveOmnitrixController.BuyImproveOmnitrix");

			Ben10PlayerData saved = Saved();
			Assert.Equal(3, Alien(saved, "DiamondHead").Level);
			Assert.Equal(2, saved.Omnitrix.Level);
			// DiamondHead reaches level 3 from one level bought with hard coins and one paid with
			// experience; 70 hard coins remain of those held before and the 200 added.
			Assert.Equal(70, saved.HardCoins);
		}

		[Fact]
		public void TheStoreSellsForEnoughCoinsRefusesTooFewAndRealMoneyGoesUnpaid()
		{
			Engine.BootToMenu();
			Engine.Type("press UIHUDMenuButtonsController.OpenStore", "wait 1");
			string bought = Engine.Type("press Defense1/UIStoreItem.Select", "wait 1", "press UIStoreItemDetailsController.BuyItem", "wait 1", "screen");
			Assert.Contains("popups: ShopSuccess", bought);
			// Defense1 costs all of the soft coins held, leaving 0.
			Assert.Contains("StoreSoftCoinsText: 0", bought);

			string refused = Engine.Type("wait 4", "press lives_01/UIStoreItem.Select", "wait 1", "press UIStoreItemDetailsController.BuyItem", "wait 1", "screen");
			Assert.Contains("popups: StoreItemInfo", refused);
			// Too few coins for lives_01: its info window stays open and the lives stay at 3.
			Assert.Contains("StoreLivesText: 3", refused);

			string unpaid = Engine.Type("press UIStoreItemDetailsController.ClosePopUp", "wait 1", "press hardcoins_02/UIStoreItem.Select", "wait 1",
				"press UIStoreItemDetailsController.BuyItem", "wait 1", "screen");
			// A real-money item fails while billing does not answer paid, and the hard coins stay
			// at 20.
			Assert.Contains("popups: StoreItemBuyFailed", unpaid);
			Assert.Contains("StoreHardCoinsText: 20", unpaid);

			// AnswerPaid is static and shared by all tests, so it is set back in finally even if
			// the purchase throws.
			Billing.BillingService.AnswerPaid = true;
			try
			{
				Engine.Type("wait 4", "press hardcoins_02/UIStoreItem.Select", "wait 1", "press UIStoreItemDetailsController.BuyItem", "wait 1");
			}
			finally
			{
				Billing.BillingService.AnswerPaid = false;
			}

			Ben10PlayerData saved = Saved();
			Assert.Equal(1, Usages(saved, "Defense1"));
			Assert.Equal(0, saved.SoftCoins);
			Assert.Equal(3, saved.Lives);
			// The paid purchase of hardcoins_02 raises the saved hard coins from 20 to 70, while
			// the refused lives and the spent soft coins stay as they were.
			Assert.Equal(70, saved.HardCoins);
		}

		[Fact]
		public void SettingsAreSavedAndAppliedToTheSound()
		{
			Engine.BootToMenu();
			string settings = Engine.Type("press UIHUDMenu.ShowSettings", "wait 1", "screen");
			Assert.Contains("Version: v0.10.12", settings);
			Engine.Type("press Music/UISettingsOptionController.Toggle", "press Sound/UISettingsOptionController.Toggle", "press Notifications/UISettingsOptionController.Toggle");
			Ben10SoundManager sound = UnityEngine.Object.FindObjectOfType<Ben10SoundManager>();
			// Toggling music and sound off sets both sources' volume to 0 at once, before any
			// save.
			Assert.Equal(0f, sound.MusicSource.volume);
			Assert.Equal(0f, sound.FXSource.volume);

			// After the reboot, the saved settings are read back and applied again to the new
			// sound manager's music source.
			Saved();
			Ben10GameSettings saved = (Ben10GameSettings)Ben10GameManager.Instance.Settings;
			Assert.False(saved.MusicEnabled);
			Assert.False(saved.NotificationsEnabled);
			Assert.Equal(0f, UnityEngine.Object.FindObjectOfType<Ben10SoundManager>().MusicSource.volume);
		}

		[Fact]
		public void AnotherLanguageChangesTheTextsAndStaysAfterARestart()
		{
			Engine.BootToMenu();
			string spanish = Engine.Type("press UIHUDMenu.ShowSettings", "wait 1", "press UISettingsController.OpenLanguage", "wait 1",
				"press UILanguageSelectionController.SelectLanguage 6", "wait 1", "screen");
			// Language index 6 puts the texts into Spanish at once, before the settings are saved.
			Assert.Contains("NextLevel: Nivel 2", spanish);
			string settings = Engine.Type("press UILanguageSelectionController.ClosePopUp", "wait 1", "screen");
			Assert.Contains("popups: Settings", settings);
			Assert.Contains("Language: Español", settings);
			// SaveAndClose stores the language, so the reboot still shows the Spanish text.
			Engine.Type("press UISettingsController.SaveAndClose", "wait 1");
			Engine.Boot();
			Assert.Contains("NextLevel: Nivel 2", Engine.Type("wait 8", "screen"));
		}

		[Fact]
		public void CreditsAndTermsGoBackToTheSettingsAndTheDebugScreenAddsCoinsAndUnlocksLevels()
		{
			Engine.BootToMenu();
			Assert.Contains("popups: Credits", Engine.Type("press UIHUDMenu.ShowSettings", "wait 1", "press UISettingsController.OpenCredits", "wait 1", "screen"));
			Assert.Contains("popups: Settings", Engine.Type("press UICreditsController.BackButton", "wait 1", "screen"));
			Assert.Contains("PolicyTitle: PrivacyPolicy", Engine.Type("press UISettingsController.OpenTermsAndPolicy true", "wait 1", "screen"));
			Assert.Contains("popups: Settings", Engine.Type("press UITermsAndPolicyDetailController.ClosePopUp", "wait 1", "screen"));
			Assert.Contains("TermsTitle: TermsOfUse", Engine.Type("press UISettingsController.OpenTermsAndPolicy false", "wait 1", "screen"));

			string map = Engine.Type("press UITermsAndPolicyDetailController.ClosePopUp", "wait 1", "press UISettingsController.OpenDebugScreen", "wait 1",
				"press UI_DebugMagic.AddCoins", "press UI_DebugMagic.UnLockAllA1Levels", "wait 8", "screen");
			// UnLockAllA1Levels leaves no locked level button on the map.
			Assert.DoesNotContain("(button off)", map);
			Assert.Contains("LevelNumber: 3", map);
			Ben10PlayerData saved = Saved();
			// The debug coins are saved: 600 soft coins, with LVL_0030 among the saved levels.
			Assert.Equal(600, saved.SoftCoins);
			Assert.Contains(saved.Levels, l => l.Id == "LVL_0030");
		}
	}
}

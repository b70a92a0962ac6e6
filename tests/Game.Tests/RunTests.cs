/*
 * Drives the game through Engine.Type command scripts (button presses, keys, waits and "screen"
 * dumps) and checks the resulting screen text, live scene objects and saved player data across
 * runs. Most tests start from BootToMenu, or from BootToLevel3 for a returning player. P and F
 * read the runner's lane, position, state and character from the newest player line of a screen
 * dump. Progress, boosters and prefs outlive Engine.Boot, so a reboot followed by a wait shows
 * what was actually saved.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Eltanix;
using ElvaLia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The run, through Player/: start, controls, pause, boosters, transformation, skill, level complete.</summary>
	[Collection("engine")]
	public class RunTests
	{
		/// <summary>
		/// Read through the singleton on every access, so after Engine.Boot it returns the new
		/// instance's manager rather than a stale one.
		/// </summary>
		static Ben10PlayerManager Players { get { return Ben10GameManager.Instance.Ben10PlayerManager; } }

		/// <summary>The player line's value of a key (lane, state, character) or a coordinate of pos (x, y, z).</summary>
		static string P(string screen, string key)
		{
			// Last is used because one Type call can return several screen dumps; if there is no
			// player line at all, Last throws.
			Match m = Regex.Matches(screen, @"player: lane=(\S+) pos=\((\S+),(\S+),(\S+)\) state=(\S+) character=(\S+)").Cast<Match>().Last();
			// The key's index maps to capture groups 1 to 6 in the regex's order; an unknown key
			// gives -1, so group 0 (the whole match) is returned.
			int i = System.Array.IndexOf(new[] { "lane", "x", "y", "z", "state", "character" }, key);
			return m.Groups[i + 1].Value;
		}

		/// <summary>
		/// InvariantCulture keeps "3.5" parsing the same on machines whose locale uses a decimal
		/// comma.
		/// </summary>
		static float F(string screen, string key) { return float.Parse(P(screen, key), CultureInfo.InvariantCulture); }

		/// <summary>A returning player whose next level is level 3 (levels 1 and 2 finished), in the menu.</summary>
		static void BootToLevel3()
		{
			// Plays the first run offered (level 2), ends it with E and goes to the map; the
			// reboot then rebuilds the menu from the saved progress.
			Engine.BootToMenu();
			Engine.Type("press UIHUDMenu.Run", "wait 5", "E", "wait 3", "press UILevelCompleteController.GoToMap", "wait 6");
			Engine.Boot();
			Engine.Type("wait 8");
		}

		[Fact]
		public void RunLeavesTheRustbucketRunsAndGeneratesTheLevelAhead()
		{
			Engine.BootToMenu();
			string start = Engine.Type("press UIHUDMenu.Run", "wait 1", "screen");
			Assert.Contains("mode: Gameplay", start);
			Assert.Equal("LeaveRustbucket", P(start, "state"));
			// After about 4 s in all, the leave animation has given way to the plain Run state.
			string run = Engine.Type("wait 3", "screen");
			Assert.Equal("Run", P(run, "state"));
			Assert.Contains("ScoreText: 0", run);
			Assert.Contains("CoinsGoalText: 20", run);
			string later = Engine.Type("wait 5", "screen");
			Assert.True(F(later, "z") > F(run, "z") + 20, later);
			int Meters(string s) { return int.Parse(Regex.Match(s, @"MetersGoalText: (\d+)").Groups[1].Value); }
			// The meters goal counts down from at most 400 as the runner advances.
			Assert.True(Meters(later) < Meters(run) && Meters(run) <= 400, later);
			float z = F(Engine.Type("up", "wait 15", "screen"), "z");
			var modules = Object.FindObjectsOfType<Module>().Select(m => m.transform.position.z).ToList();
			Assert.Contains(modules, m => m > z);
			// Fails if any module ended more than 60 m behind the runner, where 120 is treated as
			// a module's length; for z = 300, no module may start below 120.
			Assert.DoesNotContain(modules, m => m + 120 < z - 60);
			// The first run from a fresh menu is level 2, and it is saved as the last level
			// played.
			Assert.Equal("LVL_0002", PlayerPrefs.GetString("pref_last_played_level"));
		}

		[Fact]
		public void ArrowKeysMoveTheRunnerTheWayTheySayAndStopAtTheEdges()
		{
			Engine.BootToMenu();
			string jump = Engine.Type("press UIHUDMenu.Run", "wait 3", "up", "screen");
			Assert.Equal("Jump", P(jump, "state"));
			Assert.True(F(jump, "y") > 0.5f, jump);
			Assert.Equal("JumpChangeLaneLeft", P(Engine.Type("left", "screen"), "state"));
			// The lane change in the air goes on up to the jump's height before the fall.
			Assert.True(F(Engine.Type("wait 0.6", "screen"), "y") > 2f);
			// A second left in lane 0 keeps the runner at x 3; the lanes lie at x 3, 6 and 9.
			string leftEdge = Engine.Type("wait 0.4", "left", "screen");
			Assert.Equal("0", P(leftEdge, "lane"));
			Assert.Equal(3f, F(leftEdge, "x"));
			string right = Engine.Type("right", "wait 0.2", "screen");
			Assert.Equal("1", P(right, "lane"));
			Assert.Equal(6f, F(right, "x"));
			// Two rights from lane 1: the first reaches lane 2 and the second is ignored at the
			// edge.
			string rightEdge = Engine.Type("right", "wait 0.2", "right", "wait 0.1", "screen");
			Assert.Equal("2", P(rightEdge, "lane"));
			Assert.Equal(9f, F(rightEdge, "x"));
			Assert.Equal("Roll", P(Engine.Type("down", "screen"), "state"));
		}

		[Fact]
		public void PauseStopsTheRunContinueResumesExitAndGoToMenuLeave()
		{
			Engine.BootToMenu();
			string paused = Engine.Type("press UIHUDMenu.Run", "wait 4.5", "escape", "screen");
			Assert.Contains("popups: Pause", paused);
			Assert.True(Ben10GameManager.Instance.IsPaused);
			// While paused, z does not move over 2 s.
			Assert.Equal(F(paused, "z"), F(Engine.Type("wait 2", "screen"), "z"));
			string resumed = Engine.Type("press UIPauseController.Continue", "wait 1", "screen");
			Assert.DoesNotContain("Pause", resumed.Split('\n')[2]);
			Assert.True(F(resumed, "z") > F(paused, "z") + 5);
			string menu = Engine.Type("press UIHUDGameplay.Pause", "press UIPauseController.GoToMenu", "wait 6", "screen");
			Assert.Contains("mode: Menu", menu);
			Assert.Contains("NextLevel: Level 2", menu);
			string map = Engine.Type("press UIHUDMenu.Run", "wait 4", "press UIHUDGameplay.Pause", "press UIPauseController.Exit", "wait 6", "screen");
			Assert.Contains("mode: Menu", map);
			Assert.True(map.Contains("LevelNumber: 1"), map);
			Assert.DoesNotContain("NextLevel", map);
		}

		[Fact]
		public void OmnitrixTransformsIntoTheSlotsAlienSkillDrainsItAndTimeTurnsItBack()
		{
			BootToLevel3();
			// A charge item bought and equipped on the first alien: a tenth of the recharge as a head start once it is out.
			Engine.Type("press UIHUDMenuButtonsController.OpenStore", "wait 1", "press Charge1/UIStoreItem.Select", "wait 1", "press UIStoreItemDetailsController.BuyItem", "wait 5",
				"press UIHUDMenuButtonsController.OpenTeam", "wait 1", "press UIHUDTeamSectionController.SelectTeamMember 0", "wait 1",
				"press UIHUDTeamSelectionController.SelectItem Charge1", "press UIHUDTeamSelectionController.ClosePopUp false", "wait 1", "press UIHUDMenuButtonsController.OpenTeam", "wait 1");
			// The omnitrix charges over 10 s of the run (not while the tutorial pauses it); only then are its options there.
			string charged = Engine.Type("press UIHUDMenu.Run", "wait 14", "up", "wait 7", "screen");
			Assert.Equal("Eltanix", P(charged, "character"));
			string alien = Engine.Type("press UIHUDTransformController.TransformIntoAlien", "screen");
			TransformationManager omnitrix = Object.FindObjectOfType<TransformationManager>();
			Assert.Equal(Players.GetTeam()[0], P(alien, "character"));
			// The equipped charge item's tenth of the 10 s recharge gives 1 s as the head start.
			Assert.Equal(1f, omnitrix.CurrentRechargeTime);
			float before = omnitrix.CurrentTransformationTime;
			Engine.Type("press UIHUDGameplay.Pause", "wait 3");
			// Pausing freezes the transformation timer.
			Assert.Equal(before, omnitrix.CurrentTransformationTime);
			Engine.Type("press UIPauseController.Continue");
			string skill = Engine.Type("tap", "screen");
			Assert.Equal("Shoot", P(skill, "state"));
			// The skill costs more than the key-run time plus 0.5 s beyond plain elapsed time.
			Assert.True(omnitrix.CurrentTransformationTime < before - Player.Game.KeyRunTime - 0.5f);
			// Once the transformation time runs out, the runner turns back into Ben.
			Assert.Equal("Eltanix", P(Engine.Type("wait 9", "screen"), "character"));
		}

		[Fact]
		public void LevelCompleteSavesStarsAndScoreRetryReplaysNextGoesOnThroughExperience()
		{
			BootToLevel3();
			string done = Engine.Type("press UIHUDMenu.Run", "wait 5", "E", "wait 3", "screen");
			Assert.Contains("popups: LevelCompleted", done);
			Assert.Contains("Level 3 complete!", done);
			string retry = Engine.Type("press UILevelCompleteController.Retry", "wait 6", "screen");
			Assert.Contains("mode: Gameplay", retry);
			// Retry replays the same level rather than moving on.
			Assert.Equal("LVL_0003", Ben10GameManager.Instance.GetCurrentLevelId());
			// Three unmet win conditions: no star, but the level counts as done and the next one opens.
			Assert.Equal(0, Players.GetLevelPlayerData("LVL_0003").Stars);
			Assert.False(Ben10LevelManager.Instance.IsLevelLocked("LVL_0004"));
			// A drone destroyed as HeatBlast scores 150: a hundredth of it is HeatBlast's experience after the win, once.
			float experience = Players.GetPlayerCharacter("HeatBlast").Exp;
			// The level's tutorial stops the run: a tap, then a jump, moves it on.
			Engine.Type("wait 2", "tap", "wait 0.5", "up", "wait 1", "press TransformationManager.StartTransformed HeatBlast", "wait 1");
			ContentTests.Place("Enemy_Drone", 3f, 6f);
			Assert.Contains("ScoreText: 150", Engine.Type("left", "wait 1.5", "screen"));
			Assert.Contains("popups: LevelCompleteExperience", Engine.Type("E", "wait 3", "press UILevelCompleteController.Next", "wait 3", "screen"));
			// 150 score / 100 = 1 experience point, added only once, after the win.
			Assert.Equal(experience + 1f, Players.GetPlayerCharacter("HeatBlast").Exp);
			string briefing = Engine.Type("press UILevelCompleteExperienceController.Next", "wait 3", "screen");
			Assert.Contains("popups: LevelInfo", briefing);
			// The level briefing's start button moves on to level 4.
			string level4 = Engine.Type("press UILevelInfoController.StartLevel", "wait 8", "screen");
			Assert.Contains("mode: Gameplay", level4);
			Assert.Equal("LVL_0004", Ben10GameManager.Instance.GetCurrentLevelId());
		}

		[Fact]
		public void StarsCountMetConditionsUpToThreeAndOnlyABetterResultIsKept()
		{
			Engine.BootToMenu();
			Engine.Type("press UIHUDMenu.Run", "wait 5", "E", "wait 3", "press UILevelCompleteController.Retry", "wait 5");
			// Level 2 has two win conditions (400 m, 20 coins), both unmet: the third star comes from the padding.
			Assert.Equal(1, Players.GetLevelPlayerData("LVL_0002").Stars);
			for (int i = 0; i < 20; i++)
			{
				// Twenty coins, enough for the level's 20-coin goal on the next completion.
				ContentTests.Place("Coin", 6f, 3f + i, 1f);
			}
			Assert.Contains("LevelNumber: 1", Engine.Type("wait 3", "E", "wait 3", "press UILevelCompleteController.GoToMap", "wait 6", "screen"));
			// The coins goal met: a star more.
			Assert.Equal(2, Players.GetLevelPlayerData("LVL_0002").Stars);
			// One star is below the stored two, so this entry is not kept and the stored score
			// stays 0.
			Players.AddCompleteLevel(new PlayerLevelData { Id = "LVL_0002", Stars = 1, Score = 99 });
			Assert.Equal(0f, Players.GetLevelPlayerData("LVL_0002").Score);
			// An entry matching the stored two stars replaces the stored one; its score of 5 is
			// seen after the reboot.
			Players.AddCompleteLevel(new PlayerLevelData { Id = "LVL_0002", Stars = 2, Score = 5 });
			Engine.Boot();
			Engine.Type("wait 8");
			Assert.Equal(5f, Players.GetLevelPlayerData("LVL_0002").Score);
			Assert.Equal("LVL_0003", Ben10GameManager.Instance.GetNextLevelIdToPlay());
			// With level 2 set as the top level, nothing follows it.
			Ben10GameManager.Instance.Ben10ConfigManager.AppConfig.TopLevel = "LVL_0002";
			Assert.Null(Ben10LevelManager.Instance.GetNextLevelIdTo("LVL_0002"));
		}

		[Fact]
		public void TheRunOffersBoostersAndUseBoostersSpendsTheSelectedOwnedOne()
		{
			Engine.BootToMenu();
			string offer = Engine.Type("press UIHUDMenu.Run", "wait 3.5", "screen");
			Assert.Contains("popups: BoosterSelection", offer);
			// A fresh player starts with one coin magnet.
			Assert.Contains("CoinMagnetAmount: x1", offer);
			string open = Engine.Type("press UIHUDBoostersController.OpenBoosterSelection", "wait 2", "screen");
			Assert.True(Ben10GameManager.Instance.IsPaused);
			// The open selection pauses the run, so z stays where the offer left it.
			Assert.Equal(F(offer, "z"), F(open, "z"));
			string used = Engine.Type("press CoinMagnet/UIHUDBoosterComponent.SetActive", "press UIHUDBoostersController.UseBoosters", "wait 0.5", "screen");
			Assert.DoesNotContain("BoosterSelection", used);
			Assert.False(Ben10GameManager.Instance.IsPaused);
			Engine.Boot();
			Engine.Type("wait 8");
			// After the reboot only the selected booster has been spent; the unselected shield
			// keeps its one.
			Assert.Equal(0, Players.GetPlayerBooster("CoinMagnet").Amount);
			Assert.Equal(1, Players.GetPlayerBooster("Shield").Amount);
		}
	}
}

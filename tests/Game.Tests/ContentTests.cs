using System.Collections.Generic;
using System.Text.RegularExpressions;
using Eltanix;
using ElvaLia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>What stands on the track in a run: coins, enemies, obstacles and holes, chests, daily items.
	/// Each test runs level 1 from a first start; it meets what the levels' pieces place, or puts the project's own objects in the
	/// runner's path, as a module's layout would.</summary>
	[Collection("engine")]
	public class ContentTests
	{
		static Ben10PlayerController Runner { get { return Object.FindObjectOfType<Ben10PlayerController>(); } }

		/// <summary>A first start into level 1, through its tutorial (swipe left, swipe right): the runner runs in the centre lane.</summary>
		static string StartLevel1()
		{
			return Engine.FirstStart("wait 8", "left", "wait 1", "right", "wait 1", "screen");
		}

		/// <summary>The module object of that data id, laid out by a filter at the lane's x, ahead of the runner, at a height.</summary>
		internal static ModuleObject Place(string id, float x, float ahead, float y = 0f)
		{
			ModuleObjectFilter filter = new GameObject(id + "Filter").AddComponent<ModuleObjectFilter>();
			filter.transform.position = new Vector3(x, y, Runner.transform.position.z + ahead);
			filter.FixedModuleObjectList = new List<string> { id };
			return ModuleObjectFilter.InstantiateModuleObject(filter);
		}

		/// <summary>A value of the saved player (PlayerPrefs, data controller 4).</summary>
		static int Saved(string tag)
		{
			return int.Parse(Regex.Match(PlayerPrefs.GetString(Player.Scenes.PlayerPrefName), "\"" + tag + "\":\\s*\"(\\d+)\"").Groups[1].Value);
		}

		[Fact]
		public void CoinsShowInTheRunGiveALifeAtFiftyAndAreBankedAtLevelComplete()
		{
			Assert.Contains("RunCoinsText: 0", StartLevel1());
			int lives = Saved("lives");
			for (int i = 0; i < 44; i++)
			{
				Place("Coin", 6f, 27f + i, 1f);
			}
			// 6 coins of the start module and 44 more: the 50th gives a life, saved at once.
			string run = Engine.Type("wait 7", "screen");
			Assert.Contains("RunCoinsText: 50", run);
			Assert.Equal(lives + 1, Saved("lives"));
			Assert.Equal(500, Saved("s_coins"));

			Assert.Contains("CoinsText: 550", Engine.Type("E", "wait 3", "screen"));
			Assert.Equal(550, Saved("s_coins"));
		}

		[Fact]
		public void AnAlienDestroysEnemiesFromTheirLaneFromAboveAndRollingAndCombosCount()
		{
			StartLevel1();
			Engine.Type("press TransformationManager.StartTransformed HeatBlast", "wait 1");
			int died = 0;
			System.Action<DestructibleObject> count = d => died++;
			DestructibleObject.OnDied += count;
			try
			{
				Place("Enemy_Drone", 3f, 6f);
				Engine.Type("left", "wait 1.5");
				Assert.Equal(1, died);
				Place("Enemy_Drone", 3f, 8f);
				// Up through the drone; a swipe left in the air at the track's edge hits its side and falls back into the lane.
				string edge = Engine.Type("up", "wait 0.4", "left", "wait 2", "screen");
				Assert.Contains("player: lane=0 ", edge);
				Assert.Contains("state=Run", edge);
				Assert.Equal(2, died);
				Place("Enemy_Drone", 3f, 6f);
				Engine.Type("down", "wait 1.5");
				Assert.Equal(3, died);
			}
			finally
			{
				DestructibleObject.OnDied -= count;
			}
			// 150 a kill with the score multiplier growing by 0.1 a kill within 3 s: 150 + 165 + 180.
			string s = Engine.Type("screen"); Assert.True(s.Contains("ScoreText: 495"), s);
			Assert.True(Runner.ComboController.IsComboTime);
			Assert.Contains("state=Run character=HeatBlast", Engine.Type("screen"));

			// A change into a barrier turns HeatBlast back into Ben, whose change goes on into the track's side and returns to the lane.
			Engine.Type("right", "wait 1");
			Place("Obstacle_Barrier", 9f, 3f);
			string back = Engine.Type("right", "wait 1.5", "screen");
			Assert.Contains("player: lane=2 pos=(9,", back);
			Assert.Contains("state=Run character=Eltanix", back);
		}

		[Fact]
		public void AHitOrAHoleCostsALifeContinueRespawnsAndGameOverGoesToTheMapWithLivesRefilled()
		{
			StartLevel1();
			// Level 6's first piece: a shooting enemy in the right lane at z 40, a hole in the left one at 60.
			Engine.Type("press Ben10GameManager.GoToLevel LVL_0006", "wait 6");
			// An alien hit on its last hit point turns back into Ben and runs on: here by the shooter's shot.
			Assert.Contains("state=Run character=Eltanix", Engine.Type("press TransformationManager.StartTransformed HeatBlast", "right", "wait 2", "screen"));
			Assert.Equal(3, Saved("lives"));
			// Ben has one hit point: the hole takes it.
			string dead = Engine.Type("left", "left", "wait 8", "screen");
			Assert.Contains("popups: Continue", dead);
			Assert.Contains("state=Die", dead);
			Assert.Equal(2, Saved("lives"));
			string again = Engine.Type("press UI_ContinueGameController.ContinueLevel", "wait 3", "screen");
			Assert.DoesNotContain("Continue", again);
			Assert.Contains("state=Run", again);

			// Back at the piece's start: running into the shooter is a hit, and so is the respawn piece's barrier behind it.
			Assert.Contains("popups: Continue", Engine.Type("right", "wait 5", "screen"));
			Assert.Equal(1, Saved("lives"));
			Engine.Type("press UI_ContinueGameController.ContinueLevel", "wait 3");
			string failed = Engine.Type("right", "wait 5", "screen");
			Assert.Contains("popups: LevelFailed", failed);
			Assert.Contains("Title: Level 6 failed", failed);
			Assert.Equal(0, Saved("lives"));
			string map = Engine.Type("press UILevelLostController.Next", "wait 8", "screen");
			Assert.Contains("mode: Menu", map);
			Assert.Equal(3, Saved("lives"));
		}

		[Fact]
		public void AChestCollectedInARunIsOpenedFromLevelCompleteAndItsRewardSaved()
		{
			StartLevel1();
			Place("Chest_Generic", 6f, 12f, 1f);
			Engine.Type("wait 3");
			Assert.Equal(new[] { "Chest_Generic" }, Ben10GameManager.Instance.Ben10ScoreManager.ChestsCollected);
			int coins = Saved("s_coins") + (int)Ben10GameManager.Instance.ScoreManager.Coins, lives = Saved("lives");

			Assert.Contains("ChestAmount: x1", Engine.Type("E", "wait 3", "screen"));
			StoreItemData reward = Ben10GameManager.Instance.ChestManager.RewardList[0].Items[0];
			Assert.Contains("popups: Reward", Engine.Type("press UILevelPrizeController.OpenPrize", "wait 1", "screen"));
			// Collecting goes back to the level complete window, whose buttons save the player.
			string back = Engine.Type("press UI_RewardScreenController.Collect", "wait 1", "screen");
			Assert.Contains("popups: LevelCompleted", back);
			Assert.DoesNotContain("ChestAmount", back);
			Engine.Type("press UILevelCompleteController.GoToMap", "wait 6");
			bool isLives = reward.Type == (int)StoreItemType.Lives;
			Assert.Equal(lives + (isLives ? reward.Amount : 0), Saved("lives"));
			Assert.Equal(coins + (isLives ? 0 : reward.Amount), Saved("s_coins"));
		}

		[Fact]
		public void DailyItemsCollectedInRunsAreKeptAndTheRewardGoesOutOncePerDay()
		{
			// Level 1's first piece holds the five daily challenge items after its coins.
			StartLevel1();
			Engine.Type("wait 5");
			Assert.Equal("SumoBlue,SumoGreen,SumoOrange,SumoPurple,SumoRed", PlayerPrefs.GetString("dc_items"));
			Engine.Type("E", "wait 3", "press UILevelCompleteController.GoToMap", "wait 6");
			int coins = Saved("s_coins");

			Assert.Contains("popups: Reward", Engine.Type("press DailyChallengeManager.Reward", "wait 1", "screen"));
			Assert.Equal("coins_01", PlayerPrefs.GetString("dc_prizes"));
			Assert.Equal("", PlayerPrefs.GetString("dc_items"));
			Assert.True(Saved("s_coins") > coins);
			// Collecting closes the window over the map.
			string collected = Engine.Type("press UI_RewardScreenController.Collect", "wait 1", "screen");
			Assert.DoesNotContain("error", collected);
			Assert.Contains("popups: \n  LevelNumber: 1", collected);
			// Five more items the same day give no second reward.
			Engine.Type("press Ben10GameManager.GoToLevel LVL_0001", "wait 8", "left", "wait 1", "right", "wait 6");
			Assert.Equal(5, PlayerPrefs.GetString("dc_items").Split(',').Length);
			Engine.Type("E", "wait 3", "press UILevelCompleteController.GoToMap", "wait 6");
			Assert.DoesNotContain("popups: Reward", Engine.Type("press DailyChallengeManager.Reward", "wait 1", "screen"));
			Assert.Equal("coins_01", PlayerPrefs.GetString("dc_prizes"));
		}
	}
}

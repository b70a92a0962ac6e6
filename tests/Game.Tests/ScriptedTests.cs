using System.Linq;
using UnityEngine;
using Eltanix;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Scripted run events (boss, win conditions, module triggers and level actions, tutorials, chapter stories): the runner
	/// meets what the levels' pieces place, or the project's objects are placed in its path as a module's layout would, and the
	/// frame loop and contacts do the rest.
	/// </summary>
	[Collection("engine")]
	public class ScriptedTests
	{
		/// <summary>A first start: terms, story and level 1 (about 10 m in); then, if asked, another level from the run.</summary>
		static void Play(string level = null)
		{
			Engine.FirstStart("wait 5");
			if (level != null)
			{
				Engine.Type("press Ben10GameManager.GoToLevel " + level, "wait 6");
			}
		}

		static Ben10PlayerController Runner { get { return Object.FindObjectOfType<Ben10PlayerController>(); } }

		/// <summary>A trigger module object across the track, 2 m ahead of the runner; it is passed within the next 0.4 s.</summary>
		static T Place<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.transform.position = new Vector3(6f, 0f, Runner.transform.position.z + 2f);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = new Vector3(0f, 1f, 0f);
			box.size = new Vector3(12f, 6f, 1f);
			return go.AddComponent<T>();
		}

		/// <summary>Runs on to z, keeping to each track piece's coin lane (its barrier and enemy take the other two).</summary>
		static void RunOn(float z)
		{
			while (Runner.transform.position.z < z && !Engine.Type("screen").Contains("popups: Continue"))
			{
				float x = Runner.transform.position.x, piece = Mathf.Floor(Runner.transform.position.z / 120f) * 120f;
				Ben10Coin lane = Object.FindObjectsOfType<Ben10Coin>().FirstOrDefault(c => c.transform.position.z > piece && c.transform.position.z < piece + 120f);
				Engine.Type(lane != null && lane.transform.position.x < x - 1f ? "left" : lane != null && lane.transform.position.x > x + 1f ? "right" : "wait 0.3");
			}
		}

		static string Pass()
		{
			return Engine.Type("wait 0.4", "screen");
		}

		/// <summary>Plays on until the level ends or the runner dies (or stands still), typing each step's command; returns the screens seen.</summary>
		static string Fight(System.Func<string, string> step)
		{
			string seen = "", screen = Engine.Type("screen");
			for (int steps = 0; steps < 1000 && !screen.Contains("popups: Level") && !screen.Contains("popups: Continue"); steps++)
			{
				Engine.Type(step(screen));
				seen += screen = Engine.Type("screen");
			}
			return seen;
		}

		/// <summary>A swipe towards the lane at x, or a short wait in it.</summary>
		static string Towards(float x)
		{
			float me = Runner.transform.position.x;
			return x < me - 1f ? "left" : x > me + 1f ? "right" : "wait 0.2";
		}

		[Fact]
		public void CrystalsCostTheBossItsLivesAndItsDefeatCompletesTheLevel()
		{
			// Level 30 run straight on: BigBot comes, only the centre crystal is met, and with lives left the level fails at its end.
			Play("LVL_0030");
			Assert.Contains("BossHitGoalText: 3", Engine.Type("screen"));
			string straight = Fight(screen => "wait 0.3");
			Assert.Contains("boss: BigBot(Clone) lives=3 state=Idle", straight);
			Assert.Contains("BossHitGoalText: 2", straight);
			Assert.Contains("popups: LevelFailed", straight);
			Assert.False(Object.FindObjectOfType<Ben10BossEnemyController>().IsDefeated);

			// Keeping to the lane of the crystal ahead: each costs BigBot a life, and its defeat at the end completes the level.
			Engine.Type("press Ben10GameManager.GoToLevel LVL_0030", "wait 6");
			string fight = Fight(screen => Towards(Object.FindObjectsOfType<BossHurtButtonTrigger>().Select(c => c.transform.position)
				.Where(c => c.z > Runner.transform.position.z).OrderBy(c => c.z).Select(c => c.x).DefaultIfEmpty(Runner.transform.position.x).First()));
			Assert.Contains("BossHitGoalText: 1", fight);
			Assert.Contains("popups: LevelCompleted", fight);
			Assert.Contains("Level 30 complete!", fight);
			Assert.True(Object.FindObjectOfType<Ben10BossEnemyController>().IsDefeated);
		}

		[Fact]
		public void HexHitOnTheGroundLosesItsLivesAndItsDefeatCompletesTheLevel()
		{
			Play("LVL_0060");
			Assert.Contains("HexHitGoalText: 3", Engine.Type("screen"));
			Ben10HexBossController hex = Object.FindObjectOfType<Ben10HexBossController>();
			// Hex flies ahead, shoots at its shoot triggers and lands at its stops, shooting along its lane: the runner keeps out of
			// its shots and, once it has landed, out of its lane and, 50 m from it, turns into an alien (for 10 s, a full charge);
			// when it waits with no shot left, the first hit is a side attack (a swipe into its lane from the next one), the others a
			// roll attack in its lane (one swipe down: a second turns it into a plain roll).
			string fight = Fight(screen =>
			{
				Vector3 me = Runner.transform.position, at = hex.transform.position;
				System.Func<float, bool> shot = x => Object.FindObjectsOfType<Ben10HexProjectile>().Any(p => Mathf.Abs(p.transform.position.x - x) < 1f && p.transform.position.z > me.z - 2f);
				bool landed = at.y < 7.9f && at.z > me.z;
				if (landed && at.z - me.z < 50f && screen.Contains("character=Eltanix")) Engine.Type("press UIHUDTransformController.TransformIntoAlien");
				if (landed && hex.ActiveStates.Id == BossStateEnum.GroundIdle && hex.BossData.ShootsOnGround == 0 && !shot(at.x))
				{
					float side = Mathf.Abs(me.x - at.x);
					if (hex.BossData.Lives == 3)
					{
						return side < 1f ? (me.x > Player.Run.CentreLaneX ? "left" : "right") : side > 4f ? Towards(Player.Run.CentreLaneX) : at.z - me.z < 8f ? Towards(at.x) : "wait 0.1";
					}
					return side < 1f && at.z - me.z < 8f && !screen.Contains("state=FrontAttack") ? "down" : Towards(at.x);
				}
				return Towards(new[] { me.x, 3f, 9f, 6f }.Where(x => !shot(x) && !(landed && Mathf.Abs(x - at.x) < 1f)).DefaultIfEmpty(me.x).First());
			});
			foreach (string seen in new[] { "GoUp Ben10HexTurnGoBossState", "Landing Ben10HexLandingBossState", "GroundIdle Ben10HexGroundIdleBossState",
				"Hurt Ben10HexHitBossState", "Die Ben10HexDieBossState", "HexHitGoalText: 2", "HexHitGoalText: 1", "popups: LevelCompleted", "Level 60 complete!" })
			{
				Assert.Contains(seen, fight);
			}
			Assert.Matches("state=(Left|Right)HitAttack", fight);
			Assert.True(hex.IsDefeated);
		}

		[Fact]
		public void CoinsAndMetersCountDownInTheHudUntilDone()
		{
			Play("LVL_0006");
			Assert.Contains("CoinsGoalText: 60", Engine.Type("screen"));
			GameObject coin = Resources.Load<GameObject>(ElvaLia.ModuleObjectData.MODULE_OBJECT_RES_PATH + "Coin");
			for (int i = 0; i < 60; i++)
			{
				Object.Instantiate(coin, new Vector3(6f, 0f, Runner.transform.position.z + 3f + i * 1.2f), Quaternion.identity);
			}
			string half = Engine.Type("wait 3", "screen");
			Assert.Contains("CoinsGoalText: 34", half);
			Assert.Contains("MetersGoalText: 553", half);

			RunOn(605f);
			string done = Engine.Type("screen");
			Assert.DoesNotContain("CoinsGoalText", done);
			Assert.DoesNotContain("MetersGoalText", done);
			Assert.Contains("KillEnemiesByTypeGoalText: 5", done);
			Assert.Equal(2, Ben10GameManager.Instance.MissionManager.GetCurrentMissionsCompleted());
		}

		[Fact]
		public void KilledEnemiesCountDownBothKillConditionsUntilDone()
		{
			foreach (string level in new[] { "LVL_0004", "LVL_0005" })
			{
				Play(level);
				string goal = level == "LVL_0004" ? "KillEnemiesByTypeGoalText" : "KillEnemiesGoalText";
				int count = level == "LVL_0004" ? 3 : 5;
				Assert.Contains(goal + ": " + count, Engine.Type("press TransformationManager.StartTransformed HeatBlast", "wait 0.3", "screen"));
				for (int left = count - 1; left >= 0; left--)
				{
					// The level's tutorial stops the run on the way: a tap moves it on; a further step asks for a transformation.
					if (Engine.Type("screen").Contains("popups: Tutorial")) Engine.Type("tap", "wait 0.5");
					if (Engine.Type("screen").Contains("popups: Tutorial")) Engine.Type("press UIHUDTransformController.TransformIntoAlien", "wait 0.5");
					GameObject enemy = Object.Instantiate(Resources.Load<GameObject>(ElvaLia.ModuleObjectData.MODULE_OBJECT_RES_PATH + "Enemy_Drone"));
					enemy.transform.position = new Vector3(3f, 0f, Runner.transform.position.z + 6f);
					string hud = Engine.Type(left == count - 1 ? "left" : "down", "wait 1.5", "screen");
					Assert.Contains(left > 0 ? goal + ": " + left : "state=Run", hud);
				}
				Assert.DoesNotContain(goal, Engine.Type("screen"));
			}
		}

		[Fact]
		public void ModuleTriggersBlockInputMoveTheCameraEndTransformationsAndKill()
		{
			// Level 1's first piece holds input from z 10 to 20.
			Play();
			Assert.False(Runner.OmnitrixModel.activeSelf);
			RunOn(13f);
			Assert.Contains("lane=1", Engine.Type("left", "screen"));
			RunOn(22f);
			Assert.Contains("lane=0", Engine.Type("left", "screen"));

			// Level 2 starts as HeatBlast; past its tutorial (a jump, a roll) Ben is back at z 90.
			Engine.Type("press Ben10GameManager.GoToLevel LVL_0002", "wait 6");
			Assert.Contains("character=HeatBlast", Engine.Type("wait 3", "up", "wait 1", "down", "wait 1", "screen"));
			RunOn(88f);
			Assert.Contains("character=Eltanix", Engine.Type("wait 0.6", "screen"));

			// Level 6's first piece: a hole in the left lane at z 60, the camera raised at 75 and reset at 110.
			Engine.Type("press Ben10GameManager.GoToLevel LVL_0006", "wait 6");
			Assert.Contains("state=Die", Engine.Type("left", "wait 6", "screen"));
			Engine.Type("press UI_ContinueGameController.ContinueLevel");
			RunOn(77f);
			Engine.Type("wait 1");
			Assert.Equal(45f, Camera.main.fieldOfView);
			Assert.Equal(8f, Camera.main.transform.position.y, 1);
			RunOn(112f);
			Engine.Type("wait 1");
			Assert.Equal(new Vector3(0f, 4f, -7f), Camera.main.GetComponent<Ben10FollowTarget>().Offset);
			Assert.InRange(Camera.main.fieldOfView, 53f, 60f);
			Assert.Equal(4f, Camera.main.transform.position.y, 1);
		}

		[Fact]
		public void AnAlternativePathOpensOnlyForItsCharacters()
		{
			// Level 4's tutorial asks for a transformation; its fork (the piece before the finish) opens path 0 for the aliens,
			// path 1 for Ben.
			Play("LVL_0004");
			Engine.Type("wait 2", "tap", "wait 0.5", "press UIHUDTransformController.TransformIntoAlien", "wait 0.5");
			RunOn(690f);
			Engine.Type("press TransformationManager.StartTransformed FourArms");
			RunOn(720f);
			ElvaLia.Module next = Object.FindObjectsOfType<ElvaLia.Module>().Single(m => m.transform.position.z == 720f);
			Assert.Equal("M_Forest_Gate_0001", next.Data.Id);
			// Its gate stands in the centre lane: FourArms breaks through it and runs on.
			GateModuleObject gate = Object.FindObjectOfType<GateModuleObject>();
			string through = Engine.Type("right", "wait 1.5", "screen");
			Assert.True(gate.IsOpen);
			Assert.Contains("lane=1 ", through);
			Assert.Contains("state=Run character=FourArms", through);
		}

		[Fact]
		public void LevelStartAndFinishActionsOfTheirLevels()
		{
			// Level 6's first piece starts the run with the in-game tap to run.
			Play("LVL_0006");
			Assert.True(Runner.OmnitrixModel.activeSelf);
			Assert.Equal(10f, Ben10GameManager.Instance.TransformationManager.RechargeTime);
			string tapToRun = Engine.Type("screen");
			Assert.Contains("state=Run", tapToRun);
			Assert.Contains("popups: TapToRunInGame", tapToRun);
			// Its button closes it, and the booster offer below it is back.
			Assert.Contains("popups: BoosterSelection\n", Engine.Type("press UICreditsController.BackButton", "wait 0.1", "screen"));


			Engine.Type("press Ben10GameManager.GoToLevel LVL_0015", "wait 6");
			Assert.Equal(20f, Ben10GameManager.Instance.TransformationManager.RechargeTime);

			Engine.Type("press Ben10GameManager.GoToLevel LVL_0002", "wait 6");
			Place<LevelFinishedTriggerModuleObject>();
			Assert.Contains("popups: LevelCompleted", Pass());
			Assert.Contains("mode: Menu", Engine.Type("press UILevelCompleteController.Next", "wait 6", "screen"));
		}

		[Fact]
		public void TheGameTutorialFollowsTheGesturesAndMenuTutorialsShowOnce()
		{
			Play();
			string first = Engine.Type("wait 3", "screen");
			Assert.Contains("TutorialText: Swipe left to change lane.", first);
			Assert.Contains("TutorialText: Swipe right to change lane.", Engine.Type("left", "screen"));
			string after = Engine.Type("right", "wait 1", "screen");
			Assert.DoesNotContain("popups: Tutorial", after);
			Assert.DoesNotContain("TutorialText", after);

			Engine.Type("E", "wait 3", "press UILevelCompleteController.GoToMap", "wait 5");
			Engine.Boot();
			Engine.Type("wait 8");
			Assert.Contains("TutorialText: Store:", Engine.Type("press UIHUDMenuButtonsController.OpenStore", "wait 1", "screen"));
			Assert.DoesNotContain("TutorialText", Engine.Type("press UITutorial.NextStep", "wait 1", "screen"));
			Assert.Equal(1, PlayerPrefs.GetInt(Player.Tutorials.Store));
			Engine.Type("press UIHUDMenuButtonsController.OpenStore", "wait 1");
			Assert.DoesNotContain("TutorialText", Engine.Type("press UIHUDMenuButtonsController.OpenStore", "wait 1", "screen"));
			Assert.Contains("TutorialText: Map:", Engine.Type("press UIHUDMenuButtonsController.OpenMap", "wait 1", "screen"));
		}

		[Fact]
		public void ChapterStoriesPlayAtTheEndOfLevelsOneAndThirtyThenLeadOn()
		{
			Play();
			Place<LevelFinishedTriggerModuleObject>();
			Assert.Contains("Level 1 complete!", Pass());
			Assert.Contains("UI_Cinematic_01 1/3", Engine.Type("press UILevelCompleteController.Next", "wait 5", "screen"));
			string level2 = Engine.Type("tap", "wait 1", "tap", "wait 1", "tap", "wait 6", "screen");
			Assert.Contains("mode: Gameplay", level2);
			Assert.Equal("LVL_0002", Ben10GameManager.Instance.GetCurrentLevelId());

			Engine.Type("press Ben10GameManager.GoToLevel LVL_0030", "wait 6");
			Place<LevelFinishedTriggerModuleObject>();
			Assert.Contains("Level 30 complete!", Pass());
			Assert.Contains("UI_Cinematic_02 1/3", Engine.Type("press UILevelCompleteController.Next", "wait 5", "screen"));
			string menu = Engine.Type("tap", "wait 1", "tap", "wait 1", "tap", "wait 8", "screen");
			Assert.Contains("mode: Menu", menu);
			Assert.False(PlayerPrefs.HasKey("story_id_pref"));
		}



	}
}

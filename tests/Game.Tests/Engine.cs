using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Test helper: restarts of the engine stand-in and of the game, as Player/ boots it.</summary>
	public static class Engine
	{
		/// <summary>A restart of the engine, keeping the saved data or starting with none.</summary>
		public static void Restart(bool fresh = false)
		{
			if (fresh)
			{
				EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "eltanix-tests-" + Guid.NewGuid().ToString("N"));
			}
			EngineHost.Reset();
		}

		/// <summary>Boots the game through Player/ and returns what it printed.</summary>
		public static string Boot(bool fresh = false)
		{
			Restart(fresh);
			return Player.Game.Boot();
		}

		/// <summary>Runs typed commands as a player would and returns what they print.</summary>
		public static string Type(params string[] lines)
		{
			return string.Concat(lines.Select(Player.Game.Execute));
		}

		/// <summary>A first start: accepts the terms and taps through the first story into level 1, then runs the commands given.</summary>
		public static string FirstStart(params string[] then)
		{
			Boot(fresh: true);
			return Type(new[] { "wait 8", "press UITermsAndPolicyController.Accept", "wait 5", "tap", "wait 1", "tap", "wait 1", "tap" }.Concat(then).ToArray());
		}

		/// <summary>A first start that finishes level 1 (the editor's key E); the next start lands in the menu.</summary>
		public static string BootToMenu()
		{
			FirstStart("wait 8", "E", "wait 3", "press UILevelCompleteController.GoToMap", "wait 5");
			Boot();
			return Type("wait 8", "screen");
		}
	}
}

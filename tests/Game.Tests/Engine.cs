using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Test helper: a restart of the engine stand-in, keeping or dropping the saved data.</summary>
	public static class Engine
	{
		public static void Restart(bool fresh = false)
		{
			if (fresh)
			{
				EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "eltanix-tests-" + Guid.NewGuid().ToString("N"));
			}
			EngineHost.Reset();
		}
	}
}

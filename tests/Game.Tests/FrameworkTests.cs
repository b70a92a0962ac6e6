/*
 * Checks the framework's data layer apart from the game, using a DataManager built by hand with
 * one settings controller. It covers settings saved and read back across an engine restart, a
 * controller's tagged JSON, and JsonUtils reading string-encoded values.
 */
using System.Collections.Generic;
using System.IO;
using ElvaLia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Framework rules the jobs rest on, through its own code as the game joins it.</summary>
	[Collection("engine")]
	public class FrameworkTests
	{
		/// <summary>
		/// The settings controller sits on a child object, with ControllerType 0 as the id that
		/// GetDataController(0) looks up and "settings" as its pref name.
		/// </summary>
		static DataManager NewDataManager()
		{
			var go = new GameObject("DataManager");
			var child = new GameObject("Settings");
			child.transform.SetParent(go.transform);
			var settings = child.AddComponent<GameSettingsDataController>();
			settings.ControllerType = 0;
			settings.PlayerPrefName = "settings";
			return go.AddComponent<DataManager>();
		}

		[Fact]
		public void ChangedSettingsAreReadBackAfterARestart()
		{
			Engine.Restart(fresh: true);
			NewDataManager().Init();
			GameManager.Instance.ChangeSettings(new GameSettings { MusicEnabled = false, SoundEnabled = true, NotificationsEnabled = true });

			// Without fresh the data path is kept, so the new manager can read what ChangeSettings
			// saved.
			Engine.Restart();
			NewDataManager();
			GameSettings read = GameManager.LoadSettingsStatic<GameSettings>(true);
			Assert.False(read.MusicEnabled);
			Assert.True(read.SoundEnabled);
			Assert.True(read.NotificationsEnabled);
		}

		[Fact]
		public void DataControllerWrapsDataUnderItsTagAndKeepsOldDataOnNull()
		{
			Engine.Restart(fresh: true);
			DataManager manager = NewDataManager();
			manager.Init();
			DataController controller = manager.GetDataController(0);
			controller.SetNewData(new GameSettings { MusicEnabled = true });
			string saved = controller.Data;
			Assert.StartsWith("{\"game_settings\":", saved);
			// Null data leaves the stored JSON as it was.
			controller.SetNewData<GameSettings>(null);
			Assert.Equal(saved, controller.Data);
			Assert.Null(manager.GetDataController(42));
		}

		[Fact]
		public void JsonUtilsReadsStringEncodedValuesAndFallsBackOnBadOnes()
		{
			var dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize("{\"n\":\"12\",\"f\":\"1.5\",\"b\":\"True\",\"bad\":7,\"s\":\"x\"}");
			Assert.Equal(12, JsonUtils.DeserializeIntParam("n", dict));
			Assert.Equal(1.5f, JsonUtils.DeserializeFloatParam("f", dict));
			Assert.True(JsonUtils.DeserializeBoolParam("b", dict));
			// Here "bad" holds the bare number 7 rather than a string, and the default 3 is
			// returned.
			Assert.Equal(3, JsonUtils.DeserializeIntParam("bad", dict, 3));
			Assert.Equal("d", JsonUtils.DeserializeStringParam("missing", dict, "d"));
			// Ints are written as a quoted string followed by a comma.
			Assert.Equal("\"n\":\"12\",", JsonUtils.SerializeIntParam("n", 12));
		}
	}
}

/*
 * Boots the game, either from scratch or from saved data, through Engine and drives it with typed
 * commands. Each test then checks the printed screen text, PlayerPrefs and the config file in the
 * persistent data path. The tests share one engine, so they run one at a time in the "engine"
 * collection, and each boots again before it checks anything.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The start, through Player/'s own boot: splash, terms, story, menu, remote config.</summary>
	[Collection("engine")]
	public class BootTests
	{
		[Fact]
		public void FirstStartWaitsForTheTermsThenPlaysTheStoryIntoLevelOne()
		{
			// A fresh boot points the engine at a new data folder, so the terms popup shows as on
			// a first start.
			Engine.Boot(fresh: true);
			string splash = Engine.Type("wait 8", "screen");
			Assert.Contains("popups: TermsOfUsePopUp", splash);

			string story = Engine.Type("press UITermsAndPolicyController.Accept", "wait 5", "screen");
			Assert.Contains("scene: 3 Story", story);
			Assert.Contains("1/3", story);
			Assert.Contains("2/3", Engine.Type("tap", "wait 1", "screen"));

			// Two more taps pass the rest of the three-page story, and the 6 s wait lets level 1
			// load.
			string level = Engine.Type("tap", "wait 1", "tap", "wait 6", "screen");
			Assert.Contains("scene: 2 Gameplay", level);
			Assert.Contains("mode: Gameplay", level);
			Assert.Equal(1, PlayerPrefs.GetInt("TOU_ACCEPTED"));
		}

		[Fact]
		public void SecondStartSkipsTheTermsAndShowsTheMenu()
		{
			string menu = Engine.BootToMenu();
			Assert.True(menu.Contains("mode: Menu"), menu);
			Assert.DoesNotContain("TermsOfUsePopUp", menu);
			Assert.Contains("500", menu);
		}

		[Fact]
		public void ANewerRemoteConfigIsFetchedSavedAndUsed()
		{
			// The body the local server returns for every request. It lists two aliens, one
			// enabled and one not.
			const string served = "{\"json_version\":\"9\",\"android\":{\"current_build\":{\"version\":\"1\",\"force_update\":\"False\",\"update_meesage\":\"\",\"update_download_link\":\"\"},\"app_config\":{\"top_level\":\"LVL_0002\"},\"aliens\":[{\"id\":\"DiamondHead\",\"enabled\":\"True\"},{\"id\":\"HeatBlast\",\"enabled\":\"False\"}],\"items\":[]}}";
			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add("http://localhost:8765/");
				listener.Start();
				var serving = new Thread(() =>
				{
					while (listener.IsListening)
					{
						HttpListenerContext context;
						// GetContext throws once the listener is stopped, which ends this loop and
						// its background thread.
						try { context = listener.GetContext(); } catch { return; }
						byte[] body = Encoding.UTF8.GetBytes(served);
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				}) { IsBackground = true };
				serving.Start();

				Engine.Boot(fresh: true);
				// The server answers only during these 8 s of game time and is stopped before any
				// check runs.
				Engine.Type("wait 8");
				listener.Stop();
			}
			string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "config.json"));
			// Spaces are stripped so the match holds however the saved JSON is spaced.
			Assert.Contains("\"json_version\":\"9\"", saved.Replace(" ", ""));
			Assert.Equal("LVL_0002", Eltanix.Ben10ConfigManager.Instance.AppConfig.TopLevel);
			// Of the aliens the config lists, the enabled one stays in the team and the disabled one leaves it.
			var team = Eltanix.Ben10GameManager.Instance.Ben10PlayerManager.GetTeam();
			Assert.Contains("DiamondHead", team);
			Assert.DoesNotContain("HeatBlast", team);
		}
	}
}

// The start: managers of scene 2 whose inspector lists hold data (maps, skyboxes, avatars, daily challenge, UI
// tutorials), and the prefabs those lists name (Maps/..., Skybox/...).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	/// <summary>
	/// Builds the data lists of scene 2's managers from code, and registers the map and skybox
	/// prefabs those lists name by path.
	/// </summary>
	public static class Managers
	{
		/// <summary>Map of each chapter: the chapter number is the map id.</summary>
		static List<MapData> Maps()
		{
			List<MapData> maps = new List<MapData>();
			// Chapters sort by their numeric value, and each map's first level is the chapter's
			// lowest level number. For example, levels 1 to 10 in chapter "1" give map Id "1",
			// FirstLevelIndex 1 and path "Map_1".
			foreach (var chapter in Levels().GroupBy(l => l.chapter).OrderBy(g => int.Parse(g.Key)))
			{
				MapData map = new MapData();
				map.Id = chapter.Key;
				map.FirstLevelIndex = chapter.Min(l => l.number);
				map.MapPath = "Map_" + chapter.Key;
				maps.Add(map);
			}
			return maps;
		}

		/// <summary>The levels of the bundled level data: id, chapter and number.</summary>
		static List<(string id, string chapter, int number)> Levels()
		{
			List<(string, string, int)> levels = new List<(string, string, int)>();
			string path = System.IO.Path.Combine(EngineHost.ResourcesFolder, "GameData", "levelsdata.json");
			// With no level file the list is empty, so no maps and no map prefabs exist.
			if (System.IO.File.Exists(path))
			{
				using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(path)))
				{
					foreach (JsonElement level in doc.RootElement.GetProperty("levels").GetProperty("levels").EnumerateArray())
					{
						string id = World.Str(level, "id");
						int number;
						// The level number is the text after the last underscore, so "LVL_0015"
						// gives 15; text that is not a number leaves 0.
						int.TryParse(id.Substring(id.LastIndexOf('_') + 1), out number);
						// A level whose "ch" value World.Str returns as null goes to chapter "0".
						levels.Add((id, World.Str(level, "ch") ?? "0", number));
					}
				}
			}
			return levels;
		}

		/// <summary>
		/// The manager objects placed in scene 2, with their lists.
		/// </summary>
		public static void Place()
		{
			GameObject root = Root("Managers");
			MapManager maps = Comp<MapManager>("MapManager", root);
			// MapList is a non-public field, so it is filled by reflection with the same map list
			// Register builds prefabs for.
			typeof(MapManager).GetField("MapList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(maps, Maps());

			SkyboxProvider skyboxes = Comp<SkyboxProvider>("SkyboxProvider", root);
			skyboxes.SkyboxPaths = new List<SkyboxProvider.SkyboxData>();
			foreach (SkyboxType type in new[] { SkyboxType.Main, SkyboxType.City })
			{
				SkyboxProvider.SkyboxData data = new SkyboxProvider.SkyboxData();
				data.Type = type;
				// These paths match the names Register uses for the skybox prefabs.
				data.Path = "Skybox_" + type;
				data.Offset = new Vector3(0f, 0f, 200f);
				skyboxes.SkyboxPaths.Add(data);
			}

			CharacterAvatarManager avatars = Comp<CharacterAvatarManager>("CharacterAvatarManager", root);
			avatars.AvatarsData = new List<CharacterAvatarData>();
			// The main character comes first, then each alien, and each avatar is a child object
			// named by its character id.
			foreach (string id in new[] { Run.MainCharacterId }.Concat(World.AlienIds()))
			{
				CharacterAvatarData avatar = Comp<CharacterAvatarData>(id, avatars.gameObject);
				avatar.CharacterId = id;
				avatars.AvatarsData.Add(avatar);
			}

			DailyChallengeManager daily = Comp<DailyChallengeManager>("DailyChallengeManager", root);
			daily.ValidItems = new List<string> { "SumoBlue", "SumoGreen", "SumoOrange", "SumoPurple", "SumoRed" };
			daily.Prizes = new List<string> { "coins_01", "hardcoins_01", "lives_01" };

			UITutorialManager tutorials = Comp<UITutorialManager>("UITutorialManager", root);
			tutorials.TutorialsData = new List<UITutorialData>();
		}

		public static void Register()
		{
			foreach (MapData data in Maps())
			{
				MapData map = data;
				// Each registration captures its own chapter, so "Maps/Map_1" builds chapter 1's
				// bases when loaded.
				EngineHost.RegisterPrefab("Maps/" + map.MapPath, () => Map(map));
			}
			foreach (SkyboxType type in new[] { SkyboxType.Main, SkyboxType.City })
			{
				string name = "Skybox_" + type;
				// The prefab path is the provider's base path plus "Skybox_Main" or "Skybox_City",
				// the same names Place gives the provider.
				EngineHost.RegisterPrefab(SkyboxProvider.DEFAULT_SKYBOX_BASE_PATH + name, () => new GameObject(name).AddComponent<Ben10Skybox>().gameObject);
			}
		}

		/// <summary>
		/// A chapter's map: a base per level (button, number, pivot of the player indicator) linked in order,
		/// and the player indicator.
		/// </summary>
		static GameObject Map(MapData data)
		{
			GameObject go = new GameObject(data.MapPath);
			Map map = go.AddComponent<Map>();
			map.Id = data.Id;
			map.Bases = new List<MapBase>();
			MapBase previous = null;
			// Bases follow the level-number order and form a single chain: each base lists the one
			// before as previous and is added as the next of that one. The first base has no
			// previous and the last has no next.
			foreach (var level in Levels().Where(l => l.chapter == data.Id).OrderBy(l => l.number))
			{
				MapBase node = Comp<MapBase>(level.id, go);
				node.LevelId = level.id;
				node.gameObject.AddComponent<Button>();
				node.BaseImage = Comp<Image>("Image", node.gameObject);
				node.BaseNumber = Go("Number", node.gameObject).transform;
				// The label shows the level number, so "LVL_0003" is labelled "3".
				Label("LevelNumber", node.BaseNumber.gameObject, level.number.ToString());
				node.MapPlayerIndicatorPivot = Go("IndicatorPivot", node.gameObject).transform;
				node.RoadPoints = new List<MapRoadPoint>();
				node.PreviousBases = new List<MapBase>();
				node.NextBases = new List<MapBase>();
				if (previous != null)
				{
					node.PreviousBases.Add(previous);
					previous.NextBases.Add(node);
				}
				map.Bases.Add(node);
				previous = node;
			}
			MapPlayerIndicator indicator = Comp<MapPlayerIndicator>("PlayerIndicator", go);
			indicator.Avatar = Comp<MapPlayerIndicatorAvatar>("Avatar", indicator.gameObject);
			indicator.Avatar.AvatarImage = indicator.Avatar.gameObject.AddComponent<Image>();
			indicator.Avatar.Directions = new List<MapPlayerIndicatorAvatar.MapPlayerIndicatorAvatarDirectionData>();
			map.PlayerIndicator = indicator;
			return go;
		}
	}
}

// The start: prefabs of the game world loaded by path (characters, configs, skills, boosters, items, stories),
// with the ids read from the bundled data files (Resources/GameData).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	public static class World
	{
		/// <summary>Character class of each alien that has its own.</summary>
		static readonly Dictionary<string, Type> CharacterTypes = new Dictionary<string, Type>
		{
			{ "DiamondHead", typeof(Ben10DiamondHeadGameCharacter) }, { "HeatBlast", typeof(HeatblastGameCharacter) },
			{ "FourArms", typeof(Ben10FourArmsGameCharacter) }, { "XLR8", typeof(Ben10XLR8GameCharacter) },
			{ "CannonBolt", typeof(Ben10CannonboltGameCharacter) },
		};

		/// <summary>Skill class of each skill id that has its own.</summary>
		static readonly Dictionary<string, Type> SkillTypes = new Dictionary<string, Type>
		{
			{ "HeatBlastSkill", typeof(HeatblastShootCharacterSkill) }, { "DiamondHeadSkill", typeof(DiamondHeadShootCharacterSkill) },
			{ "FourArmsSkill", typeof(RageCharacterSkill) }, { "XLR8Skill", typeof(XLR8RageCharacterSkill) },
			{ "CannonBoltSkill", typeof(CannonboltCharacterSkill) },
		};

		/// <summary>The first story and the chapter stories the special actions show.</summary>
		static readonly string[] StoryIds = { Ben10SplashManager.FIRST_STORY_ID, "UI_Cinematic_01", "UI_Cinematic_02" };
		public const int StoryPages = 3;

		public static void Register()
		{
			foreach (JsonElement character in List("charactersdata", "characters", "characters"))
			{
				string id = Str(character, "id");
				string path = Str(character, "path") ?? id;
				foreach (string p in new[] { id, path }.Distinct())
				{
					EngineHost.RegisterPrefab(GameCharacter.RES_PATH + p, () => CharacterModel(id).gameObject);
				}
				foreach (JsonElement level in Array(character, "levels"))
				{
					string config = Str(level, "config");
					if (!string.IsNullOrEmpty(config))
					{
						EngineHost.RegisterPrefab(CharacterManager.CONFIG_PATH + config, () => { GameObject go = new GameObject(config); Run.Config(go, id); return go; });
					}
					string skill = Str(level, "skill");
					if (!string.IsNullOrEmpty(skill))
					{
						EngineHost.RegisterPrefab(CharacterManager.SKILL_PATH + skill, () => Skill(skill));
					}
				}
			}
			EngineHost.RegisterPrefab(GameCharacter.RES_PATH + "BenHigh", () => CharacterModel("BenHigh").gameObject);

			foreach (JsonElement booster in List("gameboosterdata", "boosters", "boosters"))
			{
				string id = Str(booster, "id");
				EngineHost.RegisterPrefab(BoosterManager.BOOSTERS_PATH + (Str(booster, "prefab") ?? id), () => Booster(id));
			}
			foreach (JsonElement item in List("itemsdata", "items", "items"))
			{
				string prefab = Str(item, "prefab") ?? Str(item, "id");
				int type = Int(item, "type");
				string id = Str(item, "id");
				EngineHost.RegisterPrefab(ItemsManager.ITEMS_PATH + prefab, () => Item(prefab, id, type));
			}
			List<string> moduleObjectIds = ModuleObjectIds().ToList();
			foreach (JsonElement module in List("modulesdata", "modules", "modules"))
			{
				string id = Str(module, "id");
				string path = Str(module, "path") ?? id;
				List<JsonElement> objects = Array(module, "objects").ToList();
				JsonElement setting;
				module.TryGetProperty("module_setting", out setting);
				float length = Int(setting, "mod_length");
				EngineHost.RegisterPrefab(ModuleData.MODULE_RES_PATH + path, () => Module(id, length, moduleObjectIds, objects));
			}
			foreach (JsonElement mo in List("moduleobjectsdata", "module_objects", "module_objects"))
			{
				string id = Str(mo, "id");
				string path = Str(mo, "path") ?? id;
				int type = 0;
				JsonElement setting;
				if (mo.TryGetProperty("mod_obj_setting", out setting))
				{
					type = Int(setting, "type");
				}
				EngineHost.RegisterPrefab(ModuleObjectData.MODULE_OBJECT_RES_PATH + path, () => ModuleObject(id, type));
			}
			foreach (string story in StoryIds)
			{
				EngineHost.RegisterPrefab(StoryManager.STORIES_PATH + story, () => Story(story));
			}
			EngineHost.RegisterPrefab(ProjectilesPath + Projectile, () => Laser());
		}

		#region data ids

		static JsonDocument Read(string file)
		{
			string path = Path.Combine(EngineHost.ResourcesFolder, "GameData", file + ".json");
			if (!File.Exists(path))
			{
				return null;
			}
			try
			{
				return JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>The entries of the list at file:{outer:{inner:[...]}}.</summary>
		static IEnumerable<JsonElement> List(string file, string outer, string inner)
		{
			JsonDocument doc = Read(file);
			JsonElement o, list;
			if (doc == null || !doc.RootElement.TryGetProperty(outer, out o) || o.ValueKind != JsonValueKind.Object
				|| !o.TryGetProperty(inner, out list) || list.ValueKind != JsonValueKind.Array)
			{
				return Enumerable.Empty<JsonElement>();
			}
			return list.EnumerateArray().ToList();
		}

		static IEnumerable<JsonElement> Array(JsonElement e, string name)
		{
			JsonElement a;
			return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out a) && a.ValueKind == JsonValueKind.Array ? a.EnumerateArray() : Enumerable.Empty<JsonElement>();
		}

		internal static string Str(JsonElement e, string name)
		{
			JsonElement v;
			if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out v))
			{
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
			}
			return null;
		}

		internal static int Int(JsonElement e, string name)
		{
			int n;
			return int.TryParse(Str(e, name), out n) ? n : 0;
		}

		static IEnumerable<string> ModuleObjectIds()
		{
			return List("moduleobjectsdata", "module_objects", "module_objects").Select(b => Str(b, "id")).Where(id => id != null);
		}

		public static IEnumerable<string> BoosterIds()
		{
			return List("gameboosterdata", "boosters", "boosters").Select(b => Str(b, "id")).Where(id => id != null);
		}

		public static IEnumerable<string> ItemIds()
		{
			return List("itemsdata", "items", "items").Select(b => Str(b, "id")).Where(id => id != null);
		}

		/// <summary>The aliens (every character but Ben).</summary>
		public static IEnumerable<string> AlienIds()
		{
			return List("charactersdata", "characters", "characters").Select(b => Str(b, "id")).Where(id => id != null && id != Run.MainCharacterId);
		}

		/// <summary>Text id of each language's name, in Language order.</summary>
		public static List<string> LanguageKeys()
		{
			return Enum.GetNames(typeof(Language)).Select(l => "LANGUAGE_" + l.ToUpperInvariant()).ToList();
		}

		#endregion

		#region prefabs

		/// <summary>
		/// A character model: its character class, id, animator, renderer and particle emitter (under parent when given).
		/// </summary>
		internal static Ben10GameCharacter CharacterModel(string id, GameObject parent = null)
		{
			Type type;
			GameObject go = parent != null ? Go(id, parent) : new GameObject(id);
			go.AddComponent<Animator>();
			go.AddComponent<SkinnedMeshRenderer>();
			Ben10GameCharacter character = (Ben10GameCharacter)go.AddComponent(CharacterTypes.TryGetValue(id, out type) ? type : typeof(Ben10GameCharacter));
			character.Id = id;
			character.ParticleEmitter = Go("ParticleEmitter", go).transform;
			return character;
		}

		static GameObject Skill(string skill)
		{
			Type type;
			GameObject go = new GameObject(skill);
			GameCharacterSkill component = (GameCharacterSkill)go.AddComponent(SkillTypes.TryGetValue(skill, out type) ? type : typeof(Ben10GameCharacterSkill));
			if (component is ShootCharacterSkill)
			{
				((ShootCharacterSkill)component).ShotSource = Go("ShotSource", go).transform;
			}
			return go;
		}

		static GameObject Booster(string id)
		{
			GameObject go = new GameObject(id);
			go.AddComponent<GameBooster>();
			return go;
		}

		/// <summary>An item prefab: the item class of its type (1 attack, 2 defense, 3 experience, 4 coins, 7 recharge).</summary>
		static GameObject Item(string prefab, string id, int type)
		{
			GameObject go = new GameObject(prefab);
			GameItem item;
			switch (type)
			{
				case 1: item = go.AddComponent<AttackItem>(); break;
				case 2: item = go.AddComponent<DefenseItem>(); break;
				case 3: item = go.AddComponent<ExperienceCollectibleItem>(); break;
				case 4: item = go.AddComponent<CoinsCollectibleItem>(); break;
				case 7: item = go.AddComponent<RechargeTimeCollectibleItem>(); break;
				default: item = go.AddComponent<GameItem>(); break;
			}
			item.Id = id;
			return go;
		}

		/// <summary>
		/// A track piece of its data's length: its anchors (start at z 0, finish at its length), floor and edges, the
		/// generic layout (but on the boss pieces) and the objects its data lists (id, lane from the centre one, height, z).
		/// </summary>
		static GameObject Module(string id, float length, List<string> moduleObjectIds, List<JsonElement> objects)
		{
			GameObject go = new GameObject(id);
			Ben10Module module = go.AddComponent<Ben10Module>();
			module.Data = go.GetComponent<ModuleConfig>();
			module.Data.Id = id;
			module.Data.PrefabPath = id;
			module.Data.ModuleLength = length;
			module.StartAnchorPoints = new List<ModuleAnchorPoint>
			{
				new ModuleAnchorPoint { AnchorPointIndex = 0, AnchorPointZ = 0, IsLeftAnchor = true },
				new ModuleAnchorPoint { AnchorPointIndex = 1, AnchorPointZ = 0, IsLeftAnchor = false },
			};
			module.FinishAnchorPoints = new List<ModuleAnchorPoint> { new ModuleAnchorPoint { AnchorPointIndex = 2, IsLeftAnchor = true } };
			// The track floor: the runner lands on it (its top is just above y = 0).
			GameObject floor = Go("Floor", go);
			BoxCollider floorBox = floor.AddComponent<BoxCollider>();
			floorBox.center = new Vector3(Run.CentreLaneX, -0.499f, length / 2f);
			floorBox.size = new Vector3(9f, 1f, length);
			Ben10ModuleObject floorObject = floor.AddComponent<Ben10ModuleObject>();
			floorObject.Config = floor.GetComponent<ModuleObjectConfig>();
			floorObject.Config.Id = "Floor";
			floorObject.Config.ObjectType = ModuleObjectType.FLOOR;
			floorObject.CollisionConfig = floor.GetComponent<CollisionConfig>();
			floorObject.CollisionConfig.DefaultCollisionAction = CollisionAction.Run;
			floorObject.DisableColliderOnCollide = false;
			// The track's edges: a blocking wall just under 3 units beside each outer lane's centre (PlayerController.CanChangeLane looks 3 units aside),
			// higher than any jump.
			foreach (float side in new[] { Run.CentreLaneX - 6.2f, Run.CentreLaneX + 6.2f })
			{
				GameObject wall = Go("Wall", go);
				BoxCollider wallBox = wall.AddComponent<BoxCollider>();
				wallBox.center = new Vector3(side, 9f, length / 2f);
				wallBox.size = new Vector3(0.5f, 20f, length);
				Ben10ModuleObject wallObject = wall.AddComponent<Ben10ModuleObject>();
				wallObject.Config = wall.GetComponent<ModuleObjectConfig>();
				wallObject.Config.Id = "Wall";
				wallObject.Config.ObjectType = ModuleObjectType.OBSTACLE;
				wallObject.Config.IsBlockingModuleObject = true;
				wallObject.CollisionConfig = wall.GetComponent<CollisionConfig>();
				wallObject.CollisionConfig.DefaultCollisionAction = CollisionAction.Return;
				wallObject.DisableColliderOnCollide = false;
			}
			// A boss piece holds only what its data lists.
			if (!id.Contains("_Boss_"))
			{
				Layout(id, go, moduleObjectIds);
			}
			foreach (JsonElement o in objects)
			{
				Place(Str(o, "id"), go, new Vector3(LaneX(Int(o, "lane")), Int(o, "y"), Int(o, "z")));
			}
			return go;
		}

		/// <summary>
		/// The generic layout of a 120 m piece: a row of coins on a lane; on a start piece the level's tutorial, on the
		/// others a barrier, a drone and a chest; a respawn point and the level end where the piece's id names them.
		/// </summary>
		static void Layout(string id, GameObject go, List<string> moduleObjectIds)
		{
			bool start = id.Contains("_Start_");
			int lane = start ? 0 : id.Sum(c => (int)c) % 3 - 1;
			for (int i = 0; i < 6; i++)
			{
				Place("Coin", go, new Vector3(LaneX(lane), 1f, (start ? 60f : 20f) + i * 4f));
			}
			if (start)
			{
				// The level's tutorial (if it has one) starts as the runner leaves the Rustbucket.
				string tutorial = "Trigger_TUT_LVL_" + id.Substring(id.LastIndexOf('_') + 1);
				if (moduleObjectIds.Contains(tutorial))
				{
					Place(tutorial, go, new Vector3(Run.CentreLaneX, 0f, 30f));
				}
			}
			else
			{
				// The coins' lane stays free; the barrier and the enemy take the other two.
				int barrier = lane == 1 ? -1 : lane + 1;
				Place("Obstacle_Barrier", go, new Vector3(LaneX(barrier), 0f, 70f));
				if (moduleObjectIds.Contains("Enemy_Drone"))
				{
					Place("Enemy_Drone", go, new Vector3(LaneX(-(lane + barrier)), 0f, 90f));
				}
				Place("Chest_Generic", go, new Vector3(LaneX(lane), 1f, 100f));
			}
			if (id.Contains("_Respawn_"))
			{
				GameObject respawn = Go("RespawnPoint", go);
				respawn.tag = "RespawnPoint";
				respawn.transform.localPosition = new Vector3(Run.CentreLaneX, 0f, 0f);
			}
			if (id.Contains("_Finish_"))
			{
				Place("Trigger_LevelFinished", go, new Vector3(Run.CentreLaneX, 0f, 100f));
			}
		}

		/// <summary>The x of a lane counted from the centre one (-1 left, 0 centre, 1 right).</summary>
		static float LaneX(int fromCentre) { return Run.CentreLaneX + fromCentre * Run.LaneWidth; }

		static void Place(string moduleObjectId, GameObject module, Vector3 position)
		{
			ModuleObjectFilter filter = Comp<ModuleObjectFilter>(moduleObjectId + "Filter", module);
			filter.transform.localPosition = position;
			filter.FixedModuleObjectList = new List<string> { moduleObjectId };
		}

		/// <summary>
		/// A module object of the data's type: coins and chests are collectibles, triggers span the track, the rest
		/// are obstacles that block the run.
		/// </summary>
		internal static GameObject ModuleObject(string id, int type)
		{
			GameObject go = new GameObject(id);
			BoxCollider box = go.AddComponent<BoxCollider>();
			ModuleObject mo;
			DailyChallengeCollectibleType daily;
			bool isDaily = Enum.TryParse(id, out daily);
			if (id.StartsWith("Trigger_"))
			{
				// A hole takes one lane, low enough to jump over; the other triggers span the track.
				box.isTrigger = true;
				box.size = id == "Trigger_Hole" ? new Vector3(Run.LaneWidth - 0.5f, 1f, 2f) : new Vector3(12f, 6f, 1f);
				mo = Trigger(go, id);
			}
			else if (id.StartsWith("Coin") || id.StartsWith("Chest") || isDaily)
			{
				// A collectible: the module object holds the piece that the runner picks up (a daily challenge item
				// is picked up as a coin is, with the challenge type and its kind).
				mo = go.AddComponent<Ben10ModuleObject>();
				UnityEngine.Object.DestroyImmediate(box);
				GameObject piece = Go(id + "Piece", go);
				piece.AddComponent<BoxCollider>().isTrigger = true;
				Collectible collectible = id.StartsWith("Coin") || isDaily ? (Collectible)piece.AddComponent<Ben10Coin>() : piece.AddComponent<GameChest>();
				if (collectible is GameChest)
				{
					((GameChest)collectible).Id = id;
				}
				if (isDaily)
				{
					piece.AddComponent<DailyChallengeCollectible>().Type = (int)daily;
				}
				collectible.CollectibleType = (int)(id.StartsWith("Coin") ? Ben10CollectibleType.Coin : isDaily ? Ben10CollectibleType.Challenge : Ben10CollectibleType.Chest);
				collectible.CollisionReceiverType = ElvaLia.CollisionReceiver.Type.COLLECTIBLE;
				box = piece.GetComponent<BoxCollider>();
			}
			else if (id.StartsWith("Enemy"))
			{
				mo = Enemy(go);
				box.size = new Vector3(2f, 2f, 1.5f);
				box.center = new Vector3(0f, 1f, 0f);
			}
			else
			{
				// A gate (Gate_ and the alien that breaks through it) blocks the others as a barrier does; an enemy that is
				// no bot (Hex) is a destructible object on the Enemy layer, as the attacks take every enemy to be.
				bool enemy = type == ModuleObjectType.ENEMY;
				mo = id.StartsWith("Gate_") ? go.AddComponent<GateModuleObject>() : enemy ? go.AddComponent<Ben10DestructibleObject>() : (ModuleObject)go.AddComponent<Ben10ModuleObject>();
				if (mo is GateModuleObject)
				{
					((GateModuleObject)mo).ValidCharacters = new List<string> { id.Substring("Gate_".Length) };
				}
				mo.CollisionReceiverType = ElvaLia.CollisionReceiver.Type.MODULE_OBJECT;
				go.layer = LayerMask.NameToLayer(enemy ? "Enemy" : "Obstacle");
				box.size = new Vector3(2.5f, 2f, 1f);
				box.center = new Vector3(0f, 1f, 0f);
			}
			mo.Config = go.GetComponent<ModuleObjectConfig>();
			mo.Config.Id = id;
			mo.Config.PrefabPath = id;
			mo.Config.ObjectType = type;
			mo.Config.IsBlockingModuleObject = !box.isTrigger;
			mo.CollisionConfig = go.GetComponent<CollisionConfig>();
			mo.CollisionConfig.DefaultCollisionAction = box.isTrigger ? CollisionAction.None : CollisionAction.Hurt;
			return go;
		}

		/// <summary>
		/// A trigger of its id with the values its prefab sets: the level's start and end, input blocked and restored,
		/// the camera raised and reset, back to Ben, a hole, the alternative paths (0 for the aliens, 1 for Ben), a boss
		/// level's trigger, otherwise the tutorial it names.
		/// </summary>
		static TriggerModuleObject Trigger(GameObject go, string id)
		{
			switch (id)
			{
				case "Trigger_LevelFinished": return go.AddComponent<LevelFinishedTriggerModuleObject>();
				case "Trigger_StartToRun": return go.AddComponent<StartToRunTriggerModuleObject>();
				case "Trigger_BlockInput": return go.AddComponent<BlockInputTriggerModuleObject>();
				case "Trigger_RestoreInput":
					BlockInputTriggerModuleObject restore = go.AddComponent<BlockInputTriggerModuleObject>();
					restore.InputsEnabled = true;
					return restore;
				case "Trigger_CameraHigh":
					ChangeCameraPositionTriggerModuleObject camera = go.AddComponent<ChangeCameraPositionTriggerModuleObject>();
					camera.CameraOffset = new Vector3(0f, 8f, -12f);
					camera.FOV = 45f;
					return camera;
				case "Trigger_CameraReset":
					ChangeCameraPositionTriggerModuleObject reset = go.AddComponent<ChangeCameraPositionTriggerModuleObject>();
					reset.ResetDefaults = true;
					return reset;
				case "Trigger_BackToBen": return go.AddComponent<BackToBenTriggerModuleObject>();
				case "Trigger_Hole": return go.AddComponent<HoleTriggerModuleObject>();
				case "Trigger_AltPath_Aliens":
				case "Trigger_AltPath_Ben":
					AlternativePathActivatorTrigger path = go.AddComponent<AlternativePathActivatorTrigger>();
					bool ben = id.EndsWith("Ben");
					path.AlternativePathIndexToActivate = ben ? 1 : 0;
					path.ValidCharacters = ben ? new List<string> { Run.MainCharacterId } : AlienIds().ToList();
					return path;
				default:
					TriggerModuleObject boss = Boss.Trigger(go, id);
					if (boss != null)
					{
						return boss;
					}
					TutorialInstantiateTrigger tutorial = go.AddComponent<TutorialInstantiateTrigger>();
					tutorial.TutorialId = id.Substring("Trigger_".Length);
					return tutorial;
			}
		}

		/// <summary>The shooting enemies' shot: the Resources folder and name (EnemyShootState.ProjectilesPath, ShootConfig.Projectile)
		/// and its state id.</summary>
		const string ProjectilesPath = "Projectiles/";
		const string Projectile = "Laser";
		const EnemyStateEnum Shoot = (EnemyStateEnum)6;

		/// <summary>A shot: an obstacle that hurts, flying back along the track until its lifetime runs out.</summary>
		static GameObject Laser()
		{
			GameObject go = ModuleObject(Projectile, (int)ModuleObjectType.OBSTACLE);
			Ben10EnemyProjectile projectile = go.AddComponent<Ben10EnemyProjectile>();
			projectile.Speed = 20f;
			projectile.MaxLifeTime = 3f;
			return go;
		}

		/// <summary>Enemy state class of each enemy state id.</summary>
		static readonly (EnemyStateEnum id, Type type)[] EnemyStates =
		{
			(EnemyStateEnum.Idle, typeof(EnemyReadyState)), (EnemyStateEnum.Dying, typeof(EnemyDieState)),
			(EnemyStateEnum.GoBack, typeof(Ben10EnemyGoBackState)), (EnemyStateEnum.ForceDie, typeof(EnemyAvoidedState)),
		};

		/// <summary>
		/// A ground enemy: config, animator, the point it is attacked at, and a state factory with its state prefabs
		/// (it waits in its lane; hit from above or by an attack it dies, pushed it flies back).
		/// </summary>
		static ModuleObject Enemy(GameObject go)
		{
			bool shooter = go.name.Contains("Shooter");
			go.layer = LayerMask.NameToLayer("Enemy");
			go.AddComponent<Animator>();
			EnemyConfig config = go.AddComponent<EnemyConfig>();
			config.Health = 1;
			config.Strenght = 1;
			config.AdvanceSpeed = 0f;
			config.DestroyDelay = 1f;
			config.GoBackSpeed = 20f;
			config.GoBackDistance = 10f;
			config.GoUpSpeed = 5f;
			EnemyStatesFactory factory = go.AddComponent<EnemyStatesFactory>();
			factory.StateParent = Go("States", go);
			factory.EnemyStatesList = new List<EnemyState>();
			foreach (var s in shooter ? EnemyStates.Append((id: Shoot, type: typeof(Ben10EnemyShootState))) : EnemyStates)
			{
				factory.EnemyStatesList.Add(Prefabs.Asset(() =>
				{
					EnemyState state = (EnemyState)new GameObject(s.id + "State").AddComponent(s.type);
					state.Id = (int)s.id;
					state.DefaultTransitionOnFinish = (int)EnemyStateEnum.Idle;
					state.IsExclusiveState = true;
					if (state is Ben10EnemyShootState)
					{
						((Ben10EnemyShootState)state).ProjectilesPath = ProjectilesPath;
					}
					if (state is Ben10EnemyGoBackState)
					{
						// Thrown back in an arc: up and down again over the curve's time.
						((Ben10EnemyGoBackState)state).MoveCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
					}
					return state;
				}));
			}
			Ben10EnemyController enemy;
			if (shooter)
			{
				// It shoots once when the runner comes within 30 units.
				config.ShootConfig = new ShootConfig { Projectile = Projectile };
				Ben10ShootingEnemyController shooting = go.AddComponent<Ben10ShootingEnemyController>();
				shooting.ShootSource = Go("ShootSource", go).transform;
				shooting.ShootSource.localPosition = new Vector3(0f, 1f, -1.5f);
				go.AddComponent<EnemyDetectors>().DetectorsData = new List<EnemyDetectorsData> { new EnemyDetectorsData(30f, Shoot) };
				enemy = shooting;
			}
			else
			{
				enemy = go.AddComponent<Ben10EnemyController>();
			}
			enemy.EnemyConfig = config;
			enemy.EnemyStatesFactory = factory;
			enemy.AttackPosition = Go("AttackPosition", go).transform;
			enemy.AttackPosition.localPosition = new Vector3(0f, 2f, 0f);
			enemy.CollisionReceiverType = ElvaLia.CollisionReceiver.Type.MODULE_OBJECT;
			return enemy;
		}

		/// <summary>A story: a canvas with its pages, each a StoryPage with its text.</summary>
		static GameObject Story(string id)
		{
			GameObject go = new GameObject(id);
			go.AddComponent<Canvas>();
			for (int i = 1; i <= StoryPages; i++)
			{
				StoryPage page = Comp<StoryPage>("Page" + i, go);
				Label("StoryText", page.gameObject, id + " " + i + "/" + StoryPages);
				Label("TapText", page.gameObject, "Tap to continue");
			}
			return go;
		}

		#endregion
	}
}

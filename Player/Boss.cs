// The start: the boss level's track pieces (level 30, BigBot) with their triggers and crystals, and the boss prefab a level's
// InstantiateBossTriggerModuleObject loads by its BossPath.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ElvaLia;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	public static class Boss
	{
		public const string BigBotPath = "Bosses/BigBot";

		/// <summary>
		/// The boss pieces: their length and module objects (id, lane counted from the centre one, z in the piece).
		/// Level 30: BigBot comes, goes up and lands; its crystals rise, one a lane; then its interior and the end.
		/// </summary>
		static readonly Dictionary<string, (float length, (string id, int lane, float z)[] objects)> Layouts = new Dictionary<string, (float, (string, int, float)[])>
		{
			{ "M_Valley_Boss_0001", (120f, new[] { ("Trigger_Boss_BigBot", 0, 20f), ("Trigger_Boss_GoUp", 0, 60f), ("Trigger_Boss_DeadlyLanding", 0, 100f) }) },
			{ "M_Valley_Boss_0002", (120f, new[] { ("Trigger_Boss_InitCristals", 0, 10f), ("Trigger_Boss_Cristal_0", -1, 40f), ("Trigger_Boss_Cristal_1", 0, 70f), ("Trigger_Boss_Cristal_2", 1, 100f) }) },
			{ "M_Valley_Boss_0003", (120f, new[] { ("Trigger_Boss_Interior", 0, 40f), ("Trigger_Boss_LevelFinished", 0, 100f) }) },
		};

		/// <summary>The trigger class of each boss trigger module object.</summary>
		static readonly Dictionary<string, Type> Triggers = new Dictionary<string, Type>
		{
			{ "Trigger_Boss_BigBot", typeof(InstantiateBossTriggerModuleObject) }, { "Trigger_Boss_GoUp", typeof(BossGoUpTriggerModuleObject) },
			{ "Trigger_Boss_DeadlyLanding", typeof(BossDeadlyLandingTriggerModuleObject) }, { "Trigger_Boss_InitCristals", typeof(BossInitCristalsTriggerModuleObject) },
			{ "Trigger_Boss_Cristal_0", typeof(BossHurtButtonTrigger) }, { "Trigger_Boss_Cristal_1", typeof(BossHurtButtonTrigger) },
			{ "Trigger_Boss_Cristal_2", typeof(BossHurtButtonTrigger) }, { "Trigger_Boss_Interior", typeof(BossInteriorControllerTrigger) },
			{ "Trigger_Boss_LevelFinished", typeof(BossLevelFinishedTriggerModuleObject) },
		};

		public static void Register()
		{
			EngineHost.RegisterPrefab(BigBotPath, BigBot);
			foreach (KeyValuePair<string, Type> trigger in Triggers)
			{
				EngineHost.RegisterPrefab(ModuleObjectData.MODULE_OBJECT_RES_PATH + trigger.Key, () => Trigger(trigger.Key, trigger.Value));
			}
		}

		/// <summary>
		/// Lays out a boss piece (true) or leaves the piece to World.Module (false); the floor and walls run its length.
		/// </summary>
		public static bool Layout(string id, GameObject module, Action<string, GameObject, Vector3> place)
		{
			(float length, (string id, int lane, float z)[] objects) layout;
			if (!Layouts.TryGetValue(id, out layout))
			{
				return false;
			}
			module.GetComponent<ModuleConfig>().ModuleLength = layout.length;
			foreach (BoxCollider box in module.GetComponentsInChildren<BoxCollider>())
			{
				box.center = new Vector3(box.center.x, box.center.y, layout.length / 2f);
				box.size = new Vector3(box.size.x, box.size.y, layout.length);
			}
			foreach (var o in layout.objects)
			{
				place(o.id, module, new Vector3(Run.CentreLaneX + o.lane * Run.LaneWidth, 0f, o.z));
			}
			return true;
		}

		/// <summary>
		/// A boss trigger: across the track, a crystal one lane wide (its index from its id, a life a hit). The crystals
		/// rise by the animators the init trigger holds.
		/// </summary>
		static GameObject Trigger(string id, Type type)
		{
			GameObject go = new GameObject(id);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			TriggerModuleObject trigger = (TriggerModuleObject)go.AddComponent(type);
			trigger.Config = go.GetComponent<ModuleObjectConfig>();
			trigger.Config.Id = id;
			trigger.Config.ObjectType = ModuleObjectType.ALL;
			trigger.CollisionConfig = go.GetComponent<CollisionConfig>();
			box.size = new Vector3(trigger is BossHurtButtonTrigger ? 2f : 12f, 6f, 1f);
			BossHurtButtonTrigger cristal = trigger as BossHurtButtonTrigger;
			if (cristal != null)
			{
				cristal.Index = id.Last() - '0';
				cristal.Damage = 1;
			}
			BossInitCristalsTriggerModuleObject init = trigger as BossInitCristalsTriggerModuleObject;
			if (init != null)
			{
				init.CristalLeftAnimator = Comp<Animator>("CristalLeft", go);
				init.CristalCenterAnimator = Comp<Animator>("CristalCenter", go);
				init.CristalRightAnimator = Comp<Animator>("CristalRight", go);
			}
			if (trigger is InstantiateBossTriggerModuleObject)
			{
				((InstantiateBossTriggerModuleObject)trigger).BossPath = BigBotPath;
			}
			return go;
		}

		/// <summary>A state factory with a state prefab for each id, of its class.</summary>
		static BossStatesFactory States(GameObject go, IEnumerable<(BossStateEnum id, Type type, Action<BossEnemyState> set)> states)
		{
			BossStatesFactory factory = go.AddComponent<BossStatesFactory>();
			factory.BossStatesList = states.Select(s => Prefabs.Asset(() =>
			{
				BossEnemyState state = (BossEnemyState)new GameObject(s.id + "BossState").AddComponent(s.type);
				state.Id = s.id;
				state.DefaultTransitionOnFinish = BossStateEnum.Idle;
				state.AnimationTriggers = new List<string> { s.id.ToString() };
				s.set?.Invoke(state);
				return state;
			})).ToList();
			return factory;
		}

		/// <summary>
		/// The walking robot: tagged Boss, its animator, a state prefab for each BossStateEnum id (the track
		/// triggers and hits move it between them), the door collider, outer mesh, interior and interior module.
		/// </summary>
		static GameObject BigBot()
		{
			GameObject go = new GameObject("BigBot");
			go.tag = "Boss";
			Animator animator = go.AddComponent<Animator>();
			BossStatesFactory factory = States(go, Enum.GetValues(typeof(BossStateEnum)).Cast<BossStateEnum>().Where(id => id != BossStateEnum.None)
				.Select(id => (id, typeof(BossEnemyState), (Action<BossEnemyState>)null)));
			Ben10BigBotBossController boss = go.AddComponent<Ben10BigBotBossController>();
			boss.StatesFactory = factory;
			boss.Animator = animator;
			boss.DoorCollider = Comp<BoxCollider>("Door", go);
			boss.Mesh = Go("Mesh", go);
			boss.Interior = Go("Interior", go);
			boss.InteriorModule = Go("InteriorModule", go);
			return go;
		}
	}
}

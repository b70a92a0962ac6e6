// The start: the boss levels' triggers and crystals (level 30 BigBot, level 60 Hex; their pieces' data lays them out), and
// the prefabs they load: the boss a level's InstantiateBossTriggerModuleObject loads by its BossPath, Hex and its shot.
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
		const string HexId = "Boss_Hex";
		const string HexShotPath = "Projectiles/HexShot";

		/// <summary>
		/// The trigger class of each boss trigger module object. Level 30: BigBot comes, goes up and lands; its crystals
		/// rise, one a lane; then its interior and the end. Level 60: Hex meets the shoot and stop triggers, lands at each
		/// stop and waits there to be hit.
		/// </summary>
		static readonly Dictionary<string, Type> Triggers = new Dictionary<string, Type>
		{
			{ "Trigger_Boss_BigBot", typeof(InstantiateBossTriggerModuleObject) }, { "Trigger_Boss_GoUp", typeof(BossGoUpTriggerModuleObject) },
			{ "Trigger_Boss_DeadlyLanding", typeof(BossDeadlyLandingTriggerModuleObject) }, { "Trigger_Boss_InitCristals", typeof(BossInitCristalsTriggerModuleObject) },
			{ "Trigger_Boss_Cristal_0", typeof(BossHurtButtonTrigger) }, { "Trigger_Boss_Cristal_1", typeof(BossHurtButtonTrigger) },
			{ "Trigger_Boss_Cristal_2", typeof(BossHurtButtonTrigger) }, { "Trigger_Boss_Interior", typeof(BossInteriorControllerTrigger) },
			{ "Trigger_Boss_LevelFinished", typeof(BossLevelFinishedTriggerModuleObject) },
			{ "Trigger_Boss_StartShoot", typeof(BossStartShootModuleObject) }, { "Trigger_Boss_Stop", typeof(BossStopTriggerModuleObject) },
		};

		/// <summary>
		/// Hex's state class of each state id, with the inspector values that differ: its charge and shot on the ground
		/// stay in place, a hit throws it back for four seconds.
		/// </summary>
		static readonly (BossStateEnum id, Type type, Action<BossEnemyState> set)[] HexStates =
		{
			(BossStateEnum.Idle, typeof(Ben10HexIdleBossState), null), (BossStateEnum.GoUp, typeof(Ben10HexTurnGoBossState), null),
			(BossStateEnum.IdleShoot, typeof(Ben10HexIdleShootBossState), null), (BossStateEnum.ShootCharge, typeof(Ben10HexChargeShootBossState), null),
			(BossStateEnum.DieAdvance, typeof(Ben10HexShootBossState), null), (BossStateEnum.Landing, typeof(Ben10HexLandingBossState), null),
			(BossStateEnum.GroundIdle, typeof(Ben10HexGroundIdleBossState), null),
			(BossStateEnum.GroundChargeShoot, typeof(Ben10HexChargeShootBossState), s => ((Ben10HexChargeShootBossState)s).MustMove = false),
			(BossStateEnum.DieLanding, typeof(Ben10HexShootBossState), s => ((Ben10HexShootBossState)s).MustMove = false),
			(BossStateEnum.Hurt, typeof(Ben10HexHitBossState), s => ((Ben10HexHitBossState)s).GoBackTime = 4f),
			(BossStateEnum.Die, typeof(Ben10HexDieBossState), null), (BossStateEnum.Advance, typeof(Ben10HexAdvanceBossState), null),
			(BossStateEnum.ChangeLaneLeft, typeof(Ben10HexChangeLaneBossState), s => ((Ben10HexChangeLaneBossState)s).Direction = BossChangeLaneDirecction.Left),
			(BossStateEnum.ChangeLaneRight, typeof(Ben10HexChangeLaneBossState), null),
		};

		public static void Register()
		{
			EngineHost.RegisterPrefab(BigBotPath, BigBot);
			EngineHost.RegisterPrefab(ModuleObjectData.MODULE_OBJECT_RES_PATH + HexId, Hex);
			EngineHost.RegisterPrefab(HexShotPath, HexShot);
		}

		/// <summary>
		/// A boss trigger of its id on the trigger box World.ModuleObject gives it (null for another id): a crystal is one lane
		/// wide (its index from its id, a life a hit). The crystals rise by the animators the init trigger holds; Hex, not the
		/// runner, meets the shoot and stop triggers (BossTriggers layer, at the height it flies at).
		/// </summary>
		internal static TriggerModuleObject Trigger(GameObject go, string id)
		{
			Type type;
			if (!Triggers.TryGetValue(id, out type))
			{
				return null;
			}
			BoxCollider box = go.GetComponent<BoxCollider>();
			TriggerModuleObject trigger = (TriggerModuleObject)go.AddComponent(type);
			BossHurtButtonTrigger cristal = trigger as BossHurtButtonTrigger;
			if (cristal != null)
			{
				box.size = new Vector3(2f, 6f, 1f);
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
			if (trigger is BossStartShootModuleObject || trigger is BossStopTriggerModuleObject)
			{
				go.layer = LayerMask.NameToLayer("BossTriggers");
				box.center = Vector3.up * new BossData().GoUpHeight;
			}
			return trigger;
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

		/// <summary>
		/// Hex, a destructible module object of its arena (an enemy a roll or side attack hurts, the side attack aiming at Hex
		/// itself, that kills on contact): its states,
		/// the collision manager that meets the BossTriggers, its box, its shot and where it shoots from, in the air
		/// (one a lane, at the runner's height while it flies) and on the ground. A hit throws it back faster than the runner.
		/// </summary>
		static GameObject Hex()
		{
			GameObject go = World.ModuleObject(HexId, ModuleObjectType.ENEMY);
			DestructibleObject target = go.GetComponent<DestructibleObject>();
			target.DisableColliderOnCollide = false;
			target.AttackPosition = go.transform;
			go.AddComponent<Ben10BossCollisionManager>();
			Animator animator = go.AddComponent<Animator>();
			BossStatesFactory factory = States(go, HexStates);
			Ben10HexBossController hex = go.AddComponent<Ben10HexBossController>();
			hex.StatesFactory = factory;
			hex.Animator = animator;
			hex.HexCollider = go.GetComponent<BoxCollider>();
			hex.ProjectilePath = HexShotPath;
			Func<float, float, Transform> source = (x, y) => { Transform t = Go("ShootSource", go).transform; t.localPosition = new Vector3(x, y, -2f); return t; };
			hex.GroundShootSource = source(0f, 0.5f);
			float air = 0.5f - hex.BossData.GoUpHeight;
			hex.AirShootSource = new List<Transform> { source(-Run.LaneWidth, air), source(0f, air), source(Run.LaneWidth, air) };
			hex.BossData.GoBackSpeed = 30f;
			return go;
		}

		/// <summary>Hex's shot: an obstacle that hurts, waiting where it is made until Hex shoots it back along the track.</summary>
		static GameObject HexShot()
		{
			GameObject go = World.ModuleObject("HexShot", ModuleObjectType.OBSTACLE);
			Ben10HexProjectile shot = go.AddComponent<Ben10HexProjectile>();
			shot.Speed = 20f;
			shot.MaxLifeTime = 3f;
			shot.IsAlive = false;
			return go;
		}
	}
}

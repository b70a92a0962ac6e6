// The start: the boss prefab a boss level's InstantiateBossTriggerModuleObject loads by its BossPath.
using System;
using System.Collections.Generic;
using UnityEngine;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	public static class Boss
	{
		public const string BigBotPath = "Bosses/BigBot";

		public static void Register()
		{
			EngineHost.RegisterPrefab(BigBotPath, BigBot);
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
			BossStatesFactory factory = go.AddComponent<BossStatesFactory>();
			factory.BossStatesList = new List<BossEnemyState>();
			foreach (BossStateEnum id in Enum.GetValues(typeof(BossStateEnum)))
			{
				if (id != BossStateEnum.None)
				{
					factory.BossStatesList.Add(Prefabs.Asset(() =>
					{
						BossEnemyState state = new GameObject(id + "BossState").AddComponent<BossEnemyState>();
						state.Id = id;
						state.DefaultTransitionOnFinish = BossStateEnum.Idle;
						state.AnimationTriggers = new List<string> { id.ToString() };
						return state;
					}));
				}
			}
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

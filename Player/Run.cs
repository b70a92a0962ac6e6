// The start: the run's objects of scene 2 (player, its states, Rustbucket, missions, special actions).
using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	public static class Run
	{
		public const string MainCharacterId = "Eltanix";

		/// <summary>The centre lane's x and the lanes' width: lanes 0, 1, 2 at x 3, 6, 9 (the lanes DestructibleObject.GetActualLane counts).</summary>
		public const float CentreLaneX = 6f, LaneWidth = 3f;

		/// <summary>
		/// Player state prefabs: the state class that serves each Ben10PlayerStateEnum id, and the lane side of the
		/// states that have one.
		/// </summary>
		static readonly (Ben10PlayerStateEnum id, Type type, ChangeLaneDirection? side)[] States =
		{
			(Ben10PlayerStateEnum.Run, typeof(Ben10RunPlayerState), null),
			(Ben10PlayerStateEnum.Jump, typeof(Ben10JumpPlayerState), null),
			(Ben10PlayerStateEnum.Roll, typeof(Ben10RollPlayerState), null),
			(Ben10PlayerStateEnum.ChangeLaneLeft, typeof(Ben10ChangeLanePlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.ChangeLaneRight, typeof(Ben10ChangeLanePlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.Fall, typeof(Ben10FallPlayerState), null),
			(Ben10PlayerStateEnum.FastFall, typeof(Ben10FastFallPlayerState), null),
			(Ben10PlayerStateEnum.Drop, typeof(Ben10DropPlayerState), null),
			(Ben10PlayerStateEnum.WallRunChangeLaneLeft, typeof(Ben10WallRunChangeLanePlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.WallRunChangeLaneRight, typeof(Ben10WallRunChangeLanePlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.Die, typeof(Ben10DiePlayerState), null),
			(Ben10PlayerStateEnum.Defend, typeof(DefendPlayerState), null),
			(Ben10PlayerStateEnum.LoseLife, typeof(Ben10LoseLifePlayerState), null),
			(Ben10PlayerStateEnum.AttackFromAbove, typeof(Ben10AttackFromAbovePlayerState), null),
			(Ben10PlayerStateEnum.DoubleJump, typeof(Ben10DoubleJumpPlayerState), null),
			// A change or side attack blocked on its way left enters ReturnToTrackLeft, which goes back right; and the other way.
			(Ben10PlayerStateEnum.ReturnToTrackLeft, typeof(Ben10ReturnToTrackPlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.ReturnToTrackRight, typeof(Ben10ReturnToTrackPlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.WallRunLeft, typeof(Ben10WallRunPlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.WallRunRight, typeof(Ben10WallRunPlayerState), ChangeLaneDirection.Right),
			// JumpChangeLanePlayerState moves to the next lane up (right) when its direction is Left.
			(Ben10PlayerStateEnum.JumpChangeLaneLeft, typeof(Ben10JumpChangeLanePlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.JumpChangeLaneRight, typeof(Ben10JumpChangeLanePlayerState), ChangeLaneDirection.Left),
			// So does Ben10FallChangeLanePlayerState, a JumpChangeLanePlayerState.
			(Ben10PlayerStateEnum.FallChangeLaneLeft, typeof(Ben10FallChangeLanePlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.FallChangeLaneRight, typeof(Ben10FallChangeLanePlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.WallRunRollLeft, typeof(Ben10WallRunRollPlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.WallRunRollRight, typeof(Ben10WallRunRollPlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.WallRunJumpLeft, typeof(Ben10WallRunJumpPlayerState), null),
			(Ben10PlayerStateEnum.WallRunJumpRight, typeof(Ben10WallRunJumpPlayerState), null),
			(Ben10PlayerStateEnum.WallRunFallLeft, typeof(Ben10WallRunFallPlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.WallRunFallRight, typeof(Ben10WallRunFallPlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.FallDoubleJump, typeof(Ben10FallDoubleJumpPlayerState), null),
			(Ben10PlayerStateEnum.FastFallDoubleJump, typeof(Ben10FastFallDoubleJumpPlayerState), null),
			(Ben10PlayerStateEnum.LeftAttack, typeof(Ben10SideAttackPlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.RightAttack, typeof(Ben10SideAttackPlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.AttackEnemy, typeof(Ben10AttackEnemyPlayerState), null),
			(Ben10PlayerStateEnum.FrontAttack, typeof(Ben10RollAttackPlayerState), null),
			(Ben10PlayerStateEnum.UpAttack, typeof(Ben10JumpAttackPlayerState), null),
			(Ben10PlayerStateEnum.Shoot, typeof(Ben10ShootPlayerState), null),
			(Ben10PlayerStateEnum.DropAttack, typeof(Ben10DropAttackPlayerState), null),
			(Ben10PlayerStateEnum.AttackOnAir, typeof(Ben10AttackOnAirPlayerState), null),
			(Ben10PlayerStateEnum.FrontHitAttack, typeof(Ben10AttackEnemyPlayerState), null),
			(Ben10PlayerStateEnum.LeftHitAttack, typeof(Ben10AttackEnemyPlayerState), null),
			(Ben10PlayerStateEnum.RightHitAttack, typeof(Ben10AttackEnemyPlayerState), null),
			(Ben10PlayerStateEnum.UpHitAttack, typeof(Ben10AttackEnemyPlayerState), null),
			(Ben10PlayerStateEnum.DropHitAttack, typeof(Ben10AttackEnemyPlayerState), null),
			(Ben10PlayerStateEnum.ThrowObjects, typeof(Ben10AttackEnemyPlayerState), null),
			(Ben10PlayerStateEnum.AvoidEnemyFront, typeof(Ben10AvoidPlayerState), null),
			(Ben10PlayerStateEnum.AvoidEnemyRight, typeof(Ben10AvoidPlayerState), null),
			(Ben10PlayerStateEnum.AvoidEnemyLeft, typeof(Ben10AvoidPlayerState), null),
			(Ben10PlayerStateEnum.AvoidEnemyUp, typeof(Ben10AvoidPlayerState), null),
			(Ben10PlayerStateEnum.Idle, typeof(Ben10IdlePlayerState), null),
			(Ben10PlayerStateEnum.LeaveRustbucket, typeof(Ben10LeaveRustbucketPlayerState), null),
			(Ben10PlayerStateEnum.RightAttackOnAir, typeof(Ben10SideAttackPlayerState), ChangeLaneDirection.Right),
			(Ben10PlayerStateEnum.LeftAttackOnAir, typeof(Ben10SideAttackPlayerState), ChangeLaneDirection.Left),
			(Ben10PlayerStateEnum.SuperJump, typeof(Ben10SuperJumpPlayerState), null),
			(Ben10PlayerStateEnum.FallAfterAvoid, typeof(Ben10FallAfterAvoidPlayerState), null),
			(Ben10PlayerStateEnum.FallJump, typeof(Ben10FallJumpPlayerState), null),
		};

		/// <summary>
		/// The player: controller, character controller, state factory with the state prefabs, the main
		/// character (Ben) with its config and animator, transformation manager, combo and enemy detector.
		/// </summary>
		public static Ben10PlayerController Player()
		{
			GameObject root = Root("Player");
			root.tag = "Player";
			CharacterController body = root.AddComponent<CharacterController>();
			body.height = 2f;
			body.radius = 0.5f;
			body.center = new Vector3(0f, 1f, 0f);
			Ben10PlayerController player = root.AddComponent<Ben10PlayerController>();
			Ben10PlayerStatesFactory factory = root.AddComponent<Ben10PlayerStatesFactory>();
			factory.PlayerStateList = StatePrefabs();
			player.PlayerStatesFactory = factory;
			root.AddComponent<TransformationManager>();

			Ben10GameCharacter ben = World.CharacterModel(MainCharacterId, root);
			ben.Config = Config(ben.gameObject, MainCharacterId);
			player.MainCharacter = ben;
			player.Data = new PlayerControllerData { InitialXOffset = CentreLaneX, TrackWidth = LaneWidth };
			root.AddComponent<CollisionManager>();
			EnemyDetector(root);
			Comp<Ben10ComboController>("ComboController", root);
			player.OmnitrixModel = Go("Omnitrix", root);
			player.StepsEffect = Comp<ParticleSystem>("StepsEffect", root);
			player.CoinPickParticle = Comp<ParticleSystem>("CoinPickParticle", root);
			return player;
		}

		/// <summary>
		/// The enemy detector with a box for each place around the runner (lanes are 3 units wide).
		/// </summary>
		static Ben10EnemyDetector EnemyDetector(GameObject parent)
		{
			Ben10EnemyDetector detector = Comp<Ben10EnemyDetector>("EnemyDetector", parent);
			detector.LocationConfig = new List<CollisionDetectorData>();
			detector.ObjectsToDestroy = new List<DestructibleObject>();
			foreach (EnemyLocation location in Enum.GetValues(typeof(EnemyLocation)))
			{
				// The side attacks look up LocationUp for the left lane and LocationDown for the right one.
				string name = location == EnemyLocation.LocationUp ? "LEFT" : location == EnemyLocation.LocationDown ? "RIGHT" : location.ToString().ToUpperInvariant();
				float x = name.Contains("LEFT") ? -3f : name.Contains("RIGHT") ? 3f : 0f;
				// Head: an enemy in the way at the runner's head height, which a roll attack runs into.
				float y = name.Contains("UP") || name.Contains("ABOVE") ? 3f : name.Contains("HEAD") ? 1.5f : name.Contains("DOWN") || name.Contains("BELOW") || name.Contains("FLOOR") ? -0.5f : 1f;
				float z = name.Contains("BEHIND") ? -4f : name.Contains("AROUND") || name.Contains("MID") ? 0f : 5f;
				Vector3 size = name.Contains("AROUND") ? new Vector3(9f, 4f, 12f) : new Vector3(2.5f, 2f, 8f);
				detector.LocationConfig.Add(new CollisionDetectorData(location, new Vector3(x, y, z), size));
			}
			return detector;
		}

		/// <summary>
		/// Movement values of a runner (inspector data of the character config).
		/// </summary>
		public static ControllerConfig Config(GameObject go, string id)
		{
			Ben10ControllerConfig config = go.AddComponent<Ben10ControllerConfig>();
			config.ControllerId = id;
			// The movement sections keep their default (inspector) values; only the attacks differ per character.
			bool alien = id != MainCharacterId;
			config.AttackConfig.JumpAttack = alien;
			config.AttackConfig.MoveAttack = alien;
			config.AttackConfig.RollAttack = alien;
			config.AttackConfig.CanDoSkill = alien;
			return config;
		}

		static List<PlayerState> StatePrefabs()
		{
			List<PlayerState> list = new List<PlayerState>();
			foreach (var s in States)
			{
				list.Add(EngineHost.BuildAsset(() =>
				{
					GameObject go = new GameObject(s.id + "State");
					Ben10PlayerStateConfig config = go.AddComponent<Ben10PlayerStateConfig>();
					config.IsExclusiveState = s.id != Ben10PlayerStateEnum.Defend;
					config.DestroyOnFinish = true;
					PlayerState state = (PlayerState)go.AddComponent(s.type);
					state.Id = (int)s.id;
					state.DefaultTransitionOnFinish = (int)Ben10PlayerStateEnum.Run;
					state.StateConfig = config;
					// Half-width of the band around the target lane that counts as arrived.
					System.Reflection.FieldInfo offset = s.type.GetField("Offset");
					if (offset != null && offset.FieldType == typeof(float))
					{
						offset.SetValue(state, 0.1f);
					}
					if (s.side.HasValue)
					{
						if (state is ChangeLanePlayerState) ((ChangeLanePlayerState)state).CurrentChangeDirection = s.side.Value;
						if (state is JumpChangeLanePlayerState) ((JumpChangeLanePlayerState)state).CurrentChangeDirection = s.side.Value;
						if (state is WallRunRollPlayerState) ((WallRunRollPlayerState)state).CurrentChangeDirection = s.side.Value;
						if (state is WallRunPlayerState) ((WallRunPlayerState)state).CurrentWallDirection = s.side.Value;
					}
					return go;
				}).GetComponent<PlayerState>());
			}
			return list;
		}

		/// <summary>
		/// The Rustbucket the player starts in: door, spawn point and animator.
		/// </summary>
		public static Rustbucket Rustbucket()
		{
			GameObject root = Root("Rustbucket");
			root.transform.position = new Vector3(CentreLaneX, 0f, -6f);
			Rustbucket rustbucket = root.AddComponent<Rustbucket>();
			rustbucket.Animator = root.AddComponent<Animator>();
			rustbucket.Door = Go("Door", root).transform;
			GameObject spawn = Go("PlayerSpawn", root);
			spawn.transform.localPosition = new Vector3(0f, 0f, 2f);
			rustbucket.PlayerSpawn = spawn.transform;
			return rustbucket;
		}

		/// <summary>
		/// The mission controller factory: one controller prefab per win-condition type that has a controller.
		/// </summary>
		public static MissionControllerFactory MissionFactory(GameObject parent)
		{
			MissionControllerFactory factory = Comp<MissionControllerFactory>("MissionControllerFactory", parent);
			factory.MissionControllersData = new List<MissionControllerFactory.MissionControllerData>
			{
				Mission<MetersMissionController>(Ben10WinConditionType.Meters),
				Mission<CoinsMissionController>(Ben10WinConditionType.Coins),
				Mission<KillEnemiesMissionController>(Ben10WinConditionType.KillEnemies),
				Mission<KillEnemiesByTypeMissionController>(Ben10WinConditionType.KillEnemiesByType),
				Mission<BossHitMissionController>(Ben10WinConditionType.BossHit),
				Mission<BossHitMissionController>(Ben10WinConditionType.HexHit),
			};
			return factory;
		}

		static MissionControllerFactory.MissionControllerData Mission<T>(Ben10WinConditionType type) where T : MissionController
		{
			MissionControllerFactory.MissionControllerData data = new MissionControllerFactory.MissionControllerData();
			data.MissionType = type;
			// Saved inactive: a controller switches itself on once it has its mission (Init), and binds then.
			data.ControllerPrefab = EngineHost.BuildAsset(() => { GameObject go = new GameObject(typeof(T).Name); go.SetActive(false); go.AddComponent<T>(); return go; }).GetComponent<T>();
			return data;
		}

		/// <summary>
		/// The level start and finish actions, one child each, with the level they act on.
		/// </summary>
		public static void SpecialActions(GameObject root)
		{
			root.AddComponent<SpecialActionsManager>();
			Action<Eltanix.SpecialActions, string, string> set = (a, id, level) => { a.ActionId = id; a.AffectedLevelId = level; a.IsActive = true; };
			set(Comp<SpecialActionsInitLevel001>("InitLevel001", root), "InitLevel", "LVL_0001");
			SpecialActionsInitLevel002 init2 = Comp<SpecialActionsInitLevel002>("InitLevel002", root);
			set(init2, "InitLevel", "LVL_0002");
			init2.AlienToTansform = "HeatBlast";
			init2.AditionalTransformationTime = 20f;
			set(Comp<SpecialActionsInitLevel015>("InitLevel015", root), "InitLevel", "LVL_0015");
			SpecialActionsFinishLevel001 finish1 = Comp<SpecialActionsFinishLevel001>("FinishLevel001", root);
			set(finish1, "FinishLevel", "LVL_0001");
			finish1.NextLevelId = "LVL_0002";
			finish1.MustGoToNextLevel = true;
			set(Comp<SpecialActionsFinishLevel002>("FinishLevel002", root), "FinishLevel", "LVL_0002");
			SpecialActionsFinishLevel030 finish30 = Comp<SpecialActionsFinishLevel030>("FinishLevel030", root);
			set(finish30, "FinishLevel", "LVL_0030");
			finish30.NextLevelId = "LVL_0031";
		}
	}
}

/*
 * Drives the player character in an endless-lane runner: it turns swipe and tap input and
 * collision reports into calls on a list of active PlayerState objects, and it switches those
 * states through a factory. Init must run first; it takes config and Animator from MainCharacter,
 * applies the character's collider, camera and lives settings, and then enters the INITIALIZING
 * state. ActiveStates is the shared core: input handlers, collision dispatch and pausing all loop
 * over it, and ChangeState is the only place it grows. Damage, defence, invulnerability timing and
 * lane blocking are worked out here from Config and Data and fed back into state changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	public class PlayerController : MonoBehaviour
	{	
		/// <summary>
		/// Taken from the current character whenever RestoreCharacterConfiguration runs, so edits
		/// made here last only until the next character swap.
		/// </summary>
		public ControllerConfig Config;		
		public Animator Animator;
		public CharacterController CharacterController;
		/// <summary>
		/// Every state listed here is running; ChangeState adds states, and RemoveActiveState or an
		/// exclusive new state removes them.
		/// </summary>
		public List<PlayerState> ActiveStates;
		public PlayerStatesFactory PlayerStatesFactory;
		public GameCharacter MainCharacter;
		/// <summary>
		/// Holds the ListenEvents flag checked by the input handlers and the Lives count used by
		/// GetHurt.
		/// </summary>
		public PlayerControllerData Data;
		public GameCharacter CurrentCharacter;
		public ParticleSystem CoinPickParticle;	

		/// <summary>
		/// Raised every LateUpdate with the player's z position, so listeners read forward distance
		/// as meters.
		/// </summary>
		public static event Action<float> OnMetersUpdated;
		/// <summary>
		/// Raised after each hit that counts, with the lives left, including the hit that takes
		/// lives below 1.
		/// </summary>
		public static event Action<int> OnHitPointLost;

		public bool IsInitialized { get; protected set; }
		public bool IsLogEnabled = true;


		/// <summary>
		/// Runs once unless forceInit is true. CharacterController and Animator are set before
		/// RestoreCharacterConfiguration because that method reads both; ActiveStates is empty at
		/// that point, so no state restarts, and INITIALIZING is then entered with no previous
		/// state to finish.
		/// </summary>
		public virtual void Init (bool forceInit = false)
		{
			if(!IsInitialized || forceInit)
			{
				IsInitialized = true;					
				Config = MainCharacter.Config;			
				CharacterController = GetComponent<CharacterController> ();
				Animator = MainCharacter.gameObject.GetComponent<Animator> ();
				Animator.enabled = true;
				ActiveStates = new List<PlayerState>();	
				CurrentCharacter = MainCharacter;

				//Init Character
				MainCharacter.Init();	
				RestoreCharacterConfiguration(MainCharacter);

				//INIT
				ChangeState(null, (int)StatesEnum.INITIALIZING, true);

				//Camera needs a raycast for Input
				InputManager.Instance.AddNewCameraForRaycast(Camera.main);	
				// Registers this controller so PlayerManager's PlayerController property returns
				// it rather than searching the scene.
				if(GameManager.Instance != null)
					GameManager.Instance.PlayerManager.PlayerController = this;

			}
		}	

		#region UNITY_METHODS
		
		protected virtual void Awake(){}

		protected virtual void Start(){}

		/// <summary>
		/// Uses LateUpdate so the reported z comes after this frame's movement.
		/// </summary>
		protected virtual void LateUpdate()
		{
			if(OnMetersUpdated != null)
				OnMetersUpdated(transform.position.z);
		}

		protected virtual void Update(){}

		/// <summary>
		/// Input and collision events are static, so binding on enable and unbinding on disable
		/// keeps a disabled controller from getting input.
		/// </summary>
		protected virtual void OnEnable()
		{            
			BindEvents();
		}

		protected virtual void OnDisable()
		{
			UnBindEvents();
		}
		#endregion


		#region INPUT_MANAGEMENT

		public virtual void PauseGame(bool pause)
		{
			if(ActiveStates != null && ActiveStates.Count > 0)
			{
				foreach(PlayerState state in ActiveStates)
				{
					state.PauseState(pause);
				}
			}
		}

		protected virtual void BindEvents()
		{	
			InputManager.Tap += 		SingleTap;
			InputManager.DoubleTap += 	DoubleTap;
			InputManager.SwipeLeft += 	MoveLeft;
			InputManager.SwipeRight += 	MoveRight;
			InputManager.SwipeUp += 	MoveUp;
			InputManager.SwipeDown +=	MoveDown;
			CollisionManager.OnCollisionDetected += 	CollisionBehaviour;
			CollisionManager.OnTriggerDetected +=	CollisionTriggerBehaviour;
		}

		protected virtual void UnBindEvents()
		{						
			InputManager.Tap -= 		SingleTap;
			InputManager.DoubleTap -= 	DoubleTap;
			InputManager.SwipeLeft -= 	MoveLeft;
			InputManager.SwipeRight -= 	MoveRight;
			InputManager.SwipeUp -= 	MoveUp;
			InputManager.SwipeDown -=	MoveDown;	

			CollisionManager.OnCollisionDetected -= 	CollisionBehaviour;
			CollisionManager.OnTriggerDetected -=	CollisionTriggerBehaviour;			
		}	

		//MOVE
		public virtual void SingleTap(InputEventArgs obj)		
		{
			Debug.Log("[PlayerController] Tap!");

			if(Data.ListenEvents)
			{
				// The loop runs over a copy, so a handler that calls ChangeState cannot move the
				// index past the end; states removed meanwhile are skipped.
				PlayerState[] states = ActiveStates.ToArray();
				for(int i = 0, j = states.Length; i < j; i++)
				{
					PlayerState state = ActiveStates.Contains(states[i]) ? states[i] : null;
					if(state != null)
						state.OnTap();
				}
			}
		}

		public virtual void DoubleTap(InputEventArgs obj)		
		{
			Debug.Log("[PlayerController] DoubleTap!");		
		}

		/// <summary>
		/// Same snapshot-and-recheck loop as SingleTap, sending a left lane change to each state
		/// still active.
		/// </summary>
		public virtual void MoveLeft(InputEventArgs obj = null)		
		{			
			Debug.Log("[PlayerController] Left!");

			if(Data.ListenEvents)
			{
				PlayerState[] states = ActiveStates.ToArray();
				for(int i = 0, j = states.Length; i < j; i++)
				{
					PlayerState state = ActiveStates.Contains(states[i]) ? states[i] : null;
					if(state != null)									
						state.OnChangeLane(ChangeLaneDirection.Left);					
				}
			}
		}

		public virtual void MoveRight(InputEventArgs obj = null)		
		{			
			Debug.Log("[PlayerController] Right!");

			if(Data.ListenEvents)
			{
				PlayerState[] states = ActiveStates.ToArray();
				for(int i = 0, j = states.Length; i < j; i++)
				{
					PlayerState state = ActiveStates.Contains(states[i]) ? states[i] : null;
					if(state != null)
						state.OnChangeLane(ChangeLaneDirection.Right);
				}
			}
		}

		/// <summary>
		/// A swipe down becomes a roll request for every state still active, using the same
		/// snapshot loop.
		/// </summary>
		public virtual void MoveDown(InputEventArgs obj = null)		
		{
			Debug.Log("[PlayerController] Down!");

			if(Data.ListenEvents)
			{
				PlayerState[] states = ActiveStates.ToArray();
				for(int i = 0, j = states.Length; i < j; i++)
				{
					PlayerState state = ActiveStates.Contains(states[i]) ? states[i] : null;
					if(state != null)
						state.OnRoll();
				}
			}
			
		}

		public virtual void MoveUp(InputEventArgs obj = null)		
		{
			Debug.Log("[PlayerController] Up!");

			if(Data.ListenEvents)
			{
				PlayerState[] states = ActiveStates.ToArray();
				for(int i = 0, j = states.Length; i < j; i++)
				{
					PlayerState state = ActiveStates.Contains(states[i]) ? states[i] : null;
					if(state != null)
						state.OnJump();
				}
			}
		}
		#endregion

		#region CHARACTER_MANAGEMENT

		/// <summary>
		/// Reads CurrentCharacter, not the parameter, so CurrentCharacter has to point at the new
		/// character before this call.
		/// </summary>
		public virtual void ChangeCharacter(GameCharacter _newCharacter)
		{
			this.MainCharacter.gameObject.SetActive(false);
			this.CurrentCharacter.Init();
			this.RestoreCharacterConfiguration(CurrentCharacter);
		}

		/// <summary>
		/// Any character other than MainCharacter is destroyed, because only the main character is
		/// kept and reactivated.
		/// </summary>
		public virtual void BackToMainCharacter(GameCharacter _actualCharacter)
		{			
			if(_actualCharacter != null && !_actualCharacter.Equals (MainCharacter))
				Destroy (_actualCharacter.gameObject);

			this.CurrentCharacter = MainCharacter;
			this.MainCharacter.gameObject.SetActive(true);
			RestoreCharacterConfiguration(MainCharacter);
		}

		/// <summary>
		/// Config is read from CurrentCharacter, so _character only takes effect when
		/// CurrentCharacter is still null. Lives reset to the character's Level.Defense, and a
		/// skill is made available again whenever the config allows one.
		/// </summary>
		public void RestoreCharacterConfiguration(GameCharacter _character){
			if(_character != null)
			{
				if(this.CurrentCharacter == null)
					this.CurrentCharacter = _character;

				this.Config = this.CurrentCharacter.Config;
				if(this.Config != null && this.Config.AttackConfig.CanDoSkill)
					this.Config.AttackConfig.IsSkillAvailable = true;

				// The Animator is swapped only when one is already set, so Init has to assign it
				// before calling here.
				if(this.Animator != null)
				{
					this.Animator.enabled = false;
					this.Animator = this.CurrentCharacter.GetComponent<Animator> ();
					this.Animator.enabled = true;
				}

				this.CharacterController.center = Config.CharacterControllerConfig.Center;
				this.CharacterController.height = Config.CharacterControllerConfig.Height;
				this.CharacterController.radius = Config.CharacterControllerConfig.Radious;
					
				Camera.main.gameObject.GetComponent<FollowTarget>().ChangeCameraOffset(Config.CameraConfig.AddedOffset,true);
				Data.Lives = this.CurrentCharacter.Level.Defense;

				// Restarts the first active state: ChangeState removes and finishes it, then
				// recreates it under the same Id, so it picks up the new Config.
				if(ActiveStates.Count > 0)
					this.ChangeState (ActiveStates [0], ActiveStates [0].Id, true);				
			}	
			
		}	
		#endregion

		#region STATE_MANAGEMENT

		/// <summary>
		/// Shorthand that always finishes ActiveStates[0], so the list must contain at least one
		/// state.
		/// </summary>
		public virtual void ChangeState(int _newStateId)
		{
			ChangeState(ActiveStates[0], _newStateId, true);
		}

		/// <summary>
		/// Example: with [RUN] active, asking for a non-exclusive JUMP gives [RUN, JUMP], while an
		/// exclusive DIE finishes RUN and leaves [DIE]. A state config that is null counts as
		/// exclusive, and a request is ignored if a state with that Id is already active.
		/// </summary>
		public virtual void ChangeState(PlayerState fromState, int _newStateId, bool finishCurrentState)
		{
			if(IsLogEnabled)
				Debug.Log("[PlayerController] ACTUAL_STATE = " + fromState + " NEXT_STATE = " + _newStateId);

			if(fromState != null && finishCurrentState)
			{
				// Removed from the list before FinishState, so a call from inside FinishState no
				// longer sees it as active.
				RemoveActiveState(fromState);
				fromState.FinishState();
			}

			if(CanCreateNewState(_newStateId))
			{				
				PlayerState newPlayerState = this.PlayerStatesFactory.CreateState(_newStateId, this);
				if(newPlayerState != null)
				{
					if(ActiveStates != null)
					{
						if(newPlayerState.StateConfig == null || newPlayerState.StateConfig.IsExclusiveState)
						{
							for(int i = 0, j = ActiveStates.Count; i < j; i++)
							{								
								ActiveStates[i].FinishState();
							}
							ActiveStates.Clear();
						}
					}

					// Started before being added, so any state change made from StartState runs
					// against the list without it.
					newPlayerState.StartState();
					ActiveStates.Add(newPlayerState);
				}
			}			
		}

		/// <summary>
		/// Matches by Id, not by reference, and removes only the first match; an unknown state
		/// leaves the list unchanged.
		/// </summary>
		protected virtual void RemoveActiveState(PlayerState state)
		{
			int index = -1;
			for(int i = 0; i < ActiveStates.Count; i++)
			{
				if(ActiveStates[i].Id.Equals(state.Id))
				{
					index = i;
					break;
				}
			}

			if(index >= 0)
				ActiveStates.RemoveAt(index);

		}
					
		/// <summary>
		/// Returns true only when no active state has this Id, which stops duplicate states.
		/// </summary>
		protected virtual bool CanCreateNewState(int stateId)
		{
			int index = -1;
			for(int i = 0, j = ActiveStates.Count; i < j; i++)
			{
				if(ActiveStates[i].Id.Equals(stateId))
					index = i;
			}

			return index < 0;
		}
		#endregion

		#region COLLISION_MANAGEMENT
		/// <summary>
		/// Each active state gets the hit, routed by receiver type; module-object hits are further
		/// sorted by CheckModuleObject, and unknown receiver types are dropped.
		/// </summary>
		public virtual void CollisionBehaviour(int receiverType, ControllerColliderHit hit)
		{
			if(hit != null)
			{
				ModuleObject moduleObject = GameObjectUtils.GetComponentInHierarchy<ModuleObject>(hit.gameObject, true,true);

				CollisionData collisionData = new CollisionData(hit, receiverType, moduleObject);

				for(int i = 0; i < ActiveStates.Count; i++)
				{
					PlayerState state = ActiveStates[i];
					if(state != null)
					{
						switch(receiverType)
						{
						case (int)CollisionReceiver.Type.MODULE_OBJECT:
							this.CheckModuleObject(collisionData, state);
							break;

						case (int)CollisionReceiver.Type.COLLECTIBLE:
							state.OnHitCollectible(collisionData);
							break;

						case (int)CollisionReceiver.Type.PROJETILE:
							state.OnHitProjectile(collisionData);
							break;

						case (int)CollisionReceiver.Type.TRIGGER:
							state.OnHitTrigger(collisionData);
							break;

						case (int)CollisionReceiver.Type.TUTORIAL:
							state.OnHitTutorial(collisionData);
							break;
						}					
					}
				}
			}			
		}

		protected virtual void CollisionTriggerBehaviour(int collisionReceiverType, CollisionReceiver collisionReceiver)
		{
			if(collisionReceiverType == (int)CollisionReceiver.Type.COLLECTIBLE)
			{
				if(CoinPickParticle != null)
					CoinPickParticle.Play();
			}
		}

		/// <summary>
		/// All four collectible object types go to OnHitCollectible and floors go to OnHitFloor;
		/// everything else, such as obstacles and enemies, is handled as a generic module-object
		/// hit.
		/// </summary>
		protected virtual void CheckModuleObject(CollisionData collisionData, PlayerState state)
		{
			if(collisionData.HitInfo != null && collisionData.ModuleObject != null)
			{
				switch(collisionData.ModuleObject.Config.ObjectType)
				{
				case (int)ModuleObjectType.COLLECTIBLE:
				case (int)ModuleObjectType.COLLECTIBLE_COINS:
				case (int)ModuleObjectType.COLLECTIBLE_SEQUENCE:
				case (int)ModuleObjectType.COLLECTIBLE_MAGNET:
					state.OnHitCollectible(collisionData);
					break;

				case (int)ModuleObjectType.FLOOR:
					state.OnHitFloor(collisionData);
					break;	

				default:
					state.OnHitModuleObject(collisionData);
					break;
				}				
			}
		}
		#endregion

		#region ACTIONS

		public virtual void Defend(ModuleObject moduleObject)
		{
			if(moduleObject != null)
			{
				this.DestroyCollidedObject(moduleObject);
				this.ChangeState((int)StatesEnum.DEFEND);
			}
		}
		
		/// <summary>
		/// Example: with 2 lives, a hurt of 1 leaves 1 and enters POINT_LOST; with 1 life, a hurt
		/// of 1 leaves 0 and Die runs. When the config is not affected by enemies, the object is
		/// destroyed and no life is lost.
		/// </summary>
		public virtual void GetHurt(int Hurt, ModuleObject moduleObject = null)
		{
			if(Config.DefenseConfig.AffectedByEnemies)
			{
				Data.Lives -= Hurt;

				if(Data.Lives < 1)
					Die();
				else{
					this.DestroyCollidedObject (moduleObject);
					this.ChangeState ((int)StatesEnum.POINT_LOST);			
				}

				if(OnHitPointLost != null)
					OnHitPointLost(Data.Lives);
			}
			else
				this.DestroyCollidedObject (moduleObject);
		}

		public virtual void Die()
		{
			this.ChangeState ((int)StatesEnum.DIE);
		}

		/// <summary>
		/// Needs both CanDoSkill and IsSkillAvailable; the SKILL state is entered even when
		/// CurrentCharacter is null.
		/// </summary>
		public virtual void Shoot()
		{
			if(Config != null && Config.AttackConfig.CanDoSkill && Config.AttackConfig.IsSkillAvailable)
			{
				if(CurrentCharacter  != null)
					CurrentCharacter.DoSpecialSkill();

				this.ChangeState((int)StatesEnum.SKILL);
			}
		}
		#endregion

		#region DEFENSE_MANAGEMENT

		/// <summary>
		/// An active invulnerability with time left protects from everything. Otherwise the object
		/// type decides, checking obstacle, then enemy, then projectile receiver, and any other hit
		/// is not defended. ModuleObject must be non-null unless the player is invulnerable.
		/// </summary>
		public virtual bool CanDefend(CollisionData collisionData)
		{
			bool canDefend = false;

			if(Config != null)
			{
				bool isInvulnerable = Config.InvulnerabilityConfig.IsActive && Config.InvulnerabilityConfig.TimeLeft > 0;

				if(isInvulnerable)
				{
					canDefend = true;
				}
				else if(collisionData.ModuleObject.Config.ObjectType == (int)ModuleObjectType.OBSTACLE)
				{
					canDefend = !Config.DefenseConfig.AffectedByObstacles;
				}
				else if(collisionData.ModuleObject.Config.ObjectType == (int)ModuleObjectType.ENEMY)
				{
					canDefend= !Config.DefenseConfig.AffectedByEnemies;
				}
				else if(collisionData.ReceiverType == (int)CollisionReceiver.Type.PROJETILE)
				{
					canDefend = !Config.DefenseConfig.AffectedByProjectiles;
				}			
			}

			return canDefend;
		}
		#endregion

		#region CONTROL

		public virtual void RestoreListenEvent()
		{
			this.Data.ListenEvents = true;
		}

		public virtual void DisableListenEvent()
		{
			this.Data.ListenEvents = false;
		}

		#endregion

		#region INVULNERABILITY_MANAGEMENT
		/// <summary>
		/// Only DestructibleObject instances are removed, and only when the config destroys
		/// collided objects or invulnerability is flagged active; time left is not checked.
		/// </summary>
		public virtual void DestroyCollidedObject(ModuleObject moduleObject)
		{
			if(moduleObject != null && Config != null)
			{
				bool destroyCollided = Config.DefenseConfig.DestroyCollidedObject;
				bool isInvulnerable = Config.InvulnerabilityConfig.IsActive;
				
				if(destroyCollided || isInvulnerable)
				{			
					if(moduleObject is DestructibleObject)
					{
						((DestructibleObject)moduleObject).DestroyObject();
						Destroy(moduleObject.gameObject);
					}
				}
			}
		}

		public virtual void InvulnerableCollision(ModuleObject moduleObject)
		{
			this.DestroyCollidedObject(moduleObject);
		}

		/// <summary>
		/// Invulnerability is armed before the coroutine starts, so CanDefend sees it at once.
		/// </summary>
		public virtual void StartInvulnerableTime()
		{
			if(Config != null)
			{
				Config.InvulnerabilityConfig.TimeLeft = Config.InvulnerabilityConfig.InvulnerabilityTime;
				Config.InvulnerabilityConfig.IsActive = true;
				StartCoroutine(InvulnerableCoroutine());
			}
		}

		/// <summary>
		/// Ticks every 0.05 s, subtracting 0.05 from TimeLeft each pass; an InvulnerabilityTime of
		/// 1 runs about 20 passes before FinishInvulnerableTime clears the flag.
		/// </summary>
		protected virtual IEnumerator InvulnerableCoroutine()
		{
			float timeBetweenChecks = 0.05f;

			if(Config != null)
			{
				while(Config.InvulnerabilityConfig.TimeLeft > 0)
				{
					Config.InvulnerabilityConfig.TimeLeft -=  timeBetweenChecks;			
					InvulnerableCoroutineActions();
					yield return new WaitForSeconds(timeBetweenChecks);
				}
			}

			FinishInvulnerableTime();
			yield return null;
		}

		protected virtual void InvulnerableCoroutineActions()
		{			
			
		}

		protected virtual void FinishInvulnerableTime()
		{
			if(Config != null)
			{
				Config.InvulnerabilityConfig.IsActive = false;
				Config.InvulnerabilityConfig.TimeLeft = 0;
			}
		}
		#endregion

		#region CHANGE_LANE_MANAGEMENT
		/// <summary>
		/// Casts a 3-unit ray sideways on the Default and Obstacle layers and finds the nearest hit
		/// that belongs to a ModuleObject. The lane is refused only when that nearest object is
		/// marked blocking; hits without a ModuleObject, and objects behind the nearest one, are
		/// ignored.
		/// </summary>
		public virtual bool CanChangeLane(ChangeLaneDirection direction)
		{
			bool available = true;
			
			Vector3 direct = Vector3.zero;
			if(direction == ChangeLaneDirection.Left)
				direct = Vector3.left;
			else
				direct = Vector3.right;
			
			RaycastHit[] hits = Physics.RaycastAll(transform.position,direct, 3f, LayerMask.GetMask(new string[] {"Default","Obstacle" }));
			if(hits != null && hits.Length > 0)
			{
				float minDistance = float.MaxValue;
				ModuleObject nearestObject = null;
				for(int i = 0, j = hits.Length; i < j && available; i++)
				{
					RaycastHit hit = hits[i];
					ModuleObject moduleObject = GameObjectUtils.GetComponentInHierarchy<ModuleObject>(hit.collider.gameObject, false, true);
					
					if(moduleObject != null)
					{
						float distance = Vector3.Distance(hit.point, transform.position);
						
						if(distance < minDistance)
						{
							minDistance = distance;
							nearestObject = moduleObject;
						}
					}
				}
				
				if(nearestObject != null)
				{
					if(nearestObject != null && nearestObject.Config != null 
					   && nearestObject.Config.IsBlockingModuleObject)
					{
						available = false;
					}
				}
			}
			
			
			
			return available;
		}

		#endregion
	}
}

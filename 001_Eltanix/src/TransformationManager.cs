namespace Eltanix
{
	using System;
	using System.Collections.Generic;
	using ElvaLia;
	using UnityEngine;

	/// <summary>
	/// A base <see cref="TransformationManager"/> that allows players to transform into characters.
	/// </summary>
	public class TransformationManager : MonoBehaviour
	{
		/// <summary>
		/// The cache container name.
		/// </summary>
		public const string CACHE_CONTAINER_NAME = "_CharactersCache";

		/// <summary>
		/// The aliens path.
		/// </summary>
		public const string AliensPath = "Models/Characters/Aliens/AliensPrefabs/";

		/// <summary>
		/// Delegate that decides how the transformation events will start
		/// </summary>
		/// <param name="character">Character.</param>
		public static event Action<GameCharacter> OnTransformationStart;

		/// <summary>
		/// Delegate that decides how the transformation has happened
		/// </summary>
		/// <param name="character">Character.</param>
		public static event Action<GameCharacter> OnTransformed;

		/// <summary>
		/// Delegate definition of time on when transformation ends
		/// </summary>
		/// <param name="character">Character.</param>
		public static event Action<GameCharacter> OnTransformationEnds;

		/// <summary>
		/// Delegate definition of time when the transformation is about to end
		/// </summary>
		public static event Action OnTransformationEnding;

		/// <summary>
		/// Delegate definition of time when the transformation reached half of the time
		/// </summary>
		public static event Action OnTransformationMidTime;

		/// <summary>
		/// Delegate definition of time when the recharge status is completed
		/// </summary>
		public static event Action OnOmnitrixCharged;

		/// <summary>
		/// Delegate definition of time when the the recharge status is mid way, used for low power device
		/// </summary>
		public static event Action OnOmnitrixMidCharged;

		/// <summary>
		/// Delegate definition of time when the the recharge status is high, used for low power device
		/// </summary>
		public static event Action OnOmnitrixHighCharged;

		/// <summary>
		/// Delegate definition to get new container options
		/// </summary>
		public static event Action<TransformationManagerOptions, bool> OnOptionsChanged;

		/// <summary>
		/// Delegate definition to disable tutorial arrows when the Serum toggle button is pressed in the pause menu
		/// </summary>
		public static event Action OnDisableTutorialArrows;

		/// <summary>
		/// The IsTransfromed States.
		/// </summary>
		public bool IsTransfromed;

		/// <summary>
		/// The TransformationTime.
		/// </summary>
		public float TransformationTime = 10.0f;

		/// <summary>
		/// The RechargeTime.
		/// </summary>
		public float RechargeTime = 10.0f;

		/// <summary>
		/// The IsTransformationEnable States.
		/// </summary>
		public bool IsTransformationEnable;

		/// <summary>
		/// The Low Charge Percentage.
		/// </summary>
		public float LowChargePercentage = 0.3f;

		/// <summary>
		/// The Low Charge Percentage.
		/// </summary>
		public float MidRechargePercentage = 0.2f;

		/// <summary>
		/// The High Charge Percentage.
		/// </summary>
		public float HighRechargePercentage = 0.8f;

		/// <summary>
		/// The is omnitrix open.
		/// </summary>
		protected bool IsOmnitrixOpen;

		/// <summary>
		/// The current recharge time.
		/// </summary>
		public float CurrentRechargeTime;

		/// <summary>
		/// The current transformation time.
		/// </summary>
		public float CurrentTransformationTime;

		/// <summary>
		/// The transformation particle.
		/// </summary>
		public GameObject TransformationParticle;

		/// <summary>
		/// The sfx start transform.
		/// </summary>
		public AudioClip SFX_StartTransform;

		/// <summary>
		/// The sfx end transform.
		/// </summary>
		public AudioClip SFX_EndTransform;

		/// <summary>
		/// The sfx transformation enable.
		/// </summary>
		public AudioClip SFX_TransformationEnable;

		/// <summary>
		/// The characters team.
		/// </summary>
		public List<string> CharactersTeam { get; set; }

		/// <summary>
		/// The characters container.
		/// </summary>
		public GameObject CharactersContainer;

		/// <summary>
		/// The aliens not allowed.
		/// </summary>
		public List<string> AliensNotAllowed = new List<string>();

		/// <summary>
		/// The low charge time.
		/// </summary>
		protected float LowChargeTime;

		/// <summary>
		/// The mid charge time.
		/// </summary>
		protected float MidChargeTime;

		/// <summary>
		/// The recharge multipler.
		/// </summary>
		protected float RechargeMultipler = 1;

		/// <summary>
		/// The mid charged.
		/// </summary>
		protected bool MidCharged;

		/// <summary>
		/// The high charged.
		/// </summary>
		protected bool HighCharged;

		/// <summary>
		/// The transformation time is ending.
		/// </summary>
		protected bool TransformationTimeEnding;

		/// <summary>
		/// The TransformationTime is mid.
		/// </summary>
		protected bool TransformationTimeMid;

		/// <summary>
		/// The IsEnable States.
		/// </summary>
		protected bool IsEnable;

		/// <summary>
		/// The loaded characters.
		/// </summary>
		protected Dictionary<string, GameCharacter> LoadedCharacters;

		/// <summary>
		/// The TransformationManager options.
		/// </summary>
		public TransformationManagerOptions Options { get; protected set; }

		/// <summary>
		/// Determines whether this instance is pause.
		/// </summary>
		/// <returns><c>true</c> if this instance is pause; otherwise, <c>false</c>.</returns>
		public static bool IsPaused = false;

		/// <summary>
		/// Init TransformationManager.
		/// </summary>
		public virtual void Init(bool startCharge = false)
		{
			// Each Init starts a full transformation window and an empty recharge, so a team
			// change also resets any running cooldown.
			this.CurrentTransformationTime = this.TransformationTime;
		    this.CurrentRechargeTime = 0;

			// Both thresholds are taken from the full transformation time, e.g. 10 s * 0.3 = 3 s
			// for the ending warning and 10 s * 0.2 = 2 s for the mid warning.
			this.LowChargeTime = this.CurrentTransformationTime * this.LowChargePercentage;
			this.MidChargeTime = this.CurrentTransformationTime * this.MidRechargePercentage;
			this.TransformationTimeMid = false;
			this.TransformationTimeEnding = false;
			this.MidCharged = false;
			this.HighCharged = false;
			// IsPaused is static, so this clears a pause set through any instance.
			IsPaused = false;
			// With startCharge false, Update returns at once, so neither the timer nor the
			// recharge advances until IsEnable is set elsewhere.
			this.IsEnable = startCharge;

			// The team must hold at least three entries before a selection is made, because
			// GetCharacterAtPosition indexes slots 0 to 2 directly.
			CharactersTeam = Ben10GameManager.Instance.PlayerManager.GetTeam ();
		    Options = this.CreateDefaultOptions();

		    // The cache survives re-initialisation, so characters loaded earlier stay reusable
		    // after a team change.
		    if (this.LoadedCharacters == null)
		    {
		        this.LoadedCharacters = new Dictionary<string, GameCharacter>();
		    }
		}

		/// <summary>
		/// Manage the cooldown and the transformation durations.
		/// </summary>
		protected virtual void Update()
		{
		    // While paused or disabled, both the transformation countdown and the recharge freeze.
		    if (IsPaused ||!this.IsEnable)
		        return;

			if (this.IsTransfromed)
			{
				this.CurrentTransformationTime -= Time.deltaTime;

				if (this.CurrentTransformationTime <= 0.0f)
				{
					// When time runs out, the transformation only ends if the player's first
					// active state is not in the listed ids. Otherwise the check repeats each
					// frame with time at or below zero.
					if (!this.IsValidStateToChange())
						this.TransformationTimeEnds();
				}
				else
				{
					// With the default percentages the mid threshold (2 s) lies below the ending
					// threshold (3 s), so the ending check fires first. This is an else branch, so
					// the ending warning is not checked on the frame the mid warning fires.
					if (this.CurrentTransformationTime <= this.MidChargeTime && !this.TransformationTimeMid)
					{
						// Each flag is set only when a listener exists, so a warning with no
						// subscriber stays pending and can fire later once one subscribes.
						if (OnTransformationMidTime != null)
						{
							this.TransformationTimeMid = true;
							OnTransformationMidTime();
						}
					}
					else
					{
						if (this.CurrentTransformationTime <= this.LowChargeTime && !this.TransformationTimeEnding)
						{
							if (OnTransformationEnding != null)
							{
								this.TransformationTimeEnding = true;
								OnTransformationEnding();
							}
						}
					}
				}
			}
			else
			{
				// Recharge only advances while transformation is not available. Once charged, it
				// stays charged until a transformation spends it.
				if (!this.IsTransformationEnable)
				{
					// A booster raises RechargeMultipler, e.g. 1 + 0.5 fills a 10 s recharge in
					// about 6.7 s.
					this.CurrentRechargeTime += Time.deltaTime * RechargeMultipler;
					float percent = this.CurrentRechargeTime / this.RechargeTime;

					// A RechargeTime of zero or less completes the recharge on the first frame.
					if (this.CurrentRechargeTime >= this.RechargeTime)
					{
						this.IsTransformationEnable = true;
						this.CurrentRechargeTime = 0.0f;

						if (this.SFX_TransformationEnable != null)
						{
							GameManager.Instance.SoundManager.PlaySound(this.SFX_TransformationEnable);
						}

						if (OnOmnitrixCharged != null)
						{
							OnOmnitrixCharged();
						}
					}
					else
					{
						// The high check comes first, so on a frame that crosses both thresholds
						// only the high event fires, and the mid event can still fire on a later
						// frame.
						if (percent > this.HighRechargePercentage && !HighCharged)
						{
							HighCharged = true;
							if (OnOmnitrixHighCharged != null)
							{
								OnOmnitrixHighCharged();
							}
						}
						else
						{
							if (percent > this.MidRechargePercentage && !MidCharged)
							{
								MidCharged = true;
								if (OnOmnitrixMidCharged != null)
								{
									OnOmnitrixMidCharged();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Binds to events.
		/// </summary>
		protected virtual void OnEnable()
		{
			BindEvents();
		}

		/// <summary>
		/// Unbinds from events.
		/// </summary>
		protected virtual void OnDisable()
		{
			UnBindEvents();
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		protected virtual void OnDestroy()
		{
			// Cached characters are instantiated clones, so they have to be destroyed explicitly
			// before the unused assets can be released.
			if (this.LoadedCharacters != null && this.LoadedCharacters.Count > 0)
			{
				foreach (string key in this.LoadedCharacters.Keys)
				{
					var character = this.LoadedCharacters[key];
					if (character != null)
					{
						GameObject.Destroy(character.gameObject);
					}
				}

				this.LoadedCharacters.Clear();
				Resources.UnloadUnusedAssets();
			}
		}

		/// <summary>
		/// Binds to events.
		/// </summary>
		protected virtual void BindEvents()
		{
			// The handlers are static events, so they must be removed in OnDisable. Otherwise a
			// destroyed manager keeps receiving callbacks.
			GameCharacterSkill.OnSkillUsed += this.HandleOnSkillUsed;
			Ben10PlayerManager.OnTeamChanged += HandleTeamChanged;
		}

		/// <summary>
		/// Unbinds from events.
		/// </summary>
		protected virtual void UnBindEvents()
		{
			GameCharacterSkill.OnSkillUsed -= this.HandleOnSkillUsed;
			Ben10PlayerManager.OnTeamChanged -= HandleTeamChanged;
		}

		/// <summary>
		/// AlienSelectionLeft event.
		/// transform the current character into the character in the slot Left .
		/// </summary>
		protected virtual void AlienSelectionLeft(InputEventArgs obj)
		{
			// Selection gestures are ignored unless ActivateOmnitrix opened the menu first.
			if (IsOmnitrixOpen)
				this.TransformIntoAlien(AlienSelectionPosition.Left,false);
		}

		/// <summary>
		/// AlienSelectionRight event.
		/// transform the current character into the character in the slot Right .
		/// </summary>
		protected virtual void AlienSelectionRight(InputEventArgs obj)
		{
			if (IsOmnitrixOpen)
				this.TransformIntoAlien(AlienSelectionPosition.Right,false);
		}

		/// <summary>
		/// AlienSelectionUp event.
		/// Back to the normal state and restore the user inputs.
		/// </summary>
		protected virtual void AlienSelectionUp(InputEventArgs obj)
		{
			// Swiping up closes the menu without transforming.
			if (IsOmnitrixOpen)
			{
				IsOmnitrixOpen = false;
				this.RestorePlayerListenEvent();
			}
		}

		/// <summary>
		/// AlienSelectionDown event.
		/// transform the current character into the character in the slot Down .
		/// </summary>
		protected virtual void AlienSelectionDown(InputEventArgs obj)
		{
			if (IsOmnitrixOpen)
				this.TransformIntoAlien(AlienSelectionPosition.Down, false);
		}

		/// <summary>
		/// Transforms the player into an alien.
		/// </summary>
		/// <param name="_alienPosition">Alien position.</param>
		/// <param name="IsRandom">If set to <c>true</c> is a collectable random.</param>
		public virtual void TransformIntoAlien(AlienSelectionPosition _alienPosition, bool IsRandom = false)
		{
			//Block transformation inputs
			if (this.IsTransfromed)
			{
				return;
			}
            // State is committed before the alien is looked up, so a disallowed or missing alien
            // still spends the charge and starts the timer.
            this.IsOmnitrixOpen = false;
			this.IsTransformationEnable = false;
			//Transformation is ON
            this.IsTransfromed = true;
			this.HighCharged = false;
			this.MidCharged = false;

			if (IsRandom)
			{
				// A random transformation gets time in proportion to the charge gathered, e.g. 5 s
				// of a 10 s recharge gives 0.5 * 10 s = 5 s.
				float rechargePercent = this.CurrentRechargeTime / this.RechargeTime;
				this.CurrentTransformationTime = this.TransformationTime * rechargePercent;
			}

			this.CurrentRechargeTime = 0;

			if (this.SFX_StartTransform != null)
			{
				Ben10GameManager.Instance.SoundManager.PlaySound(this.SFX_StartTransform);
			}

			if (this.TransformationParticle != null)
			{
				//Instantiate the particles for the transformation effects
				GameObject part = (GameObject)GameObject.Instantiate(this.TransformationParticle, transform.position, Quaternion.identity);
				// The particle is parented to this object, so it follows the player.
				part.transform.SetParent(transform);
			}

            // Up maps to an empty name, which LoadCharacter turns into a null character, so no
            // transform events are raised.
            string AlienId = GetCharacterAtPosition(_alienPosition);
            if (!AliensNotAllowed.Contains(AlienId))
            {
                InstantiateCharacter(AlienId);
            }   
		}

		/// <summary>
		/// Loads the character.
		/// </summary>
		/// <returns>The character.</returns>
		public virtual GameCharacter LoadCharacter(string name)
		{
		    GameCharacter character = null;

		    if (this.LoadedCharacters == null)
		    {
		        this.LoadedCharacters = new Dictionary<string, GameCharacter>();
		    }

		    if (!string.IsNullOrEmpty(name))
		    {
		        // A name is loaded and instantiated only once. Later requests return the same
		        // cached instance.
		        if (this.LoadedCharacters.ContainsKey(name))
		        {
		            character = this.LoadedCharacters[name];
		        }
		        else
		        {
		            character = Resources.Load<GameCharacter>(AliensPath + name);

		            if (character != null)
		            {
		                // Init container
		                if (this.CharactersContainer == null)
		                {
		                    this.CharactersContainer = new GameObject(CACHE_CONTAINER_NAME);
		                    // The container is created at the scene root, and this puts it first
		                    // among the root objects.
		                    this.CharactersContainer.transform.SetAsFirstSibling();
		                }

		                // Instantiate and configure character before reserve
		                character = UnityEngine.Object.Instantiate<GameCharacter>(character);
		                character.transform.parent = this.CharactersContainer.transform;
		                // The clone is parked far from the play area until it is used.
		                character.transform.position = Vector3.one * -1000;

		                // Add to cache
		                this.LoadedCharacters[name] = character;
		            }
		        }
		    }

		    return character;
		}

		/// <summary>
		/// Clean the cache with all preloaded aliens.
		/// </summary>
		public virtual void CleanCache()
		{
			if (this.CharactersContainer != null && this.CharactersContainer.transform.childCount > 0)
			{
				// Destroy is deferred to the end of the frame, so each child is reached by its index.
				for (int i = 0, count = this.CharactersContainer.transform.childCount; i < count; i++)
				{
					GameObject.Destroy(this.CharactersContainer.transform.GetChild(i).gameObject);
				}
			}
		}

		/// <summary>
		/// Unloads all preloaded aliens.
		/// </summary>
		public virtual void UnloadAllCharacters()
		{
			this.CleanCache();
			if (this.LoadedCharacters != null)
			{
				this.LoadedCharacters.Clear();
				// A fresh dictionary is allocated after the clear, so any reference held to the
				// old cache no longer sees new entries.
				this.LoadedCharacters = new Dictionary<string, GameCharacter>();
			}
		}

		/// <summary>
		/// Preloads the characters from the characters team.
		/// </summary>
		public virtual void CacheCharacters()
		{
			if (this.CharactersTeam != null && this.CharactersTeam.Count > 0)
			{
				// Clean characters already loaded
				this.UnloadAllCharacters();

				foreach (string name in this.CharactersTeam)
				{
					if (!string.IsNullOrEmpty(name))
					{
						this.LoadCharacter(name);
					}
				}
			}
		}

		/// <summary>
		/// Instantiates the character.
		/// </summary>
		/// <param name="name">Name.</param>
		public virtual void InstantiateCharacter(string name)
		{
			GameCharacter character = this.LoadCharacter(name);
			if (character != null)
			{
				// OnTransformationStart is raised before OnTransformed, so listeners can prepare
				// before the swap.
				if (OnTransformationStart != null)
				{
					OnTransformationStart(character);
				}

				if (OnTransformed != null)
				{
					OnTransformed(character);
				}

				ElvaLia.Debug.Log("Transformation Into Alien " + name);
			}
		}

		/// <summary>
		/// Informs when Transformation Time ends.
		/// back to the charging state.
		/// </summary>
		public virtual void TransformationTimeEnds()
		{
			this.IsTransfromed = false;
			this.TransformationTimeEnding = false;
			this.TransformationTimeMid = false;
		    // Ending resets the full duration, so any penalty or extra time from the previous
		    // transformation does not carry over.
		    this.CurrentTransformationTime = this.TransformationTime;//Restore the default time;

			if (this.TransformationParticle != null)
			{
				GameObject revPart = (GameObject)GameObject.Instantiate(this.TransformationParticle, transform.position, Quaternion.identity);
				revPart.transform.SetParent(transform);
			}

			if (this.SFX_EndTransform != null)
			{
				GameManager.Instance.SoundManager.PlaySound(this.SFX_EndTransform);
			}

			if (OnTransformationEnds != null)
			{
				// The ended character comes from the player controller, not from the cache.
				OnTransformationEnds(Singleton<PlayerManager>.Instance.PlayerController.CurrentCharacter);
			}
		}

		/// <summary>
		/// Activates the omnitrix.
		/// Show the menu and block user inputs.
		/// </summary>
		protected virtual void ActivateOmnitrix(InputEventArgs obj)
		{
			// The menu opens only when charged and not already transformed, and it blocks the
			// player's own input until a selection or RestorePlayerListenEvent.
			if (this.IsTransformationEnable && !this.IsTransfromed)
			{
			    IsOmnitrixOpen = true;
				GameManager.Instance.PlayerManager.PlayerController.DisableListenEvent();
			}
		}

		/// <summary>
		/// Handles the on skill used, and deplete the omnitrix.
		/// </summary>
		/// <param name="skill">Skill.</param>
		protected virtual void HandleOnSkillUsed(GameCharacterSkill skill)
		{
			float timePenalization = 0;

			// Only skills of this game's subclass carry a penalty, and any other skill depletes by
			// zero.
			if (skill != null && skill is Ben10GameCharacterSkill)
			{
				timePenalization = ((Ben10GameCharacterSkill)skill).TimePenalization;
			}

			this.DepleteOmnitrix(skill, timePenalization);
		}

		/// <summary>
		/// Recharges the full omnitrix remove the recharge time
		/// </summary>
		public virtual void RechargeFullOmnitrix()
		{
		    // This fills the recharge time but does not set IsTransformationEnable, so the
		    // completion is handled by the next Update.
		    this.CurrentRechargeTime = this.RechargeTime;
		}

		/// <summary>
		/// Depletes the omnitrix.
		/// </summary>
		/// <param name="skill">Skill.</param>
		/// <param name="timePenalization">Time penalization.</param>
		protected virtual void DepleteOmnitrix(GameCharacterSkill skill, float timePenalization)
		{
		    // Depletion applies even when not transformed, and TransformationTimeEnds later
		    // restores the full duration.
		    this.CurrentTransformationTime -= timePenalization;
		}

		/// <summary>
		/// Restores the player listen event.
		/// </summary>
		protected virtual void RestorePlayerListenEvent()
		{
			GameManager.Instance.PlayerManager.PlayerController.RestoreListenEvent();
		}

		/// <summary>
		/// Gets the character name at the specific position.
		/// </summary>
		/// <returns>The character at position.</returns>
		/// <param name="_position">Position.</param>
		public virtual string GetCharacterAtPosition(AlienSelectionPosition _position)
		{
			string _name = string.Empty;

			switch (_position)
			{
			case AlienSelectionPosition.Left:
				// The slot order is Left, Down, Right for indices 0, 1, 2. StartTransformed casts
				// a team index to AlienSelectionPosition, so that index order has to match the
				// enum.
				_name = this.CharactersTeam[0];
				break;
			case AlienSelectionPosition.Down:
				_name = this.CharactersTeam[1];
				break;
			case AlienSelectionPosition.Right:
				_name = this.CharactersTeam[2];
				break;
			case AlienSelectionPosition.Up:
				break;
			default:
				break;
			}

			return _name;
		}

		/// <summary>
		/// Determines whether this instance is valid state to change.
		/// </summary>
		/// <returns><c>true</c> if this instance is valid state to change; otherwise, <c>false</c>.</returns>
		public bool IsValidStateToChange()
		{
		    // Only the first active state is checked, and the list must not be empty.
		    int stateId = Singleton<GameManager>.Instance.PlayerManager.PlayerController.ActiveStates[0].Id;

		    return stateId == (int)Ben10PlayerStateEnum.RightAttack ||
		        stateId == (int)Ben10PlayerStateEnum.LeftAttack ||
		        stateId == (int)Ben10PlayerStateEnum.FrontAttack ||
		        stateId == (int)Ben10PlayerStateEnum.UpAttack ||
		        stateId == (int)Ben10PlayerStateEnum.AttackFromAbove ||
		        stateId == (int)Ben10PlayerStateEnum.DropAttack ||
		        stateId == (int)Ben10PlayerStateEnum.Jump ||
		        stateId == (int)Ben10PlayerStateEnum.Fall ||
		        stateId == (int)Ben10PlayerStateEnum.ChangeLaneLeft ||
		        stateId == (int)Ben10PlayerStateEnum.ChangeLaneRight ||
		        stateId == (int)Ben10PlayerStateEnum.FallChangeLaneLeft ||
		        stateId == (int)Ben10PlayerStateEnum.FallChangeLaneRight ||
		        stateId == (int)Ben10PlayerStateEnum.ReturnToTrackLeft ||
		        stateId == (int)Ben10PlayerStateEnum.ReturnToTrackRight ||
		        stateId == (int)Ben10PlayerStateEnum.Die ||
		        stateId == (int)Ben10PlayerStateEnum.AttackFromAbove ||
		        stateId == (int)Ben10PlayerStateEnum.AttackFromAbove ||
		        stateId == (int)Ben10PlayerStateEnum.AttackOnAir;
		}

		/// <summary>
		/// Gets the recharge percentage.
		/// </summary>
		/// <returns>The recharge percentage.</returns>
		public float GetRechargePercentage()
		{
			// RechargeTime must be non-zero, or the result is infinite or NaN.
			return CurrentRechargeTime / RechargeTime;
		}

		/// <summary>
		/// Gets the transformation time percentage.
		/// </summary>
		/// <returns>The transformation time percentage.</returns>
		public float GetTransformationTimePercentage()
		{
			return (CurrentTransformationTime/TransformationTime);
		}

		/// <summary>
		/// Pause the cooldown of Omnitrix
		/// </summary>
		/// <param name="pause"></param>
		public void PauseOmntrix(bool pause)
		{
		    IsPaused = pause;
		}

		/// <summary>
		/// Uses the recharge time fast power.
		/// </summary>
		/// <param name="percentage">Percentage.</param>
		/// <param name="activate">If set to <c>true</c> activate.</param>
		public virtual void UseBoosterRechargeTime(float percentage, bool activate)
		{
			if (activate)
			{
				// Activations add up, e.g. two calls with 0.5 give a multiplier of 2. Deactivating
				// resets it straight to 1 rather than subtracting.
				this.RechargeMultipler += percentage;
			}
			else
			{
				this.RechargeMultipler = 1;
			}
		}

		/// <summary>
		/// Sets the current transformation time.
		/// </summary>
		/// <param name="time">Time.</param>
		public virtual void SetCurrentTransformationTime(float time)
		{
			// Despite its name, this adds time to the current value rather than replacing it.
			this.CurrentTransformationTime += time;
		}

		/// <summary>
		/// UseItem the recharge time fast power.
		/// </summary>
		/// <param name="percentage">Percentage.</param>
		public virtual void UseItemRechargeTime(float percentage)
		{
			if (this.IsTransfromed)
			{
				// The bonus is a share of the whole recharge time, a head start for the recharge
				// after this transformation (the charge is spent while transformed).
				float extraTimeCooldown = RechargeTime * percentage;
				this.CurrentRechargeTime += extraTimeCooldown;
			}
		}

		/// <summary>
		/// Handles the team changed.
		/// </summary>
		public virtual void HandleTeamChanged()
		{
			// Init reloads the team and resets the timers, and passing false stops both the
			// countdown and the recharge.
			Init(false);
	    }

		/// <summary>
		/// Starts the transformed <param name="AlienId">Alien Id to find on CharactersTeam List</param>.
		/// </summary>
		public virtual void StartTransformed(string AlienId)
		{
		    if (!string.IsNullOrEmpty(AlienId) && CharactersTeam != null && CharactersTeam.Count > 0)
		    {
		        var index = CharactersTeam.IndexOf(AlienId);

		        if (index >= 0)
		        {
		            // Index 0, 1 or 2 selects a slot. Any higher index casts to a position the
		            // switch in GetCharacterAtPosition does not name, which gives an empty name.
		            var position = (AlienSelectionPosition)index;
		            TransformIntoAlien(position);
		        }
		        else
		        {
		            ElvaLia.Debug.LogWarning("[TransformationManager] Invalid AlienId");
		        }
		    }
		    else
		    {
		        ElvaLia.Debug.LogWarning("[TransformationManager] Invalid AlienId or CharactersTeam");
		    }
		}

		/// <summary>
		/// Sets the recharge time.
		/// </summary>
		/// <param name="time">Time.</param>
		public virtual void SetRechargeTime(float time)
		{
			this.RechargeTime = time;
		}

		#region Transformation Container

		/// <summary>
		/// Sets the options.
		/// </summary>
		/// <param name="options">Options.</param>
		public virtual void SetOptions(TransformationContainerOptions options = TransformationContainerOptions.ShowAll, bool autoApply = true, bool fromTutorial = false)
		{
		    // The options object is mutated in place, so listeners receive the same instance each
		    // time.
		    if (this.Options == null)
		    {
		        Options = CreateDefaultOptions();
		    }

		    if (this.Options != null)
		    {
		        this.Options.SetOptions(options);
		    }

		    RaiseOnOptionsChanged(this.Options, fromTutorial);
		}

		/// <summary>
		/// Disables the tutorial arrows.
		/// </summary>
		public virtual void DisableTutorialArrows()
		{
		    RaiseDisableTutorialArrows();
		}

		/// <summary>
		/// Creates the default options.
		/// </summary>
		/// <returns>The default options.</returns>
		protected virtual TransformationManagerOptions CreateDefaultOptions()
		{
		    return new TransformationManagerOptions();
		}

		/// <summary>
		/// Invokes the on options changed.
		/// </summary>
		/// <param name="options">Options.</param>
		protected virtual void RaiseOnOptionsChanged(TransformationManagerOptions options, bool fromTutorial = false)
		{
		    if (OnOptionsChanged != null)
		    {
		        // Invoke event
		        OnOptionsChanged(options, fromTutorial);
		    }
		}

		/// <summary>
		/// Invokes the on disable tutorial arrows.
		/// </summary>
		protected virtual void RaiseDisableTutorialArrows()
		{
		    if (OnDisableTutorialArrows != null)
		    {
		        // Invoke event
		        OnDisableTutorialArrows();
		    }
		}

		#endregion

		/// <summary>
		/// Transformation manager options that allow update the way the alien container is showen.
		/// </summary>
		public class TransformationManagerOptions
		{
			public bool ShowLeftOption = true;
			public bool ShowCenterOption = true;
			public bool ShowRightOption = true;

		    public TransformationManagerOptions()
		    {
		        this.ShowLeftOption = true;
		        this.ShowCenterOption = true;
		        this.ShowRightOption = true;
		    }

		    public TransformationManagerOptions(bool leftOption, bool centerOption, bool rightOption) : this()
		    {
		        this.ShowLeftOption = leftOption;
		        this.ShowCenterOption = centerOption;
		        this.ShowRightOption = rightOption;
		    }

		    #region Methods

		    /// <summary>
			/// Sets the options with the avaliable options.
			/// </summary>
			/// <param name="options">Options.</param>
			public virtual void SetOptions(TransformationContainerOptions options = TransformationContainerOptions.ShowAll)
			{
			    // Any enum value not listed leaves all three flags false and hides every option.
			    bool showLeft = false;
			    bool showCenter = false;
			    bool showRight = false;

				switch (options)
				{
					case TransformationContainerOptions.ShowAll:
						showLeft = true;
						showCenter = true;
						showRight = true;
						break;
					case TransformationContainerOptions.ShowLeft:
						showLeft = true;
						showCenter = false;
						showRight = false;
						break;
					case TransformationContainerOptions.ShowRight:
						showLeft = false;
						showCenter = false;
						showRight = true;
						break;
					case TransformationContainerOptions.ShowCenter:
						showLeft = false;
						showCenter = true;
						showRight = false;
						break;
					case TransformationContainerOptions.ShowFirstTwo:
						showLeft = true;
						showCenter = true;
						showRight = false;
						break;
					case TransformationContainerOptions.ShowLastTwo:
						showLeft = false;
						showCenter = true;
						showRight = true;
						break;
					case TransformationContainerOptions.ShowFistAndLast:
						showLeft = true;
						showCenter = false;
						showRight = true;
						break;
					case TransformationContainerOptions.ShowNone:
						showLeft = false;
						showCenter = false;
						showRight = false;
						break;
				}

				// This copies the flags into this instance instead of replacing it.
				SetOptions(new TransformationManagerOptions(showLeft, showCenter, showRight));
			}

			/// <summary>
			/// Sets the options for the transformation container
			/// </summary>
			/// <param name="options">container options.</param>
			public virtual void SetOptions(TransformationManagerOptions options)
			{
				if (options != null)
				{
					this.ShowLeftOption = options.ShowLeftOption;
					this.ShowCenterOption = options.ShowCenterOption;
					this.ShowRightOption = options.ShowRightOption;
				}
			}

		    #endregion
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Character Data
	/// </summary>
	public class GameCharacter : MonoBehaviour 
	{	
		public string Id; /**< Character ID */
		public const string RES_PATH = "Models/Characters/Aliens/AliensPrefabs/"; /**< RES_PATH */

		public Transform ParticleEmitter;

		public GameObject Shadow;
		public GameCharacterSkill SpecialSkill;
		public ControllerConfig Config;

		public List<string> Inventory;

		public CharacterParticlesController ParticlesController; /**< Particles controller */	

		protected List<GameBooster> ActiveBoosters = new List<GameBooster>();
		protected List<GameItem> ActiveItems = new List<GameItem>();		

		/// <summary>
		/// Gets level data at same time, using ID given.
		/// </summary>
		public CharacterLevelData Level { get; protected set; }

		/// <summary>
		/// Player character level data.
		/// </summary>
		/// <value>The player character level data.</value>
		public PlayerCharacterLevelData PlayerCharacterLevelData { get; protected set; }

		/// <summary>
		/// Init this instance.
		/// </summary>
		public virtual void Init ()
		{
			// Null when the Id is unknown or has no levels; the SkillId check below would then
			// throw.
			Level = Singleton<CharacterManager>.Instance.GetActualLevelData (Id);
			// An assigned Config is kept; otherwise one is loaded from the level's ConfigId.
			if ( Config == null ) {
				Config = Singleton<CharacterManager>.Instance.InstantiateCharacterConfig ();
			}

			// A skill prefab is loaded only when none is assigned and the level names one.
			if(SpecialSkill == null && !string.IsNullOrEmpty(Level.SkillId)) {
				SpecialSkill = Singleton<CharacterManager>.Instance.InstatiateGameCharacterSkill ();
				SpecialSkill.Init (); 
			}

			if ( Shadow != null ) {
				Shadow.SetActive(false);
			}				
		}
		/// <summary>
		/// Does the special skill.
		/// </summary>
		public virtual void DoSpecialSkill() {
			// Does nothing while the skill is absent or not ready.
			if(SpecialSkill != null && SpecialSkill.IsReady) {
				SpecialSkill.Use();	
			}
		}

		/// <summary>
		/// Activates the attack effects.
		/// </summary>
		/// <param name="direction">Direction.</param>
		/// <param name="activate">If set to <c>true</c> activate.</param>
		public virtual void ActivateAttackEffects(ChangeLaneDirection direction, bool activate) {

		}

		/// <summary>
		/// Starts the booster effect.
		/// </summary>
		/// <param name="booster">Booster.</param>
		public virtual void StartBoosterEffect(GameBooster booster) {
			ActiveBoosters.Add(booster);
		}

		/// <summary>
		/// Starts the item effect.
		/// </summary>
		/// <param name="item">Item.</param>
		public virtual void StartItemEffect(GameItem item) {
			ActiveItems.Add(item);
		}

		public virtual void EndBoosterEffect(GameBooster booster) {
			ActiveBoosters.Remove(booster);
		}

		public virtual void EndItemEffect(GameItem item) {
			ActiveItems.Remove(item);
		}
				
	}
}

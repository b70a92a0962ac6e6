/*
 * Scene singleton that owns the loaded character definitions and the in-game progression of the
 * player's characters. Init takes the DataManager from GameManager and loads the CharactersData
 * controller's text into CharactersData. Saving writes a new CharacterListData back through the
 * same controller and then forces a reload. Gameplay methods read and change the player's
 * per-character level data from PlayerManager, or the current character's level data through
 * GameCharacterInstance, and finish by asking PlayerManager to save the player. Level lookups
 * treat each character's Levels list as indexed by level number.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Character manager.
	/// </summary>
	public class CharacterManager: Singleton<CharacterManager> 
	{
		public const string JSON_SECTION_TAG = "characters_data"; /**< JSON_SECTION_TAG */

		public const string SKILL_PATH = "Characters/Skills/"; /**< SKILL_PATH */
		public const string CONFIG_PATH = "Characters/Configs/"; /**< CONFIG_PATH */

		[HideInInspector] public CharacterListData CharactersData; /**< Characters data */

		/// <summary>
		/// The data manager.
		/// </summary>
		protected DataManager DataManager;
		protected GameCharacter gameCharacter;
		///Reference required by "ItemSelectorController" in order to set it when equipment will occur
		protected List<ItemData> Inventory;

		/// <summary>
		/// Init this instance.
		/// </summary>
		public CharacterManager() {}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void Awake() {
			base.Awake ();
		}

		/// <summary>
		/// Init the specified forceLoad.
		/// </summary>
		/// <param name="forceLoad">If set to <c>true</c> force load.</param>
		public virtual void Init(bool forceLoad = false) {			
			// Must be set before loading, because LoadCharactersData reads through this field and
			// leaves CharactersData empty when it is null.
			DataManager = Singleton<GameManager>.Instance.DataManager;
			LoadAllCharacters (forceLoad);
		} 			

		#region loading

		/// <summary>
		/// Loads all characters.
		/// </summary>
		/// <returns>The all characters.</returns>
		/// <param name="forceLoad">If set to <c>true</c> force load.</param>
		protected virtual CharacterListData LoadAllCharacters(bool forceLoad = false) {
			// Reloads when nothing is loaded, when the set is empty, or when forceLoad is true;
			// otherwise the cached set is returned unchanged.
			if(CharactersData == null || CharactersData.Characters.Count <= 0 || forceLoad) {

				CharactersData = new CharacterListData();

				CharactersData = LoadCharactersData(forceLoad);

			}		

			return CharactersData;
		}

		/// <summary>
		/// Loads the characters data.
		/// </summary>
		/// <returns>The characters data.</returns>
		/// <param name="forceLoad">If set to <c>true</c> force load.</param>
		public virtual CharacterListData LoadCharactersData(bool forceLoad = false) {
									 
			// Starts from an empty set, so a missing DataManager, controller or text still yields
			// a non-null result.
			CharactersData = new CharacterListData();								

			string data = null;
			if(DataManager != null) {
				DataManager.Init(false);
				DataController dataController = DataManager.GetDataController(DataController.DataControllerType.CharactersData);
				if(dataController != null) {
					data = dataController.Data;
				}
			}

			if(!string.IsNullOrEmpty(data)) {
				// Deserialize returns null when the text holds no character entries, so
				// CharactersData can become null here.
				CharactersData = CharactersData.Deserialize(data);
			}

			return CharactersData;
		}

		/// <summary>
		/// Saves the character data.
		/// </summary>
		/// <param name="Characters">Characters.</param>
		public virtual void SaveCharacterData(Characters Characters) {
			List<CharacterData> CharactersData = new List<CharacterData>();
			if(Characters != null && Characters.CharactersList != null && Characters.CharactersList.Count > 0) {
				foreach (Character character in Characters.CharactersList) {
					if(character != null) {
						CharacterData CharacterData = character.ToData();
						CharactersData.Add(CharacterData);
					}
				}
			}
			SaveCharacterData(CharactersData);
		}

		/// <summary>
		/// Saves the character data.
		/// </summary>
		/// <param name="charactersData">Characters data.</param>
		public virtual void SaveCharacterData(List<CharacterData> charactersData) {			
			CharacterListData characterListData = new CharacterListData();
			// A null or empty list writes nothing and skips the reload.
			if(charactersData != null && charactersData.Count > 0) {
				foreach (CharacterData characterData in charactersData) {
					// A later entry with the same Id replaces an earlier one.
					characterListData.Characters[characterData.Id] = characterData;
				}
									
				// Looks up the DataManager in the scene instead of using the DataManager field.
				DataManager dataManager = GameObject.FindObjectOfType<DataManager>();
				dataManager.Init(false);
				dataManager.GetDataController(DataController.DataControllerType.CharactersData).SetNewData<CharacterListData>(characterListData);
				dataManager.GetDataController(DataController.DataControllerType.CharactersData).SaveData();            
						
				// Forced reload so that CharactersData matches what was just saved.
				LoadAllCharacters(true);
			}     
		}
		#endregion

		#region events

		/// <summary>
		/// Raises the enable event.
		/// </summary>
		protected virtual void OnEnable() {				
			BindEvents();
			// Forces a fresh load every time the component is enabled.
			Init(true);
		}

		/// <summary>
		/// Raises the disable event.
		/// </summary>
		protected virtual void OnDisable() {
			UnBindEvents();
		}

		/// <summary>
		/// Binds the events.
		/// </summary>
		protected virtual void BindEvents() {
		}

		/// <summary>
		/// Uns the bind events.
		/// </summary>
		protected virtual void UnBindEvents() {
		}

		#endregion


		#region gameplay data faster

		public virtual PlayerCharacterLevelData GetPlayerCharacterLevelData(string characterId)
		{
			return Singleton<GameManager>.Instance.PlayerManager.GetPlayerCharacter(characterId);	
		}
		#endregion

		#region ... Properties ...

		public virtual CharacterLevelData GetLevelData(int level, string id)
		{			
			// Levels is indexed directly by level, so level 2 reads Levels[2]. An unknown id or an
			// out-of-range level throws.
			return CharactersData.Characters[id].Levels[level];
		}

		public virtual ControllerConfig InstantiateCharacterConfig() {			
			// A ConfigId of "X" loads the resource at "Characters/Configs/X"; the clone is
			// parented to the current character.
			var configName = GameCharacterInstance.Level.ConfigId;
			var instance = GameObject.Instantiate (Resources.Load <ControllerConfig>(CONFIG_PATH + configName ) ) as ControllerConfig;
			instance.gameObject.transform.SetParent ( GameCharacterInstance.gameObject.transform );
			return instance;
		}

		public virtual GameCharacterSkill InstatiateGameCharacterSkill() {
			var skillName = GameCharacterInstance.Level.SkillId;
			var instance = GameObject.Instantiate (Resources.Load <GameCharacterSkill>(SKILL_PATH + skillName ) ) as GameCharacterSkill;
			instance.gameObject.transform.SetParent ( GameCharacterInstance.gameObject.transform );
			return instance;
		}

		public virtual CharacterLevelData GetActualLevelData(string id) {
			var level = null as CharacterLevelData;
			if ( CharactersData != null && CharactersData.Characters != null && !string.IsNullOrEmpty ( id ) &&
				CharactersData.Characters.ContainsKey ( id ) ) {
					var characterData = CharactersData.Characters [ id ];
					if ( characterData != null && characterData.Levels != null && characterData.Levels.Count > 0 ) {
						// Returns the first entry of the character's Levels. It returns null when
						// the id is empty or unknown, or when the character has no levels.
						level = CharactersData.Characters [ id ].Levels [ 0 ];
					}
			}
			return level;
		}

		public virtual void AddExperience(float experience, string characterId) {
			GetPlayerCharacterLevelData(characterId).Exp += experience;
			// Top level: when Level + 1 is not a valid index (for example Level 4 with 5 entries),
			// the added experience is kept and saved but no level-up check runs.
			if (GetPlayerCharacterLevelData(characterId).Level + 1 >= CharactersData.Characters[characterId].Levels.Count) {
				SavePlayerCharacterData();
				return;
			}
			// Example: at Level 2, with Exp 120 after adding and Levels[3].ExpToNextLevel of 100,
			// 120 >= 100 triggers GoUpLevel with Levels[3]. The method rises at most one level per
			// call, and Exp is not reduced.
			var exp = GetLevelData (GetPlayerCharacterLevelData(characterId).Level + 1, characterId).ExpToNextLevel; //+ 1 to get the next one
			if (GetPlayerCharacterLevelData(characterId).Exp >= exp)
			{
				GoUpLevel (GetLevelData (GetPlayerCharacterLevelData(characterId).Level + 1, characterId), characterId);
			}
			SavePlayerCharacterData();
		}

		public virtual void GoUpLevel(CharacterLevelData LevelData, string characterId) {
			// Copies the level number from the entry the caller picked.
			GetPlayerCharacterLevelData(characterId).Level = LevelData.Level;
			SavePlayerCharacterData();
		}			

		// Equiped object with "ItemSelectorController" using InventoryManager's method Equip
		public virtual void EquipItem(ItemData item, string characterId) {
			if ( item != null ) {
				// Clearing first means a character holds at most one item id in Inventory. A null
				// item leaves the inventory untouched.
				UnEquipItems (characterId);
				GetPlayerCharacterLevelData(characterId).Inventory.Add(item.Id);
				SavePlayerCharacterData();
			}
		}

		// Unequiped object
		public virtual void UnEquipItems(string characterId) {
			// Does not save on its own; EquipItem saves after adding.
			GetPlayerCharacterLevelData(characterId).Inventory.Clear();
		}

		public virtual void SetAttack(int quantity) {
			// Adds to the current character's level data, so a negative quantity subtracts. The
			// save goes through PlayerManager.
			GameCharacterInstance.Level.Attack += quantity;
			SavePlayerCharacterData ();
		}

		public virtual void SetDefense(int quantity) {
			GameCharacterInstance.Level.Defense += quantity;
			SavePlayerCharacterData ();
		}

		public virtual void SavePlayerCharacterData() {
			Singleton<PlayerManager>.Instance.SavePlayer();
		}

		public GameCharacter GameCharacterInstance {
			get {
				// Read again from PlayerController on every access, so it follows whichever
				// character is current. The field only keeps the last value read.
				gameCharacter = Singleton<GameManager>.Instance.PlayerManager.PlayerController.CurrentCharacter;
				return gameCharacter;
			}
		} 		                  
		#endregion	
	}
}

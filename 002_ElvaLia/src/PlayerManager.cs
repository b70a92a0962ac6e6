/*
 * Loads, holds and saves the player's persistent profile (coins, boosters, characters, inventory,
 * levels, team) as a single PlayerData object. Init pulls JSON through the DataManager's
 * PlayerData controller and also initializes the scene's PlayerController. Each mutating method
 * changes Player and then calls SavePlayer, which writes the whole object back through the same
 * DataManager. Read helpers fall back to empty lists or null when data is missing. The last played
 * level is kept apart, in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

namespace ElvaLia
{
	public class PlayerManager : Singleton<PlayerManager>
	{		
		public const string JSON_SECTION_TAG = "player_data";
		/// <summary>
		/// PlayerPrefs key shared by the three last-played-level methods.
		/// </summary>
		public const string PREF_LAST_PLAYED_LEVEL = "pref_last_played_level";

		protected PlayerController playerController;
		protected DataManager dataManager;

		public PlayerData Player { get; protected set; }			
		protected bool IsInitialized = false;

		#region initialization

		/// <summary>
		/// IsInitialized is set only when data loads, so a later Init call tries again after a
		/// failed load. The PlayerController is initialized even if loading fails.
		/// </summary>
		public virtual void Init(bool forceLoad = false)
		{
			if(!IsInitialized || forceLoad)
			{
				Player = LoadPlayerData<PlayerData>(forceLoad);
				if(PlayerController != null)
					PlayerController.Init();

				if(Player != null)
					IsInitialized = true;
				else
					Debug.LogWarning("[PlayerManager] Unable to initialize Player data");
			}
		}
		#endregion		

		/// <summary>
		/// Returns null when there is no DataManager, and also when the stored string is null or
		/// empty, because ParseJsonData is called without a default object.
		/// </summary>
		public virtual T LoadPlayerData<T>(bool forceLoad = false) where T : PlayerData, new()
		{
			T outputData = new T();

			if(DataManager != null)
			{				
				DataManager.Init();				
				string jsonData = null;
				DataController data = DataManager.GetDataController(DataController.DataControllerType.PlayerData);
				if(data != null)
					jsonData = data.Data;

				outputData = ParseJsonData<T>(jsonData);
			}
			else
				outputData = null;

			return outputData;
		}
        

		/// <summary>
		/// Only an empty or null string can return a default T, and only when returnDefaultObject
		/// is true; the result of Deserialize is cast with as, so a different type gives null.
		/// </summary>
		protected virtual T ParseJsonData<T>(string jsonData, bool returnDefaultObject = false) where T : PlayerData, new()
		{
			T outPut = null;

			if(!string.IsNullOrEmpty(jsonData))
				outPut = new T().Deserialize(jsonData) as T;
			else if(returnDefaultObject)
				outPut = new T();		

			return outPut;
		}

		#region events

		protected virtual void OnEnable()
		{            
			BindEvents();
		}

		protected virtual void OnDisable()
		{
			UnBindEvents();
		}

		protected virtual void BindEvents()
		{			
		}
			
		protected virtual void UnBindEvents()
		{			
		}

        #endregion

        #region Public methods for data acces

        /// <summary>
        /// Writes the whole Player object. It does nothing when either Player or the DataManager is
        /// missing.
        /// </summary>
        public virtual void SavePlayer()
        {
            if (Player != null && DataManager != null)
            {
                DataManager.SaveNewDataByController(DataController.DataControllerType.PlayerData, Player);
            }
        }
        #region Achievements

        /// <summary>
        /// The empty list returned when data is missing is not attached to Player, so adding to it
        /// is not saved.
        /// </summary>
        public virtual List<PlayerAchievementData> GetPlayerAchievements()
        {
            List<PlayerAchievementData> achievements = null;
            if (Player != null)
                achievements = Player.Achievements;
            if (achievements == null)
                achievements = new List<PlayerAchievementData>();
            return achievements;
        }
        #endregion

        #region Boosters

        /// <summary>
        /// Gets the boosters own by player
        /// </summary>
        /// <returns>List<PlayerBoosterData></returns>
        public virtual List<PlayerBoosterData> GetPlayerBoosters()
        {
            List<PlayerBoosterData> boosters = null;
            if (Player != null)
                boosters = Player.Boosters;
            if (boosters == null)
                boosters = new List<PlayerBoosterData>();
            return boosters;
        }

        /// <summary>
        /// Gets the booster own by player pointed by parameter
        /// </summary>
        /// <param name="boosterId">Id of booster to search</param>
        /// <returns>PlayerBoosterData</returns>
        public virtual PlayerBoosterData GetPlayerBooster(string boosterId)
        {
            PlayerBoosterData booster = null;
            if (!string.IsNullOrEmpty(boosterId) && Player != null && Player.Boosters != null)
            {
                foreach (PlayerBoosterData playerBooster in Player.Boosters)
                {
                    if (playerBooster != null && !string.IsNullOrEmpty(playerBooster.Id) && playerBooster.Id.Equals(boosterId))
                    {
                        booster = playerBooster;
                        break;
                    }
                }
            }
            return booster;
        }
        #endregion

        #region Characters

        /// <summary>
        /// Gets Player characters
        /// </summary>
        /// <returns>List<PlayerCharacterLevelData></returns>
        public virtual List<PlayerCharacterLevelData> GetPlayerCharacters()
        {
            List<PlayerCharacterLevelData> characters = null;
            if (Player != null)
                characters = Player.Characters;
            if (characters == null)
                characters = new List<PlayerCharacterLevelData>();
            return characters;
        }

        /// <summary>
        /// Gets player character pointed by parameter
        /// </summary>
        /// <param name="characterId">Id of character to search</param>
        /// <returns>PlayerCharacterLevelData</returns>
        public virtual PlayerCharacterLevelData GetPlayerCharacter(string characterId)
        {
            PlayerCharacterLevelData character = null;
            if (!string.IsNullOrEmpty(characterId) && Player != null && Player.Characters != null)
            {
                foreach (PlayerCharacterLevelData playerCharacter in Player.Characters)
                {
                    if (playerCharacter != null && !string.IsNullOrEmpty(playerCharacter.CharacterId) && playerCharacter.CharacterId.Equals(characterId))
                    {
                        character = playerCharacter;
                        break;
                    }
                }
            }
            return character;
        }
        #endregion

        #region Inventory

        /// <summary>
        /// Gets Player inventory.
        /// </summary>
        /// <returns>PlayerCollectibleItemData</returns>
        public virtual List<PlayerCollectibleItemData> GetPlayerInventory()
        {
            List<PlayerCollectibleItemData> inventory = null;
            if (Player != null)
                inventory = Player.Inventory;
            if (inventory == null)
                inventory = new List<PlayerCollectibleItemData>();
            return inventory;
        }
        #endregion

        #region Levels

        /// <summary>
        /// Get player acomplished levels.
        /// </summary>
        /// <returns>PlayerLevelData</returns>
        public virtual List<PlayerLevelData> GetPlayerLevels()
        {
            List<PlayerLevelData> levels = null;
            if (Player != null)
                levels = Player.Levels;
            if (levels == null)
                levels = new List<PlayerLevelData>();
            return levels;
        }

        /// <summary>
        /// Gets the player's level data by its id
        /// </summary>
        /// <param name="levelId">Level id</param>
        /// <returns>PlayerLevelData of de correspondent level</returns>
        public virtual PlayerLevelData GetLevelPlayerData(string levelId)
        {
            PlayerLevelData playerLevel = null;
            if (!string.IsNullOrEmpty(levelId) && Player != null && Player.Levels != null)
            {
                foreach (PlayerLevelData level in Player.Levels)
                {
                    if (level != null && !string.IsNullOrEmpty(level.Id) && level.Id.Equals(levelId))
                    {
                        playerLevel = level;
                        break;
                    }
                }
            }
            return playerLevel;
        }
        #endregion

        #region Add/Remove Items

        /// <summary>
        /// Add a new collectible item to player inventory
        /// </summary>
        /// <param name="itemId">Collectible Id</param>
        public virtual void AddCollectibleItem(string itemId)
        {
            if (Player != null)
            {
                if (Player.Inventory == null)
                    Player.Inventory = new List<PlayerCollectibleItemData>();

                List<ItemData> allCollectibles = Singleton<ItemsManager>.Instance.GetAllCollectibles();
                if (allCollectibles != null && allCollectibles.Count > 0)
                {
                    foreach (ItemData item in allCollectibles)
                    {
                        if (item.Id == itemId)
                        {
                            PlayerCollectibleItemData playerItem = new PlayerCollectibleItemData();
                            playerItem.GameItemId = item.Id;
                            playerItem.MaxUsages = item.MaxUsages;
                            Player.Inventory.Add(playerItem);
                        }
                    }
                }

                SavePlayer();
            }
        }

        /// <summary>
        /// Adds one unit of a booster to a player
        /// </summary>
        /// <param name="boosterId">Booster Id</param>
        public virtual void AddBooster(string boosterId)
        {
            BoosterData booster = Singleton<BoosterManager>.Instance.GetBooster(boosterId);
            if (booster != null)
            {
                PlayerBoosterData newBoosterData = null;               
                int index = -1;

                for (int i = 0, j = Player.Boosters.Count; i < j; i++)
                {
                    PlayerBoosterData boosterData = Player.Boosters[i];
                    if (boosterData != null && !string.IsNullOrEmpty(boosterData.Id) && boosterData.Id.Equals(booster.Id))
                    {
                        newBoosterData = boosterData;
                        index = i;
                        break;
                    }
                }

                if (newBoosterData == null)
                {
                    newBoosterData = new PlayerBoosterData();
                    newBoosterData.Id = booster.Id;
                    newBoosterData.Amount = 1;
                    Player.Boosters.Add(newBoosterData);
                }
                else
                {
                    newBoosterData.Amount = newBoosterData.Amount + 1;
                    Player.Boosters[index] = newBoosterData;
                }

                SavePlayer();
            }
        }

        /// <summary>
        /// Add Coins to player soft coins
        /// </summary>
        /// <param name="coins">Coins to be added</param>
        public virtual void AddCoins(float coins)
        {            
            this.Player.SoftCoins += coins;
            SavePlayer();
        }

        /// <summary>
        /// Clamps at zero: 5 coins minus 8 gives -3, which is stored as 0.
        /// </summary>
        public virtual void RemoveCoins (float coins)
		{
			this.Player.SoftCoins -= coins;
			if (this.Player.SoftCoins < 0)
			{
				this.Player.SoftCoins = 0;						
			}
			SavePlayer();
		}


        /// <summary>
        /// Adds Coins to Player Hard Coins.
        /// </summary>
        /// <param name="coins">Coins to be added</param>
		public virtual void AddHardCoins (float coins)
		{
			this.Player.HardCoins += coins;
			SavePlayer();
		}

        /// <summary>
        /// Removes Coins from Player Hard coins
        /// </summary>
        /// <param name="coins">Coins to be removed</param>
		public virtual void RemoveHardCoins (float coins)
		{
			this.Player.HardCoins -= coins;
			if (this.Player.HardCoins < 0)
			{
				this.Player.HardCoins = 0;			
			}
			SavePlayer();
		}

        /// <summary>
        /// Add player level complete in case the level is already comppleted whill compare new and saved and keep the best achieve.
        /// </summary>
        /// <param name="level">Player level to be added</param>
        public virtual void AddCompleteLevel(PlayerLevelData level)
        {
            if (Player != null && level != null)
            {
                if (Player.Levels == null)
                    Player.Levels = new List<PlayerLevelData>();
                if (Player.Levels.Contains(level))
                {
                    PlayerLevelData oldLevelData = GetLevelPlayerData(level.Id);
                    if (level.Stars > oldLevelData.Stars)
                    {
                        Player.Levels[Player.Levels.IndexOf(oldLevelData)] = level;
                    }
                }
                else
                    Player.Levels.Add(level);
            }
            // Runs even when nothing changed. SavePlayer itself skips a null Player.
            SavePlayer();
        }
        #endregion

        /// <summary>
        /// Gets the lives of player.
        /// </summary>
        /// <returns>Integer value representing player lives</returns>
        public virtual int GetPlayerLives()
        {
            int lives = 0;
            if (PlayerController != null && PlayerController.Data != null)
            {
                lives = PlayerController.Data.Lives;
            }
            return lives;
        }

        #region Team
        /// <summary>
        /// Gets the team List of the player with the character id's
        /// </summary>
        /// <returns>List<string></returns>
        public virtual List<string> GetTeam()
        {
            List<string> team = null;
            if (Player != null)
                team = Player.Team;
            return team;
        }

        /// <summary>
        /// Sets the player's team with the list of id's characters sent for parameter
        /// </summary>
        /// <param name="team">String containing the character's Id to set as player's team.</param>
        public virtual void SetTeam(List<string> team)
        {
            if (Player != null)
            {
                if (Player.Team != null && Player.Team != team)
                    Player.Team.Clear();
                Player.Team = team;
            }
            SavePlayer();
        }
        #endregion

        /// <summary>
        /// No break, so if several entries share the id the last one's stars win. Player.Levels
        /// must be non-null.
        /// </summary>
        public virtual int StartsCollectedOnLevel(string levelId)
        {
            int result = 0;
            if (Player != null)
            {
                foreach (PlayerLevelData level in Player.Levels)
                {
                    if (level.Id.Equals(levelId))
                    {
                        result = level.Stars;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the max level unlocked gived the player's array of levels acomplished
        /// </summary>
        /// <returns>Id of the last unlocked level for the player</returns> 
        public virtual string MaxLevelUnlocked ()
        {
			string maxLevelPath = null;
			if (Player != null && Player.Levels != null && Player.Levels.Count > 0)
			{
				maxLevelPath = Player.Levels [Player.Levels.Count - 1].Id;
			}
			return maxLevelPath;
        }

        #region LAST PLAYED LEVEL MANAGER

        public virtual void SetLastPlayedLevel(string levelId)
        {
            if(!string.IsNullOrEmpty(levelId))
                PlayerPrefs.SetString(PREF_LAST_PLAYED_LEVEL, levelId);
        }

        /// <summary>
        /// PlayerPrefs.GetString returns an empty string when the key was never set or has been
        /// cleared.
        /// </summary>
        public virtual string GetLastPlayedLevel()
        {
            return PlayerPrefs.GetString(PREF_LAST_PLAYED_LEVEL);
        }

        public virtual void ClearLastPlayedLevel()
        {
            PlayerPrefs.DeleteKey(PREF_LAST_PLAYED_LEVEL);
        }


        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Searches the scene once if no controller has been assigned; PlayerController.Init
        /// assigns itself through GameManager.
        /// </summary>
        public PlayerController PlayerController
        {
            get
            {
                if (playerController == null)
                    playerController = FindObjectOfType<PlayerController>();
                return playerController;
            }
            set
            {
                playerController = value;
            }
        }

        /// <summary>
        /// Cached after the first non-null lookup. In edit mode there is no running GameManager, so
        /// the scene is searched instead.
        /// </summary>
        protected DataManager DataManager
        {
            get
            {
                if (dataManager == null)
                {
                    //Different instance for editor mode
                    if (!Application.isPlaying)
                        dataManager = FindObjectOfType<DataManager>();
                    else
                        dataManager = GameManager.Instance.DataManager;
                }
                return dataManager;
            }
        }
        #endregion
    }
}

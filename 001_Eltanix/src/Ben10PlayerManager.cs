using ElvaLia;
using System;
using System.Collections.Generic;

namespace Eltanix
{
	/// <summary>
	/// Singleton component that manage the player data funcionality.
	/// </summary>
	public class Ben10PlayerManager : PlayerManager 
	{
		#region Persistent Player specific attributes

		/// <summary>
		/// When this player reach these coins, then gain 1 life.
		/// </summary>
		public const int COINS_X_LIVES = 50;

		/// <summary>
		/// The player data with all persitent average.
		/// </summary>
		public Ben10PlayerData Ben10Player { get; protected set; }

		#endregion

		/// <summary>
		/// Triggers when the team of the player changed.
		/// </summary>
		public static event Action OnTeamChanged;

		/// <summary>
		/// Triggers when lives have been added.
		/// </summary>
		public static event Action<int> OnLivesAdded;

		/// <summary>
		/// Triggers when lives have been lost.
		/// </summary>
		public static event Action<int> OnLivesLost;



		/// <summary>
		/// Returns the trynamic instance object for this singleton class as ssingleton MonoBehavious component. Its lazy creation. Generaly it use an Awake virtual method  pattern.
		/// </summary>
		public static new Ben10PlayerManager Instance 
		{
			get
			{ 
				// A stored base-class instance that is not this subclass counts as missing, so the
				// cast on return always sees a Ben10PlayerManager.
				if(_instance == null || !(_instance is Ben10PlayerManager))
				{
					// Goes through the base singleton first so its lazy creation and data loading
					// run before the component is swapped.
					PlayerManager instance = PlayerManager.Instance;

					//If the singleton provided is not a eltanix component, then refund it
					if(!(instance is Ben10PlayerManager))
					{
						//Get current gameobject attached to this manager
						UnityEngine.GameObject managerGameObject = instance.gameObject;
						//Add eltanix player manager component
						Ben10PlayerManager ben10PlayerManager = managerGameObject.AddComponent<Ben10PlayerManager>();
						//Restore instance of the destroyed come from previous instance of the parent class
						RestoreFromPreviousInstance(ben10PlayerManager);
						//Asign this instance as singleton
						_instance = ben10PlayerManager;
						// Renames the host object with an "(s) " prefix plus the type name, e.g.
						// "(s) Eltanix.Ben10PlayerManager".
						_instance.gameObject.name = "(s) " + typeof(Ben10PlayerManager);
					}
					else _instance = instance;
				}
				return (Ben10PlayerManager)_instance; 
			}
		}

		/// <summary>
		/// Init the class and object instances. It will check if is not initialized.
		/// </summary>
		/// <param name="forceLoad">If set to <c>true</c> force a new initialization.</param>
		public override void Init(bool forceLoad = false)
		{
			// Runs once unless forced; a forced run reloads data from storage and overwrites the
			// in-memory player.
			if(!IsInitialized || forceLoad)
			{
				//Load a player data
				Ben10Player = LoadPlayerData<Ben10PlayerData>(forceLoad);

				//If the player is null then create a new
				if(Ben10Player == null)
				{
					// A fresh player is saved at once so the next load finds data instead of
					// making another default.
					Ben10Player = new Ben10PlayerData();
					SavePlayer();
				}

				//Asing base player
				Player = Ben10Player;

				//If there is a instance of the player controller then call init method
				if(PlayerController != null)
					PlayerController.Init(false);

				//If the player is loaded then get initialized true
				if(Player != null) IsInitialized = true;
				else UnityEngine.Debug.LogWarning("[PlayerManager] Unable to initialize Player data");
			}
		}

		#region Unity Methods

		protected override void Awake()
		{
			// The base Awake runs first so its singleton setup is in place before the other
			// managers are disabled.
			base.Awake();
			//When we instatiate this prefab for the first time.to hard
			//didn't exist yet and then it doesn't instantiate and cannot restore correctly the parent singleton instance
			//whit the player data correctly loaded
			RestoreFromPreviousInstance(this);
		}

		#endregion



		#region PlayerManager methods overrides

		public override void SetTeam(List<string> team)
		{
			// The event fires only after the base stores the team, so listeners read the new team.
			base.SetTeam(team);
			//Raise team change event
			if(OnTeamChanged != null)
				OnTeamChanged();
		}

		/// <summary>
		/// This method provides you a way to add a new booster player. It will automatically save its state
		/// </summary>
		/// <param name="boosterId">Booster identifier.</param>
		public override void AddBooster(string boosterId)
		{
			PlayerBoosterData playerBooster = null;
			int currentPlayerBoosterIndex = -1;
			// Finds the first entry with a matching non-empty Id; null entries and entries without
			// an Id are skipped.
			for(int i = 0, count = Player.Boosters.Count; i < count; i++)
			{
				PlayerBoosterData auxBooster = Player.Boosters[i];
				if(auxBooster != null && !string.IsNullOrEmpty(auxBooster.Id) && 
					auxBooster.Id.Equals(boosterId))
				{
					playerBooster = auxBooster;
					currentPlayerBoosterIndex = i;
					break;
				}
			}

			// A booster not yet owned starts at one; an owned one gains one per call, so repeated
			// calls stack.
			if(playerBooster == null)
			{
				playerBooster = new PlayerBoosterData();
				playerBooster.Id = boosterId;
				playerBooster.Amount = 1;
				Player.Boosters.Add(playerBooster);
			}
			else
			{
				playerBooster.Amount++;
				Player.Boosters[currentPlayerBoosterIndex] = playerBooster;
			}

			// Every add is persisted at once.
			SavePlayer();
		}

		public override void AddCollectibleItem(string itemId)
		{
			if(Player != null)
			{
				if(Player.Inventory == null)
				{
					Player.Inventory = new List<PlayerCollectibleItemData>();
				}

				// Only ids present in the collectibles catalogue are counted; an id not in the
				// catalogue changes nothing but still saves.
				List<ItemData> allCollectibles = ItemsManager.Instance.GetAllCollectibles();
				if(allCollectibles != null && allCollectibles.Count > 0)
				{
					foreach(ItemData c in allCollectibles)
					{
						if(c.Id == itemId)
						{
							// Bumps usages for an item already in the inventory; a new id is
							// added with one usage.
							if(Player.Inventory.Contains(GetItemInventory(itemId)))
							{
								int itemIndex = GetIndexOfItemInventory(itemId);
								Player.Inventory[itemIndex].MaxUsages++;
							}
							else
							{
								PlayerCollectibleItemData newItem = new PlayerCollectibleItemData();
								newItem.Id = itemId;
								newItem.MaxUsages = 1;
								Player.Inventory.Add(newItem);
							}
						}
					}
				}

				SavePlayer();
			}
		}

		public override List<string> GetTeam()
		{
			List<string> currentTeam = new List<string>();

			// Works on a copy so the base team is not changed while entries are filtered.
			currentTeam.AddRange(base.GetTeam());

			if(Ben10ConfigManager.Instance.AliensConfig != null)
			{
				//Read current team and modify for the correct allowed list of characters
				//Check for wrong characters in the team that are not on the allowed list
				//For this specific cases we need to replace to move the id for another
				//It first list														

				//From current config we will get the list of not allowed characters
				List<string> aliensIdToReplace = Ben10ConfigManager.Instance.AliensConfig.AliensNotAllowed();
				//Remove this character from the current team to replace it			
				List<string> idOfAliensToRemove = new List<string>();
				foreach(string alienId in currentTeam)
				{
					if(aliensIdToReplace.Contains(alienId))
					{
						idOfAliensToRemove.Add(alienId);
					}
				}

				//Remove this aliens of the team
				foreach(string removeAlien in idOfAliensToRemove)
				{
					// Removal is done in a second pass because a list cannot be changed while it
					// is being enumerated.
					currentTeam.Remove(removeAlien);
				}

				//Now check if the array is lower than 3, and replace the lower team with another
				if(currentTeam.Count < 3)
				{
					//Build a correct team
					for(int i = currentTeam.Count; i < 3; i++)
					{
						//For each alien check if the id is in the aliens to replace to fit with the config
						foreach(string alienId in Ben10ConfigManager.Instance.AliensConfig.AliensList)
						{
							// Takes the first allowed alien not yet in the team; if none is left
							// the team stays shorter than three.
							if(!aliensIdToReplace.Contains(alienId) && !currentTeam.Contains(alienId))
							{
								currentTeam.Add(alienId);
								break;
							}
						}
					}

					//Set the team
					base.SetTeam(currentTeam);
				}
			}

			// Returns the stored team, not the local copy, so a team of three or more that held
			// forbidden ids comes back unchanged.
			return base.GetTeam();
		}

		/// <summary>
		/// Convenience method that Receive item id and return the position in collection
		/// </summary>
		/// <returns>The index of an item inventory</returns>
		/// <param name="itemId">The ID of an item</param>
		public virtual int GetIndexOfItemInventory(string itemId)
		{
			// Gives the index of the last match, or 0 when nothing matches, so a missing id points
			// at the first item.
			int positionOfItem = 0;
			foreach(PlayerCollectibleItemData c in Player.Inventory)
			{
				if(c.Id == itemId)
				{
					positionOfItem = Player.Inventory.IndexOf(c);
				}
			}
			return positionOfItem;
		}

		public virtual PlayerCollectibleItemData GetItemInventory(string itemId)
		{
			// Returns the last matching item, or null when the id is not held.
			PlayerCollectibleItemData itemInventory = null;
			foreach(PlayerCollectibleItemData c in Player.Inventory)
			{
				if(c.Id == itemId)
				{
					itemInventory = c;
				}
			}

			return itemInventory;
		}

		/// <summary>
		/// Restores the instance from a previous one instantiated, this mainly because we ar are using awake methods to control the singleton args
		/// 
		/// When the game start generally the first this that is loaded is the menu with the instance of the player manager, then when we load
		/// the level then is going to instantiate a new UI (and player manager), then trying to do that the generic player manager set the instance
		/// as transientInstance, whit this method we are restoring the instance to a level instance singleton object and disable the other
		/// instances
		/// </summary>
		/// <param name="managerToRestore">Manager to restore.</param>
		protected static new void RestoreFromPreviousInstance(Ben10PlayerManager managerToRestore)
		{
			if(managerToRestore != null)
			{
				// Every other PlayerManager in the scene is disabled, leaving only the given one
				// active.
				PlayerManager[] playerManagers = UnityEngine.Object.FindObjectsOfType<PlayerManager>();

				if(playerManagers != null && playerManagers.Length > 0)
				{
					foreach(PlayerManager pm in playerManagers)
					{
						if(pm != null && !(pm.Equals(managerToRestore)))
						{
							pm.enabled = false;
						}
					}
				}
			}
		}

		#endregion



		/// <summary>
		/// Gets the player omnitrix data.
		/// </summary>
		/// <returns>The player omnitrix data.</returns>
		public virtual PlayerOmnitrixData GetPlayerOmnitrixData()
		{
			PlayerOmnitrixData omnitrixData = null;

			//Force load
			if(Ben10Player == null) Init();

			//Get data
			if(Ben10Player.Omnitrix != null)
			{
				omnitrixData = Ben10Player.Omnitrix;
			}
			else
			{
				UnityEngine.Debug.LogWarning("[Ben10PlayerManager] Your player omnitrix data is null");
			}

			return omnitrixData;
		}

		public virtual void RemovePlayerBooster(string boosterId)
		{
			PlayerBoosterData playerBooster = GetPlayerBooster(boosterId);
			// No lower bound, so removing a booster at zero makes the amount negative.
			playerBooster.Amount--;
			SavePlayer();

		}

		public override void SavePlayer ()
		{
			base.SavePlayer();
		}

		public override void AddCompleteLevel(PlayerLevelData level)
		{
			if(Player != null && level != null)
			{
				if(Player.Levels == null)
					Player.Levels = new List<PlayerLevelData>();

				//Try to get if exist this level in the player data
				PlayerLevelData levelData = GetLevelPlayerData(level.Id);
				//Check if exist
				if(levelData != null)
				{
					//Only replace the stored level in its place if stars are higher
					if(levelData.Stars < level.Stars ||
						(levelData.Stars == level.Stars && levelData.Score < level.Score))
					{
						Player.Levels[Player.Levels.IndexOf(levelData)] = level;
					}
				}
				else
				{
					Player.Levels.Add(level);
				}
			}
			// Saves even when nothing changed or the input was null.
			SavePlayer();
		}

		public override void AddCoins(float coins)
		{
			base.AddCoins(coins);
		}

		/// <summary>
		/// Adds the hard coins.
		/// </summary>
		/// <param name="amount">Amount.</param>
		public override void AddHardCoins(float amount)
		{
			Player.HardCoins += amount;
			SavePlayer();

		}

		/// <summary>
		/// Add lives to this player
		/// </summary>
		/// <param name="lives">Lives.</param>
		public virtual void AddLives(int lives)
		{
			Player.Lives += lives;
			//Raise lives added event
			if(OnLivesAdded != null)
				OnLivesAdded(lives);
			SavePlayer();
		}

		/// <summary>
		/// When the player lose a life.
		/// </summary>
		/// <param name="lives">Lives.</param>
		public virtual void LoseLives(int lives)
		{
			// With no lives left nothing is subtracted, no event fires and nothing is saved.
			if(Player.Lives > 0)
			{
				Player.Lives -= lives;
				// Clamped at zero; the event still reports the requested amount, not the amount
				// actually removed.
				if(Player.Lives < 0)
					Player.Lives = 0;

				if(OnLivesLost != null)
					OnLivesLost(lives);

				SavePlayer();
			}
		}

		/// <summary>
		/// When the player recover a life.
		/// </summary>
		/// <param name="lives">Lives.</param>
		public virtual void RestoreLives(float lives)
		{
			// Lives are restored only when the player has none; with any life left the call does
			// nothing.
			if(Player.Lives == 0)
			{
				Player.Lives += lives;
				SavePlayer();
			}
		}

		/// <summary>
		/// Equips the items to player character for the play in the team.
		/// </summary>
		/// <param name="characterId">Character identifier.</param>
		/// <param name="itemId">Item identifier.</param>
		public virtual void EquipItemsToPlayerCharacter(string characterId, string itemId)
		{
			// If the character has an item, restores it to it's inventory

			// Gets the skill id in the inventory of character
			List<string> inventory = GetPlayerCharacter(characterId).Inventory;

			//Get all items that exists into the player inventory
			List<PlayerCollectibleItemData> inventoryItemsData = GetPlayerInventory();

			// If the inventory is null, creates a new one, otherwise adds the item to the inventory of player.
			if(inventory == null)
			{
				inventory = new List<string>();
			}
			else if(inventory.Count > 0)
			{
				// The item the character held is returned to the player's stock before it is
				// replaced.
				foreach(PlayerCollectibleItemData p in inventoryItemsData)
				{
					if(p.Id.Equals(inventory[0]))
					{
						p.MaxUsages++;
					}
				}
			}

			// A character holds at most one item: the list is cleared and only the new id is kept.
			inventory.Clear();

			// Add the item to the inventory of the character
			inventory.Add(itemId);		

			//Apply the equip to the current player
			Ben10GameManager.Instance.Ben10PlayerManager.GetPlayerCharacter(characterId).Inventory = inventory;


			// Removes the item from the inventory of the player
			foreach(PlayerCollectibleItemData p in inventoryItemsData)
			{
				if(p.Id.Equals(itemId))
				{
					// Takes one usage from the player's stock of the equipped item.
					p.MaxUsages--;
				}
			}
			//Save data
			Ben10GameManager.Instance.Ben10PlayerManager.SavePlayer();
		}

		/// <summary>
		/// Gets the starts from adventure.
		/// </summary>
		/// <returns>The starts from adventure.</returns>
		/// <param name="adventureId">Adventure identifier.</param>
		public int GetStartsFromAdventure(int adventureId)
		{
			int starsFromAdventure = 0;

			List<PlayerLevelData> playerLevelDatas = GetPlayerLevels();

			foreach(PlayerLevelData p in playerLevelDatas)
			{
				LevelData level = Ben10GameManager.Instance.Ben10LevelManager.GetLevel(p.Id);
				// Sums stars only from levels whose chapter matches the given adventure.
				if(level.Chapter == adventureId)
				{
					starsFromAdventure = starsFromAdventure + p.Stars;
				}
			}

			return starsFromAdventure;
		}

		/// <summary>
		/// Alien that are in the staging area which are ready for updgrade.
		/// </summary>
		/// <returns>The ready to upgrade.</returns>
		public virtual bool AlienReadyToUpgrade()
		{
			bool ready = false;
			List<string> team = GetTeam();

			foreach(string s in team)
			{
				// Stops at the first team member ready to upgrade.
				ready = CheckAlienReadyToUpgrade(s);

				if(ready)
				{
					break;
				}
			}

			return ready;
		}

		/// <summary>
		/// Check if Alien is ready to upgrade
		/// </summary>
		/// <returns><c>true</c>, if exp to alien was checked, <c>false</c> otherwise.</returns>
		/// <param name="alienId">Alien identifier.</param>
		public virtual bool CheckAlienReadyToUpgrade(string alienId)
		{
			bool ready = false;

			PlayerCharacterLevelData character = GetPlayerCharacter(alienId);
			CharacterLevelData characterData = Ben10GameManager.Instance.Ben10CharacterManager.GetActualLevelData(alienId);

			// Ready once experience reaches the amount needed for the next level; equal counts as
			// ready.
			if(character.Exp >= characterData.ExpToNextLevel)
			{
				ready = true;
			}

			return ready;
		}

		/// <summary>
		/// Checks the omnitrix reasy to upgrade.
		/// </summary>
		/// <returns><c>true</c>, if omnitrix reasy to upgrade was checked, <c>false</c> otherwise.</returns>
		public virtual bool CheckOmnitrixReadyToUpgrade()
		{
			bool ready = false;

			PlayerOmnitrixData omnitrixData = GetPlayerOmnitrixData();

			//Get the level data of actual player omnitrix level
			OmnitrixLevelData omnitrixLevelData = Ben10GameManager.Instance.OmnitrixManager.GetLevelData(omnitrixData.Level, "Omnitrix");

			// Same rule as for aliens: current exp at or above the next-level threshold.
			if(omnitrixData.Exp >= omnitrixLevelData.ExpToNextLevel)
			{
				ready = true;
			}

			return ready;
		}

		#region Member Propersties

		public Ben10PlayerController Ben10PlayerController
		{
			get { return (Ben10PlayerController)PlayerController; } 
		}

		#endregion
	}
}

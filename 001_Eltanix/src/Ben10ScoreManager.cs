using UnityEngine;
using System.Collections.Generic;
using ElvaLia;
using System;
using UnityEngine.UI;


namespace Eltanix
{
	/// <summary>
	/// Eltanix GameManager the score data for a level into a batlle state.
	/// </summary>
	public class Ben10ScoreManager : ScoreManager
	{
		public static event Action OnLifeRewarded;

		/// <summary>
		/// The list of chest collected at specific level
		/// </summary>
		/// <value>The chests collected.</value>
		public List<string> ChestsCollected { get; protected set; }

		public override void Init(bool forceLoad = false)
		{
			if(!IsInitialized || forceLoad)
			{
				base.Init(forceLoad);
				ChestsCollected = new List<string>();
				// Reset per level so a life threshold reached in an earlier run can be rewarded
				// again.
				LastRewardedCoinsCount = 0;
			}
		}

		/// <summary>
		/// Gets the real coin multiplier that is composed of the item coin multiplier plus the base coin multiplier
		/// </summary>
		/// <returns> <see cref="float"/> that is the real coin multiplier to apply to coins.</returns>
		public override float GetRealCoinMultiplier()
		{
			// Item bonus is added, not multiplied; e.g. base 1 plus item 0.5 gives 1.5.
			return base.GetRealCoinMultiplier() + ItemCoinMultiplier;
		}

		/// <summary>
		/// Adds the collected object to this instance. (Supports PowerUp, Coin and Chest)
		/// </summary>
		/// <param name="collectedObject">Collected object.</param>
		public override void AddCollectedObject(Collectible collectedObject)
		{
			base.AddCollectedObject(collectedObject);

			//If is a chest also add to the chest collected area to save its state
			if(collectedObject != null && collectedObject.CollectibleType == CollectibleType.CHEST)
			{
				GameChest chest = collectedObject.GetComponent<GameChest>();

				if(chest != null)
				{
					string chestId = chest.Id;
					ChestsCollected.Add(chestId);
				}
			}
		}

		public bool IsLivesPerCoinsRewardEnabled = true;

		public int CoinsNeededToGainALife = 100;

		public float ItemCoinMultiplier;

		protected int LastRewardedCoinsCount;

		public override void UpdateCoins(float newCoins)
		{
			// A life is given each time the rounded total lands on a multiple of 50, e.g. 50, 100,
			// 150; totals skipping a multiple by a jump give nothing.
			int currentRoundedCoins = Mathf.RoundToInt(newCoins);

			//Condition to add extra lives
			if(IsLivesPerCoinsRewardEnabled
				&& currentRoundedCoins > 0
				&& currentRoundedCoins != LastRewardedCoinsCount
				&& currentRoundedCoins % Ben10PlayerManager.COINS_X_LIVES == 0)
			{
				LastRewardedCoinsCount = currentRoundedCoins;
				//Add an extra life
				Ben10GameManager.Instance.Ben10PlayerManager.AddLives(1);

				//Triggerr On Life Rewarded event
				if(OnLifeRewarded != null)
					OnLifeRewarded();
			}

			base.UpdateCoins(newCoins);
		}

		public virtual void SetItemCoinMultiplier(float multipler)
		{
			ItemCoinMultiplier = multipler;
		}

		public virtual void Add3StarsChest()
		{
			string levelId = 	Ben10GameManager.Instance.CurrentGameplayGameMode.LevelIdToInit;
			// A stored flag makes the LVL_0002 item chest be granted only once across sessions.
			int levelChest = PlayerPrefs.GetInt("Level2ChestCollected", 0);
			// LVL_0001 never grants a chest; once the flag is set no level grants one here.
			if(levelId != "LVL_0001" && levelChest == 0)
			{
				if(levelId == "LVL_0002" && levelChest == 0)
				{
					ChestsCollected.Add("Chest_AttackItem");
					PlayerPrefs.SetInt("Level2ChestCollected", 1);
				}
				else
				{
					ChestsCollected.Add("Chest_LVL2");
				}
			}
		}

		public virtual void RemoveChestsCollected()
		{
			ChestsCollected.Clear();
		}
	}
}

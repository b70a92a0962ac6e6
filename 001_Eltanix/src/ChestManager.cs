/*
 * Singleton that loads chest definitions and per-level chest mappings from two data controllers,
 * looks them up by id, and turns opened chests into store rewards. Init must run first: it fetches
 * the DataManager, loads both lists and creates RewardList. Saving a list writes it through its
 * controller and then force-reloads both lists, so the in-memory copies are rebuilt from what was
 * stored. Opening a chest only queues a reward; AddChestItems grants the queue through the store
 * manager and CleanRewardList empties it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
public class ChestManager : Singleton<ChestManager>
{
    [HideInInspector]
    public ChestListData ChestsData = null;
	
	[HideInInspector]
	public LevelChestListData LevelChestsData = null;

    public List<ChestRewardData> RewardList;
    protected DataManager DataManager = null;

    /// <summary>
    /// One queued reward: the chest it came from and the items to grant; OpenChest puts exactly one
    /// item in Items.
    /// </summary>
    public class ChestRewardData
    {
        public string ChestId;
        public List<StoreItemData> Items;
    }

    public virtual void Init(bool forceLoad = false)
    {
        DataManager = Singleton<GameManager>.Instance.DataManager;
				
        // Without forceLoad, data already loaded is kept, so calling Init again does not reread
        // the controllers.
        LoadAllChests(forceLoad);

        if (RewardList == null)
        {
            RewardList = new List<ChestRewardData>();
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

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

    /// <summary>
    /// Reloads only when nothing is loaded yet or forceLoad is set; otherwise it returns the
    /// current ChestsData unchanged.
    /// </summary>
    protected virtual ChestListData LoadAllChests(bool forceLoad = false)
    {
        if (ChestsData == null || forceLoad)
        {
            ChestsData = new ChestListData();
			
			LevelChestsData = new LevelChestListData();
			
            LoadChestsData(forceLoad);
        }

        return ChestsData;
    }

    public virtual void LoadChestsData(bool forceLoad = false)
    {
        // Both lists are reset to empty first, so a missing DataManager, a missing controller or
        // empty stored text leaves empty lists rather than stale ones.
        ChestsData = new ChestListData();
		
		LevelChestsData = new LevelChestListData();
        if (DataManager != null)
        {
            DataManager.Init(false);

            // Chests
            string deserializedChestData = null;
			
            DataController chestDataController = DataManager.GetDataController((int)Ben10DataControllerType.Chests);
			
            if (chestDataController != null)
            {
                deserializedChestData = chestDataController.Data;
            }
			
            if (!string.IsNullOrEmpty(deserializedChestData))
            {
                // Deserialize returns a new object; the empty instance only serves as the object
                // the call is made on.
                ChestsData = ChestsData.Deserialize(deserializedChestData);
            }
			
			// Level Chests
            string deserializedLevelChestsData = null;
			
            DataController levelChestDataController = DataManager.GetDataController((int)Ben10DataControllerType.LevelChests);
			
            if (levelChestDataController != null)
            {
                deserializedLevelChestsData = levelChestDataController.Data;
            }
			
            if (!string.IsNullOrEmpty(deserializedLevelChestsData))
            {
                LevelChestsData = LevelChestsData.Deserialize(deserializedLevelChestsData);
            }
        }
    }

    public virtual void SaveChestsData(List<ChestData> chests)
    {
        ChestListData chestListData = new ChestListData();

        // A null or empty list saves nothing and triggers no reload. Chests are keyed by Id, so of
        // two entries with the same Id the later one is stored.
        if (chests != null && chests.Count > 0)
        {
            foreach (ChestData item in chests)
            {
                chestListData.Chests[item.Id] = item;
            }

            if (DataManager != null)
            {
                DataManager.Init(false);
                DataManager.GetDataController((int)Ben10DataControllerType.Chests).SetNewData<ChestListData>(chestListData);
                DataManager.GetDataController((int)Ben10DataControllerType.Chests).SaveData();
            }

            // The forced reload rereads both controllers so lookups see the saved data; if
            // DataManager is null it leaves both lists empty.
            LoadAllChests(true);
        }
    }
	
	/// <summary>
	///  Save the list containing the Level chests, configurations.
	///  These chests will be given as rewards at the end of a level when the user reaches a certain score.
	/// </summary>
	/// <param name="levelChests"> List Containing the chest mappings per level target score    </param>
	public virtual void SaveLevelChestsData(List<LevelChestData> levelChests)
    {
        LevelChestListData levelChestListData = new LevelChestListData();

        if (levelChests != null && levelChests.Count > 0)
        {
            foreach (var item in levelChests)
            {
                // Keyed by LevelId; a later entry for the same level replaces an earlier one.
                levelChestListData.LevelChests[item.LevelId] = item;
            }

            if (DataManager != null)
            {
                DataManager.Init(false);
                DataManager.GetDataController((int)Ben10DataControllerType.LevelChests).SetNewData<LevelChestListData>(levelChestListData);
                DataManager.GetDataController((int)Ben10DataControllerType.LevelChests).SaveData();
            }

            LoadAllChests(true);
        }
    }

    public virtual ChestData GetChestData(string chestId)
    {
        ChestData chest = null;

        // Returns null for an empty id, missing data or an unknown id instead of throwing.
        if (!string.IsNullOrEmpty(chestId) && ChestsData != null && ChestsData.Chests != null && ChestsData.Chests.ContainsKey(chestId))
        {
            chest = ChestsData.Chests[chestId];
        }

        return chest;
    }
	
	public virtual LevelChestData GetLevelChestsData(string levelChestsId)
	{
		LevelChestData levelChest = null;
		
		if (!string.IsNullOrEmpty(levelChestsId) && LevelChestsData != null && LevelChestsData.LevelChests != null && LevelChestsData.LevelChests.ContainsKey(levelChestsId))
        {
            levelChest = LevelChestsData.LevelChests[levelChestsId];
        }		
		return levelChest;	
	}

    /// <summary>
    /// Grants every item of every queued reward without clearing the queue, so calling it twice
    /// grants the items twice unless CleanRewardList runs in between.
    /// </summary>
    public virtual void AddChestItems()
    {
        if (RewardList != null && RewardList.Count > 0)
        {
            foreach (ChestRewardData chestReward in RewardList)
            {
                foreach (StoreItemData item in chestReward.Items)
                {
                    Ben10GameManager.Instance.Ben10StoreManager.ApplyBuyItem(item);
                }
            }
        }
    }

    public virtual void OpenChest(string chestId)
    {
        ChestData chestData = GetChestData(chestId);

        if (chestData != null)
        {
            ChestRewardData chestReward = new ChestRewardData();
            StoreItemData randomChestReward = GetRewardItemFromChestId(chestId);

            chestReward.Items = new List<StoreItemData>();
            chestReward.ChestId = chestId;
            chestReward.Items.Add(randomChestReward);

            // RewardList must exist, which Init ensures; an unknown chest id queues nothing.
            RewardList.Add(chestReward);
        }
    }

    public virtual void CleanRewardList()
    {
        if (RewardList != null && RewardList.Count > 0)
        {
            RewardList.Clear();
        }
    }

    public virtual StoreItemData GetRewardItemFromChestId(string ChestId)
    {
        ChestData chestData = GetChestData(ChestId);
        int chestRandomElementId = UnityEngine.Random.Range(0, chestData.ChestElements.Count);
        // Elements are weighted by Probability; when no element has a positive weight the
        // uniform pick above is kept.
        double totalWeight = 0;
        foreach (var element in chestData.ChestElements)
        {
            if (element.Probability > 0)
            {
                totalWeight += element.Probability;
            }
        }
        if (totalWeight > 0)
        {
            // Example: weights 0, 2 and 3 give a total of 5. A roll of 3.5 passes index 1 (3.5 is
            // not below 2, leaving 1.5) and stops at index 2. Each positive element's index is
            // recorded before the comparison, so a roll equal to the total, which Random.value can
            // produce, ends on the last positive element. Elements with zero or negative weight
            // are never chosen while any weight is positive.
            double roll = UnityEngine.Random.value * totalWeight;
            for (int i = 0; i < chestData.ChestElements.Count; i++)
            {
                double weight = chestData.ChestElements[i].Probability;
                if (weight > 0)
                {
                    chestRandomElementId = i;
                    if (roll < weight)
                    {
                        break;
                    }
                    roll -= weight;
                }
            }
        }
        // The chosen element's id is resolved through the store manager into the item that gets
        // granted.
        string itemId = chestData.ChestElements[chestRandomElementId].ElementId;
        StoreItemData chestReward = Ben10GameManager.Instance.Ben10StoreManager.GetItem(itemId);

        return chestReward;
    }
}
}

/*
 * Singleton that holds the Omnitrix definitions and works with the player's Omnitrix progress.
 * Init takes the game's DataManager and loads the definitions from data controller 10 by
 * deserializing its JSON into OmnitrixData. Saving goes the other way: it writes a list keyed by
 * Id to the same controller and then forces a reload. GetLevelData looks up a definition level by
 * its 1-based number, while AddExperience and GoUpLevel change the player's Omnitrix data and save
 * the player. Init must run before saving, because DataManager is only set there.
 */
using System.Collections.Generic;

using ElvaLia;
using UnityEngine;

using MiniJSON;

namespace Eltanix
{
    public class OmnitrixManager : Singleton<OmnitrixManager>
    {
        public const string JSON_SECTION_TAG = "Omnitrix_data";

		public const string OMNITRIX_PATH = "Omnitrix/";

        /// <summary>
        /// Replaced rather than updated in place on each load, and null after a load whose
        /// deserialization returns null.
        /// </summary>
        [HideInInspector]
        public OmnitrixListData OmnitrixData;

        protected DataManager DataManager;

        public virtual void Init(bool forceLoad = false)
        {
            DataManager = Singleton<GameManager>.Instance.DataManager;

            LoadAllOmnitrix(forceLoad);
        }

        /// <summary>
        /// Loads only when nothing is loaded yet or a reload is forced; otherwise the data already
        /// held is returned.
        /// </summary>
        protected virtual OmnitrixListData LoadAllOmnitrix(bool forceLoad = false)
        {
            if (OmnitrixData == null || forceLoad)
            {
				OmnitrixData = new OmnitrixListData();
                OmnitrixData = LoadOmnitrixData(forceLoad);
            }

            return OmnitrixData;
        }

        public virtual OmnitrixListData LoadOmnitrixData(bool forceLoad = false)
        {
			// Reset to an empty list first, so a missing DataManager, a missing controller or
			// empty data leaves an empty list instead of the old data.
			OmnitrixData = new OmnitrixListData();

            string omnitrixDataString = null;

            if (DataManager != null)
            {
                DataManager.Init();

                // Controller index 10 is the one read and written for Omnitrix data throughout
                // this class.
                DataController dataController = DataManager.GetDataController(10);

                if (dataController != null)
                {
                    omnitrixDataString = dataController.Data;
                }
            }

            if (!string.IsNullOrEmpty(omnitrixDataString))
            {
                 // Deserialize is called on the fresh empty instance, and its result replaces that
                 // instance.
                 OmnitrixData = OmnitrixData.Deserialize(omnitrixDataString);
            }

            return OmnitrixData;
        }

        /// <summary>
        /// Components are gathered only when definitions are already loaded and not empty;
        /// otherwise an empty list is passed on, which saves nothing.
        /// </summary>
        public virtual void SaveOmnitrixData(Omitrixes Omnitrixes)
        {
            List<OmnitrixData> OmnitrixListData = new List<OmnitrixData>();

            if (OmnitrixData != null && OmnitrixData.Omnitrix != null && OmnitrixData.Omnitrix.Count > 0)
            {
                foreach (Omnitrix omnitrix in Omnitrixes.Omnitrixes)
                {
                    if (omnitrix != null)
                    {
						OmnitrixData omnitrixData = omnitrix.ToData();
						OmnitrixListData.Add(omnitrixData);
                    }
                }
            }

            SaveOmnitrixData(OmnitrixListData);
        }

		public virtual void SaveOmnitrixData(List<OmnitrixData> omnitrixData)
        {
            OmnitrixListData OmnitrixData = new OmnitrixListData();

            if (omnitrixData != null && omnitrixData.Count > 0)
            {
                foreach (OmnitrixData omnitrix in omnitrixData)
                {
                     // Entries are keyed by their Id, so a repeated Id keeps the later entry;
                     // every entry must be non-null to be read here.
                     OmnitrixData.Omnitrix[omnitrix.Id] = omnitrix;
                }

                if (DataManager != null)
                {
                    DataManager.Init();
					// The new list replaces the controller's data and is saved, then reloaded with
					// force so OmnitrixData matches what was stored.
					DataManager.GetDataController(10).SetNewData(OmnitrixData);
                    DataManager.GetDataController(10).SaveData();
                }

                // The reload runs even without a DataManager, and in that case it produces an
                // empty list.
                LoadAllOmnitrix (true);
            }
        }

        public virtual void SavePlayerOmnitrixLevelData()
        {
            Ben10GameManager.Instance.Ben10PlayerManager.SavePlayer();
        }

        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Event binding follows the component's enabled state; both hooks are empty here so
        /// subclasses can fill them.
        /// </summary>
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

        public virtual PlayerOmnitrixData GetPlayerOmnitrixLevelData()
        {
            return ((Ben10PlayerManager)Ben10GameManager.Instance.PlayerManager).GetPlayerOmnitrixData();
        }

		public virtual OmnitrixLevelData GetLevelData(int level, string OmnitrixId)
        {
            OmnitrixLevelData omnitrixLevelData = null;

            if (!string.IsNullOrEmpty(OmnitrixId) && OmnitrixData != null && OmnitrixData.Omnitrix != null && OmnitrixData.Omnitrix.ContainsKey(OmnitrixId))
            {
                List<OmnitrixLevelData> levelsData = OmnitrixData.Omnitrix[OmnitrixId].Levels;

                // Levels are 1-based, so level 1 maps to index 0. Level 0, a negative level or one
                // past the end gives null: with 3 levels, level 3 returns the last one and level 4
                // returns null.
                int levelIndex = level - 1;
 
                if (levelsData != null && levelIndex >= 0 && levelsData.Count > levelIndex)
                {
                    omnitrixLevelData = levelsData[levelIndex];
                }
            }

            return omnitrixLevelData;
        }

        /// <summary>
        /// Experience is added and saved with no level-up check; GoUpLevel is the separate step
        /// that changes the level.
        /// </summary>
        public virtual void AddExperience(float experience)
        {
            PlayerOmnitrixData omnitrixLevelData = GetPlayerOmnitrixLevelData();

            if (omnitrixLevelData != null)
            {
                omnitrixLevelData.Exp += experience;
                SavePlayerOmnitrixLevelData();
            }
        }

        /// <summary>
        /// Sets the player's level to levelData.Level, resets experience to 0 and saves; null level
        /// data or missing player data changes nothing.
        /// </summary>
        public virtual void GoUpLevel(OmnitrixLevelData levelData, string omnitrixId)
        {
            if (levelData != null)
            {
                PlayerOmnitrixData playerOmnitrixLevelData = GetPlayerOmnitrixLevelData();

                if (playerOmnitrixLevelData != null)
                {
                    playerOmnitrixLevelData.Exp = 0;
                    playerOmnitrixLevelData.Level = levelData.Level;

                    SavePlayerOmnitrixLevelData();
                }
            }
        }
    }
}

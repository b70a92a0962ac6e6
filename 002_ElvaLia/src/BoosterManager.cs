/*
 * Singleton that loads the booster list once from the data controller held by the game's
 * DataManager and answers lookups over it. Init must run first: it stores the DataManager and
 * fills BoostersList. GetAllBoosters and GetBooster read that list, and UseBooster indexes it
 * directly. UseBooster instantiates the booster's GameBooster prefab under the current character,
 * and that prefab's Init then fetches its data back through GetBooster.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore.Plugins;

namespace ElvaLia
{
    /// <summary>
    /// Clase BoosterManager. Maneja todos los aspectos sobre los boosters.
    /// </summary>
    public class BoosterManager : Singleton<BoosterManager>
    {
        #region Const
        public const string BOOSTERS_PATH = "Boosters/";
        #endregion

        #region Members

        protected DataManager DataManager;

        public BoosterListData BoostersList { get; protected set; }
        #endregion

        #region Public Methods

        #region Basic

        public virtual void Init(bool forceLoad = false)
        {

            this.DataManager = Singleton<GameManager>.Instance.DataManager;
            // Carga boosters
            this.LoadAllBoosters(forceLoad);

        }
        #endregion

        /// <summary>
        /// Loads the boosters.
        /// </summary>
        /// <returns>The boosters.</returns>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        protected BoosterListData LoadAllBoosters(bool forceLoad = false)
        {
            // The list is cached, and later calls return it untouched unless forceLoad is true.
            if (this.BoostersList == null || forceLoad)
            {
                this.BoostersList = new BoosterListData();

                string dataString = null;

                if (DataManager != null)
                {
                    // DataManager is initialised before the controller is asked for its data
                    // string, on every reload.
                    DataManager.Init();

                    var boostersDataController = DataManager.GetDataController(7);
                    if (boostersDataController != null)
                        dataString = boostersDataController.Data;
                }
                if (!string.IsNullOrEmpty(dataString))
                {
                    
					// Deserialize returns null when the text has no non-empty "boosters" list,
					// which leaves BoostersList null; the next Init then reloads because of the
					// null check above.
					this.BoostersList = this.BoostersList.Deserialize(dataString);
                }
            }
            return this.BoostersList;
        }
       
        
        /// <summary>
        /// Retorna todos los boosters del sistema
        /// </summary>
        /// <returns></returns>
        public virtual List<BoosterData> GetAllBoosters()
        {
            List<BoosterData> tempList = new List<BoosterData>();
            // Returns a fresh list on each call, empty when nothing is loaded; it holds the same
            // BoosterData objects as the dictionary.
            if (this.BoostersList != null && this.BoostersList.Boosters != null && this.BoostersList.Boosters.Count > 0)
                tempList.AddRange(this.BoostersList.Boosters.Values);

            return tempList;
        }

        /// <summary>
        /// Retorna la data de un determinado booster por Id de boosters
        /// </summary>
        /// <returns></returns>
        public virtual BoosterData GetBooster(string boosterId)
        {
            BoosterData boosterData = null;

            List<BoosterData> tempList = GetAllBoosters();
            if (tempList != null && tempList.Count > 0)
            {
                foreach (BoosterData data in tempList)
                {
                    // Linear search that returns the first match by Id, or null when none matches.
                    if (data.Id.Equals(boosterId))
                    {
                        boosterData = data;
                        break;
                    }
                }
            }

            return boosterData;
        }

        /// <summary>
        /// Usa un determinado boosters
        /// </summary>
        /// <returns></returns>
        public virtual void UseBooster(string boosterId)
        {
            // boosterId must be a key in BoostersList, because the dictionary indexer throws
            // otherwise.
            string boosterData = BoostersList.Boosters[boosterId].PrefabPath ;
            // The prefab is loaded from Resources at "Boosters/" plus the booster's PrefabPath;
            // for example, PrefabPath "Speed" loads "Boosters/Speed".
            var loadeBoosters = Resources.Load<GameBooster>(BOOSTERS_PATH + boosterData);
            var boosterInstance = Instantiate(loadeBoosters);
            boosterInstance.transform.SetParent(Singleton<CharacterManager>.Instance.GameCharacterInstance.transform);
            // Init runs after parenting so the GameBooster starts its effect on the character it
            // now belongs to.
            boosterInstance.Init();
        }


        #endregion
    }
}

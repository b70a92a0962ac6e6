using UnityEngine;
using System.Collections.Generic;

#pragma warning disable 414, 168

namespace ElvaLia
{
    /// <summary>
    /// Clase BoosterDataController.
    /// </summary>
    public class BoosterDataController : JsonDataController
    {
        #region Consts

        /// <summary>
        /// Establee el PATH al asset json que contiene los datos.
        /// </summary>
        public const string JSON_ASSET_PATH = "GameData/gameboosterdata";

        /// <summary>
        /// Path a la carpeta resources donde se almacenaran los boosters del game.
        /// </summary>
        public const string PREFABS_BASE_PATH = "Boosters/";

        #endregion

        /// <summary>
        /// Resource path of the JSON asset that SaveData writes and the manager later reads.
        /// </summary>
        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        /// <summary>
        /// Section key under which this controller's data is stored in the JSON.
        /// </summary>
        protected override string GetJsonTag()
        {
            return "boosters";
        }



        protected override string GetDefaultPrefabsPath()
        {
            return PREFABS_BASE_PATH;
        }

        /// <summary> Carga todas las boosters del path especificado y guarda los datos de las mismas en el asset JSON. Los path deberán a su vez contener a estos prefabs en estructura
        /// <para></para>Carpeta/Prefab
        /// <para>Se mapea el ID en el nombre del prefab para cada booster para luego, continuar cargando los datos.
        public override void LoadAndSaveDataFromPrefabs(string path)
        {
            if (string.IsNullOrEmpty(path))
                path = PrefabsPath;

            if (!string.IsNullOrEmpty(path))
            {
                // Only the first BoostersContainer found is used; any others under the folder are
                // ignored.
                BoostersContainer boostersContainer = GetPrefab() as BoostersContainer;
                if (boostersContainer != null)
                {
                    // GetComponentsInChildren also picks up a Booster on the container object
                    // itself, plus inactive ones, depending on Unity's default.
                    var boostersLoaded = boostersContainer.GetComponentsInChildren<Booster>();
                    if (boostersLoaded != null && boostersLoaded.Length > 0)
                    {
                        Dictionary<string, BoosterData> boosterList = new Dictionary<string, BoosterData>();
                        foreach (Booster booster in boostersLoaded)
                        {
                            // Boosters with an empty Id are dropped, and a repeated Id keeps the
                            // last one found, overwriting earlier entries.
                            if (booster != null && !string.IsNullOrEmpty(booster.Id))
                                boosterList[booster.Id] = booster.ToData();
                        }

                        BoosterListData data = new BoosterListData();
                        data.Boosters = boosterList;

                        this.SetNewData(data);
                        this.SaveData();
                        
                    }
                    // Runs even when no boosters were found, freeing the loaded container prefab.
                    Resources.UnloadUnusedAssets();
                }
            }
        }

        #region ABSTRACTS


        /// <summary>
        /// Loads the boosters container from resources.
        /// </summary>
        /// <returns>The boosters container prefab.</returns>
        public override UnityEngine.Object GetPrefab()
        {
            UnityEngine.Object prefab = null;



            // Loads every BoostersContainer under the folder, and each one is instantiated in
            // memory.
            var prefabs = Resources.LoadAll<BoostersContainer>(PREFABS_BASE_PATH);
            if (prefabs != null)
            {
                if (prefabs.Length > 0)
                    prefab = prefabs[0];
            }

            return prefab;

        }

        #endregion
    }
}

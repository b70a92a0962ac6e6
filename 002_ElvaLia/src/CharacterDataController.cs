using System;
using UnityEngine;
using System.Collections.Generic;

#pragma warning disable 414, 168

namespace ElvaLia
{
    /// <summary>
    /// Clase CharacterDataController.
    /// </summary>
    public class CharacterDataController : JsonDataController
    {
        #region Consts

        /// <summary>
        /// Establee el PATH al asset json que contiene los datos.
        /// </summary>
        public const string JSON_ASSET_PATH = "GameData/charactersdata";

        /// <summary>
        /// Path a la carpeta resources donde se almacenaran los personajes del game.
        /// </summary>
        public const string PREFABS_BASE_PATH = "Characters/";

        #endregion

        #region Methods

        protected override string GetDefaultDataAssetPath()
        {
            return JSON_ASSET_PATH;
        }

        protected override string GetJsonTag()
        {
            return "characters";
        }


        protected override string GetDefaultPrefabsPath()
        {
            return PREFABS_BASE_PATH;
        }

        /// <summary> Carga todos los personajes del path especificado y guarda los datos de los mismos en el asset JSON. Los path deberán a su vez contener a estos prefabs en estructura
        /// <para></para>Carpeta/Prefab
        /// <para>Se mapea el ID en el nombre del prefab para cada personaje para luego, continuar cargando los datos.
        public override void LoadAndSaveDataFromPrefabs(string path)
        {
            if (string.IsNullOrEmpty(path))
                path = PrefabsPath;

            if (!string.IsNullOrEmpty(path))
            {
                Characters charactersContainer = GetPrefab() as Characters;
                if(charactersContainer != null)
                {
                    var charactersLoaded = charactersContainer.GetComponentsInChildren<Character>();
                    if (charactersLoaded != null && charactersLoaded.Length > 0)
                    {
                        Dictionary<string, CharacterData> npcsList = new Dictionary<string, CharacterData>();
                        foreach (Character character in charactersLoaded)
                        {
                            // An empty Id is skipped, and a duplicate Id keeps the last character
                            // found.
                            if (character != null && !string.IsNullOrEmpty(character.Id))
                                npcsList[character.Id] = character.ToData();
                        }
                    
                        CharacterListData data = new CharacterListData();
                        data.Characters = npcsList;
                    
                        this.SetNewData(data);
                        this.SaveData();
                        // Unloads only when characters were found, unlike the booster controller.
                        Resources.UnloadUnusedAssets();
                    }
                }
            }
        }

        #region ABSTRACTS


        /// <summary>
        /// Loads the characters container from resources.
        /// </summary>
        /// <returns>The characters container prefab.</returns>
        public override UnityEngine.Object GetPrefab()
        {
            UnityEngine.Object prefab = null;

            var prefabs = Resources.LoadAll<Characters>(PrefabsPath);
            if (prefabs != null)
            {
                if (prefabs.Length > 0)
                    prefab = prefabs[0];
            }

            return prefab;

        }

        #endregion
        #endregion
    }
}

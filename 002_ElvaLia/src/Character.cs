/*
 * Scene component describing one character and its levels. CharacterDataController calls ToData on
 * it to rebuild its JSON; FromData only logs a warning and changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
    public class Character : MonoBehaviour, ISerializableComponent<CharacterData>
    {
        public string Id;

        public string Name;

        public string PrefabPath;

        public List<CharacterLevel> Levels;

        #region ISerializableData implementation

        public CharacterData ToData()
        {
            CharacterData charData = CreateDataInstance();
            charData.Id = Id;
            charData.Name = Name;
            charData.PrefabPath = PrefabPath;
            // Levels must be assigned, because foreach over a null list throws; each level is
            // appended in list order.
            foreach(var lvl in Levels)
            {
                charData.Levels.Add(lvl.ToData());
            }
            return charData;
        }

        public void FromData(CharacterData data)
        {
            Debug.LogWarning("FromData de Character no implementado. Terminar cuando integremos los Tweaks");
        }

        public CharacterData CreateDataInstance()
        {
            return new CharacterData();
        }
        #endregion

    }
}

/*
 * Scene component mirroring a character's progress fields. ToData and FromData copy the id, level
 * and experience by value but hand over the same Inventory list object, so after either call the
 * component and the data object share one list and a change to it through one is seen by the
 * other.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    public class PlayerCharacterLevel : MonoBehaviour, ISerializableComponent<PlayerCharacterLevelData>
    {
        public string CharacterId;
        public int Level;
        public float Exp;
        public List<string> Inventory;

        #region Serialization
        public PlayerCharacterLevelData ToData()
        {
            PlayerCharacterLevelData result = CreateDataInstance();
            result.CharacterId = this.CharacterId;
            result.Level = this.Level;
            result.Exp = this.Exp;
            // Assigns the list reference, not a copy; later edits to this component's list also
            // change the returned data.
            result.Inventory = this.Inventory;

            return result;
        }

        public void FromData(PlayerCharacterLevelData data)
        {
            if (data != null)
            {
                this.CharacterId = data.CharacterId;
                this.Level = data.Level;
                this.Exp = data.Exp;
                // A null Inventory on the data replaces this component's list with null.
                this.Inventory = data.Inventory;
            }
        }

        public PlayerCharacterLevelData CreateDataInstance()
        {
            return new PlayerCharacterLevelData();
        }
        #endregion
    }

}

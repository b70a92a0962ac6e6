/*
 * Scene component holding one level's stats for a character, copied to and from
 * CharacterLevelData; Character.ToData calls ToData for each of its levels.
 */
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Clase CharacterLevel.
    /// </summary>  
    public class CharacterLevel : MonoBehaviour, ISerializableComponent<CharacterLevelData>
    {
        public int Level;

        public string CharacterId;

        public float ExpToNextLevel;

        public int Attack;

        public int Defense;

        public string SkillId;

        public string ConfigId;

        #region ISerializableData implementation

        /// <summary>
        /// Converts this level to a <see cref="CharacterLevelData"/>.
        /// </summary>		
        public CharacterLevelData ToData()
        {
            // Copies all seven fields into a fresh instance from CreateDataInstance, so later
            // changes to the component do not affect the returned data.
            CharacterLevelData data = CreateDataInstance();
            if (data != null)
            {
                data.Level = this.Level;
                data.CharacterId = this.CharacterId;
                data.ExpToNextLevel = this.ExpToNextLevel;
                data.Attack = this.Attack;
                data.Defense = this.Defense;
                data.SkillId = this.SkillId;
                data.ConfigId = this.ConfigId;
            }

            return data;
        }

        public void FromData(CharacterLevelData data)
        {
            // A null argument leaves every field unchanged.
            if (data != null)
            {
                this.Level = data.Level;
                this.CharacterId = data.CharacterId;
                this.ExpToNextLevel = data.ExpToNextLevel;
                this.Attack = data.Attack;
                this.Defense = data.Defense;
                this.ConfigId = data.ConfigId;
                this.SkillId = data.SkillId;
            }
        }

        public CharacterLevelData CreateDataInstance()
        {
            // Factory used by ToData; it returns a new instance on each call.
            return new CharacterLevelData();
        }
        #endregion
    }
}

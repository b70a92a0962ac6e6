using UnityEngine;
using System;

namespace ElvaLia
{
	/// <summary>
	/// Character skill.
	/// </summary>
	[Serializable]
	public class CharacterSkill : DataComponent, ISerializableComponent<CharacterSkillData>
	{
		public int Type; /**< Skill type */

		public float Cooldown = 2; /**< Cooldown */

		/// <summary>
		/// Init this instance.
		/// </summary>
		public CharacterSkill() { }		

		/// <summary>
		/// Converts Component to Data object.
		/// </summary>
		/// <returns>The data.</returns>
		public CharacterSkillData ToData()
		{
			// Base fields are copied by ToDataObject first, then the skill's own fields.
			CharacterSkillData characterSkillData = this.ToDataObject<CharacterSkillData>(CreateDataInstance());

            characterSkillData.Type = this.Type;
            characterSkillData.Cooldown = this.Cooldown;

            return characterSkillData;
		}

		/// <summary>
		/// Loads Data of Data object into Component.
		/// </summary>
		/// <param name="data">Data.</param>
		public void FromData(CharacterSkillData data)
		{
			this.FromDataObject(data);

            this.Type = data.Type;
            this.Cooldown = data.Cooldown;
        }

		public CharacterSkillData CreateDataInstance() {
			return new CharacterSkillData ();
		}
	}
}

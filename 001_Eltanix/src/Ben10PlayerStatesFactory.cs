using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix {
	public class Ben10PlayerStatesFactory : PlayerStatesFactory
	{
		/// <summary>
		/// Selects the correct state.
		/// </summary>
		/// <returns>The correct state.</returns>
		/// <param name="states">States.</param>
		/// <param name="playerController">Player controller.</param>
		protected override PlayerState SelectCorrectState(List<PlayerState> states, PlayerController playerController)
		{
			PlayerState state = null;

			if(states != null)
			{
				int statesCount = states.Count;

				// With zero or one candidate the base selection is used.
				if(statesCount > 1)
				{
					bool isAppliedTheSkill = playerController.CurrentCharacter.SpecialSkill != null 
						&& playerController.CurrentCharacter.SpecialSkill.CurrentState == CharacterSkillState.Using;

					string currentCharacterId = playerController.CurrentCharacter.Id;

					List<PlayerState> withCharacterCriteriaList = new List<PlayerState>();
					List<PlayerState> withSkillStateConfigList = new List<PlayerState>();
					List<PlayerState> withoutSkillStateConfigList = new List<PlayerState>();

					//Search criterias
					foreach(PlayerState s in states)
					{
						if(s != null && 
							s.StateConfig != null && 
							s.StateConfig is Ben10PlayerStateConfig) 
						{
							Ben10PlayerStateConfig ben10PlayerStateConfig = (Ben10PlayerStateConfig) s.StateConfig;

							// Character-specific states need the current character in the list,
							// and if skill-bound the skill must be applied.
							if(ben10PlayerStateConfig.UseOnlyWithFixedCharacters 
								&& ben10PlayerStateConfig.FixedCharacterIdList != null 
								&& ben10PlayerStateConfig.FixedCharacterIdList.Count > 0
								&& ben10PlayerStateConfig.FixedCharacterIdList.Contains(currentCharacterId) 
								&& (!ben10PlayerStateConfig.UseWithSkill ||
									isAppliedTheSkill))
							{
								withCharacterCriteriaList.Add(s);
								withoutSkillStateConfigList.Add(s);
							}
							else if(!ben10PlayerStateConfig.UseOnlyWithFixedCharacters
								&& (!ben10PlayerStateConfig.UseWithSkill ||
									isAppliedTheSkill))
							{
								withoutSkillStateConfigList.Add(s);
							}

							// Skill-bound states are gathered whenever a skill is applied,
							// character-specific or not.
							if(isAppliedTheSkill && ben10PlayerStateConfig.UseWithSkill)
							{
								withSkillStateConfigList.Add(s);
							}
						}
					}

					//From the with skill list, if we have a state that didnot have a skill and no specific character state
					//then we add it to the withSkillStateConfig so we add the general config if we have a skill with no specific
					//config try to get the best state for this
					List<PlayerState> statesWithoutSkillAndNoSpecificCharacteres = new List<PlayerState>();
					// Keeps only skill states that are for any character, so the fallback does not
					// pick a state meant for another character.
					foreach(PlayerState s in withSkillStateConfigList)
					{
						Ben10PlayerStateConfig ben10PlayerStateConfig = (Ben10PlayerStateConfig) s.StateConfig;
						if(!ben10PlayerStateConfig.UseOnlyWithFixedCharacters)
						{
							if(ben10PlayerStateConfig.FixedCharacterIdList == null ||
								ben10PlayerStateConfig.FixedCharacterIdList.Count == 0)
							{
								statesWithoutSkillAndNoSpecificCharacteres.Add(s);
							}
						}
					}

					//Remove this of state without skill
					withSkillStateConfigList = statesWithoutSkillAndNoSpecificCharacteres;

					//Criteria match
					if(withCharacterCriteriaList.Count > 0)
					{
						foreach(PlayerState s in withCharacterCriteriaList)
						{
							Ben10PlayerStateConfig ben10PlayerStateConfig = (Ben10PlayerStateConfig) s.StateConfig;

							//Search by skill config criteria
							if(ben10PlayerStateConfig.UseWithSkill && isAppliedTheSkill)
							{
								state = s;
								break;
							}
						}

						//No state fullfil with the best options criterias, then get the first item
						if(state == null)
							state = withCharacterCriteriaList[0];
					}
					//No criteria match
					else if(withSkillStateConfigList.Count > 0)
					{
						state = withSkillStateConfigList[0];
					}
					else if(withoutSkillStateConfigList.Count > 0)
					{
						state = withoutSkillStateConfigList[0];
					}
				}
			}

			//Fallback
			if(state == null)
			{
				// Used when nothing matched or the states carry no Eltanix config.
				state = base.SelectCorrectState(states, playerController);
			}

			return state;
		}

	}
}

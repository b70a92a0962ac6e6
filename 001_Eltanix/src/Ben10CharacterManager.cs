/*
 * Extends the shared character manager with a typed singleton accessor, experience and level
 * bookkeeping that saves after each change, one-based level lookups into each character's level
 * list, item stat bonuses and translated character names. The Instance getter reuses the
 * GameObject of the generic CharacterManager singleton. If that component is not of this type, it
 * adds this type beside it and disables each other CharacterManager that FindObjectsOfType
 * returns, so the new component is the one left enabled.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
  public class Ben10CharacterManager : CharacterManager
  {
    public static new Ben10CharacterManager Instance
    {
      get
      {
        // The cached instance is resolved again when it is missing or is only a base
        // CharacterManager, for example one that Singleton<CharacterManager> created earlier.
        if(_instance == null || !(_instance is Ben10CharacterManager))
        {
          CharacterManager inst = Singleton<CharacterManager>.Instance;
          if(!(inst is Ben10CharacterManager))
          {
            GameObject tempObj = inst.gameObject;
            Ben10CharacterManager ben10inst = tempObj.AddComponent<Ben10CharacterManager>();
            RestoreFromPreviousInstance(ben10inst);
            _instance = ben10inst;
            _instance.gameObject.name = "(s) " + typeof(Ben10CharacterManager);
          }
          else
          {
            _instance = inst;
          }
        }
        return _instance as Ben10CharacterManager;
      }
    }

    public override void AddExperience(float experience, string characterId)
    {
      // Experience only adds up here; GoUpLevel sets the level and resets experience to zero, and
      // both methods save right away.
      GetPlayerCharacterLevelData(characterId).Exp += experience;
      SavePlayerCharacterData();
    }

    public override void GoUpLevel(CharacterLevelData LevelData, string characterId)
    {
      GetPlayerCharacterLevelData(characterId).Exp = 0;
      GetPlayerCharacterLevelData(characterId).Level = LevelData.Level;
      SavePlayerCharacterData();
    }

    public override CharacterLevelData GetActualLevelData(string id)
    {
      CharacterLevelData ret = null;
      if (CharactersData != null && CharactersData.Characters != null && !string.IsNullOrEmpty(id) && CharactersData.Characters.ContainsKey(id))
      {
        CharacterData givenCharacter = CharactersData.Characters[id];
        if (givenCharacter != null &&
            givenCharacter.Levels != null &&
            givenCharacter.Levels.Count > 0 &&
            GetPlayerCharacterLevelData(id) != null)
        {
          // Stored player levels are one-based, so a player at level 3 reads Levels[2].
          ret = CharactersData.Characters[id].Levels[GetPlayerCharacterLevelData(id).Level - 1];
        }
      }
      return ret;
    }

    public override CharacterLevelData GetLevelData(int level, string id)
    {
      CharacterLevelData ret = null;
      // The level is moved to a zero-based index. Level 0 or below, an unknown id, or a level past
      // the list returns null; with 5 levels, level 1 reads index 0 and level 6 gives null.
      int realLevel = level - 1;
      if (realLevel >= 0 && !string.IsNullOrEmpty(id) && CharactersData != null && CharactersData.Characters != null)
      {
        if (CharactersData.Characters.ContainsKey(id))
        {
          CharacterData givenCharacter = CharactersData.Characters[id];
          if (givenCharacter != null && givenCharacter.Levels != null && realLevel < givenCharacter.Levels.Count)
          {
            ret = givenCharacter.Levels[realLevel];
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// Only enabled flags change: each found CharacterManager other than the given one is disabled,
    /// and no data is moved between them.
    /// </summary>
    protected static void RestoreFromPreviousInstance(Ben10CharacterManager managerToRestore)
    {
      if (managerToRestore != null)
      {
        CharacterManager[] instances = FindObjectsOfType<CharacterManager>();
        if (instances != null && instances.Length > 0)
        {
          for (int i = 0; i < instances.Length; i++)
          {
            if (instances[i] != null && !instances[i].Equals(managerToRestore))
            {
              instances[i].enabled = false;
            }
          }
        }
      }
    }

    //Methods for items
    public virtual void AddAttackPointsToCharacter(int quantity)
    {
      // Only the live game character's level stats change, and only when a character instance
      // exists; unlike experience, nothing is saved here.
      if (GameCharacterInstance != null)
        GameCharacterInstance.Level.Attack += quantity;
    }

    public virtual void AddDefensePointsToCharacter(int quantity)
    {
      if (GameCharacterInstance != null)
        GameCharacterInstance.Level.Defense += quantity;
    }

    public string GetNameOfCharacter(string AlienId)
    {
      // The stored name is a translation key, which the language manager turns into display text.
      string characterTraductionId = CharactersData.Characters[AlienId].Name;
      string characterTraductedName = Ben10GameManager.Instance.LanguageManager.GetTextValue(characterTraductionId);          
      return characterTraductedName;
    }
  }
}

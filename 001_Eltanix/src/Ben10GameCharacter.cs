/*
 * Adds to the shared game character a switch for the drop-attack effect, gate-collision and
 * double-jump hooks that are empty here for subclasses to override, state and voice sounds played
 * through an assigned sound list, and use of an equipped item on init. Voice callouts and skill
 * sounds play only when a player controller exists and either English-only voice is off or the
 * active language resolves to English.
 */
using UnityEngine;

namespace Eltanix
{
  public class Ben10GameCharacter : ElvaLia.GameCharacter
  {
    public GameObject DropAttackEffect;

    public override void Init ()
    {
      base.Init ();
      // Runs after base.Init, which the lookup by Id relies on. The first inventory entry of this
      // character is used through the items manager, and later entries are ignored.
      CheckItemEquiped ();
    }

    public virtual void ActiveDropAttackEffect(bool active)
    {
      if (active)
      {
        if(DropAttackEffect != null)
        {
          DropAttackEffect.SetActive(true);
        }
      }
      else
      {
        if(DropAttackEffect != null)
        {
          DropAttackEffect.SetActive(false);
        }
      }
    }

    public virtual void ActivateDoubleJumpEffects(bool activate)
    {
     
    }

    public virtual void CheckItemEquiped()
    {
      System.Collections.Generic.List<string> equipedItemList = Ben10GameManager.Instance.PlayerManager.GetPlayerCharacter(Id).Inventory;
      if (equipedItemList != null && equipedItemList.Count > 0){

        string IdItem = equipedItemList[0];

        Singleton<ElvaLia.ItemsManager>.Instance.UseItem(IdItem);
      }
    }

    public Ben10CharactersSounds SoundFxList;

    public virtual void CollisionWithGate()
    {}

    public virtual void PlaySFXForState(int state)
    {
      if(SoundFxList != null)
        SoundFxList.PlaySFXForState((Ben10PlayerStateEnum)state);
    }   

    public virtual void PlayCalloutSFX()
    {     
      if(IsVOAvailable () && SoundFxList != null)
        SoundFxList.PlayCalloutSFX();
    }

    public virtual void PlaySkillSFX()
    {      
      if(IsVOAvailable () && SoundFxList != null)
        SoundFxList.PlaySkillSFX();
    }

    protected virtual bool IsVOAvailable()
    {
      Ben10PlayerController playerController = Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController;
      Ben10LanguageManager localizationManager = Ben10GameManager.Instance.LanguageManager;

      // Default language counts as English only when the system language ISO code is "en"; with
      // OnlyEnglishVO off, voice plays in any language.
      bool isVoAvailable = playerController != null && (!playerController.OnlyEnglishVO || localizationManager.CurrentLanguage == Language.En 
        || ((int)localizationManager.CurrentLanguage == (int)Language.Default && localizationManager.GetSystemLanguageIsoCode().Equals("en")));
      return isVoAvailable;
    }
  }
}

/*
 * A skill base that stops updating while the game is paused and plays the current character's
 * skill sound after each use. It subscribes to the game manager's static pause event on enable and
 * unsubscribes on disable. A disabled skill therefore keeps its last Paused value until it is
 * enabled again and another event arrives.
 */
using UnityEngine;

namespace Eltanix
{
  public class Ben10GameCharacterSkill : ElvaLia.GameCharacterSkill
  {
    public float TimePenalization = 1;
    protected bool Paused;

    //Events Management
    protected virtual void OnEnable()
    {
      BindEvents();
    }

    protected virtual void OnDisable()
    {
      UnBindEvents();
    }   

    protected override void UpdateAction(float deltaTime)
    {
      if(!Paused)
        base.UpdateAction (deltaTime);
    }    

    protected override void UseAction ()
    {
      base.UseAction ();
      if (this.PlayerController != null && PlayerController.CurrentCharacter != null && this.PlayerController.CurrentCharacter is Ben10GameCharacter) {
        ((Ben10GameCharacter)PlayerController.CurrentCharacter).PlaySkillSFX ();
      }
    }  

    protected virtual void BindEvents()
    {
      Ben10GameManager.OnGamePause += Ben10GameManager_OnGamePause;
    }

    protected virtual void UnBindEvents()
    {
      Ben10GameManager.OnGamePause -= Ben10GameManager_OnGamePause;
    }

    protected void Ben10GameManager_OnGamePause (bool paused)
    {
      Paused = paused;
    }
  }
}

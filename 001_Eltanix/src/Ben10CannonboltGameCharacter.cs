/*
 * Puts the player controller into the AttackEnemy state on a gate collision. It shows the smoke
 * object only while the state passed in is Run.
 */
using UnityEngine;

namespace Eltanix
{
  public class Ben10CannonboltGameCharacter : Ben10GameCharacter
  {
    public GameObject SmokeParticle;

    public override void CollisionWithGate()
    {
      Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.ChangeState((int)Ben10PlayerStateEnum.AttackEnemy);
    }

    public override void PlaySFXForState(int state)
    {
      if(SmokeParticle != null)
      {
        if(state.Equals((int)Ben10PlayerStateEnum.Run))
        {
          SmokeParticle.SetActive(true);
        }
        else
        {
          SmokeParticle.SetActive(false);
        }
      }
      // The base sound playback runs whether or not a smoke object is assigned.
      base.PlaySFXForState(state);
    }
  }
}

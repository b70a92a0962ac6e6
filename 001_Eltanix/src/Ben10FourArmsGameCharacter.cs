/*
 * Puts the player into the FrontHitAttack state whenever this character hits a gate.
 */
using UnityEngine;

namespace Eltanix
{
  public class Ben10FourArmsGameCharacter : Ben10GameCharacter   
  {
    public override void CollisionWithGate()
    {
      Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.ChangeState((int)Ben10PlayerStateEnum.FrontHitAttack);
    }
  }
}

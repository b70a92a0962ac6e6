/*
 * Lights the right-hand particle when the shot action starts and turns it off once the projectile
 * is fired. The character is cached in UseAction so that ShootProjectile can use it.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
  public class HeatblastShootCharacterSkill : ShootCharacterSkill
  {
    protected HeatblastGameCharacter Heatblast;
    protected override void UseAction()
    {
      base.UseAction();

      if (this.PlayerController != null && this.PlayerController.CurrentCharacter is HeatblastGameCharacter)
      {
        Heatblast = (HeatblastGameCharacter)this.PlayerController.CurrentCharacter;
      }

      if (Heatblast != null)
      {
        Heatblast.ActivateRightHand(true);
      }
    }

    protected override void ShootProjectile (Vector3 shotPosition, Vector3 destination)
    {
      base.ShootProjectile (shotPosition, destination);

      // If UseAction never found a matching character, nothing happens here.
      if (Heatblast != null)
      {
        Heatblast.ActivateRightHand(false);
      }
    }
  }
}

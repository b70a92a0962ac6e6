/*
 * A shoot skill whose overrides only call the base methods, so it behaves as ShootCharacterSkill.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
  public class DiamondHeadShootCharacterSkill : ShootCharacterSkill
  {
    protected override void UseAction()
    {
      base.UseAction();     
    }
    
    protected override void ShootProjectile (Vector3 shotPosition, Vector3 destination)
    {
      base.ShootProjectile (shotPosition, destination);     
    }
  }
}

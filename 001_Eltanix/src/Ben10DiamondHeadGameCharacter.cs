/*
 * Passes animator IK callbacks to the special skill when UseIkAnimations is set; that skill must
 * then be a ShootTimeCharacterSkill.
 */
using UnityEngine;

namespace Eltanix
{
  public class Ben10DiamondHeadGameCharacter : Ben10GameCharacter
  {        
    public bool UseIkAnimations;

    protected virtual void OnAnimatorIK()
    {
      if (UseIkAnimations)
      {        
        ((ShootTimeCharacterSkill)SpecialSkill).AnimatorIK();       
      }
    }
    public override void DoSpecialSkill()
    {
      base.DoSpecialSkill();    
    }
  }
}

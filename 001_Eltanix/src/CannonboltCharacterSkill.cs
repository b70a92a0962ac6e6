/*
 * A rage skill that, while rage is on, also sets the player's current speed to the configured
 * maximum; when rage ends it assigns back the Data reference saved at activation.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
  public class CannonboltCharacterSkill : RageCharacterSkill
  {
    protected PlayerControllerData PreviousData;

    protected override void SetRageActive(bool value)
    {
      if (value)
      {
        PreviousData = PlayerController.Data;
        PlayerController.Data.CurrentSpeed = PlayerController.Config.MoveConfig.MaxVelocity;
      }
      else if (PreviousValueDefined)
      {
        PlayerController.Data = PreviousData;
      }
      base.SetRageActive(value);
    }
  }
}

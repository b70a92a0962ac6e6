/*
 * Gate collision is overridden with an empty body, so no state changes.
 */
using UnityEngine;

namespace Eltanix
{
  public class Ben10XLR8GameCharacter : Ben10GameCharacter   
  {
    public override void CollisionWithGate()
    {
    }
  }
}

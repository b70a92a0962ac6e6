/*
 * Destructible object subclass that adds nothing to its base behaviour.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10DestructibleObject : DestructibleObject
    {
    }
}

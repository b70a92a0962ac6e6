/*
 * Module filter subclass that adds nothing to its base class.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10ModuleFilter : ModuleFilter
    {
    }
}

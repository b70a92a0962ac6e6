using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Module object container that adds nothing to the base class.
    /// </summary>
    public class Ben10ModuleObjectContainer : ModuleObjectContainer
    {
    }
}

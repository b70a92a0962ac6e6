using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Module object config type that adds nothing to the base class.
    /// </summary>
    public class Ben10ModuleObjectConfig : ModuleObjectConfig
    {
    }
}

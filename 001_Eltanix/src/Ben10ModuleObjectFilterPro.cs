/*
 * Subclass of the Eltanix module object filter whose override passes straight through to the base
 * version.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10ModuleObjectFilterPro : Ben10ModuleObjectFilter
    {
        public override ModuleObject ApplyConfigChanges(ModuleObject moToChange)
        {
            return base.ApplyConfigChanges(moToChange);
        }
    }
}

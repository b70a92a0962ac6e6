/*
 * Module object filter that, after the base changes, writes its TutorialId into the tutorial
 * trigger on the resulting object; objects without that trigger, or a null result, are returned as
 * the base left them.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10TutorialModuleObjectFilter : ModuleObjectFilter
    {
        public string TutorialId;

        public override ModuleObject ApplyConfigChanges(ModuleObject moToChange)
        {
            ModuleObject mo = base.ApplyConfigChanges(moToChange);

            if (mo != null)
            {
                TutorialInstantiateTrigger trigger = mo.GetComponent<TutorialInstantiateTrigger>();

                if (trigger != null)
                {
                    trigger.TutorialId = TutorialId;
                }
            }

            return mo;
        }
    }
}

/*
 * Filter config whose Init fills a missing collision config from an Eltanix collision config on
 * the same GameObject, leaving an assigned one as it is.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10ModuleObjectFilterConfig : ModuleObjectFilterConfig
    {
        public void Init()
        {
            if (CollisionConfig == null)
            {
                CollisionConfig = GetComponent<Ben10CollisionConfig>();
            }
        }
    }
}

/*
 * Trigger object whose only action when launched is to destroy its own game object.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class BossActionTriggerModuleObject : TriggerModuleObject
    {
        public override void LaunchTrigger()
        {
            Destroy(gameObject);
        }
    }
}

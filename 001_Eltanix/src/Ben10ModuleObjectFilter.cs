/*
 * Module object filter that, besides the base changes, writes a respawn offset and lane into
 * objects whose collision config is the Eltanix type, and disables their colliders when its config
 * supplies a new collision config to apply.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10ModuleObjectFilter : ModuleObjectFilter
    {
        public Vector3 OffsetMovementPosition = Vector3.zero;

        public RespawnOffsetLane ChangeLaneOffset = RespawnOffsetLane.None;

        public override ModuleObject ApplyConfigChanges(ModuleObject moToChange)
        {
            // Config is looked up on this GameObject on first use and then kept; Init then fills
            // its collision config from the same GameObject.
            if (Config == null)
            {
                Config = GetComponent<Ben10ModuleObjectFilterConfig>();
            }

            // Any assigned Config must be of the Eltanix filter config type, since it is cast
            // here.
            if (Config != null)
            {
                ((Ben10ModuleObjectFilterConfig)Config).Init();
            }

            moToChange = base.ApplyConfigChanges(moToChange);

            // Respawn data is only written when the object's collision config is the Eltanix
            // type; other types are left unchanged.
            if (moToChange != null && moToChange.CollisionConfig != null && moToChange.CollisionConfig is Ben10CollisionConfig)
            {
                ((Ben10CollisionConfig) moToChange.CollisionConfig).RespawnOffset = OffsetMovementPosition;
                ((Ben10CollisionConfig) moToChange.CollisionConfig).RespawnOffsetLane = ChangeLaneOffset;
            }

            // Colliders are disabled after the base changes and respawn data are applied, and only
            // when the config has a collision config and asks for it to be applied.
            if (Config != null && Config.CollisionConfig != null && Config.ApplyNewCollisionConfig)
            {
                DisableColliders(moToChange);
            }

            return moToChange;
        }
    }
}

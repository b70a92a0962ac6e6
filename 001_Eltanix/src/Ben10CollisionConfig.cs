/*
 * Collision config that also carries a respawn lane and a respawn position offset.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10CollisionConfig : CollisionConfig
    {
        public RespawnOffsetLane RespawnOffsetLane;
        public Vector3 RespawnOffset;
    }
}

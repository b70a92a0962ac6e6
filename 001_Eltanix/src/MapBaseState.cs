/*
 * Plain component holding a map base's lock flag, completion flag and star count.
 */
using System;
using UnityEngine;

namespace Eltanix
{
    [Serializable]
    public class MapBaseState : MonoBehaviour 
    {
        public bool IsLocked;
        public bool IsCompleted;
        public int Stars;
    }
}

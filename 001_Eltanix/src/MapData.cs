/*
 * Serializable record of a map's id, first level index and path.
 */
using System;

namespace Eltanix
{
    [Serializable]
    public class MapData
    {
        public string   Id;
        public int      FirstLevelIndex;
        public string   MapPath;
    }
}

/*
 * Integer codes for four enemy kinds, grounded or flying, with or without shooting.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyTypeEnum : ScriptableEnum<EnemyTypeEnum>
    {
        public const int Base = 0;
        public const int Flyer = 1;
        public const int BaseShooter = 2;
        public const int FlyerShooter = 3;
    }
}

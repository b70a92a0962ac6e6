/*
 * Inspector-set tuning values for one enemy, read by the enemy states when they start; Health is
 * also lowered directly by EnemyController.GetHurt.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyConfig: MonoBehaviour
    {
        [HideInInspector]
        public int Type;
        public bool CanAttack;
        public bool CanFly;
        public float AdvanceSpeed;
        public float DestroyDelay;
        public float GoBackSpeed;
        public float GoUpSpeed;
        public float GoBackDistance;
        public int Health;
        public int Strenght;
        [SerializeField]
        public ShootConfig ShootConfig;
    }
}

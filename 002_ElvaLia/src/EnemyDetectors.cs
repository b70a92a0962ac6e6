/*
 * Watches the player's distance along z and fires enemy state changes: each frame, every detector
 * entry that is still active and whose trigger distance is reached asks the EnemyController on the
 * same GameObject to change state. Destructible entries switch themselves off after firing once;
 * the others fire again on every frame the player stays in range.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ElvaLia
{
    /// <summary>
    /// One trigger: the z gap at which State is requested, whether it is armed, and whether it
    /// disarms after firing.
    /// </summary>
    [Serializable]
    public class EnemyDetectorsData {
        public float ZPositionTrigger;
        public EnemyStateEnum State;
        public bool IsActive;
        public bool IsDestructible;

        public EnemyDetectorsData()
        {
            this.ZPositionTrigger = 0;
            this.State = EnemyStateEnum.Idle;
            this.IsActive = true;
            this.IsDestructible = true;
        }

        public EnemyDetectorsData(float zPosition, EnemyStateEnum state, bool isActive=true, bool isDestructible=true)
        {
            this.ZPositionTrigger = zPosition;
            this.State = state;
            this.IsActive = isActive;
            this.IsDestructible = isDestructible;
        }
    }
    
    public class EnemyDetectors : MonoBehaviour
    {
        protected EnemyController Enemy;
        protected PlayerController Player;
        public List<EnemyDetectorsData> DetectorsData;


        protected virtual void Init()
        {
            this.Enemy = this.gameObject.GetComponent<EnemyController>();
            this.Player = GetPlayerController();
        }

        protected virtual void OnEnable()
        {
            Init();
        }

        protected virtual void OnDisable() {

        }

        private void Update()
        {
            if (DetectorsData != null)
            {
                CheckPlayerPosition();
            }
        }

        /// <summary>
        /// True only while the enemy is ahead of the player in z and the gap is at most
        /// ZPositionTrigger. Example: enemy at z 20, player at 12 and trigger 10 give a gap of 8,
        /// so true; once the player passes the enemy the gap is not positive and the result is
        /// false.
        /// </summary>
        protected virtual bool IsOnRange(EnemyDetectorsData Data) {
            bool result = false;

            Vector3 enemyPos= Enemy.transform.position;
            Vector3 playerPos = Player.transform.position;

            if (enemyPos.z-playerPos.z > 0.0f)
            {
                result= (enemyPos.z - playerPos.z) <= Data.ZPositionTrigger;
            }
            else
            {
                result =  false;
            }

            return result;
        }

        protected virtual PlayerController GetPlayerController()
        {
            // Searches the scene on each enable, so the player must exist before this component is
            // enabled.
            return GameObject.FindObjectOfType<PlayerController>();
        }

        protected virtual void CheckPlayerPosition()
        {
            foreach (var item in DetectorsData)
            {
                if (IsOnRange(item) && item.IsActive)
                {
                    if (item.IsDestructible)
                    {
                        item.IsActive = false;
                    }

                    CallEnemyAction((int)item.State);
                }
            }
        }

        protected virtual void AddNewDetector(EnemyDetectorsData _detectorData){

            DetectorsData.Add(_detectorData);

        }

        protected virtual void CallEnemyAction(int State)
        {
            Enemy.ChangeState(State, true);
        }

    }
}

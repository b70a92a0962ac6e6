/*
 * Finds enemy components inside box-shaped areas around the object by running a physics overlap
 * query and keeping hits whose component sits on a named layer. Each box is picked from
 * LocationConfig by an EnemyLocation and offset from the current position. The nearest-enemy query
 * builds on the location query, which builds on the raw area query. A separate list of
 * destructible objects is held for other code to set and clear.
 */
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10EnemyDetector : MonoBehaviour
    {
        public List<CollisionDetectorData> LocationConfig;
        protected List<ModuleObject> Enemies = new List<ModuleObject>();

        public List<DestructibleObject> ObjectsToDestroy;

        public void Init()
        {
            Enemies = new List<ModuleObject>();
        }

        void Awake()
        {
            Init();
        }

        /// <summary>
        /// Returns null when no enemy is found; on equal distances the first one found is kept,
        /// because the test is strictly greater.
        /// </summary>
        public ModuleObject GetNearestEnemyAtLocation(EnemyLocation location)
        {
            ModuleObject nearestEnemy = null;
            List<ModuleObject> allEnemies = EnemiesAtLocation<ModuleObject>(location);

            float minimumDistanceToEnemy = float.MaxValue;
            foreach (ModuleObject enemy in allEnemies)
            {
                float distance = Vector3.Distance(transform.position, enemy.transform.position);
                if (minimumDistanceToEnemy > distance)
                {
                    minimumDistanceToEnemy = distance;
                    nearestEnemy = enemy;
                }
            }
            return nearestEnemy;
        }

        /// <summary>
        /// The box centre is the detector's current world position plus the configured offset, so
        /// the area moves with the object.
        /// </summary>
        public List<T> EnemiesAtLocation<T>(EnemyLocation location, string layerName = "Enemy") where T : MonoBehaviour
        {
            List<T> locationEnemy = new List<T>();
            CollisionDetectorData dataConfig = GetDetectorDataByLocation(location);
            locationEnemy = EnemiesInArea<T>(dataConfig.BoxExtends, transform.position + dataConfig.BoxOffSet, layerName);
            return locationEnemy;
        }

        public List<T> EnemiesInArea<T>(Vector3 areaExtents,
                                          Vector3 areaPosition = default(Vector3), string layerName = "Enemy") where T : MonoBehaviour
        {
            List<T> enemiesInArea = new List<T>();
            // Physics.OverlapBox takes half extents, so areaExtents is the full box size: extents
            // (4, 2, 6) give a query of (2, 1, 3) each way from the centre. With the default
            // areaPosition the box is centred on the world origin, not on this object.
            Collider[] colliders = Physics.OverlapBox(areaPosition, areaExtents / 2);
            foreach (Collider collider in colliders)
            {
                T enemy = collider.gameObject.GetComponentInHierarchy<T>();
                if (enemy != null && enemy.gameObject.layer == LayerMask.NameToLayer(layerName))
                {
                    enemiesInArea.Add(enemy);
                }
            }
            return enemiesInArea;
        }

        /// <summary>
        /// If no entry matches, a freshly constructed CollisionDetectorData is returned, so callers
        /// get its default box and offset rather than null.
        /// </summary>
        protected CollisionDetectorData GetDetectorDataByLocation(EnemyLocation location)
        {
            CollisionDetectorData result = new CollisionDetectorData();
            foreach (CollisionDetectorData data in LocationConfig)
            {
                if (data.Location == location)
                {
                    result = data;
                    break;
                }
            }
            return result;
        }

        public virtual void AddObjectsToDestroy(List<DestructibleObject> objects)
        {
            // The list is stored by reference, so ClearObjectsToDestroy empties the caller's own
            // list too.
            ObjectsToDestroy = objects;

        }

        public virtual void ClearObjectsToDestroy()
        {
            ObjectsToDestroy.Clear();
        }
    }
}

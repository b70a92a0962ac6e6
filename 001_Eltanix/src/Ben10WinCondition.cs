/*
 * Adds a list of valid enemy types to a win condition and carries it to and from
 * Ben10WinConditionData, where the types are stored as ints.
 */
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10WinCondition : WinCondition 
    {
        public List<EnemyType> ValidEnemyTypes;

        public override WinConditionData ToData()
        {
            // The cast expects the base to build the Ben10WinConditionData type that
            // CreateDataInstance returns; the int list is always assigned, and left empty when
            // there are no types.
            Ben10WinConditionData data = (Ben10WinConditionData)base.ToData();
            data.ValidEnemyTypes = new List<int>();
            if (ValidEnemyTypes != null && ValidEnemyTypes.Count > 0)
            {
                foreach (EnemyType enemyType in ValidEnemyTypes)
                {
                    data.ValidEnemyTypes.Add((int)enemyType);
                }
            }
            return data;
        }

        public override void FromData(WinConditionData data)
        {
            base.FromData(data);
            // Data of another type leaves ValidEnemyTypes unchanged; otherwise the list is
            // rebuilt, and left empty when the data has none.
            if (data != null && data is Ben10WinConditionData)
            {
                Ben10WinConditionData ben10Data = (Ben10WinConditionData)data;
                ValidEnemyTypes = new List<EnemyType>();
                if (ben10Data.ValidEnemyTypes != null && ben10Data.ValidEnemyTypes.Count > 0)
                {
                    foreach (int enemyType in ben10Data.ValidEnemyTypes)
                    {
                        ValidEnemyTypes.Add((EnemyType) enemyType);
                    }
                }
            }
        }

        public override WinConditionData CreateDataInstance()
        {
            WinConditionData newInstance = new Ben10WinConditionData();
            return newInstance;
        }
    }
}

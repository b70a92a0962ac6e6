/*
 * Sets up a level map once, unless forced. It gathers its MapBase components from the hierarchy if
 * none are assigned, sorts them by level id, force-initializes each one, then places the player
 * indicator on the base whose LevelId matches the one the map manager reports. Sorting relies on
 * MapBase.CompareTo, so with zero-padded ids like "LVL_0002" and "LVL_0010" string order follows
 * level order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix 
{
    public class Map : MonoBehaviour 
    {
        public string Id;
        public List<MapBase> Bases;
        public MapPlayerIndicator PlayerIndicator;

        public bool IsInitialized {get; protected set;}

        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;
                LoadBases();
                OrderBases();
                InitBases();
                ShowPlayerIndicator();
            }
        }

        protected virtual void LoadBases()
        {
            // Bases assigned in the inspector are kept as they are; only a null or empty list is
            // rebuilt from the hierarchy.
            if (Bases == null || Bases.Count == 0)
            {
                Bases = new List<MapBase>();
                MapBase[] mapBases = GameObjectUtils.GetComponentsInHierarchy<MapBase>(gameObject, true, true);
                if (mapBases != null && mapBases.Length > 0)
                {
                    foreach (MapBase mapBase in mapBases)
                    {
                        Bases.Add(mapBase);
                    }
                }
            }
        }

        protected virtual void OrderBases()
        {
            if (Bases != null && Bases.Count > 0)
            {
                Bases.Sort();
            }
        }

        protected virtual void InitBases()
        {
            if (Bases != null && Bases.Count > 0)
            {
                foreach (MapBase mapBase in Bases)
                {
                    if (mapBase != null)
                    {
                        mapBase.Init(true);
                    }
                }
            }
        }

        protected virtual void ShowPlayerIndicator()
        {
            // An unassigned indicator is looked up in the scene; if none is found, or there is no
            // indicator level id, nothing is shown.
            if (PlayerIndicator == null)
            {
                PlayerIndicator = FindObjectOfType<MapPlayerIndicator>();
            }

            if (PlayerIndicator != null)
            {
                string indicatorMapBaseLevelId = Ben10GameManager.Instance.MapManager.GetIndicatorLevelId();                
                
                if (!String.IsNullOrEmpty(indicatorMapBaseLevelId) && Bases != null && Bases.Count > 0)
                {
                    foreach (MapBase mapBase in Bases)
                    {
                        // Only the first base with a matching LevelId receives the indicator.
                        if (!String.IsNullOrEmpty(mapBase.LevelId) && indicatorMapBaseLevelId.Equals(mapBase.LevelId))
                        {
                            mapBase.ShowPlayerIndicator(PlayerIndicator);
                            break;
                        }
                    }
                }
            }
        }
    }
}

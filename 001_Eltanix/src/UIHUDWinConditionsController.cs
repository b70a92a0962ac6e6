/*
 * Builds the win-condition widgets for the current level on the HUD. On the first call or a forced
 * one, Init resolves the level id and destroys any widgets already under the container. It then
 * instantiates one prefab for each of the level's win conditions whose type has a prefab entry of
 * the matching class. Each new widget gets the counter flags and its WinConditionData before it is
 * parented under the container. InitControllers then inits the widgets in list order, and
 * GetWinConditions hands the built list to other code.
 */
using System;
using System.Collections.Generic;
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class UIHUDWinConditionsController : UIBaseController
    {
        [Serializable]
        public class UIWinConditionData
        {
            public Ben10WinConditionType WinConditionType;
            public UIWinConditionController Prefab;
        }
        
        public List<UIWinConditionData> WinConditionsPrefabs;
        public RectTransform WinConditionContainer;
        /// <summary>
        /// ShowTotalCounts, UseCounterWinConditions and DecrementalCounters are copied onto each
        /// widget as it is built, so later changes do not reach widgets that already exist.
        /// </summary>
        public bool ShowTotalCounts;
        
        public bool UseCounterWinConditions = true;
        public bool DecrementalCounters = true;

        protected List<UIWinConditionController> WinConditions;
        protected List<WinConditionData> WinConditionsData;
        
        /// <summary>
        /// Can be set from outside; when it is already non-empty, LoadLevelId keeps it instead of
        /// asking the game manager.
        /// </summary>
        public string LevelId { get; set; }
        
        public override void Init(bool forceLoad = false)
        {
            // The whole rebuild, base init included, is skipped when IsInitialized is already true
            // and forceLoad is false.
            if (!IsInitialized || forceLoad)
            {
                LoadLevelId();

                // Old widgets are cleared before new ones are made, so a forced re-init does not
                // stack duplicates. Unity defers Destroy to the end of the frame, so the old
                // objects still exist for the rest of this call.
                CleanWinConditions();
                
                LoadWinConditions();

                base.Init(forceLoad);
            }
        }

        public override void InitControllers(bool forceLoad = false)
        {
            // Both lists must be non-empty. The widget list can be shorter than the data list when
            // a type had no matching prefab.
            if (WinConditions != null && WinConditions.Count > 0
                && WinConditionsData != null && WinConditionsData.Count > 0)
            {
                for (int i = 0, countComponents = WinConditions.Count; i < countComponents; i++)
                {
                    UIWinConditionController component = WinConditions[i];
                    if (component != null)
                    {
                        // Each widget keeps the data it was built for, so a skipped type does
                        // not shift later entries onto the wrong widget.
                        component.Init(forceLoad);
                    }
                }
            }
        }

        public List<UIWinConditionController> GetWinConditions()
        {
            return WinConditions;
        }

        protected virtual void CleanWinConditions()
        {
            // Searches only under WinConditionContainer, so it must be set, and widgets placed
            // elsewhere are left alone.
            UIWinConditionController[] oldWinConditions = GameObjectUtils.GetComponentsInHierarchy<UIWinConditionController>(WinConditionContainer.gameObject, true, false);
            if (oldWinConditions != null && oldWinConditions.Length > 0)
            {
                int count = oldWinConditions.Length;

                for (int i = count - 1; i >= 0; i--)
                {
                    UIWinConditionController component = oldWinConditions[i];
                    if (component != null)
                    {
                        Destroy(component.gameObject);
                    }
                }
            }
        }

        protected virtual void LoadLevelId()
        {
            // Fallback order: an id set from outside, then the game manager's current level id,
            // then the game mode's default level id.
            if (string.IsNullOrEmpty(LevelId))
            {
                LevelId = Ben10GameManager.Instance.GetCurrentLevelId();

                if (string.IsNullOrEmpty(LevelId))
                {
                    LevelId = Ben10GameManager.Instance.CurrentGameplayGameMode.DefaultLevelId;
                }
            }
        }

        protected virtual void LoadWinConditions()
        {
            // Both lists are reset first, so a missing level, missing settings or a missing
            // container leaves empty lists rather than stale ones.
            WinConditionsData = new List<WinConditionData>();
            WinConditions = new List<UIWinConditionController>();

            LevelData level = LevelManager.Instance.GetLevel(LevelId);
            if (level != null && level.Setting != null)
            {
                WinConditionsData = level.Setting.WinConditions;
            }
            
            if (WinConditionsData != null && WinConditionsData.Count > 0 
                && WinConditionContainer != null)
            {
                foreach (WinConditionData data in WinConditionsData)
                {
                    if (data != null)
                    {
                        // The data's Type is converted to Ben10WinConditionType by its numeric
                        // value.
                        UIWinConditionData component = GetUIWinConditionData((Ben10WinConditionType) data.Type);
                        if (component != null && component.Prefab != null)
                        {
                            UIWinConditionController controller = null;

                            // Each type accepts only a prefab of its own controller class, so a
                            // mismatched entry is skipped rather than built. BossHit and HexHit
                            // both use the boss controller, and types not listed here build
                            // nothing.
                            switch (component.WinConditionType)
                            {
                                case Ben10WinConditionType.Meters:
                                    if (component.Prefab is UIHUDMetersWinConditionController)
                                    {
                                        controller = GameObject.Instantiate(component.Prefab);
                                    }
                                    break;
                                case Ben10WinConditionType.Coins:
                                    if (component.Prefab is UIHUDCoinsWinConditionController)
                                    {
                                        controller = GameObject.Instantiate(component.Prefab);
                                    }
                                    break;
                                case Ben10WinConditionType.KillEnemies:
                                    if (component.Prefab is UIHUDEnemiesWinConditionController)
                                    {
                                        controller = GameObject.Instantiate(component.Prefab);
                                    }
                                    break;
                                case Ben10WinConditionType.KillEnemiesByType:
                                    if (component.Prefab is UIHUDEnemiesByTypeWinConditionController)
                                    {
                                        controller = GameObject.Instantiate(component.Prefab);
                                    }
                                    break;
                                case Ben10WinConditionType.BossHit:
                                    if (component.Prefab is UIHUDBossWinConditionController)
                                    {
                                        controller = GameObject.Instantiate(component.Prefab);
                                    }
                                    break;
                                case Ben10WinConditionType.HexHit:
                                    if (component.Prefab is UIHUDBossWinConditionController)
                                    {
                                        controller = GameObject.Instantiate(component.Prefab);
                                    }
                                    break;
                            }

                            // Flags and data are set before the widget is added, so they are in
                            // place when InitControllers later calls Init on it.
                            if (controller != null)
                            {
                                controller.IsDecremental = DecrementalCounters;
                                controller.IsCounter = UseCounterWinConditions;
                                controller.ShowTotalCount = ShowTotalCounts;
                                controller.WinConditionData = data;
                                AddWinCondition(controller);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first entry whose type matches, so later duplicates are never used. Returns
        /// null when nothing matches or the list is empty.
        /// </summary>
        protected UIWinConditionData GetUIWinConditionData(Ben10WinConditionType type)
        {
            UIWinConditionData component = null;
            
            if (WinConditionsPrefabs != null && WinConditionsPrefabs.Count > 0)
            {
                foreach (UIWinConditionData data in WinConditionsPrefabs)
                {
                    if (data != null && data.WinConditionType == type)
                    {
                        component = data;
                        break;
                    }
                }
            }

            return component;
        }
        /// <summary>
        /// SetParent keeps world scale by default, so local scale is reset to one afterwards.
        /// Without a container, the new widget is destroyed instead of kept.
        /// </summary>
        protected void AddWinCondition(UIWinConditionController winCond)
        {
            if (WinConditions == null)
            {
                WinConditions = new List<UIWinConditionController>();
            }

            if (WinConditionContainer != null && winCond != null)
            {
                winCond.transform.SetParent(WinConditionContainer);
                winCond.transform.localScale = Vector3.one;
                winCond.gameObject.SetActive(true);
                
                WinConditions.Add(winCond);
            }
            else
            {
                Destroy(winCond.gameObject);
            }
        }
    }
}

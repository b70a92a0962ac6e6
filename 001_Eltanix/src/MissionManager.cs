/*
 * Runs a level's set of missions. The level's win conditions are read, one controller is created
 * per condition through the factory, and the controllers' static events are forwarded to listeners
 * as manager-level events. After each mission completes, the manager checks whether every mission
 * is done and then raises the all-completed event. Init must run before LoadMissions, because the
 * controller list it creates is what new controllers are added to.
 */
using System.Collections.Generic;
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class MissionManager : MonoBehaviour
    {
        #region Events

        /// <summary>
        /// These static events re-broadcast the per-controller events, so UI code can listen here
        /// instead of on each controller.
        /// </summary>
        public static event System.Action<MissionController> OnMissionCompleted;
        public static event System.Action OnAllMissionsCompleted;
        public static event System.Action<MissionController> OnMissionUpdated;

        #endregion

        public MissionControllerFactory MissionControllerFactory;

        protected List<MissionController> MissionControllers;
        protected List<WinConditionData> LevelWinConditions;

        #region Properties

        public bool IsInitialized { get; protected set; }

        #endregion

        #region Init

        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;

                MissionControllers = new List<MissionController>();
                // Starts empty, so a level without win conditions produces no controllers.
                LevelWinConditions = new List<WinConditionData>();
            }
        }

        protected virtual void OnEnable()
        {
            BindEvents();
        }

        protected virtual void OnDisable()
        {
            UnBindEvents();
        }

        protected virtual void BindEvents()
        {
            MissionController.OnMissionCompleted += HandleOnMissionCompleted;
            MissionController.OnMissionUpdated += HandleOnMissionUpdated;
        }

        protected virtual void UnBindEvents()
        {
            MissionController.OnMissionCompleted -= HandleOnMissionCompleted;
            MissionController.OnMissionUpdated -= HandleOnMissionUpdated;
        }

        #endregion

        public virtual void LoadMissions(string levelId)
        {
            LevelData level = Ben10GameManager.Instance.Ben10LevelManager.GetLevel(levelId);
            if (level != null && level.Setting != null && level.Setting.WinConditions != null)
            {
                // When the level has no win conditions, the list from the previous load or from
                // Init is kept, and it is used again for instantiation.
                LevelWinConditions = level.Setting.WinConditions;
            }

            // Controllers are added to the existing list, and earlier ones are not removed here.
            InstantiateMissionControllers();
        }

        public virtual bool AreAllMissionsCompleted()
        {
            // The result starts as true, so a manager with no controllers reports all missions as
            // completed, while logging a warning.
            bool areCompleted = true;

            if (MissionControllers != null && MissionControllers.Count > 0)
            {
                foreach (MissionController controller in MissionControllers)
                {
                    if (!controller.IsCompleted())
                    {
                        areCompleted = false;
                        break;
                    }
                }
            }
            else
            {
                Debug.LogWarning("[MissionManager] There is no mission to complete.");
            }

            return areCompleted;
        }

        public virtual MissionController GetMissionControllerByType(WinConditionData data)
        {
            MissionController controller = null;

            if (MissionControllers != null && MissionControllers.Count > 0 && data != null)
            {
                // A controller matches on both type and quantity, so two missions of the same type
                // with different targets can be told apart. For two identical conditions, the
                // first controller is returned.
                int missionType = data.Type;

                foreach (MissionController itController in MissionControllers)
                {
                    if (itController != null && 
                        itController.MissionData != null && 
                        itController.MissionData.Type == missionType &&
                        data.Quantity == itController.MissionData.Quantity)
                    {
                        controller = itController;
                        break;
                    }
                }
            }

            return controller;
        }


        public virtual int GetCurrentMissionsCompleted()
        {
            int missionsCompleted = 0;

            if (MissionControllers != null && MissionControllers.Count > 0)
            {
                foreach (MissionController itController in MissionControllers)
                {
                    if (itController.IsCompleted())
                    {
                        missionsCompleted++;
                    }
                }

                //Count bases that has no mission as Completed
                if (MissionControllers.Count < 3)
                {
                    // Levels are treated as having three mission slots, and unused slots count as
                    // completed. For example, 2 controllers with 1 completed gives 1 + 1 = 2. With
                    // no controllers, this branch is not reached and the result is 0.
                    missionsCompleted += 3 - MissionControllers.Count;
                }
            }

            return missionsCompleted;
        }

        protected virtual void InstantiateMissionControllers()
        {
            if (MissionControllerFactory != null && LevelWinConditions != null && LevelWinConditions.Count > 0)
            {
                foreach (WinConditionData data in LevelWinConditions)
                {
                    if (data != null)
                    {
                        // The stored int type is cast to the enum to look up the prefab.
                        // Conditions with no matching prefab are silently skipped.
                        MissionController controller = MissionControllerFactory.InstantiateController((Ben10WinConditionType) data.Type);
                        if (controller != null)
                        {
                            // A forced init ensures that a prefab instance that arrives already
                            // marked as initialized still loads this condition's data.
                            controller.Init(data, true);
                            MissionControllers.Add(controller);
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("[MissionManager] There is no mission to instantiate.");
            }
        }

        protected virtual void ClearMissionControllers()
        {
            if (MissionControllerFactory != null)
            {
                MissionControllerFactory.ClearControllers();
            }
        }


        #region Actions

        protected virtual void HandleOnMissionCompleted(MissionController missionController)
        {
            // Inform player
            if (OnMissionCompleted != null)
            {
                OnMissionCompleted(missionController);
            }

            // Every completed event triggers a full check, so the all-completed event can fire
            // more than once when completed missions keep reporting.
            CheckMissions();
        }

        protected virtual void HandleOnMissionUpdated(MissionController missionController)
        {
            // Inform player
            if (OnMissionUpdated != null)
            {
                OnMissionUpdated(missionController);
            }
        }

        #endregion

        protected virtual void CheckMissions()
        {
            if (AreAllMissionsCompleted())
            {
                if (OnAllMissionsCompleted != null)
                {
                    OnAllMissionsCompleted();
                }
            }
        }
    }
}

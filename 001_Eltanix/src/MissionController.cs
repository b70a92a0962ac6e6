/*
 * Base component for one mission. A subclass listens to some game event, turns it into a count,
 * and reports progress through two static events. Init stores the win-condition data, then lets
 * the subclass read extra setup from it, and only then builds a MissionState whose target is the
 * data's quantity. Event subscription happens in OnEnable and is skipped when the data is missing
 * or of another type, so the data must be set before the object is enabled.
 */
using System;
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public abstract class MissionController : MonoBehaviour
    {
        #region Events

        /// <summary>
        /// These events are static, so every subscriber hears updates from every mission controller
        /// in the scene and tells them apart by the argument.
        /// </summary>
        public static event Action<MissionController> OnMissionUpdated;
        public static event Action<MissionController> OnMissionCompleted;

        #endregion

        #region Properties

        public MissionState MissionState { get; protected set; }
        public WinConditionData MissionData { get; protected set; }

        public bool IsInitialized { get; protected set; }

        #endregion

        #region Init

        public virtual void Init(WinConditionData missionData, bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;

                MissionData = missionData;

                // Subclass setup runs before the state is built, so overrides can prepare fields
                // such as hit lists or type filters first.
                LoadControllerWithMissionData();
                LoadMissionState();

                ActivateObject(true);
            }
        }

        protected virtual void OnEnable()
        {
            // A controller that gets enabled before Init has no data yet. It logs a warning and
            // does not subscribe.
            if (IsValidMissionData(MissionData))
            {
                BindEvents();
            }
            else
            {
                Debug.LogWarning("[MissionController] MissionData is not valid");
            }
        }

        protected virtual void OnDisable()
        {
            if (IsValidMissionData(MissionData))
            {
                // Unsubscribing uses the same validity test as subscribing, which keeps the
                // handler count balanced as long as MissionData is not changed between enable and
                // disable.
                UnBindEvents();
            }
            else
            {
                Debug.LogWarning("[MissionController] MissionData is not valid");
            }
        }

        #endregion

        #region MissionData && MissionState

        protected abstract void BindEvents();
        protected abstract void UnBindEvents();
        protected abstract bool IsValidMissionType(int missionType);

        protected virtual void LoadControllerWithMissionData()
        {
        }

        protected virtual void LoadMissionState()
        {
            if (MissionData != null && IsValidMissionData(MissionData))
            {
                // A fresh state is created on every load, so a forced re-init resets progress to 0
                // out of the data's quantity.
                MissionState = new MissionState();
                InitMissionStateWithMissionData(MissionData);
            }
            else
            {
                Debug.LogWarning("[MissionController] MissionData is null or not valid");
            }
        }

        protected virtual void InitMissionStateWithMissionData(WinConditionData missionData)
        {
            MissionState.CurrentObjectiveCount = 0;
            MissionState.ObjectiveCount = missionData.Quantity;
        }

        protected virtual bool IsValidMissionData(WinConditionData missionData)
        {
            bool isValid = missionData != null && IsValidMissionType(missionData.Type);
            return isValid;
        }

        #endregion

        #region Actions

        public virtual void ActivateObject(bool activate)
        {
            gameObject.SetActive(activate);
        }

        public virtual bool IsCompleted()
        {
            // A controller without a state, which is the case when its data is invalid, never
            // counts as completed.
            return MissionState != null && MissionState.IsCompleted();
        }

        public abstract void UpdateMissionState();

        /// <summary>
        /// Exactly one of the two events is raised on each check. Once the target is reached, every
        /// further update raises the completed event again.
        /// </summary>
        public virtual void CheckMissionState()
        {
            if (IsCompleted())
            {
                RaiseOnMissionCompleted();
            }
            else
            {
                RaiseOnMissionUpdated();
            }
        }

        #endregion

        #region Events

        protected virtual void RaiseOnMissionCompleted()
        {
            if (OnMissionCompleted != null)
            {
                OnMissionCompleted(this);
            }
        }

        protected virtual void RaiseOnMissionUpdated()
        {
            if (OnMissionUpdated != null)
            {
                OnMissionUpdated(this);
            }
        }

        #endregion
    }
}

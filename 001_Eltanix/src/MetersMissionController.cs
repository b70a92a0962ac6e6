/*
 * Tracks the player's distance in meters as mission progress. Each update replaces the count with
 * the latest total, rounded to the nearest int, and re-checks completion.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class MetersMissionController : MissionController
    {
        protected int CollectedValue;

        protected override void BindEvents()
        {
            PlayerController.OnMetersUpdated += HandleOnMetersUpdated;
        }

        protected override void UnBindEvents()
        {
            PlayerController.OnMetersUpdated -= HandleOnMetersUpdated;
        }

        protected override bool IsValidMissionType(int missionType)
        {
            return missionType == (int)Ben10WinConditionType.Meters;
        }

        public override void UpdateMissionState()
        {
            if (MissionState != null)
            {
                MissionState.CurrentObjectiveCount = CollectedValue;
                CheckMissionState();
            }
        }

        protected virtual void HandleOnMetersUpdated(float newValue)
        {
            // Each event carries the total distance, so the value is overwritten rather than
            // added. For example, 41.7 becomes 42.
            CollectedValue = Mathf.RoundToInt(newValue);
            UpdateMissionState();
        }
    }
}

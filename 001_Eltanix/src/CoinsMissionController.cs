/*
 * Tracks the score manager's coin total as mission progress. Each update replaces the count rather
 * than adding to it, and then progress is re-checked.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class CoinsMissionController : MissionController
    {
        protected int CoinsCollected;

        protected override void BindEvents()
        {
            ScoreManager.OnCoinsUpdated += HandleOnCoinsUpdated;
        }

        protected override void UnBindEvents()
        {
            ScoreManager.OnCoinsUpdated -= HandleOnCoinsUpdated;
        }

        protected override bool IsValidMissionType(int missionType)
        {
            return missionType == (int)Ben10WinConditionType.Coins;
        }

        public override void UpdateMissionState()
        {
            if (MissionState != null)
            {
                MissionState.CurrentObjectiveCount = CoinsCollected;
                CheckMissionState();
            }
        }

        protected virtual void HandleOnCoinsUpdated(float newCoins)
        {
            // The float total is rounded to the nearest int, so 12.6 counts as 13. The new value
            // overwrites the previous count.
            CoinsCollected = Mathf.RoundToInt(newCoins);
            UpdateMissionState();
        }
    }
}

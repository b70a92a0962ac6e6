/*
 * Holds the target count and the current count for a mission, and reports completion once the
 * remaining count is zero. For example, a target of 5 with 7 done leaves 0 and counts as
 * completed.
 */
using System;

namespace Eltanix
{
    [Serializable]
    public class MissionState
    {
        public int ObjectiveCount;
        public int CurrentObjectiveCount;

        public virtual bool IsCompleted()
        {
            // A target of 0 or less counts as completed straight away.
            return GetObjectiveCountLeft() <= 0;
        }

        public virtual int GetObjectiveCountLeft()
        {
            int left = ObjectiveCount - CurrentObjectiveCount;
            // Overshooting the target is clamped, so the remaining count never goes below zero.
            if (left < 0)
            {
                left = 0;
            }

            return left;
        }
    }
}

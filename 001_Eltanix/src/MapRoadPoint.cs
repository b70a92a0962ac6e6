/*
 * Holds the completed and locked flags for one point on the map road. The flags are copied from a
 * base state, and then the display step runs. A null state keeps the previous flags but still runs
 * the display step.
 */
using UnityEngine;

namespace Eltanix
{
    public class MapRoadPoint : MonoBehaviour
    {
        public bool IsCompleted;
        public bool IsLocked;

        public void SetState(MapBaseState state)
        {
            if (state != null)
            {
                IsCompleted = state.IsCompleted;
                IsLocked = state.IsLocked;
            }

            ShowState();
        }

        protected void ShowState()
        {
            if (IsCompleted)
            {
            }
            else if (IsLocked)
            {
            }
        }
    }
}

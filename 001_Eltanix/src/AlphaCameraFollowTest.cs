using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Alpha camera follow test.
    /// </summary>
    public class AlphaCameraFollowTest : MonoBehaviour
    {
        /// <summary>
        /// The follow target.
        /// </summary>
        public FollowTarget FollowTarget;

        /// <summary>
        /// The delay.
        /// </summary>
        public float Delay = 2;

        /// <summary>
        /// Starts the run process.
        /// </summary>
        public void StartRunProcess()
        {
            // Invoke the EnableFollowTarget method after the delay.
            Invoke("EnableFollowTarget", Delay);
        }

        /// <summary>
        /// Enables the follow target.
        /// </summary>
        protected void EnableFollowTarget()
        {
            // Check the FollowTarget is valid.
            if (FollowTarget != null)
            {
                // Enable the FollowTarget component.
                FollowTarget.enabled = true;
            }
        }
    }
}

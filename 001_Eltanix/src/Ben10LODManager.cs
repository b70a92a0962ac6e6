/*
 * Extends the runner LOD manager with a coroutine that, while the LOD process is started, waits
 * for Resources.UnloadUnusedAssets roughly every TimeBetweenUnloads seconds (15 by default).
 */
using System.Collections;
using ElvaLia;
using UnityEngine; 

namespace Eltanix 
{
    public class Ben10LODManager : RunnerLODManager 
	{
        protected float CurrentTimeFromLastUnload;
        public float TimeBetweenUnloads = 15;

        public override void Init(bool forceInit = false)
        {
            // Stops the cleanup coroutine before re-initializing; forceInit is not passed on, so
            // the base always runs its non-forced init.
            StopAllCoroutines();
            base.Init(false);
        }

        protected override void OnEnable()
        {
            
        }

        public override void StartLODProcess()
        {
            base.StartLODProcess();
            StartCoroutine(CleanProcess());
        }

        public override void FinishLODProcess()
        {
            base.FinishLODProcess();
        }

        protected virtual IEnumerator CleanProcess()
        {
            while(IsStarted)
            {
                CurrentTimeFromLastUnload += Time.deltaTime;
                if (CurrentTimeFromLastUnload >= TimeBetweenUnloads)
                {
                    // The timer resets only after the unload has finished, so the frames spent
                    // unloading do not count toward the next interval.
                    yield return Resources.UnloadUnusedAssets();
                    CurrentTimeFromLastUnload = 0;
                }

                yield return new WaitForEndOfFrame();
            }
        }
	}
}

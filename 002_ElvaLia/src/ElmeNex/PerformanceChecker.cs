/*
 * Samples FPS from an FPSCounter each time CheckPerformance is called and, once enough samples
 * exist, maps their recent average to a performance priority. Init must run first to reset the
 * samples, load DefaultPriority as the current priority and sort the priority configs. The first
 * config whose FPS range contains the average wins; when none does, the priority is kept. A change
 * is stored and announced through the static OnChangePriority event.
 */
using ElmeNex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElmeNex{
	public class PerformanceChecker : MonoBehaviour {

		public PerformancePriority DefaultPriority;
		public FPSCounter FPSCounter;

		public List<PerformancePriorityConfig> Priorities;

		protected const int DEFAULT_MIN_SAMPLES_TO_CHECK_PRIORITY=5;
		public int MinSamplesToCheckPriority = DEFAULT_MIN_SAMPLES_TO_CHECK_PRIORITY;

		public bool ContinuousCheck = true;
		public bool IsLogEnabled = true;

		protected PerformancePriority CurrentPriority;

		protected List<float> Samples;

		public static event Action<PerformancePriority> OnChangePriority;


		public virtual void Init(){
			Log("[PerformanceChecker] Init.");

			// A non-positive sample count would make AnalyseSamples divide by zero, so it falls
			// back to the default of five.
			if(MinSamplesToCheckPriority<=0){
				MinSamplesToCheckPriority=DEFAULT_MIN_SAMPLES_TO_CHECK_PRIORITY;
			}

			Samples = new List<float>();

			CurrentPriority = DefaultPriority;
			if(Priorities==null){
				Priorities = new List<PerformancePriorityConfig>();
			}
			
			// Sorting by Priority fixes the order of the range scan in CheckPerformance, so with
			// overlapping ranges the config that sorts first wins.
			Priorities.Sort();		
		}
		
		public virtual bool CheckPerformance(){
			bool changedPriority = false;
			Log("[PerformanceChecker] Checking Performance");
			TakeSample();

			// Until MinSamplesToCheckPriority samples exist, a check only records a sample and
			// returns false.
			if(Samples!=null && Samples.Count >= MinSamplesToCheckPriority){
                PerformancePriority currentPriority = CurrentPriority;
                float avgFPS = AnalyseSamples();
				if(Priorities!=null && Priorities.Count>0){
					int len = Priorities.Count;
					for(int i=0; i<len; ++i){
						PerformancePriorityConfig pp = Priorities[i];
						// Ranges are inclusive at both ends. Example: samples 30, 32, 28, 30, 30
						// average 30, which matches a config with range (25, 45) but not one with
						// (45, 60).
						if(pp.FPSRange.x <= avgFPS && pp.FPSRange.y>=avgFPS){
							currentPriority = pp.Priority;
							break;
						}
					}
				}
				if (currentPriority!=CurrentPriority)
				{
					changedPriority=true;
					ChangePriority(currentPriority);
				}

				// In non-continuous mode each decision starts from fresh samples. In continuous
				// mode the list grows to twice the minimum and is cut back to the newest readings,
				// e.g. with 5 it reaches 10 and keeps the last 5, while the average uses the
				// newest 5 either way.
				if(!ContinuousCheck){
					Samples.Clear();
				}else{
					if(Samples.Count>=(MinSamplesToCheckPriority*2)){
						Samples = Samples.GetRange(Samples.Count-MinSamplesToCheckPriority,MinSamplesToCheckPriority);
					}
				}
				
			}	

			return changedPriority;	
		}

		
		protected virtual void TakeSample(){
			float currentFPS = GetCurrentFPS();

			// A missing FPSCounter yields 0, which is still recorded; only negative readings are
			// dropped.
			if(currentFPS>=0){
				if(Samples==null){
					Samples = new List<float>();
				}
				Samples.Add(currentFPS);
			}				
		}

		/// <summary>
		/// Averages the newest MinSamplesToCheckPriority samples. With fewer samples it returns the
		/// upper bound of the first sorted config's range, or 0 when there are no configs.
		/// </summary>
		protected virtual float AnalyseSamples(){
			float result=0;

			if(Samples!=null && Samples.Count>=MinSamplesToCheckPriority){
				int start = Samples.Count-MinSamplesToCheckPriority;
				for(int i=start, len=Samples.Count; i <len;++i){
					float fps = Samples[i];
					result+=fps;
				}
				result/=MinSamplesToCheckPriority;
			}else if(Priorities!=null && Priorities.Count>0){
				result = Priorities[0].FPSRange.y;
			}

			return result;
		}

		protected virtual float GetCurrentFPS(){
			return (FPSCounter!=null)?FPSCounter.FPS:0;
		}

		public PerformancePriority GetCurrentPriority(){
			return CurrentPriority;
		}
		/// <summary>
		/// Stores and raises the event even when the new priority equals the current one.
		/// </summary>
		public void ChangePriority(PerformancePriority newPriority){
			Log("[PerformanceChecker] Changing Priority to "+newPriority);
			CurrentPriority = newPriority;
			RaiseOnChangePriority(CurrentPriority);			
		}

		protected void RaiseOnChangePriority(PerformancePriority currentPriority){
			if(OnChangePriority!=null){
				OnChangePriority(currentPriority);
			}
		}
		protected virtual void Log(string message){
			if(!string.IsNullOrEmpty(message)){
				Debug.Log(message);
			}
			
		}
	}

	[Serializable]
	public class PerformancePriorityConfig : IComparable{
		public PerformancePriority Priority;
		public Vector2 FPSRange;

		#region IComparable implementation

		/// <summary>
		/// Orders configs by Priority; null or any non-config object compares as smaller, placing
		/// this config after it.
		/// </summary>
		public int CompareTo (object other)
		{

			int result=0;
			if(other!=null && other is PerformancePriorityConfig){				
				PerformancePriorityConfig o = (PerformancePriorityConfig) other;
				result = Priority.CompareTo(o.Priority);
				
			}else{
				result = 1;
			}
			return result;
		}

		#endregion
	}
}

/*
 * Keeps a sorted list of LOD elements of one type and, on a coroutine, asks each to apply its
 * correct LOD level, spreading the work over frames. Elements join and leave through the static
 * LODElement enabled and disabled events, which are bound while the component is enabled but acted
 * on only after Init has run. Each pass can re-sort the list, then walks it, yielding a frame
 * after any element reports a change. It then lets the optional PerformanceChecker take an FPS
 * sample and waits TimeBetweenChecks. New elements receive the checker's current priority when
 * they arrive.
 */
using ElmeNex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElmeNex{
	public class LODManager<T> : Singleton<LODManager<T>> where T:LODElement {
		/// <summary>
		/// When true, the list is re-sorted at the start of every pass, followed by a one-frame
		/// wait before elements are visited.
		/// </summary>
		public bool CheckAllElementsOnEveryCheck = false;

		public bool IsInitialized {get;protected set;}
		public float TimeBetweenChecks = 2f; // How long will LODManager wait between checks
		public PerformanceChecker PerformanceChecker;
		
		
		/// <summary>
		/// Created by Init; LODProcess visits elements in the order this list's sort leaves them.
		/// </summary>
		protected List<T> LODElements;
		protected bool IsStarted = false;

		#region "Init"

		/// <summary>
		/// Must run before elements can be added, since every add, remove, sort and event handler
		/// checks IsInitialized. Calling it again replaces the list, dropping every registered
		/// element, and resets the checker's samples and priority.
		/// </summary>
		public virtual void Init(bool forceInit=false){
			IsInitialized = true;
			LODElements = new List<T>();
			IsStarted=false;
			if(PerformanceChecker!=null){
				PerformanceChecker.Init();
			}

		}

		protected virtual void OnEnable () {
			BindEvents();
		}
		protected virtual void OnDisable(){
			UnBindEvents();
		}

		/// <summary>
		/// Stops the LOD coroutine before the base teardown so no pass resumes on a destroyed
		/// manager.
		/// </summary>
		public override void OnDestroy(){
			StopAllCoroutines();
			base.OnDestroy();
		}

		#endregion

		#region "Event Handling"

		protected virtual void BindEvents(){
			LODElement.OnLODElementEnabled += HandleOnLODElementEnabled;
			LODElement.OnLODElementDisabled += HandleOnLODElementDisabled;
		}
		protected virtual void UnBindEvents(){
			LODElement.OnLODElementEnabled -= HandleOnLODElementEnabled;
			LODElement.OnLODElementDisabled -= HandleOnLODElementDisabled;
		}

		#endregion
		#region "LOD Proccessing"

		/// <summary>
		/// Each call starts a new LODProcess coroutine; FinishLODProcess clears IsStarted and stops
		/// every coroutine on this component.
		/// </summary>
		public virtual void StartLODProcess(){
			IsStarted=true;
			StartCoroutine(LODProcess());
		}
		public virtual void FinishLODProcess(){
			IsStarted=false;
			StopAllCoroutines();
		}
		/// <summary>
		/// After an initial half-second wait, loops while IsStarted. Yielding a frame after each
		/// element whose ApplyCorrectLOD returns true limits LOD changes to one per frame, while
		/// unchanged elements are handled within the same frame. Example: with 10 elements of which
		/// 3 change, the walk plus its closing frame spans four frames before the performance check
		/// and the TimeBetweenChecks wait.
		/// </summary>
		protected virtual IEnumerator LODProcess(){
			IsStarted=true;
			yield return new WaitForSeconds(0.5f);
			while(IsStarted){

				if(CheckAllElementsOnEveryCheck){
					SortList();

					yield return new WaitForEndOfFrame();
				}


				// Count is read once per pass; if disable events shrink the list while the
				// coroutine is suspended, a later index throws, which the catch below logs and
				// turns into a skipped element.
				for(int i = 0, count = LODElements.Count; i < count; i++){
					T element = null;

					try{
						element = LODElements[i];
					}catch(Exception e){
						Debug.LogError("[LODManager] "+e.Message);
						element = null;
					}
                    if (element != null)
                    {
                        if (element.ApplyCorrectLOD())
                        {
                            yield return new WaitForEndOfFrame();
                        }                        
                    }

				}
				yield return new WaitForEndOfFrame();
				// Takes one FPS sample per pass; a priority change is announced through
				// PerformanceChecker.OnChangePriority.
				CheckPerformance();
                yield return new WaitForSeconds(TimeBetweenChecks);
            }
			IsStarted = false;
			yield return null;
		}

		protected bool CheckPerformance(){
			bool priorityChanged = false;
			if(PerformanceChecker!=null){
				priorityChanged = PerformanceChecker.CheckPerformance();
			}
			return priorityChanged;
		}

		#endregion

		#region "Event Callbacks"

		/// <summary>
		/// The cast needs every enabled LODElement to be a T; an element of another LODElement type
		/// makes it throw. New elements are sorted in at once and given the checker's current
		/// priority.
		/// </summary>
		protected void HandleOnLODElementEnabled(LODElement element){
			if(IsInitialized){
				T lODElement = (T)element;
				AddElement(lODElement,true);
				if(PerformanceChecker!=null){
					lODElement.ApplyPriority(PerformanceChecker.GetCurrentPriority());
				}
				
			}
		}

		/// <summary>
		/// An element that was never added leaves the list unchanged.
		/// </summary>
		protected void HandleOnLODElementDisabled(LODElement element){
			if (IsInitialized)
			{
				T lODElement = (T)element;
				RemoveElement(lODElement);
			}
		}

		#endregion

		#region "Add / Remove"

		/// <summary>
		/// Linear search returning the first element whose non-empty Id equals elementId with an
		/// ordinal comparison, or null when nothing matches or the list is missing or empty.
		/// </summary>
		public virtual T GetElement(string elementId){
			T result = null;
			if(!string.IsNullOrEmpty(elementId) && LODElements!=null && LODElements.Count>0){
				foreach(T element in LODElements){
					if(element!=null && !string.IsNullOrEmpty(element.Id) && elementId.Equals(element.Id)){
						result = element;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the element's correct LOD index and passes it on with the element, which is
		/// appended and then sorted if requested.
		/// </summary>
		public virtual void AddElement(T element, bool autoSortOnFinish=true){
			if(element!=null && IsInitialized){
				int newElementLODIndex = element.GetCorrectLODIndex();
				AddElementToLODLevel(element,newElementLODIndex,autoSortOnFinish);
			}	
		}
		/// <summary>
		/// Adds each element without sorting and sorts once at the end, so n additions cost one
		/// sort instead of n.
		/// </summary>
		public virtual void AddElementList(List<T> elementList, bool autoSortOnFinish=true){
			if(elementList!=null && elementList.Count>0 && IsInitialized){		
				foreach(T element in elementList){
					AddElement(element,false);
				}	

				if(autoSortOnFinish){
					SortList();
				}		
			}
		}
		

		/// <summary>
		/// Returns the removed element, or null if it was null, not in the list, or the manager is
		/// not initialized. List.Remove takes only the first occurrence, so an element added twice
		/// remains once.
		/// </summary>
		public virtual T RemoveElement(T element){
			T result = null;
			if(IsInitialized){
			
				if(element!=null && LODElements !=null && LODElements.Count>0){				

					bool removed = LODElements.Remove(element);
					if(removed){
						result =  element;
					}	
				}				
			}
			return result;

		}

		/// <summary>
		/// Collects only the elements actually removed; an empty outcome is reported as null rather
		/// than an empty list, so callers must null-check.
		/// </summary>
		public virtual List<T> RemoveElementList(List<T> elementList){
			List<T> result = new List<T>();
			if(IsInitialized){
				if(elementList!=null && elementList.Count>0){	
					foreach(T element in elementList){	
						if(element!=null){
							T removedElement=RemoveElement(element);
							if(removedElement!=null){
								result.Add(removedElement);
							}
						}
									
					}	

				}				
			}
			if(result.Count==0){
				result = null;
			}
			return result;
		}
		
		/// <summary>
		/// Uses List.Sort with T's default comparer, so the order depends on how the element type
		/// compares itself.
		/// </summary>
		public virtual void SortList(){
			if(LODElements!=null && IsInitialized){
				LODElements.Sort();
			}
		}


		protected virtual void AddElementToLODLevel(T element, int LODLevel, bool autoSortOnFinish = true){
			if(element!=null && IsInitialized){
				
				if(LODElements==null){
					LODElements = new List<T>();
				}
				LODElements.Add(element);

				if(autoSortOnFinish){
					SortList();
				}	
			}
		}

		#endregion

	}
}

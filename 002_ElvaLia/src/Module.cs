/*
 * Builds a track module's contents at runtime and draws its footprint and anchors in the editor.
 * In play mode, Awake first indexes the container children that already exist, keyed by object
 * type. It then spawns the object of each ModuleObjectFilter, either in one pass or spread over
 * frames by a coroutine. Last, it enables the draw call minimizers on selected containers.
 * GetModuleObjectContainer creates a missing container on demand and records it in the shared
 * Containers dictionary, which the load step and later lookups both use. GetMinZ and GetMaxZ give
 * the module's span along Z, and DestroyMe removes the hierarchy one child per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ElvaLia
{
    /// <summary>
    /// Module is a collection of objects of the scene
    /// </summary>
    [RequireComponent(typeof(ModuleConfig))]
    [RequireComponent(typeof(CollisionConfig))]
    public class Module : MonoBehaviour
    {
        #region CONSTANTS

        public const int MIN_START_ANCHORS = 2;
        public const int MIN_FINISH_ANCHORS = 1;

        #endregion

        #region MEMBERS
        /// <summary>
        /// Source of the module length and lane counts; when it is null, GetMaxZ and the gizmo
        /// drawing fall back to fixed defaults.
        /// </summary>
        public ModuleConfig Data;
        /// <summary>
        /// Drawn as red spheres in the editor; a finish anchor with a negative Z is drawn at the
        /// far end of the module.
        /// </summary>
        public List<ModuleAnchorPoint> StartAnchorPoints;
        public List<ModuleAnchorPoint> FinishAnchorPoints;

        // Loading Settings
        public bool LoadWithCoroutine;
        /// <summary>
        /// When set, every container created by GetModuleObjectContainer gets a disabled
        /// DrawCallMinimizer, which is enabled only after spawning.
        /// </summary>
        public bool UseDrawcallMinimizer;

        // Containers
        protected Dictionary<int, ModuleObjectContainer> Containers;

        // Performance Checker
        protected RunnerPerformanceChecker PerformanceChecker;

        #region GIZMOS
        public bool ShowGizmos = true;
        /// <summary>
        /// Found in the scene on the first gizmo draw if unset; its TrackWidth turns lane numbers
        /// into X offsets.
        /// </summary>
        public GameMode CurrentGameMode;
        #endregion // GIZMOS

        #endregion // MEMBERS

        #region UNITY_METHODS

        /// <summary>
        /// Runs only in play mode and needs GameManager.Instance. Containers are indexed before any
        /// spawning, so GetModuleObjectContainer returns the container children already in the
        /// hierarchy instead of adding new ones of the same type.
        /// </summary>
        protected virtual void Awake()
        {
            //---GAME---
            if (Application.isPlaying)
            {
                PerformanceChecker = GameManager.Instance.PerformanceChecker;

                // Containers
                LoadModuleObjectContainers();

                // Module Objects
                if (LoadWithCoroutine)
                {
                    InstantiateAllModuleObjectsWithCoroutine();
                }
                else
                {
                    InstantiateAllModuleObjects();
                }
            }
        }

        #endregion // UNITY_METHODS

        #region MODULE

        /// <summary>
        /// Returns at once; the objects appear over the following frames.
        /// </summary>
        public virtual void InstantiateAllModuleObjectsWithCoroutine()
        {
            StartCoroutine(InstantiateModuleObjects());
        }

        /// <summary>
        /// Collects filters with includeInactive true, so filters on inactive children are spawned
        /// too. Each one goes through the priority check. Minimizers are enabled only after every
        /// filter has been handled, and only when at least one filter exists.
        /// </summary>
        public virtual void InstantiateAllModuleObjects()
        {
            var filters = GetComponentsInChildren<ModuleObjectFilter>(true);
            if (filters != null && filters.Length > 0)
            {
                for (int i = 0, count = filters.Length; i < count; i++)
                {
                    Transform childT = filters[i].transform;
                    InstantiateSingleModuleObjectFilter(childT);
                }

                if (UseDrawcallMinimizer)
                {
                    ActivateDrawCallMinimizers();
                }
            }
        }
        
        /// <summary>
        /// Waits for one end of frame before the first spawn and after each spawn. Unlike the
        /// single pass, it spawns every filter with no priority check. ActivateDrawCallMinimizers
        /// checks UseDrawcallMinimizer itself, so calling it here unconditionally is harmless.
        /// </summary>
        protected virtual IEnumerator InstantiateModuleObjects()
        {
            // The filter list is captured before the first wait, so filters added during the
            // coroutine are not spawned by it.
            var filters = GetComponentsInChildren<ModuleObjectFilter>(true);
            yield return new WaitForEndOfFrame();

            if (filters != null && filters.Length > 0)
            {
                for (int i = 0, count = filters.Length; i < count; i++)
                {
                    Transform childT = filters[i].transform;
                    var filter = childT.gameObject.GetComponent<ModuleObjectFilter>();
                    if(filter != null)
                    {
                        ModuleObjectFilter.InstantiateModuleObject(filter, this);
                    }
                    yield return new WaitForEndOfFrame();
                }
                ActivateDrawCallMinimizers();
            }
            yield return null;
        }

        /// <summary>
        /// Only active containers are found, because includeInactive is not passed. If two
        /// containers share a type, the last one found wins. When none exist, Containers keeps its
        /// previous value.
        /// </summary>
        protected virtual void LoadModuleObjectContainers()
        {
            var containers = GetComponentsInChildren<ModuleObjectContainer>();
            if(containers != null && containers.Length > 0)
            {
                Containers = new Dictionary<int, ModuleObjectContainer>();
                foreach(var container in containers) {
                    Containers[container.ModuleObjectType] = container;
                }
            }
        }

        /// <summary>
        /// If the type is missing, creates a child named "MO_&lt;enum name&gt; Container" at the
        /// module origin and registers it. A second call with the same type therefore returns that
        /// same container.
        /// </summary>
        public virtual ModuleObjectContainer GetModuleObjectContainer(int moduleObjectType)
        {
            ModuleObjectContainer container = null;
            if (Containers == null || Containers.Count == 0)
            {
                Containers = new Dictionary<int, ModuleObjectContainer>();
            }
            if(Containers.ContainsKey(moduleObjectType))
            {
                container = Containers[moduleObjectType];
            } else {
                GameObject goHolder = new GameObject();
                goHolder.AddComponent<ModuleObjectContainer>();
                if(UseDrawcallMinimizer)
                {
                    // this component won't be activated until the object creation is completed
                    var drawcallMinimizer = goHolder.AddComponent<DCM.DrawCallMinimizer>();
                    // Kept off so the minimizer does not work on a half-filled container;
                    // ActivateDrawCallMinimizers turns it on later.
                    drawcallMinimizer.enabled = false;
                    drawcallMinimizer.skipTextureAtlasing = true;
                }
                goHolder.name = "MO_" + Enums.GetStringForEnumValue<ModuleObjectType>(moduleObjectType) + " Container";

                // The parent is set first so that the local position and scale that follow are
                // relative to the module. The world rotation is copied so the container lines up
                // with the module. SetAsFirstSibling moves it ahead of the other children.
                goHolder.transform.parent = transform;
                goHolder.transform.localPosition = Vector3.zero;
                goHolder.transform.rotation = transform.rotation;
                goHolder.transform.localScale = Vector3.one;
                goHolder.transform.SetAsFirstSibling();

                container = goHolder.GetComponent<ModuleObjectContainer>();
                container.ModuleObjectType = moduleObjectType;
                Containers.Add(moduleObjectType, container);
            }
            return container;
        }

        public virtual void DestroyMe()
        {
            StartCoroutine(DestroyMeCoroutine());
        }

        protected virtual IEnumerator DestroyMeCoroutine()
        {
            // The count is captured once, and child 0 is taken on each pass. Unity completes a
            // Destroy before rendering, so after the end-of-frame wait the previous child is gone
            // and the next one sits at index 0. Example: three children take three frames, and
            // then the module itself is destroyed.
            for (int i = 0, count = transform.childCount; i < count; i++)
            {
                Transform childT = transform.GetChild(0);
                Destroy(childT.gameObject);
                yield return new WaitForEndOfFrame();
            }
            Destroy(this.gameObject);
            yield return null;
        }

        /// <summary>
        /// Spawns only when there is no checker or the filter's priority is at least the current
        /// one. Example: with current priority 3, a filter at 2 is skipped and a filter at 3 is
        /// spawned.
        /// </summary>
        protected virtual void InstantiateSingleModuleObjectFilter(Transform filterTransform)
        {
            Transform childT = filterTransform;

            var filter = childT.gameObject.GetComponent<ModuleObjectFilter>();
            if (filter != null)
            {
                if(PerformanceChecker == null || filter.GetSpawnPriority() >= PerformanceChecker.GetCurrentPriority())
                {
                    ModuleObjectFilter.InstantiateModuleObject(filter, this);
                }
            }
        }

        /// <summary>
        /// Enables the minimizer only on containers whose ModuleObjectType is one of the five
        /// values listed below. Minimizers on any other container stay disabled.
        /// </summary>
        protected virtual void ActivateDrawCallMinimizers()
        {
            if(UseDrawcallMinimizer)
            {
                ModuleObjectContainer[] containers = GameObjectUtils.GetComponentsInHierarchy<ModuleObjectContainer>(this.gameObject, true, false);
                if(containers != null && containers.Length > 0)
                {
                    foreach (var container in containers)
                    {
                        if(container.ModuleObjectType == 10 || 
                            container.ModuleObjectType == 4 || 
                            container.ModuleObjectType == 0 ||
                            container.ModuleObjectType == 1 ||
                            container.ModuleObjectType == 2)
                        {
                            DCM.DrawCallMinimizer drawcallMinimizer = container.gameObject.GetComponent<DCM.DrawCallMinimizer>();
                            if(drawcallMinimizer != null)
                            {
                                drawcallMinimizer.enabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The module begins at its own world Z.
        /// </summary>
        public virtual float GetMinZ()
        {
            float minZ = transform.position.z;
            return minZ;
        }

        /// <summary>
        /// The end is start plus ModuleLength, or start plus 120 when Data is null or the length is
        /// negative. Example: Z 50 with length 80 gives 130; a length of 0 gives 50.
        /// </summary>
        public virtual float GetMaxZ()
        {
            float maxZ = 0f;

            float minZ = GetMinZ();

            if(Data != null && Data.ModuleLength >= 0f)
            {
                maxZ = minZ + Data.ModuleLength;
            } else {
                maxZ = minZ + 120f;
            }

            return maxZ;
        }

        #endregion // MODULE

        #region GIZMOS

        /// <summary>
        /// Runs in the editor only. It draws a translucent dark slab for the footprint and red
        /// spheres for the anchors. With ShowGizmos off, the shapes are still drawn, but in a clear
        /// colour.
        /// </summary>
        public virtual void OnDrawGizmos()
        {
            //---EDITOR---
            if (!Application.isPlaying)
            {
                if(CurrentGameMode == null)
                {
                    CurrentGameMode = FindObjectOfType<GameMode>();
                }
                //---BLUE GIZMO---
                if(ShowGizmos)
                {
                    Gizmos.color = new Color(0.05f, 0.05f, 0.05f, 0.5f);
                } else {
                    Gizmos.color = Color.clear;
                }

                int laneCount = 0;
                float moduleLength = 100f;
                float laneWidth = 3;
                if(Data != null)
                {
                    laneCount = Mathf.Max(Data.InitialLaneCount, Data.FinalLaneCount);
                    moduleLength = Data.ModuleLength;
                }
                if(CurrentGameMode != null)
                {
                    laneWidth = CurrentGameMode.TrackWidth;
                }
                // With no lanes it uses 3; with a length of zero or less it uses 100. Example: 4
                // lanes and TrackWidth 2.5 give width 10, so the cube is centred 5 along X and
                // length/2 along Z and extends from the origin along +X and +Z.
                float width = laneCount > 0 ? laneCount : 3;
                float length = moduleLength > 0 ? moduleLength : 100f;

                width *= laneWidth;
                Gizmos.DrawCube( this.transform.position + new Vector3(width/2f, 0f, length/2f), new Vector3(width, 0.1f, length)); // --- LANE ---

                //---RED GIZMO( ANCHOR POINTS SYSTEM )---
                if(ShowGizmos)
                {
                    Gizmos.color = Color.red;
                } else {
                    Gizmos.color = Color.clear;
                }

                if(StartAnchorPoints != null && StartAnchorPoints.Count > 0)
                {
                    foreach (var anchor in StartAnchorPoints)
                    {
                        if (anchor != null)
                        {
                            Gizmos.DrawSphere(this.transform.position + new Vector3(anchor.AnchorPointLane * laneWidth, anchor.AnchorPointY, anchor.AnchorPointZ), 1f);
                        }
                    }
                }

                if(FinishAnchorPoints != null && FinishAnchorPoints.Count > 0)
                {
                    foreach (var anchor in FinishAnchorPoints)
                    {
                        if (anchor != null)
                        {
                            // A negative Z is placed at Data's ModuleLength, or at 100 without
                            // Data, rather than at the clamped length used for the slab.
                            float anchorZPosition = (anchor.AnchorPointZ < 0) ? moduleLength : anchor.AnchorPointZ;
                            Gizmos.DrawSphere(this.transform.position + new Vector3(anchor.AnchorPointLane * laneWidth, anchor.AnchorPointY, anchorZPosition), 1f);
                        }
                    }
                }
            }
        }
        #endregion // GIZMOS
    }
}

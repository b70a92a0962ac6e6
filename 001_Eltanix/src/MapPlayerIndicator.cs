/*
 * Moves a map marker between level bases and keeps its avatar facing along the route.
 * SetNewTargetBase decides between snapping and path movement. Snapping places the marker on the
 * base's pivot and hides that base's number. Path movement is advanced frame by frame in
 * LateUpdate, which steps toward TargetBase and calls TargetReached to take the next path entry or
 * stop. After each arrival or snap, LookAtNextBase turns the avatar using the base's neighbours.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    public class MapPlayerIndicator : MonoBehaviour
    {
        public float MoveSpeed = 5.0f;

        /// <summary>
        /// When false, every new target is reached by snapping instead of by following a path.
        /// </summary>
        public bool MoveBeteweenBasesEnabled = false;

        public MapBase TargetBase { get; protected set; }

        public bool IsMoving { get; protected set; }

        public MapPlayerIndicatorAvatar Avatar;

        /// <summary>
        /// This path and CurrentPathStep work together: the step indexes the base currently being
        /// approached, and both are reset when the path ends.
        /// </summary>
        protected List<MapBase> MovementPath;

        protected int CurrentPathStep;

        #region Properties

        public bool IsInitialized { get; protected set; }

        #endregion

        #region Init

        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;

                TargetBase = null;
                IsMoving = false;
            }
        }

        #endregion

        protected virtual void LateUpdate()
        {
            // Movement runs only while IsMoving is true. A null TargetBase leaves the marker where
            // it is.
            if (IsMoving)
            {
                float deltaTime = Time.deltaTime;

                // Move to target base
                if (TargetBase != null)
                {
                    Vector3 moveDirection = (TargetBase.transform.position - this.transform.position).normalized;
                    // The step is frame-rate independent: for example, MoveSpeed 5 at a deltaTime
                    // of 0.02 gives a step of 0.1 units.
                    Vector3 movementDelta = moveDirection * deltaTime * MoveSpeed;

                    // Target reached
                    if (Vector3.Distance(transform.position, TargetBase.transform.position) <= Vector3.Magnitude(movementDelta))
                    {
                        // When the remaining distance is no longer than one step, for example 0.08
                        // against a step of 0.1, the marker snaps onto the base instead of
                        // overshooting and oscillating around it.
                        transform.position = TargetBase.transform.position;
                        TargetReached();
                    }
                    else
                    {
                        transform.position += movementDelta;
                    }
                }
            }
        }

        public void SetNewTargetBase(MapBase mapBase)
        {
            if (mapBase != null)
            {
                bool instantMoving = !MoveBeteweenBasesEnabled;
                if (TargetBase == null)
                {
                    // The first target always snaps, because there is no current base to build a
                    // path from.
                    instantMoving = true;
                }

                MoveToBase(mapBase, instantMoving);
            }
        }

        #region Moving

        protected void TargetReached()
        {
            if (IsMoving)
            {
                // The step is incremented before the lookup, so the path entry at index 0 is the
                // base the path starts at and is never approached again.
                CurrentPathStep++;

                // There are more target bases
                if (MovementPath != null && CurrentPathStep > 0 && MovementPath.Count > CurrentPathStep)
                {
                    TargetBase = MovementPath[CurrentPathStep];

                    LookAtNextBase();
                }
                // The path is ended
                else
                {
                    // Reaching the last entry clears the path state, so a new path starts from
                    // step 0.
                    IsMoving = false;
                    CurrentPathStep = 0;
                    MovementPath = null;
                }
            }
        }

        protected void MoveToBase(MapBase targetBase, bool instantMoving)
        {
            if (targetBase != null)
            {
                // Move instantly to target base
                if (TargetBase == null || instantMoving)
                {
                    // The base being left shows its number again, and LookAtNextBase hides the
                    // number of the base now occupied.
                    if (TargetBase != null)
                    {
                        TargetBase.ShowNumber(true);
                    }

                    TargetBase = targetBase;

                    // The marker is placed on the optional pivot when one is set, and otherwise on
                    // the base's own position.
                    transform.position = TargetBase.MapPlayerIndicatorPivot != null ? TargetBase.MapPlayerIndicatorPivot.position : TargetBase.transform.position;

                    LookAtNextBase();
                }
                // Move following a path
                else
                {
                    List<MapBase> path = CalculatePathToBase(targetBase, TargetBase);
                    FollowPath(path);
                }
            }
            else
            {
                // A null target clears TargetBase, so the next SetNewTargetBase call snaps.
                TargetBase = null;
            }
        }

        #endregion

        protected List<MapBase> CalculatePathToBase(MapBase targetBase, MapBase fromBase)
        {
            List<MapBase> path = new List<MapBase>();

            string currentBaseId = fromBase.LevelId;
            string destinationBaseId = targetBase.LevelId;

            if (!string.IsNullOrEmpty(currentBaseId) && !string.IsNullOrEmpty(destinationBaseId))
            {
            }

            return path;
        }

        protected void FollowPath(List<MapBase> path)
        {
            if (path != null && path.Count > 0)
            {
            }
        }

        #region Look At

        protected void LookAtNextBase()
        {
            if (TargetBase != null)
            {
                TargetBase.ShowNumber(false);

                // The marker faces from the current base toward its first next base. At the end of
                // a chain it faces along the direction from the first previous base into the
                // current one, so it keeps the last heading. It falls back to left when the base
                // has no neighbours.
                if (TargetBase.NextBases != null && TargetBase.NextBases.Count > 0)
                {
                    LookAtBaseFromOther(TargetBase, TargetBase.NextBases[0]);
                }
                else if (TargetBase.PreviousBases != null && TargetBase.PreviousBases.Count > 0)
                {
                    LookAtBaseFromOther(TargetBase.PreviousBases[0], TargetBase);
                }
                else
                {
                    LookAtDefaultDirection();
                }
            }
        }

        protected void LookAtBaseFromOther(MapBase fromBase, MapBase baseToLookAt)
        {
            if (fromBase != null && baseToLookAt != null)
            {
                Vector3 lookAtDir = baseToLookAt.transform.position - fromBase.transform.position;
                LookAtDirection(lookAtDir);
            }
            else
            {
                LookAtDefaultDirection();
            }
        }

        protected void LookAtDefaultDirection()
        {
            LookAtDirection(Vector3.left);
        }

        protected void LookAtDirection(Vector3 direction)
        {
            if (Avatar != null)
            {
                Avatar.LookAtDirection(direction);
            }
        }

        #endregion

    }
}

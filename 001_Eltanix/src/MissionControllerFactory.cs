/*
 * Creates mission controllers from prefabs chosen by win-condition type, places them under a
 * container transform, and destroys them again on request. The type-to-prefab table is a
 * serialized list, and the container defaults to this object's transform if it is not assigned.
 */
using System.Collections.Generic;
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class MissionControllerFactory : MonoBehaviour
    {
        /// <summary>
        /// Entries are searched in order and the first one with a matching type wins, so duplicate
        /// types after it are ignored.
        /// </summary>
        public List<MissionControllerData> MissionControllersData;
        public Transform ControllerContainer;

        #region Properties

        public bool IsInitialized { get; protected set; }

        #endregion

        #region Init

        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;

                if (ControllerContainer == null)
                {
                    ControllerContainer = transform;
                }
            }
        }

        #endregion

        public virtual MissionController InstantiateController(Ben10WinConditionType missionType)
        {
            MissionController controller = null;

            MissionController controllerPrefab = GetControllerPrefab(missionType);
            if (controllerPrefab != null)
            {
                controller = Instantiate(controllerPrefab);

                // The container is defaulted here too, so instantiation still works if Init was
                // never called.
                if (ControllerContainer == null)
                {
                    ControllerContainer = transform;
                }

                // Parenting to the container lets ClearControllers find the controller later.
                // Setting the local position to zero puts it at the container's origin.
                controller.transform.SetParent(ControllerContainer);
                controller.transform.localPosition = Vector3.zero;
                // Renaming to the prefab name removes the "(Clone)" suffix that Instantiate adds.
                controller.transform.name = controllerPrefab.name;
            }
            else
            {
                // A type with no table entry returns null, and callers must skip it.
                Debug.LogWarning("[MissionControllerFactory] There is no mission of type: " + missionType);
            }

            return controller;
        }

        public virtual MissionController GetControllerPrefab(Ben10WinConditionType missionType)
        {
            MissionController controllerPrefab = null;

            if (MissionControllersData != null && MissionControllersData.Count > 0)
            {
                foreach (MissionControllerData data in MissionControllersData)
                {
                    if (data != null && data.MissionType == missionType)
                    {
                        controllerPrefab = data.ControllerPrefab;
                        break;
                    }
                }
            }

            return controllerPrefab;
        }

        public virtual void ClearControllers()
        {
            if (ControllerContainer != null)
            {
                int childCount = ControllerContainer.childCount;
                // The loop walks from the last child to the first, so looking up children by index
                // stays valid while they are destroyed.
                for (int i = childCount - 1; i >= 0; i--)
                {
                    Transform child = ControllerContainer.GetChild(i);
                    if (child != null)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }
        }

        [System.Serializable]
        public class MissionControllerData
        {
            public Ben10WinConditionType MissionType;
            public MissionController ControllerPrefab;
        }
    }
}

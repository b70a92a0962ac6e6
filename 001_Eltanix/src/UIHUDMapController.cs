/*
 * Asks the MapManager for the level the indicator points at, looks up the map data holding that
 * level, and keeps one instantiated Map under MapContainer. The map is destroyed and rebuilt only
 * when that map data id differs from CurrentMapDataId; otherwise the same instance is just
 * initialized again, so repeated InitControllers calls are cheap.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Map section of the menu: loads, through the MapManager, the map of the chapter holding the
    /// next level to play and initializes it under MapContainer; the map is replaced only when the
    /// chapter changes.
    /// </summary>
    public class UIHUDMapController : UIBaseController
    {
        public RectTransform BodyContainer;
        public Transform MapContainer;

        public UIHUDMenuController ParentController { get; set; }

        public Map CurrentMap { get; protected set; }

        protected string CurrentMapDataId;

        public override void InitControllers(bool forceLoad = false)
        {
            MapManager mapManager = Ben10GameManager.Instance.MapManager;
            if (mapManager == null)
            {
                return;
            }

            mapManager.Init();
            MapData mapData = mapManager.GetMapDataByLevelId(mapManager.GetIndicatorLevelId());
            if (mapData == null)
            {
                return;
            }

            // A null CurrentMap forces a new instantiation even when the id matches, so a map
            // whose InstantiateMap call returned null is retried on the next call.
            if (CurrentMap == null || CurrentMapDataId != mapData.Id)
            {
                if (CurrentMap != null)
                {
                    Destroy(CurrentMap.gameObject);
                }

                CurrentMap = mapManager.InstantiateMap(mapData);
                CurrentMapDataId = mapData.Id;

                if (CurrentMap != null)
                {
                    // Without a MapContainer, the map goes under this controller's own transform.
                    CurrentMap.transform.SetParent(MapContainer != null ? MapContainer : transform, false);
                }
            }

            if (CurrentMap != null)
            {
                CurrentMap.Init(true);
            }
        }

        public void ShowBody(bool show)
        {
            if (BodyContainer != null)
            {
                BodyContainer.gameObject.SetActive(show);
            }
            else if (MapContainer != null)
            {
                MapContainer.gameObject.SetActive(show);
            }
        }
    }
}

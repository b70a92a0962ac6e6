/*
 * After TimeToShow seconds, instantiates the map with id MapId through the game's map manager.
 */
using UnityEngine;

public class MapTest : MonoBehaviour
{
    public float TimeToShow = 3.0f;
    public string MapId = "0";

    private void Start()
    {
        // Invoke finds the method by its name string, so renaming ShowMap breaks this delayed
        // call.
        Invoke("ShowMap", TimeToShow);
    }

    protected void ShowMap()
    {
        Eltanix.Ben10GameManager.Instance.MapManager.InstantiateMapById(MapId);
    }
}

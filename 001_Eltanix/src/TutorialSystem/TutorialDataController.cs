/*
 * Data controller for tutorials. It names the JSON asset, its "tutorials" tag and the prefab
 * folder, and can rebuild the tutorial data from a Tutorials prefab under Resources. The rebuild
 * collects every Tutorial component beneath that prefab and converts each one with ToData. It keys
 * them by Id in a TutorialListData and passes that to SetNewData before SaveData.
 */
using Eltanix.TutorialSystem;
using ElvaLia;
using UnityEngine;

namespace Eltanix.TutorialSystem
{
public class TutorialDataController : Ben10DataController
{
    #region CONSTANTS

    public const string JSON_ASSET_PATH = "GameData/tutorialsdata";
    public const string PREFABS_BASE_PATH = "Tutorials/";

    #endregion

    protected override string GetDefaultDataAssetPath()
    {
        return JSON_ASSET_PATH;
    }

    protected override string GetJsonTag()
    {
        // Matches TutorialListData.JSON_SECTION_TAG, the key under which that type stores its
        // list.
        return "tutorials";
    }

    protected override string GetDefaultPrefabsPath()
    {
        return PREFABS_BASE_PATH;
    }

    /// <summary>
    /// Populates the data with the tutorials found in the tutorials prefab under Resources.
    /// Then saves the resulting data.
    /// If path is null or empty, uses the default prefabs path.
    /// </summary>
    /// <param name="path">The prefabs path; nothing is loaded if it and the default path are empty.</param>
    public override void LoadAndSaveDataFromPrefabs(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            path = PrefabsPath;
        }

        // path only decides whether anything is loaded; GetPrefab always searches
        // PREFABS_BASE_PATH.
        if (!string.IsNullOrEmpty(path))
        {
            Tutorials tutorialsController = GetPrefab() as Tutorials;
            if (tutorialsController != null)
            {
                Eltanix.TutorialSystem.Tutorial[] tutorials = tutorialsController.GetComponentsInChildren<Eltanix.TutorialSystem.Tutorial>();
                if (tutorials != null && tutorials.Length > 0)
                {
                    System.Collections.Generic.Dictionary<string, TutorialData> dataDict = new System.Collections.Generic.Dictionary<string, TutorialData>();

                    foreach (Eltanix.TutorialSystem.Tutorial aux in tutorials)
                    {
                        // Tutorials without an Id are skipped, and a later tutorial with the same
                        // Id replaces an earlier one.
                        if (aux != null && !string.IsNullOrEmpty(aux.Id))
                        {                            
                            dataDict[aux.Id] = aux.ToData();
                        }
                    }

                    TutorialListData data = new TutorialListData();
                    data.Tutorials = dataDict;

                    SetNewData<TutorialListData>(data);

                    SaveData();
                }
                // Runs even when no tutorials were found, in which case the stored data is left
                // unchanged.
                Resources.UnloadUnusedAssets();
            }
        }
    }

    public override Object GetPrefab()
    {
        Object prefab = null;

        Tutorials[] tutorialsControllers = Resources.LoadAll<Tutorials>(PREFABS_BASE_PATH);
        if (tutorialsControllers != null && tutorialsControllers.Length > 0)
        {
            // Only the first Tutorials component found in the folder is used, and the result is
            // null when there is none.
            prefab = tutorialsControllers[0];
        }

        return prefab;
    }

}
}

/*
 * Serializable record for a UI tutorial: its id, index, text id, level range for showing it, and
 * asset path.
 */
using UnityEngine;

namespace Eltanix
{
#region TUTORIAL DATA
[System.Serializable]
public class UITutorialData
{
    public string                       TutorialId;
    public int                          Index;
    public string                       TextId;
    public int                          MinLevelToShow;
    public int                          MaxLevelToShow;
    public string                       TutorialPath;
}
#endregion
}

using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Creates the UI tutorial windows asked for by the UI controllers. A tutorial prefab is loaded
    /// from Resources at "UI/Tutorials/&lt;id&gt;" unless a TutorialsData entry gives another path;
    /// an entry can also limit the tutorial to a range of unlocked levels.
    /// </summary>
    public class UITutorialManager : Singleton<UITutorialManager>
    {
        public const string DEFAULT_TUTORIALS_PATH = "UI/Tutorials/";

        /// <summary>
        /// Optional per-tutorial settings; tutorials not listed use the default path and show at any level.
        /// </summary>
        public List<UITutorialData> TutorialsData;

        /// <summary>
        /// Where tutorials are created; when empty the first canvas of the scene is used.
        /// </summary>
        public Transform TutorialsParent;

        protected Dictionary<string, UITutorialData> Tutorials;

        public bool IsInitialized { get; protected set; }

        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;
                Tutorials = new Dictionary<string, UITutorialData>();

                if (TutorialsData != null)
                {
                    foreach (UITutorialData data in TutorialsData)
                    {
                        if (data != null && !string.IsNullOrEmpty(data.TutorialId))
                        {
                            Tutorials[data.TutorialId] = data;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Instantiates the tutorial window for the id and returns it, not yet initialized; null when
        /// the id is empty, outside its level range or has no UITutorial prefab.
        /// </summary>
        public virtual UITutorial InstantiateTutorial(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            if (!IsInitialized)
            {
                Init();
            }

            UITutorialData data = null;
            Tutorials.TryGetValue(id, out data);

            if (data != null && !IsInLevelRange(data))
            {
                return null;
            }

            string path = (data != null && !string.IsNullOrEmpty(data.TutorialPath)) ? data.TutorialPath : DEFAULT_TUTORIALS_PATH + id;
            UITutorial prefab = Resources.Load<UITutorial>(path);

            if (prefab == null)
            {
                Debug.LogWarning("[UITutorialManager] There is no tutorial at " + path);
                return null;
            }

            UITutorial tutorial = Instantiate(prefab);
            tutorial.name = id;

            Transform parent = GetTutorialsParent();
            if (parent != null)
            {
                tutorial.transform.SetParent(parent, false);
            }
            tutorial.transform.SetAsLastSibling();
            tutorial.gameObject.SetActive(true);

            return tutorial;
        }

        /// <summary>
        /// A range of 0 means no limit on that side; the level compared is the last unlocked one.
        /// </summary>
        protected virtual bool IsInLevelRange(UITutorialData data)
        {
            int level = Ben10GameManager.Instance.GetLastUnlockedLevel();

            return (data.MinLevelToShow <= 0 || level >= data.MinLevelToShow) &&
                   (data.MaxLevelToShow <= 0 || level <= data.MaxLevelToShow);
        }

        protected virtual Transform GetTutorialsParent()
        {
            if (TutorialsParent != null)
            {
                return TutorialsParent;
            }

            Canvas canvas = FindObjectOfType<Canvas>();
            return canvas != null ? canvas.transform : null;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Shows a story: loads the prefab "Stories/&lt;storyId&gt;", and shows the StoryPages it holds one by
    /// one, in hierarchy order. A prefab with no page is shown as a single page.
    /// </summary>
    public class StoryManager : Singleton<StoryManager>
    {
        public const string STORIES_PATH = "Stories/";

        public bool IsInitialized { get; protected set; }

        public string CurrentStoryId { get; protected set; }

        protected GameObject CurrentStory;
        protected List<StoryPage> Pages;
        protected int CurrentPageIndex;

        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;
                ClearStory();
            }
        }

        /// <summary>
        /// Replaces any story on screen with the one given and shows its first page.
        /// </summary>
        public virtual void ShowStory(string storyId)
        {
            ClearStory();

            CurrentStoryId = storyId;
            GameObject prefab = Resources.Load<GameObject>(STORIES_PATH + storyId);

            if (prefab != null)
            {
                CurrentStory = Instantiate(prefab);
            }
            else
            {
                Debug.LogError("[StoryManager] There is no story " + storyId);
                CurrentStory = new GameObject(storyId);
            }
            CurrentStory.SetActive(true);

            Pages = new List<StoryPage>(CurrentStory.GetComponentsInChildren<StoryPage>(true));
            if (Pages.Count == 0)
            {
                Pages.Add(CurrentStory.AddComponent<StoryPage>());
            }

            for (int i = 0; i < Pages.Count; i++)
            {
                Pages[i].IsLastPage = i == Pages.Count - 1;
                if (Pages[i].gameObject != CurrentStory)
                {
                    Pages[i].gameObject.SetActive(false);
                }
            }

            CurrentPageIndex = 0;
            Pages[0].Show(HandleOnPageFinished);
        }

        protected virtual void HandleOnPageFinished(StoryPage page)
        {
            CurrentPageIndex++;
            if (Pages != null && CurrentPageIndex < Pages.Count)
            {
                Pages[CurrentPageIndex].Show(HandleOnPageFinished);
            }
        }

        protected virtual void ClearStory()
        {
            if (CurrentStory != null)
            {
                Destroy(CurrentStory);
            }

            CurrentStory = null;
            Pages = null;
            CurrentStoryId = null;
        }
    }
}

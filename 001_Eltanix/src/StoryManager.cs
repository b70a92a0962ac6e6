/*
 * ShowStory removes any previous instance, builds the page list, hides every page and flags the
 * last one, then shows page 0 with HandleOnPageFinished as its callback. Each finished page calls
 * back, which advances CurrentPageIndex and shows the next page, so pages chain from one callback
 * to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Shows a story: loads the prefab "Stories/&lt;storyId&gt;", and shows the StoryPages it holds one by
    /// one, in hierarchy order.
    /// </summary>
    public class StoryManager : Singleton<StoryManager>
    {
        public const string STORIES_PATH = "Stories/";

        public bool IsInitialized { get; protected set; }

        public string CurrentStoryId { get; protected set; }

        protected GameObject CurrentStory;
        protected List<StoryPage> Pages;
        protected int CurrentPageIndex;

        /// <summary>
        /// Without forceInit, a repeat call leaves the current story alone; forcing it destroys the
        /// story.
        /// </summary>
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
            CurrentStory = Instantiate(Resources.Load<GameObject>(STORIES_PATH + storyId));
            CurrentStory.SetActive(true);

            Pages = new List<StoryPage>(CurrentStory.GetComponentsInChildren<StoryPage>(true));
            for (int i = 0; i < Pages.Count; i++)
            {
                // Only the final index is flagged. With 3 pages, only Pages[2] is flagged, and
                // StoryPage leaves that page visible and raises OnPageFinished from it.
                Pages[i].IsLastPage = i == Pages.Count - 1;
                Pages[i].gameObject.SetActive(false);
            }

            CurrentPageIndex = 0;
            Pages[0].Show(HandleOnPageFinished);
        }

        protected virtual void HandleOnPageFinished(StoryPage page)
        {
            CurrentPageIndex++;
            // After the last page the index passes Count and nothing more is shown, but the story
            // stays instantiated until ClearStory runs. A callback that arrives after ClearStory
            // finds Pages null and stops.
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

/*
 * Base for the window and widget controllers below. Init runs the subclass's InitControllers and a
 * tutorial check once, or again when forced. OnEnable and OnDisable call the BindEvents and
 * UnBindEvents hooks, so subclasses hold subscriptions only while active. Tutorial completion is
 * stored in PlayerPrefs under UITutorialsID.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public abstract class UIBaseController : AnimatorCallbackReceiver, IUIController
    {
        /// <summary>
        /// Also serves as the PlayerPrefs key for the tutorial flag; a null or empty value means no
        /// tutorial is checked.
        /// </summary>
        public string UITutorialsID;

        public bool IsInitialized
        {
            get;
            protected set;
        }

        public UIControllerData Data
        {
            get;
            set;
        }

        public virtual void Init(bool forceLoad = false)
        {
            if (!IsInitialized || forceLoad)
            {
                // Set before InitControllers runs, so a nested Init call made from inside a
                // subclass's InitControllers is skipped unless it is forced.
                IsInitialized = true;

                InitControllers(forceLoad);

                CheckForTutorials();
            }
        }

        protected virtual void OnEnable()
        {
            BindEvents();
        }

        protected virtual void OnDisable()
        {
            UnBindEvents();
        }

        public virtual void BindEvents()
        {

        }

        public virtual void UnBindEvents()
        {

        }

        public virtual void PlaySoundEffect(AudioClip soundClip)
        {
            if (soundClip != null && Singleton<GameManager>.Instance.SoundManager != null)
            {
                Singleton<GameManager>.Instance.SoundManager.PlaySound(soundClip);
            }
        }

        public virtual bool CheckForTutorials()
        {
            bool isTutorialActive = false;

            if (!string.IsNullOrEmpty(UITutorialsID))
            {
                int isCompleted = PlayerPrefs.GetInt(UITutorialsID, 0);

                // A missing key reads as 0, so the tutorial keeps being offered until the flag is
                // written as 1.
                if (isCompleted == 0)
                {
                    UITutorial tutorial = Ben10GameManager.Instance.UITutorialsManager.InstantiateTutorial(UITutorialsID);

                    if(tutorial != null)
                    {
                        tutorial.Init(true);
                        // The flag is written only when a tutorial was actually created, so a null
                        // result is tried again on the next Init.
                        PlayerPrefs.SetInt(UITutorialsID, 1);
                    }
                }
            }

            return isTutorialActive;
        }

        public abstract void InitControllers(bool forceLoad = false);
    }
}

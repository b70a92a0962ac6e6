using Eltanix.TutorialSystem;
using ElvaLia;
using UnityEngine;

namespace Eltanix.TutorialSystem
{
    /// <summary>
    /// <c>TutorialManager</c>
    /// </summary>
    public class TutorialManager : Singleton<TutorialManager>
    {
        #region CONSTANTS

        public const string JSON_SECTION_TAG = "tutorials";
        public const string TUTORIAL_PATH = "Tutorials/";
        public const string TUTORIAL_GAME_UI_PATH = "UI/PopUps/UI_GameHUD_Tutorial";

        #endregion

        #region PROTECTED_MEMBERS

        protected DataManager       DataManager;

        #endregion

        #region PUBLIC_MEMBERS

        public TutorialData ActualTutorialData;
        public TutorialListData Tutorials { get; protected set; }
        public GameTutorialEvent ActualTutorial;

        #endregion

        protected bool IsInitialized;

        #region METHODS

        /// <summary>
        /// Initializes the manager.
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> forces to load.</param>
        public virtual void Init(bool forceLoad = false)
        {
            // A repeat call does nothing once loading has succeeded, unless forceLoad is set.
            if (!IsInitialized || forceLoad)
            {
                this.DataManager = GameManager.Instance.DataManager;
                // A null result leaves IsInitialized false, so the next Init tries to load again.
                if (LoadAllTutorials(forceLoad) != null)
                {

                    IsInitialized = true;
                }
            }
        }

        /// <summary>
        /// Loads the all tutorials.
        /// </summary>
        /// <returns>The all tutorials.</returns>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        protected virtual TutorialListData LoadAllTutorials(bool forceLoad = false)
        {
            // Tutorials starts as an empty list so that it stays non-null when no data is
            // available.
            if (Tutorials == null || forceLoad)
            {
                Tutorials = new TutorialListData();

                string jsonData = null;

                if (DataManager != null)
                {
                    DataManager.Init();
                    DataController dataController = DataManager.GetDataController(DataController.DataControllerType.TutorialData);
                    if (dataController != null)
                    {
                        jsonData = dataController.Data;
                    }
                }

                if (!string.IsNullOrEmpty(jsonData))
                {
                    // This can set Tutorials to null when the JSON holds no tutorial list.
                    Tutorials = Tutorials.Deserialize(jsonData);
                }
            }

            return Tutorials;
        }

        public virtual TutorialData GetTutorial(string Id)
        {
            TutorialData data = null;

            if (Tutorials != null && Tutorials.Tutorials != null && !string.IsNullOrEmpty(Id) && Tutorials.Tutorials.ContainsKey(Id))
            {
                data = Tutorials.Tutorials[Id];
            }

            return data;
        }

        /// <summary>
        /// Loads the tutorial data from the JSON and instantiate it.
        /// </summary>
        /// <param name="id"></param>
        public virtual void LoadTutorial(string id)
        {
            // IsTutorialPassed treats an id that is unknown or empty as passed, so nothing is
            // shown here.
            if (!IsTutorialPassed(id))
            {
                ActualTutorialData = GetTutorial(id);
                // Player input is turned off while the pop-up is shown. Tutorial events turn it
                // back on, as after a transformation.
                GameManager.Instance.PlayerManager.PlayerController.DisableListenEvent();
                UIManager tutorialGO = Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.Tutorial, true);
                ActualTutorial = tutorialGO.GetComponent<GameTutorialEvent>();
            }
        }

        /// <summary>
        /// Loads the actual tutorial data next step.
        /// </summary>
        public virtual void NextTutorialStep()
        {
            ActualTutorial.NextStep();
            
        }
        /// <summary>
        /// Close the tutorial in game
        /// </summary>
        public virtual void EndTutorial()
        {
            // Unpauses the game after closing, because steps may pause it.
            ActualTutorial.ClosePopUp( false );
            Ben10GameManager.Instance.PauseGame( false );
        }


        public virtual bool IsTutorialPassed( string id )
        {
            TutorialData data = GetTutorial( id );
            bool isPassed = data == null || data.IsPassed;
            return isPassed;
        }


        #endregion
    }
}

/*
 * Drives scene changes as a state machine that persists across scene loads. SwitchScene stores the
 * target scene, the game mode to start and its initial data, then starts a coroutine that calls
 * the update method for the current SceneState every 0.3 seconds. The states are Reset, Preload
 * (start the cached loading screen and the async load), Load (report progress), Unload (free
 * unused assets and request the game mode), Postload (commit the new scene and raise
 * OnSceneLoaded), Ready (stop the screen and raise OnLoadingScreenFinished) and Run, which ends
 * the loop. When a game mode is requested, Unload is left only through HandleOnGameModeStarted.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Collections;
using ElvaLia;

namespace Eltanix
{
    public class Ben10LoadingManager : Singleton<Ben10LoadingManager>
    {
        #region Constants

        protected const string LOADING_PREFAB_RESOURCES_PATH = "UI/Loading/UI_Loading";

        #endregion
        #region Events

        /// <summary>
        /// Raised in Postload with the new build index, after CurrentScene has been updated.
        /// </summary>
        public static Action<int> OnSceneLoaded;
        /// <summary>
        /// Raised in Ready with the new scene index first and the scene that was current before the
        /// switch second.
        /// </summary>
        public static event Action<int, int> OnLoadingScreenFinished;

        #endregion

        #region Fields
        private int NextScene;
        private AsyncOperation ResourceUnloadTask;
        private AsyncOperation SceneLoadTask;
        private Coroutine UpdateRoutine;
        public SceneStateEnum SceneState;
        public bool isEnabled;

        /// <summary>
        /// Indexed by (int)SceneState, so the order of the array built in Awake has to follow the
        /// numeric order of SceneStateEnum.
        /// </summary>
        private UpdateDelegate[] UpdateDelegates;
        /// <summary>
        /// -1 means the scene is not yet known; ReloadScene reads the active scene in that case.
        /// </summary>
        private int CurrentScene = -1;
        private int PreviousScene = -1;

        private UILoadingScreenController CurrentLoadingScreen;
        private UILoadingScreenController CacheLoadingScreen;

        /// <summary>
        /// Holds a Ben10GameModeType value; None means the load finishes without starting any mode.
        /// </summary>
        protected int GameModeToStart = 0;
        protected GameModeInitialData GameModeInitialData;

        /// <summary>
        /// Stops the same game mode from being requested from Ben10GameManager on every tick spent
        /// in Unload.
        /// </summary>
        protected bool WaitingToGameMode = false;

        #endregion

        #region Init
        public virtual void Init()
        {
        }
        #endregion

        #region Unity Methods

        /// <summary>
        /// Subscribes to game mode events, keeps this object across loads and records the starting
        /// scene as both current and next, so a SwitchScene to that index is ignored unless forced.
        /// The loading screen is created here once and reused for every switch.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            GameMode.OnGameModeStarted += HandleOnGameModeStarted;
            GameMode.OnGameModeFinished += HandleOnGameModeFinished;

            GameObject.DontDestroyOnLoad(this.gameObject);

            UpdateDelegates = new UpdateDelegate[]{
                UpdateSceneReset,
                UpdateScenePreload,
                UpdateSceneLoad,
                UpdateSceneUnload,
                UpdateScenePostload,
                UpdateSceneReady,
                UpdateSceneRun
            };


            NextScene = SceneManager.GetActiveScene().buildIndex;
            CurrentScene = NextScene;

            SceneState = SceneStateEnum.Reset;
            CacheScreen();
        }

        /// <summary>
        /// Unsubscribes from the static events so they stop referring to this destroyed instance,
        /// and ends the update loop.
        /// </summary>
        public override void OnDestroy()
        {
            GameMode.OnGameModeStarted -= HandleOnGameModeStarted;
            GameMode.OnGameModeFinished -= HandleOnGameModeFinished;

            isEnabled = false;

            if (UpdateDelegates != null)
            {
                for (int i = 0, iMax = UpdateDelegates.Length; i < iMax; i++)
                {
                    UpdateDelegates[i] = null;
                }
                UpdateDelegates = null;
            }

            base.OnDestroy();
        }


        protected void OnDisable()
        {

        }
        protected void OnEnable()
        {

        }

        protected void Start()
        {

        }
        /// <summary>
        /// Checks isEnabled only between ticks, so clearing it ends the loop after the current 0.3
        /// second wait.
        /// </summary>
        protected IEnumerator UpdateCoroutine()
        {
            while (isEnabled)
            {
                if (UpdateDelegates[(int)SceneState] != null)
                {
                    UpdateDelegates[(int)SceneState].Invoke();
                }
				yield return new WaitForSeconds(0.3f);
            }
            yield return null;
        }
        #endregion

        #region Custom Methods

        /// <summary>
        /// Forces a reload of the current scene. With no game mode given, it restarts the mode that
        /// is running now; for example, a reload during gameplay comes back in gameplay.
        /// </summary>
        public void ReloadScene(int gameModeToStart = (int) Ben10GameModeType.None, int sectionToOpen = (int)MenuSection.None, int popUpToOpen = (int)Ben10PopUpType.None, string levelToInit = null)
        {
            if (CurrentScene < 0)
            {
                CurrentScene = SceneManager.GetActiveScene().buildIndex;
            }

            if (gameModeToStart == (int)Ben10GameModeType.None)
            {
                if (Ben10GameManager.Instance.CurrentGameMode != null)
                {
                    gameModeToStart = Ben10GameManager.Instance.CurrentGameMode.GameModeType;
                }
            }

            SwitchScene(CurrentScene, true, gameModeToStart, sectionToOpen, popUpToOpen, levelToInit);
        }
        public void SwitchScene(int nextScene, bool forceLoad = false, int gameModeToStart = (int)Ben10GameModeType.None, int sectionToOpen = (int)MenuSection.None, int popUpToOpen = (int)Ben10PopUpType.None, string levelToInit = null)
        {
            // A request for the current scene is ignored unless forceLoad is set. Any running loop
            // is stopped before a new one starts, so two loads never tick at the same time.
            if (CurrentScene != nextScene || forceLoad)
            {
                SceneState = SceneStateEnum.Reset;
                WaitingToGameMode = false;
                GameModeToStart = gameModeToStart;
                GameModeInitialData = new GameModeInitialData(sectionToOpen, popUpToOpen, levelToInit);
                isEnabled = true;
                if (UpdateRoutine != null)
                {
                    StopCoroutine(UpdateRoutine);
                }
                UpdateRoutine = StartCoroutine(UpdateCoroutine());
                NextScene = nextScene;
                PreviousScene = CurrentScene;
            }
        }

        public int GetCurrentScene()
        {
            return CurrentScene;
        }
        #endregion

        #region Update Methods

        /// <summary>
        /// Clearing CurrentLoadingScreen here is what lets Preload start the next load.
        /// </summary>
        private void UpdateSceneReset()
        {
            CurrentLoadingScreen = null;
            System.GC.Collect();
            SceneState = SceneStateEnum.Preload;
        }
        /// <summary>
        /// The async load starts whether or not a loading screen exists; only the progress display
        /// depends on one.
        /// </summary>
        private void UpdateScenePreload()
        {
            if (CurrentLoadingScreen == null)
            {
                CurrentLoadingScreen = CacheLoadingScreen;
                if (CurrentLoadingScreen != null)
                {
                    CurrentLoadingScreen.StartLoading();
                    SceneLoadTask = SceneManager.LoadSceneAsync(NextScene);
                    SceneState = SceneStateEnum.Load;
                }
                else
                {
                    SceneLoadTask = SceneManager.LoadSceneAsync(NextScene);
                    SceneState = SceneStateEnum.Load;
                }
            }
        }
        /// <summary>
        /// AsyncOperation.progress rises from 0 toward 1, for example 0.45 when about half loaded,
        /// and is passed to the loading screen each tick.
        /// </summary>
        private void UpdateSceneLoad()
        {
            if (SceneLoadTask.isDone)
            {
                Debug.Log("loading DONE");
                SceneState = SceneStateEnum.Unload;
            }
            else
            {

                if (CurrentLoadingScreen != null)
                {
                    CurrentLoadingScreen.UpdateLoadingState(SceneLoadTask.progress);
                }
                Debug.Log("loading....");
            }
        }
        /// <summary>
        /// Takes at least two ticks: one to start Resources.UnloadUnusedAssets and one or more to
        /// see it finish. Gameplay is started through TapToRun and other modes through
        /// ChangeGameMode; with no mode, the machine goes straight to Postload.
        /// </summary>
        private void UpdateSceneUnload()
        {
            if (ResourceUnloadTask == null)
            {
                ResourceUnloadTask = Resources.UnloadUnusedAssets();
            }
            else
            {
                if (ResourceUnloadTask.isDone)
                {
                    ResourceUnloadTask = null;
                    if(GameModeToStart != (int)Ben10GameModeType.None)
                    {
                        if(GameModeToStart == (int)Ben10GameModeType.Gameplay)
                        {
                            Ben10GameManager.Instance.TapToRun(GameModeInitialData);
                        }
                        else if (!WaitingToGameMode)
                        {
                            WaitingToGameMode = true;
                            Ben10GameManager.Instance.ChangeGameMode(GameModeToStart, GameModeInitialData); ;
                        }
                    }
                    else
                    {
                        SceneState = SceneStateEnum.Postload;
                    }

                }
            }
        }

        public void RaiseOnSceneLoaded()
        {
            if (OnSceneLoaded != null)
            {
                OnSceneLoaded(CurrentScene);
            }
        }

        /// <summary>
        /// Commits NextScene as CurrentScene before raising OnSceneLoaded, so listeners and
        /// GetCurrentScene see the new index.
        /// </summary>
        private void UpdateScenePostload()
        {
            SceneState = SceneStateEnum.Ready;
            //clean game mode to start, so it wont start again when is not needed
            GameModeToStart = (int)Ben10GameModeType.None;
            CurrentScene = NextScene;
            RaiseOnSceneLoaded();
        }
        /// <summary>
        /// Collects garbage once the new scene is up, then notifies listeners with the new and
        /// previous scene indexes.
        /// </summary>
        private void UpdateSceneReady()
        {
            if (CurrentLoadingScreen != null)
            {
                CurrentLoadingScreen.Stop();
            }
            System.GC.Collect();

            if (OnLoadingScreenFinished != null)
            {
                OnLoadingScreenFinished(CurrentScene, PreviousScene);
            }

            SceneState = SceneStateEnum.Run;
        }

        /// <summary>
        /// Ends the loop; Reset is chosen again only if the target scene no longer matches the
        /// scene committed in Postload.
        /// </summary>
        private void UpdateSceneRun()
        {
            if(CurrentScene != NextScene)
            {
                SceneState = SceneStateEnum.Reset;
            }
            isEnabled = false;
            StopCoroutine(UpdateCoroutine());
        }

        /// <summary>
        /// Loads the loading screen prefab from Resources, instantiates a copy of its controller
        /// and keeps it inactive until a load uses it.
        /// </summary>
        private void CacheScreen()
        {
            GameObject loadingScreen = (GameObject)Resources.Load(LOADING_PREFAB_RESOURCES_PATH);
            UILoadingScreenController loadingController = ((UILoadingScreenController)GameObject.Instantiate(loadingScreen.GetComponent<UILoadingScreenController>()));
            loadingController.gameObject.SetActive(false);
            CacheLoadingScreen = loadingController;
        }



        #endregion

        #region Event Handlers

        /// <summary>
        /// Moves Unload on to Postload only when a mode was requested, the started mode has that
        /// type and the machine is still in Unload. Any other game mode start leaves the state
        /// unchanged.
        /// </summary>
        protected virtual void HandleOnGameModeStarted(GameMode gameMode)
        {
            if (gameMode != null)
            {
                if(GameModeToStart != (int)Ben10GameModeType.None && gameMode.GameModeType == GameModeToStart && SceneState == SceneStateEnum.Unload)
                {
                    Debug.LogError("[Ben10LoadingManager] GameModeStarted: " + (Ben10GameModeType)GameModeToStart);
                    SceneState = SceneStateEnum.Postload;
                }
            }
        }

        protected virtual void HandleOnGameModeFinished(GameMode gameMode)
        {

        }

        #endregion

        #region UpdateDelegate

        private delegate void UpdateDelegate();
        #endregion
    }
}

using System.Collections.Generic;
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Sends the game's analytics events (launch, level played, menu opened) to the analytics
    /// service, once for each provider (Ben10AnalyticControllerType) the remote config enables in
    /// app_config.third_party. With no config loaded no provider is enabled and nothing is sent.
    /// </summary>
    public class Ben10AnalyticsManager : Singleton<Ben10AnalyticsManager>
    {
        #region Events ids

        public const string EVENT_GAME_LAUNCH = "game_launch";
        public const string EVENT_GAME_PLAY = "game_play";
        public const string EVENT_GAME_MENU = "game_menu";

        public const string PARAM_PROVIDER = "provider";
        public const string PARAM_LEVEL = "level";
        public const string PARAM_LANGUAGE = "language";
        public const string PARAM_GAME_MODE = "game_mode";

        #endregion

        public bool IsInitialized { get; protected set; }

        /// <summary>
        /// Providers enabled by the remote config, read on every Init.
        /// </summary>
        public List<Ben10AnalyticControllerType> EnabledControllers { get; protected set; }

        /// <summary>
        /// Re-reads the enabled providers; called by every game mode start, after the config has loaded.
        /// </summary>
        public virtual void Init()
        {
            EnabledControllers = new List<Ben10AnalyticControllerType>();

            Ben10ConfigManager configManager = Ben10ConfigManager.Instance;
            if (configManager != null && configManager.AppConfig != null && configManager.AppConfig.ThirdParty != null)
            {
                Ben10ConfigManager.ThirdPartyConfigData thirdParty = configManager.AppConfig.ThirdParty;
                if (thirdParty.AdobeMarketingEnabled)
                {
                    EnabledControllers.Add(Ben10AnalyticControllerType.AdobeCloudMarketing);
                }
                if (thirdParty.ComscoreEnabled)
                {
                    EnabledControllers.Add(Ben10AnalyticControllerType.Comscore);
                }
                if (thirdParty.UpsightEnabled)
                {
                    EnabledControllers.Add(Ben10AnalyticControllerType.Upsight);
                }
            }

            IsInitialized = true;
        }

        public virtual void TrackGameLaunch()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            Ben10LanguageManager languageManager = Ben10GameManager.Instance.LanguageManager;
            parameters[PARAM_LANGUAGE] = languageManager != null ? languageManager.CurrentLanguage.ToString() : string.Empty;
            Track(EVENT_GAME_LAUNCH, parameters);
        }

        public virtual void TrackGamePlay()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters[PARAM_LEVEL] = Ben10GameManager.Instance.GetCurrentLevelId();
            Track(EVENT_GAME_PLAY, parameters);
        }

        public virtual void TrackGameMenu()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            GameMode gameMode = Ben10GameManager.Instance.CurrentGameMode;
            parameters[PARAM_GAME_MODE] = gameMode != null ? ((Ben10GameModeType)gameMode.GameModeType).ToString() : Ben10GameModeType.None.ToString();
            Track(EVENT_GAME_MENU, parameters);
        }

        /// <summary>
        /// Hands the event to the analytics service once per enabled provider, tagged with its name.
        /// </summary>
        protected virtual void Track(string eventId, Dictionary<string, object> parameters)
        {
            if (!IsInitialized)
            {
                Init();
            }

            foreach (Ben10AnalyticControllerType controller in EnabledControllers)
            {
                Dictionary<string, object> providerParameters = new Dictionary<string, object>(parameters);
                providerParameters[PARAM_PROVIDER] = controller.ToString();
                Analytics.AnalyticsService.Track(eventId, providerParameters);
            }
        }
    }
}

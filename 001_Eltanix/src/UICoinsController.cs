using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Shows the player's soft coins in a Text. The value is read again on Init and every frame, and
    /// the text is only rewritten when it changes (purchases, rewards, lives bought...).
    /// </summary>
    public class UICoinsController : UIBaseController
    {
        public Text ValueText;

        protected float CurrentValue = -1f;

        public override void InitControllers(bool forceLoad = false)
        {
            CurrentValue = -1f;
            UpdateValue();
        }

        protected virtual void Update()
        {
            if (IsInitialized)
            {
                UpdateValue();
            }
        }

        public virtual void UpdateValue()
        {
            float newValue = GetValue();

            if (ValueText != null && newValue != CurrentValue)
            {
                CurrentValue = newValue;
                ValueText.text = Mathf.FloorToInt(newValue).ToString();
            }
        }

        /// <summary>
        /// The shown amount: during a run the run's coins (banked only at level complete), else the
        /// saved soft coins; 0 while the player data is not loaded.
        /// </summary>
        protected virtual float GetValue()
        {
            Ben10GameManager manager = Ben10GameManager.Instance;
            if (!manager.IsGameFinished && manager.CurrentGameMode != null && manager.CurrentGameMode == manager.CurrentGameplayGameMode && manager.ScoreManager != null)
            {
                return manager.ScoreManager.Coins;
            }
            PlayerData player = GetPlayer();
            return player != null ? player.SoftCoins : 0f;
        }

        protected PlayerData GetPlayer()
        {
            Ben10PlayerManager playerManager = Ben10GameManager.Instance.Ben10PlayerManager;
            return playerManager != null ? playerManager.Player : null;
        }
    }
}

/*
 * Score label. It finds a score manager, first from the game manager and then by searching the
 * scene. It rewrites the text with the manager's formatted score only when the numeric score
 * differs from the last value shown.
 */
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    public class UIScoreController : UIBaseController
    {
        public Text ScoreText;

        public UIScoreMultiplierController Multiplier;

        protected ScoreManager ScoreManager;

        protected float CurrentValue = 0.0f;

        public override void Init(bool forceLoad = false)
        {
            if (ScoreManager == null)
            {
                ScoreManager = Ben10GameManager.Instance.ScoreManager;

                if (ScoreManager == null)
                {
                    ScoreManager = GameObject.FindObjectOfType<ScoreManager>();
                }
            }

            // -1 marks that nothing has been shown yet, so the next UpdateValue writes the label
            // unless the score is exactly -1.
            CurrentValue = -1;
            UpdateValue();

            base.Init(forceLoad);
        }

        public override void InitControllers(bool forceLoad = false)
        {
            UpdateValue();
        }

        public virtual void UpdateValue()
        {
            float newValue = 0;

            if (ScoreManager != null)
            {
                newValue = ScoreManager.Score;
            }

            // Skipping unchanged scores spares callers that run every frame from rebuilding the
            // string.
            if (ScoreText != null && ScoreManager != null && CurrentValue != newValue)
            {
                CurrentValue = newValue;
                ScoreText.text = ScoreManager.GetUIScore();
            }
        }
    }
}

/*
 * Keeps a HUD text showing the current score multiplier as a percentage, updated after each frame,
 * and forwards sound clips to the game's sound manager. The score manager is found in the scene
 * when the component is enabled.
 */
using System;
using UnityEngine;
using ScoreManager = ElvaLia.ScoreManager;
using GameManager = ElvaLia.GameManager;
using Slider = UnityEngine.UI.Slider;

namespace Eltanix
{
    public class HUDManager : MonoBehaviour
    {
        public UnityEngine.UI.Text MultiplierText;

        protected ScoreManager ScoreManager;

        public void OnEnable()
        {
            // Searches the scene only when no score manager is set yet, so a later enable keeps
            // the earlier one.
            if ( this.ScoreManager == null )
            {
                this.ScoreManager = UnityEngine.Object.FindObjectOfType<ScoreManager>();
            }
        }

        public void PauseButton()
        {
        }

        protected void LateUpdate()
        {
            if (MultiplierText != null)
            {
                // The raw multiplier is scaled to a percentage, e.g. 1.5 is shown as "150%".
                MultiplierText.text = ( this.ScoreManager.GetRealScoreMultiplier() * 100.0f ) + "%";
            }
        }

        public void PlayeSoundEffect(AudioClip clip)
        {
            if (GameManager.Instance.SoundManager != null && clip != null)
            {
                GameManager.Instance.SoundManager.PlaySound(clip);
            }
        }
    }
}

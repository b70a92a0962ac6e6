using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Portrait of an alien with its experience bar (ExperienceBar.fillAmount = exp / exp to next
    /// level) and a "ready to upgrade" mark shown when the bar is full. FillExperienceBar animates the
    /// bar from before to after the experience just gained, at FillSpeed bar-widths per second.
    /// </summary>
    public class UIAlienAvatar : UIBaseController
    {
        public Image Avatar;
        public Image ExperienceBar;
        public GameObject ExperienceCompletedMark;
        public float FillSpeed = 0.5f;

        public CharacterLevelData CharacterLevelData { get; set; }
        public PlayerCharacterLevelData PlayerCharacterLevelData { get; set; }

        /// <summary>
        /// True while the bar is animating towards TargetFill.
        /// </summary>
        public bool StartToFill;

        protected float CurrentFill;
        protected float TargetFill;

        public override void InitControllers(bool forceLoad = false)
        {
            CheckExperienceCompleted(0f);
        }

        public virtual void SetSprite(Sprite sprite)
        {
            if (Avatar != null && sprite != null)
            {
                Avatar.sprite = sprite;
            }
        }

        /// <summary>
        /// Shows, without animation, the bar as it was before gainedExperience was added.
        /// </summary>
        public virtual void CheckExperienceCompleted(float gainedExperience)
        {
            StartToFill = false;
            CurrentFill = GetFill(GetExperience() - gainedExperience);
            TargetFill = CurrentFill;
            ShowFill(CurrentFill);
        }

        /// <summary>
        /// Animates the bar from its state before gainedExperience up to the current experience.
        /// </summary>
        public virtual void FillExperienceBar(float gainedExperience)
        {
            CurrentFill = GetFill(GetExperience() - gainedExperience);
            TargetFill = GetFill(GetExperience());
            ShowFill(CurrentFill);
            StartToFill = true;
        }

        protected virtual void Update()
        {
            if (StartToFill)
            {
                CurrentFill = Mathf.MoveTowards(CurrentFill, TargetFill, FillSpeed * Time.deltaTime);
                ShowFill(CurrentFill);

                if (CurrentFill >= TargetFill)
                {
                    StartToFill = false;
                }
            }
        }

        protected virtual void ShowFill(float fill)
        {
            if (ExperienceBar != null)
            {
                ExperienceBar.fillAmount = fill;
            }
            if (ExperienceCompletedMark != null)
            {
                ExperienceCompletedMark.SetActive(fill >= 1f);
            }
        }

        /// <summary>
        /// Share of the next level reached with this experience, 0..1; a level needing no experience is full.
        /// </summary>
        protected float GetFill(float experience)
        {
            float needed = GetExperienceToNextLevel();
            return needed > 0f ? Mathf.Clamp01(experience / needed) : 1f;
        }

        protected virtual float GetExperience()
        {
            return PlayerCharacterLevelData != null ? PlayerCharacterLevelData.Exp : 0f;
        }

        protected virtual float GetExperienceToNextLevel()
        {
            return CharacterLevelData != null ? CharacterLevelData.ExpToNextLevel : 0f;
        }
    }
}

/*
 * Shows the experience earned at the end of a level. Init loads the score of each team character
 * plus the "Eltanix" entry, converts each score at the per-character rate and adds it to the
 * character or Omnitrix managers, then writes one result row per entry. InitControllers converts
 * the overall level score at the coarser rate, grants that amount as hard coins and stores it in
 * ExpToAdd. Once FillBar is called, Update animates the bar one unit at a time and counts Result
 * up. The Experience dictionary, ExpToAdd and TotalExperience are the state shared between these
 * steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIExperienceController : UIBaseController
    {
        /// <summary>
        /// Overall score per unit of experience: a score of 2500 gives 2, and any positive score
        /// below 1000 still gives 1.
        /// </summary>
        public const int EXP_X_SCORE = 1000;
        /// <summary>
        /// Per-character score per unit, used by GetAlienExperienceByScore: a score of 250 gives 2.
        /// </summary>
        public const int EXP_X_SCORE_ALIEN = 100;
        public List<UIExperienceElement> ExperienceElements;
        public RectTransform ExperienceElementsParent;
        public Text Result;
        public Image ExperienceBar;

        /// <summary>
        /// Units still to animate; set in InitControllers and counted down by Update.
        /// </summary>
        protected int ExpToAdd = 0;
        /// <summary>
        /// Units already animated, shown in Result as "+N".
        /// </summary>
        protected float TotalExperience = 0f;
        /// <summary>
        /// Set by FillBar and cleared by Update once ExpToAdd reaches zero.
        /// </summary>
        protected bool AddExperience = false;
        /// <summary>
        /// Maps a character id to its score, plus the "Eltanix" key; filled by LoadExperienceData.
        /// </summary>
        protected Dictionary<string, float> Experience;

        #region Initialization Methods

        /// <summary>
        /// Without forceLoad, a second call does nothing, so experience is added to the managers
        /// only once per controller; a forced call reloads the scores and adds them again. The bar
        /// is reset to empty after initialization.
        /// </summary>
        public override void Init(bool forceLoad = false)
        {
            if (!IsInitialized || forceLoad)
            {
                LoadExperienceData();
                ApplyExperience();
                InstantiateExperienceElements();
                base.Init(forceLoad);
                if (ExperienceBar != null)
                {
                    ExperienceBar.fillAmount = 0f;
                }
            }
        }

        public override void InitControllers(bool forceLoad = false)
        {
            if (ExperienceElements != null)
            {
                foreach (UIExperienceElement element in ExperienceElements)
                {
                    if (element != null)
                    {
                        element.Init(false);
                    }
                }
            }

            if (Result != null)
            {
                TotalExperience = 0f;
                Result.text = "+" + TotalExperience.ToString();
            }

            if (ExperienceBar != null)
            {
                // The score is truncated to an int before conversion, so 3700 gives 3 units. Those
                // units are granted as hard coins at once and then animated by Update, and both
                // steps happen only when a bar is assigned.
                ExpToAdd = GetExperienceByScore((int)Ben10GameManager.Instance.Ben10ScoreManager.Score);
                Ben10GameManager.Instance.Ben10PlayerManager.AddHardCoins(ExpToAdd);
            }
        }
        #endregion

        #region Updates

        /// <summary>
        /// fillAmount grows by deltaTime, so each unit takes about one second: an ExpToAdd of 3
        /// finishes in roughly three seconds. Each time the bar reaches 1, one unit moves from
        /// ExpToAdd to TotalExperience and the bar restarts from 0.
        /// </summary>
        public virtual void Update()
        {
            if (AddExperience)
            {
                if (ExpToAdd > 0)
                {
                    ExperienceBar.fillAmount += Time.deltaTime;
                    if (ExperienceBar.fillAmount >= 1f)
                    {
                        --ExpToAdd;
                        ++TotalExperience;
                        ExperienceBar.fillAmount = 0f;
                        Result.text = "+" + TotalExperience.ToString();
                    }
                }
                else
                {
                    AddExperience = false;
                }
            }
        }
        #endregion
        #region Protected Methods
        public virtual void FillBar()
        {
            AddExperience = true;
        }

        /// <summary>
        /// Every key uses the per-character rate: a score of 350 adds 3 experience to that
        /// character, or to the Omnitrix for "Eltanix".
        /// </summary>
        public virtual void ApplyExperience()
        {
            if (Experience != null && Experience.Count > 0)
            {
                foreach (string key in Experience.Keys)
                {
                    int exp = GetAlienExperienceByScore(Experience[key]);
                    // The "Eltanix" key feeds the Omnitrix, every other key is a team character.
                    if (key.Equals("Eltanix"))
                    {
                        Ben10GameManager.Instance.OmnitrixManager.AddExperience(exp);
                    }
                    else
                    {
                        Ben10GameManager.Instance.Ben10CharacterManager.AddExperience(exp, key);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the score dictionary from the current team, then appends the "Eltanix" score.
        /// </summary>
        protected void LoadExperienceData()
        {
            List<string> character = Ben10GameManager.Instance.Ben10PlayerManager.GetTeam();
            Experience = Singleton<ExperienceManager>.Instance.GetCharactersScore(character);
            // Adding "Eltanix" throws if the team scores already contain that key.
            Experience.Add("Eltanix", Singleton<ExperienceManager>.Instance.GetCharacterScore("Eltanix"));
        }

        /// <summary>
        /// Rows are filled in dictionary enumeration order, one per key, so the element list needs
        /// at least as many entries as there are keys. The text uses GetExperienceByScore, so a
        /// score of 2500 reads "+ 2 Experience". The "Eltanix" row keeps whatever sprite it already
        /// had.
        /// </summary>
        protected void InstantiateExperienceElements()
        {
            if (Experience != null && Experience.Count > 0 && ExperienceElements != null && ExperienceElements.Count > 0)
            {
                int ElementsCounter = 0;
                foreach (string key in Experience.Keys)
                {
                    int exp = GetExperienceByScore(Experience[key]);
                    ExperienceElements[ElementsCounter].ElementValueText = "+ " + exp + " Experience";
                    if (!key.Equals("Eltanix"))
                    {
                        ExperienceElements[ElementsCounter].ElementValueSprite = Singleton<CharacterAvatarManager>.Instance.GetAvatarsData(key).TransformationAvatar.GetSprite();
                    }
                    ElementsCounter++;
                }

                TotalExperience = 0f;
            }
        }

        /// <summary>
        /// A score of zero or below gives 0, a score between 0 and 1000 gives 1, and anything
        /// higher is floor-divided, so 2999 gives 2.
        /// </summary>
        public virtual int GetExperienceByScore(float Score)
        {
            int exp = 0;
            if (Score >= EXP_X_SCORE)
            {
                exp = (int)(Score / EXP_X_SCORE);
            }
            else if (Score > 0)
            {
                exp = 1;
            }
            return exp;
        }

        /// <summary>
        /// Same rule at the rate of 100: a score of 50 gives 1, and 350 gives 3.
        /// </summary>
        public virtual int GetAlienExperienceByScore(float Score)
        {
            int exp = 0;
            if (Score >= EXP_X_SCORE_ALIEN)
            {
                exp = (int)(Score / EXP_X_SCORE_ALIEN);
            }
            else if (Score > 0)
            {
                exp = 1;
            }
            return exp;
        }
        #endregion
    }
    /// <summary>
    /// One result row: the owner sets its text and sprite properties, and InitControllers copies
    /// them into whichever UI components are assigned.
    /// </summary>
    public class UIExperienceElement : UIBaseController
    {
        public Text ElementName;
        public Text ElementValue;
        public Image ElementImage;

        #region Properties

        public string ElementNameText { get; set; }
        public string ElementValueText { get; set; }
        public Sprite ElementValueSprite { get; set; }

        #endregion

        #region Initialization Methods

        public override void InitControllers(bool forceLoad = false)
        {
            if (ElementName != null)
            {
                ElementName.text = ElementNameText;
            }
            if (ElementValue != null)
            {
                ElementValue.text = ElementValueText;
            }
            if (ElementImage != null)
            {
                ElementImage.sprite = ElementValueSprite;
            }
        }
        #endregion
    }
}

/*
 * Shows a level label and two fill bars. The label is a localized format string with the level
 * number inserted. One bar fills with the level's Randomness as given, and the other with its
 * TransformationTime divided by MAX_RECHARGE_TIME.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UIOmnitrixLevelBarController : UIBaseController
    {
        public const float MAX_RECHARGE_TIME = 30.0f;

        public string LevelTextId = "UPGRADE_OMNITRIX_LEVEL_NEXT";
        public Text LevelText;
        public float RandomChargePercentage = 0;
        public float TransformationTimePercentage = 0;

        public Image RandomChangeImage;
        public Image TransformationTimeImage;

        /// <summary>
        /// Left empty, so the base once-only guard, InitControllers and the tutorial check do not
        /// run from here. The bars change only through GetOmnitrixPercentages.
        /// </summary>
        public override void Init(bool forceLoad = false)
        {
        }

        public override void InitControllers(bool forceLoad = false)
        {
        }

        public virtual void GetOmnitrixPercentages(OmnitrixLevelData omnitrixLevel)
        {
            if (omnitrixLevel != null)
            {
                var levelText = Ben10GameManager.Instance.LanguageManager.GetTextValue(LevelTextId);
                // The text found for LevelTextId needs a {0} placeholder to receive the level
                // number.
                var formattedLevelText = string.Format(levelText, omnitrixLevel.Level.ToString());
                Ben10GameManager.Instance.LanguageManager.ChangeTextValue(formattedLevelText, LevelText, false);

                var randomness = omnitrixLevel.Randomness;
                var transformationTime = omnitrixLevel.TransformationTime;

                RandomChargePercentage = randomness;
                // A transformation time of 15 gives 15 / 30 = 0.5, which is half a bar. Randomness
                // goes in unscaled, so it is read as a 0..1 fill.
                TransformationTimePercentage = transformationTime / UIOmnitrixLevelBarController.MAX_RECHARGE_TIME;

                FillOmnitrixLevelBars();
            }
        }

        public virtual void FillOmnitrixLevelBars()
        {
            if (TransformationTimeImage != null)
            {
                TransformationTimeImage.fillAmount = TransformationTimePercentage;
            }
            if (RandomChangeImage != null)
            {
                RandomChangeImage.fillAmount = RandomChargePercentage;
            }
        }
    }
}

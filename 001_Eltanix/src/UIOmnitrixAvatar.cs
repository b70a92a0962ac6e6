using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// Omnitrix portrait with the same experience bar as an alien avatar, fed from the Omnitrix level data.
    /// </summary>
    public class UIOmnitrixAvatar : UIAlienAvatar
    {
        public OmnitrixLevelData OmnitrixLeveData { get; set; }
        public PlayerOmnitrixData PlayerOmnitrixLevelData { get; set; }

        public virtual void FillExperienceOmnitrixBar(float gainedExperience)
        {
            FillExperienceBar(gainedExperience);
        }

        protected override float GetExperience()
        {
            return PlayerOmnitrixLevelData != null ? PlayerOmnitrixLevelData.Exp : 0f;
        }

        protected override float GetExperienceToNextLevel()
        {
            return OmnitrixLeveData != null ? OmnitrixLeveData.ExpToNextLevel : 0f;
        }
    }
}

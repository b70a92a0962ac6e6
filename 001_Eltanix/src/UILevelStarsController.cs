using System.Collections.Generic;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Shows the stars the player got in a level: star i is lit when i is below the saved stars.
    /// A lit star's image is shown, an unlit one's hidden.
    /// Without a LevelId the level being played is used.
    /// </summary>
    public class UILevelStarsController : UIBaseController
    {
        public List<Image> Stars;

        public string LevelId { get; set; }

        public int StarsCount { get; protected set; }

        public override void InitControllers(bool forceLoad = false)
        {
            string levelId = string.IsNullOrEmpty(LevelId) ? Ben10GameManager.Instance.GetCurrentLevelId() : LevelId;

            StarsCount = 0;
            PlayerLevelData levelData = string.IsNullOrEmpty(levelId) ? null : Ben10GameManager.Instance.Ben10PlayerManager.GetLevelPlayerData(levelId);
            if (levelData != null)
            {
                StarsCount = levelData.Stars;
            }

            ShowStars(StarsCount);
        }

        public virtual void ShowStars(int stars)
        {
            if (Stars == null)
            {
                return;
            }

            for (int i = 0; i < Stars.Count; i++)
            {
                Image star = Stars[i];
                if (star == null)
                {
                    continue;
                }

                star.enabled = i < stars;
            }
        }
    }
}

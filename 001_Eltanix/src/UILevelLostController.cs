/*
 * Shows the level-lost variant of the level-complete window: it additionally activates a boss
 * image chosen by the current level's chapter, and Next discards the collected chests and returns
 * to the map.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix
{
    public class UILevelLostController : UILevelCompleteController
    {
        public List<GameObject> BossImages;

        #region Initialization Methods

        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);

            if (BossImages != null && BossImages.Count > 0)
            {
                // The chapter value is used directly as the index, so the list must have an entry
                // for every chapter value; images activated earlier are not switched off here.
                BossImages[Ben10GameManager.Instance.Ben10LevelManager.GetLevel(LevelId).Chapter].SetActive(true);
            }
        }
        #endregion
        #region Popup Events
        public override void Next()
        {
            // Clean data about chest collected
            Ben10GameManager.Instance.ChestManager.CleanRewardList();
            Ben10GameManager.Instance.Ben10ScoreManager.RemoveChestsCollected();

            // GoToMap records the level only while the pop-up type is LEVEL_COMPLETE.
            GoToMap();
        }
        #endregion
    }
}

/*
 * Shows the chest prizes from a level: initialization resets the chest manager, loads the
 * collected chest ids and opens each one, adds the chest items, and then shows the section with a
 * count or hides it. OpenPrize shows the REWARD pop-up while prizes remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UILevelPrizeController : UIBaseController
    {
        public Text TapToOpenText;
        public Text ChestAmount;
        public List<string> Prizes { get; protected set; }

        public string LevelId { get; set; }

        #region Initialization Methods

        public override void Init(bool forceLoad = false)
        {
            if (!IsInitialized || forceLoad)
            {
                Ben10GameManager.Instance.ChestManager.Init(true);

                LoadPrizes();

                Ben10GameManager.Instance.ChestManager.AddChestItems();

                if (ThereArePrizesToGive())
                {
                    gameObject.SetActive(true);
                    // Three chests show as "x3".
                    ChestAmount.text = "x" + Prizes.Count.ToString();
                }
                else
                {
                    gameObject.SetActive(false);
                }

                base.Init(forceLoad);


            }
        }

        public override void InitControllers(bool forceLoad = false)
        {
            if (TapToOpenText != null)
            {
                // The tap hint is visible only while prizes remain.
                TapToOpenText.gameObject.SetActive(ThereArePrizesToGive());
            }
        }
        #endregion
        #region Popup Events

        public void OpenPrize()
        {
            if (ThereArePrizesToGive())
            {
                Ben10GameManager.Instance.PopUpManager.Show((int)ElvaLia.PopUpManager.PopUps.REWARD, true);
            }
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// On the first call, Prizes takes the list returned by ChestsCollected, and each chest id
        /// in it is opened. On any later call, such as the forced Init from
        /// UILevelCompleteController, Prizes is only cleared, so ThereArePrizesToGive reports false
        /// and the section hides.
        /// </summary>
        protected void LoadPrizes()
        {
            //Load Prizes 
            if (Prizes == null)
            {
                Prizes = new List<string>();
                Prizes = Ben10GameManager.Instance.Ben10ScoreManager.ChestsCollected;
                foreach (string chestId in Prizes)
                {
                    Ben10GameManager.Instance.ChestManager.OpenChest(chestId);
                }
            }
            else
            {
                Prizes.Clear();
            }
        }

        protected bool ThereArePrizesToGive()
        {
            bool thereArePrizesToGive = false;
            if (Prizes != null && Prizes.Count > 0)
            {
                thereArePrizesToGive = true;
            }
            return thereArePrizesToGive;
        }
        #endregion
    }
}

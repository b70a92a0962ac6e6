/*
 * Header scoreboard that initialises its high score, coins, lives and hard-coin displays, each
 * only if assigned, and initialises again with forced load whenever a store item purchase
 * finishes.
 */
using UnityEngine;

namespace Eltanix
{
    public class UIHUDMenuScoreboardController : UIBaseController
    {        
        public UIScoreController    HighScore;
        public UICoinsController    Coins;
        public UILivesController    Lives;
        public UIHardCoinsController ExpCoins;

        public override void InitControllers (bool forceLoad = false)
        {
            if (HighScore != null)
            {
                HighScore.Init(forceLoad);
            }

            if (Coins != null)
            {
                Coins.Init(forceLoad);
            }

            if (Lives != null)
            {
                Lives.Init(forceLoad);
            }

            if(ExpCoins != null)
            {
                ExpCoins.Init(forceLoad);
            }
        }

        public override void UnBindEvents ()
        {                     
            UIStoreItemDetailsController.OnBuyFinished -= HandleBuyedProduct;

            base.UnBindEvents ();
        }

        public override void BindEvents ()
        {
            // Subscribed to a static event, so it is matched by the removal in UnBindEvents.
            UIStoreItemDetailsController.OnBuyFinished += HandleBuyedProduct;

            base.BindEvents ();
        }

        public void HandleBuyedProduct()
        {
            // Called with no arguments by OnBuyFinished, and passes forceLoad as true.
            Init(true);
        }
    }
}

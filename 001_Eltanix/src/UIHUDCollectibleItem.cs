/*
 * Displays one collectible item. Init does anything only when CollectibleItemId is non-empty and
 * the items manager returns an item for it. In that case it finds the player's inventory entry
 * with the same id and hands it to the avatar. base.Init runs in every case. InitControllers
 * initialises any assigned avatar with true, whatever forceLoad is.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElvaLia;
using ElvaLia.Plugins.Images;
using ElvaLia.Plugins.Localization;

namespace Eltanix
{
    public class UIHUDCollectibleItem : UIBaseController
    {
        public string CollectibleItemId;

        public UICollectibleItemAvatar Avatar;

        public ItemData CollectibleItemData
        {
            get;
            protected set;
        }

        public override void Init(bool forceLoad = false)
        {
            if (!string.IsNullOrEmpty(CollectibleItemId))
            {
                CollectibleItemData = Ben10GameManager.Instance.ItemsManager.GetItem(CollectibleItemId);

                if (CollectibleItemData != null)
                {
                    LoadCollectibleItemData(forceLoad);
                }
            }
               
            base.Init(forceLoad);
        }

        public override void InitControllers(bool forceLoad = false)
        {
            if (Avatar != null)
            {
                Avatar.Init(true);
            }
        }


        /// <summary>
        /// Loads the Colecctible Item Data
        /// </summary>
        /// <param name="forceLoad">If set to <c>true</c> force load.</param>
        public virtual void LoadCollectibleItemData(bool forceLoad = false)
        {
            List<PlayerCollectibleItemData> player = Ben10PlayerManager.Instance.GetPlayerInventory();

            // The loop does not stop at the first match, so if several inventory entries share the
            // id, the last one wins. If none matches, the avatar keeps its previous data.
            foreach (PlayerCollectibleItemData j in player)
            {
                if (j.Id.Equals(CollectibleItemId))
                {
                    Avatar.CollectibleItemData = j;
                }
            }
        }

    }
}

/*
 * Swaps a HUD portrait image to the avatar sprite set up for a given character id. ShowPortrait
 * scans the serialized PortraitData list for the first entry whose id matches. It asks the game
 * manager's avatar manager for that character's sprite of the entry's avatar type and applies it
 * as the image's override sprite. The per-frame update and child initialisation do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    /// <summary>
    /// UIHUD character portrait controller.
    /// </summary>
    public class UIHUDCharacterPortraitController : UIBaseController, IUILiveController
    {
        #region Variables
        /// <summary>
        /// The portrait image.
        /// </summary>
        public Image Portrait;

        /// <summary>
        /// The character avatars.
        /// </summary>
        public List<PortraitData> CharacterPortraits;
        #endregion

        public override void InitControllers(bool forceLoad = false)
        {
            
        }

        public void UpdateAction(float deltaTime)
        {
            
        }

        /// <summary>
        /// Shows the portrait.
        /// </summary>
        /// <param name="characterId">Character identifier.</param>
        public void ShowPortrait(string characterId)
        {
            if (this.Portrait != null)
            {
                Sprite spr = null;

                if (this.CharacterPortraits != null && this.CharacterPortraits.Count > 0 && !String.IsNullOrEmpty(characterId))
                {
                    foreach (var item in this.CharacterPortraits)
                    {
                        if (item != null && !String.IsNullOrEmpty(item.CharacterId) && item.CharacterId.Equals(characterId))
                        {
                            spr = Ben10GameManager.Instance.CharacterAvatarManager.GetAvatar(item.CharacterId, item.AvatarType);
                            // Only the first matching entry is used, so any later entry with the
                            // same id is ignored.
                            break;
                        }
                    }
                }

                // When no entry matches, or the lookup returns null, the previous override sprite
                // stays on screen instead of being cleared.
                if (spr != null)
                {
                    this.Portrait.overrideSprite = spr;
                }
            }
        }

        /// <summary>
        /// Serializable so Unity can show and edit the list of id and avatar type pairs in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class PortraitData
        {
            public string CharacterId;
            public CharacterAvatarType AvatarType;
        }
    }
}

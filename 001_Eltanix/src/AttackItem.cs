/*
 * Raises the current character's attack by the item's Quantity when that character's level is at
 * least the item's RequiredLevel, and takes the same amount back when the effect is disabled.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class AttackItem : GameItem
    {
        void Update()
        {
           
        }

        public override void UseItem()
        {
            if (PlayerManager.Instance.PlayerController.CurrentCharacter != null)
            {
                if (PlayerManager.Instance.PlayerController.CurrentCharacter.PlayerCharacterLevelData.Level >= Data.RequiredLevel)
                {
                    PlayerManager.Instance.PlayerController.CurrentCharacter.Level.Attack += Data.Quantity;

                    // isActive gates DisableItemEffect, so the bonus is taken back at most once
                    // per use and never taken back when it was not applied.
                    isActive = true;
                    base.UseItem();
                }
            }
        }

        public override void DisableItemEffect ()
        {
            if (isActive)
            {
                isActive = false;

                PlayerManager.Instance.PlayerController.CurrentCharacter.Level.Attack -= Data.Quantity;

                base.DisableItemEffect();
            }
        }
    }
}

/*
 * Raises the current character's defense by the item's Quantity when that character's level is at
 * least the item's RequiredLevel; disabling the effect subtracts the same Quantity.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class DefenseItem : GameItem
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
                    PlayerManager.Instance.PlayerController.CurrentCharacter.Level.Defense += Data.Quantity;
                    // Only an applied bonus is ever taken back: DisableItemEffect checks and
                    // clears this flag before subtracting.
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

                PlayerManager.Instance.PlayerController.CurrentCharacter.Level.Defense -= Data.Quantity;

                base.DisableItemEffect();
            }
        }
    }
}

/*
 * Confirmation pop-up shown after a store purchase that closes by itself after AutoCloseTime
 * seconds. Init reads the purchased item that was parked on Ben10StoreManager, resets the timer
 * and fills in the text and sprite. It then clears the parked item so it is only shown once.
 * Update advances the timer while active is true. Both the timer and CloseScreen clear active
 * before closing, so the pop-up closes only once.
 */
using System.Collections.Generic;
using ElvaLia;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix {
	public class UIStoreItemBuySuccess : UIWindowController {

		public Text ItemText;
		public Image ItemSprite;
		public float AutoCloseTime;

		public List<Sprite> Sprites;

		protected StoreItemData ItemData;
		protected bool active;
		protected float AutoCloseTimeCounter;

		public override void Init(bool forceLoad = false) {
			base.Init(forceLoad);

			ItemData = Ben10GameManager.Instance.Ben10StoreManager.GetActualStoreItemData();
			AutoCloseTimeCounter = 0f;
			active = true;

			InitItemData();
		}

		public virtual void InitItemData() {
			if (ItemText != null) {
				string newText = Ben10GameManager.Instance.LanguageManager.GetTextValue (ItemData.Description);
				string result = System.String.Format(newText, ItemData.Amount);
				Ben10GameManager.Instance.LanguageManager.ChangeTextValue (result, ItemText);
			}

			// ImagePath is parsed as an integer index into Sprites. Text that is not a number, or
			// an index outside the list, throws here.
			int spriteIndex = int.Parse(ItemData.ImagePath);
			Sprite actualSprite = Sprites [spriteIndex];
			if (actualSprite != null) {
				ItemSprite.overrideSprite = actualSprite;
			}

			// The shared item data is cleared only after the text and sprite have been filled from
			// it.
			Ben10GameManager.Instance.Ben10StoreManager.SetActualStoreItemData(null);
		}

		public virtual void CloseScreen() {
			active = false;
			ClosePopUp (false);
		}

		// Update is called once per frame
		void Update () {
			if (active) {
				AutoCloseTimeCounter += Time.deltaTime;

				// The timer keeps counting from Init. With AutoCloseTime 3, the pop-up closes on
				// the first frame where the total reaches 3 seconds.
				if (AutoCloseTimeCounter >= AutoCloseTime) {
					active = false;
					ClosePopUp (false);
				}
			}
		}		
	}
}

using UnityEngine;
using ElvaLia;

namespace Eltanix {	   
	public class CoinsCollectibleItem : GameCollectibleItem {				

		// Special item effect
		public override void UseItem() {			
			if(Data != null) {
				// Percentage is passed as the coin multiplier.
				Ben10GameManager.Instance.Ben10ScoreManager.SetItemCoinMultiplier(Data.Percentage);
			}
		}
				
		// Disables the item effect
		public override void DisableItemEffect () {
			// Only the object is destroyed; the coin multiplier is not reset here.
			base.DisableItemEffect ();
			// Destroys the object
			GameObject.Destroy(gameObject);
		}			
	}
}

using UnityEngine;
using ElvaLia;

namespace Eltanix {	   
	public class RechargeTimeCollectibleItem : GameCollectibleItem {				

		// Special item effect
		public override void UseItem() {			
			if(Data != null) {
				// Percentage is passed to the transformation recharge time.
				Ben10GameManager.Instance.TransformationManager.UseItemRechargeTime(Data.Percentage);
			}
		}
				
		// Disables the item effect
		public override void DisableItemEffect () {
			base.DisableItemEffect ();
			// Destroys the object
			GameObject.Destroy(gameObject);
		}			
	}
}

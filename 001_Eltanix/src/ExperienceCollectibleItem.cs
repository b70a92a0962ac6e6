/*
 * A collectible item that, once its data is loaded, sets the experience manager's item percentage
 * to the item's Percentage. When the effect ends, it resets that percentage to zero before being
 * destroyed.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix {	   
	public class ExperienceCollectibleItem : GameCollectibleItem {				
				
		// Special item effect
		public override void UseItem() {			
			if(Data != null) {
				Singleton<ExperienceManager>.Instance.SetExperienceItemPrecentage(Data.Percentage);
			}
		}
				
		// Disables the item effect
		public override void DisableItemEffect () {
			Singleton<ExperienceManager>.Instance.SetExperienceItemPrecentage(0f);
			
			base.DisableItemEffect ();
			// Destroys the object
			GameObject.Destroy(gameObject);
		}			
	}
}

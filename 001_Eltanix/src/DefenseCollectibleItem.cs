using UnityEngine;
using ElvaLia;

namespace Eltanix {	   
	public class DefenseCollectibleItem : GameCollectibleItem {				
				
		// Special item effect
		public override void UseItem() {			
			if(Data != null) {
				// Quantity is added as flat defence points.
				Ben10GameManager.Instance.Ben10CharacterManager.AddDefensePointsToCharacter(Data.Quantity);
			}
		}
				
		// Disables the item effect
		public override void DisableItemEffect () {
			// The base call runs first, then the item object is destroyed.
			base.DisableItemEffect ();
			// Destroys the object
			GameObject.Destroy(gameObject);
		}			
	}
}

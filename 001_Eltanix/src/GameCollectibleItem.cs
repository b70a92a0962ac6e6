using UnityEngine;
using ElvaLia;

namespace Eltanix {	   
	public class GameCollectibleItem : GameItem {		
		
		// Special item effect
		public override void Init() {
			// Data is looked up by Id; subclasses skip their effect when the lookup gives null.
			Data = Singleton<ItemsManager>.Instance.GetItem(Id);
			// The effect starts as soon as the item is initialised.
			UseItem();
		}
		
		// Disables the item effect
		public override void DisableItemEffect () {
		}

		// Special item effect
		public override void UseItem () {			
		}
	}
}

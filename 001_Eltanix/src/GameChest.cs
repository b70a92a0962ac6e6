using UnityEngine;
using ElvaLia;

// Chest in game
namespace Eltanix {
	// Class GameChest. Chest in game.
	public class GameChest : Ben10Collectible {

		// Attributes
		public string Id;
		/// <summary>
		/// Category and mandatory flag are only stored here and read elsewhere.
		/// </summary>
		public ChestCategory ChestCategory;
		public bool IsMandatory;

		// Collision event
		public override void Collide(Collider collider) {
			// Any collision collects the chest at once, with no filtering by collider.
			base.Collide(collider);

			Collect();
		}

		// Collectible collection event
		public override void Collect() {
			// The base collection runs before the object is destroyed.
			base.Collect ();
			// Destroy the object. 
			GameObject.Destroy(gameObject);
		}
	}
}

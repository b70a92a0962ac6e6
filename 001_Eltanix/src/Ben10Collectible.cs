using UnityEngine;
using ElvaLia;

// Collectibles in game
namespace Eltanix {
	// Class Collectible. Collectible in game.
	public class Ben10Collectible : Collectible {
	}
}

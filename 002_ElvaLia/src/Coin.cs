using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Editor object -> Coin.
	/// </summary>
	public class Coin : Collectible
	{
		/// <summary>
		/// Editor: The rotation.
		/// </summary>
		/// {
		///		"property":"Rotation",
		///		"name":"Rotation",
		///		"label":"Rotation",
		///		"description":"Editor: The rotation.",
		///		"editor":"vector3field",
		///		"order":2000,
		///		"section":"Logic"
		/// },
		public Vector3 Rotation;

		/// <summary>
		/// Rotate coin on each frame
		/// </summary>
		private void Update() 
		{
			// Rotate
			this.transform.Rotate(Rotation);
		}

		#region ACTIONS METHODS

		/// <summary>
		/// The base call reports to the score manager before the object is destroyed, so the score
		/// counts the coin first.
		/// </summary>
		public override void Collect()
		{
			// Call base
			base.Collect ();

			// Destroy Coin
			Destroy(gameObject);
		}

		/// <summary>
		/// Any collision collects the coin at once; Collect destroys it, so it cannot be collected
		/// twice in later frames.
		/// </summary>
		public override void Collide(Collider collider)
		{
			// Call base
			base.Collide (collider);

			// Do collect action
			Collect();
		}

		#endregion
	}
}

using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Editor object -> Collectible object (coin, gem, power up....).
	/// </summary>
	/// {
	/// "Section":"Item",
	/// "Label":"Characteristcs",
	/// "Description":"Item characteristics"
	/// }
	public class Collectible : CollisionReceiver 
	{
		/// <summary>
		/// The collectible type.
		/// </summary>
		[HideInInspector]
		public int CollectibleType;

		/// <summary>
		/// Editor: The collect sound effect
		/// </summary>
		/// {
		///		"property":"CollectSound",
		///		"name":"CollectSound",
		///		"label":"Collect Sound",
		///		"description":"Editor: The collect sound effect.",
		///		"editor":"enginesound",
		///		"order":1000,
		///		"section":"Sound"
		/// },
		public AudioClip CollectSound;
		
		/// <summary>
		/// Editor: The amount added to score when collected.
		/// </summary>
		/// {
		///		"property":"Amount",
		///		"name":"Amount",
		///		"label":"Amount",
		///		"description":"Editor: The amount added to score when collected.",
		///		"editor":"number",
		///		"order":2000,
		///		"section":"Logic"
		/// }
		public int Amount = 1;

		/// <summary>
		/// Send collect message to ScoreManager
		/// </summary>
		public virtual void Collect()
		{
			// Call Score controller to collet this item
			Singleton<GameManager>.Instance.ScoreManager.CollectObject(this);
		}	
	}
}

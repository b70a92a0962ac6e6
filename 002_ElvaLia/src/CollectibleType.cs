namespace ElvaLia
{
	/// <summary>
	/// Ids of Collectible.CollectibleType, the kind of a collectible picked up during a run.
	/// </summary>
	public class CollectibleType : ScriptableEnum<CollectibleType>
	{
		public const int Coin = 1;

		/// <summary>
		/// A pack worth several coins.
		/// </summary>
		public const int BonusCoin = 2;

		/// <summary>
		/// An item of the daily challenge.
		/// </summary>
		public const int DailyChallenge = 3;

		public const int CHEST = 4;
	}
}

namespace ElvaLia
{
	/// <summary>
	/// Ids of ItemData.Type for items that count uses rather than give a percentage bonus.
	/// </summary>
	public class ItemType : ScriptableEnum<ItemType>
	{
		public const int NO_KNOCK_BACK = 5;

		public const int SLOW_MOTION = 6;
	}
}

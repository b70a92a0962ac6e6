namespace ElvaLia
{
	/// <summary>
	/// Ids of ModuleObjectConfig.ObjectType, the kind of a module object; modules group their objects
	/// in one container per id. Ids 0, 1, 2, 4 and 10 are static scenery (1, 4 and 10 have no name
	/// in code), whose containers may be merged by the draw-call minimizer.
	/// </summary>
	public class ModuleObjectType : ScriptableEnum<ModuleObjectType>
	{
		/// <summary>
		/// In a setting: matches any type.
		/// </summary>
		public const int ALL = -1;

		public const int FLOOR = 0;
		public const int OBSTACLE = 2;

		/// <summary>
		/// The only type that can be attacked from above.
		/// </summary>
		public const int ENEMY = 3;

		public const int COLLECTIBLE = 5;
		public const int COLLECTIBLE_COINS = 6;
		public const int COLLECTIBLE_SEQUENCE = 7;
		public const int COLLECTIBLE_MAGNET = 8;
	}
}

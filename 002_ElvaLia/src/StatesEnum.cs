namespace ElvaLia
{
	/// <summary>
	/// Player-state ids: the Id of the PlayerState prefabs the states factory creates, passed to
	/// ChangeState and TransitionOnFinish. The game's own state enum uses the same numbers.
	/// </summary>
	public class StatesEnum : ScriptableEnum<StatesEnum>
	{
		public const int NONE = 0;
		public const int RUN = 1;
		public const int JUMP = 2;
		public const int ROLL = 3;
		public const int CHANGE_LANE_LEFT = 5;
		public const int CHANGE_LANE_RIGHT = 6;
		public const int FALL = 7;
		public const int FAST_FALL = 8;
		public const int DROP = 9;
		public const int WALL_RUN_CHANGE_LANE_LEFT = 15;
		public const int WALL_RUN_CHANGE_LANE_RIGHT = 16;
		public const int WALL_RUN_TAP = 17;
		public const int DIE = 18;
		public const int DEFEND = 19;

		/// <summary>
		/// A hit point was lost (the lose-life state).
		/// </summary>
		public const int POINT_LOST = 20;

		public const int DOUBLE_JUMP = 25;

		/// <summary>
		/// A blocked lane change returning to its track (the return-to-track states).
		/// </summary>
		public const int HIT_CHANGE_LANE_LEFT = 26;
		public const int HIT_CHANGE_LANE_RIGHT = 27;

		public const int WALL_RUN_LEFT = 28;
		public const int WALL_RUN_RIGHT = 29;
		public const int JUMP_CHANGE_LANE_LEFT = 30;
		public const int JUMP_CHANGE_LANE_RIGHT = 31;
		public const int FALL_CHANGE_LANE_LEFT = 32;
		public const int FALL_CHANGE_LANE_RIGHT = 33;
		public const int WALL_RUN_ROLL_LEFT = 34;
		public const int WALL_RUN_ROLL_RIGHT = 35;
		public const int WALL_RUN_JUMP_LEFT = 36;
		public const int WALL_RUN_JUMP_RIGHT = 37;
		public const int WALL_RUN_FALL_RIGHT = 38;
		public const int WALL_RUN_FALL_LEFT = 39;

		/// <summary>
		/// Using the character's special skill (the shoot state).
		/// </summary>
		public const int SKILL = 47;

		/// <summary>
		/// The idle state a new player controller starts in, until the run begins.
		/// </summary>
		public const int INITIALIZING = 59;
	}
}

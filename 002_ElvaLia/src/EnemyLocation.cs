namespace ElvaLia
{
	/// <summary>
	/// Areas around the player where an enemy detector looks for enemies; each is the key of one
	/// detection box (CollisionDetectorData: offset and extents relative to the player).
	/// </summary>
	public enum EnemyLocation
	{
		ENEMY_BELOW,
		ENEMY_FRONT,
		ENEMY_FRONT_BELOW,
		ENEMY_LEFT_BELOW,
		ENEMY_RIGHT_BELOW,
		ENEMY_LEFT_MID,
		ENEMY_RIGHT_MID,
		MIDDLE,
		LocationUp,
		LocationDown,
		LocationFront,
		LocationBehind,
		LocationAround,
		Up,
		Down,
		DownForward,
		ForwardLeft,
		ForwardRight,
		MiddleLeft,
		MiddleRight,
		LeftSideLane,
		RightSideLane,
		Floor,
		Head,
		Destructibles
	}
}

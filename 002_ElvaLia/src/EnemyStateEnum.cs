namespace ElvaLia
{
	/// <summary>
	/// Ids of the enemy states the code asks for by name; they equal the Id of the EnemyState
	/// prefabs in the enemy's states factory.
	/// </summary>
	public enum EnemyStateEnum
	{
		Idle = 1,

		/// <summary>
		/// Killed: the die state.
		/// </summary>
		Dying = 4,

		/// <summary>
		/// Pushed back by the player.
		/// </summary>
		GoBack = 9,

		/// <summary>
		/// Avoided by the player: marked defeated and removed after a delay.
		/// </summary>
		ForceDie = 12
	}
}

namespace ElvaLia
{
	/// <summary>
	/// Reaction of the player to hitting a module object; PlayerState handles each in its
	/// OnCollisionAction* method. Destroy removes the object, Ignore lets the player pass through.
	/// </summary>
	public enum CollisionAction
	{
		None,
		Run,
		Block,
		Hurt,
		Return,
		Destroy,
		Ignore
	}
}

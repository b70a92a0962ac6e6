namespace ElvaLia
{
	/// <summary>
	/// Direction of a swipe-driven move: a lane change to the Left or Right, or Up.
	/// </summary>
	public enum ChangeLaneDirection
	{
		Left,
		Right,
		Up
	}
}

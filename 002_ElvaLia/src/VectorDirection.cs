namespace ElvaLia
{
	/// <summary>
	/// World-axis direction of a vector: Up/Down along y, Left/Right along x, Front/Back along z
	/// (the running direction is Front). A head-on hit has a Back normal.
	/// </summary>
	public enum VectorDirection
	{
		Up,
		Down,
		Left,
		Right,
		Front,
		Back
	}
}

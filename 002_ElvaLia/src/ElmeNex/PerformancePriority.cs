namespace ElmeNex
{
	/// <summary>
	/// How much must be spared for performance: the current priority rises as the frame rate falls,
	/// and only content whose priority is at least the current one is spawned or kept detailed.
	/// </summary>
	public enum PerformancePriority
	{
		Low,
		Medium,
		High
	}
}

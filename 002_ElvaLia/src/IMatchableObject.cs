namespace ElvaLia
{
	/// <summary>
	/// An object that can tell whether another one of its kind fits its constraints.
	/// </summary>
	public interface IMatchableObject<T>
	{
		bool MatchWith(T other);
	}
}

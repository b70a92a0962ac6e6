namespace ElvaLia
{
	/// <summary>
	/// A component whose inspector values map to and from a data object of type T.
	/// </summary>
	public interface ISerializableComponent<T>
	{
		T ToData();

		void FromData(T data);

		T CreateDataInstance();
	}
}

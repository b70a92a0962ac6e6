using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// A data object that reads itself from and writes itself to JSON.
	/// </summary>
	public interface ISerializableObject<T>
	{
		T Deserialize(string serializedObject);

		T Deserialize(Dictionary<string, object> objectDict);

		string Serialize();

		string Serialize(T objectToSerialize);

		bool Validate(string key = "");
	}
}

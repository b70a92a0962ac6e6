// Stand-in alias: framework files inside namespace ElvaLia write MiniJSON.Json, which binds here; it forwards to MiniJSON.Json.
namespace ElvaLia.MiniJSON
{
	/// <summary>
	/// Same reader/writer as <see cref="global::MiniJSON.Json"/>.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return global::MiniJSON.Json.Deserialize(json);
		}

		public static string Serialize(object obj)
		{
			return global::MiniJSON.Json.Serialize(obj);
		}
	}
}

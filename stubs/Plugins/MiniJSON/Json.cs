// Stand-in for the MiniJSON library: a small JSON reader/writer used by the data classes and config, over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	/// <summary>
	/// Reads JSON into Dictionary&lt;string,object&gt; / List&lt;object&gt; / string / long / double / bool / null,
	/// and writes those (and other IDictionary, IList, numbers, chars and enums) back to JSON text.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Parses a JSON text. Whole numbers become long (double when they do not fit), other numbers double.
		/// Returns null for null or invalid JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes a value as compact JSON text; an object of any other type is written as its ToString().
		/// </summary>
		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					Write(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> table = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					table[property.Name] = ToObject(property.Value);
				}
				return table;
			case JsonValueKind.Array:
				return element.EnumerateArray().Select(ToObject).ToList();
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long asLong;
				return element.TryGetInt64(out asLong) ? (object)asLong : element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		static void Write(Utf8JsonWriter writer, object value)
		{
			if (value == null || value is string || value is Enum || value is decimal || value.GetType().IsPrimitive)
			{
				JsonSerializer.Serialize(writer, value);
			}
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IList)
			{
				writer.WriteStartArray();
				foreach (object item in (IList)value)
				{
					Write(writer, item);
				}
				writer.WriteEndArray();
			}
			else
			{
				writer.WriteStringValue(value.ToString());
			}
		}
	}
}

// Stand-in for the MiniJSON library: a small JSON reader/writer used by the data classes and config.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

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
			Parser parser = new Parser(json);
			try
			{
				parser.SkipWhite();
				object value = parser.ParseValue();
				parser.SkipWhite();
				return parser.AtEnd ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes a value as compact JSON text.
		/// </summary>
		public static string Serialize(object obj)
		{
			StringBuilder builder = new StringBuilder();
			WriteValue(builder, obj);
			return builder.ToString();
		}

		#region Reading

		sealed class Parser
		{
			readonly string text;
			int pos;

			public Parser(string json)
			{
				text = json;
				// A leading byte-order mark is not part of the document.
				if (text.Length > 0 && text[0] == '\uFEFF')
				{
					pos = 1;
				}
			}

			public bool AtEnd
			{
				get { return pos >= text.Length; }
			}

			public void SkipWhite()
			{
				while (pos < text.Length && (text[pos] == ' ' || text[pos] == '\t' || text[pos] == '\n' || text[pos] == '\r'))
				{
					pos++;
				}
			}

			char Next()
			{
				if (pos >= text.Length)
				{
					throw new FormatException("unexpected end of JSON");
				}
				return text[pos++];
			}

			void Expect(string word)
			{
				if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
				{
					throw new FormatException("expected " + word);
				}
				pos += word.Length;
			}

			public object ParseValue()
			{
				if (AtEnd)
				{
					throw new FormatException("unexpected end of JSON");
				}
				char c = text[pos];
				switch (c)
				{
				case '{':
					return ParseObject();
				case '[':
					return ParseArray();
				case '"':
					return ParseString();
				case 't':
					Expect("true");
					return true;
				case 'f':
					Expect("false");
					return false;
				case 'n':
					Expect("null");
					return null;
				default:
					if (c == '-' || (c >= '0' && c <= '9'))
					{
						return ParseNumber();
					}
					throw new FormatException("unexpected character " + c);
				}
			}

			Dictionary<string, object> ParseObject()
			{
				Dictionary<string, object> table = new Dictionary<string, object>();
				pos++; // {
				SkipWhite();
				if (!AtEnd && text[pos] == '}')
				{
					pos++;
					return table;
				}
				while (true)
				{
					SkipWhite();
					if (AtEnd || text[pos] != '"')
					{
						throw new FormatException("expected a key");
					}
					string key = ParseString();
					SkipWhite();
					if (Next() != ':')
					{
						throw new FormatException("expected :");
					}
					SkipWhite();
					table[key] = ParseValue();
					SkipWhite();
					char c = Next();
					if (c == '}')
					{
						return table;
					}
					if (c != ',')
					{
						throw new FormatException("expected , or }");
					}
				}
			}

			List<object> ParseArray()
			{
				List<object> array = new List<object>();
				pos++; // [
				SkipWhite();
				if (!AtEnd && text[pos] == ']')
				{
					pos++;
					return array;
				}
				while (true)
				{
					SkipWhite();
					array.Add(ParseValue());
					SkipWhite();
					char c = Next();
					if (c == ']')
					{
						return array;
					}
					if (c != ',')
					{
						throw new FormatException("expected , or ]");
					}
				}
			}

			string ParseString()
			{
				StringBuilder s = new StringBuilder();
				pos++; // opening quote
				while (true)
				{
					char c = Next();
					if (c == '"')
					{
						return s.ToString();
					}
					if (c < ' ')
					{
						throw new FormatException("control character in string");
					}
					if (c != '\\')
					{
						s.Append(c);
						continue;
					}
					c = Next();
					switch (c)
					{
					case '"':
					case '\\':
					case '/':
						s.Append(c);
						break;
					case 'b':
						s.Append('\b');
						break;
					case 'f':
						s.Append('\f');
						break;
					case 'n':
						s.Append('\n');
						break;
					case 'r':
						s.Append('\r');
						break;
					case 't':
						s.Append('\t');
						break;
					case 'u':
						if (pos + 4 > text.Length)
						{
							throw new FormatException("short \\u escape");
						}
						int code;
						if (!int.TryParse(text.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
						{
							throw new FormatException("bad \\u escape");
						}
						s.Append((char)code);
						pos += 4;
						break;
					default:
						throw new FormatException("bad escape \\" + c);
					}
				}
			}

			object ParseNumber()
			{
				int start = pos;
				bool whole = true;
				if (text[pos] == '-')
				{
					pos++;
				}
				if (Digits() == 0)
				{
					throw new FormatException("bad number");
				}
				if (pos < text.Length && text[pos] == '.')
				{
					whole = false;
					pos++;
					if (Digits() == 0)
					{
						throw new FormatException("bad fraction");
					}
				}
				if (pos < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
				{
					whole = false;
					pos++;
					if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
					{
						pos++;
					}
					if (Digits() == 0)
					{
						throw new FormatException("bad exponent");
					}
				}
				string number = text.Substring(start, pos - start);
				long asLong;
				if (whole && long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out asLong))
				{
					return asLong;
				}
				return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
			}

			int Digits()
			{
				int start = pos;
				while (pos < text.Length && text[pos] >= '0' && text[pos] <= '9')
				{
					pos++;
				}
				return pos - start;
			}
		}

		#endregion

		#region Writing

		static void WriteValue(StringBuilder builder, object value)
		{
			if (value == null)
			{
				builder.Append("null");
			}
			else if (value is string)
			{
				WriteString(builder, (string)value);
			}
			else if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				IDictionary dict = (IDictionary)value;
				builder.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in dict)
				{
					if (!first)
					{
						builder.Append(',');
					}
					first = false;
					WriteString(builder, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					builder.Append(':');
					WriteValue(builder, entry.Value);
				}
				builder.Append('}');
			}
			else if (value is IList)
			{
				builder.Append('[');
				bool first = true;
				foreach (object item in (IList)value)
				{
					if (!first)
					{
						builder.Append(',');
					}
					first = false;
					WriteValue(builder, item);
				}
				builder.Append(']');
			}
			else if (value is char)
			{
				WriteString(builder, value.ToString());
			}
			else if (value is Enum)
			{
				builder.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
			}
			else if (value is float || value is double)
			{
				double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				// JSON has no NaN or infinity.
				if (double.IsNaN(d) || double.IsInfinity(d))
				{
					builder.Append("null");
				}
				else
				{
					builder.Append(value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture));
				}
			}
			else if (value is int || value is long || value is short || value is sbyte || value is byte
				|| value is uint || value is ulong || value is ushort || value is decimal)
			{
				builder.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
			}
			else
			{
				WriteString(builder, value.ToString());
			}
		}

		static void WriteString(StringBuilder builder, string s)
		{
			builder.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"':
					builder.Append("\\\"");
					break;
				case '\\':
					builder.Append("\\\\");
					break;
				case '\b':
					builder.Append("\\b");
					break;
				case '\f':
					builder.Append("\\f");
					break;
				case '\n':
					builder.Append("\\n");
					break;
				case '\r':
					builder.Append("\\r");
					break;
				case '\t':
					builder.Append("\\t");
					break;
				default:
					if (c < ' ')
					{
						builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
					}
					else
					{
						builder.Append(c);
					}
					break;
				}
			}
			builder.Append('"');
		}

		#endregion
	}
}

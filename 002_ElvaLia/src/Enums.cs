using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Utility to get the enum names of any type passes as parameter
	/// </summary>
	public class Enums : MonoBehaviour 
	{
		/// <summary>
		/// Gets the enum names.
		/// </summary>
		/// <returns>The enum names.</returns>
		/// <typeparam name="K">The 1st type parameter.</typeparam>
		public static string[] GetEnumNames<K>()
		{
			// Result
			string[] names = null;
			
			// Enum.GetNames throws for a type that is not an enum; the error is logged and null is
			// returned.
			try
			{
				// Get get names  of enum
				names = Enum.GetNames(typeof(K));
			}
			catch(Exception e)
			{
				// Callers must handle a null result.
				Debug.LogError("[TypeEditor] The type you are trying to use is not an enum type. " + e.StackTrace);
			}
			
			return names;
		}
		
		/// <summary>
		/// Gets the enum interger values.
		/// </summary>
		/// <returns>The enum intger values.</returns>
		/// <typeparam name="K">The 1st type parameter.</typeparam>
		public static int[] GetEnumIntValues<K>()
		{
			// Result
			int[] integers = null;
			
			// On failure this returns null, not an empty array.
			try
			{
				// Get enum values
				Array enumValues = Enum.GetValues(typeof(K));

				// Create integers array
				integers = new int[enumValues.Length];

				// Fill up integer values
				for(int i = 0, count = integers.Length; i < count; i++)
				{
					// The cast unboxes to int; an enum whose underlying type is not int throws
					// here and ends in the catch, returning a partly filled or null array.
					integers[i] = (int)enumValues.GetValue(i);
				}
			}
			catch(Exception e)
			{
				Debug.LogError("[TypeEditor] The type you are trying to use is not an enum type. " + e.StackTrace);
			}
			
			// Values come in the order Enum.GetValues returns them, which lines up with GetNames
			// by index.
			return integers;
		}

		/// <summary>
		/// Gets the enum values.
		/// </summary>
		/// <returns>The enum values.</returns>
		/// <typeparam name="K">The 1st type parameter.</typeparam>
		public static object[] GetEnumValues<K>()
		{
			// Result
			object[] _values = null;
			
			// The values stay boxed as enum members, not converted to int.
			try
			{
				// Get enum values
				Array enumValues = Enum.GetValues(typeof(K));
				
				// Create objects array
				_values = new object[enumValues.Length];
				
				// Fill up integer values
				for(int i = 0, count = _values.Length; i < count; i++)
				{
					// Each element is the enum value itself, not its number.
					_values[i] = enumValues.GetValue(i);
				}
			}
			catch(Exception e)
			{
				Debug.LogError("[TypeEditor] The type you are trying to use is not an enum type. " + e.StackTrace);
			}
			
			// Returns null when K is not an enum.
			return _values;
		}

		/// <summary>
		/// Gets the string for enum value.
		/// </summary>
		/// <returns>The string for enum value.</returns>
		/// <param name="value">Value.</param>
		/// <typeparam name="K">The 1st type parameter.</typeparam>
		public static string GetStringForEnumValue<K>(int value)
		{
			// Result
			string result = string.Empty;

			// A const-int id class (ScriptableEnum style) is no enum: its int constant with this value
			// names it.
			if(!typeof(K).IsEnum)
			{
				var field = Array.Find(typeof(K).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static), f => f.IsLiteral && value.Equals(f.GetRawConstantValue()));
				return field != null ? field.Name : result;
			}

			// Get enum string values
			var names = Enums.GetEnumNames<K>();

			// Get enum int values
			var values = Enums.GetEnumIntValues<K>();

			// Lookup for 
			var index = -1;

			// Look for enum number value in the list of values
			for(int i = 0, vcnt = values.Length; i < vcnt; i++)
			{
				// Get value number
				int valueNumber = values[i];

				// If we find the match
				if(valueNumber == value)
				{
					// Thats the adecvate index
					index = i;

					// Break search
					break;
				}
			}

			// Save the index string value
			if(index >= 0 && index < names.Length)
			{
				// With duplicate numbers the first matching name wins; an unknown value gives an
				// empty string.
				result = names[index];
			}

			return result;
		}
	}
}

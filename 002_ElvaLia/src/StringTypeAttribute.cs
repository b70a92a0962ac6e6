using System;

namespace ElvaLia
{
	/// <summary>
	/// Inspector hint on a string field: its value is the id of a StringType object; AllowEmpty
	/// tells whether no id is a valid value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class StringTypeAttribute : Attribute
	{
		public Type StringType;

		public bool AllowEmpty;

		public StringTypeAttribute(Type stringType, bool allowEmpty)
		{
			StringType = stringType;
			AllowEmpty = allowEmpty;
		}
	}
}

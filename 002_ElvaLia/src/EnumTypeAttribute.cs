using System;

namespace ElvaLia
{
	/// <summary>
	/// Inspector hint on an int field: its value is one of the ids of EnumType (a C# enum or a
	/// const-int id class).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumTypeAttribute : Attribute
	{
		public Type EnumType;

		public EnumTypeAttribute(Type enumType)
		{
			EnumType = enumType;
		}
	}
}

using System;

namespace ElvaLia
{
	/// <summary>
	/// Roll: the distance covered forward before the roll ends, in units.
	/// </summary>
	[Serializable]
	public class RollConfig
	{
		public float RollDistance = 8f;
	}
}

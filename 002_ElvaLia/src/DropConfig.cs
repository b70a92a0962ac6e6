using System;

namespace ElvaLia
{
	/// <summary>
	/// Drop (swipe down in the air): downward speed in units per second.
	/// </summary>
	[Serializable]
	public class DropConfig
	{
		public float DropVelocity = 20f;
	}
}

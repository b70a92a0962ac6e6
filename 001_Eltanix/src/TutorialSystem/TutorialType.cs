/*
 * Integer constants for tutorial kinds, stored in TutorialData.Type.
 */
using ElvaLia;

namespace Eltanix.TutorialSystem
{
	/// <summary>
	/// <c>TutorialType</c>
	/// </summary>
	public class TutorialType : ScriptableEnum<TutorialType>
	{
		public const int UI = 0;
		public const int Game = 1;
	}
}

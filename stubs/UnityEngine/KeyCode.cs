// Stand-in for the Unity engine: the KeyCode enum.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		A = 97,
		E = 101,
		L = 108,
		M = 109,
		R = 114,
		S = 115,
		Keypad1 = 257,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}

/*
 * Three controller positions with explicit values, and eight container visibility options.
 */
namespace Eltanix
{
	public enum TransformControllerPosition
	{
		Center = 0,
		Left = 1,
		Right = 2
	};

	public enum TransformationContainerOptions
	{
		ShowAll,
		ShowLeft,
		ShowCenter,
		ShowRight,
		ShowFirstTwo,
		ShowLastTwo,
		ShowFistAndLast,
		ShowNone,
	};
}

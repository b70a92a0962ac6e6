namespace Eltanix
{
	/// <summary>
	/// Data handed to a UI controller through UIBaseController.Data. Each controller keeps the
	/// data it shows in its own fields, so this carries nothing of its own.
	/// </summary>
	public class UIControllerData
	{
	}
}

// Stand-in for the Vectrosity line-drawing library: the game only imports the namespace (UIWindowController) and uses none of its types.
namespace Vectrosity
{
	/// <summary>
	/// A namespace exists only with a type in it; this one gives `using Vectrosity;` something to bind to.
	/// </summary>
	internal static class NamespaceOnly
	{
	}
}

// These namespaces are only imported (`using`) by files of the project; nothing in them is used.
// Each is declared here so that those imports resolve.

namespace ElvaLia.Plugins
{
	internal static class NamespaceMarker { }
}

namespace ElvaLia.Plugins.Images
{
	internal static class NamespaceMarker { }
}

namespace ElvaLia.Plugins.UI
{
	internal static class NamespaceMarker { }
}

namespace ElvaLia.Plugins.Localization
{
	internal static class NamespaceMarker { }
}

namespace ElvaLia.AI
{
	internal static class NamespaceMarker { }
}

namespace ElvaLia.Editor
{
	internal static class NamespaceMarker { }
}

namespace GameCore.Plugins
{
	internal static class NamespaceMarker { }
}

namespace Assets.Scripts.Utils
{
	internal static class NamespaceMarker { }
}

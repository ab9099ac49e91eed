// Stand-in for the Xbox and UWP namespaces that src/ imports with `using` but takes no type from
// (XGamingRuntime, UnityXGameSave, XboxCtrlrInput, Assets.XboxIO, Microsoft.Xbox.Services.System),
// plus Microsoft.Xbox.Services.ConnectedStorage.StorageContainerInfo, named as a parameter type.
// The Xbox services are not here; this is not the real service. The internal classes only make
// the namespaces exist.
namespace Microsoft.Xbox.Services.ConnectedStorage
{
	/// <summary>Describes a save container; none exist here.</summary>
	public class StorageContainerInfo
	{
	}
}

namespace Microsoft.Xbox.Services.System
{
	internal static class NamespaceMarker
	{
	}
}

namespace Assets.XboxIO
{
	internal static class NamespaceMarker
	{
	}
}

namespace XGamingRuntime
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityXGameSave
{
	internal static class NamespaceMarker
	{
	}
}

namespace XboxCtrlrInput
{
	internal static class NamespaceMarker
	{
	}
}

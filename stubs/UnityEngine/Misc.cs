// Stand-in for the engine's Resources and CharacterController (the engine is not here), and the namespaces
// that src/'s using directives name while it uses none of their types.
namespace UnityEngine
{
	public static class Resources
	{
		// nothing is loaded, so nothing is unloaded
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}

	public class CharacterController : Component
	{
	}
}

namespace UnityEngine.AI { internal static class NamespaceMarker { } }
namespace UnityEngine.Animations { internal static class NamespaceMarker { } }
namespace UnityEngine.Internal { internal static class NamespaceMarker { } }
namespace UnityEngine.PostProcessing { internal static class NamespaceMarker { } }
namespace UnityEngine.Profiling { internal static class NamespaceMarker { } }
namespace UnityEngine.Rendering { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }

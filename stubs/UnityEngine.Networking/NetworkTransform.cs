// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// NetworkTransform sends its object's position from the server to the clients. In the one-process
// session the host's client shares the object, so nothing needs to move; the settings are kept.
namespace UnityEngine.Networking
{
	public class NetworkTransform : NetworkBehaviour
	{
		public float sendInterval = 0.1f;
		public float interpolateMovement = 1f;

		public override float GetNetworkSendInterval()
		{
			return sendInterval;
		}
	}
}

// Stands in for the engine's networking (UNet matchmaking, UnityEngine.Networking.Match): see
// README.md. The matchmaking and relay service is not reachable here: every request answers,
// on the next frame, with failure and no matches.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
	public class MatchInfo
	{
		public string address;
		public int port;
		public int domain;
		public NetworkID networkId = NetworkID.Invalid;
		public NetworkAccessToken accessToken = new NetworkAccessToken();
		public NodeID nodeId = NodeID.Invalid;
		public bool usingRelay;

		public override string ToString()
		{
			return string.Format("{0} @ {1}:{2} [{3},{4}]", networkId, address, port, nodeId, usingRelay);
		}
	}

	public class MatchInfoSnapshot
	{
		public NetworkID networkId { get; set; }
		public string name { get; set; }
		public int maxSize { get; set; }
		public int currentSize { get; set; }
		public bool isPrivate { get; set; }
	}

	public class NetworkMatch : MonoBehaviour
	{
		public delegate void BasicResponseDelegate(bool success, string extendedInfo);

		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		const string k_Unreachable = "The matchmaking service is not reachable";


		/// <summary>
		/// Every argument is ignored and nothing is sent: the callback always gets false, this
		/// message and a null MatchInfo, whereas UNet's NetworkMatch sends the request to the
		/// matchmaking service.
		/// </summary>
		public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return StartCoroutine(Answer(() => callback(false, k_Unreachable, null)));
		}

		public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			return StartCoroutine(Answer(() => callback(false, k_Unreachable, null)));
		}

		public Coroutine DestroyMatch(NetworkID netId, int requestDomain, BasicResponseDelegate callback)
		{
			return StartCoroutine(Answer(() => callback(false, k_Unreachable)));
		}

		public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
		{
			return StartCoroutine(Answer(() => callback(false, k_Unreachable, new List<MatchInfoSnapshot>())));
		}

		IEnumerator Answer(System.Action respond)
		{
			yield return null;
			if (respond != null)
			{
				respond();
			}
		}
	}
}

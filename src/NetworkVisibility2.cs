/*
 * Leaves the choice of observers to other code: the first rebuild uses the networking default,
 * every later rebuild sets the observers to the connections in playersObserving, and
 * OnCheckObserver accepts any new connection.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

[RequireComponent (typeof(NetworkIdentity))]

public class NetworkVisibility2 : NetworkBehaviour
{
	GameController gc;
	public List <NetworkConnection> playersObserving = new List <NetworkConnection> ();
	public NetworkIdentity networkIdentity;

	void Awake ()
	{
		gc = GameController.gameController;
		networkIdentity = GetComponent <NetworkIdentity> ();
	}

	public override bool OnRebuildObservers (HashSet<NetworkConnection> observers, bool initial)
	{
		if (initial) {
			return base.OnRebuildObservers (observers, initial);
		}

		foreach (NetworkConnection item in playersObserving) {
			observers.Add (item);
		}

		return true;
	}

	public override bool OnCheckObserver (NetworkConnection newObserver)
	{
		return true;
	}
}

/*
 * Decides which network connections may see this object. On the server in multiplayer, an object
 * tagged "Item" starts out visible to every open connection, and after that each rebuild hands out
 * exactly the connections in playersObserving.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

[RequireComponent (typeof(NetworkIdentity))]

public class NetworkVisibility : NetworkBehaviour
{
	GameController gc;
	public List <NetworkConnection> playersObserving = new List <NetworkConnection> ();
	public NetworkIdentity networkIdentity;
	public bool isPlayer;
	public ObjectMultPlayfield objectMultPlayfield;

	void Awake ()
	{
		gc = GameController.gameController;

		networkIdentity = GetComponent <NetworkIdentity> ();
		objectMultPlayfield = GetComponent <ObjectMultPlayfield> ();

		if (tag == "Item" && gc.multiplayerMode && gc.serverPlayer) {
			foreach (NetworkConnection item in NetworkServer.connections) {
				if (item != null) {
					playersObserving.Add (item);
					networkIdentity.RebuildObservers (true);
				}
			}

			for (int i = 0; i < gc.playerAgentList.Count; i++) {
			}
		}
	}

	public override bool OnRebuildObservers (HashSet<NetworkConnection> observers, bool initial)
	{
		if (initial) {
			// Player objects, flagged already or named with "Playerr", take the networking default
			// on their first build. Every other case uses playersObserving only, including later
			// rebuilds of players.
			if (isPlayer || name.Contains ("Playerr")) {
				isPlayer = true;
				Debug.Log ("Initial RebuildObservers: " + name);
				return base.OnRebuildObservers (observers, initial);
			}
		}

		foreach (NetworkConnection item in playersObserving) {
			observers.Add (item);
		}

		return true;
	}

	public override bool OnCheckObserver (NetworkConnection newObserver)
	{
		// Only player objects accept a newly arriving connection on their own; any other object
		// gets observers only through a rebuild.
		if (name.Contains ("Playerr")) {
			isPlayer = true;
			return true;
		} else {
			return false;
		}
	}
}

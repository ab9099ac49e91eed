/*
 * Runs on the server for each player agent and decides which networked objects that player's
 * client observes. On a refresh, Update snapshots every live object, non-object agent and item
 * from the GameController and compares the snapshot by UID with the previous one. It adds this
 * client's connection to the playersObserving list of anything new, removes it from anything gone,
 * then rebuilds the observers of what was added. The same pass keeps primaryObserversList, a
 * static list of connections watching player agents, and schedules a delayed re-check for
 * connections that look broken.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof(CircleCollider2D))]

[NetworkSettings(channel = 4, sendInterval = 0.100f)]

public class NetworkVisibilityPlayer : NetworkBehaviour
{
	/// <summary>
	/// Radius of the required CircleCollider2D; SetVisualRadius keeps the two values in step.
	/// </summary>
	[SerializeField] int visRadius = 18;
	/// <summary>
	/// Milliseconds between visibility passes, compared against Time.time scaled by 1000.
	/// </summary>
	[SerializeField] float visUpdateInterval = 1000f;

	CircleCollider2D myCollider;
	/// <summary>
	/// Objects that gained this client's connection and still need RebuildObservers;
	/// RebuildChangedObjects empties it.
	/// </summary>
	List <ObjectMultPlayfield> changedObjects = new List <ObjectMultPlayfield> ();
	List <ObjectMultPlayfield> changedObjects2 = new List <ObjectMultPlayfield> ();

	public List <ObjectReal> currentObjects = new List<ObjectReal> ();
	public List <Agent> currentAgents = new List<Agent> ();
	public List <Item> currentItems = new List<Item> ();
	public List <Agent> currentPlayerAgents = new List<Agent> ();
	public List <int> currentObjectIDs = new List<int> ();
	public List <int> currentAgentIDs = new List<int> ();
	public List <int> currentItemIDs = new List<int> ();

	/// <summary>
	/// Static, so every player's instance reads and edits the same list.
	/// </summary>
	public static List <NetworkConnection> primaryObserversList = new List <NetworkConnection> ();

	float visUpdateTime;
	public Agent agent;
	public GameController gc;
	public bool doRebuildPlayerAgents;
	public bool primaryObserversListDirty;

	/// <summary>
	/// Set in Awake and by RefreshAll. The full diff in Update runs only while this is true and
	/// clears it, so the diff happens once per request.
	/// </summary>
	public bool doRefresh;

	/// <summary>
	/// Guards CheckBadConnectionAgain so only one delayed check runs per instance at a time.
	/// </summary>
	bool checkingBadConnectionAgain;

	void Awake ()
	{
		gc = GameController.gameController;
		agent = GetComponent <Agent> ();
		myCollider = GetComponent <CircleCollider2D> ();

		doRefresh = true;
	}

	/// <summary>
	/// Requests a fresh visibility diff from every player agent on its next pass, not only from
	/// this one.
	/// </summary>
	public void RefreshAll ()
	{
		for (int i = 0; i < gc.playerAgentList.Count; i++) {
			gc.playerAgentList [i].networkVisibilityPlayer.doRefresh = true;
		}
	}

	void Update ()
	{
		if (!NetworkServer.active || !gc.serverPlayer || !gc.loadCompleteEarly) {
			return;
		}

		// Example: with the default 1000, a last pass at 1.4 s and a current time of 2.5 s give
		// 2500 - 1400 = 1100 > 1000, so the pass runs.
		if ((Time.time * 1000f - visUpdateTime) > visUpdateInterval) {
			if (agent != gc.playerAgent || agent != GetComponent <Agent> ()) {
				// If the agent isn't readyForObjects yet, doRefresh stays set and the diff is
				// retried on a later pass.
				if (agent.readyForObjects && doRefresh) {
					doRefresh = false;
					List <ObjectReal> theseObjects = new List <ObjectReal> ();
					List <int> theseObjectIDs = new List <int> ();
					for (int i = 0; i < gc.objectRealListWithDestroyed.Count; i++) {
						if (gc.objectRealListWithDestroyed [i] != null  && agent.readyForObjects) {
							theseObjects.Add (gc.objectRealListWithDestroyed [i]);
							theseObjectIDs.Add (gc.objectRealListWithDestroyed [i].UID);
						}
					}


					// Anything whose UID wasn't in the last snapshot gains this client's
					// connection and is queued for a rebuild.
					for (int i = 0; i < theseObjects.Count; i++) {
						if (currentObjectIDs.Contains (theseObjects [i].UID) == false) {
							ObjectMultPlayfield net2 = theseObjects [i].objectMultPlayfield;
							if (net2 != null && connectionToClient != null) {
								net2.playersObserving.Add (connectionToClient);
								changedObjects.Add (net2);
							}
						}
					}

					// Entries that vanished from the new snapshot lose the connection.
					for (int i = 0; i < currentObjects.Count; i++) {
						if (theseObjectIDs.Contains (currentObjectIDs[i]) == false && currentObjects [i] != null) {
							ObjectMultPlayfield net2 = currentObjects [i].objectMultPlayfield;
							if (net2 != null && connectionToClient != null) {
								net2.playersObserving.Remove (connectionToClient);
							}
						}
					}


					List <Agent> theseAgents = new List <Agent> ();
					List <int> theseAgentIDs = new List <int> ();
					for (int i = 0; i < gc.agentList.Count; i++) {
						if (gc.agentList [i] != null  && agent.readyForObjects && gc.agentList [i].objectAgent == false) {
							theseAgents.Add (gc.agentList [i]);
							theseAgentIDs.Add (gc.agentList [i].UID);
						}
					}

					for (int i = 0; i < theseAgents.Count; i++) {
						if (currentAgentIDs.Contains (theseAgentIDs [i]) == false) {
							ObjectMultPlayfield net2 = theseAgents [i].objectMultPlayfield;
							// Entries whose isPlayer is true are skipped; player visibility goes
							// through primaryObserversList below.
							if (net2 != null && connectionToClient != null && net2.isPlayer == false) {
								net2.playersObserving.Add (connectionToClient);
								changedObjects.Add (net2);
							}
						}
					}

					for (int i = 0; i < currentAgents.Count; i++) {
						// Only departed agents with playerColor 0 lose the connection.
						if (theseAgentIDs.Contains (currentAgentIDs[i]) == false && currentAgents[i] != null && currentAgents[i].playerColor == 0) {
							ObjectMultPlayfield net2 = currentAgents [i].objectMultPlayfield;
							if (net2 != null && connectionToClient != null && net2.isPlayer == false) {
								net2.playersObserving.Remove (connectionToClient);
							}
						}
					}


					List <Item> theseItems = new List <Item> ();
					List <int> theseItemIDs = new List <int> ();
					for (int i = 0; i < gc.itemList.Count; i++) {
						theseItems.Add (gc.itemList [i]);
						theseItemIDs.Add (gc.itemList [i].UID);
					}

					for (int i = 0; i < theseItems.Count; i++) {
						if (currentItemIDs.Contains (theseItemIDs[i]) == false) {
							ObjectMultPlayfield net2 = theseItems [i].objectMultPlayfield;
							if (net2 != null && connectionToClient != null) {
								net2.playersObserving.Add (connectionToClient);
								changedObjects.Add (net2);
							}
						}
					}

					for (int i = 0; i < currentItems.Count; i++) {
						if (theseItemIDs.Contains (currentItemIDs[i]) == false && currentItems [i] != null) {
							ObjectMultPlayfield net2 = currentItems [i].objectMultPlayfield;
							if (net2 != null && connectionToClient != null) {
								net2.playersObserving.Remove (connectionToClient);
							}
						}
					}

					currentObjects.Clear ();
					currentObjects = theseObjects;
					currentObjectIDs.Clear ();
					currentObjectIDs = theseObjectIDs;

					currentAgents.Clear ();
					currentAgents = theseAgents;
					currentAgentIDs.Clear ();
					currentAgentIDs = theseAgentIDs;

					currentItems.Clear ();
					currentItems = theseItems;
					currentItemIDs.Clear ();
					currentItemIDs = theseItemIDs;

					RebuildChangedObjects ();
				}
			 }
				
			// Any exception in this block is swallowed, and visUpdateTime is still updated
			// afterwards.
			try {
				if (agent.networkIdentity.observers.Count > 0) {
					ObjectMultPlayfield net2 = agent.objectMultPlayfield;

					foreach (NetworkConnection item in agent.networkIdentity.observers) {
						// A connection seen for the first time joins the shared list and forces a
						// rebuild of this agent's observers.
						if (primaryObserversList.Contains (item) == false) {
							primaryObserversList.Add (item);
							doRebuildPlayerAgents = true;
						} 

						// A connection with no playerControllers list is dropped from the shared
						// list at once and re-checked a second later.
						if (item.playerControllers == null) {
							Debug.Log ("NetConnection Null");
							StartCoroutine (CheckBadConnectionAgain (net2, item));

							primaryObserversList.Remove (item);
							doRebuildPlayerAgents = true;
						} else {
							bool stopNow = false;
							if (item.playerControllers != null && item.playerControllers.Count == 0) {
								stopNow = true;
							}

							// Zero controllers, or an owned-objects collection that exists but is
							// empty, only schedules the re-check and removes nothing now.
							if (stopNow == false) {
								if (item.clientOwnedObjects != null && item.clientOwnedObjects.Count == 0) {
									stopNow = true;
								}
							}

							if (stopNow) {
								Debug.Log ("PlayerController 0 on Connection");
								StartCoroutine (CheckBadConnectionAgain (net2, item));
							}
						}
					}

					// playersObserving is filled with the whole shared list only for this rebuild
					// and emptied right after it. Every player is also marked
					// primaryObserversListDirty.
					if (doRebuildPlayerAgents) {
						Debug.Log ("RebuildPlayerAgent " + name + " - " + primaryObserversList.Count);
						for (int i = 0; i < primaryObserversList.Count; i++) {
							net2.playersObserving.Add (primaryObserversList [i]);
						}

						for (int i = 0; i < gc.playerAgentList.Count; i++) {
							gc.playerAgentList [i].networkVisibilityPlayer.primaryObserversListDirty = true;
						}

						net2.networkIdentity.RebuildObservers (false);
					}
					doRebuildPlayerAgents = false;
					net2.playersObserving.Clear ();
					primaryObserversListDirty = false;
				}
			} catch {
			}

			visUpdateTime = Time.time * 1000f;
		}
	}

	/// <summary>
	/// Waits one second, then walks a copy of the agent's observers, since the rebuilds below can
	/// change that set. If an observer has no player controllers or no owned objects, netConnection
	/// itself leaves primaryObserversList and each player agent is rebuilt with the rest. Calls
	/// made while a check is pending end at once.
	/// </summary>
	IEnumerator CheckBadConnectionAgain (ObjectMultPlayfield net2, NetworkConnection netConnection)
	{
		if (checkingBadConnectionAgain == false) {
			checkingBadConnectionAgain = true;

			yield return new WaitForSeconds (1f);

			foreach (NetworkConnection observer in new List <NetworkConnection> (agent.networkIdentity.observers)) {
				try {
					if (observer.playerControllers.Count == 0 || observer.clientOwnedObjects.Count == 0) {
						if (net2 != null && netConnection != null) {
							Debug.Log ("Removed PlayerController 0 Connection");
							if (primaryObserversList.Contains (netConnection)) {
								primaryObserversList.Remove (netConnection);
								foreach (Agent thisAgent in gc.playerAgentList) {
									for (int i = 0; i < primaryObserversList.Count; i++) {
										thisAgent.objectMultPlayfield.playersObserving.Add (primaryObserversList [i]);
									}
									thisAgent.networkIdentity.RebuildObservers (false);
								}
							}
						}
					}
				} catch {
					// An observer whose collections are null lands here and is logged, so the loop
					// continues.
					Debug.LogError ("CheckBadConnectionAgain Error - " + observer);
				}
			}

			checkingBadConnectionAgain = false;
			yield break;
		}
	}
		
	/// <summary>
	/// Called only at the end of a refresh diff, so objects queued by HasEntered wait for the next
	/// refresh.
	/// </summary>
	void RebuildChangedObjects ()
	{
		foreach (ObjectMultPlayfield item in changedObjects) {
				item.networkIdentity.RebuildObservers (false);
		}
		changedObjects.Clear ();
	}

	/// <summary>
	/// Looks for ObjectMultPlayfield on the collider's parent, so colliders at the root of the
	/// hierarchy are ignored.
	/// </summary>
	public void HasEntered (Collider2D col)
	{
		if (col.transform.parent == null) {
			return;
		}

		ObjectMultPlayfield net2 = col.transform.parent.GetComponent <ObjectMultPlayfield> ();
		if (net2 != null && connectionToClient != null) {
			net2.playersObserving.Add (connectionToClient);
			changedObjects.Add (net2);
		}
	}

	/// <summary>
	/// Removes this client's connection from the parent object's list, with the same parent rule as
	/// HasEntered.
	/// </summary>
	public void HasExited (Collider2D col)
	{
		if (col.transform.parent == null) {
			return;
		}

		ObjectMultPlayfield net2 = col.transform.parent.GetComponent <ObjectMultPlayfield> ();
		if (net2 != null && connectionToClient != null) {
			net2.playersObserving.Remove (connectionToClient);

			Debug.LogError ("REMOVE: " + agent + " - " + net2 + " - " + connectionToClient);
		}
	}

	public void SetVisualRadius (int radius)
	{
		visRadius = radius;
		myCollider.radius = radius;
	}

	public void SetUpdateInterval (float interval)
	{
		visUpdateInterval = interval;
	}
}

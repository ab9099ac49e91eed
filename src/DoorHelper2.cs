/*
 * A second trigger at a door that tracks agents standing on it and makes a noise when a visible
 * agent enters an open door. It also carries out the close requests that DoorHelper stores in
 * tryToCloseDoorAgent and hasTryToCloseDoorAgent. Each ObjectLateUpdate lets walking agents on the
 * helper collide with the door, which cancels a pending close. Otherwise it starts a coroutine
 * that closes the door after a short wait. RevertAllVars clears the request and the agent list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorHelper2 : ObjectReal {

	public Door door;
	/// <summary>
	/// Agents currently inside this trigger, filled by OnTriggerEnter2D and emptied by
	/// OnTriggerExit2D.
	/// </summary>
	public List<Agent> agentsOnDoorHelper = new List<Agent> ();

	public Agent tryToCloseDoorAgent;
	public bool hasTryToCloseDoorAgent;

	public void SetVars () { // RUNS WHEN GAMEOBJECT FIRST CREATED
		notRealObject = true;
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noInterest = true;
		noShadow = true;
		dontRecycleOrDestroy = true;
		BoxCollider2D bc2 = GetComponent<BoxCollider2D>();
		BoxCollider2D bc2Child = objectSprite.GetComponent<BoxCollider2D>();
		if (bc2.size != new Vector2(0.64f, 0.64f)) {
			bc2.size = new Vector2(0.64f, 0.64f);
		}
		if (bc2Child.size != Vector2.zero) {
			objectSprite.GetComponent<BoxCollider2D>().size = Vector2.zero;
		}
		hasLateUpdate = true;
	}

	public override void RevertAllVars () {
		tryToCloseDoorAgent = null;
		hasTryToCloseDoorAgent = false;
		agentsOnDoorHelper.Clear ();
	}

	protected override void Awake () {
		base.Awake ();
		SetVars ();
	}

	public override void RecycleAwake () {
		base.RecycleAwake ();
		SetVars ();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.CompareTag ("Agent")) {
			Agent agentScript = other.GetComponent<Agent> ();
			// The Contains check keeps each agent in the list once, so the single Remove on exit
			// takes it out fully.
			if (!agentsOnDoorHelper.Contains (agentScript)) {
				agentsOnDoorHelper.Add (agentScript);
			}
			// Invisible or ghost agents, and closed doors, make no noise.
			if (door != null && door.open && !agentScript.invisible && !agentScript.ghost) {
				float newXAdjust = 0;
				float newYAdjust = 0;
				float newYAdjust2 = 0;
				// Offsets depend on the door's facing. For "S" the noise spawns 0.26 below the
				// helper, and the agent's tile is sampled 0.26 above the agent. For "E" or "W"
				// only x moves by 0.14, and other strings leave every offset at 0.
				if (door.direction == "N") {
					newYAdjust = 0;
					newYAdjust2 = -0.26f;
				} else if (door.direction == "S") {
					newYAdjust = -0.26f;
					newYAdjust2 = 0.26f;
				} else if (door.direction == "E") {
					newXAdjust = -0.14f;
				} else if (door.direction == "W") {
					newXAdjust = 0.14f;
				}
				Vector3 newAgentPosition = new Vector3 (agentScript.tr.position.x + newXAdjust, agentScript.tr.position.y + newYAdjust2, agentScript.tr.position.z); // Noise shows where a guard walks into door and makes them look around.
				Vector3 newSpawnPosition = new Vector3 (tr.position.x + newXAdjust, tr.position.y + newYAdjust, tr.position.z); // Used to spawn noise.
				// The noise is raised only if the sampled tile's owner differs from this helper's
				// owner, or the door was locked, and only on the server.
				if (gc.tileInfo.GetTileData (newAgentPosition).owner != owner || door.wasLocked) {
					if (gc.serverPlayer) {
						gc.spawnerMain.SpawnNoise (newSpawnPosition, 0.2f, null, null, agentScript);
					}
				}
			}
		}
	}
	void OnTriggerExit2D (Collider2D other) {
		if (other.CompareTag ("Agent")) {
			Agent agentScript = other.GetComponent<Agent> ();
			agentsOnDoorHelper.Remove (agentScript);
		}
	}
	IEnumerator CloseDoorNextFrame () {
		// Waits 0.05 seconds before acting on the request.
		yield return new WaitForSeconds (0.05f);
        if (tryToCloseDoorAgent != null) {
			// The cooldown is set before the close attempt, so ObjectLateUpdate skips its
			// walking-agent loop for the next 0.25 seconds.
			door.doorCooldown = 0.25f;
			// A blocked door stays open, but the request is cleared either way.
			if (!door.DoorBlocked (true)) {
				door.CloseDoor (tryToCloseDoorAgent);
			}
			tryToCloseDoorAgent = null;
			hasTryToCloseDoorAgent = false;
		}
	}
	public override void ObjectLateUpdate () {
		if (door != null) {
			if (door.doorCooldown <= 0) {
				// Runs only when the door's cooldown has run out.
				for (int i = 0; i < agentsOnDoorHelper.Count; i++) {
					Agent curAgent = agentsOnDoorHelper [i];
					if (curAgent != null) {
						// A walking agent on the helper collides with the door and cancels any
						// pending close, so the door is not shut on someone moving through it.
						if (curAgent.walking) {
							door.ObjectCollide (curAgent, false);
							hasTryToCloseDoorAgent = false;
						}
						// The agent that asked for the close is dropped while it still stands on
						// this helper.
						if (tryToCloseDoorAgent != null && tryToCloseDoorAgent == curAgent) {
							tryToCloseDoorAgent = null;
						}
					}
				}
			}
			// A request that was not cancelled starts the delayed close. Otherwise both request
			// fields are cleared.
			if (hasTryToCloseDoorAgent) {
				StartCoroutine (CloseDoorNextFrame ());
			} else {
				tryToCloseDoorAgent = null;
				hasTryToCloseDoorAgent = false;
			}

		}
	}
}

/*
 * A trigger square at a door that, when a non-player agent walks off it in an idle state, asks the
 * door's DoorHelper2 to close the door behind that agent. SetVars sets flags so the helper blocks
 * nothing and takes no clicks or shadow, and gives it a 0.64 by 0.64 collider while its sprite's
 * collider gets zero size.
 */
using UnityEngine;

public class DoorHelper : ObjectReal {

	public Door door;

	/// <summary>
	/// Called from both Awake and RecycleAwake, so a reused helper ends up with the same flags and
	/// sizes; each collider size is written only when it differs.
	/// </summary>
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
	}

	public override void RevertAllVars () {
	}

	protected override void Awake () {
		base.Awake ();
		SetVars ();
	}

	public override void RecycleAwake () {
		base.RecycleAwake ();
		SetVars ();
	}

	void OnTriggerExit2D (Collider2D other) {
		if (other.CompareTag ("Agent")) {
			Agent agentScript = other.GetComponent<Agent> ();
			// The close request is made only on the server, and only for an agent with isPlayer 0
			// that is pathing, has no job or warning, and whose latest goal is not Battle.
			if (gc.serverPlayer && agentScript.isPlayer == 0 && agentScript.pathing == 1 && agentScript.job == "" && agentScript.canWarn == null && agentScript.mostRecentGoalCode != goalType.Battle) { // Only attempt to close door if doing a noninteresting thing.
				// The door must be open with its cooldown run out, and the agent must no longer
				// have line of sight to the door's position.
				if (door != null && door.doorCooldown <= 0 && door.open && !agentScript.movement.HasLOSPositionNormal (door.tr.position) && door.extraVar != 9 && door.extraVar != 10) { // Ignore double-doors or the revolving door here.
					// The agent must own the door in the same starting chunk, or be fleeing or
					// wandering in owned property.
					if ((door.owner == agentScript.ownerID && door.startingChunk == agentScript.startingChunk) || agentScript.mostRecentGoalCode == goalType.Flee || agentScript.mostRecentGoalCode == goalType.WanderInOwnedProperty) { // Npc's close doors that they pass through.
						DoorHelper2 doorHelper2 = door.doorHelper2.GetComponent<DoorHelper2> ();
						// The first agent to qualify is kept; later exits do not replace a pending
						// request until DoorHelper2 clears it.
						if (doorHelper2.tryToCloseDoorAgent == null) {
							doorHelper2.tryToCloseDoorAgent = agentScript;
							doorHelper2.hasTryToCloseDoorAgent = true;
						}
					}
				}
			}
		}
	}
}

/*
 * Keeps an agent's accuracy, endurance, speed, health, maximum health, traits, status effects,
 * shakedown revenue and damage to objects in step between host and clients. Most features share
 * one route: a public entry method returns outside gc.multiplayerMode; after that the host
 * (gc.serverPlayer) broadcasts with a CallRpc sender, while an owning client sends a CallCmd. Each
 * Cmd handler runs on the server, applies the change to the server's copy and rebroadcasts. Each
 * Rpc handler skips the host and the agent's local player, which already hold the value. Backup
 * variants target gc.backupAgent1 to gc.backupAgent4, chosen by playerColor.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs on the server for the client that owns this ObjectMult. The server's copy of the agent
	/// takes the new accuracy first, and only then does CallRpcSetAccuracy relay it to every
	/// client.
	/// </summary>
	[Command]
	public void CmdSetAccuracy(int accuracyNum)
	{
		agent.SetAccuracy(accuracyNum);
		CallRpcSetAccuracy(accuracyNum);
	}

	/// <summary>
	/// Applies a backup agent's accuracy on clients. The host returns because it already applied
	/// the value in CmdSetAccuracyBackup, and the client whose local player this is returns because
	/// it sent the change. When playerColor is outside 1 to 4, GetBackupAgent yields null, the call
	/// on it throws, and the empty catch drops the update without logging.
	/// </summary>
	[ClientRpc]
	public void RpcSetAccuracyBackup(int accuracyNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			try
			{
				Agent backupAgent = GetBackupAgent();
				backupAgent.SetAccuracy(accuracyNum);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Server side of a backup accuracy change: it sets the backup agent matching this player's
	/// color, then relays. If no backup agent matches, the throw happens before the relay, so no
	/// client hears of the change.
	/// </summary>
	[Command]
	public void CmdSetAccuracyBackup(int accuracyNum)
	{
		try
		{
			Agent backupAgent = GetBackupAgent();
			backupAgent.SetAccuracy(accuracyNum);
			CallRpcSetAccuracyBackup(accuracyNum);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Forwards an endurance change to the other peers without changing this agent itself. Because
	/// the receivers skip the host and the local player, the caller must already have applied the
	/// value on its own side. A backup agent's change is sent through the objectMult of the player
	/// agent with the same color, and the Backup handlers map back with GetBackupAgent, so every
	/// peer updates the same backup slot.
	/// </summary>
	public void SetEndurance(int enduranceNum)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (agent.isBackup)
		{
			try
			{
				Agent fromBackupAgent = GetFromBackupAgent();
				// GetFromBackupAgent returns null when no player has the slot's color; the
				// resulting exception is swallowed, so the change then stays local.
				if (gc.serverPlayer)
				{
					fromBackupAgent.objectMult.CallRpcSetEnduranceBackup(enduranceNum);
				}
				else
				{
					fromBackupAgent.objectMult.CallCmdSetEnduranceBackup(enduranceNum);
				}
			}
			catch
			{
			}
			// Without this return, the backup agent's value would also go out a second time as a
			// plain endurance change for the backup agent's own ObjectMult.
			return;
		}
		// On the host the broadcast goes out at once. A client instead asks the server, which
		// applies the value in CmdSetEndurance and then broadcasts the same Rpc, so every client
		// is reached either way.
		if (gc.serverPlayer)
		{
			CallRpcSetEndurance(enduranceNum);
		}
		else
		{
			CallCmdSetEndurance(enduranceNum);
		}
	}

	/// <summary>
	/// The host skips because it sent this or already applied it in CmdSetEndurance. The local
	/// player skips because its own side set the value before calling SetEndurance.
	/// </summary>
	[ClientRpc]
	public void RpcSetEndurance(int enduranceNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetEndurance(enduranceNum);
		}
	}

	/// <summary>
	/// The server's copy is updated before the relay goes out. RpcSetEndurance then filters out the
	/// host and the owning client.
	/// </summary>
	[Command]
	public void CmdSetEndurance(int enduranceNum)
	{
		agent.SetEndurance(enduranceNum);
		CallRpcSetEndurance(enduranceNum);
	}

	/// <summary>
	/// Backup counterpart of RpcSetEndurance. A null backup agent makes the set throw, and the
	/// empty catch ignores it.
	/// </summary>
	[ClientRpc]
	public void RpcSetEnduranceBackup(int enduranceNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			try
			{
				Agent backupAgent = GetBackupAgent();
				backupAgent.SetEndurance(enduranceNum);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Applies endurance to the backup agent for this player's color. The relay sits inside the
	/// try, so it is sent only if that lookup and set succeed.
	/// </summary>
	[Command]
	public void CmdSetEnduranceBackup(int enduranceNum)
	{
		try
		{
			Agent backupAgent = GetBackupAgent();
			backupAgent.SetEndurance(enduranceNum);
			CallRpcSetEnduranceBackup(enduranceNum);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Same routing as SetEndurance, applied to speed. Backup agents go through the matching
	/// player's objectMult with the Backup messages; every other agent goes through the host
	/// broadcast or a Command.
	/// </summary>
	public void SetSpeed(int speedNum)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (agent.isBackup)
		{
			try
			{
				Agent fromBackupAgent = GetFromBackupAgent();
				if (gc.serverPlayer)
				{
					fromBackupAgent.objectMult.CallRpcSetSpeedBackup(speedNum);
				}
				else
				{
					fromBackupAgent.objectMult.CallCmdSetSpeedBackup(speedNum);
				}
			}
			catch
			{
			}
			return;
		}
		if (gc.serverPlayer)
		{
			CallRpcSetSpeed(speedNum);
		}
		else
		{
			CallCmdSetSpeed(speedNum);
		}
	}

	/// <summary>
	/// Client-side apply for a speed broadcast. It is skipped on the host and for the local player.
	/// </summary>
	[ClientRpc]
	public void RpcSetSpeed(int speedNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetSpeed(speedNum);
		}
	}

	/// <summary>
	/// Sets the server's copy first, then sends the broadcast that RpcSetSpeed filters.
	/// </summary>
	[Command]
	public void CmdSetSpeed(int speedNum)
	{
		agent.SetSpeed(speedNum);
		CallRpcSetSpeed(speedNum);
	}

	/// <summary>
	/// Sets a backup agent's speed on clients. Any failure to resolve the backup agent is silently
	/// dropped.
	/// </summary>
	[ClientRpc]
	public void RpcSetSpeedBackup(int speedNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			try
			{
				Agent backupAgent = GetBackupAgent();
				backupAgent.SetSpeed(speedNum);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Server apply and relay for a backup agent's speed. A failed lookup throws before
	/// CallRpcSetSpeedBackup, so nothing is sent.
	/// </summary>
	[Command]
	public void CmdSetSpeedBackup(int speedNum)
	{
		try
		{
			Agent backupAgent = GetBackupAgent();
			backupAgent.SetSpeed(speedNum);
			CallRpcSetSpeedBackup(speedNum);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Maps this agent's playerColor to its backup slot: color 1 gives gc.backupAgent1, up to color
	/// 4, which gives gc.backupAgent4. Any other color, such as 0, returns null; every caller in
	/// this class meets that inside a try with an empty catch.
	/// </summary>
	public Agent GetBackupAgent()
	{
		if (agent.playerColor == 1)
		{
			return gc.backupAgent1;
		}
		if (agent.playerColor == 2)
		{
			return gc.backupAgent2;
		}
		if (agent.playerColor == 3)
		{
			return gc.backupAgent3;
		}
		if (agent.playerColor == 4)
		{
			return gc.backupAgent4;
		}
		return null;
	}

	/// <summary>
	/// Reverse of GetBackupAgent: finds which backup slot holds this agent, then returns the first
	/// agent in gc.playerAgentList with that playerColor. For example, if this agent is
	/// gc.backupAgent3, num becomes 3 and the first player with color 3 is returned; if there is
	/// none, the result is null.
	/// </summary>
	public Agent GetFromBackupAgent()
	{
		int num = 0;
		// The checks are not chained with else, so if one agent sits in several slots, the highest
		// slot number wins. An agent in no slot keeps num at 0, and the loop then returns any
		// player whose color is 0.
		if (agent == gc.backupAgent1)
		{
			num = 1;
		}
		if (agent == gc.backupAgent2)
		{
			num = 2;
		}
		if (agent == gc.backupAgent3)
		{
			num = 3;
		}
		if (agent == gc.backupAgent4)
		{
			num = 4;
		}
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			if (gc.playerAgentList[i].playerColor == num)
			{
				return gc.playerAgentList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Routes a health change that the local side has just applied. It packs the damager into a
	/// name and one extra byte, then picks one of three routes by role. A non-host peer that
	/// matches neither client branch, such as one holding another human's agent, sends nothing.
	/// </summary>
	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient, float finalHealthNum)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		// The damager travels as a name, not an object reference. An empty name means no damager
		// object was given.
		string text = "";
		byte b = 0;
		// Extra byte b is 1 when this client's own player agent has just landed a backstab or
		// sleep kill, and 2 for a rubber bullet. The rubber check runs later, so 2 overrides 1.
		// The backstab test reads gc.playerAgent, not the damaged agent.
		if (!gc.serverPlayer && (gc.playerAgent.melee.successfullyBackstabbed || gc.playerAgent.melee.successfullySleepKilled))
		{
			b = 1;
		}
		if (damagerObject != null)
		{
			text = damagerObject.objectName;
			// Zombie spit is sent under the fixed name ZombieSpit, which CmdChangeHealthNPC tests
			// for.
			if (damagerObject.bulletType == bulletStatus.ZombieSpit)
			{
				text = "ZombieSpit";
			}
			if (damagerObject.isBullet && damagerObject.playfieldObjectBullet.rubber)
			{
				b = 2;
			}
		}
		// Own player on a client with a valid source: the server reapplies the change. The int
		// casts truncate toward zero, so -12.7 arrives as -12.
		if (!gc.serverPlayer && agent.objectMultAgent.isLocalPlayer && cameFromClient != NetworkInstanceId.Invalid)
		{
			Debug.Log("CmdChangeHealth " + healthNum + " - " + finalHealthNum);
			CallCmdChangeHealth((int)healthNum, text, (int)finalHealthNum, b);
		}
		else if (!gc.serverPlayer && agent.isPlayer == 0)
		{
			// An NPC damaged on a client sends its Command through gc.playerAgent's objectMult,
			// because a client can send Commands only from its own player object. The attacker id
			// prefers justHitByAgent2, then the mind-control attacker; otherwise it stays Invalid,
			// and the server records no attacker.
			NetworkInstanceId id = NetworkInstanceId.Invalid;
			if (agent.justHitByAgent2 != null)
			{
				id = agent.justHitByAgent2.objectNetID;
			}
			else if (agent.justHitByAgentClientMindControl != null)
			{
				id = agent.justHitByAgentClientMindControl.objectNetID;
			}
			gc.playerAgent.objectMult.CallCmdChangeHealthNPC(agent.objectNetID, (int)healthNum, text, (int)finalHealthNum, b, id, agent.deathMethod);
		}
		else if (gc.serverPlayer)
		{
			// The host sends only the agent's maximum health, not its current value.
			// RpcChangeHealth copies it into healthMax and oma.healthMax on the other clients.
			agent.objectMult.CallRpcChangeHealth(agent.healthMax);
		}
	}

	/// <summary>
	/// Server copy of the owner's health change. The damager object is null and its name is passed
	/// instead, with this agent's own netId as the source.
	/// </summary>
	[Command]
	public void CmdChangeHealth(int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar)
	{
		Debug.Log("CmdChangeHealth " + healthNum + " - " + finalHealthNum);
		agent.statusEffects.ChangeHealth(healthNum, null, agent.objectNetID, finalHealthNum, damagerObjectName, extraVar);
	}

	/// <summary>
	/// Server side of an NPC health change reported by a client. It finds the NPC and, if the
	/// attacker is also found, records that attacker as the last hitter and decides whether the NPC
	/// rises as a zombie on death. It then applies the change with the attacker's id as the source.
	/// </summary>
	[Command]
	public void CmdChangeHealthNPC(NetworkInstanceId agentID, int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar, NetworkInstanceId justHitByID, string deathMethod)
	{
		// If the NPC no longer exists on the server, the whole update is dropped.
		if (!(NetworkServer.FindLocalObject(agentID) != null))
		{
			return;
		}
		Agent component = NetworkServer.FindLocalObject(agentID).GetComponent<Agent>();
		// An Invalid or vanished attacker id skips every zombie rule below; the health change
		// still applies.
		GameObject gameObject = NetworkServer.FindLocalObject(justHitByID);
		if (gameObject != null)
		{
			Agent component2 = gameObject.GetComponent<Agent>();
			component.SetJustHitByAgent(component2);
			component.justHitByAgent2 = component2;
			component.lastHitByAgent = component2;
			// Non-player NPCs that are not bodyguarded get zombieWhenDead in three cases: a
			// zombified attacker hits in melee; a zombified attacker hits with no named damager
			// and the NPC is not shrunk; or the damager is ZombieSpit, whatever the attacker.
			if (damagerObjectName == "Melee" && component2.zombified)
			{
				if (component.isPlayer == 0 && !component.oma.bodyGuarded)
				{
					component.zombieWhenDead = true;
				}
			}
			else if (damagerObjectName == "" && component2.zombified && !component.shrunk)
			{
				if (component.isPlayer == 0 && !component.oma.bodyGuarded)
				{
					component.zombieWhenDead = true;
				}
			}
			else if (damagerObjectName == "ZombieSpit" && component.isPlayer == 0 && !component.oma.bodyGuarded)
			{
				component.zombieWhenDead = true;
			}
		}
		// An empty deathMethod keeps whatever death method the server already holds.
		if (deathMethod != "")
		{
			component.deathMethod = deathMethod;
		}
		component.statusEffects.ChangeHealth(healthNum, null, justHitByID, finalHealthNum, damagerObjectName, extraVar);
	}

	/// <summary>
	/// Unity cannot start a coroutine on an inactive GameObject, so an inactive agent sends no
	/// health bar update.
	/// </summary>
	public void ChangePlayerHealthBar()
	{
		if (agent.go.activeSelf)
		{
			StartCoroutine(ChangePlayerHealthBar2());
		}
	}

	/// <summary>
	/// Waits for the end of the frame so that agent.health is read after the rest of this frame's
	/// changes. Each call still sends its own message.
	/// </summary>
	private IEnumerator ChangePlayerHealthBar2()
	{
		yield return new WaitForEndOfFrame();
		if (gc.serverPlayer)
		{
			CallRpcChangePlayerHealthBar(agent.health);
		}
		else
		{
			CallCmdChangePlayerHealthBar(agent.health);
		}
	}

	/// <summary>
	/// The server takes the client's reported health as given, refreshes the health bar if one
	/// exists, then relays the server's value.
	/// </summary>
	[Command]
	public void CmdChangePlayerHealthBar(float myHealth)
	{
		agent.health = myHealth;
		if (agent.agentHealthBar != null)
		{
			agent.agentHealthBar.ChangeHealth(true);
		}
		CallRpcChangePlayerHealthBar(agent.health);
	}

	/// <summary>
	/// Other clients copy the health and refresh the bar; the host and the owning client skip.
	/// </summary>
	[ClientRpc]
	public void RpcChangePlayerHealthBar(float myHealth)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.health = myHealth;
			if (agent.agentHealthBar != null)
			{
				agent.agentHealthBar.ChangeHealth(true);
			}
		}
	}

	/// <summary>
	/// Only the maximum is synced here. oma.healthMax keeps an int copy, so 99.9 becomes 99.
	/// </summary>
	[ClientRpc]
	public void RpcChangeHealth(float healthMax)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.healthMax = healthMax;
			agent.oma.healthMax = (int)healthMax;
			if (agent.agentHealthBar != null)
			{
				agent.agentHealthBar.ChangeHealth();
			}
		}
	}

	/// <summary>
	/// Applies only where this agent is the local player, the reverse of most handlers in this
	/// class. This lets the server change a player's health on that player's own machine.
	/// </summary>
	[ClientRpc]
	public void RpcChangeHealthFromServer(int healthNum)
	{
		if (agent.localPlayer)
		{
			agent.statusEffects.ChangeHealth(healthNum);
		}
	}

	/// <summary>
	/// Copies the maximum into oma first, truncated to int. The host sends it for its own player at
	/// any time, but for other agents only after gc.loadComplete; a client sends it only for its
	/// own player. In every other case only the local copy changes, and dummies are never synced.
	/// </summary>
	public void ChangeHealthMax()
	{
		if (gc.multiplayerMode && !agent.isDummy)
		{
			oma.healthMax = (int)agent.healthMax;
			if (gc.serverPlayer && (agent.localPlayer || gc.loadComplete))
			{
				CallRpcChangeHealthMax((int)agent.healthMax);
			}
			else if (agent.localPlayer)
			{
				CallCmdChangeHealthMax((int)agent.healthMax);
			}
		}
	}

	/// <summary>
	/// The server takes the client's value and relays it; RpcChangeHealthMax skips the host and the
	/// owner.
	/// </summary>
	[Command]
	public void CmdChangeHealthMax(int healthMax)
	{
		agent.healthMax = healthMax;
		agent.oma.healthMax = healthMax;
		CallRpcChangeHealthMax(healthMax);
	}

	[ClientRpc]
	public void RpcChangeHealthMax(int healthMax)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.healthMax = healthMax;
			agent.oma.healthMax = healthMax;
		}
	}

	/// <summary>
	/// Applies damage from this player's agent to an ObjectReal found by id; a missing object is
	/// ignored. With damageAccumulates set, DamagedObject receives the running total instead of the
	/// single hit: 10 already taken plus a 5 hit passes 15.
	/// </summary>
	[Command]
	public void CmdDamageObject(NetworkInstanceId objectID, int damageVal)
	{
		if (!(NetworkServer.FindLocalObject(objectID) != null))
		{
			return;
		}
		ObjectReal component = NetworkServer.FindLocalObject(objectID).GetComponent<ObjectReal>();
		Debug.Log("CmdDamageObject - " + component + " - " + damageVal);
		component.lastHitByAgent = agent;
		if (!component.damageAccumulates)
		{
			component.DamagedObject(agent, damageVal);
		}
		else
		{
			component.damageTotal += damageVal;
			component.DamagedObject(agent, component.damageTotal);
		}
	}

	/// <summary>
	/// NPC-attacker variant. Both the object and the attacking agent must still exist on the
	/// server, or nothing happens; the attacker is recorded as lastHitByAgent before the damage is
	/// applied.
	/// </summary>
	[Command]
	public void CmdDamageObjectNPC(NetworkInstanceId agentID, NetworkInstanceId objectID, int damageVal)
	{
		if (!(NetworkServer.FindLocalObject(objectID) != null))
		{
			return;
		}
		ObjectReal component = NetworkServer.FindLocalObject(objectID).GetComponent<ObjectReal>();
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (!(gameObject != null))
		{
			return;
		}
		Agent component2 = gameObject.GetComponent<Agent>();
		Debug.Log("CmdDamageObjectNPC - " + component + " - " + damageVal);
		component.lastHitByAgent = component2;
		if (!component.damageAccumulates)
		{
			component.DamagedObject(component2, damageVal);
			return;
		}
		component.damageTotal += damageVal;
		component.DamagedObject(component2, component.damageTotal);
	}

	/// <summary>
	/// Damages an object found by position rather than by id. An ObjectReal overlap is tried first,
	/// then a sprite overlap that leads back to its playFieldObject. A hit is applied on the
	/// server, relayed by position and passed to gc.OwnCheck; a miss sends nothing.
	/// </summary>
	[Command]
	public void CmdDamageSimpleObject(Vector2 objectPos, int damageVal)
	{
		GameObject hitObject = gc.tileInfo.IsOverlapping(objectPos, "ObjectReal");
		if (hitObject == null)
		{
			GameObject hitSprite = gc.tileInfo.IsOverlapping(objectPos, "ObjectRealSprite");
			if (hitSprite != null)
			{
				ObjectSprite hitObjectSprite = hitSprite.GetComponent<ObjectSprite>();
				if (hitObjectSprite != null)
				{
					hitObject = hitObjectSprite.playFieldObject.go;
				}
			}
		}
		if (hitObject != null)
		{
			ObjectReal hitObjectReal = hitObject.GetComponent<ObjectReal>();
			hitObjectReal.lastHitByAgent = agent;
			if (!hitObjectReal.damageAccumulates)
			{
				hitObjectReal.DamagedObject(agent, damageVal);
			}
			else
			{
				hitObjectReal.damageTotal += damageVal;
				hitObjectReal.DamagedObject(agent, hitObjectReal.damageTotal);
			}
			CallRpcDamageSimpleObject(objectPos, damageVal);
			gc.OwnCheck(agent, hitObject, "Normal");
		}
	}

	/// <summary>
	/// Clients repeat the position lookup and apply the damage. The host returns because
	/// CmdDamageSimpleObject already applied it; unlike the other handlers, the local player does
	/// not skip. Each client grows its own accumulated total, so those totals match the server only
	/// if every peer sees every hit.
	/// </summary>
	[ClientRpc]
	public void RpcDamageSimpleObject(Vector2 objectPos, int damageVal)
	{
		if (gc.serverPlayer)
		{
			return;
		}
		GameObject gameObject = gc.tileInfo.IsOverlapping(objectPos, "ObjectReal");
		if (gameObject == null)
		{
			GameObject gameObject2 = gc.tileInfo.IsOverlapping(objectPos, "ObjectRealSprite");
			if (gameObject2 != null)
			{
				ObjectSprite component = gameObject2.GetComponent<ObjectSprite>();
				if (component != null)
				{
					gameObject = component.playFieldObject.go;
				}
			}
		}
		if (gameObject != null)
		{
			ObjectReal component2 = gameObject.GetComponent<ObjectReal>();
			component2.lastHitByAgent = agent;
			if (!component2.damageAccumulates)
			{
				component2.DamagedObject(agent, damageVal);
			}
			else
			{
				component2.damageTotal += damageVal;
				component2.DamagedObject(agent, component2.damageTotal);
			}
		}
	}

	/// <summary>
	/// Grants the ability on the server only; nothing in this handler relays it to clients.
	/// </summary>
	[Command]
	public void CmdAddSpecialAbility(string abilityName)
	{
		agent.statusEffects.GiveSpecialAbility(abilityName);
	}

	/// <summary>
	/// Sends a trait that the caller has already added. The host broadcasts for its own player and
	/// for NPCs, and an owning client asks the server. Other agents' traits, and dummies, are not
	/// sent.
	/// </summary>
	public void AddTrait(string traitName)
	{
		if (gc.multiplayerMode && !agent.isDummy)
		{
			if (gc.serverPlayer && (agent.localPlayer || agent.isPlayer == 0))
			{
				CallRpcAddTrait(traitName);
			}
			else if (!gc.serverPlayer && agent.localPlayer)
			{
				CallCmdAddTrait(traitName);
			}
		}
	}

	/// <summary>
	/// The server adds the trait and relays it; RpcAddTrait then skips the owner and the host.
	/// </summary>
	[Command]
	public void CmdAddTrait(string traitName)
	{
		agent.statusEffects.AddTrait(traitName);
		CallRpcAddTrait(traitName);
	}

	[ClientRpc]
	public void RpcAddTrait(string traitName)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.statusEffects.AddTrait(traitName);
		}
	}

	/// <summary>
	/// Diminutive is synced only while the agent is using an augmentation booth. Routing otherwise
	/// matches AddTrait, except that a client never sends a DeliverPackage removal to the server.
	/// </summary>
	public void RemoveTrait(string traitName)
	{
		if (!gc.multiplayerMode || (traitName == "Diminutive" && !agent.usingAugmentationBooth))
		{
			return;
		}
		if (gc.serverPlayer && (agent.localPlayer || agent.isPlayer == 0))
		{
			CallRpcRemoveTrait(traitName);
		}
		else
		{
			if (gc.serverPlayer || !agent.localPlayer)
			{
				return;
			}
			if (traitName != "DeliverPackage")
			{
				CallCmdRemoveTrait(traitName);
			}
		}
	}

	[Command]
	public void CmdRemoveTrait(string traitName)
	{
		agent.statusEffects.RemoveTrait(traitName);
		CallRpcRemoveTrait(traitName);
	}

	[ClientRpc]
	public void RpcRemoveTrait(string traitName)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.statusEffects.RemoveTrait(traitName);
		}
	}

	/// <summary>
	/// Replies only to the asking connection with the traits of the agent named by myAgentID, which
	/// need not be the caller's agent. Traits that are also active status effects, and entries
	/// whose lookup throws, stay null in the array.
	/// </summary>
	[Command]
	public void CmdRetrieveTraits(NetworkInstanceId myAgentID)
	{
		if (!(NetworkServer.FindLocalObject(myAgentID) != null))
		{
			return;
		}
		Agent component = NetworkServer.FindLocalObject(myAgentID).GetComponent<Agent>();
		string[] array = new string[component.statusEffects.TraitList.Count];
		for (int i = 0; i < component.statusEffects.TraitList.Count; i++)
		{
			try
			{
				if (!component.statusEffects.hasStatusEffect(component.statusEffects.TraitList[i].traitName))
				{
					array[i] = component.statusEffects.TraitList[i].traitName;
				}
			}
			catch
			{
				Debug.LogError("CmdRetrieveTraits Error" + component);
			}
		}
		CallTargetRetrieveTraits(base.connectionToClient, myAgentID, array);
	}

	/// <summary>
	/// Adds every non-empty trait the agent does not already have, so a repeated reply adds nothing
	/// twice. The host returns because it already holds the server's list.
	/// </summary>
	[TargetRpc]
	public void TargetRetrieveTraits(NetworkConnection targetConnection, NetworkInstanceId myAgentID, string[] traitArray)
	{
		if (gc.serverPlayer)
		{
			return;
		}
		GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
		if (!(gameObject != null))
		{
			return;
		}
		Agent component = gameObject.GetComponent<Agent>();
		for (int i = 0; i < traitArray.Length; i++)
		{
			if (!component.statusEffects.hasTrait(traitArray[i]) && traitArray[i] != null && traitArray[i] != "")
			{
				component.statusEffects.AddTrait(traitArray[i]);
			}
		}
	}

	/// <summary>
	/// Routes a status effect that the local side has already applied; Invalid stands for no
	/// causing agent. A client's own player with a valid source asks the server. The host
	/// broadcasts and passes cameFromClient on, so the client that started the change can skip it.
	/// Other client-side calls send nothing.
	/// </summary>
	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
	{
		if (!gc.multiplayerMode || agent.isDummy)
		{
			return;
		}
		NetworkInstanceId causingAgentID = NetworkInstanceId.Invalid;
		if (causingAgent != null)
		{
			causingAgentID = causingAgent.objectNetID;
		}
		if (!gc.serverPlayer && agent.objectMultAgent.isLocalPlayer && cameFromClient != NetworkInstanceId.Invalid)
		{
			agent.objectMult.CallCmdAddStatusEffect(statusEffectName, causingAgentID, showText, dontPrevent, specificTime);
			Debug.Log("CmdAddStatusEffect: " + statusEffectName);
		}
		else if (gc.serverPlayer)
		{
			CallRpcAddStatusEffect(statusEffectName, causingAgentID, showText, cameFromClient, dontPrevent, specificTime);
			Debug.Log("RpcAddStatusEffect: " + statusEffectName);
		}
	}

	/// <summary>
	/// Server version of a client's status effect. If the causer is found, it is recorded as the
	/// last hitter; the effect is then applied with this agent's own netId as the source.
	/// </summary>
	[Command]
	public void CmdAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, bool dontPrevent, int specificTime)
	{
		Agent causingAgent = null;
		if (causingAgentID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = NetworkServer.FindLocalObject(causingAgentID);
			if (gameObject != null)
			{
				causingAgent = gameObject.GetComponent<Agent>();
				agent.SetJustHitByAgent(causingAgent);
				agent.justHitByAgent2 = causingAgent;
				agent.lastHitByAgent = causingAgent;
			}
		}
		agent.statusEffects.AddStatusEffect(statusEffectName, showText, causingAgent, agent.objectNetID, dontPrevent, specificTime);
	}

	/// <summary>
	/// A client-reported effect on an NPC. Both ids must be valid and found; otherwise only the log
	/// line runs. ZombieSpirit marks the target to rise as a zombie unless it is bodyguarded;
	/// unlike CmdChangeHealthNPC, there is no isPlayer check.
	/// </summary>
	[Command]
	public void CmdAddStatusEffectNPC(NetworkInstanceId agentID, string statusEffectName, NetworkInstanceId causingAgentID, bool showText, bool dontPrevent, int specificTime)
	{
		Debug.Log("CmdAddStatusEffectNPC - " + agentID + " - " + statusEffectName + " - " + causingAgentID + " - " + showText + " - " + dontPrevent + " - " + specificTime);
		Agent causingAgent = null;
		// This local agent shadows the field of the same name for the rest of the method.
		Agent agent = null;
		if (causingAgentID != NetworkInstanceId.Invalid && agentID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = NetworkServer.FindLocalObject(causingAgentID);
			GameObject gameObject2 = NetworkServer.FindLocalObject(agentID);
			if (gameObject != null && gameObject2 != null)
			{
				causingAgent = gameObject.GetComponent<Agent>();
				agent = gameObject2.GetComponent<Agent>();
				agent.SetJustHitByAgent(causingAgent);
				agent.justHitByAgent2 = causingAgent;
				agent.lastHitByAgent = causingAgent;
				agent.statusEffects.AddStatusEffect(statusEffectName, showText, causingAgent, NetworkInstanceId.Invalid, dontPrevent, specificTime);
				if (statusEffectName == "ZombieSpirit" && !agent.oma.bodyGuarded)
				{
					agent.zombieWhenDead = true;
				}
			}
		}
	}

	/// <summary>
	/// Skips on the host and on the client whose local player is cameFromClient, the one that
	/// started the effect. Receivers always suppress text, whatever showText says. The local agent
	/// serves only the skip test; this.agent is the target.
	/// </summary>
	[ClientRpc]
	public void RpcAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
	{
		Agent agent = null;
		if (cameFromClient != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = ClientScene.FindLocalObject(cameFromClient);
			if (gameObject != null)
			{
				agent = gameObject.GetComponent<Agent>();
			}
		}
		bool flag = false;
		if (agent != null && agent.localPlayer)
		{
			flag = true;
		}
		if (!gc.serverPlayer && !flag)
		{
			Agent causingAgent = null;
			if (causingAgentID != NetworkInstanceId.Invalid)
			{
				GameObject gameObject2 = ClientScene.FindLocalObject(causingAgentID);
				if (gameObject2 != null)
				{
					causingAgent = gameObject2.GetComponent<Agent>();
				}
			}
			this.agent.statusEffects.AddStatusEffect(statusEffectName, false, causingAgent, NetworkInstanceId.Invalid, dontPrevent, specificTime);
		}
	}

	/// <summary>
	/// Uses the same skip rule as RpcAddStatusEffect, for the special path; receivers show no text.
	/// </summary>
	[ClientRpc]
	public void RpcAddStatusEffectSpecial(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent)
	{
		Agent agent = null;
		if (cameFromClient != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = ClientScene.FindLocalObject(cameFromClient);
			if (gameObject != null)
			{
				agent = gameObject.GetComponent<Agent>();
			}
		}
		bool flag = false;
		if (agent != null && agent.localPlayer)
		{
			flag = true;
		}
		if (!gc.serverPlayer && !flag)
		{
			Agent causingAgent = null;
			if (causingAgentID != NetworkInstanceId.Invalid)
			{
				GameObject gameObject2 = ClientScene.FindLocalObject(causingAgentID);
				if (gameObject2 != null)
				{
					causingAgent = gameObject2.GetComponent<Agent>();
				}
			}
			this.agent.statusEffects.AddStatusEffectSpecial(statusEffectName, null, causingAgent, false);
		}
	}

	/// <summary>
	/// Same routing as AddStatusEffect, for removal. cameFromClient goes out with the broadcast so
	/// the originating client skips it.
	/// </summary>
	public void RemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		if (!gc.multiplayerMode || agent.isDummy)
		{
			return;
		}
		if (!gc.serverPlayer && agent.objectMultAgent.isLocalPlayer && cameFromClient != NetworkInstanceId.Invalid)
		{
			agent.objectMult.CallCmdRemoveStatusEffect(statusEffectName, showText);
		}
		else if (gc.serverPlayer)
		{
			agent.objectMult.CallRpcRemoveStatusEffect(statusEffectName, showText, cameFromClient);
		}
	}

	/// <summary>
	/// The server removes the effect, naming this agent's own netId as the source.
	/// </summary>
	[Command]
	public void CmdRemoveStatusEffect(string statusEffectName, bool showText)
	{
		agent.statusEffects.RemoveStatusEffect(statusEffectName, showText, agent.objectNetID);
	}

	/// <summary>
	/// Receivers remove the effect silently; the host and the originating client skip.
	/// </summary>
	[ClientRpc]
	public void RpcRemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		Agent agent = null;
		if (cameFromClient != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = ClientScene.FindLocalObject(cameFromClient);
			if (gameObject != null)
			{
				agent = gameObject.GetComponent<Agent>();
			}
		}
		bool flag = false;
		if (agent != null && agent.localPlayer)
		{
			flag = true;
		}
		if (!gc.serverPlayer && !flag)
		{
			this.agent.statusEffects.RemoveStatusEffect(statusEffectName, false, NetworkInstanceId.Invalid);
		}
	}

	/// <summary>
	/// Server-side upgrade to super special. Cop becomes Cop2 with a Cop2Hat as default head armor,
	/// Guard becomes Guard2, Hobo becomes UpperCruster, and other names stay. The result is stored
	/// as this color's next character at index playerColor - 1, so color 1 writes index 0 and a
	/// color below 1 throws.
	/// </summary>
	[Command]
	public void CmdBecomeSuperSpecial()
	{
		agent.oma.superSpecialAbility = true;
		if (agent.agentName == "Cop")
		{
			agent.agentName = "Cop2";
			agent.inventory.defaultArmorHead.invItemName = "Cop2Hat";
		}
		else if (agent.agentName == "Guard")
		{
			agent.agentName = "Guard2";
		}
		else if (agent.agentName == "Hobo")
		{
			agent.agentName = "UpperCruster";
		}
		gc.networkManagerB.nextCharacter[agent.playerColor - 1] = agent.agentName;
		gc.networkManagerB.nextCharacterSuperSpecial[agent.playerColor - 1] = true;
	}

	[Command]
	public void CmdSetSuperSpecial(bool isSuperSpecial)
	{
		agent.oma.superSpecialAbility = isSuperSpecial;
	}

	/// <summary>
	/// Shakedown payment is 10, or 20 with Shakedowner2 or as a super special Mafia. From the third
	/// shakedown on it is halved with int truncation, so with shookDownNum 3, 20 gives 10 and 10
	/// gives 5.
	/// </summary>
	public int FindShakedownAmount(int shookDownNum)
	{
		int num = 10;
		if (agent.statusEffects.hasTrait("Shakedowner2") || (agent.agentName == "Mafia" && agent.oma.superSpecialAbility))
		{
			num = 20;
		}
		if (shookDownNum >= 3)
		{
			num = (int)((float)num * 0.5f);
		}
		return num;
	}

	/// <summary>
	/// The host stores the amount on the victim. When this agent is the local player, revenue for
	/// its slot isPlayer - 1 grows, points are added, the status text refreshes and a sound plays
	/// 0.1 s later. Otherwise the host relays to clients, and RpcAddShakedownPerson calls back in
	/// on the owning client, where the local branch then runs.
	/// </summary>
	public void AddShakedownPerson(Agent shookDownAgent, int shakedownAmount, bool playSound)
	{
		if (gc.serverPlayer)
		{
			shookDownAgent.shakedownAmount = shakedownAmount;
		}
		if (agent.localPlayer)
		{
			gc.sessionData.revenueAmount[agent.isPlayer - 1] += shakedownAmount;
			agent.skillPoints.AddPoints("ShakedownPoints");
			agent.statusEffects.myStatusEffectDisplay.RefreshStatusEffectText();
			if (playSound)
			{
				StartCoroutine(AddShakedownPerson2());
			}
		}
		else if (gc.serverPlayer && gc.multiplayerMode)
		{
			CallRpcAddShakedownPerson(shookDownAgent.objectNetID, shakedownAmount, playSound);
		}
	}

	/// <summary>
	/// Delays the success sound slightly after the revenue change.
	/// </summary>
	private IEnumerator AddShakedownPerson2()
	{
		yield return new WaitForSeconds(0.1f);
		agent.gc.audioHandler.Play(agent, "Success");
	}

	/// <summary>
	/// shookDownNum carries the payment amount, not a count. Only the owning non-host client acts
	/// on it.
	/// </summary>
	[ClientRpc]
	public void RpcAddShakedownPerson(NetworkInstanceId myAgentID, int shookDownNum, bool playSound)
	{
		if (gc.serverPlayer || !agent.localPlayer)
		{
			return;
		}
		GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
		if (gameObject != null)
		{
			Agent shookDownAgent = gameObject.GetComponent<Agent>();
			AddShakedownPerson(shookDownAgent, shookDownNum, playSound);
		}
	}

	/// <summary>
	/// Reverse of AddShakedownPerson: the owning player loses the amount and earns fail points.
	/// Otherwise the host relays to the owning client.
	/// </summary>
	public void RemoveShakedownPerson(Agent shookDownAgent, int shakedownAmount)
	{
		if (agent.localPlayer)
		{
			agent.gc.sessionData.revenueAmount[agent.isPlayer - 1] -= shakedownAmount;
			agent.skillPoints.AddPoints("ShakedownFailPoints");
			agent.statusEffects.myStatusEffectDisplay.RefreshStatusEffectText();
		}
		else if (gc.serverPlayer && gc.multiplayerMode)
		{
			CallRpcRemoveShakedownPerson(shookDownAgent.objectNetID, shakedownAmount);
		}
	}
}

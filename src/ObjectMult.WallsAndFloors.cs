/*
 * Keeps networked play in step for one agent: revival, falling into holes, freeing slaves, sending
 * the used-chunk list, batched wall destruction, build-mode edits, liquid spills, broken windows,
 * dialogue and chat announcements. Most actions follow one pattern: a public entry method does
 * nothing outside multiplayer, then the server calls CallRpc* to reach every client while a client
 * calls CallCmd* to ask the server. Rpc handlers usually return early on the server, and often on
 * the agent's local owner. Wall destruction is different: DestroyWall gathers positions in shared
 * lists, and the DestroyWallsEndOfFrame coroutine later sends them as one batch and resets that
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs on every client. It returns early for the agent's own local player, for non-player
	/// agents on the server host, for agents that finished the level, and for players once the
	/// game-over notice is up. Otherwise it clears the death and knockout state and rebuilds
	/// visuals, colliders and audio for a living agent.
	/// </summary>
	[ClientRpc]
	public void RpcResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
	{
		Debug.Log(string.Concat(new object[]
		{
			"RpcResurrect ",
			this.agent,
			" - ",
			this.agent.localPlayer,
			" - ",
			this.agent.isPlayer,
			" - ",
			wasKnockedOut,
			" - ",
			agentHealth,
			" - ",
			isZombie
		}));
		if (this.agent.localPlayer)
		{
			return;
		}
		if (this.gc.serverPlayer && this.agent.isPlayer == 0)
		{
			return;
		}
		if (this.agent.finishedLevel || (this.agent.isPlayer != 0 && this.gc.mainGUI.questNotification.gameIsOver))
		{
			return;
		}
		this.agent.diedOnClient = false;
		this.agent.dead = false;
		// A health value of zero or less keeps the agent's current health; for example, sending 0
		// revives without changing health.
		if (agentHealth > 0)
		{
			this.agent.health = agentHealth;
		}
		this.agent.bodyVanished = false;
		this.agent.resurrect = false;
		this.agent.gibbed = false;
		if (!this.gc.serverPlayer)
		{
			this.agent.networkTransform.enabled = true;
		}
		this.agent.knockedOutTime = 0f;
		this.agent.deadTime = 0f;
		this.agent.gun.enabled = true;
		this.agent.melee.enabled = true;
		this.agent.bulletsCanPass = false;
		this.agent.meleeCanPass = false;
		this.agent.objectSprite.flashingRepeatedly = false;
		// The Contains check keeps the agent from being listed twice, which would run its fixed
		// update twice.
		if (!this.gc.agentFixedUpdateList.Contains(this.agent))
		{
			this.gc.agentFixedUpdateList.Add(this.agent);
		}
		// An agent revived after falling in a hole gets its hole flags cleared and its whole-body
		// container scale set back to one.
		if (this.agent.FellInHole())
		{
			this.agent.SetOverHole(false);
			this.agent.fellInHole = false;
			this.agent.fellInHoleWhileDead = false;
			this.agent.agentHitboxScript.PlayWholeBodyAnim("Dead");
			this.agent.wholeBody.transform.Find("WholeBodyContainer").transform.localScale = Vector3.one;
		}
		// The zombie path is taken if the agent was already zombified or the sender flagged it.
		// The name is replaced unless it is a Custom agent that already has Zombify. The traits
		// and skill modifiers are added here only on clients that are not the server.
		if (this.agent.zombified || isZombie)
		{
			this.gc.audioHandler.Play(this.agent, "AgentReviveZombie");
			this.agent.objectSprite.agentColorDirty = true;
			if (!this.gc.serverPlayer && !(this.agent.agentName == "Custom" && this.agent.statusEffects.hasTrait("Zombify")))
			{
				this.agent.agentRealName = this.gc.nameDB.GetName("Zombie", "Agent");
			}
			if (!this.gc.serverPlayer)
			{
				this.agent.statusEffects.AddTrait("Zombify");
				this.agent.statusEffects.AddTrait("FleshFeast");
				// While the ZombiesWelcome challenge is active, the EveryoneHatesZombie trait is
				// left out.
				if (!this.gc.challenges.Contains("ZombiesWelcome"))
				{
					this.agent.statusEffects.AddTrait("EveryoneHatesZombie");
				}
				this.agent.statusEffects.AddTrait("DontHitOwnKind");
				this.agent.statusEffects.AddTrait("ZombieArmy");
				this.agent.statusEffects.AddTrait("CantSpeakEnglish");
				this.agent.statusEffects.AddTrait("CantUseGuns");
				this.agent.statusEffects.AddTrait("ResistBulletsTrait");
				this.agent.modMeleeSkill = 0;
				this.agent.modGunSkill = 0;
				this.agent.modToughness = 3;
				this.agent.modVigilant = 0;
				this.agent.cantChallengeToFight = true;
				this.agent.zombified = true;
			}
		}
		else
		{
			this.gc.audioHandler.Play(this.agent, "AgentRevive");
		}
		this.agent.objectSprite.SetRenderer("Off");
		this.agent.pathfindingAI.DoMustChangeDirection();
		this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
		if (this.agent.lightReal != null)
		{
			this.agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
		}
		// The danger marker is spawned only by the server.
		if (this.gc.serverPlayer && this.agent.hasDangerMajorMinor)
		{
			this.gc.spawnerMain.SpawnDanger(this.agent, "MajorMinor", "Huge");
		}
		this.agent.EnableColliderIfPossible();
		this.agent.EnableHitboxes(true);
		this.agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
		if (!this.gc.consoleVersion)
		{
			this.agent.EnableMouseboxes(true);
		}
		this.agent.disappeared = false;
		this.agent.agentSpriteTransform.gameObject.SetActive(true);
		// The shadow and light come back only when RogueVisionCheck passes, and the shadow also
		// stays hidden while the agent is underwater.
		if (this.agent.RogueVisionCheck())
		{
			if (!this.agent.underWater)
			{
				this.agent.agentHitboxScript.shadowGO.SetActive(true);
			}
			if (this.agent.lightReal != null)
			{
				this.agent.lightReal.gameObject.SetActive(true);
			}
		}
		if (this.agent.underWater)
		{
			this.agent.agentSpriteAnimator.enabled = true;
			this.agent.agentSpriteAnimator.Play("AgentSpriteFloat", -1, 0f);
			// The depth mask is turned off and then on only if it was already active, so it ends
			// up active as before.
			if (this.agent.depthMask.activeSelf)
			{
				this.agent.depthMask.SetActive(false);
				this.agent.depthMask.SetActive(true);
			}
		}
		this.agent.SetJustHitByAgent(this.gc.dummyAgent);
		// If the state indicator still shows Sleep after the earlier reset, it is reset to NoAnim
		// again.
		if (this.agent.stateIndicator != null && this.agent.stateIndicator.curAnim == "Sleep")
		{
			this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
		}
		this.agent.knockedOut = false;
		this.agent.knockedOutLocal = false;
		this.gc.tileInfo.DirtyWalls();
		// Each local player's interaction helper is refreshed. The isActiveAndEnabled check avoids
		// starting a coroutine on an inactive behaviour, which Unity does not allow.
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			Agent agent = this.gc.playerAgentList[i];
			if (agent.localPlayer && agent.interactionHelper.isActiveAndEnabled)
			{
				agent.interactionHelper.StartCoroutine(agent.interactionHelper.RefreshMe());
			}
		}
	}

	/// <summary>
	/// Does nothing in single player. The server broadcasts RpcFellInHole, and a client sends
	/// CmdFellInHole.
	/// </summary>
	public void FellInHole()
	{
		Debug.Log(string.Concat(new object[]
		{
			"FellInHole: ",
			this.agent,
			" - ",
			this.agent.localPlayer,
			" - ",
			this.gc.serverPlayer,
			" - ",
			this.agent.isPlayer
		}));
		if (!this.gc.multiplayerMode)
		{
			return;
		}
		if (this.gc.serverPlayer)
		{
			this.CallRpcFellInHole();
		}
		else
		{
			this.CallCmdFellInHole();
		}
	}

	/// <summary>
	/// Runs on the server. It fades every looping weapon sound and hides the agent's shadow and
	/// light, but sets no hole flags.
	/// </summary>
	[Command]
	public void CmdFellInHole()
	{
		Debug.Log(string.Concat(new object[]
		{
			"CmdFellInHole: ",
			this.agent,
			" - ",
			this.agent.localPlayer,
			" - ",
			this.gc.serverPlayer,
			" - ",
			this.agent.isPlayer
		}));
		this.gc.audioHandler.Fade(this.agent, "FlamethrowerFire");
		this.gc.audioHandler.Fade(this.agent, "FlamethrowerLoop");
		this.gc.audioHandler.Fade(this.agent, "GhostGibberFire");
		this.gc.audioHandler.Fade(this.agent, "GhostGibberLoop");
		this.gc.audioHandler.Fade(this.agent, "LeafBlowerFire");
		this.gc.audioHandler.Fade(this.agent, "LeafBlowerLoop");
		this.gc.audioHandler.Fade(this.agent, "FireExtinguisherFire");
		this.gc.audioHandler.Fade(this.agent, "FireExtinguisherLoop");
		this.gc.audioHandler.Fade(this.agent, "WaterCannonFire");
		this.gc.audioHandler.Fade(this.agent, "WaterCannonLoop");
		this.gc.audioHandler.Fade(this.agent, "ResearchGunFire");
		this.gc.audioHandler.Fade(this.agent, "ResearchGunLoop");
		this.agent.agentHitboxScript.shadowGO.SetActive(false);
		if (this.agent.lightReal != null)
		{
			this.agent.lightReal.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Runs on clients other than the server. It repeats the sound fades and hiding from
	/// CmdFellInHole, and the local player stops after that.
	/// </summary>
	[ClientRpc]
	public void RpcFellInHole()
	{
		Debug.Log(string.Concat(new object[]
		{
			"RpcFellInHole: ",
			this.agent,
			" - ",
			this.agent.localPlayer,
			" - ",
			this.gc.serverPlayer,
			" - ",
			this.agent.isPlayer
		}));
		if (this.gc.serverPlayer)
		{
			return;
		}
		this.gc.audioHandler.Fade(this.agent, "FlamethrowerFire");
		this.gc.audioHandler.Fade(this.agent, "FlamethrowerLoop");
		this.gc.audioHandler.Fade(this.agent, "GhostGibberFire");
		this.gc.audioHandler.Fade(this.agent, "GhostGibberLoop");
		this.gc.audioHandler.Fade(this.agent, "LeafBlowerFire");
		this.gc.audioHandler.Fade(this.agent, "LeafBlowerLoop");
		this.gc.audioHandler.Fade(this.agent, "FireExtinguisherFire");
		this.gc.audioHandler.Fade(this.agent, "FireExtinguisherLoop");
		this.gc.audioHandler.Fade(this.agent, "WaterCannonFire");
		this.gc.audioHandler.Fade(this.agent, "WaterCannonLoop");
		this.gc.audioHandler.Fade(this.agent, "ResearchGunFire");
		this.gc.audioHandler.Fade(this.agent, "ResearchGunLoop");
		this.agent.agentHitboxScript.shadowGO.SetActive(false);
		if (this.agent.lightReal != null)
		{
			this.agent.lightReal.gameObject.SetActive(false);
		}
		if (this.agent.localPlayer)
		{
			return;
		}
		// For remote copies only, the agent is marked as fallen and its whole-body mode is reset.
		this.agent.fellInHole = true;
		this.agent.agentHitboxScript.wholeBodyMode = 0;
		// Only NPCs (isPlayer 0) lose their body collider, mouseboxes, hitboxes and item collider;
		// player agents keep theirs.
		if (this.agent.isPlayer == 0)
		{
			this.agent.GetComponent<CircleCollider2D>().enabled = false;
			if (!this.gc.consoleVersion)
			{
				this.agent.EnableMouseboxes(false);
			}
			this.agent.EnableHitboxes(false);
			this.agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = false;
		}
		this.agent.agentHitboxScript.MustRefresh();
	}

	/// <summary>
	/// Clients other than the server run the agent's own FellInHoleReturnNPC.
	/// </summary>
	[ClientRpc]
	public void RpcFellInHoleReturnNPC()
	{
		if (this.gc.serverPlayer)
		{
			return;
		}
		this.agent.FellInHoleReturnNPC();
	}

	/// <summary>
	/// Runs on the server. If no object matches the ID, nothing happens. Unless the freed agent is
	/// a player or already Aligned with this agent, it becomes Friendly toward it.
	/// </summary>
	[Command]
	public void CmdFreeSlave(NetworkInstanceId myAgentID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(myAgentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			Debug.Log("CmdFreeSlave " + component);
			if (component != null && this.agent != null && component.relationships.GetRel(this.agent) != "Aligned" && component.isPlayer == 0)
			{
				component.relationships.SetRel(this.agent, "Friendly");
			}
			// Each owner that can see the freeing agent turns Hateful toward it at hate level 5.
			// Every owner marks the freed agent with a danger, hates it at level 5, and the freed
			// agent becomes Neutral toward that owner.
			foreach (Agent agent in component.slaveOwners)
			{
				if (agent.movement.HasLOSObjectNormal(this.agent))
				{
					agent.relationships.SetRel(this.agent, "Hateful");
					agent.relationships.SetRelHate(this.agent, 5);
				}
				agent.gc.spawnerMain.SpawnDanger(agent, "Targeted", "Huge", component);
				agent.relationships.SetRel(component, "Hateful");
				agent.relationships.SetRelHate(component, 5);
				component.relationships.SetRel(agent, "Neutral");
			}
			component.agentInteractions.FreeSlave(component);
			// Only the first SlaveHelmet found is destroyed; the break stops the search there.
			for (int i = 0; i < component.inventory.InvItemList.Count; i++)
			{
				InvItem invItem = component.inventory.InvItemList[i];
				if (invItem.invItemName == "SlaveHelmet")
				{
					component.inventory.DestroyItem(invItem);
					break;
				}
			}
			this.gc.audioHandler.Play(component, "Hack");
			this.gc.spawnerMain.SpawnParticleEffect("Hack", component.tr.position, 0f);
		}
	}

	/// <summary>
	/// Runs on the server. Each chunk index is narrowed to short for the message and widened back
	/// to int on arrival, so values round-trip only within -32768 to 32767.
	/// </summary>
	[Command]
	public void CmdRetrieveUsedChunks()
	{
		Debug.Log("CmdRetrieveUsedChunks: " + this.agent + " - " + this.agent.playerUniqueID);
		short[] array = new short[this.gc.loadLevel.usedChunksBeforeLevelLoad.Count];
		for (int i = 0; i < this.gc.loadLevel.usedChunksBeforeLevelLoad.Count; i++)
		{
			array[i] = (short)this.gc.loadLevel.usedChunksBeforeLevelLoad[i];
		}
		// The reply goes only to the connection that sent the command.
		this.CallTargetRetrieveUsedChunks(base.connectionToClient, array);
	}

	/// <summary>
	/// Ignored once loadStuff2 has started, so a second reply cannot restart loading, and ignored
	/// on the server. Otherwise the client's used-chunk list is replaced, not merged, before
	/// loadStuff2 starts.
	/// </summary>
	[TargetRpc]
	public void TargetRetrieveUsedChunks(NetworkConnection targetConnection, short[] usedChunksArray)
	{
		if (this.gc.loadLevel.startedLoadStuff2)
		{
			return;
		}
		Debug.Log("TargetRetrieveUsedChunks - " + usedChunksArray.Length);
		if (this.gc.serverPlayer)
		{
			return;
		}
		this.gc.sessionData.usedChunks.Clear();
		for (int i = 0; i < usedChunksArray.Length; i++)
		{
			this.gc.sessionData.usedChunks.Add((int)usedChunksArray[i]);
		}
		this.gc.loadLevel.StartCoroutine(this.gc.loadLevel.loadStuff2());
	}

	/// <summary>
	/// Checks once per frame until both gotGameState and readyForSetupMore2 are true, then calls
	/// SetupMore2 once.
	/// </summary>
	private IEnumerator WaitToSetupMore2()
	{
		while (!this.gotGameState || !this.gc.loadLevel.readyForSetupMore2)
		{
			yield return null;
		}
		this.gc.loadLevel.SetupMore2();
		yield break;
	}

	public void DestroyWall(Vector2 wallPos, Vector3 objectPos, bool burntDown, bool makeNoise, Agent agentBody)
	{
		// While RpcDestroyWall is applying a batch on a client, the flag it sets makes this
		// return, so nothing done in that loop is queued for sending.
		if (!this.gc.serverPlayer && this.gc.tileInfo.destroyingWallRpc)
		{
			return;
		}
		// A new flush starts when none is pending, or when the pending one's timer passes 3 even
		// though its flag is still set.
		if (!this.destroyingWallsEndOfFrame || this.timeDestroyingWallsEndOfFrame > 3f)
		{
			base.StartCoroutine(this.DestroyWallsEndOfFrame());
		}
		// Positions are added to the batch, but burntDown, makeNoise and agentBody are
		// overwritten. The whole batch uses the last call's values: calls with burntDown true,
		// false, true send true for every wall.
		this.destroyingWallsPos.Add(wallPos);
		this.destroyingWallsObjectPos.Add(objectPos);
		this.destroyingWallsBurntDown = burntDown;
		this.destroyingWallsMakeNoise = makeNoise;
		this.destroyingWallsAgentBody = agentBody;
	}

	/// <summary>
	/// Sets the pending flag, then waits until the next frame and then until the end of that frame.
	/// This collects every DestroyWall call made meanwhile into one message.
	/// </summary>
	private IEnumerator DestroyWallsEndOfFrame()
	{
		Debug.Log("DestroyWallsEndOfFrame: " + this);
		this.destroyingWallsEndOfFrame = true;
		yield return null;
		yield return new WaitForEndOfFrame();
		this.destroyingWallsEndOfFrame = false;
		this.timeDestroyingWallsEndOfFrame = 0f;
		// Network calls take arrays, so the shared lists are copied out first.
		Vector2[] array = new Vector2[this.destroyingWallsPos.Count];
		Vector2[] array2 = new Vector2[this.destroyingWallsObjectPos.Count];
		for (int i = 0; i < this.destroyingWallsPos.Count; i++)
		{
			array[i] = this.destroyingWallsPos[i];
		}
		for (int j = 0; j < this.destroyingWallsObjectPos.Count; j++)
		{
			array2[j] = this.destroyingWallsObjectPos[j];
		}
		Debug.Log(string.Concat(new object[]
		{
			"DestroyWallsEndOfFrame 2: ",
			this,
			" - ",
			array.Length,
			" - ",
			array2.Length
		}));
		// With no agent body recorded, NetworkInstanceId.Invalid is sent.
		NetworkInstanceId myAgentID = NetworkInstanceId.Invalid;
		if (this.destroyingWallsAgentBody != null)
		{
			myAgentID = this.destroyingWallsAgentBody.objectNetID;
		}
		if (this.gc.serverPlayer)
		{
			this.CallRpcDestroyWall(array, array2, this.destroyingWallsBurntDown, this.destroyingWallsMakeNoise, myAgentID);
		}
		else
		{
			this.CallCmdDestroyWall(array, array2, this.destroyingWallsBurntDown, this.destroyingWallsMakeNoise, myAgentID);
		}
		// The shared batch state is reset after sending. No yield comes between sending and
		// clearing, so no DestroyWall call can fall in between and be lost.
		this.destroyingWallsBurntDown = false;
		this.destroyingWallsMakeNoise = false;
		this.destroyingWallsAgentBody = null;
		this.destroyingWallsPos.Clear();
		this.destroyingWallsObjectPos.Clear();
		yield break;
	}

	/// <summary>
	/// Runs on the server, with this agent as the destroyer. Object positions are matched by index
	/// only when both arrays have the same length; otherwise every wall gets Vector3.zero.
	/// </summary>
	[Command]
	public void CmdDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
	{
		Debug.Log(string.Concat(new object[]
		{
			"CmdDestroyWall: ",
			this,
			" - ",
			wallPos.Length
		}));
		GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
		Agent agent = null;
		if (gameObject != null)
		{
			agent = gameObject.GetComponent<Agent>();
		}
		for (int i = 0; i < wallPos.Length; i++)
		{
			// Each wall has its own try, so one failing wall is logged and the rest of the batch
			// still runs.
			try
			{
				if (objectPos.Length == wallPos.Length)
				{
					this.gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, objectPos[i], true, this.agent, burntDown, makeNoise, true, agent, false);
				}
				else
				{
					this.gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, Vector3.zero, true, this.agent, burntDown, makeNoise, true, agent, false);
				}
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Error Destroying Wall: ",
					wallPos.Length,
					" - ",
					wallPos[i].x,
					" - ",
					wallPos[i].y,
					" - ",
					objectPos[i],
					" - ",
					burntDown,
					" - ",
					makeNoise,
					" - ",
					agent
				}));
			}
		}
	}

	/// <summary>
	/// Runs on clients other than the server. It passes false and no destroyer, and raises
	/// destroyingWallRpc for the loop so DestroyWall calls made meanwhile are not queued.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
	{
		if (this.gc.serverPlayer)
		{
			return;
		}
		Debug.Log(string.Concat(new object[]
		{
			"RpcDestroyWall: ",
			this,
			" - ",
			wallPos.Length
		}));
		GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
		Agent agent = null;
		if (gameObject != null)
		{
			agent = gameObject.GetComponent<Agent>();
		}
		this.gc.tileInfo.destroyingWallRpc = true;
		for (int i = 0; i < wallPos.Length; i++)
		{
			try
			{
				if (objectPos.Length == wallPos.Length)
				{
					this.gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, objectPos[i], false, null, burntDown, makeNoise, true, agent, false);
				}
				else
				{
					this.gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, Vector3.zero, false, null, burntDown, makeNoise, true, agent, false);
				}
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Error Destroying Wall: ",
					wallPos.Length,
					" - ",
					wallPos[i].x,
					" - ",
					wallPos[i].y,
					" - ",
					objectPos.Length,
					" - ",
					burntDown,
					" - ",
					makeNoise,
					" - ",
					agent
				}));
			}
		}
		// Cleared after the loop so later local destruction on this client can be queued again.
		this.gc.tileInfo.destroyingWallRpc = false;
	}

	/// <summary>
	/// Sends only in multiplayer and only from the server or the agent's local owner, so remote
	/// copies never send. The server broadcasts RpcBuildWall; a client asks through CmdBuildWall.
	/// </summary>
	public void BuildWall(Vector2 pos)
	{
		if (this.gc.multiplayerMode && (this.gc.serverPlayer || this.agent.localPlayer))
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcBuildWall(pos);
			}
			else
			{
				this.CallCmdBuildWall(pos);
			}
		}
	}

	[ClientRpc]
	public void RpcBuildWall(Vector2 pos)
	{
		// The server and the agent's local owner skip this, so only the other clients apply the
		// wall.
		if (this.gc.serverPlayer || this.agent.localPlayer)
		{
			return;
		}
		this.gc.buildMode.BuildWall(pos, this.agent);
	}

	/// <summary>
	/// Runs on the server and applies the wall for this agent.
	/// </summary>
	[Command]
	public void CmdBuildWall(Vector2 pos)
	{
		this.gc.buildMode.BuildWall(pos, this.agent);
	}

	/// <summary>
	/// Uses the same routing as BuildWall, for removing a wall at pos.
	/// </summary>
	public void RemoveWall(Vector2 pos)
	{
		if (this.gc.multiplayerMode && (this.gc.serverPlayer || this.agent.localPlayer))
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcRemoveWall(pos);
			}
			else
			{
				this.CallCmdRemoveWall(pos);
			}
		}
	}

	[ClientRpc]
	public void RpcRemoveWall(Vector2 pos)
	{
		if (this.gc.serverPlayer || this.agent.localPlayer)
		{
			return;
		}
		this.gc.buildMode.RemoveWall(pos, this.agent);
	}

	[Command]
	public void CmdRemoveWall(Vector2 pos)
	{
		this.gc.buildMode.RemoveWall(pos, this.agent);
	}

	/// <summary>
	/// Uses the same routing as BuildWall, for placing a floor tile.
	/// </summary>
	public void BuildFloor(Vector2 pos)
	{
		if (this.gc.multiplayerMode && (this.gc.serverPlayer || this.agent.localPlayer))
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcBuildFloor(pos);
			}
			else
			{
				this.CallCmdBuildFloor(pos);
			}
		}
	}

	[ClientRpc]
	public void RpcBuildFloor(Vector2 pos)
	{
		if (this.gc.serverPlayer || this.agent.localPlayer)
		{
			return;
		}
		this.gc.buildMode.BuildFloor(pos, this.agent);
	}

	[Command]
	public void CmdBuildFloor(Vector2 pos)
	{
		this.gc.buildMode.BuildFloor(pos, this.agent);
	}

	/// <summary>
	/// Uses the same routing as BuildWall, for removing a floor tile.
	/// </summary>
	public void RemoveFloor(Vector2 pos)
	{
		if (this.gc.multiplayerMode && (this.gc.serverPlayer || this.agent.localPlayer))
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcRemoveFloor(pos);
			}
			else
			{
				this.CallCmdRemoveFloor(pos);
			}
		}
	}

	[ClientRpc]
	public void RpcRemoveFloor(Vector2 pos)
	{
		if (this.gc.serverPlayer || this.agent.localPlayer)
		{
			return;
		}
		this.gc.buildMode.RemoveFloor(pos, this.agent);
	}

	[Command]
	public void CmdRemoveFloor(Vector2 pos)
	{
		this.gc.buildMode.RemoveFloor(pos, this.agent);
	}

	/// <summary>
	/// Uses the same routing as BuildWall, and also sends the object name.
	/// </summary>
	public void BuildObject(Vector2 pos, string objectName)
	{
		if (this.gc.multiplayerMode && (this.gc.serverPlayer || this.agent.localPlayer))
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcBuildObject(pos, objectName);
			}
			else
			{
				this.CallCmdBuildObject(pos, objectName);
			}
		}
	}

	[ClientRpc]
	public void RpcBuildObject(Vector2 pos, string objectName)
	{
		if (this.gc.serverPlayer || this.agent.localPlayer)
		{
			return;
		}
	}

	/// <summary>
	/// Runs on the server and places the named object for this agent.
	/// </summary>
	[Command]
	public void CmdBuildObject(Vector2 pos, string objectName)
	{
		this.gc.buildMode.BuildObject(pos, objectName, this.agent);
	}

	/// <summary>
	/// The object is sent by its network ID, since the reference itself cannot be sent.
	/// </summary>
	public void RemoveObject(ObjectReal myObject)
	{
		if (this.gc.multiplayerMode && (this.gc.serverPlayer || this.agent.localPlayer))
		{
			if (this.gc.serverPlayer)
			{
				this.CallRpcRemoveObject(myObject.objectNetID);
			}
			else
			{
				this.CallCmdRemoveObject(myObject.objectNetID);
			}
		}
	}

	[ClientRpc]
	public void RpcRemoveObject(NetworkInstanceId objectNetID)
	{
		if (this.gc.serverPlayer || this.agent.localPlayer)
		{
			return;
		}
	}

	/// <summary>
	/// Runs on the server. If no object matches the ID, or it has no ObjectReal, nothing is
	/// removed.
	/// </summary>
	[Command]
	public void CmdRemoveObject(NetworkInstanceId objectNetID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectNetID);
		if (gameObject != null)
		{
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			if (component != null)
			{
				this.gc.buildMode.RemoveObject(component, this.agent);
			}
		}
	}

	/// <summary>
	/// Clients other than the server spill the liquid locally with the last argument false.
	/// </summary>
	[ClientRpc]
	public void RpcSpillLiquid(Vector2 pos, string liquidType)
	{
		if (this.gc.serverPlayer)
		{
			return;
		}
		this.gc.tileInfo.SpillLiquid(pos, liquidType, false);
	}

	[ClientRpc]
	public void RpcSpillOoze(Vector2 pos)
	{
		if (this.gc.serverPlayer)
		{
			return;
		}
		this.gc.tileInfo.SpillOoze(pos);
	}

	/// <summary>
	/// Clients other than the server spill oil at pos. Unless InfiniteAmmo is active, one unit is
	/// taken from the OilContainer. When the count reaches 0, for example from 1 to 0, the local
	/// player goes back to fists.
	/// </summary>
	[ClientRpc]
	public void RpcAgentSpillOil(Vector2 pos)
	{
		if (this.gc.serverPlayer)
		{
			return;
		}
		this.gc.tileInfo.SpillLiquid(pos, "Oil", false);
		InvItem invItem = this.agent.inventory.FindItem("OilContainer");
		if (invItem != null && !this.gc.challenges.Contains("InfiniteAmmo"))
		{
			this.agent.gun.SubtractBullets(1, invItem);
			if (this.agent.localPlayer)
			{
				this.gc.mainGUI.invInterface.DirtySlots();
			}
			this.gc.audioHandler.Play(this.agent, "PourOil");
			if (invItem.invItemCount <= 0 && this.agent.localPlayer)
			{
				this.agent.inventory.EquipWeapon(this.agent.inventory.fist);
			}
		}
	}

	/// <summary>
	/// Has no server check, so every peer marks the tile and the tiles directly above and below it.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyWindow(int posX, int posY)
	{
		this.SetDestroyedWindow(posX, posY);
		this.SetDestroyedWindow(posX, posY + 1);
		this.SetDestroyedWindow(posX, posY - 1);
	}

	/// <summary>
	/// Coordinates outside the tile array are skipped; for example, posY 0 makes the posY - 1 call
	/// do nothing.
	/// </summary>
	private void SetDestroyedWindow(int posX, int posY)
	{
		var tileArray = this.gc.tileInfo.tileArray;
		if (posX >= 0 && posY >= 0 && posX < tileArray.GetLength(0) && posY < tileArray.GetLength(1))
		{
			tileArray[posX, posY].destroyedWindow = true;
		}
	}

	/// <summary>
	/// Values 1 to 4 map to color names; any other value returns an empty string.
	/// </summary>
	public string GetChatPlayerColor(int myPlayerColor)
	{
		string result = "";
		switch (myPlayerColor)
		{
		case 1:
			result = "cyan";
			break;
		case 2:
			result = "lime";
			break;
		case 3:
			result = "magenta";
			break;
		case 4:
			result = "orange";
			break;
		}
		return result;
	}

	/// <summary>
	/// Clients other than the server make the agent speak the given text.
	/// </summary>
	[ClientRpc]
	public void RpcSay(string myDialogue, bool importantText)
	{
		if (this.gc.serverPlayer)
		{
			return;
		}
		this.agent.Say(myDialogue, importantText);
	}

	[ClientRpc]
	public void RpcSayDialogue(string type, bool importantText, NetworkInstanceId myNetID)
	{
		// Also skipped on the client whose player agent has the net ID myNetID.
		if (this.gc.serverPlayer || myNetID == this.gc.playerAgent.objectNetID)
		{
			return;
		}
		this.agent.SayDialogue(type, importantText, myNetID);
	}

	/// <summary>
	/// Runs on the server. It finds the target agent by ID and has it say the dialogue type,
	/// passing the caller's agent ID. A missing object or one with no Agent does nothing.
	/// </summary>
	[Command]
	public void CmdSayDialogue(string type, bool importantText, NetworkInstanceId agentNetID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentNetID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			if (component != null)
			{
				component.SayDialogue(type, importantText, this.agent.objectNetID);
			}
		}
	}

	/// <summary>
	/// Sets the fourth value to 0.
	/// </summary>
	public void SendChatAnnouncement(string myMessage, string myMessage2, string myMessage3)
	{
		this.SendChatAnnouncement(myMessage, myMessage2, myMessage3, 0);
	}

	/// <summary>
	/// Does nothing in single player. The server broadcasts the announcement, and a client sends it
	/// to the server.
	/// </summary>
	public void SendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4)
	{
		if (!this.gc.multiplayerMode)
		{
			return;
		}
		if (this.gc.serverPlayer)
		{
			this.CallRpcSendChatAnnouncement(myMessage, myMessage2, myMessage3, myMessage4);
		}
		else
		{
			this.CallCmdSendChatAnnouncement(myMessage, myMessage2, myMessage3, myMessage4);
		}
	}

	/// <summary>
	/// The server passes the client's announcement on to every client.
	/// </summary>
	[Command]
	public void CmdSendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4)
	{
		this.CallRpcSendChatAnnouncement(myMessage, myMessage2, myMessage3, myMessage4);
	}
}

/*
 * Keeps level effects and level state in step between the host and remote clients in a UNet game.
 * Most features follow one pattern: a public entry method checks multiplayer mode, then the host
 * broadcasts a ClientRpc directly while a client sends a Command that the server runs and often
 * relays as an Rpc. Rpc handlers skip the server player, and sometimes the owning local player, so
 * nobody applies an effect twice. The RetrieveLoadLevelStuff family answers a joining client's
 * request by copying the server's tileInfo lists into arrays and sending them back with
 * TargetRpcs. On the client, coroutines take over, and lake recolouring waits until
 * gc.loadComplete is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs on every client; the server returns at once, so only remote copies of each player agent
	/// get copBotAccosting reset to -1.
	/// </summary>
	[ClientRpc]
	public void RpcSetCopBotAccostingOff()
	{
		if (gc.serverPlayer)
		{
			return;
		}
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			gc.playerAgentList[i].copBotAccosting = -1;
		}
	}

	/// <summary>
	/// Logs and forwards to CallCmdSpawnNoise. The command takes a Vector2, so only x and y of
	/// noisePos reach the server.
	/// </summary>
	public void SpawnNoise(Vector3 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID)
	{
		Debug.Log("CmdSpawnNoise " + sourceObjectID + " - " + noiseType + " - " + searchAgentSourceID + " - " + targetAgentID);
		CallCmdSpawnNoise(noisePos, noiseVolume, sourceObjectID, noiseType, searchAgentSourceID, dontAttract, targetAgentID);
	}

	/// <summary>
	/// Runs on the server. Each of the three ids is resolved on its own: an Invalid id, or one with
	/// no local object, leaves that argument null, so a noise can still spawn with no source,
	/// search agent or fixed target.
	/// </summary>
	[Command]
	public void CmdSpawnNoise(Vector2 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID)
	{
		PlayfieldObject soundSource = null;
		if (sourceObjectID != NetworkInstanceId.Invalid)
		{
			GameObject sourceObject = NetworkServer.FindLocalObject(sourceObjectID);
			if (sourceObject != null)
			{
				soundSource = sourceObject.GetComponent<PlayfieldObject>();
			}
		}
		Agent searchAgentSource = null;
		if (searchAgentSourceID != NetworkInstanceId.Invalid)
		{
			GameObject searchAgentObject = NetworkServer.FindLocalObject(searchAgentSourceID);
			if (searchAgentObject != null)
			{
				searchAgentSource = searchAgentObject.GetComponent<Agent>();
			}
		}
		Agent fixedTargetAgent = null;
		if (targetAgentID != NetworkInstanceId.Invalid)
		{
			GameObject targetAgentObject = NetworkServer.FindLocalObject(targetAgentID);
			if (targetAgentObject != null)
			{
				fixedTargetAgent = targetAgentObject.GetComponent<Agent>();
			}
		}
		gc.spawnerMain.SpawnNoise(noisePos, noiseVolume, soundSource, noiseType, searchAgentSource, dontAttract, fixedTargetAgent);
	}

	/// <summary>
	/// cameFromAgentID is not checked against Invalid; a failed lookup just leaves locationAgent
	/// null. The second SpawnAgent argument is always null here.
	/// </summary>
	[Command]
	public void CmdSpawnAgent(Vector2 spawnLocation, NetworkInstanceId cameFromAgentID, string agentType, string spawnType)
	{
		Agent locationAgent = null;
		GameObject cameFromObject = NetworkServer.FindLocalObject(cameFromAgentID);
		if (cameFromObject != null)
		{
			locationAgent = cameFromObject.GetComponent<Agent>();
		}
		gc.spawnerMain.SpawnAgent(spawnLocation, null, agentType, spawnType, locationAgent);
	}

	/// <summary>
	/// Uses the agent that owns this ObjectMult and the debt value sent by its client.
	/// </summary>
	[Command]
	public void CmdSpawnAssassins(int myDebt)
	{
		Debug.Log("CmdSpawnAssassins " + this + " - " + myDebt);
		gc.loadLevel.SpawnAssassins(agent, myDebt);
	}

	/// <summary>
	/// The name-to-number mapping must stay the inverse of GetAnimType, because only the int
	/// crosses the network. Any unlisted animType falls through as 0 and plays as MachineOperate on
	/// the other side.
	/// </summary>
	public void PlayObjectAnim(ObjectReal myObject, string animType)
	{
		int animNum = 0;
		switch (animType)
		{
		case "MachineOperate":
			animNum = 0;
			break;
		case "MachineGoingToExplode":
			animNum = 1;
			break;
		}
		// In single player nothing is sent, and nothing here plays the animation locally.
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (gc.serverPlayer)
		{
			CallRpcPlayObjectAnim(myObject.objectNetID, animNum);
		}
		else
		{
			CallCmdPlayObjectAnim(myObject.objectNetID, animNum);
		}
	}

	/// <summary>
	/// Decodes the int sent by PlayObjectAnim; any number other than 0 or 1 yields an empty string,
	/// which is passed on to PlayAnim unchanged.
	/// </summary>
	private string GetAnimType(int animNum)
	{
		string result = "";
		switch (animNum)
		{
		case 0:
			result = "MachineOperate";
			break;
		case 1:
			result = "MachineGoingToExplode";
			break;
		}
		return result;
	}

	/// <summary>
	/// Server side of a client's request: plays the animation on the server's copy of the object.
	/// It does not relay an Rpc to the other clients.
	/// </summary>
	[Command]
	public void CmdPlayObjectAnim(NetworkInstanceId objectID, int animNum)
	{
		GameObject foundObject = NetworkServer.FindLocalObject(objectID);
		if (foundObject != null)
		{
			ObjectReal objectReal = foundObject.GetComponent<ObjectReal>();
			string animType = GetAnimType(animNum);
			objectReal.PlayAnim(animType, agent);
		}
	}

	/// <summary>
	/// Skips the server, which is the sender on this path, and the client that owns this agent.
	/// </summary>
	[ClientRpc]
	public void RpcPlayObjectAnim(NetworkInstanceId objectID, int animNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			GameObject foundObject = ClientScene.FindLocalObject(objectID);
			if (foundObject != null)
			{
				ObjectReal objectReal = foundObject.GetComponent<ObjectReal>();
				string animType = GetAnimType(animNum);
				objectReal.PlayAnim(animType, agent);
			}
		}
	}

	/// <summary>
	/// Entry point for the sprite flash. It does nothing in single player; the host broadcasts
	/// directly and a client goes through the server.
	/// </summary>
	public void AgentFlash()
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				CallRpcAgentFlash();
			}
			else
			{
				CallCmdAgentFlash();
			}
		}
	}

	/// <summary>
	/// The server flashes its own copy first, then relays to the clients. The Rpc's serverPlayer
	/// check keeps the host from flashing a second time.
	/// </summary>
	[Command]
	public void CmdAgentFlash()
	{
		agent.objectSprite.Flash();
		CallRpcAgentFlash();
	}

	[ClientRpc]
	public void RpcAgentFlash()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.objectSprite.Flash();
		}
	}

	/// <summary>
	/// The effect name travels as one byte. An unlisted name stays 0, which RpcScreenEffect's
	/// switch ignores, so an unknown effect is sent but shows nowhere. For example, "Blindenizer"
	/// goes out as 2 and ends in FadeSplit on receivers.
	/// </summary>
	public void SpawnScreenEffect(string effectName)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		byte effectNameByte = 0;
		switch (effectName)
		{
		case "RadiationBlast":
			effectNameByte = 1;
			break;
		case "Blindenizer":
			effectNameByte = 2;
			break;
		case "GiantExplosion":
			effectNameByte = 3;
			break;
		}
		if (gc.serverPlayer)
		{
			CallRpcScreenEffect(effectNameByte);
		}
		else
		{
			CallCmdScreenEffect(effectNameByte);
		}
	}

	/// <summary>
	/// Pure relay: a client cannot broadcast an Rpc itself, so the server re-sends the byte to
	/// every client.
	/// </summary>
	[Command]
	public void CmdScreenEffect(byte effectNameByte)
	{
		CallRpcScreenEffect(effectNameByte);
	}

	/// <summary>
	/// Every client except the one owning this agent applies the effect. The host does receive this
	/// Rpc, because there is no serverPlayer check here.
	/// </summary>
	[ClientRpc]
	public void RpcScreenEffect(byte effectNameByte)
	{
		if (agent.localPlayer)
		{
			return;
		}
		switch (effectNameByte)
		{
		case 1:
			gc.levelFeelingsScript.HarmAtInterval();
			break;
		case 2:
			gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
			break;
		case 3:
			gc.levelFeelingsScript.PlayGiantBombAnimation();
			break;
		}
	}

	/// <summary>
	/// Sends every water tile position of one lake to the clients; the server's own tiles are not
	/// changed by this method. It reads gc.watersList[0], so at least one lake must exist.
	/// </summary>
	public void ChangeLakeColor(Water myLake, string lakeColor)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		Vector2[] lakeArray = new Vector2[myLake.waterTiles.Count];
		for (int i = 0; i < myLake.waterTiles.Count; i++)
		{
			lakeArray[i] = myLake.waterTiles[i];
		}
		// When the first lake records poisonedWholeLevel, a request to clean is sent as "Green"
		// instead.
		if (gc.watersList[0].poisonedWholeLevel && lakeColor == "Clean")
		{
			lakeColor = "Green";
		}
		CallRpcChangeLakeColor(lakeArray, lakeColor);
	}

	/// <summary>
	/// Clients that are still loading defer the recolour, because the tilemap may not be ready yet;
	/// the server is skipped.
	/// </summary>
	[ClientRpc]
	public void RpcChangeLakeColor(Vector2[] lakeArray, string lakeColor)
	{
		if (!gc.serverPlayer)
		{
			if (!gc.loadComplete)
			{
				StartCoroutine(ChangeLakeColorClientWait(lakeArray, lakeColor));
			}
			else
			{
				ChangeLakeColorClient(lakeArray, lakeColor);
			}
		}
	}

	/// <summary>
	/// Polls once per frame until gc.loadComplete is set. It then waits one more frame unless
	/// setAtStart is true, and only then recolours.
	/// </summary>
	private IEnumerator ChangeLakeColorClientWait(Vector2[] changedLakeColorArray, string lakeColor, bool setAtStart = false)
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		if (!setAtStart)
		{
			yield return null;
		}
		ChangeLakeColorClient(changedLakeColorArray, lakeColor);
	}

	/// <summary>
	/// Rewrites layer 0 of tilemapFloors4 by shifting tile indices. For "Clean", 780 becomes 692
	/// and 1290 becomes 1030. For "Green", 700 becomes 812 and 780 becomes 804. Any other colour
	/// turns 700 into 788, 1030 into 1290 and 812 into 788. Tiles outside the listed ranges are
	/// left alone, so applying a colour a tile already has changes nothing.
	/// </summary>
	public void ChangeLakeColorClient(Vector2[] lakeArray, string lakeColor)
	{
		for (int i = 0; i < lakeArray.Length; i++)
		{
			int tile = gc.tileInfo.tilemapFloors4.GetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0);
			if (lakeColor == "Clean")
			{
				if (tile >= 776 && tile <= 799)
				{
					gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile - 88);
				}
				else if (tile >= 1284 && tile <= 1303)
				{
					gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile - 88 - 172);
				}
			}
			else if (lakeColor == "Green")
			{
				if (tile >= 688 && tile <= 711)
				{
					gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile + 112);
				}
				else if (tile >= 776 && tile <= 799)
				{
					gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile + 24);
				}
			}
			else if (tile >= 688 && tile <= 711)
			{
				gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile + 88);
			}
			else if (tile >= 1024 && tile <= 1043)
			{
				gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile + 88 + 172);
			}
			else if (tile >= 800 && tile <= 823)
			{
				gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile - 24);
			}
		}
		// Build runs once after all SetTile calls rather than once per tile.
		gc.tileInfo.tilemapFloors4.Build();
	}

	/// <summary>
	/// Sends the whole recorded history of recoloured tiles. changedLakeColorTiles and
	/// changedLakeColor are parallel lists: the byte at index i is the colour code for position i.
	/// </summary>
	public void ChangeLakeColor2()
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		Vector2[] lakeArray = new Vector2[gc.tileInfo.changedLakeColorTiles.Count];
		for (int i = 0; i < gc.tileInfo.changedLakeColorTiles.Count; i++)
		{
			lakeArray[i] = gc.tileInfo.changedLakeColorTiles[i];
		}
		// The byte array is sized from its own list; the receiving side indexes it with the
		// position count, so both lists must stay the same length.
		byte[] lakeArrayByte = new byte[gc.tileInfo.changedLakeColor.Count];
		for (int j = 0; j < gc.tileInfo.changedLakeColor.Count; j++)
		{
			lakeArrayByte[j] = gc.tileInfo.changedLakeColor[j];
		}
		CallRpcChangeLakeColor2(lakeArray, lakeArrayByte);
	}

	/// <summary>
	/// Same deferral as RpcChangeLakeColor, but for the byte-coded history.
	/// </summary>
	[ClientRpc]
	public void RpcChangeLakeColor2(Vector2[] lakeArray, byte[] lakeArrayByte)
	{
		if (!gc.serverPlayer)
		{
			if (!gc.loadComplete)
			{
				StartCoroutine(ChangeLakeColorClientWait2(lakeArray, lakeArrayByte));
			}
			else
			{
				ChangeLakeColorClient2(lakeArray, lakeArrayByte);
			}
		}
	}

	/// <summary>
	/// Same wait as ChangeLakeColorClientWait: poll until loaded, then one extra frame unless
	/// setAtStart is true.
	/// </summary>
	private IEnumerator ChangeLakeColorClientWait2(Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray, bool setAtStart = false)
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		if (!setAtStart)
		{
			yield return null;
		}
		ChangeLakeColorClient2(changedLakeColorArray, changedLakeColorByteArray);
	}

	/// <summary>
	/// Byte 0 shifts 776–799 down by 88 (780 becomes 692). Byte 2 shifts 688–711 up by 112 and
	/// 776–799 up by 24. Any other byte shifts 688–711 up by 88 (700 becomes 788) and 800–823 down
	/// by 24. Unlike ChangeLakeColorClient, the 1024–1043 and 1284–1303 ranges are not handled
	/// here.
	/// </summary>
	public void ChangeLakeColorClient2(Vector2[] lakeArray, byte[] changedLakeColorByteArray)
	{
		for (int i = 0; i < lakeArray.Length; i++)
		{
			int tile = gc.tileInfo.tilemapFloors4.GetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0);
			// Indexed with i from lakeArray, so the byte array must have at least as many entries
			// as the position array.
			if (changedLakeColorByteArray[i] == 0)
			{
				if (tile >= 776 && tile <= 799)
				{
					gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile - 88);
				}
			}
			else if (changedLakeColorByteArray[i] == 2)
			{
				if (tile >= 688 && tile <= 711)
				{
					gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile + 112);
				}
				else if (tile >= 776 && tile <= 799)
				{
					gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile + 24);
				}
			}
			else if (tile >= 688 && tile <= 711)
			{
				gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile + 88);
			}
			else if (tile >= 800 && tile <= 823)
			{
				gc.tileInfo.tilemapFloors4.SetTile((int)lakeArray[i].x, (int)lakeArray[i].y, 0, tile - 24);
			}
		}
		gc.tileInfo.tilemapFloors4.Build();
	}

	/// <summary>
	/// Only a verified agent gets the level snapshot; the reply goes to the connection that sent
	/// this command.
	/// </summary>
	[Command]
	public void CmdRetrieveLoadLevelStuff()
	{
		Debug.Log("CmdRetrieveLoadLevelStuff " + agent + " - " + agent.playerUniqueID);
		if (agent.verifiedAgent)
		{
			RetrieveLoadLevelStuff(base.connectionToClient);
		}
		else
		{
			Debug.Log("Agent Unverified: " + agent);
		}
	}

	/// <summary>
	/// Builds the level snapshot for one client. The first matching condition sets gameState:
	/// ending gives 4, all dead gives 1, everyone finished gives 2, floor complete gives 3,
	/// otherwise 0. While the server waits for clients to leave the level, gameState stays 0 and
	/// the agent is marked as exited.
	/// </summary>
	public void RetrieveLoadLevelStuff(NetworkConnection conn)
	{
		int gameState = 0;
		if (gc.networkManagerB.waitingForClientsToExitLevel)
		{
			agent.multExitedLevel = true;
		}
		else if (gc.ending.endingState != 0)
		{
			gameState = 4;
		}
		else if (gc.playerAgent.objectMult.allDead)
		{
			gameState = 1;
		}
		else if (gc.playerAgent.objectMult.finishedLevelAll)
		{
			gameState = 2;
		}
		else if (gc.quests.floorComplete)
		{
			gameState = 3;
		}
		Vector2[] destroyedWallArray = new Vector2[gc.tileInfo.destroyedWalls.Count];
		Vector2[] lakeArray = new Vector2[gc.tileInfo.lakeTiles.Count];
		Vector2[] lakeLightArray = new Vector2[gc.tileInfo.lakeLightLocations.Count];
		Vector2[] changedLakeColorArray = new Vector2[gc.tileInfo.changedLakeColorTiles.Count];
		byte[] changedLakeColorByteArray = new byte[gc.tileInfo.changedLakeColor.Count];
		Vector2[] waterArray = new Vector2[gc.tileInfo.waterTiles.Count];
		Vector2[] oilArray = new Vector2[gc.tileInfo.oilTiles.Count];
		Vector2[] oozeArray = new Vector2[gc.tileInfo.oozeTiles.Count];
		Vector2[] doorPositionsArray = new Vector2[gc.tileInfo.doorPositions.Count];
		Vector2[] windowPositionsNSArray = new Vector2[gc.tileInfo.windowPositionsNS.Count];
		Vector2[] windowPositionsEWArray = new Vector2[gc.tileInfo.windowPositionsEW.Count];
		string[] simpleObjectArray = new string[gc.tileInfo.simpleObjects.Count];
		Vector2[] simpleObjectPositionArray = new Vector2[gc.tileInfo.simpleObjectPositions.Count];
		Vector2[] bushShakingArray = new Vector2[gc.tileInfo.bushShakingPositions.Count];
		int[] lightsOffArray = new int[gc.tileInfo.lightsOffList.Count];
		string[] challengesArray = new string[gc.challenges.Count];
		_ = gc.sessionDataBig.userSetSeed;
		_ = gc.sessionData.charactersExceed;
		for (int i = 0; i < gc.tileInfo.destroyedWalls.Count; i++)
		{
			destroyedWallArray[i] = gc.tileInfo.destroyedWalls[i];
		}
		for (int j = 0; j < gc.tileInfo.lakeTiles.Count; j++)
		{
			lakeArray[j] = gc.tileInfo.lakeTiles[j];
		}
		for (int k = 0; k < gc.tileInfo.lakeLightLocations.Count; k++)
		{
			lakeLightArray[k] = gc.tileInfo.lakeLightLocations[k];
		}
		for (int l = 0; l < gc.tileInfo.changedLakeColorTiles.Count; l++)
		{
			changedLakeColorArray[l] = gc.tileInfo.changedLakeColorTiles[l];
		}
		for (int m = 0; m < gc.tileInfo.changedLakeColor.Count; m++)
		{
			changedLakeColorByteArray[m] = gc.tileInfo.changedLakeColor[m];
		}
		for (int n = 0; n < gc.tileInfo.waterTiles.Count; n++)
		{
			waterArray[n] = gc.tileInfo.waterTiles[n];
		}
		for (int i = 0; i < gc.tileInfo.oilTiles.Count; i++)
		{
			oilArray[i] = gc.tileInfo.oilTiles[i];
		}
		for (int i = 0; i < gc.tileInfo.oozeTiles.Count; i++)
		{
			oozeArray[i] = gc.tileInfo.oozeTiles[i];
		}
		for (int i = 0; i < gc.tileInfo.doorPositions.Count; i++)
		{
			doorPositionsArray[i] = gc.tileInfo.doorPositions[i];
		}
		for (int i = 0; i < gc.tileInfo.windowPositionsNS.Count; i++)
		{
			windowPositionsNSArray[i] = gc.tileInfo.windowPositionsNS[i];
		}
		for (int i = 0; i < gc.tileInfo.windowPositionsEW.Count; i++)
		{
			windowPositionsEWArray[i] = gc.tileInfo.windowPositionsEW[i];
		}
		for (int i = 0; i < gc.tileInfo.simpleObjects.Count; i++)
		{
			simpleObjectArray[i] = gc.tileInfo.simpleObjects[i];
		}
		for (int i = 0; i < gc.tileInfo.simpleObjectPositions.Count; i++)
		{
			simpleObjectPositionArray[i] = gc.tileInfo.simpleObjectPositions[i];
		}
		for (int i = 0; i < gc.tileInfo.bushShakingPositions.Count; i++)
		{
			bushShakingArray[i] = gc.tileInfo.bushShakingPositions[i];
		}
		for (int i = 0; i < gc.tileInfo.lightsOffList.Count; i++)
		{
			lightsOffArray[i] = gc.tileInfo.lightsOffList[i];
		}
		for (int i = 0; i < gc.challenges.Count; i++)
		{
			challengesArray[i] = gc.challenges[i];
		}
		// networkConnectionList is indexed by playerColor - 1; when that lookup throws, the catch
		// logs the line without the connection entry, so logging never stops the send.
		try
		{
			Debug.Log("TargetRetrieveLoadLevelStuff: " + conn + " - " + gc.networkManagerB.networkConnectionList[agent.playerColor - 1] + " - " + agent);
		}
		catch
		{
			Debug.Log("TargetRetrieveLoadLevelStuff: " + conn + " -  - " + agent);
		}
		// The first reply uses the conn parameter; the replies after it all use this object's
		// connectionToClient.
		CallTargetRetrieveLoadLevelStuff3(conn, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray);
		// For each agent with at least one owner, the owners are sent as network ids, one message
		// per owned agent.
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			if (gc.agentList[i].slaveOwners.Count > 0)
			{
				Agent ownedAgent = gc.agentList[i];
				NetworkInstanceId[] slaveOwnerIDs = new NetworkInstanceId[ownedAgent.slaveOwners.Count];
				for (int j = 0; j < ownedAgent.slaveOwners.Count; j++)
				{
					slaveOwnerIDs[j] = ownedAgent.slaveOwners[j].objectNetID;
				}
				CallTargetRetrieveAllSlaveOwners(base.connectionToClient, ownedAgent.objectNetID, slaveOwnerIDs);
			}
		}
		// With no quests, the client is told at once that all quests have arrived; otherwise each
		// quest message carries the total count.
		if (gc.quests.unchangingQuestList.Count == 0)
		{
			CallTargetGotAllQuests(base.connectionToClient);
		}
		// Flattens each quest into primitives. A missing item leaves an empty name and a count of
		// 0, and a missing agent is sent as NetworkInstanceId.Invalid.
		for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
		{
			Quest quest = gc.quests.unchangingQuestList[i];
			string itemType = "";
			string rewardItemType = "";
			string targetItemType = "";
			int itemCount = 0;
			int rewardCount = 0;
			NetworkInstanceId questGiverID = NetworkInstanceId.Invalid;
			NetworkInstanceId questEnderID = NetworkInstanceId.Invalid;
			NetworkInstanceId questTarget1ID = NetworkInstanceId.Invalid;
			NetworkInstanceId questTarget2ID = NetworkInstanceId.Invalid;
			NetworkInstanceId questTarget3ID = NetworkInstanceId.Invalid;
			if (quest.startingItem1 != null)
			{
				itemType = quest.startingItem1.invItemName;
				itemCount = quest.startingItem1.invItemCount;
			}
			if (quest.reward1 != null)
			{
				rewardItemType = quest.reward1.invItemName;
				rewardCount = quest.reward1.invItemCount;
			}
			if (quest.targetItem != null)
			{
				targetItemType = quest.targetItem.invItemName;
			}
			if (quest.questGiver != null)
			{
				questGiverID = quest.questGiver.objectNetID;
			}
			if (quest.questEnder != null)
			{
				questEnderID = quest.questEnder.objectNetID;
			}
			if (quest.questTarget1 != null)
			{
				questTarget1ID = quest.questTarget1.objectNetID;
			}
			if (quest.questTarget2 != null)
			{
				questTarget2ID = quest.questTarget2.objectNetID;
			}
			if (quest.questTarget3 != null)
			{
				questTarget3ID = quest.questTarget3.objectNetID;
			}
			CallTargetRetrieveQuests(base.connectionToClient, gc.quests.unchangingQuestList.Count, quest.questType, questGiverID, questEnderID, questTarget1ID, questTarget2ID, questTarget3ID, quest.questTargetName1, quest.questTargetName2, quest.questTargetName3, itemType, rewardItemType, targetItemType, quest.questSlotNum, itemCount, rewardCount, quest.chunkTarget, quest.chosenChunkID, quest.triggerPoint, quest.extraVar);
		}
		// With this challenge active, the host player's four setNewChar values are sent so the
		// client chooses the same characters.
		if (gc.challenges.Contains("NewCharacterEveryLevel"))
		{
			CallTargetSetNewCharacterEveryLevel(base.connectionToClient, gc.playerAgent.objectMult.setNewChar1, gc.playerAgent.objectMult.setNewChar2, gc.playerAgent.objectMult.setNewChar3, gc.playerAgent.objectMult.setNewChar4);
		}
	}

	/// <summary>
	/// Hands the full payload to the RetrieveLoadLevelStuff2 coroutine on non-host clients; the
	/// host already holds this state.
	/// </summary>
	[TargetRpc]
	public void TargetRetrieveLoadLevelStuff(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes)
	{
		Debug.Log("TARGETRETRIEVELOADLEVELSTUFF " + gc.serverPlayer);
		if (!gc.serverPlayer)
		{
			StartCoroutine(RetrieveLoadLevelStuff2(targetConnection, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray, waterArray, oilArray, oozeArray, doorPositionsArray, windowPositionsNSArray, windowPositionsEWArray, simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, stockPrice, hasLakes));
		}
	}

	/// <summary>
	/// Same gameState precedence as RetrieveLoadLevelStuff, but with no verified-agent check. It
	/// sends only the state code plus wall and lake data.
	/// </summary>
	[Command]
	public void CmdRetrieveLoadLevelStuff3()
	{
		Debug.Log("CmdRetrieveLoadLevelStuff3 " + agent + " - " + agent.playerUniqueID);
		int gameState = 0;
		if (gc.networkManagerB.waitingForClientsToExitLevel)
		{
			agent.multExitedLevel = true;
		}
		else if (gc.ending.endingState != 0)
		{
			gameState = 4;
		}
		else if (gc.playerAgent.objectMult.allDead)
		{
			gameState = 1;
		}
		else if (gc.playerAgent.objectMult.finishedLevelAll)
		{
			gameState = 2;
		}
		else if (gc.quests.floorComplete)
		{
			gameState = 3;
		}
		Vector2[] destroyedWallArray = new Vector2[gc.tileInfo.destroyedWalls.Count];
		Vector2[] lakeArray = new Vector2[gc.tileInfo.lakeTiles.Count];
		Vector2[] lakeLightArray = new Vector2[gc.tileInfo.lakeLightLocations.Count];
		Vector2[] changedLakeColorArray = new Vector2[gc.tileInfo.changedLakeColorTiles.Count];
		byte[] changedLakeColorByteArray = new byte[gc.tileInfo.changedLakeColor.Count];
		for (int i = 0; i < gc.tileInfo.destroyedWalls.Count; i++)
		{
			destroyedWallArray[i] = gc.tileInfo.destroyedWalls[i];
		}
		for (int j = 0; j < gc.tileInfo.lakeTiles.Count; j++)
		{
			lakeArray[j] = gc.tileInfo.lakeTiles[j];
		}
		for (int k = 0; k < gc.tileInfo.lakeLightLocations.Count; k++)
		{
			lakeLightArray[k] = gc.tileInfo.lakeLightLocations[k];
		}
		for (int l = 0; l < gc.tileInfo.changedLakeColorTiles.Count; l++)
		{
			changedLakeColorArray[l] = gc.tileInfo.changedLakeColorTiles[l];
		}
		for (int m = 0; m < gc.tileInfo.changedLakeColor.Count; m++)
		{
			changedLakeColorByteArray[m] = gc.tileInfo.changedLakeColor[m];
		}
		CallTargetRetrieveLoadLevelStuff3(base.connectionToClient, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray);
	}

	/// <summary>
	/// Starts the RetrieveLoadLevelStuff3 coroutine on a non-host client with the state code and
	/// wall and lake arrays.
	/// </summary>
	[TargetRpc]
	public void TargetRetrieveLoadLevelStuff3(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray)
	{
		Debug.Log("TARGETRETRIEVELOADLEVELSTUFF3 " + gc.serverPlayer);
		if (!gc.serverPlayer)
		{
			StartCoroutine(RetrieveLoadLevelStuff3(targetConnection, gameState, destroyedWallArray, lakeArray, lakeLightArray, changedLakeColorArray, changedLakeColorByteArray));
		}
	}

	/// <summary>
	/// Sends the liquid tiles and the door and window positions as a separate reply; no gameState
	/// is worked out here.
	/// </summary>
	[Command]
	public void CmdRetrieveLoadLevelStuff4()
	{
		Debug.Log("CmdRetrieveLoadLevelStuff4 " + agent + " - " + agent.playerUniqueID);
		Vector2[] waterArray = new Vector2[gc.tileInfo.waterTiles.Count];
		Vector2[] oilArray = new Vector2[gc.tileInfo.oilTiles.Count];
		Vector2[] oozeArray = new Vector2[gc.tileInfo.oozeTiles.Count];
		Vector2[] doorPositionsArray = new Vector2[gc.tileInfo.doorPositions.Count];
		Vector2[] windowPositionsNSArray = new Vector2[gc.tileInfo.windowPositionsNS.Count];
		Vector2[] windowPositionsEWArray = new Vector2[gc.tileInfo.windowPositionsEW.Count];
		for (int i = 0; i < gc.tileInfo.waterTiles.Count; i++)
		{
			waterArray[i] = gc.tileInfo.waterTiles[i];
		}
		for (int j = 0; j < gc.tileInfo.oilTiles.Count; j++)
		{
			oilArray[j] = gc.tileInfo.oilTiles[j];
		}
		for (int k = 0; k < gc.tileInfo.oozeTiles.Count; k++)
		{
			oozeArray[k] = gc.tileInfo.oozeTiles[k];
		}
		for (int l = 0; l < gc.tileInfo.doorPositions.Count; l++)
		{
			doorPositionsArray[l] = gc.tileInfo.doorPositions[l];
		}
		for (int i = 0; i < gc.tileInfo.windowPositionsNS.Count; i++)
		{
			windowPositionsNSArray[i] = gc.tileInfo.windowPositionsNS[i];
		}
		for (int i = 0; i < gc.tileInfo.windowPositionsEW.Count; i++)
		{
			windowPositionsEWArray[i] = gc.tileInfo.windowPositionsEW[i];
		}
		CallTargetRetrieveLoadLevelStuff4(base.connectionToClient, waterArray, oilArray, oozeArray, doorPositionsArray, windowPositionsNSArray, windowPositionsEWArray);
	}

	/// <summary>
	/// The target connection is not passed to the RetrieveLoadLevelStuff4 coroutine; only the six
	/// position arrays are.
	/// </summary>
	[TargetRpc]
	public void TargetRetrieveLoadLevelStuff4(NetworkConnection targetConnection, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray)
	{
		Debug.Log("TARGETRETRIEVELOADLEVELSTUFF4 " + gc.serverPlayer);
		if (!gc.serverPlayer)
		{
			StartCoroutine(RetrieveLoadLevelStuff4(waterArray, oilArray, oozeArray, doorPositionsArray, windowPositionsNSArray, windowPositionsEWArray));
		}
	}
}

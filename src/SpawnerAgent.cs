/*
 * Spawner subclass that turns a chosen agent name into a live agent at this position. Awake tags
 * it as an Agent spawner and, on clients outside HomeBase, retires it without spawning, so in
 * those levels only the server creates agents. spawn(string) first drops spots on unsafe tiles,
 * then rewrites the name by gang balance, theme, challenges, a drug-dealer cap and level, creates
 * the agent from a pool or prefab, copies this spawner's settings onto it, picks a facing,
 * registers it on the network in multiplayer, and destroys the spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SpawnerAgent : Spawner {

	public string defaultGoal;
	public int protectsProperty;
	public int patrolNum;
	/// <summary>
	/// Facing letters from N, S, E and W; empty means derive it from nearby walls, while a preset
	/// value is adjusted for chunk mirroring and rotation.
	/// </summary>
	public string direction;

	protected override void Awake () {
		base.Awake();
		spawnerType = "Agent";
		// Clients outside HomeBase mark this spawner spawned, so peers leave it out of group
		// updates, then destroy it once level setup reaches startedSetupMore.
		if(gc.serverPlayer == false && gc.levelType != "HomeBase")
		{
			spawned = true;
			StartCoroutine(WaitToDestroy());
		}	
	}

	IEnumerator WaitToDestroy()
    {
    	// Checks once per frame until the flag is set.
    	while(gc.loadLevel.startedSetupMore == false)
    	{
    		yield return null;
    	}
    	Destroy (this.gameObject);
    }

     public override void spawn (string agentName) {
		TileData tileData = gc.tileInfo.GetTileData(this.transform.position);
		// && binds tighter than ||, so a Bouncer may stand on dangerous tiles but no agent is
		// placed on holes or tracks.
		if(tileData.dangerousToWalk == true && agentName != "Bouncer" || tileData.hole == true || tileData.tracks == true)
		{
			spawned = true;
			Destroy(this.gameObject);
			return;
		}
		Chunk chunk = this.transform.parent.GetComponent<Chunk>();
		if(chunk == null)
		{
			chunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
		}
		// In generated chunks, if the other gang already has an agent here, this one joins that
		// gang with a 66% chance; only the first such agent found is considered.
		if(agentName == "Gangbanger" || agentName == "GangbangerB")
		{
			if(chunk.userCreated == false)
			{
				for(int i = 0; i < gc.agentList.Count; i ++)
				{
					Agent ag = gc.agentList[i];
					if(agentName == "Gangbanger" && ag.agentName == "GangbangerB" || agentName == "GangbangerB" && ag.agentName == "Gangbanger")
					{
						if(ag.startingChunk == startingChunk)
						{
							if(gc.percentChance(66))
							{
								if(agentName == "Gangbanger")
								{
									agentName = "GangbangerB";
								}
								else
								{
									agentName = "Gangbanger";
								}
							}
							break;
						}
					}
				}
			}
		}
		// CopB always becomes Cop2, and Cop does so in themes 4 and 5 or under the supercops
		// challenge; replaceCopWithGangbanger then turns Cop2 into Gangbanger, which the challenge
		// check below still applies to.
		if(agentName == "CopB")
		{
			agentName = "Cop2";
		}
		else if(gc.levelTheme == 4 || gc.levelTheme == 5 || gc.challenges.Contains("SupercopsReplaceCops"))
		{
			if(agentName == "Cop")
				agentName = "Cop2";
		}
		if(agentName == "Cop2" && gc.loadLevel.replaceCopWithGangbanger)
		{
			agentName = "Gangbanger";
		}
		// Banning one gang swaps to the other; banning both picks Hobo, DrugDealer or Thief, and a
		// DrugDealer picked there still meets the cap below.
		if(agentName == "Gangbanger" || agentName == "GangbangerB")
		{
			if(gc.challenges.Contains("NoGangbangers") && !gc.challenges.Contains("NoGangbangersB"))
			{
				agentName = "GangbangerB";
			}
			else if(gc.challenges.Contains("NoGangbangersB") && !gc.challenges.Contains("NoGangbangers"))
			{
				agentName = "Gangbanger";
			}
			else if(gc.challenges.Contains("NoGangbangers") && gc.challenges.Contains("NoGangbangersB"))
			{
				agentName = gc.Choose<string>("Hobo", "DrugDealer", new string[]{"Thief"});
			}
		}
		// In generated chunks, once two non-player dealers exist another becomes a Hobo, unless
		// this spawner has an ownerID and sits in a DrugDen chunk.
		if(agentName == "DrugDealer")
		{
			if(chunk.userCreated == false)
			{
				int dealerCount = 0;
				for(int i = 0; i < gc.agentList.Count; i ++)
				{
					if(gc.agentList[i].agentName == "DrugDealer" && gc.agentList[i].isPlayer == 0)
					{
						dealerCount ++;
					}
				}
				if(dealerCount >= 2)
				{
					if(ownerID == 0 || chunk.description != "DrugDen")
					{
						agentName = "Hobo";
					}
				}
			}
		}	
		// Guards upgrade past level 9, or past 6 in QuickGame; level 7 therefore gives Guard2 only
		// in QuickGame.
		if((gc.challenges.Contains("QuickGame") == false && gc.sessionDataBig.curLevelEndless > 9) || (gc.challenges.Contains("QuickGame") == true && gc.sessionDataBig.curLevelEndless > 6))
		{
			if(agentName == "Guard")
			{
				agentName = "Guard2";
			}
		}
		Vector3 tmpPos;
		tmpPos = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, 0f);
		GameObject agentObject = null;
		// z is flattened to 0; the agent comes from the pool when pooling is on, otherwise from
		// the prefab.
		if(gc.agentPools) {
			agentObject = gc.poolsScene.SpawnAgent(agentName, tmpPos);
		}
		else {
			agentObject = Instantiate(loadLevel.agentPrefab, tmpPos, Quaternion.Euler(0, 0, 0));
		}
		Agent agent = agentObject.GetComponent<Agent>();
		agentObject.name = agentName + " (" + agent.UID + ")";
		agent.agentName = agentName;
		agent.objectName = agentName;
		agent.mult_NotPlayer = false;
		// ownedByID only applies when this spawner has no ownerID of its own.
		if(ownedByID != 0 && ownerID == 0)
		{
			agent.ownerID = ownedByID;
		}
		else
		{
			agent.ownerID = ownerID;
		}

		agent.SetDefaultGoal(defaultGoal);
		agent.patrolNum = patrolNum;
		agent.startingChunk = startingChunk;
		agent.curChunk = startingChunk;
		
		agent.startingChunkReal = chunk;
		if(agent.startingChunkReal != null)
		{
			agent.hasStartingChunkReal = true;
		}
		agent.startingChunkRealDescription = chunk.description;
		agent.startingSector = chunk.sector;
		agent.chunkFunctionType = chunk.functionType;

		agent.startingPosition = this.gameObject.transform.position;
		agent.scenarioChoice = scenarioChoice;
		agent.extraVar = extraVar;
		try {
			agent.extraVarString = extraVarString;
			agent.extraVarString2 = extraVarString2;
			agent.extraVarString3 = extraVarString3;
			agent.extraVarString4 = extraVarString4;
		}
		catch {
		}
		agent.oma.modProtectsProperty = protectsProperty;
		agent.important = important;
		agent.spawnedInChunk = true;
		
		agent.SetTraversable("Normal");
		
		if(gc.scaledDown == true)
		{
			agent.tr.localScale = new Vector3(0.66f, 0.66f, 1f);	
		}
		int startAngle = 0;
		string startDir = "";
		// An unset direction is measured from the walls around this tile, and skipRotations keeps
		// the chunk mirroring and rotation below from changing it. Sides with two open tiles
		// (wallMaterial 0) are appended in N, S, E, W order; if none qualify, one open tile
		// suffices.
		if (direction == "")
		{
			skipRotations = true;
			int tileX = 0, tileY = 0;
			tilemapWalls.GetTileAtPosition(new Vector2(this.transform.position.x, this.transform.position.y), out tileX, out tileY);
			// The probes below read up to two tiles on each side of this one, so positions below 2
			// or past 157 are abandoned, and the agent with them.
			if(tileX > 157 || tileY > 157 || tileX < 2 || tileY < 2) {
				Debug.LogError(agent + " out of bounds in " + agent.startingChunkReal);
				spawned = true;
				Destroy(this.gameObject);
				Debug.LogError("DESTROY2");
				agent.DestroyMe();
				return;
			}
			if(tileInfo.tileArray[tileX, tileY + 1].wallMaterial == 0 && tileInfo.tileArray[tileX, tileY + 2].wallMaterial == 0)
			{
				direction += "N";
			}
			if(tileInfo.tileArray[tileX, tileY - 1].wallMaterial == 0 && tileInfo.tileArray[tileX, tileY - 2].wallMaterial == 0)
			{
				direction += "S";
			}
			if(tileInfo.tileArray[tileX + 1, tileY].wallMaterial == 0 && tileInfo.tileArray[tileX + 2, tileY].wallMaterial == 0)
			{
				direction += "E";
			}
			if(tileInfo.tileArray[tileX - 1, tileY].wallMaterial == 0 && tileInfo.tileArray[tileX - 2, tileY].wallMaterial == 0)
			{
				direction += "W";
			}
			if(direction == "")
			{
				if(tileInfo.tileArray[tileX, tileY + 1].wallMaterial == 0)
				{
					direction += "N";
				}
				if(tileInfo.tileArray[tileX, tileY - 1].wallMaterial == 0)
				{
					direction += "S";
				}
				if(tileInfo.tileArray[tileX + 1, tileY].wallMaterial == 0)
				{
					direction += "E";
				}
				if(tileInfo.tileArray[tileX - 1, tileY].wallMaterial == 0)
				{
					direction += "W";
				}
			}
		}
		// A single letter is kept, two or three letters pick one of them evenly, and anything
		// else, such as "NSEW" or an empty string, picks one of all four. For example "NE" gives N
		// or E half the time each.
		switch(direction)
		{
		case "N":
			startDir = "N";
			break;
		case "S":
			startDir = "S";
			break;
		case "E":
			startDir = "E";
			break;
		case "W":
			startDir = "W";
			break;
		case "NSE":
			switch(UnityEngine.Random.Range(0, 3))
			{
			case 0:
				startDir = "N";
				break;
			case 1:
				startDir = "S";
				break;
			case 2:
				startDir = "E";
				break;
			default:
				startDir = "N";
				break;
			}
			break;
		case "NSW":
			switch(UnityEngine.Random.Range(0, 3))
			{
			case 0:
				startDir = "N";
				break;
			case 1:
				startDir = "S";
				break;
			case 2:
				startDir = "W";
				break;
			default:
				startDir = "N";
				break;
			}
			break;
		case "NEW":
			switch(UnityEngine.Random.Range(0, 3))
			{
			case 0:
				startDir = "N";
				break;
			case 1:
				startDir = "E";
				break;
			case 2:
				startDir = "W";
				break;
			default:
				startDir = "N";
				break;
			}
			break;
		case "SEW":
			switch(UnityEngine.Random.Range(0, 3))
			{
			case 0:
				startDir = "S";
				break;
			case 1:
				startDir = "E";
				break;
			case 2:
				startDir = "W";
				break;
			default:
				startDir = "S";
				break;
			}
			break;
		case "NE":
			switch(UnityEngine.Random.Range(0, 2))
			{
			case 0:
				startDir = "N";
				break;
			case 1:
				startDir = "E";
				break;
			default:
				startDir = "N";
				break;
			}
			break;
		case "NW":
			switch(UnityEngine.Random.Range(0, 2))
			{
			case 0:
				startDir = "N";
				break;
			case 1:
				startDir = "W";
				break;
			default:
				startDir = "N";
				break;
			}
			break;
		case "SE":
			switch(UnityEngine.Random.Range(0, 2))
			{
			case 0:
				startDir = "S";
				break;
			case 1:
				startDir = "E";
				break;
			default:
				startDir = "S";
				break;
			}
			break;
		case "SW":
			switch(UnityEngine.Random.Range(0, 2))
			{
			case 0:
				startDir = "S";
				break;
			case 1:
				startDir = "W";
				break;
			default:
				startDir = "S";
				break;
			}
			break;
		case "NS":
			switch(UnityEngine.Random.Range(0, 2))
			{
			case 0:
				startDir = "N";
				break;
			case 1:
				startDir = "S";
				break;
			default:
				startDir = "N";
				break;
			}
			break;
		case "EW":
			switch(UnityEngine.Random.Range(0, 2))
			{
			case 0:
				startDir = "E";
				break;
			case 1:
				startDir = "W";
				break;
			default:
				startDir = "E";
				break;
			}
			break;
		default:
			switch(UnityEngine.Random.Range(0, 4))
			{
			case 0:
				startDir = "N";
				break;
			case 1:
				startDir = "S";
				break;
			case 2:
				startDir = "E";
				break;
			case 3:
				startDir = "W";
				break;
			default:
				startDir = "N";
				break;
			}
			break;
		}
		// A preset direction follows the chunk layout: X reversal swaps E and W, Y reversal swaps
		// N and S, and chunkRotate 1 turns N to W, W to S, S to E and E to N, applied in that
		// order.
		if(chunk.chunkDirX == "Reverse" && skipRotations == false)
		{
			switch(startDir)
			{
			case "N":
				startDir = "N";
				break;
			case "S":
				startDir = "S";
				break;
			case "E":
				startDir = "W";
				break;
			case "W":
				startDir = "E";
				break;
			}
		}
		if(chunk.chunkDirY == "Reverse" && skipRotations == false)
		{
			switch(startDir)
			{
			case "N":
				startDir = "S";
				break;
			case "S":
				startDir = "N";
				break;
			case "E":
				startDir = "E";
				break;
			case "W":
				startDir = "W";
				break;
			}
		}
		if(chunk.chunkRotate == 1 && skipRotations == false)
		{
			switch(startDir)
			{
			case "N":
				startDir = "W";
				break;
			case "S":
				startDir = "E";
				break;
			case "E":
				startDir = "N";
				break;
			case "W":
				startDir = "S";
				break;
			}
		}
		// Angles run counter-clockwise from east: E 0, N 90, W 180, S 270.
		switch(startDir)
		{
		case "N":
			startAngle = 90;
			break;
		case "S":
			startAngle = 270;
			break;
		case "E":
			startAngle = 0;
			break;
		case "W":
			startAngle = 180;
			break;
		}
		agent.startingDir = startDir;
		agent.transform.GetComponent<Movement>().RotateToAngleTransform(startAngle);
		agent.startingAngle = startAngle;
		
		// In multiplayer, relations for players 2 to 4 not yet set get the value 4, and outside
		// HomeBase the server registers the agent on the network, using the pool's asset id for
		// pooled agents.
		if(gc.multiplayerMode == true)
		{
			if(agent.objectMult.didSetRelPlayer2 == false)
			{
				agent.objectMult.SetRelPlayer(2, 4);
			}
			if(agent.objectMult.didSetRelPlayer3 == false)
			{
				agent.objectMult.SetRelPlayer(3, 4);
			}
			if(agent.objectMult.didSetRelPlayer4 == false)
			{
				agent.objectMult.SetRelPlayer(4, 4);
			}
			if(gc.levelType != "HomeBase")
			{
				if(gc.agentPools) {
					NetworkServer.Spawn(agentObject, gc.poolsScene.agentAssetId);
				}
				else {
					NetworkServer.Spawn (agentObject);
				}
			}
		}
		// Marking spawned keeps peers from writing group results into this spawner; recycled
		// agents then restart through RecycleStart before the spawner is destroyed.
		spawned = true;

		if(agent.recyclingAgent == true)
		{
			agent.recyclingAgent = false;
			agent.RecycleStart();
		}
		Destroy(this.gameObject);
	}

}

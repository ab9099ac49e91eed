/*
 * An invisible floor trigger takes a role from its chunk's description in Start. In an arena, an
 * agent stepping on it while triggerState is "FightSignedUp" seals the arena: the door closes,
 * walls harden, lasers switch off and the local combatants turn hostile. On the server,
 * ArenaCoroutine then watches every frame until one side is down, reopens the arena and records
 * the result in triggerState. The trigger values live on ora, which SaveWorldData and
 * LoadWorldData persist. Clients mirror the wall changes through ObjectAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventTriggerFloor : ObjectReal
{
    /// <summary>
    /// Agents are added on every entry while canEnter is set, but removed only while canExit is
    /// set; RevertAllVars replaces the list.
    /// </summary>
    public List<Agent> agentsOnEventTrigger = new List<Agent>();

    public Agent triggerAgent;

    public bool canEnter;

    public bool canExit;

    public bool wallsBroken;

    /// <summary>
    /// Reads come from ora.objectString1 but writes go through ora.NetworkobjectString1;
    /// triggerType below uses the same split.
    /// </summary>
    public string triggerState
    {
        get
        {
            return ora.objectString1;
        }
        set
        {
            ora.NetworkobjectString1 = value;
        }
    }

    /// <summary>
    /// ArenaEnter sets this to the number of opponents in the fight.
    /// </summary>
    public int triggerCount
    {
        get
        {
            return ora.objectInt1;
        }
        set
        {
            ora.objectInt1 = value;
        }
    }

    public bool triggerBool
    {
        get
        {
            return ora.bool1;
        }
        set
        {
            ora.bool1 = value;
        }
    }

    public int triggerInt
    {
        get
        {
            return ora.objectInt2;
        }
        set
        {
            ora.objectInt2 = value;
        }
    }

    public string triggerType
    {
        get
        {
            return ora.objectString2;
        }
        set
        {
            ora.NetworkobjectString2 = value;
        }
    }
    /// <summary>
    /// Runs from both Awake and RecycleAwake, so a pooled object gets the same flags as a new one.
    /// canExit is not set here, so exit handling stays off unless something else enables it.
    /// </summary>
    public void SetVars()
	{
		notRealObject = true;
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noInterest = true;
		noShadow = true;
		// Collider sizes are set only outside streaming worlds.
		if (!gc.streamingWorld)
		{
			GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
			objectSprite.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.52f);
		}
		hasLateUpdate = true;
		canEnter = true;
		powerBoxShutDown = true;
		importantToClient = true;
	}

	/// <summary>
	/// Each synced value is written only when it differs from its default, so unchanged values skip
	/// their setters. canEnter stays false until RecycleAwake calls SetVars again.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		StopAllCoroutines();
		agentsOnEventTrigger = new List<Agent>();
		if (triggerState != "")
		{
			triggerState = "";
		}
		if (triggerCount != 0)
		{
			triggerCount = 0;
		}
		if (triggerBool)
		{
			triggerBool = false;
		}
		if (triggerInt != 0)
		{
			triggerInt = 0;
		}
		if (triggerType != "")
		{
			triggerType = "";
		}
		triggerAgent = null;
		canEnter = false;
		canExit = false;
		wallsBroken = false;
	}

	public override void CheckSaveWorldData()
	{
		// Any non-default trigger value forces a tile-object update. triggerType is neither
		// checked nor saved, because Start sets it again from the chunk description.
		if (streamingModified || triggerState != "" || triggerBool || triggerCount != 0 || triggerInt != 0)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		// The four values share one element index across parallel lists, and LoadWorldData reads
		// back the same slots.
		worldData.stringList[elementPosition] = triggerState;
		worldData.boolList[elementPosition] = triggerBool;
		worldData.intList[elementPosition] = triggerCount;
		worldData.intList2[elementPosition] = triggerInt;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		triggerState = worldData.stringList[elementPosition];
		triggerBool = worldData.boolList[elementPosition];
		triggerCount = worldData.intList[elementPosition];
		triggerInt = worldData.intList2[elementPosition];
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		if (gc.serverPlayer)
		{
			triggerState = "Initial";
		}
		// A client in an arena starts a wait for loading so it can harden the walls of a fight
		// already under way.
		if (startingChunkRealDescription == "Arena")
		{
			triggerType = "ArenaEnter";
			if (!gc.serverPlayer)
			{
				StartCoroutine(SetArenaWallsInitialState());
			}
		}
		else if (startingChunkRealDescription == "DeportationCenter")
		{
			triggerType = "DeportationCenter";
		}
		else if (startingChunkRealDescription == "ConfiscationCenter")
		{
			triggerType = "ConfiscationCenter";
			MinimapDisplay();
		}
		else if (startingChunkRealDescription == "DanceClub")
		{
			triggerType = "MayorDancePosition";
		}
		else if (startingChunkRealDescription == "Bathhouse")
		{
			triggerType = "MayorSwimPosition";
		}
		else if (startingChunkRealDescription == "MayorOffice")
		{
			triggerType = "MayorOfficePosition";
		}
		else if (startingChunkRealDescription == "PodiumPark" && gc.serverPlayer)
		{
			if (extraVar == 0)
			{
				triggerType = "MayorElectionResultsPosition";
			}
			else if (extraVar == 1)
			{
				triggerType = "ClerkElectionResultsPosition";
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (canEnter && other.CompareTag("Agent"))
		{
			Agent component = other.GetComponent<Agent>();
			agentsOnEventTrigger.Add(component);
			DoTriggerEnter(component);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (canExit && other.CompareTag("Agent"))
		{
			Agent component = other.GetComponent<Agent>();
			agentsOnEventTrigger.Remove(component);
			DoTriggerExit(component);
		}
	}

	/// <summary>
	/// Only "ArenaEnter" has an effect, and only while functional is set.
	/// </summary>
	public void DoTriggerEnter(Agent myAgent)
    {
		string text = triggerType;
		if (text == "ArenaEnter" && functional)
		{
			ArenaEnter(myAgent);
		}
	}

	public void DoTriggerExit(Agent myAgent)
	{
		string text = triggerType;
	}

	/// <summary>
	/// Clearing functional keeps later entries from starting a fight.
	/// </summary>
	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
		}
	}

	/// <summary>
	/// Returns the first Door in the same startingChunkReal that stands on an arena-floor tile, or
	/// null if there is none.
	/// </summary>
	public Door FindArenaDoor()
	{
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (!(gc.objectRealList[i].objectName == "Door"))
			{
				continue;
			}
			Door door = (Door)gc.objectRealList[i];
			if (!(door.startingChunkReal != startingChunkReal))
			{
				TileData tileData = gc.tileInfo.GetTileData(door.tr.position);
				if (tileData.arenaFloor)
				{
					return door;
				}
			}
		}
		return null;
	}

	public void ArenaEnter(Agent myAgent)
    {
		
		// A fight starts only from the signed-up state, so entering at any other time does
		// nothing.
		if (!(triggerState == "FightSignedUp"))
		{
			return;
		}
		
		// Both flags are cleared, so further entries and exits during the fight are ignored.
		canEnter = false;
		canExit = false;
		Door door = null;
		door = FindArenaDoor();
		if (door != null)
		{
			door.CloseDoor(myAgent);
		}
		
		SetArenaWallsHard();
		// Every LaserEmitter in the same startingChunk that is not marked isOtherEmitter is
		// switched off.
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (!(objectReal.objectName == "LaserEmitter") || !(objectReal.startingChunk == startingChunk))
			{
				continue;
			}
			LaserEmitter laserEmitter = (LaserEmitter)objectReal;
			if (!laserEmitter.isOtherEmitter)
			{
				laserEmitter.LaserOff();
			}
		}
		if (gc.serverPlayer)
		{
			
			myAgent.objectMult.ObjectAction(objectNetID, "SetArenaWallsHard");
			List<Agent> arenaAgentList = new List<Agent>();
			List<Agent> playerTeamList = new List<Agent>();
			// Arena battlers in this chunkReal and the entering agent become mutually Hateful at
			// level 5. Every arena battler is flagged arenaFighting, even one from another chunk,
			// and non-battlers standing on arena floor join the player team.
			for (int j = 0; j < gc.agentList.Count; j++)
			{
				Agent agent = gc.agentList[j];
				if (agent.arenaBattler)
				{
					if (agent.startingChunkReal == startingChunkReal)
					{
						agent.relationships.SetRel(myAgent, "Hateful");
						agent.relationships.SetRelHate(myAgent, 5);
						myAgent.relationships.SetRel(agent, "Hateful");
						myAgent.relationships.SetRelHate(agent, 5);
						agent.wontFlee = true;
						agent.oma.mustBeGuilty = true;
						arenaAgentList.Add(agent);
					}
					agent.arenaFighting = true;
				}
				else if (agent.curTileData.arenaFloor)
				{
					playerTeamList.Add(agent);
					agent.arenaFighting = true;
				}
			}
			
			// The entering agent is added to the player team even if its tile is not arena floor.
			if (!playerTeamList.Contains(myAgent))
			{
				playerTeamList.Add(myAgent);
			}
			
			gc.spawnerMain.SpawnNoise(tr.position, 1f, myAgent, "Normal", myAgent);
			triggerState = "FightStarted";
			// For example, three local battlers give a triggerCount of 3.
			triggerCount = arenaAgentList.Count;
			StartCoroutine(ArenaCoroutine(myAgent, arenaAgentList, playerTeamList, door));
			return;
		}
		// The client passes the entry on through objectMult and flags only the entering agent as
		// fighting.
		myAgent.objectMult.ObjectAction(objectNetID, "ArenaEnter");
		myAgent.arenaFighting = true;
	}

	/// <summary>
	/// Runs once per frame. An opponent counts as down when dead or zombified, a teammate only when
	/// dead. The exit test comes after the yield but uses flags computed before it. With an empty
	/// opponent list, allDead stays true and the loop ends after one frame.
	/// </summary>
	private IEnumerator ArenaCoroutine(Agent myAgent, List<Agent> arenaAgentList, List<Agent> playerTeamList, Door myDoor)
    {
		bool allDead = false;
		bool playerTeamDead = false;
		int testCount = 0;
		float timeToCheer = 0f;
		while (true)
		{
			allDead = true;
			playerTeamDead = true;
			int opponentIndex;
			for (opponentIndex = 0; opponentIndex < arenaAgentList.Count; opponentIndex++)
			{
				if (!arenaAgentList[opponentIndex].dead && !arenaAgentList[opponentIndex].zombified)
				{
					allDead = false;
					break;
				}
			}
			int teammateIndex;
			for (teammateIndex = 0; teammateIndex < playerTeamList.Count; teammateIndex++)
			{
				if (!playerTeamList[teammateIndex].dead)
				{
					playerTeamDead = false;
					break;
				}
			}
			testCount++;
			// On the 20th pass only, the player team is rebuilt from the agents now on arena
			// floor, which picks up anyone who stepped in after the start.
			if (testCount == 20)
			{
				
				playerTeamList.Clear();
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					Agent agent = gc.agentList[i];
					if (agent.curTileData.arenaFloor && !agent.arenaBattler)
					{
						playerTeamList.Add(agent);
						agent.arenaFighting = true;
					}
				}
			}
			timeToCheer -= Time.deltaTime;
			if (timeToCheer <= 0f)
			{
				// Random.Range with int arguments excludes the upper bound, so the next cheer
				// comes after 3, 4 or 5 seconds.
				timeToCheer = Random.Range(3, 6);
				List<Agent> cheerers = new List<Agent>();
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent candidate = gc.agentList[j];
					// Cheerers must be in the same startingChunk, have ownerID 0, and have
					// NoiseReact or Idle as their latest goal.
					if (!(candidate.startingChunk != startingChunk) && candidate.ownerID == 0 && (candidate.mostRecentGoalCode == goalType.NoiseReact || candidate.mostRecentGoalCode == goalType.Idle))
					{
						cheerers.Add(candidate);
					}
				}
				if (cheerers.Count > 0)
				{
					Agent cheerer = cheerers[Random.Range(0, cheerers.Count)];
					int cheerLine = gc.Choose(1, 2, 3, 4);
					cheerer.SayDialogue("CheerFight_" + cheerLine);
				}
			}
			yield return null;
			if (allDead || playerTeamDead)
			{
				break;
			}
		}
		// After a 0.3 second pause, the arena reopens and the wall reset is also sent to clients.
		yield return new WaitForSeconds(0.3f);
		if (myDoor != null)
		{
			myDoor.OpenDoor(myAgent);
		}
		SetArenaWallsNormal();
		myAgent.objectMult.ObjectAction(objectNetID, "SetArenaWallsNormal");
		for (int k = 0; k < gc.agentList.Count; k++)
		{
			Agent bystander = gc.agentList[k];
			if (!(bystander.startingChunk != startingChunk) && bystander.ownerID == 0 && (bystander.mostRecentGoalCode == goalType.NoiseReact || bystander.mostRecentGoalCode == goalType.Idle))
			{
				int cheerOverLine = gc.Choose(1, 2, 3, 4);
				bystander.SayDialogue("CheerFightOver_" + cheerOverLine);
				// Each qualifying bystander cheers, and any who are Neutral toward the entering
				// agent become Friendly.
				if (bystander.relationships.GetRelCode(myAgent) == relStatus.Neutral)
				{
					bystander.relationships.SetRel(myAgent, "Friendly");
				}
			}
		}
		
		// Both sides leave fighting mode, and their wall-destroy detectors are disabled and
		// reverted.
		for (int l = 0; l < arenaAgentList.Count; l++)
		{
			arenaAgentList[l].arenaFighting = false;
			arenaAgentList[l].wallDestroyDetector.DisableIfPossible();
			StartCoroutine(arenaAgentList[l].wallDestroyDetector.RevertWallDestroyDetector(true));
		}
		for (int m = 0; m < playerTeamList.Count; m++)
		{
			playerTeamList[m].arenaFighting = false;
			playerTeamList[m].wallDestroyDetector.DisableIfPossible();
			StartCoroutine(playerTeamList[m].wallDestroyDetector.RevertWallDestroyDetector(true));
		}
		
		// The win check comes first, so defeating every opponent with walls intact pays out even
		// when several teammates fought. For example, with two teammates and all opponents down,
		// the state becomes NeedToPayOut rather than Cheated.
		if (allDead && !wallsBroken)
		{
			triggerState = "NeedToPayOut";
			for (int teamIndex = 0; teamIndex < playerTeamList.Count; teamIndex++)
			{
				Agent teammate = playerTeamList[teamIndex];
				if (teammate.localPlayer)
				{
					// The local player unlocks directly, while in multiplayer each other teammate
					// gets the unlock by RPC.
					gc.unlocks.DoUnlockEarly("WinArenaFight", "Extra");
				}
				else if (gc.multiplayerMode)
				{
					teammate.objectMult.CallRpcUnlockEarly("WinArenaFight", "Extra");
				}
			}
			yield break;
		}
		// When the team lost, more than one teammate or broken walls marks the fight as cheated.
		if (playerTeamList.Count > 1 || wallsBroken)
		{
			triggerState = "Cheated";
			yield break;
		}
		// A solo loss has no payout, and every surviving opponent returns its Hostile relations to
		// Neutral with hate 0 in both directions.
		triggerState = "NoPayout";
		for (int opponentIndex = 0; opponentIndex < arenaAgentList.Count; opponentIndex++)
		{
			if (!arenaAgentList[opponentIndex].dead)
			{
				for (int agentIndex = 0; agentIndex < gc.agentList.Count; agentIndex++)
				{
					Agent otherAgent = gc.agentList[agentIndex];
					if (arenaAgentList[opponentIndex].relationships.GetRelCode(otherAgent) == relStatus.Hostile)
					{
						arenaAgentList[opponentIndex].relationships.SetRel(otherAgent, "Neutral");
						arenaAgentList[opponentIndex].relationships.SetRelHate(otherAgent, 0);
						otherAgent.relationships.SetRel(arenaAgentList[opponentIndex], "Neutral");
						otherAgent.relationships.SetRelHate(arenaAgentList[opponentIndex], 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits until the chunk has streamed in or the level has finished loading, then hardens the
	/// walls only if a fight is already running.
	/// </summary>
	private IEnumerator SetArenaWallsInitialState()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!gc.loadComplete)
			{
				yield return null;
			}
		}
		if (triggerState == "FightStarted")
		{
			SetArenaWallsHard();
		}
	}

	/// <summary>
	/// Walls on layer 21 over arena-floor tiles move to layer 9.
	/// </summary>
	public void SetArenaWallsHard()
	{
		for (int i = 0; i < gc.wallsList.Count; i++)
		{
			if (gc.wallsList[i].layer == 21)
			{
				TileData tileData = gc.tileInfo.GetTileData(gc.wallsList[i].transform.position);
				if (tileData.arenaFloor)
				{
					gc.wallsList[i].layer = 9;
				}
			}
		}
	}

	/// <summary>
	/// Of the layer-9 walls on arena floor, only those whose name contains "Glass" move back to
	/// layer 21. Afterwards the local player's arenaFighting flag is cleared.
	/// </summary>
	public void SetArenaWallsNormal()
	{
		for (int i = 0; i < gc.wallsList.Count; i++)
		{
			if (gc.wallsList[i].layer != 9)
			{
				continue;
			}
			TileData tileData = gc.tileInfo.GetTileData(gc.wallsList[i].transform.position);
			if (tileData.arenaFloor)
			{
				int num = gc.wallsList[i].name.Contains("Glass") ? 1 : 0;
				if (num != 0)
				{
					gc.wallsList[i].layer = 21;
					continue;
				}
			}
		}
		
		gc.playerAgent.arenaFighting = false;
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// When the base call has set noMoreObjectActions, the flag is reset and this class's
		// actions are skipped.
		if (noMoreObjectActions)
		{
			noMoreObjectActions = false;
			return;
		}
		switch (myAction)
		{
		case "ArenaEnter":
			ArenaEnter(causerAgent);
			break;
		case "SetArenaWallsHard":
			// The server skips the wall actions because it already applied them itself in
			// ArenaEnter and ArenaCoroutine before sending them.
			if (!gc.serverPlayer)
			{
				SetArenaWallsHard();
			}
			break;
		case "SetArenaWallsNormal":
			if (!gc.serverPlayer)
			{
				SetArenaWallsNormal();
			}
			break;
		}
		noMoreObjectActions = false;
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventTriggerFloor : ObjectReal
{
    public List<Agent> agentsOnEventTrigger = new List<Agent>();

    public Agent triggerAgent;

    public bool canEnter;

    public bool canExit;

    public bool wallsBroken;

    public string triggerState
    {
        get
        {
            return ora.objectString1;
        }
        set
        {
            // Both string properties write through the networked setter; the int and bool
            // properties write the field directly.
            ora.NetworkobjectString1 = value;
        }
    }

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
    public void SetVars()
	{
		notRealObject = true;
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noInterest = true;
		noShadow = true;
		// Collider sizes are set only outside a streaming world.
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
		// Any non-default trigger value forces this tile object into the streaming save.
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
		// triggerType is not saved; Start sets it again from the chunk description.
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
		// Only the server sets the state; clients receive it through the networked string.
		if (gc.serverPlayer)
		{
			triggerState = "Initial";
		}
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

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// With functional false, DoTriggerEnter no longer starts a fight.
		if (functional)
		{
			functional = false;
		}
	}

	public Door FindArenaDoor()
	{
		// Returns the first door in this chunk that stands on arena floor, or null if none does.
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
		
		// Only a signed-up fight starts; any other state leaves the trigger armed.
		if (!(triggerState == "FightSignedUp"))
		{
			return;
		}
		
		// Disarmed first so other agents stepping in don't start a second fight.
		canEnter = false;
		canExit = false;
		Door door = null;
		door = FindArenaDoor();
		if (door != null)
		{
			door.CloseDoor(myAgent);
		}
		
		SetArenaWallsHard();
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
			List<Agent> list = new List<Agent>();
			List<Agent> list2 = new List<Agent>();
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
						list.Add(agent);
					}
					// Battlers from other chunks are also flagged as fighting, but only this
					// chunk's battlers become opponents.
					agent.arenaFighting = true;
				}
				else if (agent.curTileData.arenaFloor)
				{
					list2.Add(agent);
					agent.arenaFighting = true;
				}
			}
			
			// The entering agent is always on the player team, even when its tile data doesn't yet
			// read as arena floor.
			if (!list2.Contains(myAgent))
			{
				list2.Add(myAgent);
			}
			
			gc.spawnerMain.SpawnNoise(tr.position, 1f, myAgent, "Normal", myAgent);
			triggerState = "FightStarted";
			// triggerCount holds the number of opponents the fight started with.
			triggerCount = list.Count;
			StartCoroutine(ArenaCoroutine(myAgent, list, list2, door));
			return;
		}
		// A client forwards the entry to the server, which runs this method again through
		// ObjectAction and starts the fight there.
		myAgent.objectMult.ObjectAction(objectNetID, "ArenaEnter");
		myAgent.arenaFighting = true;
	}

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
			int num;
			for (num = 0; num < arenaAgentList.Count; num++)
			{
				// A zombified opponent counts as beaten; the player team only counts death.
				if (!arenaAgentList[num].dead && !arenaAgentList[num].zombified)
				{
					allDead = false;
					break;
				}
			}
			int num2;
			for (num2 = 0; num2 < playerTeamList.Count; num2++)
			{
				if (!playerTeamList[num2].dead)
				{
					playerTeamDead = false;
					break;
				}
			}
			int num3 = testCount;
			testCount = num3 + 1;
			// On the 20th pass, about 20 frames in, the player team is rebuilt from every
			// non-battler then on the arena floor, so anyone who walked in after the door closed
			// also counts.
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
				// Random.Range with int arguments excludes the maximum, so the next cheer comes 3,
				// 4 or 5 seconds later.
				timeToCheer = Random.Range(3, 6);
				List<Agent> list = new List<Agent>();
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent agent2 = gc.agentList[j];
					if (!(agent2.startingChunk != startingChunk) && agent2.ownerID == 0 && (agent2.mostRecentGoalCode == goalType.NoiseReact || agent2.mostRecentGoalCode == goalType.Idle))
					{
						list.Add(agent2);
					}
				}
				if (list.Count > 0)
				{
					Agent agent3 = list[Random.Range(0, list.Count)];
					int num4 = gc.Choose(1, 2, 3, 4);
					agent3.SayDialogue("CheerFight_" + num4);
				}
			}
			// The end check runs after the yield, so the cheer and team refresh still happen on
			// the frame the fight ends.
			yield return null;
			if (allDead || playerTeamDead)
			{
				break;
			}
		}
		yield return new WaitForSeconds(0.3f);
		if (myDoor != null)
		{
			myDoor.OpenDoor(myAgent);
		}
		SetArenaWallsNormal();
		myAgent.objectMult.ObjectAction(objectNetID, "SetArenaWallsNormal");
		for (int k = 0; k < gc.agentList.Count; k++)
		{
			Agent agent4 = gc.agentList[k];
			if (!(agent4.startingChunk != startingChunk) && agent4.ownerID == 0 && (agent4.mostRecentGoalCode == goalType.NoiseReact || agent4.mostRecentGoalCode == goalType.Idle))
			{
				int num5 = gc.Choose(1, 2, 3, 4);
				agent4.SayDialogue("CheerFightOver_" + num5);
				// Only neutral onlookers become Friendly; existing relationships are kept.
				if (agent4.relationships.GetRelCode(myAgent) == relStatus.Neutral)
				{
					agent4.relationships.SetRel(myAgent, "Friendly");
				}
			}
		}
		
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
		
		// A win needs every opponent down with the walls intact; broken walls fall through to
		// "Cheated" even when all opponents are down.
		if (allDead && !wallsBroken)
		{
			triggerState = "NeedToPayOut";
			for (int n = 0; n < playerTeamList.Count; n++)
			{
				Agent agent5 = playerTeamList[n];
				if (agent5.localPlayer)
				{
					gc.unlocks.DoUnlockEarly("WinArenaFight", "Extra");
				}
				else if (gc.multiplayerMode)
				{
					agent5.objectMult.CallRpcUnlockEarly("WinArenaFight", "Extra");
				}
			}
			yield break;
		}
		// More than one fighter on the player's side makes the fight "Cheated".
		if (playerTeamList.Count > 1 || wallsBroken)
		{
			triggerState = "Cheated";
			yield break;
		}
		// A lost fight ends hostility between surviving opponents and everyone, both ways, with
		// hate reset to 0.
		triggerState = "NoPayout";
		for (int num6 = 0; num6 < arenaAgentList.Count; num6++)
		{
			if (!arenaAgentList[num6].dead)
			{
				for (int num7 = 0; num7 < gc.agentList.Count; num7++)
				{
					Agent agent6 = gc.agentList[num7];
					if (arenaAgentList[num6].relationships.GetRelCode(agent6) == relStatus.Hostile)
					{
						arenaAgentList[num6].relationships.SetRel(agent6, "Neutral");
						arenaAgentList[num6].relationships.SetRelHate(agent6, 0);
						agent6.relationships.SetRel(arenaAgentList[num6], "Neutral");
						agent6.relationships.SetRelHate(arenaAgentList[num6], 0);
					}
				}
			}
		}
	}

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
		// A client joining mid-fight waits until its chunk has loaded before hardening the walls,
		// since earlier the walls may not be listed yet.
		if (triggerState == "FightStarted")
		{
			SetArenaWallsHard();
		}
	}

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
				// Only glass walls go back to layer 21; other arena walls stay on layer 9.
				int num = gc.wallsList[i].name.Contains("Glass") ? 1 : 0;
				if (num != 0)
				{
					gc.wallsList[i].layer = 21;
					continue;
				}
			}
		}
		
		// On a client this clears the local player's fight flag, which the server-only teardown
		// loops don't reach.
		gc.playerAgent.arenaFighting = false;
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// If the base call set this flag, this object's actions are skipped once and the flag
		// cleared.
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
			// The server has already changed the walls locally before sending this, so only
			// clients apply it.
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

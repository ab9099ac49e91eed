/*
 * Runs one agent's AI each update. MyUpdate decides whether the agent's brain stays active, gets
 * throttled, or is switched off, based on how far it is from the players. For active agents it
 * calls GoalArbitrate, which scores every candidate goal and replaces the Brain's Goals[0] when
 * the winner changes. For player agents, the NearbyChecks coroutine periodically rebuilds each
 * player's nearbyChunks list, which MyUpdate reads to keep agents in those chunks awake. The same
 * loop switches world objects' physics on or off by player distance and runs the RogueVision
 * hiding logic. StartBrain or BeginWhenLoaded must run first, and goal choices are mirrored to the
 * network as a byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrainUpdate : MonoBehaviour
{
	public GameController gc;

	/// <summary>
	/// Cleared at the start of every NearbyChecks pass. The chunk IDs that DoObjectChecks and the
	/// fire scan collect are written into the numbered slot fields below, not into this list.
	/// </summary>
	public List<int> nearbyChunksObjects = new List<int>();

	private Agent agent;

	private Brain brain;
	
	private TileInfo tileInfo;

	public Transform tr;

	public GameObject go;

	/// <summary>
	/// Every entry is passed to AssessDanger on every FleeDanger assessment. It skips the box or
	/// radius test that is applied to gc.dangerListNoCollider.
	/// </summary>
	private List<Danger> dangerCombinedList = new List<Danger>();

	/// <summary>
	/// First of eighteen chunk ID slots filled by SetNearbyChunksObjects. The value -1 marks an
	/// empty slot, and NearbyChecks resets all eighteen to -1 before each pass. Slots 13 to 18 are
	/// only used in four-player mode.
	/// </summary>
	private int nearbyChunksObjects1;

	private int nearbyChunksObjects2;

	private int nearbyChunksObjects3;

	private int nearbyChunksObjects4;

	private int nearbyChunksObjects5;

	private int nearbyChunksObjects6;

	private int nearbyChunksObjects7;

	private int nearbyChunksObjects8;

	private int nearbyChunksObjects9;

	private int nearbyChunksObjects10;

	private int nearbyChunksObjects11;

	private int nearbyChunksObjects12;

	private int nearbyChunksObjects13;

	private int nearbyChunksObjects14;

	private int nearbyChunksObjects15;

	private int nearbyChunksObjects16;

	private int nearbyChunksObjects17;

	private int nearbyChunksObjects18;

	/// <summary>
	/// Raised by StartBrain and BeginWhenLoaded as soon as they run, and lowered only by
	/// RevertAllVars.
	/// </summary>
	public bool startedBrain;

	/// <summary>
	/// True when the level has a static chunk and the world is not streaming. It keeps MyUpdate
	/// from deactivating the agent or stripping its colliders. It makes NearbyChecks treat every
	/// object as nearby, and it makes GoalArbitrate use a leash distance of 0.
	/// </summary>
	public bool chunkStatic;

	/// <summary>
	/// Only in Normal levels do NearbyChecks switch off far objects, GoalArbitrate measure leash
	/// point 1, and agents weigh FleeDanger at all.
	/// </summary>
	public bool levelTypeNormal;

	/// <summary>
	/// Number of upcoming MyUpdate calls that only run the current goal's Process, without
	/// re-deciding activity or goals. It is set to 4, or 10 for agents whose agentActive is false,
	/// when the agent stays awake but no player is inside InFastAIBounds. A hostile agent's
	/// GoalArbitrate sets it back to 0 to wake this agent.
	/// </summary>
	public int slowAIWait;

	/// <summary>
	/// One-shot override: the next full MyUpdate that reaches the sleep decision keeps the brain
	/// awake, then clears this flag.
	/// </summary>
	public bool activeNextUpdate;

	/// <summary>
	/// Copy of the NoCowards challenge, taken in StartBrain. When set, GoalArbitrate drops flee
	/// scores except in the alarm-button case, and AssessDanger ignores ReallyMinor dangers.
	/// </summary>
	public bool noCowards;

	/// <summary>
	/// Copy of the ThiefNoSteal challenge, taken in StartBrain. When set, MyUpdate skips the
	/// Thief's interval scan for victims.
	/// </summary>
	public bool thiefNoSteal;

	/// <summary>
	/// Records whether TurnOnCollision or TurnOffCollision ran last. MyUpdate checks it so neither
	/// runs twice in a row, and TurnOffCollisionLate2 only puts bodies to sleep while it is still
	/// false.
	/// </summary>
	public bool collidersEnabled;

	/// <summary>
	/// Guards NearbyChecks so that StartBrain and BeginWhenLoaded together start it only once,
	/// until RevertAllVars lowers the flag.
	/// </summary>
	private bool doingNearbyChecks;

	/// <summary>
	/// Working score of the candidate goal being weighed in GoalArbitrate. AssessDanger reads it: a
	/// nonzero value stops Minor, Prison and Haunting dangers from becoming topDanger. AssessDanger
	/// may also zero it.
	/// </summary>
	private float curDesirability;

	/// <summary>
	/// Flee score for the hated agent currently in the GoalArbitrate loop. It is compared against
	/// curDesirability so that flee only wins when it is at least as strong as battle.
	/// </summary>
	private float curDesirability2;

	/// <summary>
	/// Best score so far in GoalArbitrate. Each later candidate takes over when it reaches this
	/// value with &gt;=, so on equal scores the candidate checked later wins.
	/// </summary>
	private float highestDesirability;

	/// <summary>
	/// The danger AssessDanger picked during the current FleeDanger assessment. It is reset to null
	/// before the danger scan.
	/// </summary>
	private Danger topDanger;

	/// <summary>
	/// Raised when the agent must not flee a MajorMinor danger. It forces the FleeDanger score to 0
	/// once every danger has been assessed.
	/// </summary>
	private bool mustBeZero;

	/// <summary>
	/// Scratch goals that carry the winning target out of GoalArbitrate. The switch at its end
	/// copies their fields into newly created goals, so these instances never enter the brain and
	/// can be reset and reused on every call.
	/// </summary>
	private GoalBattle tempGoalBattle = new GoalBattle();

	private GoalFlee tempGoalFlee = new GoalFlee();

	private GoalFleeDanger tempGoalFleeDanger = new GoalFleeDanger();

	private GoalTattle tempGoalTattle = new GoalTattle();

	private GoalFollow tempGoalFollow = new GoalFollow();

	private GoalInteract tempGoalInteract = new GoalInteract();

	private GoalWalkToExit tempGoalWalkToExit = new GoalWalkToExit();

	private GoalDoJob tempGoalDoJob = new GoalDoJob();

	private GoalNoiseReact tempGoalNoiseReact = new GoalNoiseReact();

	private GoalWaitForDangerEnd tempGoalWaitForDangerEnd = new GoalWaitForDangerEnd();

	private GoalPatrol tempGoalPatrol = new GoalPatrol();

	private GoalCuriousObject tempGoalCuriousObject = new GoalCuriousObject();

	private GoalInvestigate tempGoalInvestigate = new GoalInvestigate();

	private GoalSteal tempGoalSteal = new GoalSteal();

	private GoalBite tempGoalBite = new GoalBite();

	private GoalCannibalize tempGoalCannibalize = new GoalCannibalize();

	private GoalGoGet tempGoalGoGet = new GoalGoGet();

	private GoalRobotFollow tempGoalRobotFollow = new GoalRobotFollow();

	private GoalRobotClean tempGoalRobotClean = new GoalRobotClean();

	private GoalFindFire tempGoalFindFire = new GoalFindFire();

	private GoalCommitArson tempGoalCommitArson = new GoalCommitArson();

	private GoalGetElectionResults tempGoalGetElectionResults = new GoalGetElectionResults();

	/// <summary>
	/// Lowers the start-up and level flags, including doingNearbyChecks so that NearbyChecks can be
	/// started again. collidersEnabled, noCowards and thiefNoSteal are not touched here.
	/// </summary>
	public void RevertAllVars()
	{
		startedBrain = false;
		chunkStatic = false;
		levelTypeNormal = false;
		slowAIWait = 0;
		doingNearbyChecks = false;
	}

	/// <summary>
	/// Caches the components and the shared GameController, then sets the level flags. The flags
	/// are only ever set true here, never false.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
		brain = GetComponent<Brain>();
		tileInfo = gc.tileInfo;
		go = base.gameObject;
		tr = base.transform;
		// In a non-streaming world agents start with colliders on. In a streaming world
		// collidersEnabled keeps its default of false until TurnOnCollision or TurnOffCollision
		// runs.
		if (!gc.streamingWorld)
		{
			collidersEnabled = true;
		}
		if (gc.staticChunk != "" && !gc.streamingWorld)
		{
			chunkStatic = true;
		}
		if (gc.levelType == "Normal")
		{
			levelTypeNormal = true;
		}
	}

	/// <summary>
	/// Repeats the flag setup from Awake. As there, the flags can only be raised here; lowering
	/// them is left to RevertAllVars.
	/// </summary>
	public void RecycleStart()
	{
		if (!gc.streamingWorld)
		{
			collidersEnabled = true;
		}
		if (gc.staticChunk != "" && !gc.streamingWorld)
		{
			chunkStatic = true;
		}
		if (gc.levelType == "Normal")
		{
			levelTypeNormal = true;
		}
	}

	/// <summary>
	/// Polls the load flag every 0.1 s, then starts NearbyChecks for an agent with isPlayer == 1,
	/// unless it is already running.
	/// </summary>
	public IEnumerator BeginWhenLoaded()
	{
		startedBrain = true;
		while (!gc.loadComplete)
		{
			yield return new WaitForSeconds(0.1f);
		}
		if (gc.loadComplete && agent.isPlayer == 1 && !doingNearbyChecks)
		{
			StartCoroutine(NearbyChecks());
			doingNearbyChecks = true;
		}
	}

	/// <summary>
	/// Reads the two challenge flags, waits for loading, then puts the agent into one of six AI
	/// offset groups in rotation. The wait loop only runs while loading is not really complete and
	/// the agent is dirty or the world is streaming. Any other agent continues after a single 0.1 s
	/// wait.
	/// </summary>
	public IEnumerator StartBrain(float AIOffset)
	{
		gc = GameController.gameController;
		if (gc.challenges.Contains("NoCowards"))
		{
			noCowards = true;
		}
		else
		{
			noCowards = false;
		}
		if (gc.challenges.Contains("ThiefNoSteal"))
		{
			thiefNoSteal = true;
		}
		else
		{
			thiefNoSteal = false;
		}
		// Each started brain adds 0.016 to the level's total AI speed offset, so 50 agents raise
		// it by 0.8.
		gc.loadLevel.totalAISpeedOffset += 0.016f;
		startedBrain = true;
		while (!gc.loadCompleteReally && (agent.dirtyObject || gc.streamingWorld))
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		// An agent that was removed from gc.agentList, or deactivated during the wait, is never
		// grouped and never starts NearbyChecks.
		if (gc.agentList.Contains(agent))
		{
			gc = GameController.gameController;
			if (agent != null && agent.gameObject.activeSelf)
			{
				// Round-robin over groups 0 to 5. An agent that takes group 5 bumps the counter to
				// 6, which wraps to 0 for the next agent.
				gc.loadLevel.AIOffsetGroups[gc.loadLevel.curAIOffsetGroup].Add(agent);
				agent.myAIOffsetGroup = gc.loadLevel.curAIOffsetGroup;
				gc.loadLevel.curAIOffsetGroup++;
				if (gc.loadLevel.curAIOffsetGroup >= 6)
				{
					gc.loadLevel.curAIOffsetGroup = 0;
				}
				// While gc.tileInfo.wallsDirtied is set, MyUpdate treats every agent as having
				// moved, so notMovedSinceLastAIUpdate stays false.
				gc.tileInfo.DirtyWalls();
				if (agent.isPlayer == 1 && !doingNearbyChecks)
				{
					StartCoroutine(NearbyChecks());
					doingNearbyChecks = true;
				}
			}
		}
	}

	/// <summary>
	/// Per-update driver. While slowAIWait is positive on a living agent, it only counts down and
	/// runs Goals[0].Process. Otherwise it refreshes the cached pose, network settings and landing
	/// positions, and decides whether the brain stays awake. For awake agents it runs the interval
	/// target scans and arbitration, then handles hidden ambushes, mind-control range and the
	/// slave-helmet leash. The previous-state bookkeeping at the end runs on both paths.
	/// </summary>
	public void MyUpdate()
	{
		// Dead agents never take the throttled path, so they always get the full update.
		if (slowAIWait > 0 && !agent.dead)
		{
			slowAIWait--;
			if (brain.Goals.Count > 0)
			{
				// On the throttled path the pose is not refreshed, so the bookkeeping at the end
				// copies the same curPosition and curAngle again.
				brain.Goals[0].Process();
			}
		}
		else
		{
			// Length of the throttle if one is set later in this call: 4 calls for agents whose
			// agentActive is set, 10 for the rest.
			int checkInterval = 4;
			if (!agent.agentActive)
			{
				checkInterval = 10;
			}
			// curAngle is only sampled when something needs it. Otherwise it keeps its last value,
			// which the not-moved test below compares against.
			if (agent.onCamera || agent.needsCurAngle || (gc.multiplayerMode && brain.active))
			{
				agent.curAngle = agent.tr.eulerAngles.z;
			}
			if (brain.active)
			{
				agent.curRightAngle = tr.right;
			}
			// If reading the cached transform throws, this logs and reads the live transform
			// instead. Either way curPosX and curPosY stay in step with curPosition.
			try
			{
				agent.curPosition = agent.tr.position;
				agent.curPosX = agent.curPosition.x;
				agent.curPosY = agent.curPosition.y;
			}
			catch
			{
				Debug.Log("ERROR GETTING POSITION");
				agent.curPosition = (Vector2)agent.transform.position;
				agent.curPosX = agent.curPosition.x;
				agent.curPosY = agent.curPosition.y;
			}
			// notMovedSinceLastAIUpdate is true only when nothing forces a refresh and both
			// position and angle match the last two updates. Example: a standing agent at angle 90
			// for three updates gets true. Turning to 95 gives false on that update and on the
			// next, then true again on the one after.
			if (gc.tileInfo.wallsDirtied || !agent.previousActiveState || agent.haterated || agent.dead)
			{
				agent.notMovedSinceLastAIUpdate = false;
			}
			else if (agent.previousPosition == agent.curPosition)
			{
				if (agent.previousAngle == agent.curAngle)
				{
					if (agent.previousPreviousAngle == agent.curAngle)
					{
						agent.notMovedSinceLastAIUpdate = true;
					}
					else
					{
						agent.notMovedSinceLastAIUpdate = false;
					}
				}
				else
				{
					agent.notMovedSinceLastAIUpdate = false;
				}
			}
			else
			{
				agent.notMovedSinceLastAIUpdate = false;
			}
			// Server only. A remote player within 16 units of this agent makes its network
			// transform send every 0.125 s; otherwise it sends every 1 s. With one entry in the
			// player list the loop is skipped and the slow rate applies.
			if (gc.multiplayerMode && gc.serverPlayer)
			{
				bool noPlayerNearby = true;
				List<Agent> playerAgents = gc.playerAgentList;
				if (playerAgents.Count > 1)
				{
					for (int i = 0; i < playerAgents.Count; i++)
					{
						Agent playerAgent = playerAgents[i];
						if (playerAgent.agentID != gc.playerAgent.agentID && Vector2.Distance(playerAgent.objectMultAgent.netAgent.curPosition, agent.curPosition) <= 16f)
						{
							noPlayerNearby = false;
							break;
						}
					}
				}
				if (noPlayerNearby)
				{
					float farSendInterval = 1f;
					if (agent.networkTransform.sendInterval != farSendInterval)
					{
						agent.networkTransform.sendInterval = farSendInterval;
					}
				}
				else
				{
					float nearSendInterval = 0.125f;
					if (agent.networkTransform.sendInterval != nearSendInterval)
					{
						agent.networkTransform.sendInterval = nearSendInterval;
					}
				}
			}
			// Interpolation falls as ping rises: 1 - ping/1000*2, clamped to 0.2..1. So 200 ms
			// gives 0.6, and 400 ms or more gives 0.2. The server uses each remote player's own
			// ping for that player; a client uses its own ping for every other agent.
			if (gc.multiplayerMode && agent != gc.playerAgent && gc.playerAgent != null && agent.networkTransform != null)
			{
				if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
				{
					agent.networkTransform.interpolateMovement = Mathf.Clamp(1f - agent.clientPing / 1000f * 2f, 0.2f, 1f);
				}
				else if (!gc.serverPlayer)
				{
					agent.networkTransform.interpolateMovement = Mathf.Clamp(1f - gc.playerAgent.clientPing / 1000f * 2f, 0.2f, 1f);
				}
			}
			// Keeps the last two positions over solid ground. The light pair ignores dangers, so
			// it also updates while the agent stands on a danger tile.
			if (!agent.overHole && !agent.overWall && !agent.overDanger)
			{
				agent.mostRecentLandPos2 = agent.mostRecentLandPos;
				agent.mostRecentLandPos = agent.curPosition;
			}
			if (!agent.overHole && !agent.overWall)
			{
				agent.mostRecentLandPosLight2 = agent.mostRecentLandPosLight;
				agent.mostRecentLandPosLight = agent.curPosition;
			}
			// A player in control is always awake and takes its prisoner value from the current
			// tile, unless that tile's prison has been opened.
			if (agent.isPlayer > 0 && !agent.outOfControl)
			{
				agent.SetBrainActive(true);
				if (!agent.curTileData.prisonOpened)
				{
					agent.prisoner = agent.curTileData.prison;
				}
				else
				{
					agent.prisoner = 0;
				}
			}
			else if (!gc.serverPlayer && !gc.clientControlling && !agent.clientOutOfControl)
			{
				// On a client that is not controlling, the brain stays on and only colliders
				// change. They go off beyond 16 units from the camera's player and back on within
				// that distance. Collisions are only dropped for agents moving at 17 or less that
				// are not frozen, not killer robots, not out of control and not in a static chunk.
				agent.SetBrainActive(true);
				if (Vector2.Distance(gc.cameraScript.playerAgent.curPosition, agent.curPosition) > 16f)
				{
					if (!agent.killerRobot && !agent.outOfControl && !chunkStatic && collidersEnabled && agent.rb.velocity.magnitude <= 17f && !agent.frozen)
					{
						TurnOffCollision();
					}
				}
				else if (!collidersEnabled)
				{
					TurnOnCollision();
				}
			}
			else if (agent.objectAgent || agent.hologram || agent.mechEmpty)
			{
				// Object agents, holograms and empty mechs are always kept awake.
				agent.SetBrainActive(true);
			}
			else
			{
				// Remaining agents: each mode decides makeInactive. An agent that stays awake with
				// no player inside InFastAIBounds is throttled through slowAIWait.
				bool makeInactive = false;
				if (gc.multiplayerMode)
				{
					// Multiplayer starts from asleep. Any one player that is within 16 units, or
					// whose nearbyChunks holds this agent's curChunk (skipped in testMe), wakes
					// the agent. An agent with agentActive set is always awake, but with an empty
					// player list it stays asleep.
					makeInactive = true;
					List<Agent> playerAgents = gc.playerAgentList;
					for (int i = 0; i < playerAgents.Count; i++)
					{
						Agent playerAgent = playerAgents[i];
						if (this.agent.agentActive)
						{
							makeInactive = false;
							break;
						}
						if (Vector2.Distance(this.agent.curPosition, playerAgent.curPosition) <= 16f)
						{
							makeInactive = false;
							break;
						}
						if (!gc.testMe && ContainsNearbyChunksAgents(playerAgent))
						{
							makeInactive = false;
							break;
						}
					}
					if (!makeInactive)
					{
						bool playerInFastBounds = false;
						for (int i = 0; i < playerAgents.Count; i++)
						{
							Agent playerAgent = playerAgents[i];
							if (InFastAIBounds(playerAgent))
							{
								playerInFastBounds = true;
								break;
							}
						}
						if (!playerInFastBounds)
						{
							slowAIWait = checkInterval;
						}
					}
				}
				else if (!gc.coopMode && !gc.fourPlayerMode)
				{
					// Single player: the agent sleeps only if its agentActive is false, the player
					// is more than 16 units away, and the agent's chunk is not in the player's
					// nearbyChunks (that check is skipped in testMe). Example: a player 20 units
					// away whose nearby chunks include this agent's chunk keeps it awake.
					if (this.agent.agentActive)
					{
						makeInactive = false;
					}
					else if (Vector2.Distance(this.agent.curPosition, gc.playerAgent.curPosition) > 16f)
					{
						if (gc.testMe)
						{
							makeInactive = true;
						}
						else if (!ContainsNearbyChunksAgents(gc.playerAgent))
						{
							makeInactive = true;
						}
					}
					if (!makeInactive && !InFastAIBounds(this.gc.playerAgent))
					{
						slowAIWait = checkInterval;
					}
				}
				else if (gc.coopMode && gc.loadComplete)
				{
					// Co-op runs the single-player test against each of the two players in turn
					// and sleeps only if both fail it. Nothing is decided until loading is
					// complete.
					if (this.agent.agentActive)
					{
						makeInactive = false;
					}
					else
					{
						makeInactive = true;
						if (makeInactive)
						{
							if (Vector2.Distance(this.agent.curPosition, gc.playerAgent.curPosition) > 16f)
							{
								if (gc.testMe)
								{
									makeInactive = true;
								}
								else if (!ContainsNearbyChunksAgents(gc.playerAgent))
								{
									makeInactive = true;
								}
								else
								{
									makeInactive = false;
								}
							}
							else
							{
								makeInactive = false;
							}
						}
						if (makeInactive)
						{
							if (Vector2.Distance(this.agent.curPosition, gc.playerAgent2.curPosition) > 16f)
							{
								if (gc.testMe)
								{
									makeInactive = true;
								}
								else if (!ContainsNearbyChunksAgents(gc.playerAgent2))
								{
									makeInactive = true;
								}
								else
								{
									makeInactive = false;
								}
							}
							else
							{
								makeInactive = false;
							}
						}
					}
					if (!makeInactive && !InFastAIBounds(gc.playerAgent) && !InFastAIBounds(gc.playerAgent2))
					{
						slowAIWait = checkInterval;
					}
				}
				else if (gc.fourPlayerMode && gc.loadComplete)
				{
					// Four-player mode repeats the test for players 3 and 4, skipping player 4 in
					// a three-player session.
					if (this.agent.agentActive)
					{
						makeInactive = false;
					}
					else
					{
						makeInactive = true;
						if (makeInactive)
						{
							if (Vector2.Distance(this.agent.curPosition, gc.playerAgent.curPosition) > 16f)
							{
								if (gc.testMe)
								{
									makeInactive = true;
								}
								else if (!ContainsNearbyChunksAgents(gc.playerAgent))
								{
									makeInactive = true;
								}
								else
								{
									makeInactive = false;
								}
							}
							else
							{
								makeInactive = false;
							}
						}
						if (makeInactive)
						{
							if (Vector2.Distance(this.agent.curPosition, gc.playerAgent2.curPosition) > 16f)
							{
								if (gc.testMe)
								{
									makeInactive = true;
								}
								else if (!ContainsNearbyChunksAgents(gc.playerAgent2))
								{
									makeInactive = true;
								}
								else
								{
									makeInactive = false;
								}
							}
							else
							{
								makeInactive = false;
							}
						}
						if (makeInactive)
						{
							if (Vector2.Distance(this.agent.curPosition, gc.playerAgent3.curPosition) > 16f)
							{
								if (gc.testMe)
								{
									makeInactive = true;
								}
								else if (!ContainsNearbyChunksAgents(gc.playerAgent3))
								{
									makeInactive = true;
								}
								else
								{
									makeInactive = false;
								}
							}
							else
							{
								makeInactive = false;
							}
						}
						if (makeInactive && !gc.sessionDataBig.threePlayer)
						{
							if (Vector2.Distance(this.agent.curPosition, gc.playerAgent4.curPosition) > 16f)
							{
								if (gc.testMe)
								{
									makeInactive = true;
								}
								else if (!ContainsNearbyChunksAgents(gc.playerAgent4))
								{
									makeInactive = true;
								}
								else
								{
									makeInactive = false;
								}
							}
							else
							{
								makeInactive = false;
							}
						}
						if (!makeInactive && !InFastAIBounds(gc.playerAgent) && !InFastAIBounds(gc.playerAgent2) && !InFastAIBounds(gc.playerAgent3) && !gc.sessionDataBig.threePlayer && !InFastAIBounds(gc.playerAgent4))
						{
							slowAIWait = checkInterval;
						}
					}
				}
				// A sleeping gang member stays awake while any other member of the same gang has
				// an active brain, so one awake member keeps the rest awake.
				if (makeInactive && this.agent.gang != 0 && gc.loadCompleteReally)
				{
					for (int i = 0; i < this.agent.gangMembers.Count; i++)
					{
						Agent gangMember = this.agent.gangMembers[i];
						if (gangMember.agentID != this.agent.agentID && gangMember.brain.active && gangMember.gang == this.agent.gang)
						{
							makeInactive = false;
							break;
						}
					}
				}
				// Agents whose default goal is Investigate never go to sleep.
				if (makeInactive && this.agent.defaultGoalCode == goalType.Investigate)
				{
					makeInactive = false;
				}
				if (activeNextUpdate)
				{
					activeNextUpdate = false;
					makeInactive = false;
				}
				// An attack target stays awake while some agent in gc.agentList has it as
				// assignedAgent and is on an Attack job or last chose Battle or Flee. When none
				// does, the attackTarget flag is cleared.
				if (agent.attackTarget)
				{
					bool beingAttacked = false;
					for (int i = 0; i < gc.agentList.Count; i++)
					{
						Agent attacker = gc.agentList[i];
						if ((attacker.jobCode == jobType.Attack || attacker.mostRecentGoalCode == goalType.Battle || attacker.mostRecentGoalCode == goalType.Flee) && attacker.assignedAgent == this.agent)
						{
							makeInactive = false;
							beingAttacked = true;
							break;
						}
					}
					if (!beingAttacked)
					{
						this.agent.attackTarget = false;
					}
				}
				// These two overrides force makeInactive after every wake-up check above; the
				// guards below still apply.
				if (gc.streamingWorld && gc.streamingWorldController.quickLoadChunks)
				{
					makeInactive = true;
				}
				if (agent.fakeNotActiveStreaming)
				{
					makeInactive = true;
				}
				// Sleep is refused for killer robots, agents out of control or pathing, static
				// chunks and empty mechs; those fall through to the awake branch. A sleeping
				// agent's throttle is cleared. On the server its colliders go off if it moves at
				// 17 or less and is not frozen.
				if (makeInactive && !agent.killerRobot && !agent.outOfControl && !chunkStatic && agent.pathing == 0 && !agent.mechEmpty)
				{
					agent.SetBrainActive(false);
					slowAIWait = 0;
					if (gc.serverPlayer && collidersEnabled && agent.rb.velocity.magnitude <= 17f && !agent.frozen)
					{
						TurnOffCollision();
					}
				}
				else
				{
					// Awake path: colliders are restored first. The AI then runs only for agents
					// able to act. A hidden agent keeps its brain on and keeps tracking whom it
					// sees, but makes no new decisions.
					if (!collidersEnabled)
					{
						TurnOnCollision();
					}
					if (!agent.dead && !agent.frozen && !agent.hasGettingBitByAgent && !agent.chargingForward && !agent.oma.hidden && !this.agent.oma.mindControlled)
					{
						agent.SetBrainActive(true);
						// canWarn is cleared each update, so it only holds a value set by this
						// update's GoalArbitrate.
						agent.canWarn = null;
						agent.canWarnBestDist = 100000f;
						agent.curChunk = this.agent.curTileData.chunkID;
						agent.curOwnerTile = this.agent.curTileData.owner;
						// slowAIWait can only be positive here if it was set earlier in this call.
						// In that case, if the agent moved, its tile data is fetched again for the
						// new position.
						if (slowAIWait > 0 && !agent.notMovedSinceLastAIUpdate)
						{
							agent.curTileData = gc.tileInfo.GetTileDataAndNearWater(agent, agent.curPosition);
						}
						// GoalArbitrate and the Process call below both read Goals[0], so an empty
						// list first gets a placeholder Goal.
						if (brain.Goals.Count == 0)
						{
							Goal emptyGoal = new Goal();
							brain.Goals.Add(emptyGoal);
						}
						// If an entry throws, the rest of the list is skipped for this update, but
						// the update itself carries on.
						if (!gc.cinematic)
						{
							try
							{
								List<Agent> lastSawAgentList = gc.lastSawAgentList;
								for (int i = 0; i < lastSawAgentList.Count; i++)
								{
									Agent seenAgent = lastSawAgentList[i];
									if (seenAgent.agentID != this.agent.agentID)
									{
										this.agent.relationships.LastSaw(seenAgent);
									}
								}
							}
							catch
							{
							}
						}
						// Interval target scans for NPCs; the counter rises once per full update.
						// At 9, Hobos and Cannibals scan and reset it. Thieves and Vampires pass 8
						// without a reset and scan at 10. The collected target list is cleared
						// whenever the counter passes 9.
						if (this.agent.losCheckAtIntervals && this.agent.isPlayer == 0)
						{
							this.agent.losCheckAtIntervalsTime++;
							if (this.agent.losCheckAtIntervalsTime > 8)
							{
								if (this.agent.agentName == "Hobo")
								{
									this.agent.losCheckAtIntervalsTime = 0;
									if (!this.agent.hasEmployer)
									{
										// Takes the first money in gc.moneyList that meets all of
										// these: inside an open 5-unit box around the agent; in
										// the same prison and lockdown zone (and the same chunk
										// when the agent is a prisoner); visible; not fallen in a
										// hole; not marked dontStealFromGround. Example: an agent
										// at (10,10) accepts money at (14.9,6) but not at (15,10).
										// The previous default goal is saved so GoGet can fall
										// back to it later.
										List<Item> moneyList = gc.moneyList;
										for (int i = 0; i < moneyList.Count; i++)
										{
											Item money = moneyList[i];
											if (money.fellInHole || money.curTileData.prison != this.agent.curTileData.prison || money.dontStealFromGround || (this.agent.curTileData.prison > 0 && this.agent.curTileData.chunkID != money.curTileData.chunkID) || gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, money.curTileData) || this.agent.curPosX - 5f >= money.curPosition.x || this.agent.curPosX + 5f <= money.curPosition.x || this.agent.curPosY - 5f >= money.curPosition.y || this.agent.curPosY + 5f <= money.curPosition.y || !this.agent.movement.HasLOSObjectNormal(money))
											{
												continue;
											}
											this.agent.SetPreviousDefaultGoal(this.agent.defaultGoal);
											this.agent.SetDefaultGoal("GoGet");
											this.agent.SetGoGettingTarget(money);
											this.agent.stoleStuff = true;
											break;
										}
									}
								}
								else if (this.agent.agentName == "Cannibal")
								{
									this.agent.losCheckAtIntervalsTime = 0;
									// Cannibals scan when they have no employer, or when their
									// health is 15 or less even if employed.
									if (!this.agent.hasEmployer || !(this.agent.health > 15f))
									{
										List<Agent> deadAgentList = gc.deadAgentList;
										// Takes the first entry in gc.deadAgentList that is truly
										// dead, in the same prison and lockdown zone, inside the
										// same open 5-unit box, visible and not burning.
										// Resurrecting, ghostly, vanished, inhuman, arrested,
										// invisible or protected corpses are skipped. A failing
										// entry is logged and the scan moves on. After a pick,
										// losCheckAtIntervals is lowered, which stops these scans
										// until it is raised again.
										for (int i = 0; i < deadAgentList.Count; i++)
										{
											Agent corpse = deadAgentList[i];
											try
											{
												if (!corpse.dead || corpse.resurrect || corpse.ghost || corpse.disappeared || corpse.inhuman || corpse.cantCannibalize || corpse.hasGettingBitByAgent || this.agent.prisoner != corpse.prisoner || this.agent.slaveOwners.Count != 0 || (this.agent.prisoner > 0 && this.agent.curTileData.chunkID != corpse.curTileData.chunkID) || (corpse.agentName == "Cannibal" && corpse.KnockedOut()) || corpse.arrested || corpse.invisible || gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, corpse.curTileData) || this.agent.curPosX - 5f >= corpse.curPosX || this.agent.curPosX + 5f <= corpse.curPosX || this.agent.curPosY - 5f >= corpse.curPosY || this.agent.curPosY + 5f <= corpse.curPosY || !this.agent.movement.HasLOSAgent(corpse) || corpse.fire != null)
												{
													continue;
												}
												this.agent.SetPreviousDefaultGoal(this.agent.defaultGoal);
												this.agent.SetDefaultGoal("Cannibalize");
												this.agent.SetCannibalizingTarget(corpse);
												this.agent.losCheckAtIntervals = false;
												break;
											}
											catch
											{
												Debug.LogError("Cannibalize Error: " + this.agent + " - " + corpse);
											}
										}
									}
								}
							}
							if (this.agent.losCheckAtIntervalsTime > 9)
							{
								if (this.agent.agentName == "Thief" && !thiefNoSteal)
								{
									this.agent.losCheckAtIntervalsTime = 0;
									if (!this.agent.hasEmployer)
									{
										// Picks the first agent in losCheckAtIntervalsList that
										// meets all of these: relationship distance under 4;
										// relation not Aligned, Loyal, Friendly or Hostile; not
										// carrying either HonorAmongThieves trait; in the same
										// prison and zone. The victim's ID goes into
										// hectoredAgents, so the same agent is never chosen twice.
										// The theft is marked guilty, with no enforcer alert.
										for (int i = 0; i < this.agent.losCheckAtIntervalsList.Count; i++)
										{
											Agent victim = this.agent.losCheckAtIntervalsList[i];
											Relationship relationship = this.agent.relationships.GetRelationship(victim);
											if (!(relationship.distance < 4f) || victim.statusEffects.hasTrait("HonorAmongThieves") || victim.statusEffects.hasTrait("HonorAmongThieves2") || victim.mechEmpty || victim.objectAgent || relationship.relTypeCode == relStatus.Aligned || relationship.relTypeCode == relStatus.Loyal || relationship.relTypeCode == relStatus.Friendly || relationship.relTypeCode == relStatus.Hostile || this.agent.slaveOwners.Count != 0 || this.agent.prisoner != victim.prisoner || victim.invisible || victim.disappeared || (this.agent.prisoner > 0 && this.agent.curTileData.chunkID != victim.curTileData.chunkID) || victim.hasGettingArrestedByAgent || this.agent.hectoredAgents.Contains(victim.agentID) || gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, victim.curTileData))
											{
												continue;
											}
											this.agent.SetDefaultGoal("Steal");
											this.agent.SetStealingFromAgent(victim);
											this.agent.hectoredAgents.Add(victim.agentID);
											this.agent.losCheckAtIntervals = false;
											this.agent.noEnforcerAlert = true;
											this.agent.oma.mustBeGuilty = true;
											break;
										}
									}
								}
								else if (this.agent.agentName == "Vampire")
								{
									this.agent.losCheckAtIntervalsTime = 0;
									if (!this.agent.hasEmployer || !(this.agent.health > 15f))
									{
										// Same pattern for Vampires at distance under 5. It
										// excludes other vampires, remote players, mechs, dizzy,
										// dead or non-human targets. A pick also saves the
										// previous default goal, so Bite can fall back to it, and
										// sets hasAttacked.
										for (int i = 0; i < this.agent.losCheckAtIntervalsList.Count; i++)
										{
											Agent victim = this.agent.losCheckAtIntervalsList[i];
											Relationship relationship = this.agent.relationships.GetRelationship(victim);
											if (!(relationship.distance < 5f) || relationship.relTypeCode == relStatus.Aligned || relationship.relTypeCode == relStatus.Loyal || relationship.relTypeCode == relStatus.Friendly || relationship.relTypeCode == relStatus.Hostile || victim.agentName == "Vampire" || victim.hasGettingBitByAgent || victim.mechEmpty || victim.mechFilled || victim.objectAgent || victim.dizzy || (!victim.localPlayer && victim.isPlayer != 0) || this.agent.prisoner != victim.prisoner || victim.invisible || this.agent.slaveOwners.Count != 0 || (this.agent.prisoner > 0 && this.agent.curTileData.chunkID != victim.curTileData.chunkID) || victim.hasGettingArrestedByAgent || this.agent.hectoredAgents.Contains(victim.agentID) || gc.tileInfo.DifferentLockdownZones(this.agent.curTileData, victim.curTileData) || victim.dead || victim.ghost || victim.hologram || victim.disappeared || victim.inhuman || victim.beast || victim.zombified)
											{
												continue;
											}
											this.agent.SetPreviousDefaultGoal(this.agent.defaultGoal);
											this.agent.SetDefaultGoal("Bite");
											this.agent.hectoredAgents.Add(victim.agentID);
											this.agent.SetBitingTarget(victim);
											this.agent.losCheckAtIntervals = false;
											this.agent.noEnforcerAlert = true;
											this.agent.oma.mustBeGuilty = true;
											this.agent.oma.hasAttacked = true;
											break;
										}
									}
								}
								this.agent.losCheckAtIntervalsList.Clear();
							}
						}
						// Arbitration waits for gc.loadComplete. Until then the current goal is
						// not processed either.
						if (gc.loadComplete)
						{
							GoalArbitrate();
							brain.Goals[0].Process();
						}
					}
					else if (agent.oma.hidden)
					{
						agent.SetBrainActive(true);
						if (brain.Goals.Count == 0)
						{
							Goal emptyGoal = new Goal();
							brain.Goals.Add(emptyGoal);
						}
						try
						{
							List<Agent> lastSawAgentList = gc.lastSawAgentList;
							for (int i = 0; i < lastSawAgentList.Count; i++)
							{
								Agent seenAgent = lastSawAgentList[i];
								if (seenAgent.agentID != this.agent.agentID)
								{
									this.agent.relationships.LastSaw(seenAgent);
								}
							}
						}
						catch
						{
						}
					}
				}
			}
			// The blocks below run whether or not the brain ended up active, except the first
			// group, which needs an active brain and no cinematic.
			if (!agent.fakeNotActiveStreaming)
			{
				if (brain.active && !gc.cinematic)
				{
					// On the server, loud agents emit a noise of volume 0.5 on every update while
					// moving faster than 2.
					if (agent.loud && !agent.ghost)
					{
						if (agent.rb.velocity.magnitude > 2f && gc.serverPlayer)
						{
							gc.spawnerMain.SpawnNoise(agent.curPosition, 0.5f, agent, "Normal", agent);
						}
					}
					// The mayor writes its distance and its 360 line of sight to it onto every
					// player on each update.
					if (agent.isMayor)
					{
						List<Agent> playerAgents = gc.playerAgentList;
						for (int i = 0; i < playerAgents.Count; i++)
						{
							Agent playerAgent = playerAgents[i];
							playerAgent.distanceFromMayor = Vector2.Distance(playerAgent.curPosition, agent.curPosition);
							playerAgent.hasLosMayor = playerAgent.movement.HasLOSAgent360(agent);
						}
					}
					// Hidden NPC ambush on the server: a player within 3 units with 360 line of
					// sight reveals the agent. Players friendly to it are exempt, as are thieves'
					// HonorAmongThieves holders and players a Cannibal is not Hostile to; a
					// MechPilot player gets no exemption. A Thief then targets that player for
					// theft, other agents add 5 hate, and an agent hidden in a Manhole jumps out
					// at the player.
					if (gc.serverPlayer && agent.oma.hidden && agent.isPlayer == 0)
					{
						List<Agent> activeBrainAgentList = gc.activeBrainAgentList;
						for (int i = 0; i < activeBrainAgentList.Count; i++)
						{
							Agent otherAgent = activeBrainAgentList[i];
							if (agent.agentID == otherAgent.agentID || otherAgent.dead || otherAgent.ghost || otherAgent.invisible || agent.prisoner != otherAgent.prisoner)
							{
								continue;
							}
							Relationship relationship = agent.relationships.GetRelationship(otherAgent);
							if (otherAgent.isPlayer == 0 || !(Vector2.Distance(otherAgent.curPosition, agent.curPosition) < 3f) || !agent.movement.HasLOSObject360(otherAgent))
							{
								continue;
							}
							if (otherAgent.bigQuest != "MechPilot" && ((agent.agentName == "Thief" && otherAgent.statusEffects.hasTrait("HonorAmongThieves")) || (agent.agentName == "Thief" && otherAgent.statusEffects.hasTrait("HonorAmongThieves2")) || (agent.agentName == "Cannibal" && relationship.relTypeCode != relStatus.Hostile) || relationship.relTypeCode == relStatus.Aligned || relationship.relTypeCode == relStatus.Loyal || relationship.relTypeCode == relStatus.Friendly))
							{
								continue;
							}
							// Captured before the agent is revealed. A null result means the agent
							// was not hidden in a Manhole.
							Manhole manhole = agent.hiddenInObject as Manhole;
							agent.statusEffects.BecomeNotHidden();
							if (otherAgent.underBox)
							{
								relationship.sawUnderBox = true;
							}
							if (agent.agentName == "Thief")
							{
								agent.SetDefaultGoal("Steal");
								agent.SetStealingFromAgent(otherAgent);
							}
							else
							{
								agent.relationships.AddRelHate(otherAgent, 5);
							}
							agent.movement.RotateToObjectTr(otherAgent);
							if ((bool)manhole)
							{
								// The jump aims along the vector from this agent to the player at
								// speed 8 and counts as a guilty attack with no enforcer alert.
								agent.jumpDirection = otherAgent.tr.position - tr.position;
								agent.jumpSpeed = 8f;
								agent.pathing = 1;
								agent.SetFinalDestPosition(otherAgent.curPosition);
								agent.SetFinalDestObject(otherAgent);
								agent.noEnforcerAlert = true;
								agent.oma.mustBeGuilty = true;
								agent.Jump();
								manhole.HoleAppear();
							}
						}
					}
				}
				// Mind control held by the local player ends once the two agents are more than
				// 13.44 units apart.
				if (this.agent.oma.mindControlled && (bool)this.agent.mindControlAgent && this.agent.mindControlAgent.localPlayer && Vector2.Distance(this.agent.tr.position, this.agent.mindControlAgent.tr.position) > 13.44f)
				{
					agent.relationships.StopMindControl();
				}
				// Slave-helmet leash. Past 17 units from the closest owner, the helmet is
				// destroyed, the first owner is credited as killer, and the slave takes 200
				// damage. It then turns hateful if it has Resurrection, or explodes otherwise. The
				// explosion is Big when that owner has BiggerSlaveHelmetExplosions or is a
				// Slavemaster using its super special ability.
				if (agent.slaveOwners.Count > 0 && !agent.teleporting && !agent.justTeleportedLonger && !agent.FellInHole() && !gc.cinematic)
				{
					float closestOwnerDistance = 10000f;
					List<Agent> slaveOwners = agent.slaveOwners;
					for (int i = 0; i < slaveOwners.Count; i++)
					{
						Agent slaveOwner = slaveOwners[i];
						if ((bool)this.agent.tr && (bool)slaveOwner.tr)
						{
							float ownerDistance = Vector2.Distance(this.agent.tr.position, slaveOwner.tr.position);
							if (ownerDistance < closestOwnerDistance && !slaveOwner.teleporting && !slaveOwner.justTeleportedLonger)
							{
								closestOwnerDistance = ownerDistance;
							}
						}
					}
					// 10000 means no owner could be measured, for example when every owner is
					// teleporting. Example: owners at 20 and 25 give 20, which is past 17, so the
					// helmet triggers.
					if (closestOwnerDistance > 17f && closestOwnerDistance != 10000f)
					{
						if (this.agent.inventory.HasItem("SlaveHelmet"))
						{
							if (this.agent.statusEffects.hasStatusEffect("Resurrection"))
							{
								for (int i = 0; i < slaveOwners.Count; i++)
								{
									this.agent.relationships.SetRel(slaveOwners[i], "Hateful");
									this.agent.relationships.SetRelHate(slaveOwners[i], 5);
								}
								if (this.agent.agentName == "Slave")
								{
									this.agent.SetDefaultGoal("WanderFar");
								}
							}
							this.agent.DestroySlaveHelmetRemote(this.agent.inventory.FindItem("SlaveHelmet").tiedToItemCode);
							this.agent.inventory.DestroyItem(this.agent.inventory.FindItem("SlaveHelmet"));
						}
						if (slaveOwners.Count > 0)
						{
							this.agent.lastHitByAgent = slaveOwners[0];
							this.agent.justHitByAgent2 = slaveOwners[0];
							this.agent.deathKiller = slaveOwners[0].agentName;
						}
						this.agent.zombieWhenDead = false;
						// Damage to a remote player is sent from the server by RPC; every other
						// agent takes it locally.
						if (gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer)
						{
							this.agent.objectMult.CallRpcChangeHealthFromServer(-200);
						}
						else
						{
							this.agent.statusEffects.ChangeHealth(-200f);
						}
						if (this.agent.slaveOwners.Count > 0)
						{
							if (this.agent.statusEffects.hasStatusEffect("Resurrection"))
							{
								this.agent.relationships.SetRel(this.agent.slaveOwners[0], "Hateful");
								this.agent.relationships.SetRelHate(this.agent.slaveOwners[0], 5);
								this.agent.inventory.UnequipArmorHead();
							}
							else
							{
								Debug.Log("Slave Helmet Explosion 1: " + this.agent + " - " + this.agent.slaveOwners[0]);
								if (this.agent.slaveOwners[0].statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (this.agent.slaveOwners[0].oma.superSpecialAbility && this.agent.slaveOwners[0].agentName == "Slavemaster"))
								{
									gc.spawnerMain.SpawnExplosion(this.agent.slaveOwners[0], this.agent.tr.position, "Big", true);
								}
								else
								{
									gc.spawnerMain.SpawnExplosion(this.agent.slaveOwners[0], this.agent.tr.position, "Normal", true);
								}
							}
							// Owners are cleared only after the explosion has used slaveOwners[0],
							// and the change is then synced through the local player's objectMult.
							this.agent.ClearSlaveOwners();
							gc.playerAgent.objectMult.ChangeSlaveOwners(this.agent);
						}
					}
				}
			}
		}
		// Runs on every call, throttled or not, so the next not-moved test compares against this
		// update's values.
		agent.previousActiveState = agent.brain.active;
		agent.previousPosition = agent.curPosition;
		agent.previousPreviousAngle = agent.previousAngle;
		agent.previousAngle = agent.curAngle;
		agent.justGotUp = false;
	}

	/// <summary>
	/// Loop for player agents. Each pass clears every player's nearbyChunks, refills them and the
	/// object chunk slots through DoObjectChecks, adds the chunks holding fires, then switches
	/// objects' physics and danger colliders by distance to players. Passes repeat every 0.4 s, or
	/// every 0.1 s under RogueVision; before loading completes it checks once per frame. In testMe
	/// mode the lists are cleared but never refilled, which matches MyUpdate skipping
	/// ContainsNearbyChunksAgents there.
	/// </summary>
	public IEnumerator NearbyChecks()
	{
		while (true)
		{
			if (gc.loadComplete)
			{
				agent.nearbyChunks.Clear();
				if (gc.coopMode || gc.fourPlayerMode)
				{
					gc.playerAgent2.nearbyChunks.Clear();
					if (gc.fourPlayerMode)
					{
						gc.playerAgent3.nearbyChunks.Clear();
						if (!gc.sessionDataBig.threePlayer)
						{
							gc.playerAgent4.nearbyChunks.Clear();
						}
					}
				}
				else if (gc.multiplayerMode)
				{
					List<Agent> playerAgents = gc.playerAgentList;
					for (int i = 0; i < playerAgents.Count; i++)
					{
						Agent playerAgent = playerAgents[i];
						// In multiplayer the lists of the other players are cleared here; this
						// agent's own list was cleared above.
						if ((bool)playerAgent && playerAgent.agentID != this.agent.agentID)
						{
							playerAgent.nearbyChunks.Clear();
						}
					}
				}
				nearbyChunksObjects.Clear();
				if (!gc.testMe)
				{
					nearbyChunksObjects1 = -1;
					nearbyChunksObjects2 = -1;
					nearbyChunksObjects3 = -1;
					nearbyChunksObjects4 = -1;
					nearbyChunksObjects5 = -1;
					nearbyChunksObjects6 = -1;
					nearbyChunksObjects7 = -1;
					nearbyChunksObjects8 = -1;
					nearbyChunksObjects9 = -1;
					nearbyChunksObjects10 = -1;
					nearbyChunksObjects11 = -1;
					nearbyChunksObjects12 = -1;
					nearbyChunksObjects13 = -1;
					nearbyChunksObjects14 = -1;
					nearbyChunksObjects15 = -1;
					nearbyChunksObjects16 = -1;
					nearbyChunksObjects17 = -1;
					nearbyChunksObjects18 = -1;
					DoObjectChecks(agent);
					if (gc.coopMode || gc.fourPlayerMode)
					{
						DoObjectChecks(gc.playerAgent2);
						if (gc.fourPlayerMode)
						{
							DoObjectChecks(gc.playerAgent3);
							if (!gc.sessionDataBig.threePlayer)
							{
								DoObjectChecks(gc.playerAgent4);
							}
						}
					}
					else if (gc.multiplayerMode)
					{
						// The server fills lists for every other player as well as this agent. A
						// client refills this agent's list a second time, or the camera's player
						// once its own player has finished the level.
						if (gc.serverPlayer)
						{
							List<Agent> playerAgents = gc.playerAgentList;
							for (int i = 0; i < playerAgents.Count; i++)
							{
								Agent otherPlayer = gc.playerAgentList[i];
								if ((bool)otherPlayer && otherPlayer.agentID != agent.agentID)
								{
									DoObjectChecks(otherPlayer);
								}
							}
						}
						else if (gc.playerAgent.finishedLevel)
						{
							DoObjectChecks(gc.cameraScript.playerAgent);
						}
						else
						{
							DoObjectChecks(gc.playerAgent);
						}
					}
					// Chunks holding a fire also count for objects: the burning object's starting
					// chunk, or the burning agent's current chunk. A failing fire is logged and
					// skipped.
					for (int i = 0; i < gc.firesList.Count; i++)
					{
						Fire fire = gc.firesList[i];
						try
						{
							if (fire.objectReal != null)
							{
								SetNearbyChunksObjects(fire.objectReal.startingChunk);
							}
							else if (fire.agent != null)
							{
								SetNearbyChunksObjects(fire.agent.curChunk);
							}
						}
						catch
						{
							Debug.LogError("NearbyChecks error updating fire: " + fire);
						}
					}
				}
				// Object switching waits for gc.loadCompleteReally. An object counts as near when
				// any player is inside the 16-unit box of ContainsNearbyChunksObjects. Every
				// object counts as near in static-chunk levels, in non-Normal levels, and for
				// quest objects.
				if (gc.loadCompleteReally)
				{
					List<ObjectReal> objectRealList = gc.objectRealList;
					for (int i = 0; i < objectRealList.Count; i++)
					{
						ObjectReal objectReal = objectRealList[i];
						try
						{
							// The server reads the authoritative destroyed flag on ora; clients
							// read the local copy.
							bool destroyed = objectReal.ora._destroyed;
							if (!gc.serverPlayer)
							{
								destroyed = objectReal.destroyed;
							}
							if (!objectReal.collidersDontDisappear && !destroyed)
							{
								// Ordinary objects that are near get their hitbox, light animator,
								// rigidbody simulation, danger colliders and particles switched
								// on, and join objectRealListActive. This happens once, on the
								// first pass or when they were inactive; later passes only
								// reassert activeObject.
								if (ContainsNearbyChunksObjects(objectReal) || chunkStatic || !levelTypeNormal || objectReal.isQuestObject)
								{
									if (!objectReal.activeObject || !objectReal.setInitialActiveness)
									{
										if (objectReal.hasHitbox)
										{
											objectReal.objectHitbox.enabled = true;
										}
										if ((bool)objectReal.lightTemp)
										{
											objectReal.lightTemp.animator.enabled = true;
										}
										if ((bool)objectReal.rb)
										{
											objectReal.activeObject = true;
											if (objectReal.simulatedRb)
											{
												objectReal.SimulateRb(true, false);
											}
											else
											{
												objectReal.SimulateRb(false, false);
											}
										}
										if (objectReal.hasDanger)
										{
											objectReal.danger.dangerCollider.enabled = true;
										}
										if ((bool)objectReal.dangerHelper && objectReal.dangerHelper.hasDanger)
										{
											objectReal.dangerHelper.danger.dangerCollider.enabled = true;
										}
										if ((bool)objectReal.myParticleSystem && objectReal.ora.hasParticleEffect)
										{
											ParticleSystem.EmissionModule emission = objectReal.myParticleSystem.emission;
											emission.enabled = true;
										}
										objectReal.setInitialActiveness = true;
										gc.objectRealListActive.Add(objectReal);
									}
									objectReal.activeObject = true;
								}
								else
								{
									// Far objects that are already switched off are skipped, so
									// the disabling work runs once per change. A hitbox that is
									// being attacked stays on.
									if (!objectReal.activeObject && objectReal.setInitialActiveness)
									{
										continue;
									}
									if (objectReal.hasHitbox && !objectReal.beingAttacked)
									{
										objectReal.objectHitbox.enabled = false;
									}
									if ((bool)objectReal.lightTemp)
									{
										objectReal.lightTemp.animator.enabled = false;
									}
									if ((bool)objectReal.rb)
									{
										objectReal.activeObject = false;
										objectReal.SimulateRb(false, false);
									}
									if (objectReal.hasDanger)
									{
										objectReal.danger.dangerCollider.enabled = false;
									}
									if ((bool)objectReal.dangerHelper && objectReal.dangerHelper.hasDanger)
									{
										objectReal.dangerHelper.danger.dangerCollider.enabled = false;
									}
									if ((bool)objectReal.myParticleSystem)
									{
										ParticleSystem.EmissionModule emission2 = objectReal.myParticleSystem.emission;
										emission2.enabled = false;
									}
									objectReal.setInitialActiveness = true;
									objectReal.onCamera = false;
									gc.objectRealListActive.Remove(objectReal);
									objectReal.activeObject = false;
								}
							}
							else
							{
								// Reached for destroyed objects and for collidersDontDisappear
								// objects. Destroyed ordinary objects are left as they are.
								if (!objectReal.collidersDontDisappear)
								{
									continue;
								}
								// collidersDontDisappear objects keep their hitboxes and only
								// switch rigidbody simulation and danger colliders.
								// collidersDontDisappearActiveObject tracks which state they are
								// in, so each switch runs once.
								if (!destroyed)
								{
									if (ContainsNearbyChunksObjects(objectReal) || chunkStatic || !levelTypeNormal || objectReal.isQuestObject)
									{
										if (!objectReal.collidersDontDisappearActiveObject)
										{
											objectReal.collidersDontDisappearActiveObject = true;
											if (objectReal.simulatedRb)
											{
												objectReal.SimulateRb(true, false);
											}
											else
											{
												objectReal.SimulateRb(false, false);
											}
											if (objectReal.hasDanger)
											{
												objectReal.danger.dangerCollider.enabled = true;
											}
											if ((bool)objectReal.dangerHelper && objectReal.dangerHelper.hasDanger)
											{
												objectReal.dangerHelper.danger.dangerCollider.enabled = true;
											}
											gc.objectRealListActive.Add(objectReal);
										}
									}
									else if (objectReal.collidersDontDisappearActiveObject)
									{
										objectReal.collidersDontDisappearActiveObject = false;
										if ((bool)objectReal.rb)
										{
											objectReal.SimulateRb(false, false);
										}
										if (objectReal.hasDanger)
										{
											objectReal.danger.dangerCollider.enabled = false;
										}
										if ((bool)objectReal.dangerHelper && objectReal.dangerHelper.hasDanger)
										{
											objectReal.dangerHelper.danger.dangerCollider.enabled = false;
										}
										objectReal.onCamera = false;
										gc.objectRealListActive.Remove(objectReal);
									}
									// Any undestroyed object of this kind ends with activeObject
									// true, near or far; destroyed ones are marked inactive.
									if (objectReal.activeObject)
									{
										continue;
									}
									objectReal.activeObject = true;
								}
								else if (objectReal.activeObject)
								{
									objectReal.activeObject = false;
								}
							}
						}
						catch
						{
							Debug.LogError("NearbyChecks error updating object: " + objectReal);
						}
					}
				}
				// RogueVision is decided once per agent after loading: on when the challenge is
				// active, except in HomeBase.
				if (!agent.checkedRogueVision && gc.loadComplete)
				{
					if (gc.challenges.Contains("RogueVision") && gc.levelType != "HomeBase")
					{
						agent.hasRogueVision = true;
					}
					agent.checkedRogueVision = true;
				}
				// Errors are logged and the loop carries on. With RogueVision the pass runs four
				// times as often, every 0.1 s instead of 0.4 s.
				if (agent.hasRogueVision)
				{
					try
					{
						RogueVisionChecks();
					}
					catch
					{
						Debug.LogError("RogueVisionChecks Error");
					}
					yield return new WaitForSeconds(0.1f);
				}
				else
				{
					yield return new WaitForSeconds(0.4f);
				}
			}
			else
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Returns whether this agent's curChunk appears in otherAgent.nearbyChunks as of the latest
	/// NearbyChecks pass. Repeated IDs in that list do not change the answer.
	/// </summary>
	public bool ContainsNearbyChunksAgents(Agent otherAgent)
	{
		List<int> nearbyChunks = otherAgent.nearbyChunks;
		for (int i = 0; i < nearbyChunks.Count; i++)
		{
			if (nearbyChunks[i] == agent.curChunk)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the player is strictly inside a box 26 units wide and 20 tall centred on this
	/// agent. Example: with the agent at (0,0), a player at (12.9,-9.9) is inside and a player at
	/// (13,0) is not.
	/// </summary>
	public bool InFastAIBounds(Agent myPlayer)
	{
		if (myPlayer.curPosX > agent.curPosX - 13f && myPlayer.curPosX < agent.curPosX + 13f && myPlayer.curPosY > agent.curPosY - 10f && myPlayer.curPosY < agent.curPosY + 10f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stores a chunk ID in the first slot that is empty (-1) or already holds it. Slots fill in
	/// order, so a repeated ID always stops at its own slot. Once the twelve normal slots are full,
	/// further IDs are dropped, except that four-player mode has six more slots. Example: 5, then
	/// 7, then 5 put 5 in slot 1 and 7 in slot 2, and the second 5 ends at slot 1.
	/// </summary>
	public void SetNearbyChunksObjects(int myChunkID)
	{
		if (nearbyChunksObjects1 == -1 || nearbyChunksObjects1 == myChunkID)
		{
			nearbyChunksObjects1 = myChunkID;
		}
		else if (nearbyChunksObjects2 == -1 || nearbyChunksObjects2 == myChunkID)
		{
			nearbyChunksObjects2 = myChunkID;
		}
		else if (nearbyChunksObjects3 == -1 || nearbyChunksObjects3 == myChunkID)
		{
			nearbyChunksObjects3 = myChunkID;
		}
		else if (nearbyChunksObjects4 == -1 || nearbyChunksObjects4 == myChunkID)
		{
			nearbyChunksObjects4 = myChunkID;
		}
		else if (nearbyChunksObjects5 == -1 || nearbyChunksObjects5 == myChunkID)
		{
			nearbyChunksObjects5 = myChunkID;
		}
		else if (nearbyChunksObjects6 == -1 || nearbyChunksObjects6 == myChunkID)
		{
			nearbyChunksObjects6 = myChunkID;
		}
		else if (nearbyChunksObjects7 == -1 || nearbyChunksObjects7 == myChunkID)
		{
			nearbyChunksObjects7 = myChunkID;
		}
		else if (nearbyChunksObjects8 == -1 || nearbyChunksObjects8 == myChunkID)
		{
			nearbyChunksObjects8 = myChunkID;
		}
		else if (nearbyChunksObjects9 == -1 || nearbyChunksObjects9 == myChunkID)
		{
			nearbyChunksObjects9 = myChunkID;
		}
		else if (nearbyChunksObjects10 == -1 || nearbyChunksObjects10 == myChunkID)
		{
			nearbyChunksObjects10 = myChunkID;
		}
		else if (nearbyChunksObjects11 == -1 || nearbyChunksObjects11 == myChunkID)
		{
			nearbyChunksObjects11 = myChunkID;
		}
		else if (nearbyChunksObjects12 == -1 || nearbyChunksObjects12 == myChunkID)
		{
			nearbyChunksObjects12 = myChunkID;
		}
		else
		{
			if (!gc.fourPlayerMode)
			{
				return;
			}
			if (nearbyChunksObjects13 == -1 || nearbyChunksObjects13 == myChunkID)
			{
				nearbyChunksObjects13 = myChunkID;
				return;
			}
			if (nearbyChunksObjects14 == -1 || nearbyChunksObjects14 == myChunkID)
			{
				nearbyChunksObjects14 = myChunkID;
				return;
			}
			if (nearbyChunksObjects15 == -1 || nearbyChunksObjects15 == myChunkID)
			{
				nearbyChunksObjects15 = myChunkID;
				return;
			}
			if (nearbyChunksObjects16 == -1 || nearbyChunksObjects16 == myChunkID)
			{
				nearbyChunksObjects16 = myChunkID;
				return;
			}
			if (nearbyChunksObjects17 == -1 || nearbyChunksObjects17 == myChunkID)
			{
				nearbyChunksObjects17 = myChunkID;
				return;
			}
			if (nearbyChunksObjects18 == -1 || nearbyChunksObjects18 == myChunkID)
			{
				nearbyChunksObjects18 = myChunkID;
				return;
			}
		}
	}

	/// <summary>
	/// Checks player positions only, not the chunk slots. Returns true when any player lies within
	/// 16 units of the object on both axes, edges included. Example: with the object at (0,0), a
	/// player at (16,-16) counts and one at (16.1,0) does not. An empty player list gives false.
	/// </summary>
	public bool ContainsNearbyChunksObjects(PlayfieldObject myObject)
	{
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			if (gc.playerAgentList[i].curPosX <= myObject.curPosition.x + 16f && gc.playerAgentList[i].curPosX >= myObject.curPosition.x - 16f && gc.playerAgentList[i].curPosY <= myObject.curPosition.y + 16f && gc.playerAgentList[i].curPosY >= myObject.curPosition.y - 16f)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Decides what the local side may see. Viewers are every player plus, when a local player
	/// mind-controls someone, each agent under local mind control. For each on-camera agent, item,
	/// bullet and object it asks whether a counted viewer has 360 line of sight, then shows or
	/// hides it. Within one pass, once any viewer sees a thing it is marked seen, and later viewers
	/// without sight leave it visible.
	/// </summary>
	public void RogueVisionChecks()
	{
		List<Agent> agentList = gc.agentList;
		List<Agent> viewers = new List<Agent>();
		bool localMindControlling = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			viewers.Add(gc.playerAgentList[i]);
			if (gc.playerAgentList[i].mindControlling && gc.playerAgentList[i].localPlayer)
			{
				localMindControlling = true;
			}
		}
		if (localMindControlling)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				if (gc.agentList[i].oma.mindControlled && gc.agentList[i].mindControlAgent != null && gc.agentList[i].mindControlAgent.localPlayer)
				{
					viewers.Add(gc.agentList[i]);
				}
			}
		}
		// After the local player finishes a multiplayer level, the camera follows another agent.
		// Its index counts as an extra viewer, and that agent is given rogue vision, with its
		// light turned on under Full lighting.
		int cameraViewerIndex = 0;
		if (gc.multiplayerMode && gc.playerAgent.finishedLevel)
		{
			for (int i = 0; i < viewers.Count; i++)
			{
				if (gc.cameraScript.playerAgent == viewers[i])
				{
					cameraViewerIndex = i;
					if (viewers[i].hasRogueVision)
					{
						break;
					}
					if (gc.lightingType == "Full")
					{
						viewers[i].rogueLight.gameObject.SetActive(value: true);
					}
					viewers[i].hasRogueVision = true;
					break;
				}
			}
		}
		// Only on-camera agents are checked. Dead NPCs stay visible once seen, through
		// rogueVisionSeenDead. Living NPCs with an active brain are toggled on every pass. Players
		// and NPCs whose brain is off are left as they are, and mind-controlled agents are always
		// shown.
		for (int i = 0; i < agentList.Count; i++)
		{
			try
			{
				if (!agentList[i].onCamera)
				{
					continue;
				}
				bool seen = false;
				for (int j = 0; j < viewers.Count; j++)
				{
					// For agents, the camera viewer only counts once the local player has finished
					// the level.
					if (!viewers[j].localPlayer && !viewers[j].oma.mindControlled && (cameraViewerIndex != j || !gc.playerAgent.finishedLevel))
					{
						continue;
					}
					if (agentList[i].dead)
					{
						if (agentList[i].isPlayer == 0)
						{
							if (viewers[j].movement.HasLOSObject360(agentList[i]) || agentList[i].oma.mindControlled)
							{
								agentList[i].rogueVisionSeenDead = true;
								agentList[i].rogueVisionSeen = true;
								seen = true;
								agentList[i].brainUpdate.RogueVisionVisible();
							}
							else if (!agentList[i].rogueVisionSeenDead && !seen)
							{
								agentList[i].brainUpdate.RogueVisionInvisible();
							}
						}
					}
					else if (agentList[i].isPlayer == 0 && agentList[i].brain.active)
					{
						if (viewers[j].movement.HasLOSObject360(agentList[i]) || agentList[i].oma.mindControlled)
						{
							seen = true;
							agentList[i].rogueVisionSeen = true;
							agentList[i].brainUpdate.RogueVisionVisible();
						}
						else if (!seen)
						{
							agentList[i].brainUpdate.RogueVisionInvisible();
						}
					}
				}
			}
			catch
			{
				Debug.LogError("RogueVisionChecks agent error: " + agentList[i]);
			}
		}
		// Items on camera are shown when a counted viewer sees them and hidden otherwise. Showing
		// restores the image, the shadow (unless noShadow) and the lights. rogueVisionInvisible
		// keeps each switch from repeating.
		List<Item> itemList = gc.itemList;
		for (int i = 0; i < itemList.Count; i++)
		{
			try
			{
				Item item = itemList[i];
				if (!item.onCamera)
				{
					continue;
				}
				bool seen = false;
				for (int j = 0; j < viewers.Count; j++)
				{
					if (!viewers[j].localPlayer && !viewers[j].oma.mindControlled && cameraViewerIndex != j)
					{
						continue;
					}
					if (viewers[j].movement.HasLOSObject360(item))
					{
						seen = true;
						itemList[i].rogueVisionSeen = true;
						if (item.rogueVisionInvisible)
						{
							item.rogueVisionInvisible = false;
							item.itemImageReal.GetComponent<MeshRenderer>().enabled = true;
							if (!item.invItem.noShadow)
							{
								item.shadowTr.GetComponent<MeshRenderer>().enabled = true;
							}
							if ((bool)item.lightTemp)
							{
								item.lightTemp.GetComponent<MeshRenderer>().enabled = true;
							}
							if ((bool)item.lightReal)
							{
								item.lightReal.gameObject.SetActive(value: true);
							}
						}
					}
					else if (!seen && !item.rogueVisionInvisible)
					{
						item.rogueVisionInvisible = true;
						item.itemImageReal.GetComponent<MeshRenderer>().enabled = false;
						item.shadowTr.GetComponent<MeshRenderer>().enabled = false;
						if ((bool)item.lightTemp)
						{
							item.lightTemp.GetComponent<MeshRenderer>().enabled = false;
						}
						if ((bool)item.lightReal)
						{
							item.lightReal.gameObject.SetActive(value: false);
						}
					}
				}
			}
			catch
			{
				Debug.LogError("RogueVisionChecks item error: " + itemList[i]);
			}
		}
		// A bullet is shown when a viewer sees it or its shooter is visible, unless it is
		// fakeDestroyed. Fire bullets are skipped. A bullet that has been seen once is never
		// hidden again.
		List<Bullet> bulletList = gc.bulletList;
		for (int i = 0; i < bulletList.Count; i++)
		{
			try
			{
				bool seen = false;
				for (int j = 0; j < viewers.Count; j++)
				{
					if (!viewers[j].localPlayer && !viewers[j].oma.mindControlled && cameraViewerIndex != j)
					{
						continue;
					}
					Bullet bullet = bulletList[i];
					bool shooterVisible = false;
					if ((bool)bullet.agent && !bullet.agent.rogueVisionInvisible)
					{
						shooterVisible = true;
					}
					if (bullet.bulletType == bulletStatus.Fire)
					{
						continue;
					}
					if (((viewers[j].movement.HasLOSObject360(bullet) && !seen) || shooterVisible) && !bullet.fakeDestroyed)
					{
						seen = true;
						bulletList[i].rogueVisionSeen = true;
						bullet.rogueVisionInvisible = false;
						bullet.spr.GetComponent<MeshRenderer>().enabled = true;
						if ((bool)bullet.lightTemp)
						{
							bullet.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
						}
						if ((bool)bullet.lightReal)
						{
							bullet.lightReal.gameObject.SetActive(value: true);
						}
						if ((bool)bullet.particles)
						{
							bullet.particles.gameObject.SetActive(value: true);
						}
					}
					else if (!seen && !bullet.rogueVisionSeen && !bullet.rogueVisionInvisible)
					{
						bullet.rogueVisionInvisible = true;
						bullet.spr.GetComponent<MeshRenderer>().enabled = false;
						if ((bool)bullet.lightTemp)
						{
							bullet.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = false;
						}
						if ((bool)bullet.lightReal)
						{
							bullet.lightReal.gameObject.SetActive(value: false);
						}
						if ((bool)bullet.particles)
						{
							bullet.particles.gameObject.SetActive(value: false);
						}
					}
				}
			}
			catch
			{
				Debug.LogError("RogueVisionChecks bullet error: " + bulletList[i]);
			}
		}
		// Objects are only revisited while they have never been seen or are currently hidden, so
		// once shown they stay shown. alwaysVisibleRogueVision objects count as seen. An unseen
		// object can still be drawn from afar for any of the first four players whose useWithItem2
		// flag is set and who is within 13.44 units; rogueVisionUseFar marks that state.
		List<ObjectReal> objectRealList = gc.objectRealList;
		for (int i = 0; i < objectRealList.Count; i++)
		{
			try
			{
				ObjectReal objectReal = objectRealList[i];
				if (objectReal.notRealObject || !objectReal.onCamera)
				{
					continue;
				}
				if (!objectReal.rogueVisionSeen || objectReal.rogueVisionInvisible)
				{
					bool seen = false;
					for (int j = 0; j < viewers.Count; j++)
					{
						if (!viewers[j].localPlayer && !viewers[j].oma.mindControlled && cameraViewerIndex != j)
						{
							continue;
						}
						if (viewers[j].movement.HasLOSObject360(objectReal) || objectReal.alwaysVisibleRogueVision)
						{
							seen = true;
							objectReal.rogueVisionSeen = true;
							if (objectReal.rogueVisionInvisible && !objectReal.objectSpriteNotActive)
							{
								objectReal.rogueVisionInvisible = false;
								objectReal.rogueVisionUseFar = false;
								objectReal.objectSprite.go.SetActive(value: true);
								for (int s = 0; s < objectReal.extraSprites.Count; s++)
								{
									objectReal.extraSprites[s].go.SetActive(value: true);
								}
								if ((bool)objectReal.lightSprite)
								{
									objectReal.lightSprite.gameObject.SetActive(value: true);
								}
								bool destroyed = objectReal.destroyed;
								if ((bool)objectReal.lightTemp && !destroyed)
								{
									objectReal.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
									objectReal.lightTemp.SetupLight();
								}
								if ((bool)objectReal.lightReal && !destroyed)
								{
									objectReal.lightReal.gameObject.SetActive(value: true);
								}
								if ((bool)objectReal.attachedParticleEffect)
								{
									objectReal.attachedParticleEffect.gameObject.SetActive(value: true);
								}
							}
						}
						else if (!seen)
						{
							bool nearPlayer = false;
							// Indexing past the end of the player list throws, and the empty catch
							// moves on to the next k, so fewer than four players is handled.
							for (int k = 0; k < 4; k++)
							{
								try
								{
									if (!objectReal.objectSprite.useWithItem2[k] || !(Vector2.Distance(gc.playerAgentList[k].curPosition, objectReal.curPosition) < 13.44f))
									{
										continue;
									}
									nearPlayer = true;
									objectReal.rogueVisionUseFar = true;
									objectReal.objectSprite.go.SetActive(value: true);
									for (int s = 0; s < objectReal.extraSprites.Count; s++)
									{
										objectReal.extraSprites[s].go.SetActive(value: true);
									}
									if (!gc.serverPlayer)
									{
										gc.spawnerMain.SetLighting(objectReal);
									}
									if ((bool)objectReal.lightSprite)
									{
										objectReal.lightSprite.gameObject.SetActive(value: true);
									}
									bool destroyed = objectReal.destroyed;
									if ((bool)objectReal.lightTemp && !destroyed)
									{
										objectReal.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
										objectReal.lightTemp.SetupLight();
									}
									if ((bool)objectReal.lightReal && !destroyed)
									{
										objectReal.lightReal.gameObject.SetActive(value: true);
									}
									if ((bool)objectReal.attachedParticleEffect)
									{
										objectReal.attachedParticleEffect.gameObject.SetActive(value: true);
									}
									break;
								}
								catch
								{
								}
							}
							// Hides the object in two cases: it was visible, never seen and no
							// player is near; or it was only shown from afar and no player is near
							// any more. Sprites that have not set their materials are started
							// first.
							if ((!objectReal.rogueVisionInvisible && !objectReal.rogueVisionSeen && !nearPlayer) || (objectReal.rogueVisionUseFar && !nearPlayer && !objectReal.rogueVisionSeen))
							{
								objectReal.rogueVisionInvisible = true;
								objectReal.rogueVisionUseFar = false;
								if (!objectReal.objectSprite.didSetMaterials)
								{
									objectReal.objectSprite.StartLater();
								}
								objectReal.objectSprite.go.SetActive(value: false);
								for (int s = 0; s < objectReal.extraSprites.Count; s++)
								{
									objectReal.extraSprites[s].go.SetActive(value: false);
								}
								if ((bool)objectReal.lightSprite)
								{
									objectReal.lightSprite.gameObject.SetActive(value: false);
								}
								bool destroyed = objectReal.destroyed;
								if ((bool)objectReal.lightTemp && !destroyed)
								{
									objectReal.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = false;
								}
								if ((bool)objectReal.lightReal && !destroyed)
								{
									objectReal.lightReal.gameObject.SetActive(value: false);
								}
								if ((bool)objectReal.attachedParticleEffect)
								{
									objectReal.attachedParticleEffect.gameObject.SetActive(value: false);
								}
							}
						}
					}
				}
			}
			catch
			{
				Debug.LogError("RogueVisionChecks object error: " + objectRealList[i]);
			}
		}
	}

	/// <summary>
	/// Hides this agent for RogueVision, once: turns off the renderer, light and shadow, and marks
	/// its ObjectInfo entries inactive. Object agents and already hidden agents are left alone.
	/// Failures are logged, not thrown.
	/// </summary>
	public void RogueVisionInvisible()
	{
		try
		{
			if (!agent.rogueVisionInvisible && !agent.objectAgent)
			{
				agent.SetRogueVisionInvisible(true);
				agent.objectSprite.SetRenderer("Off");
				if ((bool)agent.lightReal)
				{
					agent.lightReal.gameObject.SetActive(value: false);
				}
				agent.agentHitboxScript.shadowGO.SetActive(value: false);
				List<ObjectInfo> objectInfoList = gc.objectInfoList;
				for (int i = 0; i < objectInfoList.Count; i++)
				{
					ObjectInfo objectInfo = gc.objectInfoList[i];
					if (objectInfo.playfieldObject == agent)
					{
						objectInfo.isActive = false;
					}
				}
				agent.objectSprite.RefreshRenderer();
			}
		}
		catch
		{
			Debug.LogError("ROGUE VISION INVISIBLE FAIL");
		}
	}

	/// <summary>
	/// Reverses RogueVisionInvisible. The light returns only if the agent is not hidden, and the
	/// shadow only if it is not under water. Quest markers and their text are shown again.
	/// </summary>
	public void RogueVisionVisible()
	{
		try
		{
			if (agent.rogueVisionInvisible && !agent.objectAgent)
			{
				agent.SetRogueVisionInvisible(false);
				agent.objectSprite.SetRenderer("On");
				if ((bool)agent.lightReal && !agent.oma.hidden)
				{
					agent.lightReal.gameObject.SetActive(value: true);
				}
				if (!agent.underWater)
				{
					agent.agentHitboxScript.shadowGO.SetActive(value: true);
				}
				if ((bool)agent.questObjectMarker)
				{
					agent.questObjectMarker.mySprite.gameObject.SetActive(value: true);
					if ((bool)agent.questObjectMarker.questMarkerText)
					{
						agent.questObjectMarker.questMarkerText.myText.gameObject.SetActive(value: true);
					}
				}
				if ((bool)agent.nonQuestObjectMarker)
				{
					agent.nonQuestObjectMarker.mySprite.gameObject.SetActive(value: true);
					if ((bool)agent.nonQuestObjectMarker.questMarkerText)
					{
						agent.nonQuestObjectMarker.questMarkerText.myText.gameObject.SetActive(value: true);
					}
				}
				agent.objectSprite.RefreshRenderer();
			}
		}
		catch
		{
			Debug.LogError("ROGUE VISION ERROR: " + agent);
		}
	}

	/// <summary>
	/// Strips physics from a far agent: colliders, hitboxes and detectors are disabled and the
	/// rigidbodies stop simulating, the main body only on the server. HomeBase and Tutorial levels
	/// are exempt. Bodies are put to sleep after one second, or at once for an inactive agent in a
	/// streaming world, because a coroutine cannot be started on an inactive GameObject.
	/// </summary>
	public void TurnOffCollision()
	{
		if (!(gc.levelType == "HomeBase") && !(gc.levelType == "Tutorial"))
		{
			// On a multiplayer server, an NPC without collisions also stops network transform
			// updates; TurnOnCollision restores them.
			if (gc.multiplayerMode && gc.serverPlayer && agent.isPlayer == 0)
			{
				agent.oma.networkTransformOff = true;
			}
			collidersEnabled = false;
			agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
			agent.wallDestroyDetector.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
			agent.agentCollider.enabled = false;
			agent.EnableHitboxes(false);
			agent.agentItemCollider.enabled = false;
			agent.dangerDetector.enabled = false;
			agent.wallDestroyDetectorCollider.enabled = false;
			agent.wallDestroyDetector.mySmallerDetectorCollider.enabled = false;
			if (gc.serverPlayer)
			{
				agent.rb.simulated = false;
			}
			agent.agentColliderNormalRb.simulated = false;
			agent.agentColliderDeadRb.simulated = false;
			agent.agentItemColliderRb.simulated = false;
			agent.wallDestroyDetector.rb.simulated = false;
			if (!gc.consoleVersion)
			{
				agent.SimulateMouseboxesRb(false);
			}
			if (gc.streamingWorld && !agent.gameObject.activeSelf)
			{
				TurnOffCollisionLate2();
			}
			else
			{
				StartCoroutine(TurnOffCollisionLate());
			}
		}
	}

	private IEnumerator TurnOffCollisionLate()
	{
		yield return new WaitForSeconds(1f);
		TurnOffCollisionLate2();
	}

	/// <summary>
	/// Skips the sleep when TurnOnCollision ran during the one-second wait, because
	/// collidersEnabled is then true again.
	/// </summary>
	private void TurnOffCollisionLate2()
	{
		if (!collidersEnabled)
		{
			agent.rb.Sleep();
			agent.agentColliderNormalRb.Sleep();
			agent.agentColliderDeadRb.Sleep();
			agent.agentItemColliderRb.Sleep();
			agent.wallDestroyDetector.rb.Sleep();
			if (!gc.consoleVersion)
			{
				agent.agentMouseBoxNormalRb.Sleep();
				agent.agentMouseBoxDeadRb.Sleep();
			}
		}
	}

	/// <summary>
	/// Restores physics and sets the wall destroy detector back to continuous detection. Normal
	/// agents get their collider, hitboxes (unless hidden in a Manhole), item collider while alive,
	/// and danger detector; the wall destroy detector stays off unless the agent is Giant. Ghosts
	/// get hitboxes and bodies without colliders. Other object agents and holograms only get the
	/// flags set above.
	/// </summary>
	public void TurnOnCollision()
	{
		if (gc.multiplayerMode && gc.serverPlayer && agent.isPlayer == 0)
		{
			agent.oma.networkTransformOff = false;
		}
		collidersEnabled = true;
		agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
		agent.wallDestroyDetector.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
		if (!agent.ghost && !agent.objectAgent && !agent.hologram)
		{
			agent.EnableColliderIfPossible();
			if (agent.oma.hidden)
			{
				if ((bool)agent.hiddenInObject)
				{
					if (agent.hiddenInObject.objectName == "Manhole")
					{
						agent.EnableHitboxes(false);
					}
					else
					{
						agent.EnableHitboxes(true);
					}
				}
				else
				{
					agent.EnableHitboxes(true);
				}
			}
			else
			{
				agent.EnableHitboxes(true);
			}
			if (!agent.dead)
			{
				agent.agentItemCollider.enabled = true;
			}
			agent.dangerDetector.enabled = true;
			if (agent.statusEffects.hasStatusEffect("Giant"))
			{
				agent.statusEffects.BecomeGiantLight();
			}
			else
			{
				agent.wallDestroyDetectorCollider.enabled = false;
				agent.wallDestroyDetector.rb.simulated = false;
			}
			agent.wallDestroyDetector.mySmallerDetectorCollider.enabled = false;
			agent.rb.simulated = true;
			agent.agentColliderNormalRb.simulated = true;
			agent.agentColliderDeadRb.simulated = true;
			agent.agentItemColliderRb.simulated = true;
			if (!gc.consoleVersion)
			{
				agent.SimulateMouseboxesRb(true);
			}
			return;
		}
		if (agent.ghost)
		{
			agent.EnableHitboxes(true);
			agent.dangerDetector.enabled = true;
			agent.rb.simulated = true;
			agent.agentColliderNormalRb.simulated = true;
			agent.agentColliderDeadRb.simulated = true;
			agent.agentItemColliderRb.simulated = true;
			if (!gc.consoleVersion)
			{
				agent.SimulateMouseboxesRb(true);
			}
		}
	}

	/// <summary>
	/// For every level chunk, adds its ID to myAgent.nearbyChunks when the agent is within 16 units
	/// of a leash point. Adds it to the object slots when within 18 units of the chunk centre or a
	/// leash point. Shape 5 and 6 chunks have leash points 2 and 3, and shape 6 also has point 4.
	/// Example: an agent 17 units from leash point 1 puts the chunk in the object slots but not in
	/// nearbyChunks.
	/// </summary>
	public void DoObjectChecks(Agent myAgent)
	{
		try
		{
			List<Chunk> levelChunks = gc.loadLevel.levelChunks;
			for (int i = 0; i < levelChunks.Count; i++)
			{
				Chunk chunk = levelChunks[i];
				bool nearAgentChunk = false;
				bool nearObjectChunk = false;
				if (Vector2.Distance(myAgent.curPosition, chunk.chunkLeash1Tr) <= 16f)
				{
					nearAgentChunk = true;
					myAgent.nearbyChunks.Add(chunk.chunkID);
				}
				if (!nearAgentChunk && (chunk.shape == 5 || chunk.shape == 6))
				{
					if (Vector2.Distance(myAgent.curPosition, chunk.chunkLeash2Tr) <= 16f)
					{
						nearAgentChunk = true;
						myAgent.nearbyChunks.Add(chunk.chunkID);
					}
				}
				if (!nearAgentChunk && (chunk.shape == 5 || chunk.shape == 6))
				{
					if (Vector2.Distance(myAgent.curPosition, chunk.chunkLeash3Tr) <= 16f)
					{
						nearAgentChunk = true;
						myAgent.nearbyChunks.Add(chunk.chunkID);
					}
				}
				if (!nearAgentChunk && chunk.shape == 6 && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash4Tr) <= 16f)
				{
					nearAgentChunk = true;
					myAgent.nearbyChunks.Add(chunk.chunkID);
				}
				if (Vector2.Distance(myAgent.curPosition, chunk.chunkPos) <= 18f)
				{
					nearObjectChunk = true;
					SetNearbyChunksObjects(chunk.chunkID);
				}
				if (!nearObjectChunk && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash1Tr) <= 18f)
				{
					nearObjectChunk = true;
					SetNearbyChunksObjects(chunk.chunkID);
				}
				if (!nearObjectChunk && (chunk.shape == 5 || chunk.shape == 6))
				{
					if (Vector2.Distance(myAgent.curPosition, chunk.chunkLeash2Tr) <= 18f)
					{
						nearObjectChunk = true;
						SetNearbyChunksObjects(chunk.chunkID);
					}
				}
				if (!nearObjectChunk && (chunk.shape == 5 || chunk.shape == 6))
				{
					if (Vector2.Distance(myAgent.curPosition, chunk.chunkLeash3Tr) <= 18f)
					{
						nearObjectChunk = true;
						SetNearbyChunksObjects(chunk.chunkID);
					}
				}
				if (!nearObjectChunk && chunk.shape == 6 && Vector2.Distance(myAgent.curPosition, chunk.chunkLeash4Tr) <= 18f)
				{
					nearObjectChunk = true;
					SetNearbyChunksObjects(chunk.chunkID);
				}
				// Objects flagged makeObjectsHaveColliders widen both lists. The chunk is added
				// when myAgent is within 18 units of its centre, or the modifier is within 13.44
				// of a leash point, once per such modifier, so IDs can repeat in nearbyChunks. A
				// failing modifier is logged and skipped; a failure outside this loop ends the
				// whole scan.
				List<PlayfieldObject> objectModifyEnvironmentList = gc.objectModifyEnvironmentList;
				for (int j = 0; j < objectModifyEnvironmentList.Count; j++)
				{
					PlayfieldObject playfieldObject = objectModifyEnvironmentList[j];
					bool nearModifier = false;
					try
					{
						if (!playfieldObject.makeObjectsHaveColliders)
						{
							continue;
						}
						if (!nearModifier && Vector2.Distance(myAgent.curPosition, chunk.chunkPos) <= 18f)
						{
							nearModifier = true;
							SetNearbyChunksObjects(chunk.chunkID);
							myAgent.nearbyChunks.Add(chunk.chunkID);
						}
						if (!nearModifier && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash1Tr) <= 13.44f)
						{
							nearModifier = true;
							SetNearbyChunksObjects(chunk.chunkID);
							myAgent.nearbyChunks.Add(chunk.chunkID);
						}
						if (!nearModifier && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash2Tr) <= 13.44f)
						{
							nearModifier = true;
							SetNearbyChunksObjects(chunk.chunkID);
							myAgent.nearbyChunks.Add(chunk.chunkID);
						}
						if (!nearModifier && (chunk.shape == 5 || chunk.shape == 6) && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash3Tr) <= 13.44f)
						{
							nearModifier = true;
							SetNearbyChunksObjects(chunk.chunkID);
							myAgent.nearbyChunks.Add(chunk.chunkID);
						}
						if (!nearModifier && chunk.shape == 6 && Vector2.Distance(playfieldObject.curPosition, chunk.chunkLeash4Tr) <= 13.44f)
						{
							nearModifier = true;
							SetNearbyChunksObjects(chunk.chunkID);
							myAgent.nearbyChunks.Add(chunk.chunkID);
						}
					}
					catch
					{
						Debug.LogError("DoObjectChecks object error: " + playfieldObject);
					}
				}
			}
		}
		catch
		{
			Debug.LogError("DoObjectChecks Error");
		}
	}

	/// <summary>
	/// Picks this update's goal by scoring candidates in a fixed order and keeping the highest. A
	/// later candidate takes over on an equal score, and many only run while the best is below
	/// their own fixed score. Battle and Flee come from the relationship assessments (100 when
	/// forced). Other scores: WalkToExit 2000; CommitArson 10000; Interact 9.2, or 1000 for quest
	/// givers; FleeDanger 7 to 250; job and target goals 10; NoiseReact 9 to 9.5; WaitForDangerEnd
	/// 6; Guard and Patrol 5; defaults 0.9 to 3; overrides 1e6 or 1e7.
	/// </summary>
	public void GoalArbitrate()
	{
		curDesirability = 0f;
		curDesirability2 = 0f;
		highestDesirability = 0f;
		goalType bestGoal = goalType.None;
		// Scratch goals are cleared so that no target from a previous call leaks into this one.
		tempGoalBattle.battlingAgent = null;
		tempGoalFlee.fleeingAgent = null;
		tempGoalFleeDanger.danger = null;
		tempGoalFleeDanger.dangerPos = Vector3.zero;
		tempGoalFleeDanger.dangerType = "";
		tempGoalFleeDanger.dangerTypeCode = dangerStatus.None;
		tempGoalTattle.agent = null;
		tempGoalFollow.followingAgent = null;
		tempGoalInteract.interactingAgent = null;
		tempGoalWalkToExit.myObject = null;
		tempGoalDoJob.curJob = "";
		tempGoalDoJob.curJobCode = jobType.None;
		tempGoalDoJob.workingForAgent = null;
		tempGoalDoJob.assignedPos = Vector3.zero;
		tempGoalDoJob.assignedAgent = null;
		tempGoalDoJob.assignedObject = null;
		tempGoalNoiseReact.noise = null;
		tempGoalNoiseReact.noisePosition = Vector3.zero;
		tempGoalWaitForDangerEnd.danger = null;
		tempGoalPatrol.patrolPoint = null;
		tempGoalPatrol.patrolPointInterest = null;
		tempGoalCuriousObject.interest = null;
		tempGoalCuriousObject.playfieldObject = null;
		tempGoalInvestigate.investigatePosition = Vector3.zero;
		tempGoalFindFire.fire = null;
		tempGoalCommitArson.arsonObject = null;
		tempGoalSteal.stealingFromAgent = null;
		tempGoalBite.bitingTarget = null;
		tempGoalCannibalize.cannibalizingTarget = null;
		tempGoalGoGet.item = null;
		tempGoalGoGet.invItem = null;
		tempGoalRobotFollow.followingAgent = null;
		tempGoalRobotClean.cleaningObject = null;
		// A completed goal is terminated and dropped before scoring, and a placeholder keeps
		// Goals[0] valid for the reads below.
		if (brain.Goals[0].goalStateCode == goalStatus.Completed)
		{
			brain.Goals[0].Terminate();
			brain.Goals.RemoveAt(0);
		}
		if (brain.Goals.Count == 0)
		{
			Goal emptyGoal = new Goal();
			brain.Goals.Add(emptyGoal);
		}
		if (highestDesirability < 100000f)
		{
			int myTeamSize = 1;
			int otherTeamSize = 1;
			float battleValue = 0f;
			float fleeValue = 0f;
			float bestBattleValue = 0f;
			float bestFleeValue = 0f;
			Agent battleTarget = null;
			Agent fleeTarget = null;
			float distance = 0f;
			bool teamSizesSet = false;
			Relationship relationship = null;
			Agent hatedAgent = null;
			float relHate = 0f;
			float homeDistance = 0f;
			// A hated agent is considered when it is active, alive, not a ghost and in the same
			// prison. It must also be Hostile, and either seen somewhere or the agent that just
			// hit this one. Team sizes are taken once, from the first such agent, and reused for
			// all the others.
			List<Agent> hateList = agent.relationships.hateList;
			int count = hateList.Count;
			for (int i = 0; i < count; i++)
			{
				hatedAgent = hateList[i];
				if (!hatedAgent.brain.active || !hatedAgent.go.activeSelf || agent.agentID == hatedAgent.agentID || hatedAgent.objectMultAgent._dead || hatedAgent.ghost || agent.prisoner != hatedAgent.prisoner)
				{
					continue;
				}
				relationship = agent.relationships.GetRelationship(hatedAgent);
				if (relationship.relTypeCode != relStatus.Hostile || (relationship.lastSawPosition == Vector3.zero && agent.justHitByAgent.agentID != hatedAgent.agentID))
				{
					continue;
				}
				if (!teamSizesSet)
				{
					teamSizesSet = true;
					myTeamSize = agent.relationships.GetTeamSize(true);
					otherTeamSize = hatedAgent.relationships.GetTeamSize(true);
				}
				if (agent.justHitByAgent.agentID == hatedAgent.agentID)
				{
					relationship.lastSawPosition = hatedAgent.curPosition;
				}
				// A throttled hated agent in the same prison and starting chunk is woken, so it
				// reacts at full rate.
				if (hatedAgent.prisoner == agent.prisoner && hatedAgent.startingChunk == agent.startingChunk && hatedAgent.brainUpdate.slowAIWait > 0)
				{
					hatedAgent.brainUpdate.slowAIWait = 0;
				}
				distance = relationship.distance;
				relHate = relationship.relHate;
				homeDistance = 0f;
				battleValue = agent.relationships.AssessBattle(hatedAgent, myTeamSize, otherTeamSize, distance, relHate, relationship);
				fleeValue = agent.relationships.AssessFlee(hatedAgent, myTeamSize, otherTeamSize, distance, relHate, relationship);
				// Forced flee values: mustFlee pins it at 999999 unless the agent is enslaved or
				// angry at the mayor. wontFlee (unless shrunk), zombies and fights against object
				// agents never flee.
				if (agent.mustFlee && agent.slaveOwners.Count == 0 && !agent.angryAtMayor)
				{
					fleeValue = 999999f;
				}
				if (agent.wontFlee && !agent.shrunk)
				{
					fleeValue = 0f;
				}
				if (agent.zombified)
				{
					fleeValue = 0f;
				}
				if (hatedAgent.objectAgent)
				{
					fleeValue = 0f;
				}
				// A thief facing its own victim with less than 15 hate gives up the theft for
				// WanderFar and is made to flee.
				if (agent.hasStealingFromAgent && hatedAgent.agentID == agent.stealingFromAgent.agentID && relHate < 15f)
				{
					if (agent.defaultGoalCode == goalType.Steal)
					{
						agent.SetDefaultGoal("WanderFar");
						agent.stoleStuff = true;
					}
					fleeValue = 999999f;
				}
				// Leash distance from the hated agent to this agent's home chunk is recomputed on
				// one check in twelve per relationship and cached otherwise. It is the least
				// distance to the chunk's leash points, falls back to startingPosition when that
				// gives 0, and is 0 in static chunks. Example in a Normal level: leash point 1 at
				// 25 and leash point 2 at 12 give 12, which is under 20, so Battle is allowed.
				if (agent.modLeashes == 1 && relationship.brainCyclesSinceLastHomeCheck > 10)
				{
					relationship.brainCyclesSinceLastHomeCheck = 0;
					float leashDistance = 0f;
					if (agent.hasStartingChunkReal)
					{
						if (levelTypeNormal)
						{
							leashDistance = Vector2.Distance(hatedAgent.curPosition, agent.startingChunkReal.chunkLeash1Tr);
						}
						if (agent.startingChunkReal.shape == 5 || agent.startingChunkReal.shape == 6)
						{
							float leash2Distance = Vector2.Distance(hatedAgent.curPosition, agent.startingChunkReal.chunkLeash2Tr);
							if (leash2Distance < leashDistance)
							{
								leashDistance = leash2Distance;
							}
						}
						if (agent.startingChunkReal.shape == 5 || agent.startingChunkReal.shape == 6)
						{
							float leash3Distance = Vector2.Distance(hatedAgent.curPosition, agent.startingChunkReal.chunkLeash3Tr);
							if (leash3Distance < leashDistance)
							{
								leashDistance = leash3Distance;
							}
						}
						if (agent.startingChunkReal.shape == 6)
						{
							float leash4Distance = Vector2.Distance(hatedAgent.curPosition, agent.startingChunkReal.chunkLeash4Tr);
							if (leash4Distance < leashDistance)
							{
								leashDistance = leash4Distance;
							}
						}
					}
					if (leashDistance == 0f)
					{
						leashDistance = Vector2.Distance(hatedAgent.curPosition, agent.startingPosition);
					}
					if (chunkStatic)
					{
						leashDistance = 0f;
					}
					relationship.lastHomeCheckDistance = leashDistance;
					homeDistance = leashDistance;
				}
				else
				{
					homeDistance = relationship.lastHomeCheckDistance;
					relationship.brainCyclesSinceLastHomeCheck++;
				}
				// Employed NPCs ignore non-player enemies that are not fighting, fleeing, biting,
				// committing arson or tattling, or that are frozen, electrocuted or dizzy. The
				// exception is their assigned target or whoever just hit them. When the enemy
				// flees, home distance is measured to the employer instead. Bodyguarded agents
				// fight only enemies in Battle with hate above 5. If reading the enemy's goal
				// throws, only the disabled-state test applies.
				if (agent.hasEmployer && !hatedAgent.objectAgent && hatedAgent.isPlayer == 0)
				{
					try
					{
						if (hatedAgent.brain.Goals[0].goalCode == goalType.Flee)
						{
							homeDistance = Vector2.Distance(agent.curPosition, agent.employer.curPosition);
						}
						if ((hatedAgent.brain.Goals[0].goalCode != goalType.Battle && hatedAgent.brain.Goals[0].goalCode != goalType.Flee && hatedAgent.brain.Goals[0].goalCode != goalType.Bite && hatedAgent.brain.Goals[0].goalCode != goalType.CommitArson && hatedAgent.brain.Goals[0].goalCode != goalType.Tattle) || hatedAgent.frozen || hatedAgent.electrocuted || hatedAgent.dizzy)
						{
							if (hatedAgent != agent.assignedAgent && agent.justHitByAgent.agentID != hatedAgent.agentID)
							{
								battleValue = 0f;
								fleeValue = 0f;
							}
						}
						if (agent.oma.bodyGuarded)
						{
							if (hatedAgent.brain.Goals[0].goalCode != goalType.Battle)
							{
								battleValue = 0f;
								fleeValue = 0f;
							}
							else if (agent.relationships.GetRelationship(hatedAgent).relHate <= 5f)
							{
								battleValue = 0f;
							}
						}
					}
					catch
					{
						try
						{
							if (hatedAgent.frozen || hatedAgent.electrocuted || hatedAgent.dizzy)
							{
								if (hatedAgent != agent.assignedAgent && agent.justHitByAgent.agentID != hatedAgent.agentID)
								{
									battleValue = 0f;
									fleeValue = 0f;
								}
							}
						}
						catch
						{
						}
					}
				}
				// Zombies without an employer fight non-object enemies only within 6.72 units.
				if (agent.zombified && !hatedAgent.objectAgent && !agent.hasEmployer && distance > 6.72f)
				{
					battleValue = 0f;
				}
				if (hatedAgent.objectAgent && (bool)hatedAgent.assignedObjectReal && (hatedAgent.assignedObjectReal.meleeCanPass || hatedAgent.assignedObjectReal.destroyed))
				{
					battleValue = 0f;
					fleeValue = 0f;
				}
				// During a lockdown, enemies in a different lockdown zone are ignored.
				if (gc.lockdown && gc.tileInfo.DifferentLockdownZones(agent.curTileData, hatedAgent.curTileData))
				{
					battleValue = 0f;
					fleeValue = 0f;
				}
				bool wantsBattle = false;
				curDesirability = 0f;
				curDesirability2 = 0f;
				// Battle is wanted when this value is at least the best battle value so far and
				// the enemy is closer than 21.6. Starting a new battle also needs line of sight, a
				// fresh hostile sighting, or a hit, within 13.44. An agent already battling,
				// following through a door, or on attack cooldown keeps the wider range. Example:
				// an unseen enemy at 15 units does not start a battle, but it does keep one going.
				if (battleValue >= bestBattleValue && distance < 21.6f)
				{
					if (brain.Goals[0].goalCode != goalType.Battle && (relationship.HasLOS("") || relationship.justWentHostileLOS || agent.justHitByAgent.agentID == hatedAgent.agentID) && distance < 13.44f)
					{
						curDesirability = battleValue;
						wantsBattle = true;
					}
					else if (brain.Goals[0].goalCode == goalType.Battle || agent.doorFollow || agent.attackCooldown > 0f)
					{
						curDesirability = battleValue;
						wantsBattle = true;
					}
				}
				// Flee follows the same range rules. Already fleeing, being on attack cooldown, or
				// a thief facing its victim with less than 15 hate keeps the wider range.
				if (fleeValue >= bestFleeValue && distance < 21.6f)
				{
					if (brain.Goals[0].goalCode != goalType.Flee && (relationship.HasLOS("") || relationship.justWentHostileLOS || agent.justHitByAgent.agentID == hatedAgent.agentID) && distance < 13.44f)
					{
						curDesirability2 = fleeValue;
					}
					else if (brain.Goals[0].goalCode == goalType.Flee || agent.attackCooldown > 0f || (agent.hasStealingFromAgent && hatedAgent.agentID == agent.stealingFromAgent.agentID && relHate < 15f))
					{
						curDesirability2 = fleeValue;
					}
				}
				// justWentHostileLOS is consumed here, so it only widens the checks above for one
				// arbitration.
				if (relationship.justWentHostileLOS)
				{
					relationship.justWentHostileLOS = false;
				}
				// Overrides, in order; the last one that applies wins. Enraged agents fight. A
				// shrunk agent flees an unshrunk one, and an unshrunk agent that wants battle
				// fights a shrunk one. Rescue targets fight object agents. Prisoners always fight.
				// Killer robots are always fled. Enemies being arrested or bitten are ignored.
				if (agent.enraged)
				{
					if (curDesirability > 0f || curDesirability2 > 0f)
					{
						curDesirability = 100f;
						curDesirability2 = 0f;
					}
				}
				if (agent.shrunk && !hatedAgent.shrunk && (curDesirability > 0f || curDesirability2 > 0f))
				{
					curDesirability = 0f;
					curDesirability2 = 100f;
				}
				if (!agent.shrunk && hatedAgent.shrunk && (curDesirability > 0f || curDesirability2 > 0f) && wantsBattle)
				{
					curDesirability = 100f;
					curDesirability2 = 0f;
				}
				if (agent.rescueForQuest != null && hatedAgent.objectAgent && wantsBattle)
				{
					curDesirability = 100f;
					curDesirability2 = 0f;
				}
				if (agent.prisoner > 0)
				{
					curDesirability = 100f;
					curDesirability2 = 0f;
				}
				if (hatedAgent.killerRobot)
				{
					curDesirability = 0f;
					curDesirability2 = 100f;
				}
				if (hatedAgent.hasGettingArrestedByAgent || hatedAgent.hasGettingBitByAgent)
				{
					curDesirability = 0f;
					curDesirability2 = 0f;
				}
				// Under NoCowards, flee is dropped, except for an upper-crust agent that has not
				// used an alarm button while an AlarmButton is among the active objects.
				if (noCowards)
				{
					bool mayFlee = false;
					if (agent.upperCrusty && !agent.usedAlarmButton)
					{
						mayFlee = true;
						bool alarmButtonNearby = false;
						for (int j = 0; j < gc.objectRealListActive.Count; j++)
						{
							if (gc.objectRealListActive[j].objectName == "AlarmButton")
							{
								alarmButtonNearby = true;
								break;
							}
						}
						if (!alarmButtonNearby)
						{
							mayFlee = false;
						}
					}
					if (!mayFlee)
					{
						curDesirability2 = 0f;
					}
				}
				// Battle takes over only if its desirability reaches the best so far and its raw
				// value beats every earlier battle value. Unemployed agents need the enemy within
				// 20 of home, or to be guarding the mayor. Employed agents lose the right when the
				// enemy flees and is more than 8 from home. Attack cooldown restores it, following
				// more than 8 from the leader removes it again, and a burning enemy restores it
				// last.
				if (curDesirability >= highestDesirability)
				{
					bool canBattle = false;
					if (homeDistance < 20f || agent.guardingMayor)
					{
						canBattle = true;
					}
					if (agent.hasEmployer)
					{
						canBattle = true;
						if (homeDistance > 8f && hatedAgent.mostRecentGoalCode == goalType.Flee)
						{
							canBattle = false;
						}
					}
					if (agent.attackCooldown > 0f)
					{
						canBattle = true;
					}
					if (agent.jobCode == jobType.Follow && agent.hasFollowing && Vector2.Distance(agent.curPosition, agent.following.curPosition) > 8f)
					{
						canBattle = false;
					}
					if (hatedAgent.onFireServer)
					{
						canBattle = true;
					}
					if (canBattle && battleValue > bestBattleValue)
					{
						bestBattleValue = battleValue;
						battleTarget = hatedAgent;
						highestDesirability = curDesirability;
						tempGoalBattle.battlingAgent = battleTarget;
						bestGoal = goalType.Battle;
					}
				}
				// Flee needs a score at least the best so far and at least this enemy's battle
				// score. A forced score of exactly 100 ignores the follow-distance limit.
				if (!(curDesirability2 >= highestDesirability) || !(curDesirability2 >= curDesirability))
				{
					continue;
				}
				bool canFlee = true;
				if (agent.jobCode == jobType.Follow && agent.hasFollowing && Vector2.Distance(agent.curPosition, agent.following.curPosition) > 8f)
				{
					canFlee = false;
				}
				if (curDesirability2 == 100f)
				{
					canFlee = true;
					fleeTarget = hatedAgent;
				}
				if (canFlee && fleeValue > bestFleeValue)
				{
					bestFleeValue = fleeValue;
					fleeTarget = hatedAgent;
					highestDesirability = curDesirability2;
					tempGoalFlee.fleeingAgent = fleeTarget;
					bestGoal = goalType.Flee;
				}
			}
		}
		// FleeDanger is weighed only in Normal levels, and only for agents that are awake, not
		// zombies or ghosts, not bodyguarded, not carrying a MajorMinor danger, and either not
		// prisoners or with an owner ID.
		if ((agent.prisoner == 0 || agent.ownerID > 0) && !agent.sleeping && levelTypeNormal && !agent.zombified && !agent.ghost && !agent.hasDangerMajorMinor && !agent.oma.bodyGuarded)
		{
			curDesirability = 0f;
			mustBeZero = false;
			// An agent already fleeing a danger keeps a base score. Minor, MajorMinor or Major
			// dangers within 21.6 give 20, or 0 locked for MajorMinor when tied to its employer or
			// a quest. Prison or Haunting gives 250 (20 for Gorillas) unless the agent has
			// retreated indoors. Spooked gives 20.
			if (brain.Goals[0].goalCode == goalType.FleeDanger)
			{
				GoalFleeDanger goalFleeDanger = (GoalFleeDanger)brain.Goals[0];
				if ((goalFleeDanger.dangerTypeCode == dangerStatus.Minor || goalFleeDanger.dangerTypeCode == dangerStatus.MajorMinor || goalFleeDanger.dangerTypeCode == dangerStatus.Major) && Vector2.Distance(agent.curPosition, goalFleeDanger.dangerPos) < 21.6f)
				{
					bool dangerFromPlayer = false;
					bool dangerFromEmployee = false;
					if ((bool)goalFleeDanger.danger.agent)
					{
						if (goalFleeDanger.danger.agent.isPlayer != 0)
						{
							dangerFromPlayer = true;
						}
						else if (goalFleeDanger.danger.agent.hasEmployer)
						{
							dangerFromEmployee = true;
						}
					}
					if (goalFleeDanger.dangerTypeCode == dangerStatus.MajorMinor && ((agent.hasEmployer && (agent.employer == goalFleeDanger.danger.agent || dangerFromPlayer || dangerFromEmployee)) || agent.questGiverQuest != null || agent.questEnderQuest != null || agent.rescueForQuest != null))
					{
						curDesirability = 0f;
						mustBeZero = true;
					}
					else
					{
						curDesirability = 20f;
					}
					if ((bool)goalFleeDanger.danger.agent && goalFleeDanger.agent.invisible)
					{
						curDesirability = 0f;
						mustBeZero = true;
					}
				}
				if (goalFleeDanger.dangerTypeCode == dangerStatus.Prison || goalFleeDanger.dangerTypeCode == dangerStatus.Haunting)
				{
					if (!agent.retreatedIndoors)
					{
						if (agent.agentName == "Gorilla")
						{
							curDesirability = 20f;
						}
						else
						{
							curDesirability = 250f;
						}
					}
				}
				if (goalFleeDanger.danger.dangerSizeCode == dangerSizeType.Spooked)
				{
					curDesirability = 20f;
				}
			}
			// Dangers without colliders are tested by position. Box dangers need the agent
			// strictly inside the box; others need it closer than half of dangerRadius. Example:
			// radius 6 reaches 2.99 units but not 3. Entries that throw are skipped.
			topDanger = null;
			List<Danger> dangerListNoCollider = gc.dangerListNoCollider;
			for (int i = 0; i < dangerListNoCollider.Count; i++)
			{
				Danger danger = dangerListNoCollider[i];
				if (danger.usingBox)
				{
					if (agent.curPosX > danger.curPosition.x - danger.dangerHalfWidth && agent.curPosX < danger.curPosition.x + danger.dangerHalfWidth && agent.curPosY > danger.curPosition.y - danger.dangerHalfHeight && agent.curPosY < danger.curPosition.y + danger.dangerHalfHeight)
					{
						AssessDanger(danger);
					}
				}
				else
				{
					try
					{
						if (Vector2.Distance(agent.curPosition, danger.playfieldObject.curPosition) < danger.dangerRadius / 2f)
						{
							AssessDanger(danger);
						}
					}
					catch
					{
					}
				}
			}
			// Combined dangers skip the position test and always go to AssessDanger.
			List<Danger> combinedDangers = dangerCombinedList;
			for (int i = 0; i < combinedDangers.Count; i++)
			{
				Danger combinedDanger = combinedDangers[i];
				AssessDanger(combinedDanger);
			}
			// Maps the chosen danger to a score. Prison escapes and Hauntings in the home chunk
			// give 250: 20 for Gorillas, 7 under an accepted rescue quest, and 0 for Prison after
			// retreating indoors. AnnoyedAgent gives 30, or 7 with an employer. Spooked gives 20
			// and other major types 30. Minor dangers from a neutral agent give 15, except when
			// the agent stands on owned ground in its home chunk and the source is not on owned
			// ground in its prison.
			if (topDanger != null)
			{
				if (topDanger.dangerTypeCode == dangerStatus.Prison && topDanger.prison == agent.prisonEscape && topDanger.startingChunk == agent.startingChunk && agent.prisoner == 0 && brain.Goals[0].goalCode != goalType.Follow && !agent.hasEmployer && agent.rescueForQuest == null)
				{
					if (agent.agentName == "Gorilla")
					{
						curDesirability = 20f;
					}
					else
					{
						curDesirability = 250f;
					}
					List<Quest> mainQuestList = gc.quests.mainQuestList;
					for (int i = 0; i < mainQuestList.Count; i++)
					{
						Quest quest = mainQuestList[i];
						if (quest.questStatus != "NotAccepted" && quest.questType == "Rescue" && quest.questTarget1 == agent)
						{
							curDesirability = 7f;
						}
					}
					if (agent.retreatedIndoors)
					{
						curDesirability = 0f;
					}
				}
				else if (topDanger.dangerTypeCode == dangerStatus.Haunting && topDanger.startingChunk == agent.startingChunk && agent.prisoner == 0 && brain.Goals[0].goalCode != goalType.Follow && !agent.hasEmployer && agent.rescueForQuest == null)
				{
					if (agent.agentName == "Gorilla")
					{
						curDesirability = 20f;
					}
					else
					{
						curDesirability = 250f;
					}
					if (agent.defaultGoalCode != goalType.WanderFar)
					{
						agent.SetDefaultGoal("WanderFar");
						agent.SetPreviousDefaultGoal(agent.defaultGoal);
					}
					agent.haunted = true;
					List<Quest> mainQuestList = gc.quests.mainQuestList;
					for (int i = 0; i < mainQuestList.Count; i++)
					{
						Quest quest = mainQuestList[i];
						if (quest.questStatus != "NotAccepted" && quest.questType == "Rescue" && quest.questTarget1 == agent)
						{
							curDesirability = 7f;
						}
					}
				}
				else if (topDanger.dangerSizeCode == dangerSizeType.AnnoyedAgent)
				{
					if (agent.hasEmployer)
					{
						curDesirability = 7f;
					}
					else
					{
						curDesirability = 30f;
					}
				}
				else if (topDanger.dangerSizeCode == dangerSizeType.Spooked)
				{
					curDesirability = 20f;
				}
				else if (topDanger.dangerTypeCode != dangerStatus.Prison && topDanger.dangerTypeCode != dangerStatus.Haunting && topDanger.dangerTypeCode != dangerStatus.Minor && topDanger.dangerTypeCode != dangerStatus.ReallyMinor && topDanger.dangerSizeCode != dangerSizeType.AnnoyedAgent)
				{
					curDesirability = 30f;
				}
				else if ((topDanger.dangerTypeCode == dangerStatus.Minor || topDanger.dangerTypeCode == dangerStatus.ReallyMinor) && (bool)topDanger.agent && agent.modToughness == 0 && agent.slaveOwners.Count == 0 && agent.relationships.GetRelCode(topDanger.agent) != relStatus.Aligned && agent.relationships.GetRelCode(topDanger.agent) != relStatus.Loyal && agent.relationships.GetRelCode(topDanger.agent) != relStatus.Hostile && agent.relationships.GetRelCode(topDanger.agent) != relStatus.Submissive && agent.questGiverQuest == null && agent.questEnderQuest == null && agent.killForQuest == null && agent.rescueForQuest == null && brain.Goals[0].goalCode != goalType.Follow && !agent.hasEmployer)
				{
					TileData tileData = agent.curTileData;
					if (tileData.chunkID == agent.startingChunk && tileData.owner > 0)
					{
						tileData = topDanger.agent.curTileData;
						if (tileData.owner > 0 && agent.prisoner == topDanger.agent.prisoner)
						{
							curDesirability = 15f;
						}
					}
					else
					{
						curDesirability = 15f;
					}
				}
			}
			// mustBeZero, raised above or in AssessDanger, overrides every score set since.
			if (mustBeZero)
			{
				curDesirability = 0f;
			}
			// An equal score wins, so even 0 selects FleeDanger while nothing else has scored;
			// later candidates at 0 or more, and the Idle fallback, replace it. Without a new
			// topDanger, the current FleeDanger target is carried over.
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				if (topDanger != null)
				{
					tempGoalFleeDanger.danger = topDanger;
					tempGoalFleeDanger.dangerType = topDanger.dangerType;
					tempGoalFleeDanger.dangerTypeCode = topDanger.dangerTypeCode;
					tempGoalFleeDanger.dangerPos = topDanger.tr.position;
				}
				else if (brain.Goals[0].goalCode == goalType.FleeDanger)
				{
					GoalFleeDanger currentFleeDanger = (GoalFleeDanger)brain.Goals[0];
					tempGoalFleeDanger.danger = currentFleeDanger.danger;
					tempGoalFleeDanger.dangerType = currentFleeDanger.dangerType;
					tempGoalFleeDanger.dangerTypeCode = currentFleeDanger.dangerTypeCode;
					tempGoalFleeDanger.dangerPos = currentFleeDanger.dangerPos;
				}
				bestGoal = goalType.FleeDanger;
			}
		}
		// Unemployed gang members that are not mugging find the nearest other living, unemployed
		// member of their gang. If that member is farther than 3 (2 while already following), it
		// becomes canWarn. A gang mayor more than 5 away takes that place instead; with no mayor,
		// mayorDistance stays 0. Nothing is set while the agent is challenged to a fight.
		if (agent.gang != 0 && agent.doingMugging == -1 && !agent.hasEmployer)
		{
			float closestMemberDistance = 9999f;
			Agent closestMember = null;
			List<Agent> gangMembers = agent.gangMembers;
			Agent gangMayor = null;
			float mayorDistance = 0f;
			for (int i = 0; i < gangMembers.Count; i++)
			{
				Agent gangMember = gangMembers[i];
				if (gangMember.gang != agent.gang || gangMember.objectMultAgent._dead || gangMember.agentID == agent.agentID || gangMember.hasEmployer)
				{
					continue;
				}
				float memberDistance = Vector2.Distance(agent.curPosition, gangMember.curPosition);
				if (gangMember.isMayor)
				{
					gangMayor = gangMember;
					mayorDistance = memberDistance;
				}
				if (memberDistance < closestMemberDistance)
				{
					closestMemberDistance = memberDistance;
					closestMember = gangMember;
				}
			}
			if (closestMemberDistance != 9999f && agent.challengedToFight == 0)
			{
				float followDistance = 3f;
				if (agent.mostRecentGoalCode == goalType.Follow)
				{
					followDistance = 2f;
				}
				if (closestMemberDistance > followDistance)
				{
					agent.canWarn = closestMember;
				}
				if (mayorDistance > 5f)
				{
					agent.canWarn = gangMayor;
				}
			}
		}
		// Walking to warn a gang member scores 10 and only applies while nothing scored 10 or
		// more.
		if (agent.canWarn != null && highestDesirability < 10f)
		{
			curDesirability = 10f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalFollow.followingAgent = agent.canWarn;
				bestGoal = goalType.Follow;
			}
		}
		if (agent.listeningToAgentsJoke != null && highestDesirability < 10f)
		{
			curDesirability = 10f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalFollow.followingAgent = agent.listeningToAgentsJoke;
				bestGoal = goalType.Follow;
			}
		}
		// A Steal default scores 10. If the victim vanished or turned friendly, or the thief is
		// enslaved, employed, being arrested or being bitten, the default is reset to WanderFar
		// and the score becomes 0.
		if (agent.defaultGoalCode == goalType.Steal && highestDesirability < 10f)
		{
			curDesirability = 10f;
			relStatus relCode = agent.relationships.GetRelCode(agent.stealingFromAgent);
			if (agent.stealingFromAgent.invisible || agent.stealingFromAgent.disappeared || agent.slaveOwners.Count > 0 || agent.hasEmployer || relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Friendly || agent.hasGettingArrestedByAgent || agent.hasGettingBitByAgent)
			{
				curDesirability = 0f;
				agent.SetDefaultGoal("WanderFar");
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalSteal.stealingFromAgent = agent.stealingFromAgent;
				bestGoal = goalType.Steal;
			}
		}
		// A Bite default scores 10 and falls back to the saved previous default when the target
		// vanished or turned friendly, or the vampire is enslaved or being arrested.
		if (agent.defaultGoalCode == goalType.Bite && highestDesirability < 10f)
		{
			curDesirability = 10f;
			relStatus relCode2 = agent.relationships.GetRelCode(agent.bitingTarget);
			if (agent.bitingTarget.invisible || agent.bitingTarget.disappeared || agent.slaveOwners.Count > 0 || relCode2 == relStatus.Aligned || relCode2 == relStatus.Loyal || relCode2 == relStatus.Friendly || agent.hasGettingArrestedByAgent)
			{
				curDesirability = 0f;
				agent.SetDefaultGoal(agent.previousDefaultGoal);
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalBite.bitingTarget = agent.bitingTarget;
				bestGoal = goalType.Bite;
			}
		}
		// A Cannibalize default scores 10 and falls back to the saved previous default when the
		// corpse has disappeared or the cannibal is enslaved.
		if (agent.defaultGoalCode == goalType.Cannibalize && highestDesirability < 10f)
		{
			curDesirability = 10f;
			if (agent.cannibalizingTarget.disappeared || agent.slaveOwners.Count > 0)
			{
				curDesirability = 0f;
				agent.SetDefaultGoal(agent.previousDefaultGoal);
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalCannibalize.cannibalizingTarget = agent.cannibalizingTarget;
				bestGoal = goalType.Cannibalize;
			}
		}
		// A GoGet default scores 10 and falls back to the saved previous default when the item is
		// gone, has fallen in a hole, or is inactive.
		if (agent.defaultGoalCode == goalType.GoGet && highestDesirability < 10f)
		{
			curDesirability = 10f;
			if (agent.goGettingTarget == null)
			{
				curDesirability = 0f;
				agent.SetDefaultGoal(agent.previousDefaultGoal);
			}
			else if (agent.goGettingTarget.fellInHole || !agent.goGettingTarget.go.activeSelf)
			{
				curDesirability = 0f;
				agent.SetDefaultGoal(agent.previousDefaultGoal);
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalGoGet.item = agent.goGettingTarget;
				bestGoal = goalType.GoGet;
			}
		}
		// An agent is interacting when any player's interactionHelper targets its sprite, when a
		// remote player in multiplayer is its interactingAgent, or when another living gang member
		// is interacting. In the gang case that member's partner is used. Quest givers score 1000,
		// others 9.2.
		List<Agent> playerAgentList = gc.playerAgentList;
		for (int i = 0; i < playerAgentList.Count; i++)
		{
			Agent interactingAgent = playerAgentList[i];
			bool remoteInteracting = false;
			if (gc.multiplayerMode && agent.interactingAgent == interactingAgent && !interactingAgent.localPlayer)
			{
				remoteInteracting = true;
			}
			bool gangMemberInteracting = false;
			if (agent.gang != 0)
			{
				for (int j = 0; j < agent.gangMembers.Count; j++)
				{
					Agent gangMember = agent.gangMembers[j];
					if (gangMember.agentID != agent.agentID && (bool)gangMember.interactingAgent && !gangMember.objectMultAgent._dead)
					{
						gangMemberInteracting = true;
						interactingAgent = gangMember.interactingAgent;
					}
				}
			}
			if (interactingAgent.interactionHelper.interactionObject == agent.agentSpriteTransform.gameObject || remoteInteracting || gangMemberInteracting)
			{
				if (agent.questGiverQuest != null)
				{
					curDesirability = 1000f;
				}
				else
				{
					curDesirability = 9.2f;
				}
				if (curDesirability >= highestDesirability)
				{
					highestDesirability = curDesirability;
					tempGoalInteract.interactingAgent = interactingAgent;
					bestGoal = goalType.Interact;
				}
			}
		}
		// WalkToExit scores 2000. Rescued quest targets head to the start or the exit depending on
		// extraVar; escaped slaves go to whichever of the two is nearer. Kill-quest targets head
		// to the exit once the quest is done, otherwise to wantsToExitLocation or the start.
		// Everyone else heads to the exit.
		if (agent.wantsToExit && highestDesirability < 2000f)
		{
			curDesirability = 2000f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				if (agent.rescueForQuest != null)
				{
					if (agent.rescueForQuest.extraVar == 0)
					{
						tempGoalWalkToExit.myObject = gc.startingPoint;
					}
					else
					{
						tempGoalWalkToExit.myObject = gc.exitPoint;
					}
					tempGoalWalkToExit.escorting = true;
				}
				else if (agent.slaveWantsToExit)
				{
					float startDistance = Vector2.Distance(agent.transform.position, gc.startingPoint.tr.position);
					float exitDistance = Vector2.Distance(agent.transform.position, gc.exitPoint.tr.position);
					if (startDistance < exitDistance)
					{
						tempGoalWalkToExit.myObject = gc.startingPoint;
					}
					else
					{
						tempGoalWalkToExit.myObject = gc.exitPoint;
					}
					tempGoalWalkToExit.escorting = true;
				}
				else if (agent.killForQuest != null)
				{
					if (agent.killForQuest.questStatusCode == questStatusType.Done)
					{
						tempGoalWalkToExit.myObject = gc.exitPoint;
						tempGoalWalkToExit.escorting = false;
					}
					else
					{
						if (agent.wantsToExitLocation == null)
						{
							tempGoalWalkToExit.myObject = gc.startingPoint;
						}
						else
						{
							tempGoalWalkToExit.myObject = agent.wantsToExitLocation;
						}
						tempGoalWalkToExit.escorting = true;
					}
				}
				else
				{
					tempGoalWalkToExit.myObject = gc.exitPoint;
					tempGoalWalkToExit.escorting = false;
				}
				bestGoal = goalType.WalkToExit;
			}
		}
		// A slave with a single NPC owner follows that owner while the owner flees; otherwise,
		// following anyone other than the owner is cleared.
		bool followingSlaveOwner = false;
		if (agent.slaveOwners.Count == 1 && agent.challengedToFight == 0)
		{
			Agent slaveOwner = agent.slaveOwners[0];
			if (slaveOwner.isPlayer == 0)
			{
				if ((slaveOwner.mostRecentGoalCode == goalType.Flee || slaveOwner.mostRecentGoalCode == goalType.FleeDanger) && !slaveOwner.objectMultAgent._dead)
				{
					followingSlaveOwner = true;
					agent.SetFollowing(slaveOwner);
				}
				else if (agent.hasFollowing && slaveOwner != agent.following)
				{
					agent.SetFollowing(null);
				}
			}
		}
		// Following needs no big job, and a leader in the same prison or a prison escape. It
		// scores 200 for rescue targets, 10 when the leader is Hostile, and 8 otherwise.
		if ((agent.jobCode == jobType.Follow || agent.jobCode == jobType.None || followingSlaveOwner) && agent.jobBigCode == jobType.None && agent.hasFollowing && highestDesirability < 200f && (agent.following.prisoner == agent.prisoner || agent.prisonEscape != 0))
		{
			if (agent.rescueForQuest != null)
			{
				curDesirability = 200f;
			}
			else if (agent.relationships.GetRelCode(agent.following) == relStatus.Hostile)
			{
				curDesirability = 10f;
			}
			else
			{
				curDesirability = 8f;
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalFollow.followingAgent = agent.following;
				bestGoal = goalType.Follow;
			}
		}
		// When only a big job is set, it is first copied into the current job, then DoJob scores
		// 10.
		if ((agent.jobCode != jobType.None || (agent.jobBigCode != jobType.None && agent.jobCode == jobType.None)) && highestDesirability < 10f)
		{
			curDesirability = 10f;
			if (agent.jobCode == jobType.None)
			{
				agent.job = agent.jobBig;
				agent.jobCode = agent.jobBigCode;
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalDoJob.workingForAgent = agent.employer;
				tempGoalDoJob.curJob = agent.job;
				tempGoalDoJob.curJobCode = agent.jobCode;
				tempGoalDoJob.assignedPos = agent.assignedPos;
				tempGoalDoJob.assignedAgent = agent.assignedAgent;
				tempGoalDoJob.assignedObject = agent.assignedObject;
				bestGoal = goalType.DoJob;
			}
		}
		// Firefighters whose special ability still has charges score 9.8 for the nearest fire in
		// the same lockdown zone that can go out, is not an item fire, and is not being destroyed.
		// With no such fire the score stays 0.
		if (agent.firefighter && !agent.retreatedIndoors && highestDesirability < 9.8f)
		{
			curDesirability = 0f;
			Fire closestFire = null;
			float closestFireDistance = 10000f;
			if (gc.firesList.Count > 0)
			{
				InvItem equippedSpecialAbility = agent.inventory.equippedSpecialAbility;
				if (equippedSpecialAbility != null && equippedSpecialAbility.invItemCount != 0)
				{
					for (int i = 0; i < gc.firesList.Count; i++)
					{
						Fire fire = gc.firesList[i];
						if (!fire.neverGoOut && !fire.itemFire && !fire.destroying)
						{
							float fireDistance = Vector2.Distance(fire.tr.position, agent.tr.position);
							if (fireDistance < closestFireDistance && !gc.tileInfo.DifferentLockdownZones(agent.curTileData, fire.curTileData))
							{
								closestFireDistance = fireDistance;
								closestFire = fire;
								curDesirability = 9.8f;
							}
						}
					}
				}
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalFindFire.fire = closestFire;
				bestGoal = goalType.FindFire;
			}
		}
		// Active arsonists holding a MolotovCocktail keep their target until it is destroyed, then
		// pick a new one at random from active objects. A candidate must be burnable,
		// destructible, not a door or window, not a view blocker, not prison or private property,
		// not named like the last target, more than 1.28 away and not already on fire. Before the
		// first arson it must also be within 8 of the nearest Firefighter player. Owned objects
		// need a living owner. Having a target scores 10000.
		if (agent.arsonist && !agent.retreatedIndoors)
		{
			curDesirability = 0f;
			if (agent.activeArsonist)
			{
				bool hasArsonTarget = false;
				if (agent.inventory.HasItem("MolotovCocktail"))
				{
					if (agent.curArsonTarget != null)
					{
						if (agent.curArsonTarget.ora._destroyed)
						{
							agent.curArsonTarget = null;
						}
						else
						{
							hasArsonTarget = true;
						}
					}
					Agent closestFirefighter = null;
					float closestFirefighterDistance = 10000f;
					for (int i = 0; i < gc.playerAgentList.Count; i++)
					{
						if (!(gc.playerAgentList[i].bigQuest == "Firefighter"))
						{
							continue;
						}
						Agent firefighter = gc.playerAgentList[i];
						float firefighterDistance = Vector2.Distance(agent.curPosition, firefighter.curPosition);
						if (firefighterDistance < closestFirefighterDistance)
						{
							closestFirefighterDistance = firefighterDistance;
							closestFirefighter = firefighter;
						}
					}
					if (!hasArsonTarget)
					{
						List<ObjectReal> arsonCandidates = new List<ObjectReal>();
						for (int i = 0; i < gc.objectRealListActive.Count; i++)
						{
							ObjectReal objectReal = gc.objectRealListActive[i];
							if (objectReal.fireProof || objectReal.cantBeDestroyed || !objectReal.damageAccumulates || objectReal.notRealObject || gc.tileInfo.DifferentLockdownZones(agent.curTileData, objectReal.curTileData) || objectReal.objectName == "Door" || objectReal.objectName == "Window" || objectReal.blocksView || objectReal.prisonObject != 0 || objectReal.curTileData.privateProperty2 != 0 || objectReal.canStartFireInObject || agent.arsonTargets.Contains(objectReal))
							{
								continue;
							}
							bool sameAsLastTarget = false;
							if (agent.arsonTargets.Count > 0 && agent.arsonTargets[agent.arsonTargets.Count - 1].objectName == objectReal.objectName)
							{
								sameAsLastTarget = true;
							}
							if (!sameAsLastTarget && Vector2.Distance(agent.curPosition, objectReal.curPosition) > 1.28f && objectReal.fire == null)
							{
								bool validTarget = false;
								if (!agent.didArson)
								{
									if (Vector2.Distance(objectReal.curPosition, closestFirefighter.curPosition) < 8f)
									{
										validTarget = true;
									}
								}
								else
								{
									validTarget = true;
								}
								if (objectReal.owner != 0 && objectReal.startingChunk != 0)
								{
									bool ownerAlive = false;
									for (int j = 0; j < gc.agentList.Count; j++)
									{
										Agent owner = gc.agentList[j];
										if (owner.ownerID == objectReal.owner && owner.startingChunk == objectReal.startingChunk && !owner.objectMultAgent._dead)
										{
											ownerAlive = true;
											break;
										}
									}
									if (!ownerAlive)
									{
										validTarget = false;
									}
								}
								if (validTarget)
								{
									arsonCandidates.Add(objectReal);
								}
							}
						}
						if (arsonCandidates.Count > 0)
						{
							hasArsonTarget = true;
							agent.curArsonTarget = arsonCandidates[UnityEngine.Random.Range(0, arsonCandidates.Count)];
							agent.arsonTargets.Add(agent.curArsonTarget);
							if (agent.curArsonTarget.objectAgent == null)
							{
								agent.curArsonTarget.SpawnObjectAgent();
							}
							Debug.Log("Molotov Target: " + agent + " - " + agent.curArsonTarget);
						}
					}
				}
				if (hasArsonTarget)
				{
					curDesirability = 10000f;
				}
				if (curDesirability >= highestDesirability)
				{
					highestDesirability = curDesirability;
					tempGoalCommitArson.arsonObject = agent.curArsonTarget;
					bestGoal = goalType.CommitArson;
				}
			}
		}
		// Noise reactions are scored only while the best score is under 9.5. Each noise scores
		// distance * 100 * (volume + 1)^1.5 and the highest wins, so a noise 3 units away at
		// volume 1 scores about 849. A noise the agent is already reacting to, or a distraction it
		// last reacted to, seeds the comparison.
		if (highestDesirability < 9.5f)
		{
			float noiseScore = 0f;
			float bestNoiseScore = 0f;
			float noiseDistance = 0f;
			float crimeNoiseDistance = 9999f;
			Noise bestNoise = null;
			float bestVolume = 0f;
			bool windowNoiseChosen = false;
			Noise currentNoise = null;
			bool reactingToNoise = false;
			if (brain.Goals[0].goalCode == goalType.NoiseReact)
			{
				currentNoise = agent.mostRecentNoise;
				reactingToNoise = true;
			}
			else if (agent.mostRecentGoalCode == goalType.NoiseReact && agent.mostRecentNoise.distraction)
			{
				currentNoise = agent.mostRecentNoise;
			}
			if (currentNoise != null && (currentNoise.isActiveAndEnabled || reactingToNoise))
			{
				noiseDistance = Vector2.Distance(agent.curPosition, currentNoise.curPosition);
				noiseScore = noiseDistance * 100f * Mathf.Pow(agent.curNoiseVol + 1f, 1.5f);
				bool isVictim = false;
				List<NoiseCrime> noiseCrimes = currentNoise.noiseCrimes;
				for (int i = 0; i < noiseCrimes.Count; i++)
				{
					// If this agent is a crime victim of the current noise, the score is
					// multiplied by 200 and desirability rises to 9.5. crimeNoiseDistance keeps
					// the distance for the scan below.
					if (noiseCrimes[i].victim == agent)
					{
						noiseScore = noiseDistance * 100f * Mathf.Pow(agent.curNoiseVol + 1f, 1.5f);
						noiseScore *= 200f;
						crimeNoiseDistance = noiseDistance;
						isVictim = true;
					}
				}
				if (currentNoise.type == "DoorHelper" || currentNoise.type == "Alarm")
				{
					noiseScore *= 10f;
				}
				if (isVictim)
				{
					curDesirability = 9.5f;
				}
				else
				{
					curDesirability = 9f;
				}
				bestNoise = currentNoise;
				bestNoiseScore = noiseScore;
				bestVolume = agent.curNoiseVol;
			}
			List<Noise> noiseList = gc.noiseList;
			for (int i = 0; i < noiseList.Count; i++)
			{
				Noise noise = noiseList[i];
				noiseDistance = Vector2.Distance(agent.curPosition, noise.curPosition);
				// Skipped: the agent's own noises, noises whose state is nonzero, and every noise
				// while the agent is battling or following someone.
				if (noise.agent == agent || brain.Goals[0].goalCode == goalType.Battle || noise.state != 0 || agent.hasFollowing)
				{
					continue;
				}
				// canHear gathers every reason to ignore the noise. While pathing, an agent
				// ignores quiet noises other than bullet hits, and ignores everything while on a
				// Follow job, while warning a gang member, or on tracks with volume 1 or less.
				bool canHear = true;
				if (agent.pathing == 1)
				{
					if (noise.volume == 0f || noise.volume == 0.2f || noise.volume == 0.5f)
					{
						if (noise.type != "BulletHitAgent")
						{
							canHear = false;
						}
					}
					if (agent.jobCode == jobType.Follow)
					{
						canHear = false;
					}
					if (agent.canWarn != null)
					{
						canHear = false;
					}
					if (agent.curTileData.tracks && noise.volume <= 1f)
					{
						canHear = false;
					}
				}
				// Agents already in agentsHeard ignore the noise, as do agents with HearingBlocked
				// unless it is an audible bullet hit.
				if (noise.agentsHeard.Contains(agent))
				{
					canHear = false;
				}
				if ((noise.volume == 0f || noise.type != "BulletHitAgent") && agent.statusEffects.hasStatusEffect("HearingBlocked"))
				{
					canHear = false;
				}
				if (noise.volume == 0.2f && agent.mostRecentGoalCode != goalType.Guard)
				{
					canHear = false;
				}
				if (noise.type == "Trespassing" && agent.jobCode == jobType.Follow)
				{
					canHear = false;
				}
				if ((bool)noise.targetAgent && noise.targetAgent != agent)
				{
					canHear = false;
				}
				if (noise.type == "LoudGuy" && (bool)noise.playfieldObject && agent.jobCode == jobType.Follow && noise.playfieldObject.playfieldObjectType == "Agent" && ((Agent)noise.playfieldObject).isPlayer > 0)
				{
					canHear = false;
				}
				if (agent.dancing && noise.volume <= 1f && noise.type != "BulletHitAgent")
				{
					canHear = false;
				}
				if (agent.investigation == 1)
				{
					canHear = false;
				}
				if (agent.angryAtMayor)
				{
					bool mayorDead = false;
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						if (gc.agentList[j].isMayor && gc.agentList[j].dead)
						{
							mayorDead = true;
							break;
						}
					}
					if (!mayorDead)
					{
						canHear = false;
					}
				}
				if (agent.arenaBattler)
				{
					canHear = false;
				}
				if (noise.type == "Flee" && agent.zombified)
				{
					canHear = false;
				}
				// Scope rules. Jokes are heard only within the same owner area and prison, unless
				// the agent is answering a door. DoorHelper and WindowHelper noises only reach the
				// agent they name. Alarms only reach agents of the same chunk and owner (or owner
				// 99) and the same sector when set.
				if (noise.type == "Joke" && ((agent.curTileData.chunkID != noise.curTileData.chunkID && noise.curTileData.owner != 0) || agent.curTileData.owner != noise.curTileData.owner || (agent.prisoner != noise.curTileData.prison && !noise.curTileData.prisonOpened)) && !agent.answeringDoor)
				{
					canHear = false;
				}
				bool doorHelperMismatch = false;
				if (noise.type == "DoorHelper")
				{
					if (agent.curTileData.chunkID != noise.curTileData.chunkID || agent.curTileData.owner != noise.curTileData.owner || noise.doorHelperAgent != agent || agent.prisoner != 0)
					{
						canHear = false;
						doorHelperMismatch = true;
					}
				}
				else if (noise.type == "WindowHelper")
				{
					if (!gc.tileInfo.IsIndoors(agent.curPosition) && noise.windowHelperAgent != agent)
					{
						canHear = false;
					}
					else if ((agent.curTileData.chunkID != noise.curTileData.chunkID || agent.curTileData.owner != noise.curTileData.owner) && noise.windowHelperAgent != agent)
					{
						canHear = false;
					}
					else if (noise.windowHelperAgent != agent)
					{
						canHear = false;
					}
					else if (noise.windowHelperAgent == agent && noise.outsideWindowNoise != null)
					{
						Noise outsideWindowNoise = noise.outsideWindowNoise;
						float outsideDistance = Vector2.Distance(agent.curPosition, outsideWindowNoise.curPosition);
						float windowNoiseDistance = noise.noiseDistance;
						if (outsideDistance >= windowNoiseDistance)
						{
							canHear = false;
						}
					}
				}
				else if (noise.type == "Alarm" && (agent.startingChunk != noise.playfieldObject.startingChunk || (agent.ownerID != noise.curTileData.owner && agent.ownerID != 99) || (agent.startingSector != 0 && agent.startingSector != noise.playfieldObject.startingSector)))
				{
					canHear = false;
				}
				// A sleeping agent wakes only for noises of volume 3 or more, for a mismatched
				// DoorHelper, or for a quieter noise on an owned tile below x 4999. Window noises
				// other than RapOnWindow never wake it.
				if (agent.sleeping && noise.type != "WindowHelper" && !(noise.type == "DoorHelper" && doorHelperMismatch) && noise.volume < 3f && !agent.statusEffects.hasStatusEffect("HearingBlocked"))
				{
					if (noise.curPosition.x < 4999f)
					{
						if (noise.curTileData.owner > 0)
						{
							canHear = true;
						}
						else
						{
							canHear = false;
						}
					}
					else
					{
						canHear = false;
					}
				}
				else if (agent.sleeping && noise.type == "WindowHelper" && noise.type2 != "RapOnWindow" && noise.volume < 3f)
				{
					canHear = false;
				}
				// A heard noise must be within its own noiseDistance capped by hearingRange, or be
				// a bullet noise within 10.8. Example: noiseDistance 10 with hearingRange 7 gives
				// a 7-unit reach.
				if (!canHear || (!(noiseDistance < Mathf.Clamp(noise.noiseDistance, 0f, agent.hearingRange)) && (!noise.bulletMadeNoise || !(noiseDistance < 10.8f))))
				{
					continue;
				}
				noiseScore = noiseDistance * 100f * Mathf.Pow(noise.volume + 1f, 1.5f);
				bool isCrimeVictim = false;
				List<NoiseCrime> crimes = noise.noiseCrimes;
				// Crime victims get a tenfold boost, unless this is the crime already being
				// investigated at the same distance.
				for (int j = 0; j < crimes.Count; j++)
				{
					if (crimes[j].victim == agent && (!agent.investigatingCrime || noiseDistance != crimeNoiseDistance))
					{
						noiseScore *= 10f;
						isCrimeVictim = true;
					}
				}
				// DoorHelper, Alarm and Joke noises get a tenfold boost. A leading Joke blocks
				// DoorHelper and Alarm noises, and a Joke always edges just past a leading
				// DoorHelper.
				if (noise.type == "DoorHelper")
				{
					noiseScore *= 10f;
					if (bestNoise != null && bestNoise.type == "Joke")
					{
						noiseScore = 0f;
					}
				}
				if (noise.type == "Alarm")
				{
					noiseScore *= 10f;
					if (bestNoise != null && bestNoise.type == "Joke")
					{
						noiseScore = 0f;
					}
				}
				if (noise.type == "Joke")
				{
					noiseScore *= 10f;
					if (bestNoise != null && bestNoise.type == "DoorHelper")
					{
						noiseScore = bestNoiseScore + 1f;
					}
				}
				if (noiseScore >= bestNoiseScore)
				{
					if (isCrimeVictim)
					{
						curDesirability = 9.5f;
					}
					else
					{
						curDesirability = 9f;
					}
					bestNoise = noise;
					bestNoiseScore = noiseScore;
					bestVolume = noise.volume;
				}
				// A WindowHelper aimed at this agent is forced to the top with a huge score. One
				// with a closestWindow sets windowNoiseChosen, so later window noises cannot
				// replace it.
				if (noise.type == "WindowHelper" && noise.windowHelperAgent == agent && !windowNoiseChosen && brain.Goals[0].goalCode != goalType.NoiseReact)
				{
					curDesirability = 9f;
					bestNoise = noise;
					bestNoiseScore = 9.999999E+06f;
					bestVolume = noise.volume;
				}
				if (noise.type == "WindowHelper" && noise.windowHelperAgent == agent && noise.closestWindow != null && !windowNoiseChosen && brain.Goals[0].goalCode != goalType.NoiseReact)
				{
					curDesirability = 9f;
					bestNoise = noise;
					bestNoiseScore = 9.999999E+07f;
					windowNoiseChosen = true;
					bestVolume = noise.volume;
				}
			}
			// The chosen noise and its volume are stored on the agent; the next arbitration seeds
			// its comparison from them.
			if (curDesirability >= highestDesirability && bestNoise != null)
			{
				highestDesirability = curDesirability;
				tempGoalNoiseReact.noise = bestNoise;
				tempGoalNoiseReact.noisePosition = bestNoise.curPosition;
				bestGoal = goalType.NoiseReact;
				agent.curNoiseVol = bestVolume;
				agent.mostRecentNoise = bestNoise;
			}
		}
		// Gas, fire, music and water dangers in the agent's home chunk score 6 to wait them out.
		// The exemptions mirror AssessDanger: outdoor fires, gas for resistant, employed or busy
		// firefighting agents, water for employees, and music for owned agents.
		if (gc.dangerList.Count > 0)
		{
			curDesirability = 0f;
			Danger waitDanger = null;
			List<Danger> dangerList = gc.dangerList;
			for (int i = 0; i < dangerList.Count; i++)
			{
				Danger danger = dangerList[i];
				if ((danger.dangerTypeCode == dangerStatus.Gas || danger.dangerTypeCode == dangerStatus.Fire || danger.dangerTypeCode == dangerStatus.BadMusic1 || danger.dangerTypeCode == dangerStatus.BadMusic2 || danger.dangerTypeCode == dangerStatus.Water) && danger.startingChunk == agent.startingChunk)
				{
					bool shouldWait = true;
					if (danger.dangerTypeCode == dangerStatus.Fire && danger.playfieldObject != null && !tileInfo.IsIndoors(danger.playfieldObject.tr.position))
					{
						shouldWait = false;
					}
					if (danger.dangerTypeCode == dangerStatus.Gas && (agent.statusEffects.hasStatusEffect("ResistGas") || agent.preventStatusEffects || agent.hasEmployer || (agent.firefighter && (agent.mostRecentGoalCode == goalType.FindFire || agent.mostRecentGoalCode == goalType.Battle))))
					{
						shouldWait = false;
					}
					if (danger.dangerTypeCode == dangerStatus.Water && agent.hasEmployer)
					{
						shouldWait = false;
					}
					if (danger.dangerTypeCode == dangerStatus.BadMusic1)
					{
						if (agent.ownerID != 0)
						{
							shouldWait = false;
						}
					}
					else if (danger.dangerTypeCode == dangerStatus.BadMusic2 && agent.ownerID != 0)
					{
						shouldWait = false;
					}
					if (shouldWait)
					{
						curDesirability = 6f;
						waitDanger = danger;
					}
				}
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalWaitForDangerEnd.danger = waitDanger;
				bestGoal = goalType.WaitForDangerEnd;
			}
		}
		// A Guard default scores 5 unless the agent has fled.
		if (agent.defaultGoalCode == goalType.Guard && !agent.hasFled && highestDesirability < 5f)
		{
			curDesirability = 5f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Guard;
			}
		}
		// A Patrol default uses the interest whose point number matches curPatrolPoint (the last
		// match if several) and is skipped when none matches.
		if (agent.defaultGoalCode == goalType.Patrol && !agent.hasFled && highestDesirability < 5f)
		{
			curDesirability = 5f;
			PatrolPointInterest currentPatrolPointInterest = null;
			List<PatrolPointInterest> patrolPointInterests = agent.patrolPointInterests;
			for (int i = 0; i < patrolPointInterests.Count; i++)
			{
				PatrolPointInterest patrolPointInterest = patrolPointInterests[i];
				if (patrolPointInterest.patrolPoint.pointNum == agent.curPatrolPoint)
				{
					currentPatrolPointInterest = patrolPointInterest;
				}
			}
			if (curDesirability >= highestDesirability && currentPatrolPointInterest != null && currentPatrolPointInterest.patrolPoint != null)
			{
				highestDesirability = curDesirability;
				tempGoalPatrol.patrolPointInterest = currentPatrolPointInterest;
				tempGoalPatrol.patrolPoint = currentPatrolPointInterest.patrolPoint;
				bestGoal = goalType.Patrol;
			}
		}
		// Without a current interest, each usable interest scores 30 * interestValue / (distance *
		// 100), and desirability is that score clamped to 3. Interests on living agents are
		// skipped, and a sole interest is first reset to its maximum value. Example: value 10 at
		// distance 2 scores 1.5. With a current interest the score is a flat 3.
		if ((agent.defaultGoalCode == goalType.None || agent.defaultGoalCode == goalType.CuriousObject) && agent.interests.Count > 0)
		{
			curDesirability = 0f;
			float interestScore = 0f;
			float bestInterestScore = 0f;
			float interestDistance = 0f;
			Interest bestInterest = null;
			if (agent.interest == null)
			{
				if (highestDesirability < 3f)
				{
					List<Interest> interests = agent.interests;
					for (int i = 0; i < interests.Count; i++)
					{
						Interest interest = interests[i];
						bool usable = true;
						if (interest.playfieldObject.CompareTag("Agent") && !((Agent)interest.playfieldObject).objectMultAgent._dead)
						{
							usable = false;
						}
						if (usable)
						{
							interestDistance = Vector2.Distance(agent.curPosition, interest.playfieldObject.curPosition);
							if (interests.Count == 1)
							{
								interest.interestValue = interest.interestValueMax;
							}
							interestScore = 30f * interest.interestValue / (interestDistance * 100f);
							if (interestScore > bestInterestScore)
							{
								curDesirability = Mathf.Clamp(interestScore, 0f, 3f);
								bestInterest = interest;
								bestInterestScore = interestScore;
							}
						}
					}
				}
			}
			else
			{
				curDesirability = 3f;
				bestInterest = agent.interest;
			}
			if (curDesirability >= highestDesirability && bestInterest != null && bestInterest.playfieldObject != null)
			{
				highestDesirability = curDesirability;
				tempGoalCuriousObject.interest = bestInterest;
				tempGoalCuriousObject.playfieldObject = bestInterest.playfieldObject;
				bestGoal = goalType.CuriousObject;
			}
		}
		// A pending investigation scores 0.9.
		if (agent.investigation > 0 && highestDesirability < 0.9f)
		{
			curDesirability = 0.9f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalInvestigate.investigatePosition = agent.investigatePosition;
				bestGoal = goalType.Investigate;
			}
		}
		if (agent.defaultGoalCode == goalType.GetElectionResults && highestDesirability < 2f)
		{
			curDesirability = 2f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.GetElectionResults;
			}
		}
		if (agent.defaultGoalCode == goalType.Wander && highestDesirability < 2f)
		{
			curDesirability = 2f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Wander;
			}
		}
		// dontWalkGang is cleared on every call and set again only by the WanderFar,
		// GetElectionResults and NoiseReact cases below.
		agent.dontWalkGang = false;
		// Enraged agents wander far at 7 whenever the last computed curDesirability was under 7,
		// whatever their default goal.
		if ((agent.defaultGoalCode == goalType.WanderFar && highestDesirability < 2f) || (agent.enraged && curDesirability < 7f))
		{
			if (agent.enraged)
			{
				curDesirability = 7f;
			}
			else
			{
				curDesirability = 2f;
			}
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.WanderFar;
			}
		}
		if (agent.defaultGoalCode == goalType.WanderInOwnedProperty && highestDesirability < 2f)
		{
			curDesirability = 2f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.WanderInOwnedProperty;
			}
		}
		// Agents that cannot sleep switch their default goal to WanderInOwnedProperty instead of
		// scoring Sleep. Agents with pending talk text skip this block.
		if (agent.defaultGoalCode == goalType.Sleep && highestDesirability < 1.1f && !agent.hasTalkText)
		{
			if (agent.cantSleep && agent.modLeashes == 1)
			{
				agent.SetDefaultGoal("WanderInOwnedProperty");
			}
			else if (agent.cantSleep)
			{
				agent.SetDefaultGoal("WanderInOwnedProperty");
			}
			else
			{
				curDesirability = 1.1f;
				if (curDesirability >= highestDesirability)
				{
					highestDesirability = curDesirability;
					bestGoal = goalType.Sleep;
				}
			}
		}
		if (agent.defaultGoalCode == goalType.Sit && highestDesirability < 1.1f)
		{
			curDesirability = 1.1f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Sit;
			}
		}
		if (agent.defaultGoalCode == goalType.Dance && highestDesirability < 1.1f)
		{
			curDesirability = 1.1f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Dance;
			}
		}
		if (agent.defaultGoalCode == goalType.IceSkate && highestDesirability < 1.1f)
		{
			curDesirability = 1.1f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.IceSkate;
			}
		}
		if (agent.defaultGoalCode == goalType.Swim && highestDesirability < 1.1f)
		{
			curDesirability = 1.1f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Swim;
			}
		}
		if (agent.defaultGoalCode == goalType.Joke && highestDesirability < 1.1f)
		{
			curDesirability = 1.1f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Joke;
			}
		}
		if (agent.defaultGoalCode == goalType.ListenToJokeNPC && highestDesirability < 1.1f)
		{
			curDesirability = 1.1f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.ListenToJokeNPC;
			}
		}
		// Tripped, dizzy, electrocuted or arrested agents, and agents joining a party, do nothing,
		// at a score of 1e6.
		if (agent.Tripped() || agent.dizzy || agent.electrocuted || agent.hasGettingArrestedByAgent || agent.relationships.joiningParty)
		{
			curDesirability = 1E+06f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.DoNothing;
			}
		}
		// Killer robots chase the nearest living player still in the level, starting from
		// gc.playerAgent. The first hologram in gc.agentList that has not disappeared replaces
		// that target if it is closer.
		if (agent.killerRobot)
		{
			curDesirability = 1E+07f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalRobotFollow.followingAgent = null;
				tempGoalRobotFollow.followingAgent = gc.playerAgent;
				if (playerAgentList.Count > 1)
				{
					float closestPlayerDistance = 1E+06f;
					Agent closestPlayer = gc.playerAgent;
					for (int i = 0; i < playerAgentList.Count; i++)
					{
						Agent playerAgent = playerAgentList[i];
						if (Vector2.Distance(playerAgent.curPosition, agent.curPosition) < closestPlayerDistance && !playerAgent.objectMultAgent._dead && !playerAgent.ghost && !playerAgent.finishedLevel)
						{
							closestPlayer = playerAgent;
							closestPlayerDistance = Vector2.Distance(closestPlayer.curPosition, agent.curPosition);
							tempGoalRobotFollow.followingAgent = closestPlayer;
						}
					}
				}
				List<Agent> agentList = gc.agentList;
				for (int i = 0; i < agentList.Count; i++)
				{
					Agent hologram = agentList[i];
					if (hologram.hologram && !hologram.disappeared)
					{
						if (Vector2.Distance(hologram.curPosition, agent.curPosition) < Vector2.Distance(tempGoalRobotFollow.followingAgent.curPosition, agent.curPosition))
						{
							tempGoalRobotFollow.followingAgent = hologram;
						}
						break;
					}
				}
				if (tempGoalRobotFollow.followingAgent != null)
				{
					agent.SetOpponent(tempGoalRobotFollow.followingAgent);
					bestGoal = goalType.RobotFollow;
				}
			}
		}
		// A butler bot keeps its current corpse while that corpse stays a valid outdoor corpse
		// with deadTime of at least 3. Otherwise it takes the nearest such non-player corpse that
		// has no quest involvement. When more than one butler bot exists, the corpse must also not
		// be any bot's current focus.
		if (agent.butlerBot)
		{
			curDesirability = 1E+07f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				tempGoalRobotClean.cleaningObject = null;
				bool findNewFocus = true;
				if (agent.mostRecentCleaningFocus != null && agent.mostRecentCleaningFocus.isAgent)
				{
					Agent focusAgent = agent.mostRecentCleaningFocus.playfieldObjectAgent;
					if (focusAgent.objectMultAgent._dead && !focusAgent.resurrect && !focusAgent.FellInHole() && !focusAgent.disappeared && focusAgent.deadTime >= 3f && !focusAgent.oma.bodyGuarded && !gc.tileInfo.DifferentLockdownZones(agent.curTileData, focusAgent.curTileData) && !gc.tileInfo.IsIndoors(focusAgent.curPosition, false))
					{
						findNewFocus = false;
					}
					else
					{
						findNewFocus = true;
					}
				}
				if (findNewFocus)
				{
					float closestCorpseDistance = 1E+06f;
					Agent closestCorpse = null;
					for (int i = 0; i < gc.agentList.Count; i++)
					{
						Agent corpse = gc.agentList[i];
						if (corpse.isPlayer == 0 && !corpse.resurrect && corpse.objectMultAgent._dead && !corpse.FellInHole() && !corpse.disappeared && corpse.deadTime >= 3f && !corpse.oma.bodyGuarded && !gc.tileInfo.DifferentLockdownZones(agent.curTileData, corpse.curTileData) && !gc.tileInfo.IsIndoors(corpse.curPosition, false))
						{
							float corpseDistance = Vector2.Distance(corpse.curPosition, agent.curPosition);
							if (corpseDistance < closestCorpseDistance)
							{
								bool notTaken = true;
								if (gc.butlerBotList.Count > 1)
								{
									for (int j = 0; j < gc.butlerBotList.Count; j++)
									{
										if (gc.butlerBotList[j].mostRecentCleaningFocus == corpse)
										{
											notTaken = false;
										}
									}
								}
								if (corpse.QuestInvolvementFull())
								{
									notTaken = false;
								}
								if (notTaken)
								{
									closestCorpseDistance = corpseDistance;
									closestCorpse = corpse;
								}
							}
						}
					}
					if (closestCorpse != null)
					{
						agent.mostRecentCleaningFocus = closestCorpse;
						tempGoalRobotClean.cleaningObject = closestCorpse;
					}
				}
				else
				{
					tempGoalRobotClean.cleaningObject = agent.mostRecentCleaningFocus;
				}
				bestGoal = goalType.RobotClean;
			}
		}
		// Idle is the fallback when nothing scored above 0.
		if (highestDesirability == 0f)
		{
			curDesirability = 1f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Idle;
			}
		}
		// Cinematic mode scores 1e6. It comes after DoNothing, so it wins the tie with it, while
		// killer robots and butler bots at 1e7 keep their goals.
		if (gc.cinematic || agent.cinematic || (gc.levelType == "Tutorial" && agent.agentName == "ResistanceLeader"))
		{
			curDesirability = 1E+06f;
			if (curDesirability >= highestDesirability)
			{
				highestDesirability = curDesirability;
				bestGoal = goalType.Cinematic;
			}
		}
		// Leaving NoiseReact or DoJob ends a lingering search indicator.
		if ((agent.mostRecentGoalCode == goalType.NoiseReact && bestGoal != goalType.NoiseReact) || (agent.mostRecentGoalCode == goalType.DoJob && bestGoal != goalType.DoJob))
		{
			CancelSearchStaticStateIndicator();
		}
		// A gang Assassin that stops battling starts a 10-arbitration countdown. At 0 it turns
		// permanently invisible if it is alive, free, and not battling, stunned, interacting or in
		// a cinematic; otherwise it retries on the next arbitration.
		if (agent.mostRecentGoalCode == goalType.Battle && bestGoal != goalType.Battle)
		{
			if (!agent.objectMultAgent._dead && agent.agentName == "Assassin" && agent.gang > 0)
			{
				agent.countdownToInvisible = 10;
			}
		}
		else if (agent.countdownToInvisible > 0)
		{
			agent.countdownToInvisible--;
			if (agent.countdownToInvisible == 0)
			{
				if (!agent.objectMultAgent._dead && !agent.zombified && bestGoal != goalType.Battle && bestGoal != goalType.DoNothing && bestGoal != goalType.Interact && bestGoal != goalType.Cinematic && agent.slaveOwners.Count == 0)
				{
					agent.statusEffects.AddStatusEffect("InvisiblePermanent", false);
				}
				else if (!agent.objectMultAgent._dead)
				{
					agent.countdownToInvisible = 1;
				}
			}
		}
		// Each case builds a fresh goal from the scratch goal when the goal type changes, or when
		// the same type now has a different target; otherwise the running goal is kept.
		// agentActive is raised for purposeful goals and lowered for idle defaults. Guard, Sleep,
		// Sit, Dance, Joke and ListenToJokeNPC stay active while more than 0.4 from their spot.
		switch (bestGoal)
		{
		case goalType.Battle:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				// Entering battle from anything but Battle or Flee announces it once: a state
				// indicator and friend check (hidden for zombies except under ZombiesWelcome),
				// StartBattle dialogue, a noise at the enemy when it is in sight, removal of an
				// assassin's invisibility, and anger and Hostiled stats against players. Rioters
				// and war-zone agents skip the indicator unless a player is involved.
				if (agent.mostRecentGoalCode != goalType.Battle && agent.mostRecentGoalCode != goalType.Flee)
				{
					Agent battlingAgent = tempGoalBattle.battlingAgent;
					if (!battlingAgent.objectAgent && (!agent.justGotUp || !agent.battlingBeforeTrip) && (((!agent.oma.rioter || agent.isPlayer != 0) && !agent.warZoneAgent) || battlingAgent.isPlayer != 0) && (((!battlingAgent.oma.rioter || battlingAgent.isPlayer != 0) && !battlingAgent.warZoneAgent) || agent.isPlayer != 0))
					{
						bool showBattleIndicator = true;
						if (agent.zombified)
						{
							showBattleIndicator = false;
							if (agent.agentName == "Zombie" && gc.challenges.Contains("ZombiesWelcome"))
							{
								showBattleIndicator = true;
							}
						}
						if (showBattleIndicator)
						{
							gc.spawnerMain.SpawnStateIndicator(agent, "StartBattle");
							if (battlingAgent != null)
							{
								agent.relationships.HurtFriendCheck2(battlingAgent);
							}
						}
					}
					agent.battlingBeforeTrip = false;
					agent.relationships.GetRelationship(tempGoalBattle.battlingAgent).canBeSetBack = false;
					if (agent.isPlayer == 0 && !tempGoalBattle.battlingAgent.objectAgent && (!agent.justGotUp || !agent.battlingBeforeTrip))
					{
						if (agent.SayDialogue("StartBattle") == "")
						{
							agent.Say("");
						}
					}
					if (agent.agentName == "Assassin" && agent.gang > 0)
					{
						agent.statusEffects.RemoveStatusEffect("InvisiblePermanent", false);
					}
					if (agent.relationships.GetRelationship(tempGoalBattle.battlingAgent).hasLOS360)
					{
						gc.spawnerMain.SpawnNoise(tempGoalBattle.battlingAgent.tr.position, 1f, agent, (string)null, tempGoalBattle.battlingAgent).playfieldObject = agent;
					}
					if (tempGoalBattle.battlingAgent.isPlayer > 0)
					{
						Relationship battleRelationship = agent.relationships.GetRelationship(tempGoalBattle.battlingAgent);
						if (!battleRelationship.didAnger)
						{
							agent.relationships.AddToAngerStat(tempGoalBattle.battlingAgent, battleRelationship);
						}
						if (!battleRelationship.didHostile)
						{
							battleRelationship.didHostile = true;
							gc.stats.AddToStat(tempGoalBattle.battlingAgent, "Hostiled", 1);
						}
					}
				}
				// Secret or original werewolves controlled by the AI transform when a battle
				// starts, if they have no special ability equipped, are secret werewolves, or have
				// used up its charges.
				if ((agent.oma.secretWerewolf || agent.originalWerewolf) && agent.isPlayer == 0 && (agent.agentName != "WerewolfB" || agent.specialAbility == "WerewolfTransform"))
				{
					bool transform = false;
					if (agent.inventory.equippedSpecialAbility != null)
					{
						if (agent.oma.secretWerewolf)
						{
							transform = true;
						}
						else if (agent.inventory.equippedSpecialAbility.invItemCount == 0)
						{
							transform = true;
						}
					}
					else
					{
						transform = true;
					}
					if (transform)
					{
						agent.statusEffects.WerewolfTransformStart();
						agent.objectMult.SpecialAbility("WerewolfTransform", null);
					}
				}
				CancelSearchStaticStateIndicator();
				GoalBattle goalBattle = new GoalBattle();
				goalBattle.battlingAgent = tempGoalBattle.battlingAgent;
				SwitchGoal(goalBattle);
				agent.agentActive = true;
				agent.cantSleep = true;
				agent.SetRunBackToPosition(true);
			}
			else if (((GoalBattle)brain.Goals[0]).battlingAgent != tempGoalBattle.battlingAgent)
			{
				GoalBattle goalBattle = new GoalBattle();
				goalBattle.battlingAgent = tempGoalBattle.battlingAgent;
				SwitchGoal(goalBattle);
			}
			break;
		case goalType.Flee:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				if (agent.mostRecentGoalCode != goalType.Flee && agent.isPlayer == 0 && !tempGoalFlee.fleeingAgent.objectAgent && !agent.hasStealingFromAgent && agent.SayDialogue("FleeBattle") == "")
				{
					agent.Say("");
				}
				if ((agent.oma.secretWerewolf || agent.originalWerewolf) && agent.isPlayer == 0 && !agent.zombified && (agent.agentName != "WerewolfB" || agent.specialAbility == "WerewolfTransform"))
				{
					if (agent.inventory.equippedSpecialAbility.invItemCount == 0)
					{
						agent.statusEffects.WerewolfTransformStart();
						agent.objectMult.SpecialAbility("WerewolfTransform", null);
					}
				}
				CancelSearchStaticStateIndicator();
				GoalFlee goalFlee = new GoalFlee();
				goalFlee.fleeingAgent = tempGoalFlee.fleeingAgent;
				SwitchGoal(goalFlee);
				agent.agentActive = true;
				agent.cantSleep = true;
				agent.SetRunBackToPosition(true);
				agent.hasFled = true;
				// A fleeing owned NPC switches its default goal to WanderFar, unless it is shrunk,
				// has already been shaken down, or is fleeing a Shakedowner able to shake it down.
				if (agent.defaultGoalCode != goalType.WanderFar && agent.ownerID != 0 && !agent.shrunk && !agent.oma.shookDown && (!tempGoalFlee.fleeingAgent.statusEffects.hasTrait("Shakedowner") || !agent.CanShakeDown()))
				{
					agent.SetDefaultGoal("WanderFar");
				}
			}
			else if (((GoalFlee)brain.Goals[0]).fleeingAgent != tempGoalFlee.fleeingAgent)
			{
				GoalFlee goalFlee = new GoalFlee();
				goalFlee.fleeingAgent = tempGoalFlee.fleeingAgent;
				SwitchGoal(goalFlee);
			}
			break;
		case goalType.FleeDanger:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				if (agent.mostRecentGoalCode != goalType.FleeDanger && agent.isPlayer == 0 && agent.SayDialogue("FleeDanger") == "")
				{
					agent.Say("");
				}
				CancelSearchStaticStateIndicator();
				GoalFleeDanger goalFleeDanger = new GoalFleeDanger();
				goalFleeDanger.danger = tempGoalFleeDanger.danger;
				goalFleeDanger.dangerType = tempGoalFleeDanger.dangerType;
				goalFleeDanger.dangerTypeCode = tempGoalFleeDanger.dangerTypeCode;
				goalFleeDanger.dangerPos = tempGoalFleeDanger.dangerPos;
				SwitchGoal(goalFleeDanger);
				agent.agentActive = true;
				agent.cantSleep = true;
				agent.SetRunBackToPosition(true);
			}
			else if (((GoalFleeDanger)brain.Goals[0]).danger != tempGoalFleeDanger.danger)
			{
				GoalFleeDanger goalFleeDanger = new GoalFleeDanger();
				goalFleeDanger.danger = tempGoalFleeDanger.danger;
				goalFleeDanger.dangerType = tempGoalFleeDanger.dangerType;
				goalFleeDanger.dangerTypeCode = tempGoalFleeDanger.dangerTypeCode;
				goalFleeDanger.dangerPos = tempGoalFleeDanger.dangerPos;
				SwitchGoal(goalFleeDanger);
			}
			break;
		case goalType.WaitForDangerEnd:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalWaitForDangerEnd goalWaitForDangerEnd = new GoalWaitForDangerEnd();
				goalWaitForDangerEnd.danger = tempGoalWaitForDangerEnd.danger;
				SwitchGoal(goalWaitForDangerEnd);
				agent.agentActive = true;
			}
			break;
		case goalType.Wander:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalWander goalWander = new GoalWander();
				SwitchGoal(goalWander);
				agent.agentActive = false;
			}
			break;
		case goalType.WanderFar:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				if (agent.gangLeader)
				{
					for (int i = 0; i < agent.gangMembers.Count; i++)
					{
						Agent gangMember = agent.gangMembers[i];
						if (gangMember.gang == agent.gang && gangMember.agentID != agent.agentID && !gangMember.hasEmployer)
						{
							gangMember.SetFollowing(null);
						}
					}
				}
				GoalWanderFar goalWanderFar = new GoalWanderFar();
				SwitchGoal(goalWanderFar);
				if (agent.killForQuest == null && agent.rescueForQuest == null && (agent.agentName != "Assassin" || agent.gang <= 0) && !agent.alwaysActiveWanderFar)
				{
					agent.agentActive = false;
				}
				else
				{
					agent.agentActive = true;
				}
			}
			// A gang member holds still while another living member is reacting to a noise that is
			// not a crime investigation.
			if (agent.gang != 0)
			{
				List<Agent> gangMembers = agent.gangMembers;
				for (int i = 0; i < gangMembers.Count; i++)
				{
					Agent gangMember = gangMembers[i];
					if (gangMember.gang == agent.gang && !gangMember.objectMultAgent._dead && gangMember != agent && gangMember.mostRecentGoalCode == goalType.NoiseReact && !gangMember.investigatingCrime)
					{
						agent.dontWalkGang = true;
					}
				}
			}
			break;
		case goalType.WanderInOwnedProperty:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalWanderInOwnedProperty goalWanderInOwnedProperty = new GoalWanderInOwnedProperty();
				SwitchGoal(goalWanderInOwnedProperty);
				agent.agentActive = false;
			}
			break;
		case goalType.GetElectionResults:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalGetElectionResults goalGetElectionResults = new GoalGetElectionResults();
				SwitchGoal(goalGetElectionResults);
				agent.agentActive = true;
			}
			if (agent.gang != 0)
			{
				List<Agent> gangMembers = agent.gangMembers;
				for (int i = 0; i < gangMembers.Count; i++)
				{
					Agent gangMember = gangMembers[i];
					if (gangMember.gang == agent.gang && !gangMember.objectMultAgent._dead && gangMember != agent && gangMember.mostRecentGoalCode == goalType.NoiseReact && !gangMember.investigatingCrime)
					{
						agent.dontWalkGang = true;
					}
				}
			}
			break;
		case goalType.WalkToExit:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalWalkToExit goalWalkToExit = new GoalWalkToExit();
				goalWalkToExit.myObject = tempGoalWalkToExit.myObject;
				goalWalkToExit.escorting = tempGoalWalkToExit.escorting;
				goalWalkToExit.myFinalDestPosition = tempGoalWalkToExit.myFinalDestPosition;
				SwitchGoal(goalWalkToExit);
				agent.agentActive = false;
			}
			break;
		case goalType.Follow:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalFollow goalFollow = new GoalFollow();
				goalFollow.followingAgent = tempGoalFollow.followingAgent;
				SwitchGoal(goalFollow);
				agent.agentActive = true;
				agent.SetRunBackToPosition(true);
			}
			else if (((GoalFollow)brain.Goals[0]).followingAgent != tempGoalFollow.followingAgent)
			{
				GoalFollow goalFollow = new GoalFollow();
				goalFollow.followingAgent = tempGoalFollow.followingAgent;
				SwitchGoal(goalFollow);
			}
			break;
		case goalType.DoJob:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalDoJob goalDoJob = new GoalDoJob();
				goalDoJob.workingForAgent = tempGoalDoJob.workingForAgent;
				goalDoJob.curJob = tempGoalDoJob.curJob;
				goalDoJob.curJobCode = tempGoalDoJob.curJobCode;
				goalDoJob.assignedPos = tempGoalDoJob.assignedPos;
				goalDoJob.assignedAgent = tempGoalDoJob.assignedAgent;
				goalDoJob.assignedObject = tempGoalDoJob.assignedObject;
				SwitchGoal(goalDoJob);
				agent.agentActive = true;
				agent.SetRunBackToPosition(true);
			}
			else
			{
				GoalDoJob currentDoJob = (GoalDoJob)brain.Goals[0];
				if (currentDoJob.workingForAgent != tempGoalDoJob.workingForAgent || currentDoJob.curJobCode != tempGoalDoJob.curJobCode || currentDoJob.assignedPos != tempGoalDoJob.assignedPos || currentDoJob.assignedAgent != tempGoalDoJob.assignedAgent || currentDoJob.assignedObject != tempGoalDoJob.assignedObject)
				{
					GoalDoJob goalDoJob = new GoalDoJob();
					goalDoJob.workingForAgent = tempGoalDoJob.workingForAgent;
					goalDoJob.curJob = tempGoalDoJob.curJob;
					goalDoJob.curJobCode = tempGoalDoJob.curJobCode;
					goalDoJob.assignedPos = tempGoalDoJob.assignedPos;
					goalDoJob.assignedAgent = tempGoalDoJob.assignedAgent;
					goalDoJob.assignedObject = tempGoalDoJob.assignedObject;
					SwitchGoal(goalDoJob);
				}
			}
			break;
		case goalType.NoiseReact:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalNoiseReact goalNoiseReact = new GoalNoiseReact();
				goalNoiseReact.noise = tempGoalNoiseReact.noise;
				goalNoiseReact.noisePosition = tempGoalNoiseReact.noisePosition;
				SwitchGoal(goalNoiseReact);
				agent.agentActive = true;
				agent.goBackToPosition = true;
			}
			else if (((GoalNoiseReact)brain.Goals[0]).noise != tempGoalNoiseReact.noise)
			{
				GoalNoiseReact goalNoiseReact = new GoalNoiseReact();
				goalNoiseReact.noise = tempGoalNoiseReact.noise;
				goalNoiseReact.noisePosition = tempGoalNoiseReact.noisePosition;
				SwitchGoal(goalNoiseReact);
			}
			// The reverse case: a member reacting to a noise holds still while another wanders far
			// or fetches election results.
			if (agent.gang != 0)
			{
				List<Agent> gangMembers = agent.gangMembers;
				for (int i = 0; i < gangMembers.Count; i++)
				{
					Agent gangMember = gangMembers[i];
					if (gangMember.gang == agent.gang && !gangMember.objectMultAgent._dead && gangMember != agent && (gangMember.mostRecentGoalCode == goalType.WanderFar || gangMember.mostRecentGoalCode == goalType.GetElectionResults) && !agent.investigatingCrime)
					{
						agent.dontWalkGang = true;
					}
				}
			}
			break;
		case goalType.CuriousObject:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalCuriousObject goalCuriousObject = new GoalCuriousObject();
				goalCuriousObject.interest = tempGoalCuriousObject.interest;
				goalCuriousObject.playfieldObject = tempGoalCuriousObject.playfieldObject;
				SwitchGoal(goalCuriousObject);
				agent.agentActive = false;
			}
			else if (((GoalCuriousObject)brain.Goals[0]).interest != tempGoalCuriousObject.interest)
			{
				GoalCuriousObject goalCuriousObject = new GoalCuriousObject();
				goalCuriousObject.interest = tempGoalCuriousObject.interest;
				goalCuriousObject.playfieldObject = tempGoalCuriousObject.playfieldObject;
				SwitchGoal(goalCuriousObject);
			}
			break;
		case goalType.Investigate:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalInvestigate goalInvestigate = new GoalInvestigate();
				goalInvestigate.investigatePosition = tempGoalInvestigate.investigatePosition;
				SwitchGoal(goalInvestigate);
				agent.agentActive = true;
			}
			else if (((GoalInvestigate)brain.Goals[0]).investigatePosition != tempGoalInvestigate.investigatePosition)
			{
				GoalInvestigate goalInvestigate = new GoalInvestigate();
				goalInvestigate.investigatePosition = tempGoalInvestigate.investigatePosition;
				SwitchGoal(goalInvestigate);
			}
			break;
		case goalType.FindFire:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalFindFire goalFindFire = new GoalFindFire();
				goalFindFire.fire = tempGoalFindFire.fire;
				SwitchGoal(goalFindFire);
				agent.agentActive = true;
			}
			else if (((GoalFindFire)brain.Goals[0]).fire != tempGoalFindFire.fire)
			{
				GoalFindFire goalFindFire = new GoalFindFire();
				goalFindFire.fire = tempGoalFindFire.fire;
				SwitchGoal(goalFindFire);
			}
			break;
		case goalType.CommitArson:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalCommitArson goalCommitArson = new GoalCommitArson();
				goalCommitArson.arsonObject = tempGoalCommitArson.arsonObject;
				SwitchGoal(goalCommitArson);
				agent.agentActive = true;
			}
			else if (((GoalCommitArson)brain.Goals[0]).arsonObject != tempGoalCommitArson.arsonObject)
			{
				GoalCommitArson goalCommitArson = new GoalCommitArson();
				goalCommitArson.arsonObject = tempGoalCommitArson.arsonObject;
				SwitchGoal(goalCommitArson);
			}
			break;
		case goalType.Steal:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalSteal goalSteal = new GoalSteal();
				goalSteal.stealingFromAgent = tempGoalSteal.stealingFromAgent;
				SwitchGoal(goalSteal);
				agent.agentActive = true;
			}
			break;
		case goalType.Bite:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalBite goalBite = new GoalBite();
				goalBite.bitingTarget = tempGoalBite.bitingTarget;
				SwitchGoal(goalBite);
				agent.agentActive = true;
			}
			break;
		case goalType.Cannibalize:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalCannibalize goalCannibalize = new GoalCannibalize();
				goalCannibalize.cannibalizingTarget = tempGoalCannibalize.cannibalizingTarget;
				SwitchGoal(goalCannibalize);
				agent.agentActive = true;
			}
			break;
		case goalType.GoGet:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalGoGet goalGoGet = new GoalGoGet();
				goalGoGet.item = tempGoalGoGet.item;
				SwitchGoal(goalGoGet);
				agent.agentActive = true;
			}
			break;
		case goalType.Guard:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalGuard goalGuard = new GoalGuard();
				SwitchGoal(goalGuard);
				agent.agentActive = false;
				if (Vector2.Distance(agent.curPosition, agent.startingPosition) > 0.4f)
				{
					agent.agentActive = true;
				}
			}
			break;
		case goalType.Patrol:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalPatrol goalPatrol = new GoalPatrol();
				goalPatrol.patrolPoint = tempGoalPatrol.patrolPoint;
				goalPatrol.patrolPointInterest = tempGoalPatrol.patrolPointInterest;
				SwitchGoal(goalPatrol);
				agent.agentActive = false;
			}
			else if (((GoalPatrol)brain.Goals[0]).patrolPointInterest != tempGoalPatrol.patrolPointInterest)
			{
				GoalPatrol goalPatrol = new GoalPatrol();
				goalPatrol.patrolPoint = tempGoalPatrol.patrolPoint;
				goalPatrol.patrolPointInterest = tempGoalPatrol.patrolPointInterest;
				SwitchGoal(goalPatrol);
			}
			break;
		case goalType.Interact:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalInteract goalInteract = new GoalInteract();
				goalInteract.interactingAgent = tempGoalInteract.interactingAgent;
				SwitchGoal(goalInteract);
				agent.agentActive = true;
			}
			else if (((GoalInteract)brain.Goals[0]).interactingAgent != tempGoalInteract.interactingAgent)
			{
				GoalInteract goalInteract = new GoalInteract();
				goalInteract.interactingAgent = tempGoalInteract.interactingAgent;
				SwitchGoal(goalInteract);
			}
			break;
		case goalType.Idle:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalIdle goalIdle = new GoalIdle();
				SwitchGoal(goalIdle);
				agent.agentActive = false;
			}
			break;
		case goalType.Cinematic:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalCinematic goalCinematic = new GoalCinematic();
				SwitchGoal(goalCinematic);
				agent.agentActive = false;
			}
			break;
		case goalType.Sleep:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalSleep goalSleep = new GoalSleep();
				SwitchGoal(goalSleep);
				agent.agentActive = false;
				if (Vector2.Distance(agent.curPosition, agent.originalLocation) > 0.4f)
				{
					agent.agentActive = true;
				}
			}
			break;
		case goalType.Sit:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalSit goalSit = new GoalSit();
				SwitchGoal(goalSit);
				agent.agentActive = false;
				if (Vector2.Distance(agent.curPosition, agent.originalLocation) > 0.4f)
				{
					agent.agentActive = true;
				}
			}
			break;
		case goalType.Dance:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalDance goalDance = new GoalDance();
				SwitchGoal(goalDance);
				agent.agentActive = false;
				if (Vector2.Distance(agent.curPosition, agent.startingPosition) > 0.4f)
				{
					agent.agentActive = true;
				}
			}
			break;
		case goalType.IceSkate:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalIceSkate goalIceSkate = new GoalIceSkate();
				SwitchGoal(goalIceSkate);
				agent.agentActive = false;
			}
			break;
		case goalType.Swim:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalSwim goalSwim = new GoalSwim();
				SwitchGoal(goalSwim);
				agent.agentActive = false;
			}
			break;
		case goalType.Joke:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalJoke goalJoke = new GoalJoke();
				SwitchGoal(goalJoke);
				agent.agentActive = false;
				if (Vector2.Distance(agent.curPosition, agent.startingPosition) > 0.4f)
				{
					agent.agentActive = true;
				}
			}
			break;
		case goalType.ListenToJokeNPC:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalListenToJokeNPC goalListenToJokeNPC = new GoalListenToJokeNPC();
				SwitchGoal(goalListenToJokeNPC);
				agent.agentActive = false;
				if (Vector2.Distance(agent.curPosition, agent.startingPosition) > 0.4f)
				{
					agent.agentActive = true;
				}
			}
			break;
		case goalType.DoNothing:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalDoNothing goalDoNothing = new GoalDoNothing();
				SwitchGoal(goalDoNothing);
				agent.agentActive = true;
			}
			break;
		case goalType.RobotFollow:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalRobotFollow goalRobotFollow = new GoalRobotFollow();
				goalRobotFollow.followingAgent = tempGoalRobotFollow.followingAgent;
				SwitchGoal(goalRobotFollow);
				agent.agentActive = true;
			}
			else if (((GoalRobotFollow)brain.Goals[0]).followingAgent != tempGoalRobotFollow.followingAgent)
			{
				GoalRobotFollow goalRobotFollow = new GoalRobotFollow();
				goalRobotFollow.followingAgent = tempGoalRobotFollow.followingAgent;
				SwitchGoal(goalRobotFollow);
			}
			break;
		case goalType.RobotClean:
			if (bestGoal != brain.Goals[0].goalCode)
			{
				CancelSearchStaticStateIndicator();
				GoalRobotClean goalRobotClean = new GoalRobotClean();
				goalRobotClean.cleaningObject = tempGoalRobotClean.cleaningObject;
				SwitchGoal(goalRobotClean);
				agent.agentActive = true;
			}
			else
			{
				if (((GoalRobotClean)brain.Goals[0]).cleaningObject != tempGoalRobotClean.cleaningObject)
				{
					GoalRobotClean goalRobotClean = new GoalRobotClean();
					goalRobotClean.cleaningObject = tempGoalRobotClean.cleaningObject;
					SwitchGoal(goalRobotClean);
				}
				agent.agentActive = true;
			}
			break;
		}
		// justHitByAgent is reset to the dummy agent after each arbitration, so a hit only counts
		// in the arbitration that follows it.
		agent.justHitByAgent = gc.dummyAgent;
		agent.hasJustHitByAgent = false;
	}

	/// <summary>
	/// Replaces Goals[0], so Goals must not be empty. It terminates the old goal, wires the new one
	/// to this agent and brain, then maps its goalName to mostRecentGoalCode (None for unknown
	/// names). Battle, Flee, DoJob and RobotFollow raise lastSawGoalSpecial; in multiplayer the
	/// name is also encoded for the network.
	/// </summary>
	public void SwitchGoal(Goal newGoal)
	{
		brain.Goals[0].Terminate();
		brain.Goals.RemoveAt(0);
		newGoal.gc = gc;
		newGoal.agent = agent;
		newGoal.brain = brain;
		brain.Goals.Insert(0, newGoal);
		agent.mostRecentGoal = newGoal.goalName;
		switch (agent.mostRecentGoal)
		{
		case "Battle":
			agent.mostRecentGoalCode = goalType.Battle;
			break;
		case "Flee":
			agent.mostRecentGoalCode = goalType.Flee;
			break;
		case "FleeDanger":
			agent.mostRecentGoalCode = goalType.FleeDanger;
			break;
		case "Tattle":
			agent.mostRecentGoalCode = goalType.Tattle;
			break;
		case "Follow":
			agent.mostRecentGoalCode = goalType.Follow;
			break;
		case "Interact":
			agent.mostRecentGoalCode = goalType.Interact;
			break;
		case "WalkToExit":
			agent.mostRecentGoalCode = goalType.WalkToExit;
			break;
		case "DoJob":
			agent.mostRecentGoalCode = goalType.DoJob;
			break;
		case "NoiseReact":
			agent.mostRecentGoalCode = goalType.NoiseReact;
			break;
		case "WaitForDangerEnd":
			agent.mostRecentGoalCode = goalType.WaitForDangerEnd;
			break;
		case "Patrol":
			agent.mostRecentGoalCode = goalType.Patrol;
			break;
		case "CuriousObject":
			agent.mostRecentGoalCode = goalType.CuriousObject;
			break;
		case "Investigate":
			agent.mostRecentGoalCode = goalType.Investigate;
			break;
		case "Wander":
			agent.mostRecentGoalCode = goalType.Wander;
			break;
		case "Sleep":
			agent.mostRecentGoalCode = goalType.Sleep;
			break;
		case "Sit":
			agent.mostRecentGoalCode = goalType.Sit;
			break;
		case "DoNothing":
			agent.mostRecentGoalCode = goalType.DoNothing;
			break;
		case "RobotFollow":
			agent.mostRecentGoalCode = goalType.RobotFollow;
			break;
		case "RobotClean":
			agent.mostRecentGoalCode = goalType.RobotClean;
			break;
		case "Idle":
			agent.mostRecentGoalCode = goalType.Idle;
			break;
		case "Cinematic":
			agent.mostRecentGoalCode = goalType.Cinematic;
			break;
		case "Guard":
			agent.mostRecentGoalCode = goalType.Guard;
			break;
		case "WanderFar":
			agent.mostRecentGoalCode = goalType.WanderFar;
			break;
		case "WanderInOwnedProperty":
			agent.mostRecentGoalCode = goalType.WanderInOwnedProperty;
			break;
		case "Dance":
			agent.mostRecentGoalCode = goalType.Dance;
			break;
		case "IceSkate":
			agent.mostRecentGoalCode = goalType.IceSkate;
			break;
		case "Swim":
			agent.mostRecentGoalCode = goalType.Swim;
			break;
		case "Joke":
			agent.mostRecentGoalCode = goalType.Joke;
			break;
		case "ListenToJokeNPC":
			agent.mostRecentGoalCode = goalType.ListenToJokeNPC;
			break;
		case "Steal":
			agent.mostRecentGoalCode = goalType.Steal;
			break;
		case "FindFire":
			agent.mostRecentGoalCode = goalType.FindFire;
			break;
		case "Bite":
			agent.mostRecentGoalCode = goalType.Bite;
			break;
		case "Cannibalize":
			agent.mostRecentGoalCode = goalType.Cannibalize;
			break;
		case "GoGet":
			agent.mostRecentGoalCode = goalType.GoGet;
			break;
		case "GetElectionResults":
			agent.mostRecentGoalCode = goalType.GetElectionResults;
			break;
		case "CommitArson":
			agent.mostRecentGoalCode = goalType.CommitArson;
			break;
		default:
			agent.mostRecentGoalCode = goalType.None;
			break;
		}
		if (agent.mostRecentGoalCode == goalType.Battle || agent.mostRecentGoalCode == goalType.Flee || agent.mostRecentGoalCode == goalType.DoJob || agent.mostRecentGoalCode == goalType.RobotFollow)
		{
			agent.relationships.lastSawGoalSpecial = true;
		}
		else
		{
			agent.relationships.lastSawGoalSpecial = false;
		}
		if (gc.multiplayerMode)
		{
			SendMostRecentGoalByte();
		}
	}

	/// <summary>
	/// A static search indicator is replaced at once; an animated one is flagged to end on its own.
	/// </summary>
	public void CancelSearchStaticStateIndicator()
	{
		if (agent.stateIndicator != null)
		{
			if (agent.stateIndicator.curAnim == "SearchStatic")
			{
				gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
				return;
			}
			if (agent.stateIndicator.curAnim == "Search")
			{
				agent.stateIndicator.setSearchToNoAnim = true;
			}
		}
	}

	/// <summary>
	/// Encodes the goal name as a byte from 0 to 36 for the network; empty or unknown names give 0.
	/// The table must match RetrieveMostRecentGoalByte case for case.
	/// </summary>
	public void SendMostRecentGoalByte()
	{
		switch (agent.mostRecentGoal)
		{
		case "":
			agent.mostRecentGoalByte = 0;
			break;
		case "Battle":
			agent.mostRecentGoalByte = 1;
			break;
		case "Flee":
			agent.mostRecentGoalByte = 2;
			break;
		case "FleeDanger":
			agent.mostRecentGoalByte = 3;
			break;
		case "Follow":
			agent.mostRecentGoalByte = 4;
			break;
		case "Interact":
			agent.mostRecentGoalByte = 5;
			break;
		case "WalkToExit":
			agent.mostRecentGoalByte = 6;
			break;
		case "DoJob":
			agent.mostRecentGoalByte = 7;
			break;
		case "NoiseReact":
			agent.mostRecentGoalByte = 8;
			break;
		case "WaitForDangerEnd":
			agent.mostRecentGoalByte = 9;
			break;
		case "Guard":
			agent.mostRecentGoalByte = 10;
			break;
		case "Patrol":
			agent.mostRecentGoalByte = 11;
			break;
		case "CuriousObject":
			agent.mostRecentGoalByte = 12;
			break;
		case "Investigate":
			agent.mostRecentGoalByte = 13;
			break;
		case "Wander":
			agent.mostRecentGoalByte = 14;
			break;
		case "WanderFar":
			agent.mostRecentGoalByte = 15;
			break;
		case "Sleep":
			agent.mostRecentGoalByte = 16;
			break;
		case "DoNothing":
			agent.mostRecentGoalByte = 17;
			break;
		case "RobotFollow":
			agent.mostRecentGoalByte = 18;
			break;
		case "Idle":
			agent.mostRecentGoalByte = 19;
			break;
		case "Cinematic":
			agent.mostRecentGoalByte = 20;
			break;
		case "WanderInOwnedProperty":
			agent.mostRecentGoalByte = 21;
			break;
		case "Tattle":
			agent.mostRecentGoalByte = 22;
			break;
		case "Dance":
			agent.mostRecentGoalByte = 23;
			break;
		case "Joke":
			agent.mostRecentGoalByte = 24;
			break;
		case "ListenToJokeNPC":
			agent.mostRecentGoalByte = 25;
			break;
		case "Sit":
			agent.mostRecentGoalByte = 26;
			break;
		case "Steal":
			agent.mostRecentGoalByte = 27;
			break;
		case "IceSkate":
			agent.mostRecentGoalByte = 28;
			break;
		case "Swim":
			agent.mostRecentGoalByte = 29;
			break;
		case "FindFire":
			agent.mostRecentGoalByte = 30;
			break;
		case "RobotClean":
			agent.mostRecentGoalByte = 31;
			break;
		case "Bite":
			agent.mostRecentGoalByte = 32;
			break;
		case "Cannibalize":
			agent.mostRecentGoalByte = 33;
			break;
		case "GoGet":
			agent.mostRecentGoalByte = 34;
			break;
		case "GetElectionResults":
			agent.mostRecentGoalByte = 35;
			break;
		case "CommitArson":
			agent.mostRecentGoalByte = 36;
			break;
		default:
			agent.mostRecentGoalByte = 0;
			break;
		}
	}

	/// <summary>
	/// Decodes the byte back into both name and code; unknown values give an empty name and None.
	/// Example: 15 restores WanderFar.
	/// </summary>
	public void RetrieveMostRecentGoalByte()
	{
		switch (agent.mostRecentGoalByte)
		{
		case 0:
			agent.mostRecentGoal = "";
			agent.mostRecentGoalCode = goalType.None;
			break;
		case 1:
			agent.mostRecentGoal = "Battle";
			agent.mostRecentGoalCode = goalType.Battle;
			break;
		case 2:
			agent.mostRecentGoal = "Flee";
			agent.mostRecentGoalCode = goalType.Flee;
			break;
		case 3:
			agent.mostRecentGoal = "FleeDanger";
			agent.mostRecentGoalCode = goalType.FleeDanger;
			break;
		case 4:
			agent.mostRecentGoal = "Follow";
			agent.mostRecentGoalCode = goalType.Follow;
			break;
		case 5:
			agent.mostRecentGoal = "Interact";
			agent.mostRecentGoalCode = goalType.Interact;
			break;
		case 6:
			agent.mostRecentGoal = "WalkToExit";
			agent.mostRecentGoalCode = goalType.WalkToExit;
			break;
		case 7:
			agent.mostRecentGoal = "DoJob";
			agent.mostRecentGoalCode = goalType.DoJob;
			break;
		case 8:
			agent.mostRecentGoal = "NoiseReact";
			agent.mostRecentGoalCode = goalType.NoiseReact;
			break;
		case 9:
			agent.mostRecentGoal = "WaitForDangerEnd";
			agent.mostRecentGoalCode = goalType.WaitForDangerEnd;
			break;
		case 10:
			agent.mostRecentGoal = "Guard";
			agent.mostRecentGoalCode = goalType.Guard;
			break;
		case 11:
			agent.mostRecentGoal = "Patrol";
			agent.mostRecentGoalCode = goalType.Patrol;
			break;
		case 12:
			agent.mostRecentGoal = "CuriousObject";
			agent.mostRecentGoalCode = goalType.CuriousObject;
			break;
		case 13:
			agent.mostRecentGoal = "Investigate";
			agent.mostRecentGoalCode = goalType.Investigate;
			break;
		case 14:
			agent.mostRecentGoal = "Wander";
			agent.mostRecentGoalCode = goalType.Wander;
			break;
		case 15:
			agent.mostRecentGoal = "WanderFar";
			agent.mostRecentGoalCode = goalType.WanderFar;
			break;
		case 16:
			agent.mostRecentGoal = "Sleep";
			agent.mostRecentGoalCode = goalType.Sleep;
			break;
		case 17:
			agent.mostRecentGoal = "DoNothing";
			agent.mostRecentGoalCode = goalType.DoNothing;
			break;
		case 18:
			agent.mostRecentGoal = "RobotFollow";
			agent.mostRecentGoalCode = goalType.RobotFollow;
			break;
		case 19:
			agent.mostRecentGoal = "Idle";
			agent.mostRecentGoalCode = goalType.Idle;
			break;
		case 20:
			agent.mostRecentGoal = "Cinematic";
			agent.mostRecentGoalCode = goalType.Cinematic;
			break;
		case 21:
			agent.mostRecentGoal = "WanderInOwnedProperty";
			agent.mostRecentGoalCode = goalType.WanderInOwnedProperty;
			break;
		case 22:
			agent.mostRecentGoal = "Tattle";
			agent.mostRecentGoalCode = goalType.Tattle;
			break;
		case 23:
			agent.mostRecentGoal = "Dance";
			agent.mostRecentGoalCode = goalType.Dance;
			break;
		case 24:
			agent.mostRecentGoal = "Joke";
			agent.mostRecentGoalCode = goalType.Joke;
			break;
		case 25:
			agent.mostRecentGoal = "ListenToJokeNPC";
			agent.mostRecentGoalCode = goalType.ListenToJokeNPC;
			break;
		case 26:
			agent.mostRecentGoal = "Sit";
			agent.mostRecentGoalCode = goalType.Sit;
			break;
		case 27:
			agent.mostRecentGoal = "Steal";
			agent.mostRecentGoalCode = goalType.Steal;
			break;
		case 28:
			agent.mostRecentGoal = "IceSkate";
			agent.mostRecentGoalCode = goalType.IceSkate;
			break;
		case 29:
			agent.mostRecentGoal = "Swim";
			agent.mostRecentGoalCode = goalType.Swim;
			break;
		case 30:
			agent.mostRecentGoal = "FindFire";
			agent.mostRecentGoalCode = goalType.FindFire;
			break;
		case 31:
			agent.mostRecentGoal = "RobotClean";
			agent.mostRecentGoalCode = goalType.RobotClean;
			break;
		case 32:
			agent.mostRecentGoal = "Bite";
			agent.mostRecentGoalCode = goalType.Bite;
			break;
		case 33:
			agent.mostRecentGoal = "Cannibalize";
			agent.mostRecentGoalCode = goalType.Cannibalize;
			break;
		case 34:
			agent.mostRecentGoal = "GoGet";
			agent.mostRecentGoalCode = goalType.GoGet;
			break;
		case 35:
			agent.mostRecentGoal = "GetElectionResults";
			agent.mostRecentGoalCode = goalType.GetElectionResults;
			break;
		case 36:
			agent.mostRecentGoal = "CommitArson";
			agent.mostRecentGoalCode = goalType.CommitArson;
			break;
		default:
			agent.mostRecentGoal = "";
			agent.mostRecentGoalCode = goalType.None;
			break;
		}
	}

	/// <summary>
	/// Decides whether this danger should move the agent and, if so, may make it topDanger. A
	/// danger qualifies if it was already seen, if it is an area type that needs no sight, or if
	/// the agent can see it now; seeing it for the first time adds its dangerHate to the source.
	/// Exemptions by type, prison and employment follow. It shares curDesirability, mustBeZero and
	/// topDanger with GoalArbitrate.
	/// </summary>
	public void AssessDanger(Danger danger)
	{
		bool shouldFlee = false;
		List<DangerRel> dangerRels = agent.dangerRels;
		for (int i = 0; i < dangerRels.Count; i++)
		{
			DangerRel dangerRel = dangerRels[i];
			if (dangerRel.myDanger == danger && dangerRel.seen)
			{
				shouldFlee = true;
			}
		}
		if (!shouldFlee)
		{
			if ((danger.dangerTypeCode == dangerStatus.Prison && !agent.retreatedIndoors) || danger.dangerTypeCode == dangerStatus.Gas || danger.dangerTypeCode == dangerStatus.Fire || danger.dangerTypeCode == dangerStatus.Targeted || danger.dangerTypeCode == dangerStatus.BadMusic1 || danger.dangerTypeCode == dangerStatus.BadMusic2 || danger.dangerTypeCode == dangerStatus.Water || danger.dangerTypeCode == dangerStatus.Haunting)
			{
				shouldFlee = true;
			}
			else if (agent.movement.HasLOSPositionNormal(danger.tr.position))
			{
				List<DangerRel> dangerRels2 = agent.dangerRels;
				for (int i = 0; i < dangerRels2.Count; i++)
				{
					DangerRel dangerRel2 = dangerRels2[i];
					if (dangerRel2.myDanger == danger)
					{
						if (!dangerRel2.seen && (bool)danger.agent && danger.dangerHate > 0)
						{
							agent.relationships.AddRelHate(danger.agent, danger.dangerHate);
						}
						dangerRel2.seen = true;
					}
				}
				shouldFlee = true;
			}
		}
		// Area dangers outside the home chunk, or for employed agents, only matter while the agent
		// is indoors.
		if (danger.dangerTypeCode == dangerStatus.Gas || danger.dangerTypeCode == dangerStatus.Fire || danger.dangerTypeCode == dangerStatus.BadMusic1 || danger.dangerTypeCode == dangerStatus.BadMusic2 || danger.dangerTypeCode == dangerStatus.Water)
		{
			if (danger.startingChunk != agent.startingChunk || agent.hasEmployer)
			{
				if (!tileInfo.IsIndoors(agent.curPosition))
				{
					shouldFlee = false;
				}
			}
		}
		if (danger.dangerTypeCode == dangerStatus.Gas && (agent.statusEffects.hasStatusEffect("ResistGas") || agent.preventStatusEffects || agent.hasEmployer || (agent.firefighter && (agent.mostRecentGoalCode == goalType.FindFire || agent.mostRecentGoalCode == goalType.Battle))))
		{
			shouldFlee = false;
		}
		// Water only matters to unemployed agents whose default goal is Swim.
		if (danger.dangerTypeCode == dangerStatus.Water && (agent.defaultGoalCode != goalType.Swim || agent.hasEmployer))
		{
			shouldFlee = false;
		}
		if (danger.dangerTypeCode == dangerStatus.BadMusic1)
		{
			if (agent.ownerID != 0 || agent.statusEffects.hasTrait("HearingBlocked"))
			{
				shouldFlee = false;
			}
		}
		else if (danger.dangerTypeCode == dangerStatus.BadMusic2 && (agent.ownerID != 0 || agent.statusEffects.hasTrait("HearingBlocked")))
		{
			shouldFlee = false;
		}
		if (danger.dangerTypeCode == dangerStatus.Fire && (bool)danger.playfieldObject && !tileInfo.IsIndoors(danger.playfieldObject.tr.position))
		{
			shouldFlee = false;
		}
		if (danger.dangerTypeCode == dangerStatus.Fire && (agent.agentName == "Firefighter" || agent.hasEmployer))
		{
			shouldFlee = false;
		}
		if (agent.transforming)
		{
			shouldFlee = false;
		}
		if (danger.noFlee)
		{
			shouldFlee = false;
		}
		if (danger.dangerTypeCode == dangerStatus.Hole)
		{
			shouldFlee = false;
		}
		bool dangerFromPlayer = false;
		bool dangerFromEmployee = false;
		if ((bool)danger.agent)
		{
			if (danger.agent.isPlayer != 0)
			{
				dangerFromPlayer = true;
			}
			else if (danger.agent.hasEmployer)
			{
				dangerFromEmployee = true;
			}
			// A MajorMinor danger is ignored when its source is Hostile, hidden or under a box
			// without being seen to hide, invisible, or a friendly agent that itself carries a
			// MajorMinor danger.
			if (danger.dangerTypeCode == dangerStatus.MajorMinor)
			{
				Relationship relationship = agent.relationships.GetRelationship(danger.agent);
				if (relationship != null)
				{
					if (relationship.relTypeCode == relStatus.Hostile || ((bool)danger.agent.hiddenInObject && !relationship.sawBecomeHidden) || (danger.agent.underBox && !relationship.sawUnderBox) || danger.agent.invisible)
					{
						shouldFlee = false;
					}
					else if (danger.agent.hasDangerMajorMinor && (relationship.relTypeCode == relStatus.Friendly || relationship.relTypeCode == relStatus.Loyal || relationship.relTypeCode == relStatus.Submissive || relationship.relTypeCode == relStatus.Aligned))
					{
						shouldFlee = false;
					}
				}
			}
		}
		// Employees tied to the source, quest agents, cop bots, electronic agents, WerewolfB and
		// war-zone agents must not score FleeDanger at all; mustBeZero enforces this after every
		// danger is assessed.
		if (danger.dangerTypeCode == dangerStatus.MajorMinor && ((agent.hasEmployer && (agent.employer == danger.agent || dangerFromPlayer || dangerFromEmployee)) || agent.questGiverQuest != null || agent.questEnderQuest != null || agent.rescueForQuest != null || agent.copBot || agent.electronic || agent.agentName == "WerewolfB" || agent.warZoneAgent))
		{
			curDesirability = 0f;
			mustBeZero = true;
		}
		// Dangers from another prison are ignored unless the agent has an owner ID, and MajorMinor
		// dangers must match the agent's prison exactly.
		if (danger.prison != agent.prisoner && danger.prison != agent.prisonEscape && agent.ownerID == 0)
		{
			shouldFlee = false;
		}
		if (danger.dangerTypeCode == dangerStatus.MajorMinor && danger.prison != agent.prisoner)
		{
			shouldFlee = false;
		}
		if (danger.dangerTypeCode == dangerStatus.ReallyMinor && noCowards)
		{
			shouldFlee = false;
		}
		if (danger.dangerTypeCode == dangerStatus.Targeted && !danger.dangerTargets.Contains(agent))
		{
			shouldFlee = false;
		}
		if (!shouldFlee)
		{
			return;
		}
		// Minor and ReallyMinor dangers are only taken as the first pick while nothing has scored,
		// and only if their source is not invisible or a ghost.
		if ((danger.dangerTypeCode == dangerStatus.Minor || danger.dangerTypeCode == dangerStatus.ReallyMinor) && topDanger == null && curDesirability == 0f)
		{
			bool dangerVisible = true;
			if ((bool)danger.agent && (danger.agent.invisible || danger.agent.ghost))
			{
				dangerVisible = false;
			}
			if (dangerVisible)
			{
				topDanger = danger;
			}
			return;
		}
		// Other dangers overwrite topDanger, so the last qualifying one assessed wins. Prison and
		// Haunting dangers do so only while curDesirability is still 0.
		if (danger.dangerTypeCode != dangerStatus.Minor && danger.dangerTypeCode != dangerStatus.ReallyMinor && ((danger.dangerTypeCode != dangerStatus.Prison && danger.dangerTypeCode != dangerStatus.Haunting) || curDesirability == 0f))
		{
			topDanger = danger;
		}
	}
}

/*
 * Makes a hole in the playfield that swallows agents and items. Awake registers it in the game
 * controller's hole list, unless its name marks a level-edge collider. ObjectHoleAppear is reached
 * from Start, when a hole type is already set, or from the network actions in ObjectAction; it
 * shows the sprite, resizes the colliders, spawns a Hole danger and marks the pathfinding graph.
 * The trigger callbacks send each overlapping object to EnterRange or ExitRange. EnterRange either
 * pushes an ordinary NPC back or strips a falling agent of control, effects and weapons and passes
 * it to the agent's AgentFell coroutine.
 */
using System.Collections;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public class Hole : PlayfieldObject
{
	public TileInfo tileInfo;

	public PlayfieldObject playfieldObject;

	public int agentsInHole;

	public BoxCollider2D noWalkZone;

	public BoxCollider2D boxCollider;

	public bool holeJustOpened;

	public bool smallHole;

	public Vector3 holePos;

	public TrapDoor trapDoor;

	public ObjectMultHole objectMultHole;

	/// <summary>
	/// The hole type lives on the ObjectMultHole component, so reading or writing it needs that
	/// component; the setter writes its networked property.
	/// </summary>
	public string objectHoleType
	{
		get
		{
			return objectMultHole.objectHoleType;
		}
		set
		{
			objectMultHole.NetworkobjectHoleType = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		isHole = true;
		holePos = base.transform.position;
		boxCollider = GetComponent<BoxCollider2D>();
		objectMultHole = GetComponent<ObjectMultHole>();
		// If there is no HoleNoWalkZone child, Find returns null and GetComponent throws; the
		// empty catch drops that and leaves noWalkZone unset.
		try
		{
			noWalkZone = base.transform.Find("HoleNoWalkZone").GetComponent<BoxCollider2D>();
		}
		catch
		{
		}
		// Level-edge holes survive the end of the level and are kept out of gc.holeList.
		if (base.name.Contains("EdgeCollider"))
		{
			dontDestroyOnLevelEnd = true;
		}
		else
		{
			gc.holeList.Add(this);
		}
	}

	private void Start()
	{
		originalLocation = tr.position;
		curPosition = tr.position;
		tileInfo = gc.scriptObject.GetComponent<TileInfo>();
		if (gc.multiplayerMode)
		{
			try
			{
				objectNetID = GetComponent<NetworkIdentity>().netId;
			}
			catch
			{
			}
		}
		// A hole type that is already set when Start runs makes the hole appear at once; any
		// exception from that is dropped.
		try
		{
			if (objectHoleType != "" && objectHoleType != null)
			{
				ObjectHoleAppear(objectHoleType);
			}
		}
		catch
		{
		}
		// The position is read again because the object may have moved between Awake and Start.
		holePos = base.transform.position;
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// A set noMoreObjectActions skips only this one action, because the flag is cleared
		// afterwards in every case.
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
			case "ObjectHoleAppearWell":
				ObjectHoleAppear("Well");
				break;
			case "ObjectHoleAppearManhole":
				ObjectHoleAppear("Manhole");
				break;
			}
		}
		noMoreObjectActions = false;
	}

	public void ObjectHoleAppear(string holeType)
	{
		StartCoroutine(ObjectHoleAppear2(holeType));
	}

	private IEnumerator ObjectHoleAppear2(string holeType)
	{
		// Clients wait until loadCompleteEarly before showing the hole; the server goes ahead at
		// once.
		if (!gc.serverPlayer)
		{
			while (!gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		gameObject.SetActive(true);
		if (holeType == "Well")
		{
			spr.SetSprite("WellHole");
			smallHole = true;
			// A well uses a 1.12 by 1.12 no-walk zone and a 0.32 by 0.16 trigger, moved 0.08 down.
			noWalkZone.size = new Vector2(1.12f, 1.12f);
			noWalkZone.GetComponent<MeshRenderer>().enabled = true;
			noWalkZone.transform.localPosition = new Vector3(0f, 0f, 1f);
			GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.08f);
			GetComponent<BoxCollider2D>().size = new Vector2(0.32f, 0.16f);
		}
		else if (holeType == "Manhole")
		{
			// In a WarZone level the dug sprite follows levelTheme 0 to 4; any other theme leaves
			// the sprite as it is.
			if (gc.levelFeeling == "WarZone")
			{
				if (gc.levelTheme == 0)
				{
					spr.SetSprite("HoleDug1");
				}
				else if (gc.levelTheme == 1)
				{
					spr.SetSprite("HoleDug2");
				}
				else if (gc.levelTheme == 2)
				{
					spr.SetSprite("HoleDug3");
				}
				else if (gc.levelTheme == 3)
				{
					spr.SetSprite("HoleDug4");
				}
				else if (gc.levelTheme == 4)
				{
					spr.SetSprite("HoleDug5");
				}
			}
			else
			{
				spr.SetSprite("ManholeHole");
			}
			smallHole = true;
			noWalkZone.size = new Vector2(1.12f, 1.12f);
			noWalkZone.GetComponent<MeshRenderer>().enabled = true;
			noWalkZone.transform.localPosition = new Vector3(0f, 0f, 1f);
			GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
			GetComponent<BoxCollider2D>().size = new Vector2(0.32f, 0.16f);
			// The trigger is turned off for 0.1 seconds and then back on, which restarts its
			// contacts so objects already on the spot get fresh trigger callbacks.
			GetComponent<BoxCollider2D>().enabled = false;
			yield return new WaitForSeconds(0.1f);
			GetComponent<BoxCollider2D>().enabled = true;
		}
		// After SpawnDanger, the danger's type and size fields are set here to the same values.
		gc.spawnerMain.SpawnDanger(this, "Hole", "HoleSize");
		danger.playfieldObject = this;
		danger.dangerType = "Hole";
		danger.dangerTypeCode = dangerStatus.Hole;
		danger.dangerSize = "HoleSize";
		danger.dangerSizeCode = dangerSizeType.HoleSize;
		// Tags the area under the no-walk zone as 1 in the pathfinding graph.
		noWalkZone.GetComponent<GraphUpdateScene>().setTag = 1;
		noWalkZone.GetComponent<GraphUpdateScene>().Apply();
		// Starts the 0.1 second window in which EnterRange lets even calm NPCs fall.
		StartCoroutine(HoleJustOpened());
		graphUpdateScene.Apply();
		ChangePathing();
		// The type is stored last, through ObjectMultHole.
		objectHoleType = holeType;
	}

	/// <summary>
	/// Only agents whose pathing is 1 are told to compute a new path.
	/// </summary>
	public void ChangePathing()
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			if (gc.agentList[i].pathing == 1)
			{
				gc.agentList[i].pathfindingAI.rePath = true;
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		EnterRange(other.gameObject);
	}

	/// <summary>
	/// Called on every physics step of overlap, so an agent that was pushed back or an item moving
	/// too fast is checked again until it leaves.
	/// </summary>
	private void OnTriggerStay2D(Collider2D other)
	{
		EnterRange(other.gameObject);
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		ExitRange(other.gameObject);
	}

	public void EnterRange(GameObject myObject)
	{
		if (!gc.loadComplete)
		{
			return;
		}
		if (myObject.CompareTag("Agent"))
		{
			Agent agent = myObject.GetComponent<Agent>();
			// In multiplayer the server handles NPCs and its own local players, and a client
			// handles only its local agents.
			if (gc.multiplayerMode && ((gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer) || (!gc.serverPlayer && !agent.localPlayer)))
			{
				return;
			}
			// An NPC that is not bounced, dead, stunned, mind-controlled, paralyzed or
			// electrocuted is blocked, not swallowed, except during the holeJustOpened window.
			if (agent.isPlayer == 0 && !agent.bouncy && !agent.dead && !agent.frozen && !agent.dizzy && !agent.oma.mindControlled && !agent.statusEffects.hasStatusEffect("Paralyzed") && !agent.electrocuted && !holeJustOpened)
			{
				Vector3 position = agent.tr.position;
				// The position is read once before the four checks, and each check can reset one
				// axis. Example: with a trigger 0.32 wide, an agent above the centre whose x lies
				// within holePos.x ± 0.08 gets its previous y back.
				if (position.y > holePos.y && position.x > holePos.x - boxCollider.size.x / 2f + 0.08f && position.x < holePos.x + boxCollider.size.x / 2f - 0.08f)
				{
					agent.tr.position = new Vector3(position.x, agent.previousPositionTick.y, position.z);
				}
				if (position.y < holePos.y && position.x > holePos.x - boxCollider.size.x / 2f + 0.08f && position.x < holePos.x + boxCollider.size.x / 2f - 0.08f)
				{
					agent.tr.position = new Vector3(position.x, agent.previousPositionTick.y, position.z);
				}
				if (position.x > holePos.x && position.y > holePos.y - boxCollider.size.y / 2f + 0.08f && position.y < holePos.y + boxCollider.size.y / 2f - 0.08f)
				{
					agent.tr.position = new Vector3(agent.previousPositionTick.x, position.y, position.z);
				}
				if (position.x < holePos.x && position.y > holePos.y - boxCollider.size.y / 2f + 0.08f && position.y < holePos.y + boxCollider.size.y / 2f - 0.08f)
				{
					agent.tr.position = new Vector3(agent.previousPositionTick.x, position.y, position.z);
				}
				return;
			}
			// The agent is marked as over the hole before the exemptions below, so a fast bouncing
			// agent, a ghost, an agent that has already fallen, a jumping agent or an enlarged
			// agent over a small hole stays marked without falling.
			agent.SetOverHole(true);
			if ((agent.rb.velocity.magnitude >= 8f && agent.bouncy) || agent.ghost || agent.FellInHole() || agent.jumped || (agent.agentSpriteTransform.localScale.x > 1f && smallHole))
			{
				return;
			}
			if (agent.isPlayer > 0 && agent.localPlayer)
			{
				agent.mainGUI.HideEverything();
				agent.mainGUI.invInterface.HideTarget();
				agent.worldSpaceGUI.HideEverything();
				agent.mainGUI.invInterface.HideDraggedItem();
			}
			// The AI is stopped for NPCs and for out-of-control players; goals are cleared only on
			// the server.
			if (!agent.dead && (agent.isPlayer == 0 || agent.outOfControl))
			{
				agent.pathing = 0;
				agent.movement.PathStop();
				agent.SetBrainActive(isActive: false);
				agent.brainUpdate.slowAIWait = 0;
				if (agent.brain.Goals.Count > 0)
				{
					agent.brain.RemoveAllSubgoals(agent.brain.Goals[0]);
				}
				if (agent.brain.Goals.Count > 0)
				{
					agent.brain.Goals[0].Terminate();
				}
				if (gc.serverPlayer)
				{
					agent.brain.Goals.Clear();
				}
				agent.inCombat = false;
				agent.inFleeCombat = false;
			}
			agent.statusEffects.RemoveStatusEffect("Frozen");
			agent.statusEffects.RemoveStatusEffect("Dizzy");
			agent.statusEffects.RemoveStatusEffect("DizzyB");
			agent.statusEffects.RemoveStatusEffect("Electrocuted");
			// Counts falls; nothing in this class ever lowers the count.
			agentsInHole++;
			gc.audioHandler.Play(agent, "FallInHole");
			Debug.Log("Fell In Hole: " + agent);
			agent.Say("");
			agent.fellInHole = true;
			agent.fellInHoleLocal = true;
			if (agent.dead)
			{
				agent.fellInHoleWhileDead = true;
			}
			agent.UnTrip();
			agent.UnJump();
			if (agent.isPlayer > 0 && agent.localPlayer)
			{
				gc.playerControl.SetCantPressGameplayButtons("FellInHole", 0, agent.isPlayer - 1);
				agent.mainGUI.invInterface.HideTarget();
			}
			// The following steps take the falling agent out of play: the collider is off, bullets
			// and melee pass through, and it counts as fake dead.
			agent.agentHitboxScript.wholeBodyMode = 0;
			agent.movement.SetPhysics("Normal");
			agent.GetComponent<CircleCollider2D>().enabled = false;
			agent.statusEffects.Disappear();
			agent.GetComponent<Rigidbody2D>().isKinematic = false;
			if (agent.isPlayer != 0 && agent.localPlayer)
			{
				agent.mainGUI.invInterface.PutDraggedItemBack();
			}
			gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
			if ((gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode) && agent.isPlayer > 0 && agent.playerIdentifier != null)
			{
				agent.playerIdentifier.SetActive(value: false);
			}
			agent.justDied = true;
			agent.justDied2 = true;
			agent.statusEffects.StartCoroutine(agent.statusEffects.JustDiedChange());
			agent.gun.gunContainerTr.transform.Find("GunContainer2").transform.localPosition = Vector3.zero;
			if (agent.gun.visibleGun != null)
			{
				agent.gun.HideGun();
			}
			agent.statusEffects.ExitBox(emerge: false);
			agent.statusEffects.RemoveInvisibleLimited();
			agent.melee.meleeHitbox.SetDisabled();
			agent.bulletsCanPass = true;
			agent.meleeCanPass = true;
			agent.fakeDead = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentSpriteTransform.gameObject.SetActive(value: true);
			agent.relationships.StopAgentsUnderMindControl();
			agent.relationships.StopMindControl();
			if (agent.fire != null)
			{
				agent.fire.DestroyMe();
			}
			agent.objectMult.FellInHole();
			// Stops the looping sounds of any spraying or firing weapon the agent may have been
			// using.
			gc.audioHandler.Fade(agent, "FlamethrowerFire");
			gc.audioHandler.Fade(agent, "FlamethrowerLoop");
			gc.audioHandler.Fade(agent, "GhostGibberFire");
			gc.audioHandler.Fade(agent, "GhostGibberLoop");
			gc.audioHandler.Fade(agent, "LeafBlowerFire");
			gc.audioHandler.Fade(agent, "LeafBlowerLoop");
			gc.audioHandler.Fade(agent, "FireExtinguisherFire");
			gc.audioHandler.Fade(agent, "FireExtinguisherLoop");
			gc.audioHandler.Fade(agent, "WaterCannonFire");
			gc.audioHandler.Fade(agent, "WaterCannonLoop");
			gc.audioHandler.Fade(agent, "ResearchGunFire");
			gc.audioHandler.Fade(agent, "ResearchGunLoop");
			// Only the first matching branch applies. A small hole snaps the agent 0.28 below its
			// centre and stops it. Otherwise the agent is pushed inward from the side it is on:
			// 250 from above, 20 from below and 50 from either side, each scaled by the sprite's x
			// scale.
			Vector2 zero = new Vector2(0f, 0f);
			if (smallHole)
			{
				agent.tr.position = new Vector2(tr.position.x, tr.position.y - 0.28f);
				agent.rb.velocity = Vector2.zero;
			}
			else if (agent.tr.position.y > tr.position.y + (GetComponent<BoxCollider2D>().size.y / 2f - 0.16f))
			{
				zero -= Vector2.up;
				agent.rb.AddForce(zero.normalized * 250f * agent.agentSpriteTransform.localScale.x);
			}
			else if (agent.tr.position.y < tr.position.y - (GetComponent<BoxCollider2D>().size.y / 2f - 0.16f))
			{
				zero += Vector2.up;
				agent.rb.AddForce(zero.normalized * 20f * agent.agentSpriteTransform.localScale.x);
			}
			else if (agent.tr.position.x > tr.position.x + (GetComponent<BoxCollider2D>().size.x / 2f - 0.16f))
			{
				zero -= Vector2.right;
				agent.rb.AddForce(zero.normalized * 50f * agent.agentSpriteTransform.localScale.x);
			}
			else if (agent.tr.position.x < tr.position.x - (GetComponent<BoxCollider2D>().size.x / 2f - 0.16f))
			{
				zero += Vector2.right;
				agent.rb.AddForce(zero.normalized * 50f * agent.agentSpriteTransform.localScale.x);
			}
			// Falling off a level edge unlocks an extra for the local player.
			if (base.name.Contains("EdgeCollider") && agent.isPlayer != 0 && agent.localPlayer)
			{
				gc.unlocks.DoUnlockEarly("FallOffLevelEdge", "Extra");
			}
			agent.StartCoroutine(agent.AgentFell(this, trapDoor));
		}
		else if (myObject.CompareTag("Item"))
		{
			Item item = myObject.GetComponent<Item>();
			// Items are handled only in single player or on the server. Items with hasItemObject
			// fall at speeds up to 8, others only at 4 or less; faster items stay over the hole
			// and are checked again on later steps.
			if (!gc.multiplayerMode || gc.serverPlayer)
			{
				item.overHole = true;
				if (!item.fellInHole)
				{
					if (item.hasItemObject && item.rb.velocity.magnitude <= 8f)
					{
						item.FallInHole(this);
					}
					if (item.rb.velocity.magnitude <= 4f)
					{
						item.FallInHole(this);
					}
				}
			}
		}
	}

	public void ExitRange(GameObject myObject)
	{
		if (myObject.CompareTag("Agent"))
		{
			Agent agent = myObject.GetComponent<Agent>();
			// An agent that fell stays marked over the hole.
			if (agent.FellInHole())
			{
				return;
			}
			agent.SetOverHole(false);
			// The prisoner value is taken again from the tile the agent leaves onto, and an opened
			// prison gives 0.
			TileData tileData = gc.tileInfo.GetTileData(agent.tr.position);
			if (!tileData.prisonOpened)
			{
				agent.prisoner = tileData.prison;
			}
			else
			{
				agent.prisoner = 0;
			}
		}
		else
		{
			if (!myObject.CompareTag("Item"))
			{
				return;
			}
			Item item = myObject.GetComponent<Item>();
			// An item that has fallen stays marked as over the hole.
			if (!item.fellInHole)
			{
				item.overHole = false;
			}
		}
	}

	/// <summary>
	/// Keeps holeJustOpened true for 0.1 seconds after the hole appears.
	/// </summary>
	public IEnumerator HoleJustOpened()
	{
		holeJustOpened = true;
		yield return new WaitForSeconds(0.1f);
		holeJustOpened = false;
	}
}

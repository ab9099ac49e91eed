/*
 * A floor trap that, when triggered or told to by the server, opens a hole below itself, marks it
 * as a Hole danger, and tags its no-walk zone so pathfinding avoids it. It closes again after more
 * than 2.5 seconds open with no agent inside. Start spawns the hole hidden, OpenTrapDoor shows it,
 * and CloseTrapDoor hides it and removes the danger; both make every pathing agent repath. The
 * server opens it and broadcasts DoOnClients, while a client stepping on it opens locally and
 * sends the command to the server.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public class TrapDoor : ObjectReal
{
	public Hole hole;
	public bool opened;
	/// <summary>
	/// Seconds since the last opening; it is reset on each open.
	/// </summary>
	public float openTime;
	public SwitchFloor switchFloor;

	public void SetVars()
	{
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noInterest = true;
		mouseable = false;
		damageAccumulates = false;
		noShadow = true;
		hackable = true;
		fireProof = true;
		colliderSize = "Huge";
		noLight = true;
		needsObjectCollideStay = true;
		hasUpdate = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		hole = null;
		opened = false;
		openTime = 0f;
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
		Vector3 holePos = tr.position;
		holePos = new Vector3(tr.position.x, tr.position.y - 0.24f, tr.position.z);
		// The hole is spawned 0.24 below at scale 1.5, with a visible 1.12 square no-walk zone at
		// local z 1, and it stays inactive until opened.
		hole = gc.spawnerMain.SpawnHole(this, holePos, new Vector3(1.5f, 1.5f, 1f), Quaternion.identity, false, false);
		hole.noWalkZone.size = new Vector2(1.12f, 1.12f);
		hole.noWalkZone.GetComponent<MeshRenderer>().enabled = true;
		hole.noWalkZone.transform.localPosition = new Vector3(0f, 0f, 1f);
		hole.gameObject.SetActive(false);
		hole.trapDoor = this;
	}

	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);

		OpenTrapDoor(false, true, true);
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!isBroken() && !tempNoOperating)
		{
			HackObject(agent);
		}
	}

	/// <summary>
	/// Each frame an agent is on the trap door, open or closed, it is flagged as over a hole;
	/// ObjectExit clears the flag unless the agent fell in.
	/// </summary>
	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;
			agent.overHole = true;
		}
	}

	public override void ObjectExit(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;
			if (!agent.FellInHole())
			{
				agent.SetOverHole(false);
			}
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		buttons.Add("OpenTrapDoor");
	}

	/// <summary>
	/// Buttons are shown again only when the agent was interacting from afar.
	/// </summary>
	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void PressedButton(string buttonText)
    {
		base.PressedButton(buttonText);
		if (buttonText == "OpenTrapDoor")
		{
			OpenTrapDoor(false, false, true);
			StopInteraction();
		}
		else
			StopInteraction();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			if (myAction == "OpenTrapDoor")
            {
				if (extraString == "DoOnClients")
				{
					OpenTrapDoor(true, false, false);
				}
				else
				{
					OpenTrapDoor(false, false, false);
				}
            }
		}
		noMoreObjectActions = false;
	}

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

	/// <summary>
	/// Opens only while closed; on a client it needs doOnClients from the server or justTriggered
	/// from a trap, so a client's button press does nothing here. When the server echoes
	/// DoOnClients back to the client that sent the command, the opened check makes it a no-op.
	/// </summary>
	public void OpenTrapDoor(bool doOnClients, bool justTriggered, bool canSendCmd)
	{
		if (!opened && (gc.serverPlayer || doOnClients || justTriggered))
		{
			openTime = 0f;
			opened = true;
			hackable = false;
			hole.gameObject.SetActive(true);
			gc.spawnerMain.SpawnDanger(hole, "Hole", "HoleSize");
			gc.audioHandler.Play(this, "TrapDoorClose");
			try { gc.spawnerMain.SpawnParticleEffect("WallDestroyed", transform.position, 0f).transform.localScale = new Vector3(5f, 5f, 5f); }
			catch { Debug.LogError("OpenTrapDoor ParticleEffect Error: " + this); }
			hole.danger.playfieldObject = hole;
			hole.danger.dangerType = "Hole";
			hole.danger.dangerTypeCode = dangerStatus.Hole;
			hole.danger.dangerSize = "HoleSize";
			hole.danger.dangerSizeCode = dangerSizeType.HoleSize;
			// Tag 1 on open and 0 on close switch the zone for pathfinding, and Apply pushes each
			// change to the graph.
			hole.noWalkZone.GetComponent<GraphUpdateScene>().setTag = 1;
			hole.noWalkZone.GetComponent<GraphUpdateScene>().Apply();
			hole.StartCoroutine(hole.HoleJustOpened());
			graphUpdateScene.Apply();
			ChangePathing();
			if (gc.serverPlayer)
			{
				gc.playerAgent.objectMult.ObjectAction(objectNetID, "OpenTrapDoor", "DoOnClients");
			}
			else if (canSendCmd)
			{
				gc.playerAgent.objectMult.ObjectAction(objectNetID, "OpenTrapDoor");
			}
		}
	}

	public void CloseTrapDoor()
	{
		opened = false;
		hackable = true;
		// The penalty is zeroed and tile penalties are refreshed before the danger is destroyed.
		hole.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
		hole.danger.GetComponent<GraphUpdateScene>().Apply();
		gc.tileInfo.RefreshPenalties(hole.danger.tr.position);
		hole.danger.DestroyMe(false);
		hole.gameObject.SetActive(false);
		gc.audioHandler.Play(this, "OperateTrapDoor");
		hole.noWalkZone.GetComponent<GraphUpdateScene>().setTag = 0;
		hole.noWalkZone.GetComponent<GraphUpdateScene>().Apply();
		graphUpdateScene.Apply();
		ChangePathing();
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
	}

	public override void ObjectUpdate()
	{
		if (opened)
		{
			openTime += Time.deltaTime;
			// The door stays open past 2.5 seconds while any agent is in the hole, and closes on
			// the first frame both conditions hold.
			if (openTime > 2.5f && hole.agentsInHole == 0)
			{
				CloseTrapDoor();
			}
		}
	}
}

using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Pushes agents and items along its direction while it is functional, and animates its tread by
/// cycling eight sprite layers. Start registers the belt in gc.conveyorBeltList, picks a direction
/// vector and sprite frames from the direction string, and builds the renderer list that
/// FixedUpdate steps through. The trigger callbacks track what is on the belt through EnterRange
/// and ExitRange and mark it as over a hole. They also apply force on every physics step while an
/// object overlaps. TurnOff stops both the pushing and the animation.
/// </summary>
public class ConveyorBelt : PlayfieldObject
{
	/// <summary>
	/// EnterRange fills this list and ExitRange empties it. The pushing in OnTriggerStay2D does not
	/// consult either list.
	/// </summary>
	public List<Agent> agentsOnBelt = new List<Agent>();

	public List<Item> itemsOnBelt = new List<Item>();

	public List<Agent> removeAgentList = new List<Agent>();

	public List<Item> removeItemList = new List<Item>();

	public TileInfo tileInfo;

	public PlayfieldObject playfieldObject;

	public int agentsInHole;

	public BoxCollider2D noWalkZone;

	public string direction;

	public float beltSpeed;

	public Vector2 moveDir;

	public Vector2 myForce;

	public bool reverseDir;

	public float minX;

	public float maxX;

	public float minY;

	public float maxY;

	public tk2dSpriteCollectionData conveyorBeltSprites;

	public tk2dSpriteCollectionData conveyorBeltMallSprites;

	/// <summary>
	/// Seconds since the last frame step. FixedUpdate advances myFrame (0 to 7) once this passes
	/// 0.05.
	/// </summary>
	public float animTimer;

	public int myFrame;

	/// <summary>
	/// Holds eight renderers per image in child order, so layer k of image j sits at j * 8 + k.
	/// </summary>
	public List<MeshRenderer> meshRendererList = new List<MeshRenderer>();

	public List<GameObject> imageList = new List<GameObject>();

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
		// Registering first lets belts that start later in the same chunk see this one.
		gc.conveyorBeltList.Add(this);
		tileInfo = gc.scriptObject.GetComponent<TileInfo>();
		objectName = "ConveyorBelt";
		beltSpeed = 4f;
		tk2dSpriteCollectionData currentConveyorBeltSprites = (startingChunkRealDescription == "Mall") ? conveyorBeltMallSprites : conveyorBeltSprites;
		base.GetComponent<ObjectMultGeneric>().functional = true;
		bool atStart = true;
		// Only the first belt of a chunk to run Start finds no other belt with the same
		// startingChunk. So one ambient sound plays per chunk rather than one per belt.
		for (int i = 0; i < gc.conveyorBeltList.Count; i++)
		{
			if (gc.conveyorBeltList[i] != this && gc.conveyorBeltList[i].startingChunk == startingChunk)
			{
				atStart = false;
			}
		}
		if (atStart)
		{
			// Mall belts use the escalator ambience; all others use the conveyor sound.
			if (startingChunkRealDescription != "Mall")
			{
				ambientAudio = "ConveyorBelt";
				specialCaseAmbient = true;
				StartCoroutine(WaitToStartAmbientAudio());
			}
			else
			{
				currentConveyorBeltSprites = conveyorBeltMallSprites;
				ambientAudio = "EscalatorAmbience";
				specialCaseAmbient = true;
				StartCoroutine(WaitToStartAmbientAudio());
			}
		}
		// S and E set reverseDir so the tread animation runs backwards. A string outside N, S, E
		// and W leaves moveDir as it was.
		switch (direction)
		{
		case "N":
			moveDir = Vector2.up.normalized;
			break;
		case "S":
			moveDir = Vector2.down.normalized;
			reverseDir = true;
			break;
		case "E":
			moveDir = Vector2.right.normalized;
			reverseDir = true;
			break;
		case "W":
			moveDir = Vector2.left.normalized;
			break;
		}
		// At speed 4, a north belt pushes with (0, 4) on each physics step.
		myForce = moveDir * beltSpeed;
		// Each image needs at least eight children. Horizontal belts use sprite ids 8 to 15 and
		// vertical ones use 0 to 7.
		for (int o = 0; o < imageList.Count; o++)
		{
			meshRendererList.Add(imageList[o].transform.GetChild(0).GetComponent<MeshRenderer>());
			meshRendererList.Add(imageList[o].transform.GetChild(1).GetComponent<MeshRenderer>());
			meshRendererList.Add(imageList[o].transform.GetChild(2).GetComponent<MeshRenderer>());
			meshRendererList.Add(imageList[o].transform.GetChild(3).GetComponent<MeshRenderer>());
			meshRendererList.Add(imageList[o].transform.GetChild(4).GetComponent<MeshRenderer>());
			meshRendererList.Add(imageList[o].transform.GetChild(5).GetComponent<MeshRenderer>());
			meshRendererList.Add(imageList[o].transform.GetChild(6).GetComponent<MeshRenderer>());
			meshRendererList.Add(imageList[o].transform.GetChild(7).GetComponent<MeshRenderer>());
			if (direction == "E" || direction == "W")
			{
				imageList[o].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 8);
				imageList[o].transform.GetChild(1).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 9);
				imageList[o].transform.GetChild(2).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 10);
				imageList[o].transform.GetChild(3).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 11);
				imageList[o].transform.GetChild(4).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 12);
				imageList[o].transform.GetChild(5).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 13);
				imageList[o].transform.GetChild(6).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 14);
				imageList[o].transform.GetChild(7).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 15);
			}
			else
			{
				imageList[o].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 0);
				imageList[o].transform.GetChild(1).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 1);
				imageList[o].transform.GetChild(2).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 2);
				imageList[o].transform.GetChild(3).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 3);
				imageList[o].transform.GetChild(4).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 4);
				imageList[o].transform.GetChild(5).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 5);
				imageList[o].transform.GetChild(6).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 6);
				imageList[o].transform.GetChild(7).GetComponent<tk2dSprite>().SetSprite(currentConveyorBeltSprites, 7);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		EnterRange(other.gameObject);
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		// Runs on every physics step for each overlapping collider, so force accumulates for as
		// long as an object stays on the belt. Objects with other tags are ignored.
		if (!functional)
		{
			return;
		}
		if (other.CompareTag("Item"))
		{
			ItemMove(other.GetComponent<Item>());
		}
		else if (other.CompareTag("Agent"))
		{
			AgentMove(other.GetComponent<Agent>());
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		ExitRange(other.gameObject);
	}

	public void EnterRange(GameObject myObject)
	{
		// Contacts made while the level is still loading are ignored, so nothing is marked as over
		// a hole then.
		if (!gc.loadComplete)
		{
			return;
		}
		if (myObject.CompareTag("Item"))
		{
			Item myItem = myObject.GetComponent<Item>();
			// In multiplayer only the server tracks items; clients leave them alone.
			if (gc.multiplayerMode && !gc.serverPlayer)
			{
				return;
			}
			myItem.overHole = true;
			itemsOnBelt.Add(myItem);
		}
		else if (myObject.CompareTag("Agent"))
		{
			Agent myAgent = myObject.GetComponent<Agent>();
			// The server skips player agents that are not its local player, and a client handles
			// only its own local player.
			if (gc.multiplayerMode)
			{
				if (gc.serverPlayer && myAgent.isPlayer != 0 && !myAgent.localPlayer)
				{
					return;
				}
				if (!gc.serverPlayer && !myAgent.localPlayer)
				{
					return;
				}
			}
			myAgent.SetOverHole(isOver: true);
			agentsOnBelt.Add(myAgent);
		}
	}

	public void ExitRange(GameObject myObject)
	{
		// Removal and clearing overHole run on every peer. Only the server or a single-player game
		// adds the exit push.
		if (myObject.CompareTag("Item"))
		{
			Item myItem = myObject.GetComponent<Item>();
			itemsOnBelt.Remove(myItem);
			myItem.overHole = false;
			if (gc.multiplayerMode && !gc.serverPlayer)
			{
				return;
			}
			Vector2 exitForce = new Vector2(0f, 0f);
			switch (direction)
			{
			case "N":
				exitForce = Vector2.up;
				break;
			case "S":
				exitForce = Vector2.down;
				break;
			case "E":
				exitForce = Vector2.right;
				break;
			case "W":
				exitForce = Vector2.left;
				break;
			}
			// Applies a one-off push of 4 × 24 = 96 along the belt direction, whichever side the
			// item left by. An unlisted direction keeps the push at zero.
			myItem.rb.AddForce(exitForce.normalized * beltSpeed * 24f);
		}
		else if (myObject.CompareTag("Agent"))
		{
			Agent myAgent = myObject.GetComponent<Agent>();
			agentsOnBelt.Remove(myAgent);
			myAgent.SetOverHole(isOver: false);
			// Clears the temporary run that AgentMove switches on at every step.
			myAgent.SetTempRun(isOn: false);
		}
	}

	public void AgentMove(Agent myAgent)
	{
		myAgent.rb.AddForce(myForce);
		myAgent.SetTempRun(isOn: true);
	}

	public void ItemMove(Item myItem)
	{
		myItem.rb.AddForce(myForce);
	}

	public void TurnOff()
	{
		// OnTriggerStay2D and FixedUpdate both check this flag, so pushing stops and the animation
		// freezes on its current frame. The tracked lists are not cleared.
		functional = false;
		if (danger != null)
		{
			danger.DestroyMe(noRecycle: true);
		}
		if (noWalkZone != null)
		{
			noWalkZone.enabled = false;
		}
	}

	private void FixedUpdate()
	{
		if (!functional)
		{
			return;
		}
		// Inside FixedUpdate, Time.deltaTime reports the fixed step. At 0.02 s the timer passes
		// 0.05 on the third step, because the reset to 0 drops any excess time.
		animTimer += Time.deltaTime;
		if (animTimer > 0.05f)
		{
			// Forward order hides layer k-1 and shows layer k, wrapping from 7 to 0. The reverse
			// branch walks 7, 6, down to 0 the same way, so one layer per image is switched on at
			// each step.
			if (!reverseDir)
			{
				for (int j = 0; j < imageList.Count; j++)
				{
					switch (myFrame)
					{
					case 0:
						meshRendererList[j * 8].enabled = true;
						meshRendererList[j * 8 + 7].enabled = false;
						break;
					case 1:
						meshRendererList[j * 8].enabled = false;
						meshRendererList[j * 8 + 1].enabled = true;
						break;
					case 2:
						meshRendererList[j * 8 + 1].enabled = false;
						meshRendererList[j * 8 + 2].enabled = true;
						break;
					case 3:
						meshRendererList[j * 8 + 2].enabled = false;
						meshRendererList[j * 8 + 3].enabled = true;
						break;
					case 4:
						meshRendererList[j * 8 + 3].enabled = false;
						meshRendererList[j * 8 + 4].enabled = true;
						break;
					case 5:
						meshRendererList[j * 8 + 4].enabled = false;
						meshRendererList[j * 8 + 5].enabled = true;
						break;
					case 6:
						meshRendererList[j * 8 + 5].enabled = false;
						meshRendererList[j * 8 + 6].enabled = true;
						break;
					case 7:
						meshRendererList[j * 8 + 6].enabled = false;
						meshRendererList[j * 8 + 7].enabled = true;
						break;
					}
				}
			}
			else
			{
				for (int i = 0; i < imageList.Count; i++)
				{
					switch (myFrame)
					{
					case 0:
						meshRendererList[i * 8].enabled = false;
						meshRendererList[i * 8 + 7].enabled = true;
						break;
					case 1:
						meshRendererList[i * 8 + 7].enabled = false;
						meshRendererList[i * 8 + 6].enabled = true;
						break;
					case 2:
						meshRendererList[i * 8 + 6].enabled = false;
						meshRendererList[i * 8 + 5].enabled = true;
						break;
					case 3:
						meshRendererList[i * 8 + 5].enabled = false;
						meshRendererList[i * 8 + 4].enabled = true;
						break;
					case 4:
						meshRendererList[i * 8 + 4].enabled = false;
						meshRendererList[i * 8 + 3].enabled = true;
						break;
					case 5:
						meshRendererList[i * 8 + 3].enabled = false;
						meshRendererList[i * 8 + 2].enabled = true;
						break;
					case 6:
						meshRendererList[i * 8 + 2].enabled = false;
						meshRendererList[i * 8 + 1].enabled = true;
						break;
					case 7:
						meshRendererList[i * 8 + 1].enabled = false;
						meshRendererList[i * 8 + 0].enabled = true;
						break;
					}
				}
			}
			// Wraps back to 0 after 7 so the indices stay within each image's eight layers.
			if (myFrame == 7)
			{
				myFrame = 0;
			}
			else
			{
				myFrame++;
			}
			animTimer = 0f;
		}
	}
}

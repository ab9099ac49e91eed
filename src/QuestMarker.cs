/*
 * Places and maintains a floating quest or point-of-interest marker over a playfield object, along
 * with two small minimap-style images and a text label that it keeps in step with it. Startup is
 * deferred. WaitToStart waits for the player agent and a parent, and clients resolve the server's
 * synced network IDs in ClientWaitToStart, before StartReal caches sprites and colours and begins
 * the seen-check coroutines. After that, LateUpdate runs every frame: it follows the object,
 * redraws quest state through QuestUpdate, and destroys the marker when its object or quest ends.
 * Teardown goes through DestroyMe. In a streaming world, DestroyStreaming resets the marker and
 * its companions and returns them to the controller's pools instead of destroying them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[NetworkSettings(channel = 3, sendInterval = 0.1f)]
public partial class QuestMarker : NetworkBehaviour
{
	public GameController gc;

	public GameResources gr;

	public Transform tr;

	public GameObject go;

	/// <summary>
	/// Server side, this is the quest's index in gc.quests.mainQuestList, set in StartReal. Clients
	/// use it to look up gc.quests.unchangingQuestList. -1 means the marker has no quest.
	/// </summary>
	[SyncVar]
	public int questNum = -1;

	public Quest quest;

	/// <summary>
	/// Once set, this is only ever set back to false by RevertAllVars. Every "|| playerSeen" test
	/// in CheckIfSeen2 keeps it true.
	/// </summary>
	public bool playerSeen;

	/// <summary>
	/// giver, ender and target choose which QuestUpdate branch applies. homeBaseMarkerType and the
	/// two nonQuest flags send the marker down the non-quest paths in LateUpdate instead.
	/// </summary>
	[SyncVar]
	public bool giver;

	[SyncVar]
	public bool ender;

	[SyncVar]
	public bool target;

	[SyncVar]
	public bool nonQuestObject;

	[SyncVar]
	public bool nonQuestAgent;

	[SyncVar]
	public string homeBaseMarkerType;

	public QuestMarkerSmall questMarkerSmall;

	public QuestMarkerSmall questMarkerSmall2;

	public QuestMarkerText questMarkerText;

	public tk2dSprite mySprite;

	public Image smallImage;

	public Image smallImage2;

	public PlayfieldObject myObject;

	/// <summary>
	/// The server writes these network IDs in StartReal so that clients can find the same objects
	/// through ClientScene.FindLocalObject in ClientWaitToStart. Invalid means there is nothing to
	/// find.
	/// </summary>
	[SyncVar]
	public NetworkInstanceId myObjectID;

	public NetworkInstanceId myObjectIDSaved;

	[SyncVar]
	private NetworkInstanceId questMarkerSmallID;

	[SyncVar]
	private NetworkInstanceId questMarkerSmall2ID;

	[SyncVar]
	private NetworkInstanceId questMarkerTextID;

	public NetworkInstanceId objectNetID;

	public bool reallyStarted;

	/// <summary>
	/// When true on a client, startup goes through ClientWaitToStart, and the client-side destroy
	/// checks at the end of LateUpdate are skipped.
	/// </summary>
	[SyncVar]
	public bool controlledByServer;

	/// <summary>
	/// This is the last known position of myObject. A client that has lost myObject holds the
	/// marker here.
	/// </summary>
	public Vector3 objectPos;

	public Animator animator;

	/// <summary>
	/// Tracks the last on-camera state so that LateUpdate only toggles the animator when that state
	/// changes.
	/// </summary>
	public bool previouslyOnCamera;

	public int missionMarker;

	public int missionComplete;

	public int targetSprite;

	public int targetSpriteYellow;

	public int targetSpriteBlue;

	public int targetSpriteMagenta;

	public int targetSpriteOrange;

	public Sprite missionMarkerSmall;

	public Sprite missionCompleteSmall;

	public Sprite targetSmall;

	public Sprite targetSmallYellow;

	public Sprite targetSmallBlue;

	public Sprite targetSmallMagenta;

	public Sprite nonQuestSprite;

	public Sprite nonQuestAgentSprite;

	public Sprite nonQuestObjectSprite;

	/// <summary>
	/// Each of these is built in StartReal with white RGB and a different alpha: 255 for vis, 0 for
	/// invis, 128 for transparent and 96 for transparentMore.
	/// </summary>
	public Color vis;

	public Color invis;

	public Color transparent;

	public Color transparentMore;

	public Color orangeish;

	public Color orange;

	public float visDistance;

	public bool rescuePart2;

	/// <summary>
	/// curQuestStatusCode and the two previous* fields hold what the marker last drew. QuestUpdate
	/// redraws only when one of them differs from the live quest, unless specialQuestCheck is set
	/// or this is a client.
	/// </summary>
	public questStatusType curQuestStatusCode;

	public bool previousPlayerSeen;

	public bool previousDiscovered;

	/// <summary>
	/// Set by the Rescue branch of QuestUpdate. While it is true, the change test always passes, so
	/// the target-to-ender distance is checked again every frame.
	/// </summary>
	public bool specialQuestCheck;

	/// <summary>
	/// Both flags false means the marker is drawn partly transparent rather than fully shown or
	/// hidden.
	/// </summary>
	public bool colorVis;

	public bool colorInvis;

	public bool isHomeBaseMarker;

	public bool hasRogueVision;

	/// <summary>
	/// Caches QuestInvolvementFull for big quest markers. 0 means not computed yet, 2 means full
	/// involvement and 1 means anything else.
	/// </summary>
	public int hasQuestInvolvement;

	public bool isBigQuestMarker;

	/// <summary>
	/// Set by OnDestroy and OnDisable. DestroyStreaming uses it to tell a Unity teardown callback
	/// apart from a direct call.
	/// </summary>
	public bool destroyingOrDisabling;

	public bool isDestroyStreaming;

	public bool destroyingLate;

	public override void PreStartClient()
	{
	}

	private void Awake()
	{
		// The animator stays off until LateUpdate sees the object come on camera. Child 0 must
		// carry the tk2dSprite used for the large marker. The marker is registered in
		// gc.questMarkerList, and OnDestroy removes it.
		gc = GameController.gameController;
		gr = gc.gameResources;
		tr = transform;
		go = base.gameObject;
		animator = GetComponent<Animator>();
		animator.enabled = false;
		mySprite = tr.GetChild(0).GetComponent<tk2dSprite>();
		gc.questMarkerList.Add(this);
		curQuestStatusCode = questStatusType.None;
		if (gc.challenges.Contains("RogueVision"))
		{
			hasRogueVision = true;
		}
	}

	private void Start()
	{
		StartCoroutine(WaitToStart());
	}

	private IEnumerator WaitToStart()
	{
		// Nothing can be placed until a player agent exists. Clients with a server-controlled
		// marker must first resolve the synced IDs.
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		if (!gc.serverPlayer && controlledByServer)
		{
			StartCoroutine(ClientWaitToStart());
		}
		else if (!reallyStarted)
		{
			// The marker has to be parented to its object, because StartReal reads the
			// PlayfieldObject from tr.parent.
			while (tr.parent == null)
			{
				yield return null;
			}
			// In a streaming world, this coroutine only waits for the marker to leave the
			// QuestMarkerNest holder. It calls StartReal only outside streaming.
			if (gc.streamingWorld)
			{
				while (tr.parent.name == "QuestMarkerNest")
				{
					yield return null;
				}
			}
			if (!gc.streamingWorld)
			{
				StartReal();
			}
		}
	}

	/// <summary>
	/// Returns pooled markers to the field defaults before they are reused. Cached components such
	/// as gc, tr, mySprite and animator are kept. Sprites, colours and visDistance are also kept,
	/// and StartReal rebuilds those.
	/// </summary>
	public void RevertAllVars()
	{
		quest = null;
		questNum = -1;
		playerSeen = false;
		giver = false;
		ender = false;
		target = false;
		nonQuestObject = false;
		nonQuestAgent = false;
		homeBaseMarkerType = "";
		questMarkerSmall = null;
		questMarkerSmall2 = null;
		questMarkerText = null;
		smallImage = null;
		smallImage2 = null;
		myObject = null;
		myObjectID = NetworkInstanceId.Invalid;
		myObjectIDSaved = NetworkInstanceId.Invalid;
		questMarkerSmallID = NetworkInstanceId.Invalid;
		questMarkerSmall2ID = NetworkInstanceId.Invalid;
		questMarkerTextID = NetworkInstanceId.Invalid;
		objectNetID = NetworkInstanceId.Invalid;
		reallyStarted = false;
		controlledByServer = false;
		objectPos = Vector3.zero;
		previouslyOnCamera = false;
		rescuePart2 = false;
		curQuestStatusCode = questStatusType.None;
		previousPlayerSeen = false;
		previousDiscovered = false;
		specialQuestCheck = false;
		isHomeBaseMarker = false;
		hasRogueVision = false;
		hasQuestInvolvement = 0;
		isBigQuestMarker = false;
		destroyingOrDisabling = false;
		isDestroyStreaming = false;
		destroyingLate = false;
	}

	private IEnumerator ClientWaitToStart()
	{
		bool foundMyObject = false;
		bool foundQuestMarkerSmall = false;
		bool foundQuestMarkerSmall2 = false;
		bool foundQuestMarkerText = false;
		// An ID left Invalid by the server counts as already found, so the poll loop below never
		// waits on an object that doesn't exist.
		if (myObjectID == NetworkInstanceId.Invalid)
		{
			foundMyObject = true;
		}
		if (questMarkerSmallID == NetworkInstanceId.Invalid)
		{
			foundQuestMarkerSmall = true;
		}
		if (questMarkerSmall2ID == NetworkInstanceId.Invalid)
		{
			foundQuestMarkerSmall2 = true;
		}
		if (questMarkerTextID == NetworkInstanceId.Invalid)
		{
			foundQuestMarkerText = true;
		}
		GameObject tempGO = null;
		// Polls every 0.1 seconds until every valid ID maps to a local object. If one never
		// arrives, the loop keeps polling.
		do
		{
			if (!foundMyObject)
			{
				tempGO = ClientScene.FindLocalObject(myObjectID);
				if (tempGO != null)
				{
					myObject = tempGO.GetComponent<PlayfieldObject>();
					foundMyObject = true;
					// Parents the marker to its object, which StartReal later reads back through
					// tr.parent.
					tr.SetParent(myObject.transform);
				}
			}
			if (!foundQuestMarkerSmall)
			{
				tempGO = ClientScene.FindLocalObject(questMarkerSmallID);
				if (tempGO != null)
				{
					questMarkerSmall = tempGO.GetComponent<QuestMarkerSmall>();
					foundQuestMarkerSmall = true;
					smallImage = questMarkerSmall.GetComponent<Image>();
				}
			}
			if (!foundQuestMarkerSmall2)
			{
				tempGO = ClientScene.FindLocalObject(questMarkerSmall2ID);
				if (tempGO != null)
				{
					questMarkerSmall2 = tempGO.GetComponent<QuestMarkerSmall>();
					foundQuestMarkerSmall2 = true;
					smallImage2 = questMarkerSmall2.GetComponent<Image>();
				}
			}
			if (!foundQuestMarkerText)
			{
				tempGO = ClientScene.FindLocalObject(questMarkerTextID);
				if (tempGO != null)
				{
					questMarkerText = tempGO.GetComponent<QuestMarkerText>();
					foundQuestMarkerText = true;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
		while (!foundMyObject || !foundQuestMarkerSmall || !foundQuestMarkerSmall2 || !foundQuestMarkerText);
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		// The quest list must be fully synced before questNum can be looked up. Otherwise quest
		// could stay null or point at the wrong entry.
		while (!gc.playerAgent.objectMult.gotAllQuests)
		{
			yield return null;
		}
		if (questNum != -1)
		{
			quest = gc.quests.unchangingQuestList[questNum];
		}
		Debug.Log((object)("Created QuestMarker: " + this));
		StartReal();
	}

	public void StartReal()
	{
		// Setting reallyStarted first lets QuestUpdate and LateUpdate begin doing work from the
		// next frame.
		reallyStarted = true;
		myObject = tr.parent.GetComponent<PlayfieldObject>();
		// The height offset grows with the sprite's x scale. For example, at scale 1.0 the term is
		// 1.0/1.6 − 0.625 = 0, so the marker sits 0.85 above the parent. At scale 1.6 it sits 0.85
		// + 0.375 = 1.225 above. z is -6.
		Vector3 position = new Vector3(tr.parent.transform.position.x, tr.parent.transform.position.y + 0.85f + ((myObject.objectSprite.tr.localScale.x / 1.6f) - 0.625f), -6f);
		tr.position = position;
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				objectNetID = GetComponent<NetworkIdentity>().netId;
				// Searches the whole list, so if the quest appeared twice the last index would
				// win. If the quest isn't found, questNum stays as it was.
				if (quest != null)
				{
					for (int i = 0; i < gc.quests.mainQuestList.Count; i++)
					{
						if (gc.quests.mainQuestList[i] == quest)
						{
							questNum = i;
						}
					}
				}
				if (myObject != null)
				{
					myObjectID = myObject.GetComponent<NetworkIdentity>().netId;
				}
				else
				{
					myObjectID = NetworkInstanceId.Invalid;
				}
				if (questMarkerSmall != null)
				{
					questMarkerSmallID = questMarkerSmall.GetComponent<NetworkIdentity>().netId;
				}
				else
				{
					questMarkerSmallID = NetworkInstanceId.Invalid;
				}
				if (questMarkerSmall2 != null)
				{
					questMarkerSmall2ID = questMarkerSmall2.GetComponent<NetworkIdentity>().netId;
				}
				else
				{
					questMarkerSmall2ID = NetworkInstanceId.Invalid;
				}
				if (questMarkerText != null)
				{
					questMarkerTextID = questMarkerText.GetComponent<NetworkIdentity>().netId;
				}
				else
				{
					questMarkerTextID = NetworkInstanceId.Invalid;
				}
			}
			else if (!gc.serverPlayer && myObject != null)
			{
				myObjectIDSaved = myObject.GetComponent<NetworkIdentity>().netId;
			}
		}
		missionMarker = mySprite.GetSpriteIdByName("MissionMarker");
		missionComplete = mySprite.GetSpriteIdByName("MissionCompleteMarker");
		targetSprite = mySprite.GetSpriteIdByName("Arrow");
		targetSpriteYellow = mySprite.GetSpriteIdByName("ArrowYellow");
		targetSpriteBlue = mySprite.GetSpriteIdByName("ArrowBlue");
		targetSpriteMagenta = mySprite.GetSpriteIdByName("ArrowMagenta");
		targetSpriteOrange = mySprite.GetSpriteIdByName("ArrowOrange");
		missionMarkerSmall = gr.minimapImages[4];
		missionCompleteSmall = gr.minimapImages[5];
		targetSmall = gr.minimapImages[6];
		targetSmallYellow = gr.minimapImages[7];
		targetSmallBlue = gr.minimapImages[8];
		targetSmallMagenta = gr.minimapImages[9];
		// A missing objectDic key throws and is swallowed. nonQuestSprite then keeps whatever
		// value it had. An EventTriggerFloor of any other trigger type also leaves it unchanged.
		try
		{
			if (tr.parent.GetComponent<PlayfieldObject>().objectName == "EventTriggerFloor")
			{
				EventTriggerFloor component = tr.parent.GetComponent<EventTriggerFloor>();
				if (component.triggerType == "DeportationCenter")
				{
					nonQuestSprite = gr.objectDic["DeportationCenter"];
				}
				else if (component.triggerType == "ConfiscationCenter")
				{
					nonQuestSprite = gr.objectDic["ConfiscationCenter"];
				}
			}
			else
			{
				nonQuestSprite = gr.objectDic[tr.parent.GetComponent<PlayfieldObject>().objectName];
			}
		}
		catch
		{
		}
		nonQuestAgentSprite = null;
		nonQuestObjectSprite = null;
		vis = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		invis = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
		transparent = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 128);
		transparentMore = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 96);
		orangeish = new Color32(byte.MaxValue, 207, 0, byte.MaxValue);
		orange = new Color32(253, 112, 0, byte.MaxValue);
		// Non-quest markers start hidden. CheckIfSeen2 reveals them once they are seen. smallImage
		// and smallImage2 are dereferenced without a null check here.
		if (nonQuestObject || nonQuestAgent)
		{
			mySprite.color = invis;
			smallImage.color = invis;
			smallImage2.color = invis;
			colorVis = false;
			colorInvis = true;
			if (questMarkerText != null)
			{
				questMarkerText.canvasGroup.alpha = 0f;
			}
		}
		// Any non-empty homeBaseMarkerType turns the marker into a visible yellow arrow with an
		// orange-yellow label, and LateUpdate then skips QuestUpdate.
		if (homeBaseMarkerType != "" && homeBaseMarkerType != null)
		{
			isHomeBaseMarker = true;
			mySprite.SetSprite(targetSpriteYellow);
			mySprite.color = vis;
			colorVis = true;
			colorInvis = false;
			smallImage.sprite = targetSmallYellow;
			smallImage2.sprite = targetSmallYellow;
			questMarkerText.myText.color = orangeish;
		}
		// This is the distance in world units within which CheckIfSeen2 counts the marker as seen.
		if (gc.levelType == "Tutorial")
		{
			visDistance = 11f;
		}
		else
		{
			visDistance = 13.44f;
		}
		StartCoroutine(CheckIfMapFilled());
	}

	private IEnumerator CheckIfMapFilled()
	{
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		// These loops hold off until the real player agent exists and its stats are set up. The
		// placeholder TempPlayerAgent doesn't count, and neither does an agent named "Playerr"
		// unless debugMode is on.
		while (gc.playerAgent.name == "TempPlayerAgent")
		{
			yield return null;
		}
		while (!gc.playerAgent.setupStats || (gc.playerAgent.agentName == "Playerr" && !gc.debugMode))
		{
			yield return null;
		}
		// The MapFilled trait on the local player reveals the marker at once. In co-op or
		// four-player mode, the trait on any player in gc.playerAgentList does the same.
		if (gc.playerAgent.statusEffects.hasTrait("MapFilled"))
		{
			playerSeen = true;
		}
		else if (gc.coopMode || gc.fourPlayerMode)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				if (gc.playerAgentList[i].statusEffects.hasTrait("MapFilled"))
				{
					playerSeen = true;
				}
			}
		}
		CheckIfSeen();
	}

	public void CheckIfSeen()
	{
		StartCoroutine(CheckIfSeen2());
	}

	private IEnumerator CheckIfSeen2()
	{
		// The loop always runs its body at least once, then repeats every 0.1 seconds until
		// playerSeen is true. So a marker already seen through MapFilled still gets its one-time
		// sprite and big-marker setup.
		for (bool firstCheck = false; !playerSeen || !firstCheck; firstCheck = true)
		{
			yield return new WaitForSeconds(0.1f);
			if (!(gc.playerAgent == null))
			{
				bool flag = false;
				// Under RogueVision, a marker with no quest is revealed by
				// myObject.rogueVisionSeen. Distance is not used for it.
				if (hasRogueVision && quest == null)
				{
					if (myObject.rogueVisionSeen || playerSeen)
					{
						flag = true;
					}
				}
				else if (Vector2.Distance(gc.playerAgent.curPosition, tr.position) < visDistance || playerSeen)
				{
					flag = true;
				}
				if (flag)
				{
					playerSeen = true;
					// For the local player, a quest that has a giver is discovered only through
					// its giver's marker. A quest without a giver is discovered by any of its
					// markers.
					if (quest != null)
					{
						if (quest.hasQuestGiver)
						{
							if (giver)
							{
								quest.discovered = true;
							}
						}
						else
						{
							quest.discovered = true;
						}
					}
				}
				// Repeats the sight test for every player in co-op. Here quest.discovered is set
				// whether or not the marker is the giver.
				if (gc.coopMode || gc.fourPlayerMode)
				{
					for (int i = 0; i < gc.playerAgentList.Count; i++)
					{
						bool flag2 = false;
						if (hasRogueVision && quest == null)
						{
							if (myObject.rogueVisionSeen || playerSeen)
							{
								flag2 = true;
							}
						}
						else if (Vector2.Distance(gc.playerAgentList[i].curPosition, tr.position) < visDistance || playerSeen)
						{
							flag2 = true;
						}
						if (flag2)
						{
							playerSeen = true;
							if (quest != null)
							{
								quest.discovered = true;
							}
						}
					}
				}
				bool showBigMark = false;
				if (myObject.showBigQuestMarker)
				{
					showBigMark = true;
				}
				// Big quest objects get the sprite at minimapImages index 15 in smallImage2. The
				// large orange arrow is shown only when myObject.showBigQuestMarker is set.
				if (nonQuestObject && myObject.isBigQuestObject && !myObject.noBigQuestMarker)
				{
					if (myObject.bigQuestMarkerAlwaysSeen)
					{
						playerSeen = true;
					}
					nonQuestObjectSprite = gr.minimapImages[15];
					isBigQuestMarker = true;
					if (showBigMark)
					{
						mySprite.SetSprite(targetSpriteOrange);
						mySprite.color = vis;
						if (questMarkerText != null)
						{
							questMarkerText.myText.color = orange;
						}
					}
					smallImage2.sprite = nonQuestObjectSprite;
					if (hasQuestInvolvement == 0)
					{
						if (myObject.playfieldObjectReal.QuestInvolvementFull())
						{
							hasQuestInvolvement = 2;
						}
						else
						{
							hasQuestInvolvement = 1;
						}
					}
					// Full involvement (2) keeps the object's secondary image hidden. Otherwise
					// the image follows playerSeen.
					if (hasQuestInvolvement == 2)
					{
						smallImage2.color = invis;
					}
					else if (playerSeen)
					{
						smallImage2.color = vis;
					}
					else
					{
						smallImage2.color = invis;
					}
					if (myObject.bigQuestType == "Courier")
					{
						smallImage.sprite = nonQuestObjectSprite;
						smallImage.color = vis;
						questMarkerSmall.myText.text = tr.parent.GetComponent<ObjectReal>().objectRealRealName;
					}
					colorVis = true;
					colorInvis = false;
					questMarkerSmall2.myText.text = tr.parent.GetComponent<ObjectReal>().objectRealRealName;
				}
				else if (playerSeen && nonQuestObject && (!myObject.isBigQuestObject || myObject.noBigQuestMarker))
				{
					smallImage2.sprite = nonQuestSprite;
					smallImage2.color = vis;
					colorVis = true;
					colorInvis = false;
					questMarkerSmall2.myText.text = tr.parent.GetComponent<ObjectReal>().objectRealRealName;
				}
				else if (nonQuestAgent)
				{
					// Big quest agents work like big quest objects. The exception is
					// bigQuestMarkerMustBeDiscovered: an undiscovered marker then shows at alpha
					// 128 instead of being hidden, and with full involvement it is shown only
					// after being seen.
					if (myObject.isBigQuestObject && !myObject.noBigQuestMarker)
					{
						if (myObject.bigQuestMarkerAlwaysSeen && !myObject.bigQuestMarkerMustBeDiscovered)
						{
							playerSeen = true;
						}
						nonQuestAgentSprite = gr.minimapImages[15];
						isBigQuestMarker = true;
						if (showBigMark)
						{
							mySprite.SetSprite(targetSpriteOrange);
							mySprite.color = vis;
							if (questMarkerText != null)
							{
								questMarkerText.myText.color = orange;
							}
						}
						smallImage2.sprite = nonQuestAgentSprite;
						if (hasQuestInvolvement == 0)
						{
							if (myObject.playfieldObjectAgent.QuestInvolvementFull())
							{
								hasQuestInvolvement = 2;
							}
							else
							{
								hasQuestInvolvement = 1;
							}
						}
						if (hasQuestInvolvement == 2)
						{
							if (myObject.bigQuestMarkerMustBeDiscovered)
							{
								if (playerSeen)
								{
									smallImage2.color = vis;
								}
								else
								{
									smallImage2.color = transparent;
								}
							}
							else
							{
								smallImage2.color = invis;
							}
						}
						else if (playerSeen)
						{
							smallImage2.color = vis;
						}
						else if (myObject.bigQuestMarkerMustBeDiscovered)
						{
							smallImage2.color = transparent;
						}
						else
						{
							smallImage2.color = invis;
						}
						// For Courier and Bouncer big quests, the primary image also shows the
						// agent, named with agentRealName. A failed name lookup is ignored.
						if (myObject.bigQuestType == "Courier" || myObject.bigQuestType == "Bouncer")
						{
							smallImage.sprite = nonQuestAgentSprite;
							smallImage.color = vis;
							try
							{
								questMarkerSmall.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
							}
							catch
							{
							}
						}
						colorVis = true;
						colorInvis = false;
						questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
					}
					else if (myObject.objectName == "Robot")
					{
						playerSeen = true;
						nonQuestAgentSprite = gr.minimapImages[14];
						smallImage.sprite = nonQuestAgentSprite;
						smallImage2.sprite = nonQuestAgentSprite;
						smallImage.color = vis;
						smallImage2.color = vis;
						colorVis = true;
						colorInvis = false;
						questMarkerSmall.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
						questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
					}
					else if (myObject.objectName == "Shopkeeper" && playerSeen)
					{
						nonQuestAgentSprite = gr.minimapImages[11];
						smallImage2.sprite = nonQuestAgentSprite;
						smallImage2.color = vis;
						colorVis = true;
						colorInvis = false;
						questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
					}
					else if (myObject.objectName == "Bartender" && playerSeen)
					{
						nonQuestAgentSprite = gr.minimapImages[12];
						smallImage2.sprite = nonQuestAgentSprite;
						smallImage2.color = vis;
						colorVis = true;
						colorInvis = false;
						questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
					}
					else if (myObject.objectName == "DrugDealer" && playerSeen)
					{
						nonQuestAgentSprite = gr.minimapImages[13];
						smallImage2.sprite = nonQuestAgentSprite;
						smallImage2.color = vis;
						colorVis = true;
						colorInvis = false;
						questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
					}
					else if (myObject.objectName == "MechEmpty")
					{
						nonQuestAgentSprite = gr.minimapImages[16];
						smallImage2.sprite = nonQuestAgentSprite;
						smallImage2.color = vis;
						colorVis = true;
						colorInvis = false;
						questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent>().agentRealName;
					}
				}
			}
		}
	}

	/// <summary>
	/// The branches are tested in order and the first match wins. Each one that draws the marker
	/// also stores the status, discovered flag and playerSeen it drew from, which is what the
	/// change test compares against next frame.
	/// </summary>
	public void QuestUpdate()
	{
		if (!reallyStarted)
		{
			return;
		}
		// This branch is not gated by the change test. A target of a not-yet-accepted quest with a
		// giver is shown yellow while gc.quests.questSheet.otherAgent is set, and hidden
		// otherwise.
		if (quest.questStatusCode == questStatusType.None && target && quest.hasQuestGiver)
		{
			if (gc.quests.questSheet.otherAgent != null)
			{
				mySprite.SetSprite(targetSpriteYellow);
				mySprite.color = vis;
				smallImage.sprite = targetSmallYellow;
				smallImage.color = vis;
				smallImage2.sprite = targetSmallYellow;
				smallImage2.color = vis;
				colorVis = true;
				colorInvis = false;
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else
			{
				mySprite.color = invis;
				smallImage.color = invis;
				smallImage2.color = invis;
				colorVis = false;
				colorInvis = true;
				if (questMarkerText != null)
				{
					questMarkerText.canvasGroup.alpha = 0f;
				}
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
		}
		else if (quest.questStatusCode != curQuestStatusCode || previousDiscovered != quest.discovered || previousPlayerSeen != playerSeen || specialQuestCheck || !gc.serverPlayer)
		{
			// A giver shows the mission marker only after it has been seen.
			if (quest.questStatusCode == questStatusType.None && giver && playerSeen)
			{
				mySprite.SetSprite(missionMarker);
				mySprite.color = vis;
				smallImage.sprite = missionMarkerSmall;
				smallImage.color = vis;
				smallImage2.sprite = missionMarkerSmall;
				smallImage2.color = vis;
				colorVis = true;
				colorInvis = false;
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else if (quest.questStatusCode == questStatusType.Completed && ender)
			{
				mySprite.SetSprite(missionComplete);
				mySprite.color = vis;
				smallImage.sprite = missionCompleteSmall;
				smallImage.color = vis;
				smallImage2.sprite = missionCompleteSmall;
				smallImage2.color = vis;
				colorVis = true;
				colorInvis = false;
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else if (quest.questStatusCode == questStatusType.Accepted && quest.questType == "Deliver" && ender)
			{
				mySprite.SetSprite(missionComplete);
				mySprite.color = vis;
				smallImage.sprite = missionCompleteSmall;
				smallImage.color = vis;
				smallImage2.sprite = missionCompleteSmall;
				smallImage2.color = vis;
				colorVis = true;
				colorInvis = false;
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else if (quest.questStatusCode == questStatusType.Accepted && quest.questType == "Escort" && ender)
			{
				mySprite.SetSprite(missionComplete);
				mySprite.color = vis;
				smallImage.sprite = missionCompleteSmall;
				smallImage.color = vis;
				smallImage2.sprite = missionCompleteSmall;
				smallImage2.color = vis;
				colorVis = true;
				colorInvis = false;
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else if (quest.questStatusCode == questStatusType.Accepted && quest.questType == "Rescue" && quest.tookRetrieveTarget && ender)
			{
				specialQuestCheck = true;
				if (Vector2.Distance(quest.questTarget1.transform.position, quest.questEnder.transform.position) < gc.loadLevel.halfChunkSize)
				{
					mySprite.SetSprite(missionComplete);
					mySprite.color = vis;
					smallImage.sprite = missionCompleteSmall;
					smallImage.color = vis;
					smallImage2.sprite = missionCompleteSmall;
					smallImage2.color = vis;
					colorVis = true;
					colorInvis = false;
				}
				else
				{
					mySprite.SetSprite(missionComplete);
					mySprite.color = transparent;
					smallImage.sprite = missionCompleteSmall;
					smallImage.color = transparent;
					smallImage2.sprite = missionCompleteSmall;
					smallImage2.color = transparent;
					colorVis = false;
					colorInvis = false;
				}
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else if (quest.questStatusCode == questStatusType.Accepted && target)
			{
				// The arrow colour follows the quest-sheet slot holding this quest. Slot 0 uses
				// the plain arrow, slot 1 blue, slot 2 magenta, and any other slot yellow.
				if (gc.quests.questSheet.questSlot.Length != 0)
				{
					if (quest == gc.quests.questSheet.questSlot[0].myQuest)
					{
						mySprite.SetSprite(targetSprite);
						smallImage.sprite = targetSmall;
						smallImage2.sprite = targetSmall;
					}
					else if (quest == gc.quests.questSheet.questSlot[1].myQuest)
					{
						mySprite.SetSprite(targetSpriteBlue);
						smallImage.sprite = targetSmallBlue;
						smallImage2.sprite = targetSmallBlue;
						questMarkerText.myText.color = Color.cyan;
					}
					else if (quest == gc.quests.questSheet.questSlot[2].myQuest)
					{
						mySprite.SetSprite(targetSpriteMagenta);
						smallImage.sprite = targetSmallMagenta;
						smallImage2.sprite = targetSmallMagenta;
						questMarkerText.myText.color = Color.magenta;
					}
					else
					{
						mySprite.SetSprite(targetSpriteYellow);
						smallImage.sprite = targetSmallYellow;
						smallImage2.sprite = targetSmallYellow;
						questMarkerText.myText.color = Color.yellow;
					}
					// The target stays at alpha 96 until the quest is discovered. A client needs
					// only playerSeen to show it fully.
					if (quest.discovered || (!gc.serverPlayer && playerSeen))
					{
						mySprite.color = vis;
						smallImage.color = vis;
						smallImage2.color = vis;
						colorVis = true;
						colorInvis = false;
					}
					else
					{
						mySprite.color = transparentMore;
						smallImage.color = transparentMore;
						smallImage2.color = transparentMore;
						colorVis = false;
						colorInvis = false;
					}
					if (questMarkerText != null)
					{
						questMarkerText.canvasGroup.alpha = 1f;
					}
				}
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else if (quest.questStatusCode == questStatusType.Accepted)
			{
				mySprite.SetSprite(missionMarker);
				mySprite.color = transparent;
				smallImage.sprite = missionMarkerSmall;
				smallImage.color = transparent;
				smallImage2.sprite = missionMarkerSmall;
				smallImage2.color = transparent;
				colorVis = false;
				colorInvis = false;
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
			else if (quest.questStatusCode == questStatusType.Failed)
			{
				// When the quest fails, completes (for a target marker) or is done, a still-living
				// agent gets a fresh map marker through SpawnNewMapMarker before this marker is
				// destroyed.
				if (myObject.playfieldObjectType == "Agent" && !((Agent)myObject).dead)
				{
					myObject.SpawnNewMapMarker();
				}
				DestroyMe();
			}
			else if (quest.questStatusCode == questStatusType.Completed && target)
			{
				if (myObject.playfieldObjectType == "Agent" && !((Agent)myObject).dead)
				{
					myObject.SpawnNewMapMarker();
				}
				DestroyMe();
			}
			else if (quest.questStatusCode == questStatusType.Done)
			{
				if (myObject.playfieldObjectType == "Agent" && !((Agent)myObject).dead)
				{
					myObject.SpawnNewMapMarker();
				}
				DestroyMe();
			}
			else
			{
				mySprite.color = invis;
				smallImage.color = invis;
				smallImage2.color = invis;
				colorVis = false;
				colorInvis = true;
				if (questMarkerText != null)
				{
					questMarkerText.canvasGroup.alpha = 0f;
				}
				curQuestStatusCode = quest.questStatusCode;
				previousDiscovered = quest.discovered;
				previousPlayerSeen = playerSeen;
			}
		}
		if (!reallyStarted)
		{
			return;
		}
		if (gc.questNotification.gameIsOver && myObject.playfieldObjectType == "Agent" && ((Agent)myObject).dead)
		{
			DestroyMe();
		}
		// With colorVis true, this condition reduces to: no interaction object, the quest sheet
		// showing a different quest, and a status other than None. When all hold, the text label
		// is made fully opaque.
		if (quest.player != null && quest.player.interactionHelper.interactionObject == null && ((quest.player.mainGUI.questSheetScript.myQuest != quest || !colorVis) && (quest.questStatusCode != questStatusType.None || !colorVis)) && colorVis && questMarkerText != null)
		{
			questMarkerText.canvasGroup.alpha = 1f;
		}
	}

	public void NonQuestUpdate()
	{
	}

	/// <summary>
	/// During the one frame it waits, destroyingLate makes DestroyStreaming return at once. After
	/// that frame, DestroyMe runs normally.
	/// </summary>
	public IEnumerator DestroyLate()
	{
		destroyingLate = true;
		yield return null;
		destroyingLate = false;
		DestroyMe();
	}

	public void DestroyStreaming(bool changeIterator)
	{
		// isDestroyStreaming stops a second pooling pass, since OnDisable and OnDestroy can both
		// call back in.
		if (isDestroyStreaming || destroyingLate)
		{
			return;
		}
		// A direct call destroys the GameObject. Unity's OnDisable and OnDestroy then set
		// destroyingOrDisabling and call back in, which takes the pooling branch below.
		if (!destroyingOrDisabling)
		{
			Destroy(go);
		}
		else
		{
			if (!gc.streamingWorld)
			{
				return;
			}
			if (questMarkerSmall != null)
			{
				// While the controller is still setting up its pools, companions are only
				// deactivated. List order, iterators and state are left untouched.
				if (!gc.streamingWorldController.settingUpPools)
				{
					// Each entry moved to the end of a pool list steps that pool's iterator back
					// by one, but never below zero. OnDestroy passes changeIterator true and skips
					// the step. Both small markers share questMarkerSmallIterator, so that
					// iterator can drop by two.
					if (gc.streamingWorldController.questMarkerSmallIterator > 0 && !changeIterator)
					{
						gc.streamingWorldController.questMarkerSmallIterator = gc.streamingWorldController.questMarkerSmallIterator - 1;
					}
					gc.streamingWorldController.questMarkerSmallList.Remove(questMarkerSmall.gameObject);
					// Removing the entry and then inserting it at Count moves it to the end of the
					// pool list.
					gc.streamingWorldController.questMarkerSmallList.Insert(gc.streamingWorldController.questMarkerSmallList.Count, questMarkerSmall.gameObject);
					questMarkerSmall.RevertAllVars();
					questMarkerSmall.StopAllCoroutines();
				}
				questMarkerSmall.gameObject.SetActive(false);
			}
			if (questMarkerSmall2 != null)
			{
				if (!gc.streamingWorldController.settingUpPools)
				{
					if (gc.streamingWorldController.questMarkerSmallIterator > 0 && !changeIterator)
					{
						gc.streamingWorldController.questMarkerSmallIterator = gc.streamingWorldController.questMarkerSmallIterator - 1;
					}
					gc.streamingWorldController.questMarkerSmallList.Remove(questMarkerSmall2.gameObject);
					gc.streamingWorldController.questMarkerSmallList.Insert(gc.streamingWorldController.questMarkerSmallList.Count, questMarkerSmall2.gameObject);
					questMarkerSmall2.RevertAllVars();
					questMarkerSmall2.StopAllCoroutines();
				}
				questMarkerSmall2.gameObject.SetActive(false);
			}
			if (questMarkerText != null)
			{
				if (!gc.streamingWorldController.settingUpPools)
				{
					if (gc.streamingWorldController.questMarkerTextIterator > 0 && !changeIterator)
					{
						gc.streamingWorldController.questMarkerTextIterator--;
					}
					gc.streamingWorldController.questMarkerTextList.Remove(questMarkerText.gameObject);
					gc.streamingWorldController.questMarkerTextList.Insert(gc.streamingWorldController.questMarkerTextList.Count, questMarkerText.gameObject);
					questMarkerText.RevertAllVars();
					questMarkerText.StopAllCoroutines();
				}
				questMarkerText.gameObject.SetActive(false);
			}
			if (!gc.streamingWorldController.settingUpPools)
			{
				if (gc.streamingWorldController.questMarkerIterator > 0 && !changeIterator)
				{
					gc.streamingWorldController.questMarkerIterator--;
				}
				gc.streamingWorldController.questMarkerList.Remove(base.gameObject);
				gc.streamingWorldController.questMarkerList.Insert(gc.streamingWorldController.questMarkerList.Count, base.gameObject);
				RevertAllVars();
				StopAllCoroutines();
			}
			// This is set after RevertAllVars, which would otherwise clear it, so the deactivated
			// marker keeps ignoring further calls.
			isDestroyStreaming = true;
			base.gameObject.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		destroyingOrDisabling = true;
		// On the server, losing a quest marker on a mech-pilot target re-flags the agent for a big
		// quest marker and spawns a new map marker, but only if a local player has the MechPilot
		// big quest. In multiplayer the RPC to create the big marker is sent even when no local
		// player has that big quest.
		if ((bool)myObject && (giver || ender || target) && myObject.isAgent && gc.serverPlayer && myObject.playfieldObjectAgent.mechPilotTarget)
		{
			bool flag = false;
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				if (gc.playerAgentList[i].bigQuest == "MechPilot" && gc.playerAgentList[i].localPlayer)
				{
					flag = true;
				}
			}
			if (flag)
			{
				myObject.showBigQuestMarker = true;
				myObject.bigQuestMarkerAlwaysSeen = true;
				myObject.bigQuestMarkerMustBeDiscovered = true;
				myObject.SpawnNewMapMarker();
			}
			if (gc.multiplayerMode)
			{
				gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(myObject.objectNetID, "MechPilot", false);
			}
		}
		if (gc.streamingWorld)
		{
			DestroyStreaming(true);
		}
		else
		{
			// Outside streaming, the marker's sprite and its three companions are destroyed along
			// with it.
			if (mySprite != null)
			{
				Destroy(mySprite.gameObject);
			}
			if (questMarkerSmall != null)
			{
				Destroy(questMarkerSmall.gameObject);
			}
			if (questMarkerSmall2 != null)
			{
				Destroy(questMarkerSmall2.gameObject);
			}
			if (questMarkerText != null)
			{
				Destroy(questMarkerText.gameObject);
			}
		}
		// Matches the registration made in Awake.
		gc.questMarkerList.Remove(this);
	}

	private void OnDisable()
	{
		destroyingOrDisabling = true;
		// In a streaming world, disabling returns the marker to the pools. Anywhere else,
		// disabling destroys the marker and its companions.
		if (gc.streamingWorld)
		{
			DestroyStreaming(false);
			return;
		}
		if (questMarkerSmall != null)
		{
			Destroy(questMarkerSmall.gameObject);
		}
		if (questMarkerSmall2 != null)
		{
			Destroy(questMarkerSmall2.gameObject);
		}
		if (questMarkerText != null)
		{
			Destroy(questMarkerText.gameObject);
		}
		Destroy(base.gameObject);
	}

	/// <summary>
	/// This is the single teardown entry point. It pools the marker when streaming and destroys it
	/// otherwise.
	/// </summary>
	public void DestroyMe()
	{
		if (gc.streamingWorld)
		{
			DestroyStreaming(false);
		}
		else
		{
			Destroy(base.gameObject);
		}
	}

	public void LateUpdate()
	{
		if (!reallyStarted)
		{
			return;
		}
		bool flag = false;
		if (myObject != null)
		{
			flag = true;
		}
		// Keeps the marker upright while its object is visible, even if the parent rotates.
		if (flag && myObject.onCamera)
		{
			tr.rotation = Quaternion.identity;
		}
		Vector3 position = tr.position;
		// A client without its object and without server control holds the last known position. It
		// searches gc.objectRealList for the synced ID, and the last match wins.
		if (gc.multiplayerMode && !gc.serverPlayer && !flag && !controlledByServer)
		{
			position = objectPos;
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				if (gc.objectRealList[i].objectNetID == myObjectID && gc.multiplayerMode)
				{
					myObject = gc.objectRealList[i];
				}
			}
		}
		else
		{
			Transform parent = tr.parent;
			// A marker parked under gc.questMarkerNest is not moved.
			if (!(parent == gc.questMarkerNest))
			{
				bool flag2 = false;
				if (flag && myObject.isAgent)
				{
					Vector3 position2 = myObject.objectSprite.tr.position;
					// Agents are tracked through their sprite's position with a 0.75 base offset.
					// Other objects use the parent and 0.85, as in StartReal.
					position = new Vector3(position2.x, position2.y + 0.75f + (myObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), -6f);
					flag2 = true;
				}
				if (!flag2)
				{
					Vector3 position3 = parent.transform.position;
					position = new Vector3(position3.x, position3.y + 0.85f + (myObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), -6f);
				}
				objectPos = myObject.curPosition;
			}
		}
		tr.position = position;
		if (flag)
		{
			// The animator switches only on a change of on-camera state, so it runs only while the
			// object is visible.
			if (myObject.onCamera && !previouslyOnCamera)
			{
				animator.enabled = true;
				previouslyOnCamera = true;
			}
			else if (!myObject.onCamera && previouslyOnCamera)
			{
				animator.enabled = false;
				previouslyOnCamera = false;
			}
		}
		if (!nonQuestObject && !nonQuestAgent && !isHomeBaseMarker)
		{
			QuestUpdate();
		}
		else if (nonQuestAgent)
		{
			Agent myAgent = myObject.playfieldObjectAgent;
			// A dead non-quest agent loses its marker unless it is teleporting, resurrecting or
			// bodyguarded. On the server, clients are told to drop their copy unless that copy is
			// server-controlled.
			if (myAgent.dead && !myAgent.teleporting && !myAgent.resurrect && !myAgent.oma.bodyGuarded)
			{
				if (gc.multiplayerMode && gc.serverPlayer && myAgent.nonQuestObjectMarker != null && !myAgent.nonQuestObjectMarker.controlledByServer)
				{
					gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(myObjectID);
				}
				DestroyMe();
			}
			if (isBigQuestMarker)
			{
				if (myAgent.bigQuestType == "Guard" && myAgent.oma.guardTarget)
				{
					// A guard target's big marker fades to alpha 128 once any other agent has
					// guardTargetKill. The check stops once the marker is already at that alpha.
					if (mySprite.color != transparent)
					{
						bool flag3 = false;
						for (int j = 0; j < gc.agentList.Count; j++)
						{
							Agent agent = gc.agentList[j];
							if (agent.guardTargetKill && agent != myAgent)
							{
								flag3 = true;
								break;
							}
						}
						if (flag3)
						{
							mySprite.color = transparent;
						}
					}
				}
				else if (myAgent.oma.bodyGuarded)
				{
					if (myAgent.disappeared)
					{
						// A bodyguarded agent's marker is hidden while the agent has disappeared
						// and shown again when it returns. Only the vis and invis colours are
						// swapped, so a faded colour stays as it is.
						if (mySprite.color == vis)
						{
							mySprite.color = invis;
						}
					}
					else if (!myAgent.disappeared && mySprite.color == invis)
					{
						mySprite.color = vis;
					}
				}
			}
		}
		// The checks below run only on non-server clients, with a live object and a started marker
		// that is not server-controlled.
		if (!gc.multiplayerMode || gc.serverPlayer || !flag || controlledByServer || !reallyStarted)
		{
			return;
		}
		if (myObject.playfieldObjectType == "Agent")
		{
			Agent myAgent2 = myObject.playfieldObjectAgent;
			// Death counts unless the agent is teleporting or bodyguarded. The Resurrection effect
			// spares the marker unless the agent is zombified.
			if (myAgent2.dead && !myAgent2.teleporting && (!myAgent2.statusEffects.hasStatusEffect("Resurrection") || myAgent2.zombified) && !myAgent2.oma.bodyGuarded)
			{
				gc.playerAgent.objectMult.CheckForQuestMarkerTransition(quest);
				DestroyMe();
			}
			else if (quest != null)
			{
				if (quest.questType == "PrisonBreak" && myAgent2.prisoner == 0 && !giver && !ender)
				{
					DestroyMe();
				}
				else if (quest.questType == "Rescue" && myAgent2.prisoner == 0 && !rescuePart2 && !giver && !ender)
				{
					rescuePart2 = true;
					if (quest.questGiver == null)
					{
						if (quest.extraVar == 0)
						{
							myAgent2.questObjectMarker.questMarkerText.SetText("RescueMarker2");
							gc.quests.CreateQuestMarker(gc.elevatorDown, quest, "QuestTarget");
						}
						else
						{
							myAgent2.questObjectMarker.questMarkerText.SetText("RescueMarker4");
							gc.quests.CreateQuestMarker(gc.elevatorUp, quest, "QuestTarget");
						}
					}
					else if (myAgent2.questObjectMarker.questMarkerText != null)
					{
						myAgent2.questObjectMarker.questMarkerText.SetText("RescueMarker3");
					}
				}
				else if (quest.questType == "MayorQuest" && !myAgent2.inventory.HasItem("MayorHat"))
				{
					DestroyMe();
				}
			}
		}
		else if (myObject.playfieldObjectType == "ObjectReal")
		{
			ObjectReal playfieldObjectReal = myObject.playfieldObjectReal;
			// A destroyed or used object ends its marker after reporting the quest-marker
			// transition.
			if (playfieldObjectReal.destroyed || playfieldObjectReal.usedObject)
			{
				gc.playerAgent.objectMult.CheckForQuestMarkerTransition(quest);
				DestroyMe();
			}
		}
		else if (myObject.playfieldObjectType == "Item" && myObject.playfieldObjectItem == null)
		{
			DestroyMe();
		}
		// Applies to every object type: a quest whose questStatus string reads "Done" removes the
		// marker.
		if (quest != null && quest.questStatus == "Done")
		{
			DestroyMe();
		}
	}
}

/*
 * Shows a world-space caption above a quest target, with the caption picked from the quest type
 * and localized through the name database. On the server or in single player, WaitToStart waits
 * for the player agent and an assigned QuestMarker, then StartReal chooses the caption. On a
 * client whose label the server controls, ClientWaitToStart looks up the marker by its synced
 * network id, reparents the label and then calls StartReal. Three synced fields (marker id,
 * server-control flag and caption key) go out under a dirty-bit mask. Each LateUpdate applies a
 * changed key on clients, keeps the label above the object's sprite and sets its visibility.
 */
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[NetworkSettings(channel = 3, sendInterval = 0.1f)]
public class QuestMarkerText : NetworkBehaviour
{
	public GameController gc;

	public Text myText;

	public CanvasGroup canvasGroup;

	public Canvas canvas;

	public PlayfieldObject playfieldObject;

	public Transform tr;

	public GameObject go;

	public Quest quest;

	public QuestMarker questMarker;

	/// <summary>
	/// Set by the server in StartReal so clients can find the matching marker. Its dirty bit is 1.
	/// </summary>
	[SyncVar]
	private NetworkInstanceId questMarkerID;

	public bool reallyStarted;

	/// <summary>
	/// Its dirty bit is 2. When true, clients take the ClientWaitToStart path.
	/// </summary>
	[SyncVar]
	public bool controlledByServer;

	/// <summary>
	/// Holds the name-database key, not the localized string. Its dirty bit is 4.
	/// </summary>
	[SyncVar]
	public string currentText;

	/// <summary>
	/// The last key applied locally. When it differs from currentText, a client reapplies the key
	/// in LateUpdate.
	/// </summary>
	public string previousText;

	public bool isBigQuest;

	public string bigQuestType;

	/// <summary>
	/// Setting through SetSyncVar marks bit 1 dirty so the change is sent. Writing the field
	/// directly would not mark it.
	/// </summary>
	public NetworkInstanceId NetworkquestMarkerID
	{
		get
		{
			return questMarkerID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref questMarkerID, 1u);
		}
	}

	public bool NetworkcontrolledByServer
	{
		get
		{
			return controlledByServer;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref controlledByServer, 2u);
		}
	}

	public string NetworkcurrentText
	{
		get
		{
			return currentText;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref currentText, 4u);
		}
	}

	/// <summary>
	/// Needs a child named QuestMarkerTextReal that has both a Text and a CanvasGroup.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		tr = base.transform;
		go = base.gameObject;
		myText = tr.Find("QuestMarkerTextReal").GetComponent<Text>();
		canvasGroup = myText.GetComponent<CanvasGroup>();
	}

	private void Start()
	{
		StartCoroutine(WaitToStart());
	}

	private IEnumerator WaitToStart()
	{
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		if (!gc.serverPlayer && controlledByServer)
		{
			StartCoroutine(ClientWaitToStart());
		}
		else
		{
			if (reallyStarted)
			{
				// StartReal already ran, so running it again is skipped.
				yield break;
			}
			while (questMarker == null)
			{
				yield return null;
			}
			// In a streaming world, StartReal is not called from here.
			if (!gc.streamingWorld)
			{
				StartReal();
			}
		}
	}

	/// <summary>
	/// Resets the label for reuse. The synced fields go through their Network setters so the reset
	/// values are marked for sending.
	/// </summary>
	public void RevertAllVars()
	{
		canvas = null;
		playfieldObject = null;
		quest = null;
		questMarker = null;
		NetworkquestMarkerID = NetworkInstanceId.Invalid;
		reallyStarted = false;
		NetworkcontrolledByServer = false;
		NetworkcurrentText = "";
		previousText = "";
		isBigQuest = false;
		bigQuestType = "";
	}

	/// <summary>
	/// Polls every 0.1 s until the marker with questMarkerID exists locally. It then waits for the
	/// marker's own start so its quest and myObject are filled.
	/// </summary>
	private IEnumerator ClientWaitToStart()
	{
		GameObject findObject = null;
		do
		{
			if (questMarker == null)
			{
				findObject = ClientScene.FindLocalObject(questMarkerID);
				if (findObject != null)
				{
					questMarker = findObject.GetComponent<QuestMarker>();
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
		while (questMarker == null);
		while (!questMarker.reallyStarted)
		{
			yield return null;
		}
		quest = questMarker.quest;
		playfieldObject = questMarker.myObject;
		tr.SetParent(gc.worldSpaceGUI.questMarkerTextNest.transform);
		StartReal();
	}

	/// <summary>
	/// In multiplayer, the server publishes the marker's netId here.
	/// </summary>
	public void StartReal()
	{
		reallyStarted = true;
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			NetworkquestMarkerID = questMarker.GetComponent<NetworkIdentity>().netId;
		}
		if (gc.changeFont)
		{
			gc.SetFont(myText);
		}
		canvas = GetComponent<Canvas>();
		canvas.overrideSorting = true;
		canvas.sortingOrder = -1;
		// Home-base markers take priority and set the text directly, so no key is synced for them.
		if (questMarker.homeBaseMarkerType != "")
		{
			myText.text = gc.nameDB.GetName(questMarker.homeBaseMarkerType, "Interface");
			return;
		}
		// Quest types not listed here leave the text unchanged. For example, DestroyAndRetrieve
		// shows DestroyAndRetrieveMarker at triggerPoint 0 and RetrieveMarker otherwise.
		switch (quest.questType)
		{
		case "Kill":
			SetText("KillMarker");
			break;
		case "KillAll":
			SetText("KillAllMarker");
			break;
		case "KillAndRetrieve":
			if (quest.triggerPoint == 0)
			{
				SetText("KillAndRetrieveMarker");
			}
			else
			{
				SetText("KillAndRetrieveMarker");
			}
			break;
		case "Destroy":
			SetText("DestroyMarker");
			break;
		case "DestroyAll":
			SetText("DestroyMarker");
			break;
		case "DestroyAndRetrieve":
			if (quest.triggerPoint == 0)
			{
				SetText("DestroyAndRetrieveMarker");
			}
			else
			{
				SetText("RetrieveMarker");
			}
			break;
		case "FreeSlave":
			SetText("FreeSlaveMarker");
			break;
		case "GiveStatusEffect":
			SetText("GiveStatusEffectMarker");
			break;
		case "PrisonBreak":
			SetText("PrisonBreakMarker");
			break;
		case "PlantItem":
			SetText("PlantItemMarker");
			break;
		case "Rescue":
			// Only the marker on the first rescue target gets a caption. The other markers are
			// blanked without syncing a key.
			if (questMarker.myObject == quest.questTarget1)
			{
				SetText("RescueMarker");
			}
			else
			{
				myText.text = "";
			}
			break;
		case "Retrieve":
			SetText("RetrieveMarker");
			break;
		case "UseObject":
			SetText("UseObjectMarker");
			break;
		case "UseAll":
			SetText("UseAllMarker");
			break;
		case "FindBombs":
			SetText("FindBombsMarker");
			break;
		case "MayorQuest":
			// At triggerPoint 0 or 1 the caption is MayorQuestMarker. At any other value, such as
			// 2, it is PodiumQuestMarker.
			if (quest.triggerPoint == 0 || quest.triggerPoint == 1)
			{
				SetText("MayorQuestMarker");
			}
			else
			{
				SetText("PodiumQuestMarker");
			}
			break;
		}
		// Big quests override the caption chosen above with an empty key, which is also synced.
		if (isBigQuest)
		{
			SetText("");
		}
	}

	/// <summary>
	/// An empty key shows empty text without a lookup. Recording the key in both fields keeps the
	/// local LateUpdate from applying it again.
	/// </summary>
	public void SetText(string newText)
	{
		if (newText == "")
		{
			myText.text = "";
		}
		else
		{
			myText.text = gc.nameDB.GetName(newText, "Interface");
		}
		NetworkcurrentText = newText;
		previousText = newText;
	}

	private void LateUpdate()
	{
		if (playfieldObject == null && !gc.serverPlayer)
		{
			canvasGroup.alpha = 0f;
		}
		else if (reallyStarted)
		{
			// The later checks can override this restore. Big quests and home-base markers are
			// always shown, and NotAccepted quests are hidden.
			if (canvasGroup.alpha == 0f && !gc.serverPlayer)
			{
				canvasGroup.alpha = 1f;
			}
			if (isBigQuest)
			{
				canvasGroup.alpha = 1f;
			}
			else if (questMarker.homeBaseMarkerType != "" && questMarker.homeBaseMarkerType != null)
			{
				canvasGroup.alpha = 1f;
			}
			else if (quest != null && quest.questStatus == "NotAccepted")
			{
				canvasGroup.alpha = 0f;
			}
			// The y offset grows with sprite scale. At a localScale.x of 1 the extra term is 1/1.6
			// − 0.625 = 0. At 1.6 it is 0.375, which puts the label 1.575 above the object.
			tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y + 1.2f + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), -8f);
			if (gc.fourPlayerMode && gc.splitScreen)
			{
				tr.localScale = new Vector3(0.8f, 0.8f, 1f);
			}
			else
			{
				tr.localScale = new Vector3(1f, 1f, 1f);
			}
			if (!gc.serverPlayer && currentText != previousText)
			{
				SetText(currentText);
			}
		}
	}

	private void UNetVersion()
	{
	}

	public override int GetNetworkChannel()
	{
		return 3;
	}

	/// <summary>
	/// With forceAll, all three fields are written with no mask. Otherwise the mask is written once
	/// before the first dirty field, then the dirty fields follow in bit order. With bits 5 the
	/// output is the mask, questMarkerID and currentText. With no bits set, only the mask is
	/// written and the method returns false.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		if (forceAll)
		{
			writer.Write(questMarkerID);
			writer.Write(controlledByServer);
			writer.Write(currentText);
			return true;
		}
		bool result = false;
		if ((base.syncVarDirtyBits & 1u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(questMarkerID);
		}
		if ((base.syncVarDirtyBits & 2u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(controlledByServer);
		}
		if ((base.syncVarDirtyBits & 4u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(currentText);
		}
		if (!result)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		return result;
	}

	/// <summary>
	/// Must read in the same order that OnSerialize writes. Fields are assigned directly, so the
	/// setters do not run.
	/// </summary>
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		if (initialState)
		{
			questMarkerID = reader.ReadNetworkId();
			controlledByServer = reader.ReadBoolean();
			currentText = reader.ReadString();
			return;
		}
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			questMarkerID = reader.ReadNetworkId();
		}
		if ((num & 2) != 0)
		{
			controlledByServer = reader.ReadBoolean();
		}
		if ((num & 4) != 0)
		{
			currentText = reader.ReadString();
		}
	}

	public override void PreStartClient()
	{
	}
}

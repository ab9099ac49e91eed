/*
 * Spawns and sets up world-space UI (floating status text, speech text, per-player info panels and
 * state indicators) and gives objects, items and agents their lighting shaders, materials and
 * lights. Status text turns a raw key into display text through name lookups, decides whether to
 * show it, then sets its colour and animation. Objects that get several texts in one frame stack
 * them upward through the object's hasStatusText counter, which a one-frame coroutine resets. The
 * text is also forwarded over the network. Lighting for an ObjectReal on a client waits until
 * loading completes, and lights for objects are spawned a frame later by a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SpawnerMain : MonoBehaviour
{
	public List<Material> offMaterials = new List<Material>();

	public List<Material> lightUpMaterials = new List<Material>();

	public List<Fire> oilFiresPathApply = new List<Fire>();

	private List<GameObject> pathingHelpers = new List<GameObject>();

	/// <summary>
	/// Returns the spawned text, or null when loading is not complete or the text is hidden
	/// locally. A hidden text can still be forwarded to the network below.
	/// </summary>
	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB, UnityEngine.Networking.NetworkInstanceId cameFromClient, string extraText1, string extraText2)
	{
		// Returning here also skips the network forwarding at the end.
		if (!gc.loadComplete)
		{
			return null;
		}
		StatusText statusText = null;
		bool showText = true;
		bool privateText = false;
		// Keeps the untranslated key, because myText is rewritten below. The syringe, cocktail and
		// key lookups and the network calls all use this raw value.
		string originalText = myText;
		// extraText1 chooses how the display string is built. For example, "Add2Nuggets" ignores
		// myText and gives "+2 " followed by the localized "Nuggets" item name.
		switch (extraText1)
		{
		case "ItemPickUp":
			myText = gc.nameDB.GetName(myText, "Item");
			// A non-empty extraText2 is appended in brackets. With a name "Pistol" and extraText2
			// "3", the result is "Pistol (3)".
			if (extraText2 != string.Empty)
			{
				myText = myText + " (" + extraText2 + ")";
			}
			break;
		case "ItemPickUpSyringe":
			myText = gc.nameDB.GetName(textDB, "Item");
			myText += gc.mainGUI.invInterface.AddSyringeStatusText(originalText);
			if (extraText2 != string.Empty)
			{
				myText = myText + " (" + extraText2 + ")";
			}
			break;
		case "ItemPickUpCocktailIdentified":
			myText = gc.nameDB.GetName(textDB, "Item");
			myText = myText + " (" + gc.nameDB.GetName(originalText, "StatusEffect") + ")";
			if (extraText2 != string.Empty)
			{
				myText = myText + " (" + extraText2 + ")";
			}
			break;
		case "ItemPickUpCocktailUnidentified":
			myText = gc.nameDB.GetName(textDB, "Item");
			myText += " (????)";
			if (extraText2 != string.Empty)
			{
				myText = myText + " (" + extraText2 + ")";
			}
			break;
		case "ItemPickUpKey":
			myText = gc.nameDB.GetName(textDB, "Item");
			myText = myText + " (" + gc.nameDB.GetName(originalText, "Object") + ")";
			// If the combined text contains "E_", the bracketed object name is dropped and only
			// the item name is kept.
			if (myText.Contains("E_"))
			{
				myText = gc.nameDB.GetName(textDB, "Item");
			}
			// Unlike the other pick-up cases, the value "None" is also left out here.
			if (extraText2 != string.Empty && extraText2 != "None")
			{
				myText = myText + " (" + extraText2 + ")";
			}
			break;
		case "AddMoreTime":
			myText = gc.nameDB.GetName("Time", "Interface") + " +" + myText;
			break;
		case "Add2Nuggets":
			myText = "+2 " + gc.nameDB.GetName("Nuggets", "Item");
			break;
		case "Add3Nuggets":
			myText = "+3 " + gc.nameDB.GetName("Nuggets", "Item");
			break;
		case "BuffSpecial":
			myText = gc.nameDB.GetName(myText, "Interface") + " +1";
			break;
		case "SkillPointsUp":
			myText = gc.nameDB.GetName(myText, "Interface");
			// SkillPointsUp inserts a "+". SkillPointsDown below inserts only a space, so any
			// minus sign has to come from extraText2 itself.
			myText = myText + " +" + extraText2;
			break;
		case "SkillPointsDown":
			myText = gc.nameDB.GetName(myText, "Interface");
			myText = myText + " " + extraText2;
			break;
		default:
			// In the default case textDB names the lookup category. An empty textDB shows myText
			// exactly as passed in.
			if (textDB != string.Empty)
			{
				myText = gc.nameDB.GetName(myText, textDB);
			}
			break;
		}
		// Agents, items and ObjectReals use their own onCamera flag, and other objects are tested
		// by position. The damage and heal types are also hidden when damage numbers are disabled.
		// Hiding only skips the local spawn.
		if ((myPlayfieldObject.isAgent || myPlayfieldObject.isItem || myPlayfieldObject.isObjectReal) && !myPlayfieldObject.onCamera)
		{
			showText = false;
		}
		else if (!PositionOnCamera(myPlayfieldObject.curPosition))
		{
			showText = false;
		}
		else if (gc.damageNumbersDisabled && (textType == "PlayerHealthDown" || textType == "PlayerHealthDownCrit" || textType == "NPCHealthDown" || textType == "NPCHealthDownCrit" || textType == "HealthUp" || textType == "HealthUpSlow" || textType == "HealthUpSlower"))
		{
			showText = false;
		}
		if (showText)
		{
			// Texts spawned in the same frame stack 0.36 units apart. With hasStatusText 0 the
			// text sits 0.36 above the object, and with 1 it sits 0.72 above. z is fixed at -7.
			UnityEngine.Vector3 spawnPosition = new UnityEngine.Vector3(myPlayfieldObject.tr.position.x, myPlayfieldObject.tr.position.y + 0.36f * (float)(myPlayfieldObject.hasStatusText + 1), -7f);
			statusText = statusTextPrefab.Spawn(spawnPosition);
			statusText.FakeSetActive();
			// A spawned instance may already be parented, so it is reparented only the first time.
			if (!statusText.hasSetParent)
			{
				statusText.tr.SetParent(gc.worldSpaceGUI.statusEffectTextNest.transform);
				statusText.hasSetParent = true;
			}
			statusText.myText.text = myText;
			statusText.playfieldObject = myPlayfieldObject;
			statusText.tr.localScale = UnityEngine.Vector3.one;
			statusText.animator.speed = 0.75f;
			// textType sets the colour and animation. The match is case-sensitive, so "ItemPickup"
			// here is a different key from "ItemPickUp" in extraText1. A type with no case here
			// gets no colour or animation set.
			switch (textType)
			{
			case "ItemPickup":
				statusText.myText.color = Color.white;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "ItemPickupSlow":
				statusText.myText.color = Color.white;
				statusText.animator.Play("StatusTextRiseSlow", -1, 0f);
				break;
			case "ItemPickupSlower":
				statusText.myText.color = Color.white;
				statusText.animator.Play("StatusTextRiseSlower", -1, 0f);
				break;
			case "BigQuestCompleted":
				statusText.myText.color = new Color32(126, 255, 135, 255);
				statusText.animator.Play("StatusTextRiseSlow", -1, 0f);
				// The quest cases overwrite the text assigned above and add a "+ " or "- " prefix.
				statusText.myText.text = "+ " + myText;
				break;
			case "BigQuestCompletedSlower":
				statusText.myText.color = new Color32(126, 255, 135, 255);
				statusText.animator.Play("StatusTextRiseSlower", -1, 0f);
				statusText.myText.text = "+ " + myText;
				break;
			case "BigQuestFailed":
				statusText.myText.color = new Color32(255, 86, 86, 255);
				statusText.animator.Play("StatusTextRiseSlow", -1, 0f);
				statusText.myText.text = "- " + myText;
				break;
			case "BigQuestFailedSlower":
				statusText.myText.color = new Color32(255, 86, 86, 255);
				statusText.animator.Play("StatusTextRiseSlower", -1, 0f);
				statusText.myText.text = "- " + myText;
				break;
			case "Canceled":
				statusText.myText.color = Color.red;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "PlayerHealthDown":
				statusText.myText.color = Color.red;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "PlayerHealthDownCrit":
				statusText.myText.color = Color.red;
				statusText.animator.Play("StatusTextRiseCrit", -1, 0f);
				break;
			case "Countdown":
				statusText.myText.color = Color.yellow;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "NPCHealthDown":
				statusText.myText.color = Color.yellow;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "NPCHealthDownCrit":
				statusText.myText.color = Color.yellow;
				statusText.animator.Play("StatusTextRiseCrit", -1, 0f);
				break;
			case "HealthUp":
				statusText.myText.color = Color.green;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "HealthUpSlow":
				statusText.myText.color = Color.green;
				statusText.animator.Play("StatusTextRiseSlow", -1, 0f);
				break;
			case "HealthUpSlower":
				statusText.myText.color = Color.green;
				statusText.animator.Play("StatusTextRiseSlower", -1, 0f);
				break;
			case "Buff":
				statusText.myText.color = Color.cyan;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "PrivateBuff":
				statusText.myText.color = Color.cyan;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				// The text still shows locally, but privateText stops the network forwarding
				// below.
				privateText = true;
				break;
			case "BuffSend":
				statusText.myText.color = Color.cyan;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				break;
			case "Debuff":
				statusText.myText.color = Color.magenta;
				statusText.animator.Play("StatusTextRise", -1, 0f);
				statusText.myText.text = "- " + myText;
				break;
			case "BuffSpecial":
				statusText.myText.color = Color.cyan;
				statusText.animator.Play("StatusTextRiseSlower", -1, 0f);
				break;
			case "OutOfArmor":
				statusText.myText.color = new Color32(255, 132, 0, 255);
				statusText.animator.Play("StatusTextRise", -1, 0f);
				statusText.myText.text = "- " + myText;
				break;
			case "OutOfAmmo":
				statusText.myText.color = new Color32(255, 132, 0, 255);
				statusText.animator.Play("StatusTextRise", -1, 0f);
				statusText.myText.text = "- " + myText;
				break;
			case "UseItem":
				statusText.myText.color = new Color32(255, 132, 0, 255);
				statusText.animator.Play("StatusTextRise", -1, 0f);
				statusText.myText.text = "- " + myText;
				break;
			case "LevelUp":
				statusText.myText.color = new Color32(255, 241, 129, 255);
				statusText.animator.Play("StatusTextRiseCritSlower", -1, 0f);
				break;
			case "SkillPointsUp":
				statusText.myText.color = new Color32(255, 241, 129, 255);
				// Once the level has finished, the slower rise animation is used.
				if (!gc.finishedLevel)
				{
					statusText.animator.Play("StatusTextRiseSlow", -1, 0f);
				}
				else
				{
					statusText.animator.Play("StatusTextRiseSlower", -1, 0f);
				}
				break;
			case "SkillPointsDown":
				statusText.myText.color = Color.red;
				statusText.animator.Play("StatusTextRiseSlow", -1, 0f);
				break;
			}
			// The counter rises for every text in this frame, and StatusTextSpawned resets it one
			// frame later, so stacking only spans a single frame.
			myPlayfieldObject.hasStatusText++;
			statusText.textOffset = myPlayfieldObject.hasStatusText;
			StartCoroutine(StatusTextSpawned(myPlayfieldObject));
			gc.statusTextList.Add(statusText);
		}
		// The server sends the raw key and arguments to clients through an RPC for every
		// non-private type. A client forwards only BuffSend, BuffSpecial and LevelUp, tagged with
		// the object's own net id.
		if (gc.multiplayerMode && !privateText)
		{
			if (gc.serverPlayer)
			{
				if (myPlayfieldObject.playfieldObjectType == "Agent")
				{
					Agent agent = (Agent)myPlayfieldObject;
					// Only for agents, the player damage types are renamed to the NPC types before
					// they are sent, so receivers get the NPC styling.
					if (textType == "PlayerHealthDown")
					{
						textType = "NPCHealthDown";
					}
					if (textType == "PlayerHealthDownCrit")
					{
						textType = "NPCHealthDownCrit";
					}
					Debug.Log("Server SpawnStatusText " + textType + " - " + originalText + " - " + textDB + " - " + cameFromClient + " - " + agent + " - " + extraText1 + " - " + extraText2);
					agent.objectMultPlayfield.CallRpcSpawnStatusText(textType, originalText, textDB, cameFromClient, extraText1, extraText2);
				}
				else
				{
					Debug.Log("Server SpawnStatusText " + textType + " - " + originalText + " - " + textDB + " - " + cameFromClient + " - " + myPlayfieldObject + " - " + extraText1 + " - " + extraText2);
					myPlayfieldObject.objectMultPlayfield.CallRpcSpawnStatusText(textType, originalText, textDB, cameFromClient, extraText1, extraText2);
				}
			}
			else if (textType == "BuffSend" || textType == "BuffSpecial" || textType == "LevelUp")
			{
				myPlayfieldObject.objectMultPlayfield.SpawnStatusText(textType, originalText, textDB, myPlayfieldObject.objectNetID, extraText1, extraText2);
			}
		}
		return statusText;
	}

	/// <summary>
	/// Waits one frame, then clears the stacking counter that SpawnStatusText increments.
	/// </summary>
	public IEnumerator StatusTextSpawned(PlayfieldObject myPlayfieldObject)
	{
		yield return null;
		myPlayfieldObject.hasStatusText = 0;
	}

	/// <summary>
	/// Spawns non-important talk text.
	/// </summary>
	public TalkText SpawnTalkText(PlayfieldObject myPlayfieldObject, string myText)
	{
		return SpawnTalkText(myPlayfieldObject, myText, false);
	}

	/// <summary>
	/// Each object keeps at most one talk text, and an existing one is reused. Important text
	/// cannot be replaced by non-important text; that call returns null. Returns the talk text
	/// shown, or null if none was shown.
	/// </summary>
	public TalkText SpawnTalkText(PlayfieldObject myPlayfieldObject, string myText, bool important)
	{
		UnityEngine.Vector3 localPosition = default(UnityEngine.Vector3);
		if (myPlayfieldObject.talkText != null)
		{
			if (myPlayfieldObject.talkText.importantText && !important)
			{
				return null;
			}
			if (myText != string.Empty)
			{
				myPlayfieldObject.talkText.myText.text = myText;
				myPlayfieldObject.talkText.justSpawnedNewText = true;
				// The text stays up for 5 seconds in cinematics and 3 seconds otherwise.
				if (gc.cinematic)
				{
					myPlayfieldObject.talkText.textTimer = 5f;
				}
				else
				{
					myPlayfieldObject.talkText.textTimer = 3f;
				}
				myPlayfieldObject.talkText.isActive = true;
				myPlayfieldObject.talkText.importantText = important;
				return myPlayfieldObject.talkText;
			}
			// Empty text on an existing talk text sets a near-zero timer so the text runs out at
			// once, and the call returns null.
			myPlayfieldObject.talkText.textTimer = 0.0001f;
		}
		else if (myText != string.Empty)
		{
			localPosition.x = 0f;
			localPosition.y = 0f;
			localPosition.z = 0f;
			TalkText talkText = talkTextPrefab.Spawn(localPosition);
			// This setup runs only on an instance that has not been parented yet. For an
			// already-parented instance the timer and active flags are not set here.
			if (!talkText.hasSetParent)
			{
				talkText.tr.SetParent(gc.worldSpaceGUI.talkTextNest.transform);
				talkText.hasSetParent = true;
				talkText.canvas.enabled = true;
				talkText.isActive = true;
				talkText.fakeActive = true;
				talkText.setTalkTextTime = false;
				if (gc.cinematic)
				{
					talkText.textTimer = 5f;
				}
				else
				{
					talkText.textTimer = 3f;
				}
			}
			talkText.myText.text = myText;
			talkText.justSpawnedNewText = true;
			talkText.playfieldObject = myPlayfieldObject;
			talkText.importantText = important;
			// Linking the text back to the object lets later calls reuse it instead of spawning
			// another.
			myPlayfieldObject.talkText = talkText;
			myPlayfieldObject.hasTalkText = true;
			return talkText;
		}
		return null;
	}

	/// <summary>
	/// Creates info panels for myAgent on every living brain agent that is on camera and does not
	/// yet have a panel for this player. Each call is wrapped in try/catch, so one failure is
	/// logged and the loop carries on. All three mode branches do the same thing apart from their
	/// log text.
	/// </summary>
	public void SpawnAllObjectInfo(Agent myAgent)
	{
		List<Agent> activeBrainAgentList = gc.activeBrainAgentList;
		for (int i = 0; i < activeBrainAgentList.Count; i++)
		{
			Agent agent = activeBrainAgentList[i];
			if (agent.dead)
			{
				continue;
			}
			// Player agents are skipped unless in multiplayer mode, and player 1 is always
			// skipped.
			if (agent.isPlayer != 0 && (!gc.multiplayerMode || agent.isPlayer == 1))
			{
				continue;
			}
			// The slot index is myAgent.isPlayer - 1, so myAgent must be a player numbered from 1.
			// A filled slot prevents duplicate panels.
			if (agent.objectInfo[myAgent.isPlayer - 1] != null || agent.objectAgent)
			{
				continue;
			}
			// Invisible NPCs get no panel, but invisible players can.
			if ((agent.invisible || agent.rogueVisionInvisible) && agent.isPlayer == 0)
			{
				continue;
			}
			if (gc.coopMode && !gc.splitScreen)
			{
				if (!agent.onCamera)
				{
					continue;
				}
				try
				{
					gc.spawnerMain.SpawnObjectInfo(agent, myAgent);
				}
				catch
				{
					Debug.LogError("Error in SpawnObjectInfo: " + agent + " - " + myAgent);
				}
			}
			else if (gc.fourPlayerMode && !gc.splitScreen)
			{
				if (!agent.onCamera)
				{
					continue;
				}
				try
				{
					gc.spawnerMain.SpawnObjectInfo(agent, myAgent);
				}
				catch
				{
					Debug.LogError("Error in SpawnObjectInfo2: " + agent + " - " + myAgent);
				}
			}
			else
			{
				if (!agent.onCamera)
				{
					continue;
				}
				try
				{
					gc.spawnerMain.SpawnObjectInfo(agent, myAgent);
				}
				catch
				{
					Debug.LogError("Error in SpawnObjectInfo3: " + agent + " - " + myAgent);
				}
			}
		}
	}

	/// <summary>
	/// Only marks the panels inactive. They stay in objectInfoList, and the objects' objectInfo
	/// slots are not cleared.
	/// </summary>
	public void RemoveAllObjectInfo(Agent myAgent)
	{
		for (int i = 0; i < gc.objectInfoList.Count; i++)
		{
			if (gc.objectInfoList[i].myAgent == myAgent)
			{
				gc.objectInfoList[i].isActive = false;
			}
		}
	}

	/// <summary>
	/// Spawns a panel showing myPlayfieldObject for player myAgent and puts it under that player's
	/// nest. It registers the panel in the object's slot and the global list, and refreshes agent
	/// health bars.
	/// </summary>
	public ObjectInfo SpawnObjectInfo(PlayfieldObject myPlayfieldObject, Agent myAgent)
	{
		UnityEngine.Vector3 localPosition = default(UnityEngine.Vector3);
		localPosition.x = 0f;
		localPosition.y = 0f;
		localPosition.z = 0f;
		ObjectInfo objectInfo = objectInfoPrefab.Spawn(localPosition);
		if (myAgent.isPlayer == 1)
		{
			// Reparenting and layer copying happen only when the instance belonged to another
			// player or was never parented. The layer is copied from the nest.
			if (objectInfo.currentlyOnPlayer != 1 || !objectInfo.hasSetParent)
			{
				objectInfo.currentlyOnPlayer = 1;
				objectInfo.transform.SetParent(gc.objectInfoNestP1.transform);
				objectInfo.gameObject.layer = gc.objectInfoNestP1.layer;
				objectInfo.hasSetParent = true;
				objectInfo.canvas.enabled = true;
				objectInfo.isActive = true;
				objectInfo.fakeActive = true;
			}
		}
		else if (myAgent.isPlayer == 2)
		{
			if (objectInfo.currentlyOnPlayer != 2 || !objectInfo.hasSetParent)
			{
				objectInfo.currentlyOnPlayer = 2;
				objectInfo.transform.SetParent(gc.objectInfoNestP2.transform);
				objectInfo.gameObject.layer = gc.objectInfoNestP2.layer;
				objectInfo.hasSetParent = true;
				objectInfo.canvas.enabled = true;
				objectInfo.isActive = true;
				objectInfo.fakeActive = true;
			}
		}
		else if (gc.fourPlayerMode)
		{
			if (myAgent.isPlayer == 3)
			{
				if (objectInfo.currentlyOnPlayer != 3 || !objectInfo.hasSetParent)
				{
					objectInfo.currentlyOnPlayer = 3;
					objectInfo.transform.SetParent(gc.objectInfoNestP3.transform);
					objectInfo.gameObject.layer = gc.objectInfoNestP3.layer;
					objectInfo.hasSetParent = true;
					objectInfo.canvas.enabled = true;
					objectInfo.isActive = true;
					objectInfo.fakeActive = true;
				}
			}
			else if (myAgent.isPlayer == 4 && (objectInfo.currentlyOnPlayer != 4 || !objectInfo.hasSetParent))
			{
				objectInfo.currentlyOnPlayer = 4;
				objectInfo.transform.SetParent(gc.objectInfoNestP4.transform);
				objectInfo.gameObject.layer = gc.objectInfoNestP4.layer;
				objectInfo.hasSetParent = true;
				objectInfo.canvas.enabled = true;
				objectInfo.isActive = true;
				objectInfo.fakeActive = true;
			}
		}
		objectInfo.playfieldObject = myPlayfieldObject;
		objectInfo.myAgent = myAgent;
		// This is the same slot SpawnAllObjectInfo checks to avoid spawning a second panel.
		myPlayfieldObject.objectInfo[myAgent.isPlayer - 1] = objectInfo;
		myPlayfieldObject.showingObjectInfo = true;
		gc.objectInfoList.Add(objectInfo);
		if (myPlayfieldObject.playfieldObjectType == "Agent")
		{
			Agent agent = (Agent)myPlayfieldObject;
			// Health bars refresh only in "Normal" levels. In split screen they refresh only when
			// the agent is on myAgent's camera.
			if (gc.levelType == "Normal" && agent.agentHealthBar != null)
			{
				if (gc.splitScreen)
				{
					if (agent.AgentOnCameraQuick(myAgent))
					{
						agent.agentHealthBar.ChangeHealth(true, false);
					}
				}
				else
				{
					agent.agentHealthBar.ChangeHealth(true, false);
				}
			}
			objectInfo.otherAgent = agent;
			objectInfo.objectReal = null;
		}
		else
		{
			// Anything that is not an agent is cast to ObjectReal, so callers must pass only
			// agents or ObjectReals.
			objectInfo.objectReal = (ObjectReal)myPlayfieldObject;
			objectInfo.otherAgent = null;
		}
		return objectInfo;
	}

	/// <summary>
	/// flag decides whether an indicator spawns. It returns the new indicator, or null when none
	/// spawns.
	/// </summary>
	public StateIndicator SpawnStateIndicator(PlayfieldObject myPlayfieldObject, string myIndicator)
	{
		UnityEngine.Vector3 localPosition = default(UnityEngine.Vector3);
		bool flag = true;
		if (myPlayfieldObject.stateIndicator != null)
		{
			// While a Search, SearchStatic or StartBattle animation is playing, a new Search
			// request is ignored.
			if (myPlayfieldObject.stateIndicator.curAnim == "Search" || myPlayfieldObject.stateIndicator.curAnim == "SearchStatic" || myPlayfieldObject.stateIndicator.curAnim == "StartBattle")
			{
				if (myIndicator == "Search")
				{
					flag = false;
				}
			}
			// Dizzy and Electrocuted indicators do not replace an animation that is already
			// running.
			if (myPlayfieldObject.stateIndicator.curAnim != string.Empty && myPlayfieldObject.stateIndicator.curAnim != "NoAnim" && (myIndicator == "DizzyStarsHigh" || myIndicator == "Electrocuted"))
			{
				flag = false;
			}
		}
		else if (myIndicator == string.Empty || myIndicator == "NoAnim")
		{
			flag = false;
		}
		if (flag && myPlayfieldObject.playfieldObjectType == "Agent")
		{
			Agent agent = (Agent)myPlayfieldObject;
			// Invisible NPCs that are not knocked out show only "Sleep" or clearing requests.
			if (agent.invisible && agent.isPlayer == 0 && !agent.KnockedOut() && myIndicator != "NoAnim" && myIndicator != string.Empty && myIndicator != "Sleep")
			{
				flag = false;
			}
			if (myIndicator == "DizzyStarsHigh" && !agent.dizzy)
			{
				flag = false;
			}
			else if (myIndicator == "Electrocuted" && !agent.electrocuted)
			{
				flag = false;
			}
			else if (!agent.onCamera && !gc.multiplayerMode && (myIndicator == "StartBattle" || myIndicator == "Flee"))
			{
				flag = false;
			}
			// flag2 controls only the sounds. They can play even when flag blocks the visual, for
			// example for an invisible NPC, but dead agents get neither.
			bool flag2 = true;
			if (agent.dead && (myIndicator == "StartBattle" || myIndicator == "Flee" || myIndicator == "Search" || myIndicator == "SearchStatic" || myIndicator == "WerewolfAwareness" || myIndicator == "Electrocuted"))
			{
				flag = false;
				flag2 = false;
			}
			if (flag2)
			{
				switch (myIndicator)
				{
				case "StartBattle":
					gc.audioHandler.Play(myPlayfieldObject, "AgentAlert");
					break;
				case "Search":
					gc.audioHandler.Play(myPlayfieldObject, "AgentInvestigate");
					break;
				}
			}
		}
		if (flag)
		{
			localPosition.x = myPlayfieldObject.tr.position.x;
			// The indicator uses the same stacking height as status text but does not increment
			// the counter.
			localPosition.y = myPlayfieldObject.tr.position.y + 0.36f * (float)(myPlayfieldObject.hasStatusText + 1);
			localPosition.z = -7f;
			StateIndicator stateIndicator = stateIndicatorPrefab.Spawn(localPosition);
			stateIndicator.DoEnable();
			if (!stateIndicator.hasSetParent)
			{
				stateIndicator.transform.SetParent(gc.worldSpaceGUI.stateIndicatorNest.transform);
				stateIndicator.hasSetParent = true;
			}
			stateIndicator.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			stateIndicator.SetupStateIndicator();
			stateIndicator.playfieldObject = myPlayfieldObject;
			// The previous indicator is switched off before it is replaced, so only one indicator
			// per object is tracked.
			if (myPlayfieldObject.stateIndicator != null)
			{
				myPlayfieldObject.stateIndicator.StateIndicatorOff();
			}
			myPlayfieldObject.stateIndicator = stateIndicator;
			stateIndicator.PlayAnim(myIndicator);
			return stateIndicator;
		}
		return null;
	}

	/// <summary>
	/// Maps a damage source to the agent responsible for it, by tag. It returns null for a null
	/// source or an unmatched tag. Each cast assumes the tag matches the component type.
	/// </summary>
	public Agent FindSourceAgent(PlayfieldObject sourceObject)
	{
		if (sourceObject != null)
		{
			if (sourceObject.CompareTag("Melee"))
			{
				return ((Melee)sourceObject).agent;
			}
			if (sourceObject.CompareTag("Bullet"))
			{
				return ((Bullet)sourceObject).agent;
			}
			if (sourceObject.CompareTag("Item"))
			{
				return ((Item)sourceObject).owner;
			}
			if (sourceObject.CompareTag("Explosion"))
			{
				return ((Explosion)sourceObject).agent;
			}
			if (sourceObject.CompareTag("Fire"))
			{
				return ((Fire)sourceObject).agent;
			}
			if (sourceObject.CompareTag("Gas"))
			{
				return ((Gas)sourceObject).agent;
			}
			if (sourceObject.CompareTag("Agent"))
			{
				return (Agent)sourceObject;
			}
		}
		return null;
	}

	/// <summary>
	/// On clients, ObjectReal lighting is deferred until loading completes. Everything else is lit
	/// at once.
	/// </summary>
	public void SetLighting(PlayfieldObject myObject)
	{
		if (!gc.serverPlayer && myObject.CompareTag("ObjectReal"))
		{
			StartCoroutine(WaitToSetLighting(myObject));
		}
		else
		{
			SetLighting2(myObject);
		}
	}

	private IEnumerator WaitToSetLighting(PlayfieldObject myObject)
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		// Unity's null check also catches an object destroyed while waiting.
		if (myObject != null)
		{
			SetLighting2(myObject);
		}
	}

	/// <summary>
	/// ObjectReals and items always get the shared material, and only the shader and light differ
	/// by lighting type. Agents get a lit shader and a child light under Full or Med lighting. Any
	/// other tag is ignored.
	/// </summary>
	public void SetLighting2(PlayfieldObject myObject)
	{
		UnityEngine.Vector3 localScale = default(UnityEngine.Vector3);
		UnityEngine.Vector3 localPosition = default(UnityEngine.Vector3);
		if (myObject.CompareTag("ObjectReal"))
		{
			ObjectReal objectReal = (ObjectReal)myObject;
			try
			{
				// The first ObjectReal's renderer material, a per-renderer instance, becomes the
				// normal template, and a lit copy is made from it. The flag ensures this happens
				// only once. Any exception in this branch is caught and ignored.
				if (!setObjectLightingMaterials)
				{
					normalObjectShaderMaterial = objectReal.spr.GetComponent<Renderer>().material;
					normalObjectShaderMaterial.shader = gc.normalShader;
					litObjectShaderMaterial = UnityEngine.Object.Instantiate(normalObjectShaderMaterial);
					litObjectShaderMaterial.shader = gc.litShader;
					setObjectLightingMaterials = true;
				}
				if (gc.lightingType == "Full" || gc.lightingType == "Med")
				{
					// Objects marked noLight still get the lit shader but no light spawned.
					if (!objectReal.noLight)
					{
						objectReal.spr.GetComponent<Renderer>().sharedMaterial = objectRealsMaterial;
						objectReal.defaultShader = gc.litShader;
						StartCoroutine(SetLightingLater(objectReal));
					}
					else
					{
						objectReal.spr.GetComponent<Renderer>().sharedMaterial = objectRealsMaterial;
						objectReal.defaultShader = gc.litShader;
					}
				}
				else
				{
					objectReal.spr.GetComponent<Renderer>().sharedMaterial = objectRealsMaterial;
					objectReal.defaultShader = gc.normalShader;
				}
			}
			catch
			{
			}
		}
		else if (myObject.CompareTag("Item") || myObject.CompareTag("Wreckage"))
		{
			Item item = (Item)myObject;
			if (!setItemLightingMaterials)
			{
				normalItemShaderMaterial = item.spriteTr.GetComponent<Renderer>().material;
				normalItemShaderMaterial.shader = gc.normalShader;
				litItemShaderMaterial = UnityEngine.Object.Instantiate(normalItemShaderMaterial);
				litItemShaderMaterial.shader = gc.litShader;
				setItemLightingMaterials = true;
			}
			if (gc.lightingType == "Full" || gc.lightingType == "Med")
			{
				// Real items get a temporary light and keep the normal shader. "NonItem" items get
				// the lit shader with no light.
				if (item.invItem.itemType != "NonItem")
				{
					item.spriteTr.GetComponent<Renderer>().sharedMaterial = itemsMaterial;
					SpawnLightTemp(myObject.transform.position, myObject, "Item");
					myObject.defaultShader = gc.normalShader;
				}
				else
				{
					item.spriteTr.GetComponent<Renderer>().sharedMaterial = itemsMaterial;
					myObject.defaultShader = gc.litShader;
				}
			}
			else
			{
				item.spriteTr.GetComponent<Renderer>().sharedMaterial = itemsMaterial;
				myObject.defaultShader = gc.normalShader;
			}
		}
		else
		{
			if (!myObject.CompareTag("Agent"))
			{
				return;
			}
			Agent agent = (Agent)myObject;
			// Object agents are skipped entirely.
			if (agent.objectAgent)
			{
				return;
			}
			if (!(gc.lightingType == "Full") && !(gc.lightingType == "Med"))
			{
				myObject.defaultShader = gc.normalShader;
				return;
			}
			myObject.defaultShader = gc.litShader;
			// Agents reuse a child light named "LightRealAgent", scaled to 4×4. Dead agents have
			// it lowered by 0.2.
			LightReal component = agent.agentSpriteTransform.Find("LightRealAgent").GetComponent<LightReal>();
			component.agentLight = true;
			localScale.x = 4f;
			localScale.y = 4f;
			localScale.z = 1f;
			component.tr.localScale = localScale;
			if (agent.dead)
			{
				localPosition.x = 0f;
				localPosition.y = -0.2f;
				localPosition.z = 0f;
				component.tr.localPosition = localPosition;
			}
			if (agent.isPlayer > 0)
			{
				// For player agents, the light moves 0.5 lower on world z than its current
				// position.
				component.transform.position = new UnityEngine.Vector3(component.transform.position.x, component.transform.position.y, component.transform.position.z - 0.5f);
			}
			myObject.lightReal = component;
			// The light is hidden while the agent is invisible.
			if (agent.invisible || agent.rogueVisionInvisible)
			{
				component.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Waits one frame, then spawns a light only if the object still exists, is active and has no
	/// light yet. On a streaming-world client it first waits for the object's chunk to load.
	/// </summary>
	private IEnumerator SetLightingLater(ObjectReal objectReal)
	{
		Vector3 localScale = default(Vector3);
		yield return null;
		if (objectReal != null && objectReal.lightReal == null && objectReal.gameObject.activeSelf)
		{
			if (gc.streamingWorld && !gc.serverPlayer)
			{
				while (!gc.streamingWorldController.StreamingLoaded(objectReal.startingChunk, objectReal.startingChunkReal))
				{
					yield return null;
				}
			}
			// Indoor lights are scaled to 3×3 and stored in lightReal. Outdoor lights are spawned
			// but not stored, so lightReal stays null.
			if (gc.tileInfo.IsIndoors(objectReal.tr.position))
			{
				LightReal lightReal = SpawnLightReal(objectReal.transform.position, objectReal, 1);
				localScale.x = 3f;
				localScale.y = 3f;
				localScale.z = 1f;
				lightReal.tr.localScale = localScale;
				objectReal.lightReal = lightReal;
			}
			else
			{
				SpawnLightReal(objectReal.transform.position, objectReal, 1);
			}
		}
	}
}

/*
 * Plays the end-of-run cinematic. It freezes the players, hides the interface and clears hazards.
 * On the good ending it then gathers a crowd at the podium, plays the winner's character-specific
 * speech and a run of dialogue-box lines, and ends with music, dancing and the credits.
 * StartCinematics (good ending) and StartCinematics2 (bad ending) each start two coroutines in the
 * same frame: EndingCinematicStart does the one-off scene cleanup, while EndingCinematic or
 * EndingCinematic2 drives the timed sequence. The flags endingState, readyForDancing, endingMusic
 * and startedEndingMusic are shared by MusicEnd, SetDancingWhenPossible and
 * CheckForWinnerAgentNull to hand control between them. The server chooses the crowd, and clients
 * rebuild it from each agent's oma.endingCrowdAgent marker (1 while walking to the podium, 2 once
 * listening).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class Ending : MonoBehaviour
{
	/// <summary>
	/// Cached from the static GameController in Awake, so it is set before Start or any cinematic
	/// entry point runs.
	/// </summary>
	private GameController gc;

	public string tutorialPart;

	/// <summary>
	/// Assigned only by WaitForPlayerAgent, once the real player agent exists.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// The agent speaking at the podium, set from the argument in both EndingCinematicStart and
	/// EndingCinematic; in multiplayer CheckForWinnerAgentNull watches for it becoming null.
	/// </summary>
	public Agent winnerAgent;

	/// <summary>
	/// Passed as the speaker to every dialogueBox.ShowText call here; nothing in this class assigns
	/// it.
	/// </summary>
	public Agent tutorialAgent;

	/// <summary>
	/// The three randomCrowdPerson fields are refilled by each FindRandomCrowdPeople call and may
	/// be left null, which is why every use in the speeches checks them first.
	/// </summary>
	public Agent randomCrowdPerson1;

	public Agent randomCrowdPerson2;

	public Agent randomCrowdPerson3;

	public float timeCheck;

	public int tutorialPeopleKilled;

	public bool noTeleport;

	/// <summary>
	/// Progress of the ending: 1 once EndingCinematicStart runs, 2 when the credits list is shown,
	/// 3 after CreditsFinished. CheckForWinnerAgentNull only keeps watching while it is below 2.
	/// </summary>
	public int endingState;

	/// <summary>
	/// Set after the final dialogue of the good ending; it switches crowd agents to dancing and
	/// releases MusicEnd to start the credits track.
	/// </summary>
	public bool readyForDancing;

	/// <summary>
	/// True from the start of MusicEnd until 1.5 s after the ending sound is played; the end of the
	/// cinematic waits for it to clear.
	/// </summary>
	public bool endingMusic;

	/// <summary>
	/// Set once MusicEnd begins, so CheckForWinnerAgentNull does not start the music end a second
	/// time; MusicDrumTiming loops until it is true.
	/// </summary>
	public bool startedEndingMusic;

	/// <summary>
	/// Set only by StartCinematics2.
	/// </summary>
	public bool badEnding;

	/// <summary>
	/// Handles kept so CheckForWinnerAgentNull can stop both running halves of the cinematic if the
	/// winner disappears.
	/// </summary>
	public Coroutine endingCoroutine;

	public Coroutine endingCoroutine2;

	public Coroutine setDancingCoroutine;

	/// <summary>
	/// Holds the most recent ShowText coroutine; callers wait on dialogueBox.finished rather than
	/// on this handle.
	/// </summary>
	public Coroutine dialogueBoxCoroutine;

	/// <summary>
	/// Agents chosen to gather at the podium. On the server, FindCrowdAgents fills it; on clients
	/// it is rebuilt from agents whose endingCrowdAgent is above 0.
	/// </summary>
	public List<Agent> crowdAgents = new List<Agent>();

	/// <summary>
	/// Crowd agents that have reached their spot and turned to face the winner. On the server,
	/// WalkToPodium adds them; on clients it is rebuilt from endingCrowdAgent == 2. The speeches
	/// pick speakers from this list.
	/// </summary>
	public List<Agent> crowdAgentsListening = new List<Agent>();

	public Ending()
	{
	}

	private void Awake()
	{
		this.gc = GameController.gameController;
	}

	private void Start()
	{
		base.StartCoroutine(this.WaitForPlayerAgent());
	}

	/// <summary>
	/// Waits first for gc.playerAgent to exist, then until it is no longer the placeholder named
	/// "TempPlayerAgent", so agent only ever receives the final player agent.
	/// </summary>
	private IEnumerator WaitForPlayerAgent()
	{
		while (this.gc.playerAgent == null)
		{
			yield return null;
		}
		while (this.gc.playerAgent.name == "TempPlayerAgent")
		{
			yield return null;
		}
		this.agent = this.gc.playerAgent;
		yield break;
	}

	/// <summary>
	/// "Small" selects the DialogueBox2 child of the main GUI; any other value, including the
	/// "Large" used here, selects DialogueBox. All three references are updated together so gc and
	/// mainGUI show and poll the same box.
	/// </summary>
	public void SetDialogueBox(string boxType)
	{
		if (boxType == "Small")
		{
			this.gc.dialogueBox = this.gc.mainGUI.transform.Find("DialogueBox2").GetComponent<DialogueBox>();
			this.gc.mainGUI.dialogueBox = this.gc.dialogueBox.gameObject;
			this.gc.mainGUI.dialogueBoxScript = this.gc.dialogueBox.GetComponent<DialogueBox>();
		}
		else
		{
			this.gc.dialogueBox = this.gc.mainGUI.transform.Find("DialogueBox").GetComponent<DialogueBox>();
			this.gc.mainGUI.dialogueBox = this.gc.dialogueBox.gameObject;
			this.gc.mainGUI.dialogueBoxScript = this.gc.dialogueBox.GetComponent<DialogueBox>();
		}
	}

	/// <summary>
	/// A lighter entry point than StartCinematics. It freezes only gc.playerAgent, ends local
	/// interactions and hides local interfaces, then starts the cinematic camera on the winner. It
	/// starts no coroutines, touches no hazards and does not invalidate the save.
	/// </summary>
	public void StartCinematicsClient(Agent myWinnerAgent)
	{
		Debug.Log(string.Concat(new object[]
		{
			"StartCinematicsClient ",
			myWinnerAgent,
			" - ",
			myWinnerAgent.agentName
		}));
		this.gc.playerAgent.stopTime = true;
		// Objects a local player is using are released, and justPressedInteract is cleared so the
		// interact press held at that moment is not acted on after the interface returns.
		for (int num = 0; num < this.gc.objectRealList.Count; num++)
		{
			if (this.gc.objectRealList[num].interactingAgent != null)
			{
				Agent interactingAgent = this.gc.objectRealList[num].interactingAgent;
				if (interactingAgent.localPlayer)
				{
					this.gc.objectRealList[num].StopInteraction();
					interactingAgent.mainGUI.invInterface.justPressedInteract = false;
				}
			}
		}
		// Only local players have their own GUI objects to hide; remote players are skipped.
		for (int num2 = 0; num2 < this.gc.playerAgentList.Count; num2++)
		{
			Agent agent = this.gc.playerAgentList[num2];
			if (agent.localPlayer)
			{
				agent.mainGUI.HideEverything();
				agent.mainGUI.invInterface.HideTarget();
				agent.worldSpaceGUI.HideEverything();
				agent.mainGUI.invInterface.HideDraggedItem();
			}
		}
		// StartCinematic is called before currentCinematic and HideInterface are set, and
		// EndingCinematicStart repeats the same order.
		this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
		this.gc.cinematics.canSkip = false;
		this.gc.cinematics.StartCinematic();
		this.gc.cinematics.currentCinematic = "Ending";
		this.gc.cinematics.HideInterface();
		// Buff-display icons for the special ability and both armor slots are removed from each
		// local player's inventory display during the cinematic.
		for (int num3 = 0; num3 < this.gc.playerAgentList.Count; num3++)
		{
			if (this.gc.playerAgentList[num3].localPlayer)
			{
				this.gc.playerAgentList[num3].inventory.buffDisplay.RemoveSpecialAbility();
				this.gc.playerAgentList[num3].inventory.buffDisplay.RemoveArmor("Armor");
				this.gc.playerAgentList[num3].inventory.buffDisplay.RemoveArmor("ArmorHead");
			}
		}
		// The camera starts on the winner; EndingCinematic later moves the focus to the podium.
		this.gc.cinematics.cameraFocus = myWinnerAgent.transform;
		Debug.Log(string.Concat(new object[]
		{
			"StartCinematicsClient2 ",
			myWinnerAgent,
			" - ",
			myWinnerAgent.agentName
		}));
	}

	/// <summary>
	/// Good-ending entry point. It freezes every active player (two in coop, four in four-player
	/// mode), hides local interfaces, stops object sounds and invalidates the save, then starts the
	/// cleanup and speech coroutines together.
	/// </summary>
	public void StartCinematics(Agent myWinnerAgent)
	{
		Debug.Log(string.Concat(new object[]
		{
			"StartCinematics ",
			myWinnerAgent,
			" - ",
			myWinnerAgent.agentName
		}));
		this.gc.playerAgent.stopTime = true;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.playerAgent2.stopTime = true;
			if (this.gc.fourPlayerMode)
			{
				this.gc.playerAgent3.stopTime = true;
				this.gc.playerAgent4.stopTime = true;
			}
		}
		for (int num = 0; num < this.gc.playerAgentList.Count; num++)
		{
			Agent agent = this.gc.playerAgentList[num];
			if (agent.localPlayer)
			{
				agent.mainGUI.HideEverything();
				agent.mainGUI.invInterface.HideTarget();
				agent.worldSpaceGUI.HideEverything();
				agent.mainGUI.invInterface.HideDraggedItem();
			}
		}
		for (int num2 = 0; num2 < this.gc.objectRealList.Count; num2++)
		{
			// StopSoundsOnDeath is applied to every real object, so looping object sounds stop
			// before the speech music starts.
			this.gc.audioHandler.StopSoundsOnDeath(this.gc.objectRealList[num2]);
		}
		// The save is invalidated on every build except the console one, with the multiplayer flag
		// passed through.
		if (!this.gc.consoleVersion)
		{
			this.gc.saveGame.Invalidate(this.gc.multiplayerMode);
		}
		// On a multiplayer server, each slot's next character is copied into its current
		// character. The loop runs over currentCharacter's length, so nextCharacter needs at least
		// as many entries.
		if (this.gc.serverPlayer && this.gc.multiplayerMode)
		{
			for (int num3 = 0; num3 < this.gc.networkManagerB.currentCharacter.Count; num3++)
			{
				this.gc.networkManagerB.currentCharacter[num3] = this.gc.networkManagerB.nextCharacter[num3];
			}
		}
		// Both coroutines start in the same frame. If loading is already complete,
		// EndingCinematicStart contains no yield before its end, so its whole cleanup runs inside
		// this call before EndingCinematic begins.
		this.endingCoroutine = base.StartCoroutine(this.EndingCinematicStart(myWinnerAgent));
		this.endingCoroutine2 = base.StartCoroutine(this.EndingCinematic(myWinnerAgent));
	}

	/// <summary>
	/// One-off cleanup run alongside the speech coroutine. It resets the ending state and clears
	/// statuses, interactions, hazards, fires and bullets so nothing moves or hurts anyone during
	/// the speech. Only the hazard, fire and item work is limited to the server.
	/// </summary>
	public IEnumerator EndingCinematicStart(Agent myWinnerAgent)
	{
		Debug.Log(string.Concat(new object[]
		{
			"EndingCinematicStart ",
			myWinnerAgent,
			" - ",
			myWinnerAgent.agentName
		}));
		// Both halves of the cinematic wait for the level to finish loading; once it has, nothing
		// below yields, so the cleanup finishes in a single frame.
		if (!this.gc.loadComplete)
		{
			while (!this.gc.loadComplete)
			{
				yield return null;
			}
		}
		if (this.gc.musicOn)
		{
			// Starts the speech music track. MusicEnd later turns looping off and waits for this
			// clip to finish before it plays the ending sound.
			this.gc.musicPlayer.clip = this.gc.sessionDataBig.musicTrackDic["SpeechMain"];
			this.gc.audioHandler.MusicPlay();
		}
		this.winnerAgent = myWinnerAgent;
		// Watches for the winner vanishing in multiplayer; outside multiplayer the coroutine exits
		// at once.
		base.StartCoroutine(this.CheckForWinnerAgentNull());
		// The per-ending state and both crowd lists are reset here. EndingCinematic fills the
		// crowd only after further yields, so the lists are already cleared when it does.
		this.endingState = 1;
		this.readyForDancing = false;
		this.endingMusic = false;
		this.startedEndingMusic = false;
		this.crowdAgents.Clear();
		this.crowdAgentsListening.Clear();
		this.setDancingCoroutine = null;
		for (int num = 0; num < this.gc.playerAgentList.Count; num++)
		{
			if (this.gc.playerAgentList[num].localPlayer)
			{
				this.gc.playerAgentList[num].statusEffects.RemoveAllStatusEffects(false);
				this.gc.playerAgentList[num].statusEffects.ExitBox(false);
			}
		}
		// Only the first mayor found is examined. If that mayor is alive and has at least one
		// owner, the turnover is recorded as "Enslaved"; the loop ends at the first mayor either
		// way.
		for (int num2 = 0; num2 < this.gc.agentList.Count; num2++)
		{
			Agent agent = this.gc.agentList[num2];
			if (agent.isMayor)
			{
				if (agent.slaveOwners.Count <= 0 || agent.dead)
				{
					break;
				}
				this.SetMayorTurnover("Enslaved");
				break;
			}
		}
		// Each agent is handled inside its own try/catch, so one agent that throws does not stop
		// the remaining markers from being removed.
		for (int num3 = 0; num3 < this.gc.agentList.Count; num3++)
		{
			Agent agent2 = this.gc.agentList[num3];
			try
			{
				if (agent2.oma.bodyGuarded && agent2.nonQuestObjectMarker != null)
				{
					agent2.nonQuestObjectMarker.DestroyMe();
				}
			}
			catch
			{
			}
		}
		// Hazard shutdown and fire and item cleanup run only on the server.
		if (this.gc.serverPlayer)
		{
			if (this.gc.multiplayerMode)
			{
				for (int num4 = 0; num4 < this.gc.playerAgentList.Count; num4++)
				{
					// Every player other than the winner has its objectMultAgent.netAgent pointed
					// at the winner.
					if (this.gc.playerAgentList[num4] != this.winnerAgent)
					{
						this.gc.playerAgentList[num4].objectMultAgent.netAgent = this.winnerAgent;
					}
				}
			}
			for (int num5 = 0; num5 < this.gc.objectRealList.Count; num5++)
			{
				ObjectReal objectReal = this.gc.objectRealList[num5];
				// Security cams, laser emitters and fire spewers are switched off only if they
				// still work and are not destroyed. Fire hydrants take a separate branch that
				// casts to FireHydrant and calls its own MakeNonFunctional whenever the hydrant is
				// not destroyed.
				if (objectReal.objectName == "SecurityCam" || objectReal.objectName == "LaserEmitter" || objectReal.objectName == "FireSpewer")
				{
					if (!objectReal.destroyed && objectReal.functional)
					{
						objectReal.MakeNonFunctional(null);
					}
				}
				else if (objectReal.objectName == "FireHydrant" && !objectReal.destroyed)
				{
					((FireHydrant)objectReal).MakeNonFunctional(null);
				}
			}
			// Fires are drained from the front of the list. The explicit Remove after DestroyMe
			// means the loop still advances even if DestroyMe throws or leaves the fire in the
			// list.
			while (this.gc.firesList.Count > 0)
			{
				Fire fire = this.gc.firesList[0];
				try
				{
					fire.DestroyMe();
				}
				catch
				{
				}
				this.gc.firesList.Remove(fire);
			}
			// Each item's state indicator, audio, flashing and danger highlight are turned off so
			// no item is shown as active during the ending.
			for (int num6 = 0; num6 < this.gc.itemList.Count; num6++)
			{
				Item item = this.gc.itemList[num6];
				if (item.stateIndicator != null)
				{
					item.stateIndicator.StateIndicatorOff();
				}
				item.StopItemAudio();
				item.objectSprite.flashingRepeatedly = false;
				item.objectSprite.dangerous = false;
			}
		}
		// For every agent, local-player interactions are ended, mind control is dropped, and the
		// Dizzy and Frozen effects are removed if present.
		for (int num7 = 0; num7 < this.gc.agentList.Count; num7++)
		{
			if (this.gc.agentList[num7].interactingAgent != null)
			{
				Agent interactingAgent = this.gc.agentList[num7].interactingAgent;
				if (interactingAgent.localPlayer)
				{
					this.gc.agentList[num7].StopInteraction();
					interactingAgent.mainGUI.invInterface.justPressedInteract = false;
				}
			}
			this.gc.agentList[num7].oma.mindControlled = false;
			if (this.gc.agentList[num7].dizzy)
			{
				this.gc.agentList[num7].statusEffects.RemoveStatusEffect("Dizzy");
			}
			if (this.gc.agentList[num7].frozen)
			{
				this.gc.agentList[num7].statusEffects.RemoveStatusEffect("Frozen");
			}
		}
		for (int num8 = 0; num8 < this.gc.objectRealList.Count; num8++)
		{
			if (this.gc.objectRealList[num8].interactingAgent != null)
			{
				Agent interactingAgent2 = this.gc.objectRealList[num8].interactingAgent;
				if (interactingAgent2.localPlayer)
				{
					this.gc.objectRealList[num8].StopInteraction();
					interactingAgent2.mainGUI.invInterface.justPressedInteract = false;
				}
			}
		}
		// Bullets are drained the same way as fires, but on every peer, not only on the server.
		while (this.gc.bulletList.Count > 0)
		{
			Bullet bullet = this.gc.bulletList[0];
			try
			{
				bullet.DestroyMe();
			}
			catch
			{
			}
			this.gc.bulletList.Remove(bullet);
		}
		// The gameplay camera follows the winner, while the cinematic player stays the local
		// player agent.
		this.gc.cameraScript.playerAgent = this.winnerAgent;
		this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
		this.gc.cinematics.canSkip = false;
		this.gc.cinematics.StartCinematic();
		this.gc.cinematics.currentCinematic = "Ending";
		this.gc.cinematics.HideInterface();
		for (int num9 = 0; num9 < this.gc.playerAgentList.Count; num9++)
		{
			if (this.gc.playerAgentList[num9].localPlayer)
			{
				this.gc.playerAgentList[num9].inventory.buffDisplay.RemoveSpecialAbility();
				this.gc.playerAgentList[num9].inventory.buffDisplay.RemoveArmor("Armor");
				this.gc.playerAgentList[num9].inventory.buffDisplay.RemoveArmor("ArmorHead");
			}
		}
		Debug.Log(string.Concat(new object[]
		{
			"EndingCinematicStart 2 ",
			myWinnerAgent,
			" - ",
			myWinnerAgent.agentName
		}));
		yield break;
	}

	/// <summary>
	/// Drives the good ending. It moves the winner onto the podium, gathers and waits for a crowd,
	/// plays the character speech, runs the dialogue-box lines and ends with dancing and credits.
	/// Every pause is a coroutine yield, so total length depends on the branch taken.
	/// </summary>
	public IEnumerator EndingCinematic(Agent myWinnerAgent)
	{
		Debug.Log(string.Concat(new object[]
		{
			"EndingCinematic ",
			myWinnerAgent,
			" - ",
			myWinnerAgent.agentName
		}));
		// Focus is set before the load wait, so the camera sits on the winner even while loading.
		this.gc.cinematics.cameraFocus = myWinnerAgent.transform;
		if (!this.gc.loadComplete)
		{
			while (!this.gc.loadComplete)
			{
				yield return null;
			}
		}
		this.gc.exitPoint.DoExitUnlocks();
		// In single-player, one frame is skipped and then the sequence waits until any quest
		// notification has left the screen, so the two do not overlap.
		if (!this.gc.multiplayerMode)
		{
			yield return null;
			while (this.gc.mainGUI.questNotification.messageOnScreen)
			{
				yield return null;
			}
		}
		this.winnerAgent = myWinnerAgent;
		if (this.gc.multiplayerMode && this.gc.serverPlayer)
		{
			// Only a multiplayer server sends the RPC that starts the cinematic on clients.
			this.winnerAgent.objectMult.CallRpcStartEndingCinematic();
		}
		Podium podium = null;
		Vector3 myPodiumPos = Vector3.zero;
		// The first object named "Podium" is used; myPodiumPos stays at zero until one is found.
		for (int num = 0; num < this.gc.objectRealList.Count; num++)
		{
			if (this.gc.objectRealList[num].objectName == "Podium")
			{
				podium = (Podium)this.gc.objectRealList[num];
				myPodiumPos = podium.tr.position;
				break;
			}
		}
		if (this.winnerAgent.localPlayer)
		{
			// Only the owner of the winner agent moves it: 0.32 units above the podium origin,
			// keeping its own z.
			this.winnerAgent.tr.position = new Vector3(myPodiumPos.x, myPodiumPos.y + 0.32f, this.winnerAgent.tr.position.z);
		}
		this.gc.cinematics.cameraFocus = podium.cameraFocus;
		// On the server, when the winner is a Bouncer, each Musician employed by it is revived if
		// dead. If it is more than 14 units away, it is teleported to 1.28 right and 4 below the
		// winner, with spawn effects at both ends. Any revived or moved musician has its brain
		// reactivated and is updated at once.
		if (this.gc.serverPlayer && this.winnerAgent.agentName == "Bouncer")
		{
			for (int num2 = 0; num2 < this.gc.agentList.Count; num2++)
			{
				Agent agent = this.gc.agentList[num2];
				if (agent.agentName == "Musician")
				{
					if (agent.employer == this.winnerAgent)
					{
						bool flag = false;
						if (agent.dead)
						{
							agent.statusEffects.Resurrect(false);
							flag = true;
						}
						if (Vector2.Distance(agent.tr.position, this.winnerAgent.tr.position) > 14f)
						{
							agent.SpawnParticleEffect("Spawn", agent.tr.position);
							agent.tr.position = new Vector3(this.winnerAgent.tr.position.x + 1.28f, this.winnerAgent.tr.position.y - 4f, agent.tr.position.z);
							agent.SpawnParticleEffect("Spawn", agent.tr.position);
							this.gc.audioHandler.Play(agent, "SpawnOnClients");
							flag = true;
						}
						if (flag)
						{
							agent.brainUpdate.activeNextUpdate = true;
							agent.SetBrainActive(true);
							agent.AgentOnCamera();
							agent.AgentLateUpdate();
						}
					}
				}
			}
		}
		// One frame passes before the winner turns toward the podium, so the earlier position
		// change has been applied.
		yield return null;
		if (this.winnerAgent.localPlayer)
		{
			this.winnerAgent.movement.RotateToPosition(myPodiumPos);
		}
		// Crowd spots lie in a box in front of the podium: x from podium-2 to podium+2, y from
		// podium-5 to podium-1. With the podium at (10, 20), spots fall in x 8..12 and y 15..19.
		float westPos = myPodiumPos.x - 2f;
		float eastPos = myPodiumPos.x + 2f;
		float northPos = myPodiumPos.y - 1f;
		float southPos = myPodiumPos.y - 5f;
		// Every agent stops its current path and gets gang 0, so no agent is still following group
		// movement when the crowd is sent to the podium.
		for (int num3 = 0; num3 < this.gc.agentList.Count; num3++)
		{
			this.gc.agentList[num3].movement.PathStop();
			this.gc.agentList[num3].gang = 0;
		}
		yield return new WaitForSeconds(0.2f);
		if (this.gc.serverPlayer)
		{
			// The search radius around the winner grows from 20 to 30 to 40 units until at least
			// three agents qualify. FindCrowdAgents skips agents already listed, so each wider
			// pass only adds newcomers.
			this.FindCrowdAgents(20f, westPos, eastPos, northPos, southPos);
			if (this.crowdAgents.Count < 3)
			{
				this.FindCrowdAgents(30f, westPos, eastPos, northPos, southPos);
			}
			if (this.crowdAgents.Count < 3)
			{
				this.FindCrowdAgents(40f, westPos, eastPos, northPos, southPos);
			}
			// If fewer than three qualify even at 40 units, the crowd is dropped entirely and the
			// ending follows the nobody-nearby path.
			if (this.crowdAgents.Count < 3)
			{
				this.crowdAgents.Clear();
			}
			else
			{
				for (int num4 = 0; num4 < this.crowdAgents.Count; num4++)
				{
					Agent agent2 = this.crowdAgents[num4];
					// Each crowd agent gets a random spot in the box. The spot is kept in
					// podiumPos so WalkToPodium can send the agent there again if it stops short,
					// and endingCrowdAgent = 1 tells clients the agent is in the crowd.
					Vector2 vector = new Vector2(UnityEngine.Random.Range(westPos, eastPos), UnityEngine.Random.Range(southPos, northPos));
					agent2.SetFinalDestPosition(vector);
					agent2.podiumPos = vector;
					agent2.SetFinalDestObject(null);
					agent2.pathing = 1;
					agent2.SetTraversable("AttackFlee");
					agent2.dontWalkGang = false;
					agent2.StartCoroutine(this.WalkToPodium(agent2));
					agent2.oma.endingCrowdAgent = 1;
				}
			}
		}
		else if (this.gc.playerAgent != this.winnerAgent)
		{
			Vector2 vector2 = new Vector2(UnityEngine.Random.Range(westPos, eastPos), UnityEngine.Random.Range(southPos, northPos));
			this.gc.playerAgent.tr.position = vector2;
			this.gc.playerAgent.movement.RotateToObject(this.winnerAgent.gameObject);
		}
		this.setDancingCoroutine = base.StartCoroutine(this.SetDancingWhenPossible());
		this.winnerAgent.SayDialogue(false, "Ahem");
		// Waits for at least three listeners for up to 25 seconds of accumulated frame time. If
		// there is no crowd, the server simply pauses 3 s.
		float timeWaiting = 0f;
		float timeLimitWaiting = 25f;
		if (this.gc.serverPlayer)
		{
			if (this.crowdAgents.Count != 0)
			{
				while (this.crowdAgentsListening.Count < 3 && timeWaiting < timeLimitWaiting)
				{
					timeWaiting += Time.deltaTime;
					yield return null;
				}
			}
			else
			{
				yield return new WaitForSeconds(3f);
			}
		}
		else
		{
			// Clients pause 3 s, then build the crowd from the endingCrowdAgent markers sent by
			// the server and rebuild the listener list every frame until three are listening or
			// the limit is reached.
			yield return new WaitForSeconds(3f);
			for (int num5 = 0; num5 < this.gc.agentList.Count; num5++)
			{
				if (this.gc.agentList[num5].oma.endingCrowdAgent > 0)
				{
					this.crowdAgents.Add(this.gc.agentList[num5]);
				}
			}
			if (this.crowdAgents.Count != 0)
			{
				while (this.crowdAgentsListening.Count < 3 && timeWaiting < timeLimitWaiting)
				{
					this.crowdAgentsListening.Clear();
					for (int num6 = 0; num6 < this.gc.agentList.Count; num6++)
					{
						if (this.gc.agentList[num6].oma.endingCrowdAgent == 2)
						{
							this.crowdAgentsListening.Add(this.gc.agentList[num6]);
						}
					}
					timeWaiting += Time.deltaTime;
					yield return null;
				}
			}
		}
		// Two standard gaps between speech lines: 4.5 s after a short line and 5.5 s after a
		// longer one.
		float dialogTime = 4.5f;
		float dialogTime2 = 5.5f;
		yield return new WaitForSeconds(2f);
		Debug.Log(string.Concat(new object[]
		{
			"EndingCinematic 2 ",
			myWinnerAgent,
			" - ",
			myWinnerAgent.agentName,
			" - ",
			this.crowdAgents.Count,
			" - ",
			timeWaiting
		}));
		// The character speech plays only when a crowd formed and the wait did not time out;
		// otherwise the sequence goes straight to the dialogue box.
		if (this.crowdAgents.Count > 0 && timeWaiting < timeLimitWaiting)
		{
			// Some variant names are mapped onto another name so the switch below finds a speech.
			// Afterwards only Cop (back to Cop2) and Hobo (back to UpperCruster) are restored.
			bool changedName = false;
			if (this.winnerAgent.agentName == "Cop2")
			{
				this.winnerAgent.agentName = "Cop";
				changedName = true;
			}
			else if (this.winnerAgent.agentName == "Guard2")
			{
				this.winnerAgent.agentName = "Guard";
				changedName = true;
			}
			else if (this.winnerAgent.agentName == "UpperCruster")
			{
				this.winnerAgent.agentName = "Hobo";
				changedName = true;
			}
			else if (this.winnerAgent.agentName == "MechFilled")
			{
				this.winnerAgent.agentName = "MechPilot";
				changedName = true;
			}
			string agentName;
			// Names with no case, such as "Custom", match nothing and skip the speech. Each case
			// alternates winner lines with crowd replies, using yields as the pauses.
			switch (agentName = this.winnerAgent.agentName)
			{
			case "Alien":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime2);
				// FindRandomCrowdPeople(1) fills only randomCrowdPerson1, and the same listener
				// then gives all three Alien replies.
				this.FindRandomCrowdPeople(1);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "AlienCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "AlienCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "AlienCrowdWin3");
				}
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Assassin":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Athlete":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				// Athlete picks a new pair of listeners before each cheer, so different people can
				// respond each time.
				this.FindRandomCrowdPeople(2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "AthleteCrowdWin1");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "AthleteCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.FindRandomCrowdPeople(2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "AthleteCrowdWin1");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "AthleteCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(7f);
				this.FindRandomCrowdPeople(2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "AthleteCrowdWin1");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "AthleteCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime);
				break;
			case "Bartender":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(3f);
				this.FindRandomCrowdPeople(2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "BartenderCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(3f);
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "BartenderCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(7f);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Bouncer":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				{
					// The Musician used is the last one in agentList employed by the winner; if
					// there is none, it is the last Musician of any employer. If no Musician
					// exists, only the winner's lines play.
					Agent agent3 = null;
					for (int i = 0; i < this.gc.agentList.Count; i++)
					{
						if (this.gc.agentList[i].agentName == "Musician")
						{
							if (this.gc.agentList[i].employer == this.winnerAgent)
							{
								agent3 = this.gc.agentList[i];
							}
						}
					}
					if (agent3 == null)
					{
						for (int j = 0; j < this.gc.agentList.Count; j++)
						{
							if (this.gc.agentList[j].agentName == "Musician")
							{
								agent3 = this.gc.agentList[j];
							}
						}
					}
					if (agent3 != null)
					{
						agent3.SayDialogue(false, "Win1");
					}
					yield return new WaitForSeconds(dialogTime);
					if (agent3 != null)
					{
						agent3.SayDialogue(false, "Win2");
					}
					yield return new WaitForSeconds(dialogTime2);
					this.winnerAgent.SayDialogue(false, "Win4");
					yield return new WaitForSeconds(dialogTime2);
					break;
				}
			case "Businessman":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(1);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "BusinessmanCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "BusinessmanCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Cannibal":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(1);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "CannibalCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "CannibalCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "CannibalCrowdWin3");
				}
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Comedian":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "ComedianCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(2f);
				// Every listener laughs, each with a randomly chosen Laugh_1 to Laugh_4 line, and
				// the winner's laugh sound plays once.
				for (int k = 0; k < this.crowdAgentsListening.Count; k++)
				{
					this.crowdAgentsListening[k].SayDialogue(false, "Laugh_" + this.gc.Choose<int>(1, 2, 3, 4));
				}
				this.gc.audioHandler.Play(this.winnerAgent, "AgentLaugh");
				yield return new WaitForSeconds(dialogTime);
				break;
			case "Cop":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Courier":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(1);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "CourierCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Demolitionist":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(1);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "DemolitionistCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Doctor":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "DoctorCrowdWin1");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "DoctorCrowdWin2");
				}
				if (this.randomCrowdPerson3 != null)
				{
					this.randomCrowdPerson3.SayDialogue(false, "DoctorCrowdWin3");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "DoctorCrowdWin4");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "DoctorCrowdWin5");
				}
				if (this.randomCrowdPerson3 != null)
				{
					this.randomCrowdPerson3.SayDialogue(false, "DoctorCrowdWin6");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Firefighter":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Gangbanger":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "GangbangerB":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Gorilla":
				// A Gorilla gets the full exchange if it carries a Translator or lacks the
				// CantSpeakEnglish trait; within that branch, Win5 is used when it has the trait
				// and Win8 when it does not.
				if (this.winnerAgent.inventory.HasItem("Translator") || !this.winnerAgent.statusEffects.hasTrait("CantSpeakEnglish"))
				{
					this.winnerAgent.SayDialogue(false, "Win1");
					yield return new WaitForSeconds(dialogTime);
					this.FindRandomCrowdPeople(3);
					if (this.randomCrowdPerson1 != null)
					{
						this.randomCrowdPerson1.SayDialogue(false, "GorillaCrowdWin1");
					}
					yield return new WaitForSeconds(dialogTime2);
					if (this.winnerAgent.statusEffects.hasTrait("CantSpeakEnglish"))
					{
						this.winnerAgent.SayDialogue(false, "Win5");
					}
					else
					{
						this.winnerAgent.SayDialogue(false, "Win8");
					}
					yield return new WaitForSeconds(dialogTime2);
					if (this.randomCrowdPerson1 != null)
					{
						this.randomCrowdPerson1.SayDialogue(false, "GorillaCrowdWin2");
					}
					yield return new WaitForSeconds(dialogTime2);
					this.winnerAgent.SayDialogue(false, "Win6");
					yield return new WaitForSeconds(dialogTime2);
					if (this.randomCrowdPerson1 != null)
					{
						this.randomCrowdPerson1.SayDialogue(false, "GorillaCrowdWin3");
					}
					yield return new WaitForSeconds(dialogTime2);
					this.winnerAgent.SayDialogue(false, "Win7");
					yield return new WaitForSeconds(dialogTime2);
				}
				else
				{
					// Without a translator, up to three listeners that are not Gorillas answer
					// with the QuestionMarks line, and the winner's remaining lines follow.
					this.winnerAgent.SayDialogue(false, "Win1");
					yield return new WaitForSeconds(3f);
					this.FindRandomCrowdPeople(3);
					if (this.randomCrowdPerson1 != null && this.randomCrowdPerson1.agentName != "Gorilla")
					{
						this.randomCrowdPerson1.SayDialogue(false, "QuestionMarks");
					}
					if (this.randomCrowdPerson2 != null && this.randomCrowdPerson2.agentName != "Gorilla")
					{
						this.randomCrowdPerson2.SayDialogue(false, "QuestionMarks");
					}
					if (this.randomCrowdPerson3 != null && this.randomCrowdPerson3.agentName != "Gorilla")
					{
						this.randomCrowdPerson3.SayDialogue(false, "QuestionMarks");
					}
					yield return new WaitForSeconds(3f);
					this.winnerAgent.SayDialogue(false, "Win2");
					yield return new WaitForSeconds(dialogTime2);
					this.winnerAgent.SayDialogue(false, "Win3");
					yield return new WaitForSeconds(dialogTime);
					this.winnerAgent.SayDialogue(false, "Win4");
					yield return new WaitForSeconds(dialogTime2);
				}
				break;
			case "Guard":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(1);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "GuardCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Hacker":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(7f);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "HackerCrowdWin1");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "HackerCrowdWin2");
				}
				if (this.randomCrowdPerson3 != null)
				{
					this.randomCrowdPerson3.SayDialogue(false, "HackerCrowdWin3");
				}
				yield return new WaitForSeconds(dialogTime);
				break;
			case "Hobo":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				yield return new WaitForSeconds(2f);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Mafia":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "MafiaCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "MechPilot":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(1);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "MechPilotCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				// MechPilot's second and third crowd replies reuse the listener picked for the
				// first.
				this.randomCrowdPerson1.SayDialogue(false, "MechPilotCrowdWin2");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				this.randomCrowdPerson1.SayDialogue(false, "MechPilotCrowdWin3");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "RobotPlayer":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "RobotPlayerCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "RobotPlayerCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Scientist":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime);
				this.FindRandomCrowdPeople(2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "ScientistCrowdWin1");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "ScientistCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "ShapeShifter":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win6");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Shopkeeper":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime2);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "ShopkeeperCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "ShopkeeperCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "ShopkeeperCrowdWin3");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "ShopkeeperCrowdWin3");
				}
				if (this.randomCrowdPerson3 != null)
				{
					this.randomCrowdPerson3.SayDialogue(false, "ShopkeeperCrowdWin3");
				}
				yield return new WaitForSeconds(dialogTime);
				break;
			case "Slavemaster":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Soldier":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Thief":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Vampire":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "VampireCrowdWin1");
				}
				yield return new WaitForSeconds(2f);
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "VampireCrowdWin2");
				}
				yield return new WaitForSeconds(2f);
				if (this.randomCrowdPerson3 != null)
				{
					this.randomCrowdPerson3.SayDialogue(false, "VampireCrowdWin3");
				}
				yield return new WaitForSeconds(dialogTime);
				break;
			case "Werewolf":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime);
				for (int l = 0; l < this.crowdAgentsListening.Count; l++)
				{
					this.crowdAgentsListening[l].SayDialogue(false, "Laugh_" + this.gc.Choose<int>(1, 2, 3, 4));
				}
				this.gc.audioHandler.Play(this.winnerAgent, "AgentLaugh");
				yield return new WaitForSeconds(3f);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime);
				break;
			case "Wrestler":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "WrestlerCrowdWin1");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "WrestlerCrowdWin1");
				}
				if (this.randomCrowdPerson3 != null)
				{
					this.randomCrowdPerson3.SayDialogue(false, "WrestlerCrowdWin1");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime);
				this.FindRandomCrowdPeople(3);
				if (this.randomCrowdPerson1 != null)
				{
					this.randomCrowdPerson1.SayDialogue(false, "WrestlerCrowdWin2");
				}
				if (this.randomCrowdPerson2 != null)
				{
					this.randomCrowdPerson2.SayDialogue(false, "WrestlerCrowdWin2");
				}
				if (this.randomCrowdPerson3 != null)
				{
					this.randomCrowdPerson3.SayDialogue(false, "WrestlerCrowdWin2");
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				break;
			case "Zombie":
				this.winnerAgent.SayDialogue(false, "Win1");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win2");
				yield return new WaitForSeconds(dialogTime);
				this.winnerAgent.SayDialogue(false, "Win3");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win4");
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win5");
				yield return new WaitForSeconds(dialogTime2);
				// Every listener except other Zombies answers with a randomly chosen
				// ZombieCrowdWin1 to 3.
				for (int m = 0; m < this.crowdAgentsListening.Count; m++)
				{
					if (this.crowdAgentsListening[m].agentName != "Zombie")
					{
						this.crowdAgentsListening[m].SayDialogue(false, "ZombieCrowdWin" + this.gc.Choose<int>(1, 2, 3));
					}
				}
				yield return new WaitForSeconds(dialogTime2);
				this.winnerAgent.SayDialogue(false, "Win6");
				yield return new WaitForSeconds(dialogTime2);
				break;
			}
			// Undoes the renaming for Cop and UpperCruster; names changed from Guard2 and
			// MechFilled keep their new value.
			if (changedName)
			{
				if (this.winnerAgent.agentName == "Cop")
				{
					this.winnerAgent.agentName = "Cop2";
				}
				else if (this.winnerAgent.agentName == "Hobo")
				{
					this.winnerAgent.agentName = "UpperCruster";
				}
			}
		}
		this.SetDialogueBox("Large");
		this.gc.mainGUI.ShowDialogueBox();
		// The recorded mayor turnover is turned into text. When it is non-empty, a matching
		// "Ending" + turnover line is shown before the standard lines.
		string text = this.winnerAgent.oma.convertIntToMayorTurnover(this.winnerAgent.oma.mayorTurnover);
		if (text != "" && text != null)
		{
			// ShowText runs as its own coroutine, so each line is followed by polling
			// dialogueBox.finished; this keeps the lines in strict order.
			this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Ending" + text, "Dialogue")));
			while (!this.gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		// Picks the second line: NoOneNearby1 when there was no crowd, NoOneNearby3 when the crowd
		// wait timed out, a Custom line for custom characters, and EndingDialog1 otherwise.
		if (this.crowdAgents.Count == 0)
		{
			this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingNoOneNearby1", "Dialogue")));
			while (!this.gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		else if (timeWaiting >= timeLimitWaiting)
		{
			this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingNoOneNearby3", "Dialogue")));
			while (!this.gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		else if (this.winnerAgent.agentName == "Custom")
		{
			this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialogCustom", "Dialogue")));
			while (!this.gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		else
		{
			this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialog1", "Dialogue")));
			while (!this.gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialog2", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialog3", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialog4", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialog5", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		if (this.gc.musicOn)
		{
			base.StartCoroutine(this.MusicEnd());
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialog6", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingDialog7", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		// With no crowd or a timed-out wait, one more line is shown, the box is hidden and the
		// credits follow after 1 s, without dancing.
		if (this.crowdAgents.Count == 0 || timeWaiting >= timeLimitWaiting)
		{
			this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("EndingNoOneNearby2", "Dialogue")));
			while (!this.gc.dialogueBox.finished)
			{
				yield return null;
			}
			this.gc.mainGUI.HideDialogueBox();
			yield return new WaitForSeconds(1f);
		}
		else
		{
			// With a crowd, the sequence waits for endingMusic to clear (or 0.5 s if it is not set
			// or music is off). It then sets readyForDancing, which starts the dancing and the
			// credits track, and allows 4 s before the credits list appears.
			this.gc.mainGUI.HideDialogueBox();
			if (this.gc.musicOn)
			{
				if (this.endingMusic)
				{
					while (this.endingMusic)
					{
						yield return null;
					}
				}
				else
				{
					yield return new WaitForSeconds(0.5f);
				}
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
			this.readyForDancing = true;
			yield return new WaitForSeconds(4f);
		}
		this.gc.mainGUI.ShowCreditsList();
		// Reaching 2 also ends the CheckForWinnerAgentNull loop.
		this.endingState = 2;
		yield break;
	}

	/// <summary>
	/// Multiplayer only. While the ending is below state 2, it checks every frame whether the
	/// winner agent has become null. If so, it stops both cinematic coroutines, hides the dialogue,
	/// returns the camera to the local player, runs the music end if it has not started, sets
	/// readyForDancing and shows the credits, then exits.
	/// </summary>
	private IEnumerator CheckForWinnerAgentNull()
	{
		if (this.gc.multiplayerMode)
		{
			while (this.endingState < 2)
			{
				if (this.winnerAgent == null)
				{
					if (this.endingCoroutine != null)
					{
						base.StopCoroutine(this.endingCoroutine);
					}
					if (this.endingCoroutine2 != null)
					{
						base.StopCoroutine(this.endingCoroutine2);
					}
					this.gc.mainGUI.HideDialogueBox();
					this.gc.cameraScript.playerAgent = this.gc.playerAgent;
					if (!this.startedEndingMusic && this.gc.musicOn)
					{
						base.StartCoroutine(this.MusicEnd());
					}
					if (this.gc.musicOn)
					{
						if (this.endingMusic)
						{
							while (this.endingMusic)
							{
								yield return null;
							}
						}
						else
						{
							yield return new WaitForSeconds(0.5f);
						}
					}
					else
					{
						yield return new WaitForSeconds(0.5f);
					}
					this.readyForDancing = true;
					this.gc.mainGUI.ShowCreditsList();
					break;
				}
				else
				{
					yield return null;
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Waits in steps of 3.933 s until the ending music has started, and does nothing else.
	/// </summary>
	private IEnumerator MusicDrumTiming()
	{
		do
		{
			yield return new WaitForSeconds(3.933f);
		}
		while (!this.startedEndingMusic);
		yield break;
	}

	/// <summary>
	/// Marks the ending music as started and turns looping off, so the speech track plays to its
	/// end. Once it stops, the ending sound plays on the winner and, 1.5 s later, endingMusic is
	/// cleared. The credits track starts only once readyForDancing is set, and until then this
	/// coroutine keeps waiting.
	/// </summary>
	private IEnumerator MusicEnd()
	{
		this.startedEndingMusic = true;
		this.endingMusic = true;
		this.gc.musicPlayer.loop = false;
		while (this.gc.musicPlayer.isPlaying)
		{
			yield return null;
		}
		this.gc.audioHandler.MusicStop();
		this.gc.audioHandler.PlayMust(this.winnerAgent, "SpeechEnding");
		this.gc.musicPlayer.loop = false;
		yield return new WaitForSeconds(1.5f);
		this.endingMusic = false;
		while (!this.readyForDancing)
		{
			yield return null;
		}
		this.gc.musicPlayer.clip = this.gc.sessionDataBig.musicTrackDic["Credits"];
		this.gc.audioHandler.MusicPlay();
		yield break;
	}

	/// <summary>
	/// Adds agents to crowdAgents without clearing it first. A candidate must not be the winner,
	/// dead, an object agent, a hologram, a prisoner, an empty mech or one of the winner's slaves.
	/// It must also have an active brain and be strictly closer than myDist to the winner, except
	/// that local players skip the brain and distance checks. Only myDist and the winner's position
	/// affect the choice.
	/// </summary>
	public void FindCrowdAgents(float myDist, float westPos, float eastPos, float southPos, float northPos)
	{
		for (int num = 0; num < this.gc.agentList.Count; num++)
		{
			Agent agent = this.gc.agentList[num];
			if (!(agent == this.winnerAgent))
			{
				if (!agent.dead)
				{
					if (!agent.objectAgent && !agent.hologram)
					{
						if (agent.prisoner == 0 && !agent.mechEmpty && !agent.slaveOwners.Contains(this.winnerAgent))
						{
							if (agent.brain.active || (agent.isPlayer != 0 && agent.localPlayer))
							{
								if (!this.crowdAgents.Contains(agent))
								{
									if (Vector2.Distance(agent.tr.position, this.winnerAgent.tr.position) < myDist || (agent.isPlayer != 0 && agent.localPlayer))
									{
										this.crowdAgents.Add(agent);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks up to numPeople distinct speakers from the listeners. Listeners that can speak English
	/// and are not empty mechs, cop bots or holograms are preferred; if fewer than numPeople
	/// qualify, all listeners are used. For example, with four listeners of which two are holograms
	/// and numPeople 3, all four become candidates.
	/// </summary>
	public void FindRandomCrowdPeople(int numPeople)
	{
		this.randomCrowdPerson1 = null;
		this.randomCrowdPerson2 = null;
		this.randomCrowdPerson3 = null;
		// Clients have no WalkToPodium updates, so they rebuild the listener list from the markers
		// the server sets.
		if (!this.gc.serverPlayer)
		{
			this.crowdAgentsListening.Clear();
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				if (this.gc.agentList[i].oma.endingCrowdAgent == 2)
				{
					this.crowdAgentsListening.Add(this.gc.agentList[i]);
				}
			}
		}
		List<Agent> list = new List<Agent>();
		for (int j = 0; j < this.crowdAgentsListening.Count; j++)
		{
			if (!this.crowdAgentsListening[j].statusEffects.hasTrait("CantSpeakEnglish") && !this.crowdAgentsListening[j].mechEmpty && !this.crowdAgentsListening[j].copBot && !this.crowdAgentsListening[j].hologram)
			{
				list.Add(this.crowdAgentsListening[j]);
			}
		}
		if (list.Count < numPeople)
		{
			list.Clear();
			for (int k = 0; k < this.crowdAgentsListening.Count; k++)
			{
				list.Add(this.crowdAgentsListening[k]);
			}
		}
		int num = 0;
		// Random.Range with ints excludes its upper bound, so indexes stay inside the list. After
		// 25 tries the draw widens to every listener, and it stops after 50 tries.
		do
		{
			if (num > 25)
			{
				this.randomCrowdPerson1 = this.crowdAgentsListening[UnityEngine.Random.Range(0, this.crowdAgentsListening.Count)];
			}
			else
			{
				this.randomCrowdPerson1 = list[UnityEngine.Random.Range(0, list.Count)];
			}
			num++;
		}
		while (this.randomCrowdPerson1 == null && num < 50);
		num = 0;
		if (numPeople > 1)
		{
			do
			{
				if (num > 25)
				{
					this.randomCrowdPerson2 = this.crowdAgentsListening[UnityEngine.Random.Range(0, this.crowdAgentsListening.Count)];
				}
				else
				{
					this.randomCrowdPerson2 = list[UnityEngine.Random.Range(0, list.Count)];
				}
				// A second pick equal to the first is discarded and drawn again. With only one
				// candidate, every draw repeats the first, so randomCrowdPerson2 stays null after
				// 50 tries.
				if (this.randomCrowdPerson1 == this.randomCrowdPerson2)
				{
					this.randomCrowdPerson2 = null;
				}
				num++;
			}
			while (this.randomCrowdPerson2 == null && num < 50);
		}
		num = 0;
		if (numPeople > 2)
		{
			do
			{
				if (num > 25)
				{
					this.randomCrowdPerson3 = this.crowdAgentsListening[UnityEngine.Random.Range(0, this.crowdAgentsListening.Count)];
				}
				else
				{
					this.randomCrowdPerson3 = list[UnityEngine.Random.Range(0, list.Count)];
				}
				// The third pick must differ from both earlier ones, so it is left null when fewer
				// than three distinct listeners are available.
				if (this.randomCrowdPerson1 == this.randomCrowdPerson3 || this.randomCrowdPerson2 == this.randomCrowdPerson3)
				{
					this.randomCrowdPerson3 = null;
				}
				num++;
			}
			while (this.randomCrowdPerson3 == null && num < 50);
		}
	}

	/// <summary>
	/// Runs every frame while loadComplete stays true. Before readyForDancing it forces all crowd
	/// agents to stop dancing. Afterwards, agents that are standing still dance and agents that are
	/// walking stop dancing. The server works from crowdAgents, while clients use agents whose
	/// endingCrowdAgent is above 0.
	/// </summary>
	private IEnumerator SetDancingWhenPossible()
	{
		do
		{
			if (this.gc.serverPlayer)
			{
				for (int i = 0; i < this.crowdAgents.Count; i++)
				{
					if (this.readyForDancing)
					{
						if (this.crowdAgents[i].walking)
						{
							if (this.crowdAgents[i].dancing)
							{
								this.crowdAgents[i].dancing = false;
							}
						}
						else if (!this.crowdAgents[i].dancing)
						{
							this.crowdAgents[i].dancing = true;
						}
					}
					else if (this.crowdAgents[i].dancing)
					{
						this.crowdAgents[i].dancing = false;
					}
				}
			}
			else
			{
				for (int j = 0; j < this.gc.agentList.Count; j++)
				{
					if (this.gc.agentList[j].oma.endingCrowdAgent > 0)
					{
						if (this.readyForDancing)
						{
							if (this.gc.agentList[j].walking)
							{
								if (this.gc.agentList[j].dancing)
								{
									this.gc.agentList[j].dancing = false;
								}
							}
							else if (!this.gc.agentList[j].dancing)
							{
								this.gc.agentList[j].dancing = true;
							}
						}
						else if (this.gc.agentList[j].dancing)
						{
							this.gc.agentList[j].dancing = false;
						}
					}
				}
			}
			yield return null;
		}
		while (this.gc.loadComplete);
		yield break;
	}

	/// <summary>
	/// Runs on the crowd agent's own component. It first waits for the agent to start walking,
	/// re-applying the traversal mode each frame, then waits for it to stop. After a 0.5 s pause,
	/// an agent more than 1 unit from its spot is sent there again and awaited. The agent then
	/// turns toward the winner for 10 frames and becomes a listener.
	/// </summary>
	private IEnumerator WalkToPodium(Agent myWalkingAgent)
	{
		while (!myWalkingAgent.walking)
		{
			myWalkingAgent.SetTraversable("AttackFlee");
			yield return null;
		}
		while (myWalkingAgent.walking)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		if (Vector2.Distance(myWalkingAgent.tr.position, myWalkingAgent.podiumPos) > 1f)
		{
			myWalkingAgent.SetFinalDestPosition(myWalkingAgent.podiumPos);
			myWalkingAgent.SetFinalDestObject(null);
			myWalkingAgent.pathing = 1;
			while (Vector2.Distance(myWalkingAgent.tr.position, myWalkingAgent.podiumPos) > 1f)
			{
				yield return null;
			}
		}
		while (myWalkingAgent.walking)
		{
			yield return null;
		}
		for (int i = 0; i < 10; i++)
		{
			myWalkingAgent.movement.RotateToObject(this.winnerAgent.gameObject);
			yield return null;
		}
		// Joining the listener list and setting the marker to 2 is what ends the crowd wait in
		// EndingCinematic, on the server and on clients.
		this.crowdAgentsListening.Add(myWalkingAgent);
		myWalkingAgent.oma.endingCrowdAgent = 2;
		yield break;
	}

	/// <summary>
	/// Marks the ending finished. A multiplayer server tells every peer to finish the level by RPC,
	/// while a multiplayer client does nothing here. Locally, each active player finishes the
	/// level: one normally, two in coop, and three or four in four-player mode depending on
	/// threePlayer.
	/// </summary>
	public void CreditsFinished()
	{
		this.endingState = 3;
		if (this.gc.multiplayerMode)
		{
			if (this.gc.serverPlayer)
			{
				this.gc.playerAgent.objectMult.CallRpcFinishLevelAll();
			}
		}
		else if (!this.gc.coopMode && !this.gc.fourPlayerMode)
		{
			this.gc.exitPoint.FinishLevel(this.gc.playerAgent);
		}
		else if (this.gc.coopMode)
		{
			this.gc.exitPoint.FinishLevel(this.gc.playerAgent);
			this.gc.exitPoint.FinishLevel(this.gc.playerAgent2);
		}
		else if (this.gc.fourPlayerMode)
		{
			this.gc.exitPoint.FinishLevel(this.gc.playerAgent);
			this.gc.exitPoint.FinishLevel(this.gc.playerAgent2);
			this.gc.exitPoint.FinishLevel(this.gc.playerAgent3);
			if (!this.gc.sessionDataBig.threePlayer)
			{
				this.gc.exitPoint.FinishLevel(this.gc.playerAgent4);
			}
		}
	}

	/// <summary>
	/// Bad-ending entry point. It does the same freeze, interface hiding, sound stop, save
	/// invalidation and character copy as StartCinematics, and also sets badEnding. It then runs
	/// the shared cleanup alongside EndingCinematic2 instead of the podium speech.
	/// </summary>
	public void StartCinematics2(Agent myWinnerAgent)
	{
		this.gc.playerAgent.stopTime = true;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.playerAgent2.stopTime = true;
			if (this.gc.fourPlayerMode)
			{
				this.gc.playerAgent3.stopTime = true;
				this.gc.playerAgent4.stopTime = true;
			}
		}
		for (int num = 0; num < this.gc.playerAgentList.Count; num++)
		{
			Agent agent = this.gc.playerAgentList[num];
			if (agent.localPlayer)
			{
				agent.mainGUI.HideEverything();
				agent.mainGUI.invInterface.HideTarget();
				agent.worldSpaceGUI.HideEverything();
				agent.mainGUI.invInterface.HideDraggedItem();
			}
		}
		for (int num2 = 0; num2 < this.gc.objectRealList.Count; num2++)
		{
			this.gc.audioHandler.StopSoundsOnDeath(this.gc.objectRealList[num2]);
		}
		this.badEnding = true;
		if (!this.gc.consoleVersion)
		{
			this.gc.saveGame.Invalidate(this.gc.multiplayerMode);
		}
		if (this.gc.serverPlayer && this.gc.multiplayerMode)
		{
			for (int num3 = 0; num3 < this.gc.networkManagerB.currentCharacter.Count; num3++)
			{
				this.gc.networkManagerB.currentCharacter[num3] = this.gc.networkManagerB.nextCharacter[num3];
			}
		}
		this.endingCoroutine = base.StartCoroutine(this.EndingCinematicStart(myWinnerAgent));
		this.endingCoroutine2 = base.StartCoroutine(this.EndingCinematic2(myWinnerAgent));
	}

	/// <summary>
	/// Bad-ending sequence. With no podium or crowd, it blacks out the screen, shows five fixed
	/// dialogue lines, grants an unlock, ends the music and shows the credits.
	/// </summary>
	public IEnumerator EndingCinematic2(Agent myWinnerAgent)
	{
		this.gc.cinematics.cameraFocus = myWinnerAgent.transform;
		if (!this.gc.loadComplete)
		{
			while (!this.gc.loadComplete)
			{
				yield return null;
			}
		}
		yield return null;
		this.gc.exitPoint.DoExitUnlocks();
		// An opaque black colour and full CanvasGroup alpha make the fader cover the whole scene
		// during the text.
		this.gc.mainGUI.fader2.GetComponent<Image>().color = new Color32(0, 0, 0, byte.MaxValue);
		this.gc.mainGUI.fader2.GetComponent<CanvasGroup>().alpha = 1f;
		this.winnerAgent = myWinnerAgent;
		if (this.gc.multiplayerMode && this.gc.serverPlayer)
		{
			this.winnerAgent.objectMult.CallRpcStartEndingCinematic2();
		}
		yield return null;
		for (int num = 0; num < this.gc.agentList.Count; num++)
		{
			this.gc.agentList[num].movement.PathStop();
		}
		this.SetDialogueBox("Large");
		this.gc.mainGUI.ShowDialogueBox();
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("HatGoneEndingDialog1", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("HatGoneEndingDialog2", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("HatGoneEndingDialog3", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		// The unlock is granted after the third line, so it is recorded even if the sequence stops
		// before the credits.
		this.gc.unlocks.DoUnlock("BadEnding", "Extra");
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("HatGoneEndingDialog4", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		if (this.gc.musicOn)
		{
			base.StartCoroutine(this.MusicEnd());
		}
		this.dialogueBoxCoroutine = base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("HatGoneEndingDialog5", "Dialogue")));
		while (!this.gc.dialogueBox.finished)
		{
			yield return null;
		}
		this.gc.mainGUI.HideDialogueBox();
		if (this.gc.musicOn)
		{
			if (this.endingMusic)
			{
				while (this.endingMusic)
				{
					yield return null;
				}
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}
		this.gc.mainGUI.ShowCreditsList();
		this.endingState = 2;
		yield break;
	}

	/// <summary>
	/// Records how the mayor's hat changed hands for every player. A multiplayer client forwards
	/// only "BoughtHat" to the server and ignores every other value. Elsewhere, the value from the
	/// first player's record decides whether the new one replaces it.
	/// </summary>
	public void SetMayorTurnover(string myTurnover)
	{
		Debug.Log("TURNOVER: " + myTurnover);
		if (this.gc.multiplayerMode && !this.gc.serverPlayer)
		{
			if (myTurnover == "BoughtHat")
			{
				this.gc.playerAgent.objectMult.CallCmdSetMayorTurnover(myTurnover);
			}
		}
		else
		{
			string text = myTurnover;
			string text2 = this.gc.playerAgentList[0].oma.convertIntToMayorTurnover(this.gc.playerAgentList[0].oma.mayorTurnover);
			// Losing the mayor by death or knockout does not replace an earlier hat outcome from
			// the listed set. For example, a current "StoleHat" stays "StoleHat" when "Dead"
			// arrives, but a current "Enslaved" is replaced by "Dead".
			if (myTurnover == "Dead" || myTurnover == "KnockedOut")
			{
				if (text2 == "StoleHat" || text2 == "WonElection" || text2 == "ThreatenedMayor" || text2 == "BoughtHat" || text2 == "Zombified" || text2 == "AskedForHat" || text2 == "PlayedEvidence")
				{
					text = text2;
				}
			}
			else if (myTurnover == "Zombified" && (text2 == "StoleHat" || text2 == "WonElection" || text2 == "ThreatenedMayor" || text2 == "BoughtHat" || text2 == "AskedForHat" || text2 == "PlayedEvidence"))
			{
				text = text2;
			}
			// The chosen outcome is converted to its integer form and written to every player, so
			// all players keep the same record.
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				this.gc.playerAgentList[i].oma.mayorTurnover = this.gc.playerAgentList[i].oma.convertMayorTurnoverToInt(text);
			}
		}
	}
}

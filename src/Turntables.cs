/*
 * Runs a turntable tied to its startingChunk: up close a player can spin records, a luck roll that
 * wins over nearby agents or fails into bad music, or play the mayor evidence; from afar, by
 * hacking, bad music can be played on purpose. Every action first needs a working Speaker in the
 * same chunk. On a multiplayer client each action is sent through objectMult.ObjectAction, and the
 * server player runs the same method through ObjectAction. clubMusicPlaying and playedEvidence
 * live in ora flags, and clubMusicPlaying is saved with the world. Destroying the turntable shuts
 * down the chunk's speakers, its dancers and the music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using Pathfinding;
using Rewired;
using UnityEngine.SceneManagement;

public class Turntables : ObjectReal
{
	/// <summary>
	/// Agents who have already spun records here; DetermineButtons hides SpinRecords from them.
	/// Host and client each add to their own copy, and RevertAllVars clears it.
	/// </summary>
	private List<Agent> agentsSpun = new List<Agent>();
	
	/// <summary>
	/// True from the start of a bad-music play until BadMusicPlayTime ends it 15 seconds later, and
	/// then only if the turntable is still functional and not destroyed.
	/// </summary>
	public bool badMusicPlaying = false;
	
	/// <summary>
	/// Chunk-sized danger spawned by bad music and placed at the chunk's position; BadMusicPlayTime
	/// destroys whichever one is stored here when its timer ends.
	/// </summary>
	public Danger badMusicDanger;

	/// <summary>
	/// Backed by ora.bool1 rather than a field. RevertAllVars sets it to true, and while it is
	/// false CheckSaveWorldData always saves this object.
	/// </summary>
	public bool clubMusicPlaying
	{
		get { return ora.bool1; }
		set { ora.bool1 = value; }
	}

	/// <summary>
	/// Backed by ora.bool2; once true, the PlayMayorEvidence button is no longer offered.
	/// </summary>
	public bool playedEvidence
	{
		get { return ora.bool2; }
		set { ora.bool2 = value; }
	}

	/// <summary>
	/// Shared by Awake and RecycleAwake, so both new and recycled turntables get the same flags.
	/// The ClubMusic ambient sound is set only under newCraig, which matches the gate in Start.
	/// </summary>
	public void SetVars()
	{
		noLight = true;
		shiftTowardWalls = true;
		interactable = true;
		hackable = true;
		pickUppable = true;
		damageThreshold = 15;
		customShadow = true;
		fourDirection = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		noStrikesIfDestroyed = true;

		if (gc.audioHandler.newCraig)
		{
			ambientAudio = "ClubMusic";
		}
	}
	
	/// <summary>
	/// Returns a recycled turntable to its defaults: club music on, evidence unplayed, no spinners,
	/// no bad music.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		
		agentsSpun.Clear();

		if (!clubMusicPlaying)
		{
			clubMusicPlaying = true;
		}
		
		if (playedEvidence)
		{
			playedEvidence = false;
		}

		badMusicPlaying = false;
		badMusicDanger = null;
	}

	/// <summary>
	/// A turntable whose music is off, or that is marked streamingModified, is handed to
	/// saveLoadStreaming so its state is stored; one in the default state goes through the base
	/// save path.
	/// </summary>
	public override void CheckSaveWorldData()
	{
		if (streamingModified || !clubMusicPlaying)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}
	
	/// <summary>
	/// The flag goes into the boolList slot at elementPosition, which LoadWorldData reads back from
	/// the same index.
	/// </summary>
	public override void SaveWorldData (WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		
		worldData.boolList[elementPosition] = clubMusicPlaying;
	}
	
	public override void LoadWorldData (WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		
		clubMusicPlaying = worldData.boolList[elementPosition];
	}

	protected override void Awake()
	{
		base.Awake();
		
		SetVars();
	}

	public override void RecycleAwake() //use this instead of Awake() when creating at run-time!
	{
		base.RecycleAwake();
		
		//populate vars
		SetVars();
	}

	/// <summary>
	/// The ambient-audio coroutine starts only under newCraig, the same condition that sets
	/// ambientAudio in SetVars.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		if (gc.audioHandler.newCraig)
		{
			StartCoroutine(WaitToStartAmbientAudio());
		}

		StartCoroutine(StartLate());
	}
	
	/// <summary>
	/// Polls once per frame until the streamed chunk is loaded or level setup has started, and only
	/// then reads startingChunkRealDescription. A functional turntable in a MayorHouse chunk then
	/// has hackable cleared.
	/// </summary>
	IEnumerator StartLate() //wait for streaming to load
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
			while (!gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}
		}

		if (functional && startingChunkRealDescription == "MayorHouse")
		{
			hackable = false;
		}
	}

	/// <summary>
	/// If the chunk's musician can see the interacting agent and is not that agent, the musician
	/// objects and the interaction ends. Otherwise the button menu opens, unless the turntable is
	/// broken.
	/// </summary>
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		Agent musician = MusicianWatching();
		if (musician != null && musician != interactingAgent)
		{
			musician.SayDialogue("DontTouchTurntables");
			StopInteraction();
		}
		else if (!isBroken())
		{
			ShowObjectButtons();
		}
	}
	
	/// <summary>
	/// Remote use goes through HackObject; a broken turntable, or one with tempNoOperating set,
	/// ignores it.
	/// </summary>
	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);

		if (!isBroken() && !tempNoOperating)
		{
			HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		if (functional)
		{
			functional = false;
		}
	}

	/// <summary>
	/// Returns the first agent named "Musician" in agentList order whose startingChunk matches, or
	/// null. It does not check whether that agent is alive.
	/// </summary>
	public Agent FindMusician()
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent.agentName == "Musician" && agent.startingChunk == startingChunk)
			{
				return agent;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Returns a musician only if one exists, an agent is interacting, the musician has 360-degree
	/// line of sight to that agent, and the musician is neither dead nor zombified; otherwise null.
	/// </summary>
	public Agent MusicianWatching()
	{
		Agent musician = FindMusician();
		if (musician != null && interactingAgent != null)
		{
			if (musician.movement.HasLOSAgent360(interactingAgent) && !musician.dead && !musician.zombified)
			{
				return musician;
			}
		}

		return null;
	}
	
	/// <summary>
	/// From afar, both bad-music buttons are always offered. HackExplode is added for a Hacker with
	/// superSpecialAbility, or for anyone with the HacksBlowUpObjects trait, because &amp;&amp;
	/// binds tighter than ||. Up close, no buttons are added without a working speaker.
	/// buttonsExtra gets one suffix for each near button.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons(); //this clears the buttons first
		
		if (interactingAgent.interactionHelper.interactingFar)
		{
			buttons.Add("PlayBadMusic");
			buttons.Add("PlayBadMusic2");
			if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker" ||
			    interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else
		{
			if (!SpeakersFunctional())
			{
				interactingAgent.SayDialogue("SpeakersBusted");
				return;
			}
			
			bool playedMessage = false;
			
			// The evidence button is offered anywhere, but only until it has been played once.
			if (interactingAgent.inventory.HasItem("MayorEvidence") && !playedEvidence)
			{
				buttons.Add("PlayMayorEvidence");
				buttonsExtra.Add("");
				playedMessage = true;
			}
			
			// In a MayorHouse chunk, spinning is never offered; the "no records" line is said only
			// when the evidence button is not on offer either.
			if (startingChunkRealDescription != "MayorHouse")
			{
				if (agentsSpun.Contains(interactingAgent))
				{
					interactingAgent.SayDialogue("AlreadySpunRecords");
				}
				else
				{
					buttons.Add("SpinRecords");
					// The shown chance comes from a display call with doingCalculation false; the
					// real roll in SpinRecords passes true.
					buttonsExtra.Add(" (" + FindSpinRecordsPercentage(false) + "%)");
				}
			}
			else
			{
				if (!playedMessage)
				{
					interactingAgent.SayDialogue("NoRecordsToPlay");
				}
			}
		}
	}
	
	/// <summary>
	/// Only a far interaction, meaning a finished hack, reopens the menu; finishing near operation
	/// does nothing here.
	/// </summary>
	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	/// <summary>
	/// The base chance is 90 for a Musician and 50 for anyone else, before DetermineLuck adjusts
	/// it.
	/// </summary>
	public int FindSpinRecordsPercentage(bool doingCalculation)
	{
		if (interactingAgent.agentName == "Musician")
		{
			return interactingAgent.DetermineLuck(90, "TurnTables", doingCalculation);
		}
		
		return interactingAgent.DetermineLuck(50, "TurnTables", doingCalculation);
	}

	/// <summary>
	/// SpinRecords ends the interaction by itself. Any button text not listed here only ends the
	/// interaction.
	/// </summary>
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		switch (buttonText)
		{
			case "SpinRecords":
				SpinRecords();
				break;
			case "PlayBadMusic":
				PlayBadMusic();
				StopInteraction();
				break;
			case "PlayBadMusic2":
				PlayBadMusic2();
				StopInteraction();
				break;
			case "PlayMayorEvidence":
				PlayMayorEvidence(interactingAgent);
				StopInteraction();
				break;
			default:
				StopInteraction();
				break;
		}
	}

	/// <summary>
	/// Server-side entry point for actions sent by clients. PlayMayorEvidence acts for causerAgent
	/// because interactingAgent is not used on this path. When noMoreObjectActions is set, the
	/// switch is skipped, and the flag is cleared after every call so it affects only that one
	/// call.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
				case "SpinRecords":
					SpinRecords();
					break;
				case "PlayBadMusic":
					PlayBadMusic();
					break;
				case "PlayBadMusic2":
					PlayBadMusic2();
					break;
				case "PlayMayorEvidence":
					PlayMayorEvidence(causerAgent);
					break;
			}
		}

		noMoreObjectActions = false;
	}
	
	//IN HERE YOU CAN CONTROL WHAT THE BUTTONS DO, FOR SINGLEPLAYER AND MULTIPLAYER!
	public void SpinRecords()
	{
		// With no working speaker the spinner is told so and the interaction ends.
		if (!SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
			StopInteraction();
			return;
		}

		if (gc.serverPlayer) //singleplayer and multiplayer host
		{
			agentsSpun.Add(interactingAgent);
			
			// On success, each agent in the chunk that is not owned, not a player and can hear
			// says one of four lines and becomes Loyal to the spinner, unless it is already
			// Hostile or Annoyed toward them; only the first such agent laughs. On failure, one of
			// the two bad-music plays is picked 50/50.
			if (gc.percentChance(FindSpinRecordsPercentage(true)))
			{
				//make the music play
				gc.audioHandler.Play(this, "SpinRecordSuccess");
				
				
				bool laughed = false;
				
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					Agent agent = gc.agentList[i];
					if (agent.startingChunk == startingChunk && agent.ownerID == 0 && agent.isPlayer == 0 &&
						!agent.statusEffects.hasStatusEffect("HearingBlocked"))
					{
						relStatus rel = agent.relationships.GetRelCode(interactingAgent);
						if (rel != relStatus.Hostile && rel != relStatus.Annoyed) //stylemods don't like hostiles + we shouldn't overwrite annoyed
						{
							int newDialogue = gc.Choose(1, 2, 3, 4);
							
							agent.SayDialogue("LikeMusic_" + newDialogue);
							agent.relationships.SetRel(interactingAgent, "Loyal");
							
							if (!laughed)
							{
								gc.audioHandler.Play(agent, "AgentLaugh");
								laughed = true;
							}
						}
					}
				}
				
				StopInteraction();
			}
			else
			{
				gc.audioHandler.Play(this, "SpinRecordFail");
				if (gc.percentChance(50))
				{
					PlayBadMusic();
				}
				else
				{
					PlayBadMusic2();
				}
				
				StopInteraction();
			}
		}
		else //multiplayer client - we want to make gc.serverPlayer do all the work for this one
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "SpinRecords");
			// The client records the spin as well, so its own menu stops offering SpinRecords
			// without waiting for the host.
			agentsSpun.Add(interactingAgent);
			
			StopInteraction();
		}
	}
	
	public void PlayBadMusic()
	{
		if (!SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
			return;
		}

		if (gc.serverPlayer) //singleplayer and multiplayer host
		{
			if (gc.audioHandler.newCraig)
			{
				gc.audioHandler.Play(this, "BadMusic1");
			}

			badMusicPlaying = true;
			// The agent blamed for the noise is the interacting agent when they are up close. From
			// afar (a hack), or with no interacting agent, the chunk's musician is blamed, which
			// may be null. A failed spin is a near use, so the spinner blames themselves.
			Agent annoyingPerson = null;
			if (interactingAgent != null)
			{
				if (!interactingAgent.interactionHelper.interactingFar)
				{
					annoyingPerson = interactingAgent;
				}
				else
				{
					annoyingPerson = FindMusician();
				}
			}
			else
			{
				annoyingPerson = FindMusician();
			}
			
			bool laughed = false;
			
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				// Every hearing, unowned, non-prisoner, non-player agent in the chunk complains.
				// Those Friendly or Neutral toward the blamed agent turn Annoyed with 2 strikes,
				// and those already Annoyed stay as they are. Only the first agent in any of these
				// three states plays the annoyed sound.
				if (agent.startingChunk == startingChunk && agent.ownerID == 0 && agent.prisoner == 0 && agent.isPlayer == 0 &&
					!agent.statusEffects.hasStatusEffect("HearingBlocked"))
				{
					int newDialogue = gc.Choose(1, 2, 3, 4);
					
					agent.SayDialogue("HateMusic_" + newDialogue, true);

					relStatus rel = agent.relationships.GetRelCode(annoyingPerson);
					if (rel == relStatus.Friendly || rel == relStatus.Neutral || rel == relStatus.Annoyed)
					{
						if (rel != relStatus.Annoyed && annoyingPerson != null)
						{
							agent.relationships.SetRel(annoyingPerson, "Annoyed");
							agent.relationships.SetStrikes(annoyingPerson, 2);
						}
							
						if (!laughed)
						{
							gc.audioHandler.Play(agent, "AgentAnnoyed");
							laughed = true;
						}
					}
				}
			}
			
			StartCoroutine(BadMusicPlayTime(false));
			
			
			// This version spawns its danger at once and moves it to the chunk's position; its
			// timer below is started with reallyBad false.
			badMusicDanger = (Danger)gc.spawnerMain.SpawnDanger(this, "BadMusic1", "ChunkSize");
			badMusicDanger.tr.position = startingChunkReal.transform.position;
			badMusicDanger.curPosition = badMusicDanger.tr.position;
		}
		else //multiplayer client - we want to make gc.serverPlayer do all the work for this one
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "PlayBadMusic");
		}
	}
	
	public void PlayBadMusic2()
	{
		if (!SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
			return;
		}

		if (gc.serverPlayer) //singleplayer and multiplayer host
		{
			if (gc.audioHandler.newCraig)
			{
				gc.audioHandler.Play(this, "BadMusic2");
			}

			badMusicPlaying = true;
			Agent annoyingPerson = null;
			if (interactingAgent != null)
			{
				if (!interactingAgent.interactionHelper.interactingFar)
				{
					annoyingPerson = interactingAgent;
				}
				else
				{
					annoyingPerson = FindMusician();
				}
			}
			else
			{
				annoyingPerson = FindMusician();
			}
			
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				// Harsher than PlayBadMusic: each eligible agent says a ReallyHateMusic line, has
				// slowAIWait zeroed, and gains 5 hate toward the blamed agent if one exists.
				if (agent.startingChunk == startingChunk && agent.ownerID == 0 && agent.prisoner == 0 && agent.isPlayer == 0 &&
					!agent.statusEffects.hasStatusEffect("HearingBlocked"))
				{
					int newDialogue = gc.Choose(1, 2, 3, 4);
					agent.SayDialogue("ReallyHateMusic_" + newDialogue, true);

					agent.brainUpdate.slowAIWait = 0;
					
					if (annoyingPerson != null)
					{
						agent.relationships.AddRelHate(annoyingPerson, 5);
					}
				}
			}

			// A danger is spawned only when nobody is blamed: reallyBad true spawns BadMusic2
			// after 0.2 seconds. When someone is blamed, only the timer runs.
			if (annoyingPerson != null)
			{
				StartCoroutine(BadMusicPlayTime(false));

			}
			else
			{
				StartCoroutine(BadMusicPlayTime(true));
			}

			gc.tileInfo.DirtyWalls();
			// Marks walls dirty and spawns a noise of size 2 at the turntable's own position.
			gc.spawnerMain.SpawnNoise(tr.position, 2, this, null);
		}
		else //multiplayer client - we want to make gc.serverPlayer do all the work for this one
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "PlayBadMusic2");
		}
	}

	/// <summary>
	/// Total running time is 15 seconds, or 15.2 when reallyBad. Each call is an independent
	/// coroutine: if a second play starts 5 seconds into the first, the first timer ends 10 seconds
	/// into the second, clearing badMusicPlaying and destroying the newer danger.
	/// </summary>
	IEnumerator BadMusicPlayTime(bool reallyBad)
	{
		if (reallyBad)
		{
			yield return new WaitForSeconds(0.2f);
			badMusicDanger = (Danger)gc.spawnerMain.SpawnDanger(this, "BadMusic2", "ChunkSize");
			badMusicDanger.tr.position = startingChunkReal.transform.position;
			badMusicDanger.curPosition = badMusicDanger.tr.position;
		}

		yield return new WaitForSeconds(15);
		
		if (functional && !destroyed)
		{
			if (stateIndicator != null)
			{
				stateIndicator.StateIndicatorOff();
			}
            
			if (badMusicDanger != null)
			{
				badMusicDanger.DestroyMe(false);
			}

			gc.audioHandler.StopOnClients(this, "Boombox");
			
			badMusicPlaying = false;
		}
	}

	/// <summary>
	/// Host and client both mark the evidence played, remove it from myPlayer and play the success
	/// sound. Only the host runs the broadcast coroutine; a client sends the action on.
	/// </summary>
	public void PlayMayorEvidence(Agent myPlayer)
	{
		if (!SpeakersFunctional())
		{
			myPlayer.SayDialogue("SpeakersBusted");
			return;
		}
		
		if (gc.serverPlayer) //singleplayer and multiplayer host
		{
			playedEvidence = true;
			
			InvItem evidence = myPlayer.inventory.FindItem("MayorEvidence");
			myPlayer.inventory.DestroyItem(evidence);
			
			gc.audioHandler.Play(myPlayer, "Success");
			StartCoroutine(PlayMayorEvidence2());
		}
		else //multiplayer client - we want to make gc.serverPlayer do all the work for this one
		{
			playedEvidence = true;
			
			InvItem evidence = myPlayer.inventory.FindItem("MayorEvidence");
			myPlayer.inventory.DestroyItem(evidence);
			
			gc.audioHandler.Play(myPlayer, "Success");

			myPlayer.objectMult.ObjectAction(objectNetID, "PlayMayorEvidence");
		}
	}
	
	/// <summary>
	/// Every working speaker in the chunk stops its music notes and says the same one of three
	/// lines. After 3 seconds the first isMayor agent found anywhere in agentList becomes the
	/// target.
	/// </summary>
	IEnumerator PlayMayorEvidence2()
	{
		//turn off all music notes from all speakers in this building (only one should be on, but who knows)
		string newDialogue = "MayorEvidence" + gc.Choose(1, 2, 3);

		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectName == "Speaker")
			{
				Speaker speaker = (Speaker) gc.objectRealList[i];
				if (speaker.startingChunk == startingChunk && speaker.functional && !speaker.destroyed)
				{
					speaker.TurnOffMusicNotes();
					speaker.Say(newDialogue);
				}
			}
		}
			
		yield return new WaitForSeconds(3);
		
		//find the mayor
		Agent mayorAgent = null;

		for (int i = 0; i < gc.agentList.Count; i++)
		{
			if (gc.agentList[i].isMayor)
			{
				mayorAgent = gc.agentList[i];
				break; //only 1 mayor could be in the game at a time....
			}
		}
		
		List<Agent> allShipAgents = new List<Agent>();
		
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent.startingChunk == startingChunk && agent.prisoner == 0 && agent.isPlayer == 0 &&
				!agent.statusEffects.hasStatusEffect("HearingBlocked"))
			{
				// The mayor in this chunk switches to WanderFar and turns Neutral toward every
				// enforcer it is not Hostile with.
				if (agent.isMayor)
				{
					agent.SetDefaultGoal("WanderFar");
					
					//make the mayor neutral with capped agents (enforcers)
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						Agent capperAgent = gc.agentList[j];
						
						if (capperAgent.enforcer && agent.relationships.GetRelationship(capperAgent).relTypeCode != relStatus.Hostile)
						{
							agent.relationships.SetRel(capperAgent, "Neutral");
						}
					}
				}
				else 
				{
					// Only while the mayor exists and is alive do the others stop guarding, become
					// Hateful with 5 more hate, and set out to investigate the mayor. Every
					// non-mayor agent says an anger line either way.
					if (mayorAgent != null && !mayorAgent.dead)
					{
						if (agent.guardingMayor)
						{
							agent.guardingMayor = false;
							agent.SetFollowing(null);
						}
						
						agent.relationships.SetRel(mayorAgent, "Hateful");
						agent.relationships.AddRelHate(mayorAgent, 5);
						agent.assignedAgent = mayorAgent;
						agent.assignedObject = null;
						agent.SetPreviousDefaultGoal(agent.defaultGoal);
						agent.SetDefaultGoal("Investigate");
						agent.investigation = 1;
						agent.modVigilant = 0;
						agent.oma.modProtectsProperty = 0;
						agent.SetFollowing(null);
						agent.angryAtMayor = true;
					}
					
					string newDialogue2 = "AngerAtMayor" + gc.Choose(1, 2, 3);
					agent.SayDialogue(newDialogue2);
				}
			}
		}
		
		for (int i = 0; i < allShipAgents.Count; i++)
		{
			Agent agent1 = allShipAgents[i];
			for (int j = 0; j < allShipAgents.Count; j++)
			{
				Agent agent2 = allShipAgents[j];
				
				Relationship agentsRel = agent1.relationships.GetRelationship(agent2);
				if (agentsRel.relTypeCode != relStatus.Aligned && agentsRel.relTypeCode != relStatus.Loyal &&
				    agentsRel.relTypeCode != relStatus.Hostile)
				{
					agent1.relationships.SetRel(agent2, "Loyal");
				}
			}
		}
		
		//turn the speakers back on
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectName == "Speaker")
			{
				Speaker speaker = (Speaker) gc.objectRealList[i];
				if (speaker.startingChunk == startingChunk && speaker.functional && !speaker.destroyed)
				{
					speaker.SpeakerPlay();
				}
			}
		}
	}

	/// <summary>
	/// Returns true at the first Speaker in this chunk that is functional and not destroyed, and
	/// false if the chunk has none.
	/// </summary>
	public bool SpeakersFunctional()
	{
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectName == "Speaker")
			{
				Speaker speaker = (Speaker) gc.objectRealList[i];
				if (speaker.startingChunk == startingChunk && speaker.functional && !speaker.destroyed)
				{
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// A single hit of at least damageThreshold (15) destroys the turntable; smaller hits only
	/// reach the base handler.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// The destroying check keeps repeated calls from running the base teardown and CheckMusicOff
	/// more than once.
	/// </summary>
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying)
		{
			base.DestroyMe(damagerObject);
			
			CheckMusicOff();
		}
	}

	/// <summary>
	/// Only the server player acts: it makes the chunk's speakers non-functional, moves agents
	/// dancing in the chunk to WanderFar, and, under newCraig, stops the club music and both
	/// bad-music sounds.
	/// </summary>
	public void CheckMusicOff()
	{
		if (gc.serverPlayer)
		{
			//destroy the speakers + stop the music
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal speaker = gc.objectRealList[i];
				// Speakers are matched here by objectRealRealName, while the other speaker loops
				// match by objectName.
				if (speaker.startingChunk == startingChunk && !speaker.destroyed && !speaker.destroying && speaker.objectRealRealName == "Speaker")
				{
					speaker.MakeNonFunctional(null);
				}
			}
			
			//remove the dance defaultgoal for nearby agents
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];

				if (agent.defaultGoalCode == goalType.Dance && agent.startingChunk == startingChunk)
				{
					agent.SetDefaultGoal("WanderFar");
				}
			}
			
			if (gc.audioHandler.newCraig)
			{
				gc.audioHandler.Stop(this, "ClubMusic"); //stop ambient music
				gc.audioHandler.Stop(this, "BadMusic1"); //stop ambient music
				gc.audioHandler.Stop(this, "BadMusic2"); //stop ambient music
			}
		}
	}
}

/*
 * Runs a jukebox that plays music for 15 seconds when a player pays 15, or plays hostile music
 * when hacked from afar. On the server, the paid play also emits a distraction noise every second.
 * The hacked play instead spawns a chunk-sized danger and makes unowned NPCs in the chunk
 * complain. The server performs the effects and sends PlayMusicClient and StopMusicClient to the
 * other peers, while clients forward their own requests through ObjectAction. Breaking or
 * destroying the jukebox stops everything through MakeNonFunctional.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class Jukebox : ObjectReal
{
	public Jukebox()
	{
	}

	/// <summary>
	/// The playing state is kept in ora.bool1 rather than in a field of this class.
	/// </summary>
	public bool jukeboxPlaying
	{
		get
		{
			return this.ora.bool1;
		}
		set
		{
			this.ora.bool1 = value;
		}
	}

	public void SetVars()
	{
		this.interactable = true;
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.shiftAmountN = 0.36f;
		this.damageThreshold = 15;
		this.pickUppable = true;
		this.customShadow = true;
		this.electronic = true;
		this.canChargeRobot = true;
		this.canExplosiveStimulate = true;
		this.hackable = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (this.jukeboxPlaying)
		{
			this.jukeboxPlaying = false;
		}
		this.jukeboxDanger = null;
		base.StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		// A non-server instance whose playing flag is already set starts the sound and the
		// music-notes indicator locally.
		if (this.jukeboxPlaying && !this.gc.serverPlayer)
		{
			this.gc.audioHandler.Play(this, "Jukebox");
			this.gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!this.isBroken())
		{
			this.ShowObjectButtons();
		}
	}

	public override void InteractFar(Agent agent)
	{
		// Hacking from afar is refused while music is playing.
		if (this.jukeboxPlaying)
		{
			agent.SayDialogue("JukeboxAlreadyPlaying");
			this.gc.audioHandler.Play(this, "CantDo");
		}
		else
		{
			base.InteractFar(agent);
			if (!this.isBroken() && !this.tempNoOperating)
			{
				this.HackObject(agent);
			}
		}
	}

	public override void FinishedOperating()
	{
		// After a far-away hack operation completes, the hack options are shown.
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// From afar only hack options appear. HackExplode is added for a Hacker using the super
		// special ability or for an agent with the HacksBlowUpObjects trait. Up close, the only
		// option is to play the jukebox for 15.
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.buttons.Add("HackJukebox");
			if ((this.interactingAgent.oma.superSpecialAbility && this.interactingAgent.agentName == "Hacker") || this.interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				this.buttons.Add("HackExplode");
			}
		}
		else
		{
			this.buttons.Add("JukeboxPlay");
			this.buttonPrices.Add(15);
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		string a = buttonText;
		if (a == "JukeboxPlay")
		{
			if (this.jukeboxPlaying)
			{
				this.interactingAgent.SayDialogue("JukeboxAlreadyPlaying");
				this.gc.audioHandler.Play(this, "CantDo");
				base.StopInteraction();
			}
			else
			{
				// The price is charged through moneySuccess, and the interaction ends whether or
				// not the payment succeeds.
				if (this.moneySuccess(buttonPrice))
				{
					this.JukeboxPlay(false);
				}
				base.StopInteraction();
			}
		}
		else if (a == "HackJukebox")
		{
			this.HackJukebox();
		}
		else
		{
			base.StopInteraction();
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Dispatches actions relayed over the network. JukeboxHack maps to the hacked play, and
		// the two music actions only affect non-server peers.
		if (!this.noMoreObjectActions)
		{
			string text = myAction;
			if (text != null)
			{
				if (text == "JukeboxPlay")
				{
					this.JukeboxPlay(false);
				}
				else if (text == "JukeboxHack")
				{
					this.JukeboxPlay(true);
				}
				else if (text == "PlayMusicClient")
				{
					this.PlayMusicClient();
				}
				else if (text == "StopMusicClient")
				{
					this.StopMusicClient();
				}
			}
		}
		this.noMoreObjectActions = false;
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// Only the first call while functional does the shutdown: the indicator goes off, the
		// danger is removed, the sound stops, clients are told to stop and the flag is cleared.
		if (this.functional)
		{
			this.functional = false;
			if (this.stateIndicator != null)
			{
				this.stateIndicator.StateIndicatorOff();
			}
			if (this.jukeboxDanger != null)
			{
				this.jukeboxDanger.DestroyMe(false);
			}
			this.gc.audioHandler.Stop(this, "Jukebox");
			if (this.gc.serverPlayer)
			{
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopMusicClient");
			}
			this.jukeboxPlaying = false;
		}
	}

	public void JukeboxPlay(bool isHacked)
	{
		// The server runs the effects and returns from both branches. A non-server peer falls
		// through and only forwards JukeboxPlay or JukeboxHack to the server.
		if (this.gc.serverPlayer)
		{
			this.gc.audioHandler.Play(this, "Jukebox");
			this.gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
			this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "PlayMusicClient");
			this.jukeboxPlaying = true;
			base.StartCoroutine(this.JukeboxPlayTime());
			if (!isHacked)
			{
				base.StartCoroutine(this.PlayingNoise());
				return;
			}
			// The danger is placed at the chunk's own position, sized to the chunk.
			this.jukeboxDanger = this.gc.spawnerMain.SpawnDanger(this, "BadMusic2", "ChunkSize");
			this.jukeboxDanger.tr.position = this.startingChunkReal.transform.position;
			this.jukeboxDanger.curPosition = this.jukeboxDanger.tr.position;
			using (List<Agent>.Enumerator enumerator = this.gc.agentList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Agent agent = enumerator.Current;
					// Only unowned, non-prisoner, non-player agents that started in this chunk
					// react, each saying one of HateMusic_1 to HateMusic_4.
					if (agent.startingChunk == this.startingChunk && agent.ownerID == 0 && agent.prisoner == 0 && agent.isPlayer == 0)
					{
						int number = this.gc.Choose(1, 2, new int[]
						{
							3,
							4
						});
						agent.SayDialogue("HateMusic_" + number, true);
					}
				}
				return;
			}
		}
		if (isHacked)
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "JukeboxHack");
		}
		else
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "JukeboxPlay");
		}
	}

	/// <summary>
	/// After 15 seconds the music is shut down the same way as in MakeNonFunctional, unless
	/// breaking or destruction has already done so.
	/// </summary>
	private IEnumerator JukeboxPlayTime()
	{
		yield return new WaitForSeconds(15f);
		if (this.functional && !this.destroyed)
		{
			if (this.stateIndicator != null)
			{
				this.stateIndicator.StateIndicatorOff();
			}
			if (this.jukeboxDanger != null)
			{
				this.jukeboxDanger.DestroyMe(false);
			}
			this.gc.audioHandler.Stop(this, "Jukebox");
			if (this.gc.serverPlayer)
			{
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopMusicClient");
			}
			this.jukeboxPlaying = false;
		}
		yield break;
	}

	/// <summary>
	/// While the flag stays set, this adds up frame time and emits a distraction noise of size 3
	/// each second. It ends when the flag is cleared.
	/// </summary>
	private IEnumerator PlayingNoise()
	{
		float tillPlayingNoise = 1f;
		while (this.jukeboxPlaying)
		{
			tillPlayingNoise -= Time.deltaTime;
			if (tillPlayingNoise <= 0f)
			{
				this.gc.spawnerMain.SpawnNoise(this.tr.position, 3f, this, null, null).distraction = true;
				tillPlayingNoise = 1f;
			}
			yield return null;
		}
		yield break;
	}

	public void PlayMusicClient()
	{
		// The server already handled its own audio in JukeboxPlay, so only other peers act here.
		if (!this.gc.serverPlayer)
		{
			this.gc.audioHandler.Play(this, "Jukebox");
		}
	}

	public void StopMusicClient()
	{
		if (!this.gc.serverPlayer)
		{
			this.gc.audioHandler.Stop(this, "Jukebox");
		}
	}

	public void HackJukebox()
	{
		this.JukeboxPlay(true);
		base.StopInteraction();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!this.destroying)
		{
			// Going through MakeNonFunctional first makes sure the music, indicator and danger are
			// stopped before the object is destroyed.
			this.MakeNonFunctional(damagerObject);
			base.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// The danger zone from a hacked play; null when the jukebox is not hacked.
	/// </summary>
	public Danger jukeboxDanger;
}

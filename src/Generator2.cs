/*
 * Runs a generator that, once it takes a heavy hit or is tampered with using a wrench, counts down
 * and then blows up in a huge explosion. A hit of 30 or more goes through AboutToExplode and sets
 * a 7 second timer. The wrench goes through Operating, FinishedOperating and UseWrenchToDetonate
 * and sets a 10 second timer. Both paths call MakeNonFunctional, which starts the once-per-second
 * Countdown text. ObjectUpdate runs the timer down each frame and calls DestroyMe with the saved
 * damager, and DestroyMe3 spawns the explosion on the server only.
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

public class Generator2 : ObjectReal
{
	public Generator2()
	{
	}

	/// <summary>
	/// Both Awake and RecycleAwake call this, so pooled instances get the same flags. In the
	/// HomeBase level type interactable stays false, and that also blocks the explode path in
	/// DamagedObject and the body of MakeNonFunctional, because both require interactable.
	/// </summary>
	public void SetVars()
	{
		this.damageThreshold = 50;
		this.noDestroySound = true;
		this.customShadow = true;
		this.fireProof = true;
		this.electronic = true;
		this.canChargeRobot = true;
		this.canExplosiveStimulate = true;
		this.dontDestroyImmediateOnClient = true;
		this.animates = true;
		if (this.gc.levelType == "HomeBase")
		{
			this.interactable = false;
		}
		this.aimAtObject = true;
		this.hasUpdate = true;
		this.ambientAudio = "OverclockedGeneratorAmbience";
	}

	/// <summary>
	/// Clears per-use state for reuse from the pool. CancelInvoke here also stops a Countdown
	/// repetition that is still running.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.mustSpawnExplosionOnClients = false;
		this.animateSpriteID = 0;
		this.animateSpriteID2 = 0;
		this.savedDamagerObject = null;
		this.GetComponent<Animator>().enabled = false;
		((Component)((Component)this.objectSprite).transform.Find("RealSprite")).transform.localPosition = Vector3.zero;
		((Component)((Component)this.objectSprite).transform.Find("RealSprite")).transform.localScale = Vector3.one;
		base.CancelInvoke();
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
		// Smoke puffs appear 0.36 units above the object's pivot.
		Vector3 position = new Vector3(this.tr.position.x, this.tr.position.y + 0.36f, this.tr.position.z);
		this.SpawnParticleEffect("SmokePuffs", position);
		// These two sprite IDs are the frames that AnimationSequence alternates between.
		this.animateSpriteID = this.spr.GetSpriteIdByName("Generator2");
		this.animateSpriteID2 = this.spr.GetSpriteIdByName("Generator2B");
		base.StartCoroutine(this.StartLate());
	}

	/// <summary>
	/// Waits until the object's streaming chunk has loaded, or until level setup has started in a
	/// non-streaming level. Ambient audio starts only if the generator is still functional by then.
	/// </summary>
	private IEnumerator StartLate()
	{
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}
		}
		if (this.functional)
		{
			base.StartCoroutine(this.WaitToStartAmbientAudio());
		}
		yield break;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// A running timer or flashing sprite means detonation is already underway, so the
		// interaction ends without offering buttons.
		if (this.timer > 0f || this.startedFlashing)
		{
			base.StopInteraction();
		}
		else
		{
			this.ShowObjectButtons();
		}
	}

	/// <summary>
	/// Ignores calls with no damager or after the first trigger, since interactable is cleared
	/// below; this keeps the countdown to a single start. The clock takes the whole seconds of
	/// timer, so 7f gives 7. A zero timer falls back to 10 seconds for both values.
	/// </summary>
	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		if (damagerObject != null && this.interactable)
		{
			base.MakeNonFunctional(damagerObject);
			this.timeCountdownClock = (int)this.timer;
			if (this.timeCountdownClock <= 0)
			{
				this.timer = 10f;
				this.timeCountdownClock = 10;
			}
			// The first tick comes almost at once, then one tick per second.
			base.InvokeRepeating("Countdown", 0.01f, 1f);
			this.interactable = false;
			this.savedDamagerObject = damagerObject;
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// An agent without a wrench only gets a dialogue line and no detonation button. The extra
		// text shows the wrench's current count and its cost of 30.
		if (this.interactingAgent.inventory.HasItem("Wrench"))
		{
			if (!this.startedFlashing)
			{
				this.buttons.Add("UseWrenchToDetonate");
				this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -30");
			}
		}
		else
		{
			this.interactingAgent.SayDialogue("CantOperateGenerator");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (buttonText == "UseWrenchToDetonate")
		{
			// A 2 second operation with the wrench. When it completes, FinishedOperating performs
			// the detonation.
			base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
		}
		else
		{
			base.StopInteraction();
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Receives the wrench action that a client relays from UseWrenchToDetonate. On the server,
		// this runs the real effects.
		if (!this.noMoreObjectActions && myAction == "UseWrenchToDetonate")
		{
			this.UseWrenchToDetonate(causerAgent);
		}
		this.noMoreObjectActions = false;
	}

	public override void FinishedOperating()
	{
		string invItemName = this.operatingItem.invItemName;
		if (invItemName == "Wrench")
		{
			this.UseWrenchToDetonate();
			base.StopInteraction();
		}
	}

	public void UseWrenchToDetonate()
	{
		this.UseWrenchToDetonate(this.interactingAgent);
	}

	/// <summary>
	/// The server applies everything directly: a 10 second timer, the non-functional state, 30
	/// wrench uses taken and skill points awarded. A client only marks itself non-functional
	/// locally and sends the action over the network.
	/// </summary>
	private void UseWrenchToDetonate(Agent agent)
	{
		if (this.gc.serverPlayer)
		{
			this.timer = 10f;
			this.MakeNonFunctional(agent);
			agent.inventory.SubtractFromItemCount(agent.inventory.FindItem("Wrench"), 30);
			agent.skillPoints.AddPoints("TamperGeneratorPoints");
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
		}
		else
		{
			this.functional = false;
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
			agent.objectMult.ObjectAction(this.objectNetID, "UseWrenchToDetonate");
		}
	}

	/// <summary>
	/// Shows the clock before decrementing it. Starting from 7, it shows 7 down to 1, and the call
	/// that brings the clock to 0 cancels the repetition. During a cinematic the tick does nothing,
	/// including the decrement.
	/// </summary>
	public void Countdown()
	{
		if (!this.gc.cinematic)
		{
			string text = "" + this.timeCountdownClock;
			if (this.timeCountdownClock > 0 && !this.destroyed && !this.destroying)
			{
				this.gc.spawnerMain.SpawnStatusText(this, "Countdown", text);
			}
			this.timeCountdownClock--;
			if (this.timeCountdownClock == 0 || this.timeCountdownClock == -1 || this.destroyed)
			{
				base.CancelInvoke();
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Only a single hit of 30 or more lights the fuse, and only once, because flashing and
		// interactable guard it.
		if (damageAmount >= 30f && !this.startedFlashing && this.interactable)
		{
			this.savedDamagerObject = damagerObject;
			this.AboutToExplode(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!this.destroying)
		{
			// Stores the damager so the explosion in DestroyMe3 is credited to it.
			this.savedDamagerObject = damagerObject;
			base.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe3()
	{
		// spawnedExplosion stops a second explosion from spawning. The hiss is stopped on every
		// peer.
		if (this.gc.serverPlayer && !this.spawnedExplosion)
		{
			this.spawnedExplosion = true;
			UnityEngine.Debug.Log("Spawn Generator2 Explosion");
			this.gc.spawnerMain.SpawnExplosion(this.savedDamagerObject, this.tr.position, "Huge", false, -1, false, true).noOwnCheck = true;
		}
		this.gc.audioHandler.Stop(this, "GeneratorHiss");
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		// The wrench counts as usable only while no fuse is running and the sprite is not
		// flashing.
		return myItem.invItemName == "Wrench" && this.timer == 0f && !this.startedFlashing;
	}

	/// <summary>
	/// Starts the visible and audible warning: flashing, the hiss, a faster animator and a
	/// shortened 0.2 second particle cycle. If something last hit the generator, a noise and an
	/// ownership check are raised for that agent.
	/// </summary>
	public void AboutToExplode(PlayfieldObject damagerObject)
	{
		this.PlayObjectSpriteEffect("FlashingRepeatedly");
		if (this.lastHitByAgent != null)
		{
			this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.lastHitByAgent);
			this.gc.OwnCheck(this.lastHitByAgent, this.go, "Normal", 0);
		}
		ParticleSystem component = ((Component)this.attachedParticleEffect).GetComponent<ParticleSystem>();
		ParticleSystem.MainModule main = component.main;
		component.Pause();
		main.duration = 0.2f;
		component.Play();
		this.PlayAnim("MachineGoingToExplode", this.gc.playerAgent);
		this.gc.audioHandler.Play(this, "GeneratorHiss");
		this.animator.speed = 1.5f;
		this.RemoveObjectAgent();
		this.cantMakeFollowersAttack = true;
		// The timer must be set before MakeNonFunctional, which copies it into the countdown clock
		// (7).
		this.timer = 7f;
		this.MakeNonFunctional(damagerObject);
	}

	/// <summary>
	/// Swaps between the two generator frames every 0.5 seconds, but only while the object is
	/// active, on camera, in its original place and has its shadow. Frame 0 switches to
	/// Generator2B.
	/// </summary>
	public void AnimationSequence()
	{
		if (!this.destroying && this.activeObject && !this.notInOriginalLocation && this.spawnedShadow && this.onCamera)
		{
			this.animationCountdown -= Time.deltaTime;
			if (this.animationCountdown <= 0f)
			{
				if (this.animationFrame == 0)
				{
					this.ChangeSpriteByID(this.animateSpriteID2);
					this.animationFrame = 1;
				}
				else
				{
					this.ChangeSpriteByID(this.animateSpriteID);
					this.animationFrame = 0;
				}
				this.animationCountdown = 0.5f;
			}
		}
	}

	public override void ObjectUpdate()
	{
		this.AnimationSequence();
		// Once the timer crosses zero it stops changing, so DestroyMe is reached once from here.
		if (this.timer > 0f)
		{
			this.timer -= Time.deltaTime;
			if (this.timer <= 0f)
			{
				this.DestroyMe(this.savedDamagerObject);
			}
		}
	}

	private bool mustSpawnExplosionOnClients;

	public int animateSpriteID;

	public int animateSpriteID2;

	/// <summary>
	/// The last object credited with damage, which is passed on to the explosion.
	/// </summary>
	private PlayfieldObject savedDamagerObject;

	private float animationCountdown;

	private int animationFrame;
}

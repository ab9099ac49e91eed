/*
 * Runs a generator that explodes after tampering or heavy damage. Using a wrench costs 30 wrench
 * uses and starts a 10-second countdown, tracked both by `timer` in `ObjectUpdate` and by the
 * once-per-second `Countdown` display. A hit of 15 or more starts a 3-second flashing sequence,
 * and a hit of 30 or more destroys it at once. Whoever started the countdown is kept in
 * `countdownCauser` and credited for the server's big explosion. Clients forward wrench use to the
 * server through `ObjectAction`, and the sprite flips between two frames every 0.5 seconds while
 * visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Generator : ObjectReal 
{
	bool mustSpawnExplosionOnClients = false;
	PlayfieldObject savedDamagerObject;

	public int animateSpriteID;
	public int animateSpriteID2;

	/// <summary>
	/// This is set when the explosion comes from the wrench countdown, and the explosion is then
	/// marked `noOwnCheck`.
	/// </summary>
	public bool noOwnCheckCountdown;
	public PlayfieldObject countdownCauser;
	float animationCountdown;
	int animationFrame;

	public void SetVars ()
	{
		damageThreshold = 30;
		noDestroySound = true;
		customShadow = true;
		fireProof = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		dontDestroyImmediateOnClient = true;
		animates = true;

		if (gc.levelType == "HomeBase")
		{
			interactable = false;
		}

		aimAtObject = true;
		hasUpdate = true;

		ambientAudio = "GeneratorAmbience";
	}

	public override void RevertAllVars ()
	{
		base.RevertAllVars ();

		mustSpawnExplosionOnClients = false;

		animateSpriteID = 0;
		animateSpriteID2 = 0;

		savedDamagerObject = null;

		// The Animator is turned off, the sprite offset and scale are restored and all invoked
		// countdowns are cancelled, so a recycled generator starts idle.
		GetComponent <Animator> ().enabled = false;
		noOwnCheckCountdown = false;
		countdownCauser = null;
		objectSprite.transform.Find ("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find ("RealSprite").transform.localScale = Vector3.one;

		CancelInvoke ();
	}

	protected override void Awake ()
	{
		base.Awake ();

		SetVars ();
	}

	public override void RecycleAwake ()
	{
		base.RecycleAwake ();

		SetVars ();
	}

	protected override void Start ()
	{
		base.Start ();

		// These are the two sprite IDs that `AnimationSequence` alternates between.
		animateSpriteID = spr.GetSpriteIdByName ("Generator");
		animateSpriteID2 = spr.GetSpriteIdByName ("GeneratorB");

		StartCoroutine (StartLate ());
    }

	IEnumerator StartLate ()
	{
		if (gc.streamingWorld) 
		{
			while (gc.streamingWorldController.StreamingLoaded (startingChunk, startingChunkReal) == false)
			{
				yield return null;
			}
		}
		else
		{
			while (gc.loadLevel.startedSetupMore == false)
			{
				yield return null;
			}
		}

		if (functional)
		{
			StartCoroutine (WaitToStartAmbientAudio ());
		}
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);

		//If already flashing or counting down to detonation, we can't tamper with it...
		if (timer > 0 || startedFlashing == true)
		{
			StopInteraction ();

			return;
		}

		ShowObjectButtons ();
	}

	public override void MakeNonFunctional (PlayfieldObject damagerObject)
	{
		// Only a non-null causer on a generator that is still interactable starts the sequence.
		// Making it non-interactable afterwards stops a second start.
		if (damagerObject != null && interactable == true)
		{
			base.MakeNonFunctional (damagerObject);

			//Start detonation sequence
			timer = 10;
			timeCountdownClock = (int)timer;

			// The first tick comes almost at once, then one per second. `Countdown` shows 10, 9
			// and so on down to 1, then cancels itself when the clock reaches 0.
			InvokeRepeating ("Countdown", 0.01f, 1);

			interactable = false;

			savedDamagerObject = damagerObject;
			countdownCauser = savedDamagerObject;
		}
	}

	public override void DetermineButtons ()
	{
		base.DetermineButtons ();

		//Must have wrench, and may not be counting down
		if (interactingAgent.inventory.HasItem ("Wrench") == true) 
		{
			if (startedFlashing == false)
			{
				buttons.Add ("UseWrenchToDetonate");
				// The extra label shows the wrench's current count and the cost of 30 taken on
				// use.
				buttonsExtra.Add (" (" + interactingAgent.inventory.FindItem ("Wrench").invItemCount + ") -30");
			}
		}
		else
		{
			interactingAgent.SayDialogue ("CantOperateGenerator");
		}
	}

	public override void PressedButton (string buttonText, int buttonPrice) 
	{
		base.PressedButton (buttonText, buttonPrice);

		if (buttonText == "UseWrenchToDetonate") 
		{
			StartCoroutine (Operating (interactingAgent, interactingAgent.inventory.FindItem ("Wrench"), 2, true, "Tampering"));
		}
		else
		{
			StopInteraction ();
		}
	}

	public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject) 
	{
		base.ObjectAction (myAction, extraString, extraFloat, causerAgent, extraObject);

		if (noMoreObjectActions == false)
		{
			if (myAction == "UseWrenchToDetonate") 
			{ 
				UseWrenchToDetonate (causerAgent);
			}
		}

		noMoreObjectActions = false;
	}

	public override void FinishedOperating ()
	{
		string invItemName = operatingItem.invItemName;

		if (invItemName == "Wrench") 
		{ 
			UseWrenchToDetonate ();

			StopInteraction ();
		}
	}

	public void UseWrenchToDetonate ()
	{
		UseWrenchToDetonate (interactingAgent);
	}

	private void UseWrenchToDetonate (Agent agent)
	{
		// The server applies the tampering, charges the wrench and awards points. A client only
		// marks the generator non-functional locally and asks the server, which runs this again
		// through `ObjectAction` with the causer agent.
		if (gc.serverPlayer == true) 
		{
			MakeNonFunctional (agent);
			agent.inventory.SubtractFromItemCount (agent.inventory.FindItem ("Wrench"), 30);

			agent.skillPoints.AddPoints ("TamperGeneratorPoints");

			gc.playerAgent.SetCheckUseWithItemsAgain (this);
		}
		else
		{
			functional = false;

			gc.playerAgent.SetCheckUseWithItemsAgain (this);

			agent.objectMult.ObjectAction (objectNetID, "UseWrenchToDetonate");
		}
	}

	public void Countdown ()
	{
		// During a cinematic the clock is neither shown nor decremented, so the display pauses
		// while `timer` keeps running in `ObjectUpdate`.
		if (gc.cinematic == false)
		{
			string timeToDisplay = "" + timeCountdownClock;

			if (timeCountdownClock > 0 && destroyed == false && destroying == false)
			{
				gc.spawnerMain.SpawnStatusText (this, "Countdown", timeToDisplay);
			}

			timeCountdownClock --;

			if (timeCountdownClock == 0 || timeCountdownClock == -1 || destroyed == true)
			{
				CancelInvoke ();
			}
		}
	}

	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{	
		base.DamagedObject (damagerObject, damageAmount);

		// Example: a hit of 20 starts the 3-second flashing sequence only. A hit of 30 also meets
		// the threshold and destroys the generator at once.
		if (damageAmount >= 15 && startedFlashing == false)
		{
			savedDamagerObject = damagerObject;

			countdownCauser = damagerObject;

			StartCoroutine (AboutToExplode ());
		}

		if (damageAmount >= damageThreshold)
		{
			DestroyMe (damagerObject);
		}
	}

	public override void DestroyMe (PlayfieldObject damagerObject)
	{
		if (destroying == false)
		{
			// A countdown causer, if one exists, is credited with the explosion instead of the hit
			// that finished the generator.
			if (countdownCauser != null)
			{
				savedDamagerObject = countdownCauser;
			}
			else
			{
				savedDamagerObject = damagerObject;
			}

			base.DestroyMe (damagerObject);
		}
	}

	public override void DestroyMe3()
	{
		// `spawnedExplosion` limits this to one big explosion on the server. The hiss is stopped
		// on every machine.
		if (gc.serverPlayer == true && spawnedExplosion == false) 
		{
			Debug.Log ("Spawn Generator Explosion");
			spawnedExplosion = true;

			Explosion newExplosion = gc.spawnerMain.SpawnExplosion (savedDamagerObject, tr.position, "Big", false, -1, false, FindMustSpawnExplosionOnClients (savedDamagerObject));

			if (noOwnCheckCountdown == true)
			{
				newExplosion.noOwnCheck = true;
			}
		}

		gc.audioHandler.Stop (this, "GeneratorHiss");
	}

	public override bool playerHasUsableItem (InvItem myItem) 
	{
		// A wrench counts as usable only while no countdown or flashing is under way.
		if (myItem.invItemName == "Wrench" && timer == 0 && startedFlashing == false) 
		{
			return true;
		}

		return false;
	}

	public IEnumerator AboutToExplode ()
	{
		interactable = false;

		PlayObjectSpriteEffect ("FlashingRepeatedly");

		// Noise and ownership checks are credited to the last agent that hit the generator, if
		// there is one.
		if (lastHitByAgent != null) 
		{ 
			gc.spawnerMain.SpawnNoise (tr.position, 1, null, null, lastHitByAgent);
			gc.OwnCheck (lastHitByAgent, go, "Normal", 0);
		}

		if (gc.levelType == "Tutorial")
		{
			gc.tutorial.noTeleport = true;
		}

		Vector3 smokePosition = new Vector3 (tr.position.x, tr.position.y + 0.36f, tr.position.z);

		SpawnParticleEffect ("Smoke", smokePosition);

		PlayAnim ("MachineGoingToExplode", gc.playerAgent);

		gc.audioHandler.Play (this, "GeneratorHiss");

		RemoveObjectAgent ();

		cantMakeFollowersAttack = true;

		yield return new WaitForSeconds (3);

		// After the 3-second wait the generator is destroyed, unless something else already
		// started its destruction.
		if (destroying == false) 
		{
			DestroyMe (savedDamagerObject);
		}
	}

	public void AnimationSequence ()
	{
		// The frame swap runs only for an active, undestroyed, visible generator that is in place
		// and has its shadow spawned.
		if (destroying == false && activeObject == true && notInOriginalLocation == false && spawnedShadow == true && onCamera == true)
		{
			animationCountdown -= Time.deltaTime;

			if (animationCountdown <= 0) 
			{
				if (animationFrame == 0)
				{
					ChangeSpriteByID (animateSpriteID2);
					animationFrame = 1;
				}
				else
				{
					ChangeSpriteByID (animateSpriteID);
					animationFrame = 0;
				}

				animationCountdown = 0.5f;
			}
		}
	}

	public override void ObjectUpdate ()
	{
		AnimationSequence ();

		if (timer > 0)
		{
			timer -= Time.deltaTime;

			// When the wrench countdown runs out, a generator already flashing is destroyed with
			// the saved damager. Otherwise the countdown causer gets the credit, and the explosion
			// is marked `noOwnCheck` for the wrench case.
			if (timer <= 0)
			{
				if (startedFlashing == true)
				{
					DestroyMe (savedDamagerObject);
				}
				else
				{
					noOwnCheckCountdown = true;

					savedDamagerObject = countdownCauser;

					DestroyMe (countdownCauser);
				}
			}
		}
	}
}

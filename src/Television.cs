/*
 * A wall-facing television that animates by swapping between two sprites every 0.1 seconds while
 * on camera, and that can be hacked from a distance to raise its volume or blow it up. On the
 * server, high volume runs as a coroutine that spawns an attracting noise just in front of the
 * screen once a second for four seconds. Clients send the action on through objectMult and only
 * set the flag. Blowing up spawns a single Hack explosion on the server. The high-volume flag
 * lives in ora.bool1 and is reset for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Television : ObjectReal
{
	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.shiftAmountEW = 0.2f;
		this.shiftAmountN = 0.36f;
		this.interactable = false;
		this.hackable = true;
		this.pickUppable = true;
		this.damageThreshold = 15;
		this.customShadow = true;
		this.electronic = true;
		this.canChargeRobot = true;
		this.canExplosiveStimulate = true;
		this.animates = true;
		this.hasUpdate = true;
	}

	/// <summary>
	/// Clears the volume flag and animation state and stops any running HighVolume coroutine, so a
	/// recycled set does not keep making noise.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (this.isHighVolume)
		{
			this.isHighVolume = false;
		}
		this.doAnimate = false;
		this.animateSpriteID = 0;
		this.animateSpriteID2 = 0;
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
		base.StartCoroutine(this.SetAnimationFrames());
	}

	/// <summary>
	/// Waits until placement gives the set a direction. A north-facing set never animates. E and W
	/// use their own suffixed sprite names and S uses the plain name, each paired with a frame
	/// named with a trailing 2.
	/// </summary>
	private IEnumerator SetAnimationFrames()
	{
		while (this.direction == "")
		{
			yield return null;
		}
		if (this.direction != "N")
		{
			this.doAnimate = true;
			string suffix = "";
			if (this.direction == "E" || this.direction == "W")
			{
				suffix = this.direction;
			}
			this.animateSpriteID = this.spr.GetSpriteIdByName("Television" + suffix);
			this.animateSpriteID2 = this.spr.GetSpriteIdByName("Television" + suffix + "2");
		}
		yield break;
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		// Broken or temporarily inoperable sets ignore remote interaction; otherwise the agent
		// starts a hack.
		if (!this.isBroken() && !this.tempNoOperating)
		{
			this.HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// Checking functional first means the light is destroyed only once, even if this method is
		// called again.
		if (this.functional)
		{
			this.functional = false;
			this.DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		// After an operation, the button menu reopens only when the agent is interacting from a
		// distance.
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// IncreaseVolume is hidden while the set is already loud and in the tutorial;
		// BlowUpTelevision is always offered.
		if (!this.isHighVolume && this.gc.levelType != "Tutorial")
		{
			this.buttons.Add("IncreaseVolume");
		}
		this.buttons.Add("BlowUpTelevision");
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		switch (buttonText)
		{
		case "IncreaseVolume":
			this.IncreaseVolume();
			this.RefreshButtons();
			return;
		case "BlowUpTelevision":
			this.BlowUpTelevision(this.interactingAgent);
			// In the tutorial, blowing up the set also advances the tutorial target and marks
			// every Computer's openedTutorialDoor.
			if (this.gc.levelType == "Tutorial")
			{
				this.gc.tutorial.TargetSomething();
				for (int i = 0; i < this.gc.objectRealList.Count; i++)
				{
					if (this.gc.objectRealList[i].objectName == "Computer")
					{
						this.gc.objectRealList[i].GetComponent<Computer>().openedTutorialDoor = true;
					}
				}
			}
			this.StopInteraction();
			return;
		default:
			this.StopInteraction();
			return;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Handles actions sent over the network. noMoreObjectActions skips them for one call and
		// is always cleared afterwards.
		if (!this.noMoreObjectActions)
		{
			string actionName = myAction;
			if (actionName != null)
			{
				if (!(actionName == "IncreaseVolume"))
				{
					if (actionName == "BlowUpTelevision")
					{
						this.BlowUpTelevision(causerAgent);
					}
				}
				else
				{
					this.IncreaseVolume();
				}
			}
		}
		this.noMoreObjectActions = false;
	}

	public void IncreaseVolume()
	{
		// Clients never run the coroutine: they send the action on and set the flag, which hides
		// the button when it is rebuilt.
		if (this.gc.serverPlayer)
		{
			base.StartCoroutine(this.HighVolume());
			this.gc.spawnerMain.SpawnStateIndicator(this, "HighVolumeRepeating");
		}
		else
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "IncreaseVolume");
			this.isHighVolume = true;
		}
	}

	public void BlowUpTelevision(Agent causerAgent)
	{
		if (this.gc.serverPlayer)
		{
			// spawnedExplosion keeps repeated calls from spawning more than one explosion.
			if (!this.spawnedExplosion)
			{
				this.spawnedExplosion = true;
				if (!this.objectSprite.go.activeSelf)
				{
					this.objectSprite.go.SetActive(true);
				}
				bool mustSpawnExplosionOnClients = false;
				// The explosion must also be spawned on clients when the causer is a player who is
				// not local to this machine.
				if (causerAgent != null && causerAgent.isPlayer > 0 && !causerAgent.localPlayer)
				{
					mustSpawnExplosionOnClients = true;
				}
				this.spawnedExplosion = true;
				this.gc.spawnerMain.SpawnExplosion(causerAgent, this.tr.position, "Hack", false, -1, false, mustSpawnExplosionOnClients).realSource = this;
			}
		}
		else
		{
			causerAgent.objectMult.ObjectAction(this.objectNetID, "BlowUpTelevision");
		}
		if (this.gc.levelType == "Tutorial")
		{
			this.gc.tutorial.BlewUpTV();
		}
	}

	/// <summary>
	/// Always runs four one-second iterations. A broken or destroyed set skips the noise but still
	/// waits out the four seconds before turning the indicator and flag off.
	/// </summary>
	private IEnumerator HighVolume()
	{
		this.isHighVolume = true;
		this.gc.audioHandler.Play(this, "HighVolume");
		for (int i = 0; i < 4; i++)
		{
			if (this.functional && !this.destroyed)
			{
				float xAdd = 0f;
				float yAdd = 0f;
				// The noise source sits 0.32 units toward the facing side; for example, an
				// east-facing set at x=5 emits from x=5.32.
				string dir = this.direction;
				if (!(dir == "N"))
				{
					if (!(dir == "S"))
					{
						if (!(dir == "E"))
						{
							if (dir == "W")
							{
								xAdd = -0.32f;
							}
						}
						else
						{
							xAdd = 0.32f;
						}
					}
					else
					{
						yAdd = -0.32f;
					}
				}
				else
				{
					yAdd = 0.32f;
				}
				this.gc.spawnerMain.SpawnNoise(new Vector3(this.tr.position.x + xAdd, this.tr.position.y + yAdd, this.tr.position.z), 3f, this, "Attract").distraction = true;
			}
			yield return new WaitForSeconds(1f);
		}
		if (this.stateIndicator != null)
		{
			this.stateIndicator.StateIndicatorOff();
		}
		this.isHighVolume = false;
		yield break;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if ((float)this.damageThreshold <= damageAmount)
		{
			this.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// Counts down only while the set is on camera, in its original place, shadowed and not being
	/// destroyed. Every 0.1 seconds it toggles frames, but a non-functional set always falls back
	/// to the first frame.
	/// </summary>
	public void AnimationSequence()
	{
		if (!this.destroying && this.activeObject && !this.notInOriginalLocation && this.spawnedShadow && this.onCamera)
		{
			this.animationCountdown -= Time.deltaTime;
			if (this.animationCountdown <= 0f)
			{
				if (this.animationFrame == 0 && this.functional)
				{
					this.ChangeSpriteByID(this.animateSpriteID2);
					this.animationFrame = 1;
				}
				else
				{
					this.ChangeSpriteByID(this.animateSpriteID);
					this.animationFrame = 0;
				}
				this.animationCountdown = 0.1f;
			}
		}
	}

	public override void ObjectUpdate()
	{
		if (this.doAnimate)
		{
			this.AnimationSequence();
		}
	}

	public Television()
	{
	}

	/// <summary>
	/// Backed by ora.bool1; set on clients by IncreaseVolume and on the server for the duration of
	/// HighVolume.
	/// </summary>
	public bool isHighVolume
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

	public bool doAnimate;

	public int animateSpriteID;

	public int animateSpriteID2;

	private float animationCountdown;

	private int animationFrame;
}

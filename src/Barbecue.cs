/*
 * Runs a pick-up-able barbecue that players light with a lighter and then use to turn Fud into
 * HotFud until its grilling capacity runs out and it burns out. The lit state, the burnt-out flag
 * and the remaining capacity live in the object's shared record, so world saves and network sync
 * carry them. Clients never change that state on their own: they send actions through ObjectAction
 * to the server. The server applies each action and sends visual actions back to clients. Lighting
 * goes StartFireInObject → CreateFireParticles, and putting it out goes StopFireInObject →
 * StopFireParticles. A destroyed lit barbecue leaves a fire behind.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class Barbecue : ObjectReal
{
	/// <summary>
	/// Holds the damager passed to the latest DestroyMe call that got past the destroying guard;
	/// RevertAllVars clears it so a recycled barbecue starts without one.
	/// </summary>
	private PlayfieldObject savedDamagerObject;

	/// <summary>
	/// Kept in the shared record so saving, loading and sync carry it; once true, StartFireInObject
	/// does nothing and DetermineButtons offers no button.
	/// </summary>
	public bool burntOut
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

	/// <summary>
	/// Remaining grilling capacity, not a count of grilled items: each grill subtracts from it and
	/// reaching zero burns the barbecue out.
	/// </summary>
	public int fudGrilled
	{
		get
		{
			return this.ora.objectInt1;
		}
		set
		{
			this.ora.objectInt1 = value;
		}
	}

	public void SetVars()
	{
		this.damageThreshold = 15;
		this.pickUppable = true;
		this.customShadow = true;
		this.fireDoesntDamage = true;
		this.canStartFireInObject = true;
		this.customShadow = true;
		this.ambientAudio = "FlamingBarrelCrackle";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.savedDamagerObject = null;
		if (this.burntOut)
		{
			this.burntOut = false;
		}
		// Recycled barbecues return to the default capacity of 5 servings.
		if (this.fudGrilled != 5)
		{
			this.fudGrilled = 5;
		}
	}

	public override void CheckSaveWorldData()
	{
		// Any burnt-out state, nonzero capacity or lit fire forces a streaming tile update; only
		// when all of these are at rest does the base check decide.
		if (this.streamingModified || this.burntOut || this.fudGrilled != 0 || this.ora.hasParticleEffect)
		{
			this.gc.saveLoadStreaming.UpdateTileObject(this);
			return;
		}
		base.CheckSaveWorldData();
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		// The three slots must be read back by LoadWorldData with the same meaning, so the two
		// methods change together.
		base.SaveWorldData(worldData, elementPosition);
		worldData.boolList[elementPosition] = this.burntOut;
		worldData.intList[elementPosition] = this.fudGrilled;
		worldData.boolList2[elementPosition] = this.ora.hasParticleEffect;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		this.burntOut = worldData.boolList[elementPosition];
		this.fudGrilled = worldData.intList[elementPosition];
		this.ora.hasParticleEffect = worldData.boolList2[elementPosition];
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
		// Only the server resets capacity; clients take the value from the synced record.
		if (this.gc.serverPlayer)
		{
			this.fudGrilled = 5;
		}
		// An unlit barbecue silences the crackle that SetVars set as ambient audio. A lit one, for
		// example after LoadWorldData restored hasParticleEffect, rebuilds its fire visuals.
		if (!this.ora.hasParticleEffect)
		{
			this.gc.audioHandler.Stop(this, "FlamingBarrelCrackle");
			return;
		}
		this.CreateFireParticles();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		this.ShowObjectButtons();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// Offers at most one button. A burnt-out barbecue offers none. A lit one offers GrillFud
		// when the agent carries Fud, and an unlit one offers LightBarbecue when the agent carries
		// a CigaretteLighter; otherwise the agent speaks the matching refusal line.
		if (this.burntOut)
		{
			this.interactingAgent.SayDialogue("BarbecueBurntOut");
			return;
		}
		if (this.ora.hasParticleEffect)
		{
			if (this.interactingAgent.inventory.HasItem("Fud"))
			{
				this.buttons.Add("GrillFud");
				return;
			}
			this.interactingAgent.SayDialogue("CantGrillFud");
			return;
		}
		else
		{
			if (this.interactingAgent.inventory.HasItem("CigaretteLighter"))
			{
				this.buttons.Add("LightBarbecue");
				return;
			}
			this.interactingAgent.SayDialogue("CantOperateBarbecue");
			return;
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (!(buttonText == "LightBarbecue"))
		{
			if (!(buttonText == "GrillFud"))
			{
				this.StopInteraction();
				return;
			}
			// Grilling runs as a 2-second operation; the grilling itself happens in
			// FinishedOperating.
			base.StartCoroutine(this.Operating(this.interactingAgent, null, 2f, true, "Grilling"));
			return;
		}
		else
		{
			this.StartFireInObject();
			this.StopInteraction();
			return;
		}
	}

	public override void FinishedOperating()
	{
		this.GrilledFud();
		this.StopInteraction();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Handles actions relayed over the network. The particle actions run only on clients,
		// because the server already ran them before relaying. The GrilledFudAfter count arrives
		// as a float and is truncated back to int. The flag is reset at the end in every case.
		if (!this.noMoreObjectActions)
		{
			if (!(myAction == "StartFireInObject"))
			{
				if (!(myAction == "StopFireInObject"))
				{
					if (!(myAction == "CreateFireParticles"))
					{
						if (!(myAction == "StopFireParticles"))
						{
							if (myAction == "GrilledFudAfter")
							{
								this.GrilledFudAfter((int)extraFloat);
							}
						}
						else if (!this.gc.serverPlayer)
						{
							this.StopFireParticles();
						}
					}
					else if (!this.gc.serverPlayer)
					{
						this.CreateFireParticles();
					}
				}
				else
				{
					this.StopFireInObject(null);
				}
			}
			else
			{
				this.StartFireInObject();
			}
		}
		this.noMoreObjectActions = false;
	}

	public override void StartFireInObject()
	{
		// A burnt-out barbecue can never be relit.
		if (this.burntOut)
		{
			return;
		}
		base.StartFireInObject();
		// The server lights the visuals only if they are not lit yet, and relays
		// CreateFireParticles. A client asks the server to start the fire and marks the record lit
		// locally without spawning particles.
		if (this.gc.serverPlayer)
		{
			if (!this.ora.hasParticleEffect)
			{
				this.CreateFireParticles();
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "CreateFireParticles");
				return;
			}
		}
		else
		{
			this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StartFireInObject");
			this.ora.hasParticleEffect = true;
		}
	}

	public void GrilledFud()
	{
		// Relies on the agent still holding Fud, which DetermineButtons checked before offering
		// the button.
		InvItem invItem = this.interactingAgent.inventory.FindItem("Fud");
		int grillCount = invItem.invItemCount;
		// Example: 7 Fud with fudGrilled 5 grills 5, leaving 2 Fud and giving 5 HotFud; 3 Fud with
		// fudGrilled 5 grills all 3. Under NoLimits the whole stack is grilled.
		if (!this.gc.challenges.Contains("NoLimits") && grillCount >= this.fudGrilled)
		{
			grillCount = this.fudGrilled;
		}
		invItem.invItemCount -= grillCount;
		if (invItem.invItemCount <= 0)
		{
			this.interactingAgent.inventory.DestroyItem(invItem);
		}
		InvItem hotFudItem = new InvItem();
		hotFudItem.invItemName = "HotFud";
		hotFudItem.SetupDetails(false);
		hotFudItem.invItemCount = grillCount;
		this.interactingAgent.inventory.AddItemOrDrop(hotFudItem);
		hotFudItem.ShowPickingUpText(this.interactingAgent);
		this.gc.audioHandler.Play(this, "Grill");
		this.GrilledFudAfter(grillCount);
	}

	public void GrilledFudAfter(int myCount)
	{
		// Only the server changes capacity; a client relays its count so the server runs this same
		// method through ObjectAction. Example: fudGrilled 5 minus 5 gives 0, so the barbecue
		// burns out and its fire is put out.
		if (!this.gc.challenges.Contains("NoLimits"))
		{
			if (this.gc.serverPlayer)
			{
				this.fudGrilled -= myCount;
				if (this.fudGrilled <= 0)
				{
					this.burntOut = true;
					this.StopFireInObject(null);
					return;
				}
			}
			else
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "GrilledFudAfter", (float)myCount);
			}
		}
	}

	public void CreateFireParticles()
	{
		this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Fire");
		Vector3 v = new Vector3(this.tr.position.x, this.tr.position.y + 0.24f, this.tr.position.z);
		// Reuses an attached particle effect when there is one and spawns FireBarrel otherwise. It
		// is placed 0.24 above the barbecue and scaled to 0.4. Setting hasParticleEffect last is
		// what the fire, save and start code read as lit.
		if (this.attachedParticleEffect == null)
		{
			this.attachedParticleEffect = this.gc.spawnerMain.SpawnParticleEffect("FireBarrel", v, 0f).GetComponent<ParticleEffect>();
		}
		else
		{
			this.attachedParticleEffect.tr.position = v;
		}
		this.attachedParticleEffect.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		this.myParticleSystem = this.attachedParticleEffect.GetComponent<ParticleSystem>();
		ParticleSystem.EmissionModule emission = this.myParticleSystem.emission;
		emission.enabled = true;
		base.StartCoroutine(this.WaitToStartAmbientAudio());
		this.ora.hasParticleEffect = true;
	}

	public override void StopFireInObject(Agent myAgent)
	{
		base.StopFireInObject(myAgent);
		// Does nothing past the base unless lit. The server stops the visuals and relays; a client
		// asks the server.
		if (this.ora.hasParticleEffect)
		{
			if (this.gc.serverPlayer)
			{
				this.StopFireParticles();
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopFireParticles");
			}
			else
			{
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopFireInObject");
			}
			// A local player who puts the fire out counts toward Firefighter, which unlocks when
			// the count equals fireUnlockAmount exactly.
			if (myAgent != null && myAgent.localPlayer)
			{
				this.gc.sessionData.firesExtinguished[myAgent.isPlayer]++;
				if (this.gc.sessionData.firesExtinguished[myAgent.isPlayer] == this.gc.unlocks.fireUnlockAmount)
				{
					this.gc.unlocks.DoUnlock("Firefighter", "Agent");
				}
			}
		}
	}

	public override void StopFireParticles()
	{
		base.StopFireParticles();
		// Also silences the crackle and recycles the temporary light that CreateFireParticles
		// spawned.
		this.gc.audioHandler.Stop(this, "FlamingBarrelCrackle");
		if (this.lightTemp != null)
		{
			this.lightTemp.RecycleMe();
		}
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
		// Stops a second call from overwriting the saved damager.
		if (this.destroying)
		{
			return;
		}
		this.savedDamagerObject = damagerObject;
		base.DestroyMe(damagerObject);
	}

	public override void DestroyMe3()
	{
		// A barbecue destroyed while lit spawns a fire at its position, credited to tossedBy. A
		// client skips this for a barbecue it sees being thrown.
		if (this.gc.serverPlayer || !this.objectBeingThrown)
		{
			if (this.attachedParticleEffect != null && this.ora.hasParticleEffect)
			{
				this.gc.spawnerMain.SpawnFire(this.tossedBy, this.tr.position);
			}
			return;
		}
	}
}

/*
 * A fireplace object whose lit state is ora.hasParticleEffect, which is saved with streaming world
 * data and decides at Start whether to show fire or stop the crackle audio. The server removes any
 * fireplace not facing S. The server lights and extinguishes it and relays the visual change to
 * clients through ObjectAction, while clients send their start and stop requests the same way. A
 * lit fireplace leaves a fire behind when destroyed.
 */
using UnityEngine;

public class Fireplace : ObjectReal
{
	/// <summary>
	/// Remembered when destruction starts and cleared when the object is recycled.
	/// </summary>
	private PlayfieldObject savedDamagerObject;

	public void SetVars()
	{
		this.damageThreshold = 30;
		this.damageAccumulates = false;
		this.interactable = false;
		this.canStartFireInObject = true;
		this.pickUppable = false;
		this.customShadow = true;
		this.faceAwayFromWalls = true;
		this.fireDoesntDamage = true;
		this.ambientAudio = "FlamingBarrelCrackle";
		this.noMetallicSound = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.savedDamagerObject = null;
	}

	public override void CheckSaveWorldData()
	{
		// Modified or unlit fireplaces are written through UpdateTileObject. Every other case
		// falls to the base check.
		if (this.streamingModified || !this.ora.hasParticleEffect)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
			return;
		}
		base.CheckSaveWorldData();
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		// Load reads the lit flag back from this same bool slot, so both must use the same
		// elementPosition.
		worldData.boolList[elementPosition] = this.ora.hasParticleEffect;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		this.ora.hasParticleEffect = worldData.boolList[elementPosition];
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
		if (this.direction != "S" && gc.serverPlayer)
		{
			this.RemoveMe();
		}
		else
		{
			if (gc.serverPlayer)
			{
				// Only the server moves it up 0.4.
				base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.4f, base.transform.position.z);
			}
			if (!gc.streamingWorld)
			{
				this.objectCollider.size = new Vector2(0.64f, 0.24f);
				this.objectCollider.offset = new Vector2(0f, 0.04f);
			}
		}
		if (!this.ora.hasParticleEffect)
		{
			gc.audioHandler.Stop(this, "FlamingBarrelCrackle");
			return;
		}
		this.CreateFireParticles();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// When this flag is set, the action is swallowed once and the flag cleared.
		if (this.noMoreObjectActions)
		{
			this.noMoreObjectActions = false;
			return;
		}
		string text = myAction;
		switch (text)
		{
			case "StartFireInObject":
				{
					this.StartFireInObject();
					break;
				}
			case "StopFireInObject":
				this.StopFireInObject(null);
				break;
			case "CreateFireParticles":
				// Only clients handle these, because the server has already applied the effect
				// before relaying it.
				if (!gc.serverPlayer)
				{
					this.CreateFireParticles();
				}
				break;
			case "StopFireParticles":
				if (!gc.serverPlayer)
				{
					this.StopFireParticles();
				}
				break;
		}
		this.noMoreObjectActions = false;
	}

	public override void StartFireInObject()
	{
		base.StartFireInObject();
		if (gc.serverPlayer)
		{
			// The server lights only an unlit fireplace and tells clients. A client instead asks
			// the server to start the fire.
			if (!this.ora.hasParticleEffect)
			{
				this.CreateFireParticles();
				gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "CreateFireParticles");
				return;
			}
		}
		else
		{
			gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StartFireInObject");
		}
	}

	public void CreateFireParticles()
	{
		gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Fire");
		Vector3 position = new Vector3(this.tr.position.x, this.tr.position.y - 0.32f, this.tr.position.z);
		// An existing particle effect is reused and moved rather than spawned again.
		if (this.attachedParticleEffect == null)
		{
			this.attachedParticleEffect = gc.spawnerMain.SpawnParticleEffect("FireBarrel", position, 0f).GetComponent<ParticleEffect>();
		}
		else
		{
			this.attachedParticleEffect.tr.position = position;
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
		if (this.ora.hasParticleEffect)
		{
			if (gc.serverPlayer)
			{
				this.StopFireParticles();
				gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopFireParticles");
			}
			else
			{
				gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopFireInObject");
			}
			// Counts extinguished fires for the local player. The equality check makes the unlock
			// fire once, at exactly the required count.
			if (myAgent != null && myAgent.localPlayer)
			{
				gc.sessionData.firesExtinguished[myAgent.isPlayer]++;
				if (gc.sessionData.firesExtinguished[myAgent.isPlayer] == gc.unlocks.fireUnlockAmount)
				{
					gc.unlocks.DoUnlock("Firefighter", "Agent");
				}
			}
		}
	}

	public override void StopFireParticles()
	{
		base.StopFireParticles();
		gc.audioHandler.Stop(this, "FlamingBarrelCrackle");
		if (this.lightTemp != null)
		{
			this.lightTemp.RecycleMe();
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Only a single hit of at least 30 destroys it.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!this.destroying)
		{
			this.savedDamagerObject = damagerObject;
			base.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe3()
	{
		// A fire is spawned only if it is lit. On clients it is also skipped while the object is
		// being thrown.
		if (gc.serverPlayer || !this.objectBeingThrown)
		{
			if (this.attachedParticleEffect != null && this.ora.hasParticleEffect)
			{
				gc.spawnerMain.SpawnFire(this.tossedBy, this.tr.position);
			}
		}
	}
}

/*
 * Configures a breakable, carryable lamp object that lights itself on spawn and goes dark when
 * disabled. SetVars sets its flags on first creation and again on reuse from the pool. Start
 * spawns a light child, and MakeNonFunctional recycles it and swaps the sprite. A strong enough
 * hit destroys the lamp, and DestroyMe lets contents spill when the hitter or thrower carries a
 * CubeOfLampey, using up one cube.
 */
using UnityEngine;

public class Lamp : ObjectReal
{
    /// <summary>
    /// Defaults applied after base setup in both Awake and RecycleAwake, so a pooled lamp starts
    /// with the same values as a new one. canSpill starts false and is only turned on in DestroyMe.
    /// </summary>
    public void SetVars()
	{
		noLight = true;
		interactable = false;
		chestMoneyTier = 10;
		chestReal = true;
		damageThreshold = 30;
		canSpill = false;
		colliderSize = "Long";
		pickUppable = true;
		customShadow = true;
		electronic = true;
		specialDestroySoundAddition = "LampDestroy";
		breakForAthleteQuest = true;
		ambientAudio = "LampPostAmbience";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		try
		{
			GameObject gameObject = tr.Find("LightTemp2(Clone)").gameObject;
			gameObject.Recycle();
			gameObject.transform.position = new Vector2(-100f, -100f);
		}
		catch
		{
		}
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		// The ambient audio starts only together with the light, and only at Full or Med lighting.
		if ((gc.serverPlayer || functional) && (gc.lightingType == "Full" || gc.lightingType == "Med"))
		{
			LightTemp lightTemp = gc.spawnerMain.SpawnLightTemp(transform.position, this, "Lamp");
			// Lifts the light 0.24 units above the lamp and keeps the light's own z.
			lightTemp.transform.position = new Vector3(transform.position.x, transform.position.y + 0.24f, lightTemp.transform.position.z);
			StartCoroutine(WaitToStartAmbientAudio());
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// Returns once functional is already false, so a repeated call does nothing more here.
		if (!functional)
		{
			return;
		}
		functional = false;
		gc.audioHandler.StopSoundsOnDeath(this);
		try
		{
			tr.Find("LightTemp(Clone)").gameObject.Recycle();
		}
		catch
		{
		}
		try
		{
			tr.Find("LightTemp2(Clone)").gameObject.Recycle();
		}
		catch
		{
		}
		SetObjectSprite("LampOff");
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "MakeNonFunctional");
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Damage does not add up across hits here: a single hit of 29.9 leaves the lamp standing,
		// while 30 destroys it.
		if (damageAmount < damageThreshold)
		{
			return;
		}
		DestroyMe(damagerObject);
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (destroying)
		{
			return;
		}
		// Ensures that when the hitter's branch below has already used up a cube, the thrower
		// branch does not take a second one in the same call.
		bool cubeSpent = false;
		if (lastHitByAgent != null && lastHitByAgent.inventory.HasItem("CubeOfLampey"))
		{
			canSpill = true;
			// The cube is only used up when the lamp holds items, or on a client, and only on the
			// hitter's own machine.
			if (!objectInvDatabase.isEmpty() || !gc.serverPlayer)
			{
				if (lastHitByAgent.localPlayer)
				{
					InvItem hitterCube = lastHitByAgent.inventory.FindItem("CubeOfLampey");
					if (hitterCube != null)
					{
						cubeSpent = true;
						lastHitByAgent.inventory.SubtractFromItemCount(hitterCube, 1);
						// The status text appears only when the last cube is used up; a client
						// player also sends it through objectMultPlayfield.
						if (!lastHitByAgent.inventory.HasItem("CubeOfLampey"))
						{
							gc.spawnerMain.SpawnStatusText(lastHitByAgent, "UseItem", "CubeOfLampey", "Item");
							if (!gc.serverPlayer && lastHitByAgent.isPlayer > 0)
							{
								lastHitByAgent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", "CubeOfLampey", "Item", lastHitByAgent.objectNetID, "", "");
							}
						}
					}
				}
			}
		}
		if (objectBeingThrown && tossedBy != null && tossedBy.inventory.HasItem("CubeOfLampey"))
		{
			canSpill = true;
			if (!objectInvDatabase.isEmpty())
			{
				InvItem throwerCube = tossedBy.inventory.FindItem("CubeOfLampey");
				if (throwerCube != null && !cubeSpent)
				{
					tossedBy.inventory.SubtractFromItemCount(throwerCube, 1);
				}
			}
		}
		base.DestroyMe(damagerObject);
	}
}

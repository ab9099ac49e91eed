/*
 * Runs a burning barrel that can be lit, put out, carried and destroyed, keeping the flame state
 * in the synced `ora.hasParticleEffect` flag so saves, loads and clients agree. The server lights
 * or puts out the fire itself and then broadcasts a particle action, while clients only forward
 * start and stop requests and apply the particle actions they receive. `CreateFireParticles` and
 * `StopFireParticles` handle the light, particles and crackle audio. A single hit of at least the
 * threshold destroys the barrel, and a barrel destroyed while burning leaves fire behind.
 */
using UnityEngine;

public class FlamingBarrel : ObjectReal 
{
	private PlayfieldObject savedDamagerObject;

	public void SetVars () 
	{
		// Damage is compared per hit in `DamagedObject`, not summed, so any single hit of 5 or
		// more destroys the barrel.
		damageThreshold = 5;
		interactable = false;
		noLight = true;
		pickUppable = true;
		customShadow = true;
		canStartFireInObject = true;
		ambientAudio = "FlamingBarrelCrackle";
	}

	public override void RevertAllVars () 
	{
		base.RevertAllVars ();

		// `Find` returns null when no spawned light child exists, and reading `.gameObject` then
		// throws; the empty catch lets the reset go on in that case.
		try 
		{
			GameObject lightTemp = tr.Find ("LightTemp2(Clone)").gameObject;
			lightTemp.Recycle ();
			lightTemp.transform.position = new Vector2 (-100, -100);
		} 
		catch 
		{
		}

		savedDamagerObject = null;
	}

	public override void CheckSaveWorldData () 
	{
		// A changed barrel, or one whose fire is out, is recorded through the streaming saver;
		// only an unmodified burning barrel falls through to the base check.
		if (streamingModified || (ora.hasParticleEffect == false))
		{
			gc.saveLoadStreaming.UpdateTileObject (this);
			return;
		}

		base.CheckSaveWorldData ();
	}

	public override void SaveWorldData (WorldDataObject worldData, int elementPosition) 
	{
		base.SaveWorldData (worldData, elementPosition);

		// The flame flag shares the element slot used by the base save, so loading must read the
		// same index.
		worldData.boolList[elementPosition] = ora.hasParticleEffect;
	}

	public override void LoadWorldData (WorldDataObject worldData, int elementPosition) 
	{
		base.LoadWorldData (worldData, elementPosition);

		ora.hasParticleEffect = worldData.boolList[elementPosition];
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

		// The server, and any client in HomeBase, always lights the barrel at start. Another
		// client lights it only if the synced flag says it is burning; otherwise it silences the
		// crackle that `SetVars` set as ambient audio.
		if (gc.serverPlayer == false && ora.hasParticleEffect == false && gc.levelType != "HomeBase")
		{
			gc.audioHandler.Stop (this, "FlamingBarrelCrackle");

			return;
		}

		CreateFireParticles ();
	}

	public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject) 
	{
		base.ObjectAction (myAction, extraString, extraFloat, causerAgent, extraObject);

		// Actions are skipped when the base call set `noMoreObjectActions`. The flag is cleared
		// again at the end so the next action is handled.
		if (noMoreObjectActions == false)
		{
			switch (myAction)
			{
			case "StartFireInObject":
				StartFireInObject ();
                break;
            case "StopFireInObject":
                StopFireInObject (null);
                break;
			case "CreateFireParticles":
				// The server already ran the particle change locally before broadcasting it, so it
				// ignores the echoed action.
				if (gc.serverPlayer == true)
				{
					break;
				}
				
				CreateFireParticles ();
				break;
			case "StopFireParticles":
				if (gc.serverPlayer == true)
				{
					break;
				}

				StopFireParticles ();
                break;
            default:
                break;
            }
        }

        noMoreObjectActions = false;
    }

    public override void StartFireInObject ()
    {
        base.StartFireInObject ();

		// Only the server decides: it lights the barrel if it is not already lit and tells clients
		// to create particles. A client only asks the server.
		if (gc.serverPlayer)
		{
			if (ora.hasParticleEffect == false)
			{
				CreateFireParticles ();

				gc.playerAgent.objectMult.ObjectAction (objectNetID, "CreateFireParticles");
			}
		}
		else
		{
			gc.playerAgent.objectMult.ObjectAction (objectNetID, "StartFireInObject");
		}
	}
		
	public void CreateFireParticles ()
	{
		gc.spawnerMain.SpawnLightTemp (tr.position, this, "Fire");

		Vector3 effectPos = new Vector3 (tr.position.x, tr.position.y + 0.24f, tr.position.z);

		// An existing effect is moved rather than spawned again, so repeated lighting keeps a
		// single particle object, placed 0.24 above the barrel.
		if (attachedParticleEffect == null)
		{
			attachedParticleEffect = gc.spawnerMain.SpawnParticleEffect ("FireBarrel", effectPos, 0).GetComponent <ParticleEffect> ();
		}
		else
		{
			attachedParticleEffect.tr.position = effectPos;
		}
			
		attachedParticleEffect.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);

		myParticleSystem = attachedParticleEffect.GetComponent<ParticleSystem> ();

		ParticleSystem.EmissionModule em = myParticleSystem.emission;
		em.enabled = true;

		StartCoroutine (WaitToStartAmbientAudio ());

		ora.hasParticleEffect = true;
	}

    public override void StopFireInObject (Agent myAgent) 
    {
        base.StopFireInObject (myAgent);

		// Nothing happens for a barrel that is not burning, so putting it out twice counts only
		// once.
		if (ora.hasParticleEffect)
		{
			if (gc.serverPlayer)
			{
				StopFireParticles ();

				gc.playerAgent.objectMult.ObjectAction (objectNetID, "StopFireParticles");
			}
			else
			{
				gc.playerAgent.objectMult.ObjectAction (objectNetID, "StopFireInObject");
			}

			// The count is kept per local player. The unlock test uses equality, so it fires once,
			// when the count first reaches `fireUnlockAmount`.
			if (myAgent != null && myAgent.localPlayer == true)
			{
				gc.sessionData.firesExtinguished[myAgent.isPlayer] ++;

				if (gc.sessionData.firesExtinguished[myAgent.isPlayer] == gc.unlocks.fireUnlockAmount)
				{
					gc.unlocks.DoUnlock ("Firefighter", "Agent");
				}
			}
		}
	}

	public override void StopFireParticles ()
	{
		base.StopFireParticles ();

		gc.audioHandler.Stop (this, "FlamingBarrelCrackle");

		if (lightTemp != null)
		{
			lightTemp.RecycleMe ();
		}
	}

	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{	
		base.DamagedObject (damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe (damagerObject);
		}
	}

	public override void DestroyMe (PlayfieldObject damagerObject) 
	{
		if (destroying == false)
		{
			savedDamagerObject = damagerObject;

			base.DestroyMe (damagerObject);
		}
	}

	public override void DestroyMe3()
	{
		// A client skips spawning fire while the barrel is in flight and leaves that to the
		// server. Fire is spawned only if a particle effect exists and the flag says it is lit,
		// and it is credited to `tossedBy`.
		if (gc.serverPlayer == true || objectBeingThrown == false)
		{
			if (attachedParticleEffect != null && ora.hasParticleEffect == true) 
			{
				gc.spawnerMain.SpawnFire (tossedBy, tr.position);
			}
		}
	}
}

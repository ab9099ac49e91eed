/*
 * Runs a floor vent that releases gas, either once when triggered as a trap or as a never-ending
 * spew set up at level start. Its released, stopped and spewing flags and its initial gas type are
 * held in synced `ora` fields, so clients, saves and loads share them. Setup runs in `StartLate`
 * after the chunk or level is ready. The server may choose a fumigation scenario for Hideout or
 * Factory chunks, picks one shared gas type for all vents in the chunk, hands out gas masks and
 * calls `Operate` to spawn the gas. `TurnOffGas` ends every gas this vent spawned and marks it
 * stopped for saving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GasVent : ObjectReal 
{
	public List<string> contents = new List<string> ();
	public bool fumigationSelected;

	public InvItem syringe;

	public bool releasedGas
	{
		get 
		{ 
			return ora.bool1; 
		}
		set 
		{ 
			ora.bool1 = value; 
		}
	}

	public bool stoppedGas
	{
		get 
		{ 
			return ora.bool2; 
		}
		set 
		{ 
			ora.bool2 = value; 
		}
	}

	public bool constantSpew
	{
		get 
		{ 
			return ora.bool3; 
		}
		set 
		{ 
			ora.bool3 = value; 
		}
	}

	public string initialContents
	{
		get 
		{ 
			return ora.objectString1; 
		}
		set 
		{ 
			// Writes through the networked setter so clients receive the new gas type.
			ora.NetworkobjectString1 = value; 
		}
	}

	public void SetVars ()
	{
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		damageAccumulates = false;
		noInterest = true;
		noLight = true;
		fireProof = true;
		syringe = null;
		ambientAudio = "GasConstant";
		specialCaseAmbient = true;
	}

	public override void RevertAllVars ()
	{
		base.RevertAllVars ();

		// Each synced flag is written only when it is set, so values that are already false cause
		// no write.
		if (releasedGas == true)
		{
			releasedGas = false;
		}

		if (stoppedGas == true)
		{
			stoppedGas = false;
		}

		if (constantSpew == true)
		{
			constantSpew = false;
		}

		contents.Clear ();

		if (initialContents != "")
		{
			initialContents = "";
		}

		syringe = null;
		fumigationSelected = false;
    }

    public override void CheckSaveWorldData () 
	{
		// A vent is recorded when it was modified, when it is meant to spew but has not released
		// yet, or when it was shut off.
		if (streamingModified || (releasedGas == false && constantSpew == true) || (stoppedGas == true))
		{
			gc.saveLoadStreaming.UpdateTileObject (this);
			return;
		}

		base.CheckSaveWorldData ();
	}

	public override void SaveWorldData (WorldDataObject worldData, int elementPosition) 
	{
		base.SaveWorldData (worldData, elementPosition);

		worldData.boolList [elementPosition] = releasedGas;
		worldData.boolList2 [elementPosition] = stoppedGas;
	}

	public override void LoadWorldData (WorldDataObject worldData, int elementPosition) 
	{
		base.LoadWorldData (worldData, elementPosition);

		releasedGas = worldData.boolList [elementPosition];
		stoppedGas = worldData.boolList2 [elementPosition];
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

		TileData myTileData = gc.tileInfo.GetTileData (tr.position);

		// The server removes vents placed on dangerous, conveyor or hole tiles. Clients keep
		// theirs until the server's removal reaches them.
		if (myTileData.dangerousToWalk || myTileData.conveyorBelt || myTileData.hole)
		{
			if (gc.serverPlayer == true)
			{
				RemoveMe ();
				return;
			}
		}

		if (go.activeSelf == false)
		{
			go.SetActive (true);
		}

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

		//Fumigation variant
		if (gc.serverPlayer && fumigationSelected == false && gc.levelTheme == 1)
		{
			// This check runs once per chunk. The first vent to get here seeds the RNG from the
			// level seed, the level number and its own ID, so a reload gives the same choice, and
			// then marks every vent in the chunk as already selected.
			if (startingChunkReal.description == "Hideout" || startingChunkReal.description == "Factory")
			{
				if (gc.streamingWorld)
				{
					UnityEngine.Random.InitState (gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
				}
				else
				{
					UnityEngine.Random.InitState (gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
				}

				string fumigationComponent = gc.rnd.RandomSelect ("FumigatingHideout", "Scenarios");

				for (int i = 0; i < gc.objectRealList.Count; i++)
				{
					if (gc.objectRealList [i].objectName == "GasVent" && gc.objectRealList [i].startingChunk == startingChunk)
					{
						GasVent myGasVent = (GasVent)gc.objectRealList [i];

						if (fumigationComponent == "Yes")
						{
							myGasVent.constantSpew = true;
						}
						
						myGasVent.fumigationSelected = true;
					}
				}

				if (fumigationComponent == "Yes")
				{
					// When fumigation is chosen, turrets and security cameras in the same chunk
					// are removed.
					for (int i = 0; i < gc.objectRealList.Count; i++)
					{
						if (gc.objectRealList [i].objectName == "Turret" || gc.objectRealList [i].objectName == "SecurityCam")
						{
							if (gc.objectRealList [i].startingChunk == startingChunk)
							{
								gc.objectRealList [i].RemoveMe ();
							}
						}
					}
				}
			}
		}

		if (constantSpew == true)
		{
			if (gc.serverPlayer)
			{
                bool tryAgain = false;

                // All vents in a chunk share one gas. For example, if vents A and B share a chunk
                // and A gets here first with nothing set, A picks "Acid" and stores it. B has no
                // value of its own, so it gathers A's "Acid" from the chunk scan and skips both
                // the new pick and the gas mask handout.
                if (initialContents != "" && initialContents != null)
				{
					contents.Add (initialContents);
					tryAgain = true;
				}
				else
				{
					for (int i = 0; i < gc.objectRealList.Count; i++)
					{
						if (gc.objectRealList [i].objectName == "GasVent" && gc.objectRealList [i].startingChunk == startingChunk)
						{
							GasVent myGasVent = (GasVent)gc.objectRealList [i];

							if (myGasVent.initialContents != "" && myGasVent.initialContents != null)
							{
								contents.Add (myGasVent.initialContents);
								tryAgain = true;
							}
						}
					}
				}

				if (tryAgain == false)
				{
					if (gc.streamingWorld)
					{
						UnityEngine.Random.InitState (gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
					}
					else
					{
						UnityEngine.Random.InitState (gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
					}

					// The pick is stored in the synced `initialContents` so that later vents and
					// clients reuse it.
					initialContents = gc.Choose ("Poisoned", "Slow", "Acid", "Weak", "Confused");
					contents.Add (initialContents);
					tryAgain = true;

					//Equip gas mask...
					for (int i = 0; i < gc.agentList.Count; i++) 
					{
						if (gc.agentList [i].startingChunk == startingChunk) 
						{
							// Agents in the chunk wearing head armor have it destroyed and
							// replaced with an equipped gas mask. Those without head armor get a
							// gas mask as their starting head piece.
							if (gc.agentList [i].inventory.equippedArmorHead != null) 
							{
								InvItem item = gc.agentList [i].inventory.FindItem (gc.agentList [i].inventory.equippedArmorHead.invItemName);
								gc.agentList [i].inventory.DestroyItem (item);

								InvItem newHead = new InvItem ();
								newHead.invItemName = "GasMask";
								newHead.SetupDetails (false);
								newHead.invItemCount = newHead.initCount;

								gc.agentList [i].inventory.EquipArmorHead (newHead);
							}
							else
							{
								gc.agentList [i].inventory.startingHeadPiece = "GasMask";
								gc.agentList [i].inventory.AddStartingHeadPiece2 ("GasMask");
							}
						}
					}
				}

				releasedGas = true;

				Operate (null);
			}
		}
	}

	protected IEnumerator RemoveIfNoAirConditioner ()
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
			do
			{
				yield return null;
			} while (gc.loadComplete == false);
		}

		bool remove = true;

		// The vent is kept if any air conditioner or computer shares its chunk. Otherwise it is
		// removed from the object lookups and then destroyed.
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList [i].startingChunk == startingChunk)
			{
				if (gc.objectRealList [i].objectName == "AirConditioner" || gc.objectRealList [i].objectName == "Computer")
				{
					remove = false;
				}
			}
		}

		if (remove)
		{
			RemoveAgentInterests ();
			
			gc.playfieldObjectDic.Remove (UID);
			gc.objectRealList.Remove (this);

            Destroy(gameObject);
		}
	}

	public override void Trap (Agent myAgent)
	{
		base.Trap (myAgent);

		// A trap always releases poison and passes the triggering agent on to the spawned gas.
		contents.Add ("Poisoned");

		releasedGas = true;

		Operate (myAgent);
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);
	}

	public void Operate (Agent myAgent)
	{
		Gas newGas = gc.spawnerMain.SpawnGas (this, tr.position, contents, myAgent);

		// When no gas could be spawned and `danger` is null, the vent clears its spew, release,
		// contents and synced gas type, so it goes idle.
		if (newGas == null)
		{
			if (danger == null)
			{
				constantSpew = false;
				releasedGas = false;

				contents.Clear ();

				initialContents = "";
			}
		}
		else
		{
			newGas.syringe = syringe;

			// Constant-spew gas is marked never to expire and uses the looping ambient sound. A
			// one-shot release plays "GasSpawn" instead.
			if (constantSpew == true)
			{
				newGas.neverGoAway = true;

				StartCoroutine (WaitToStartAmbientAudio ());
			}
			else
			{
				gc.audioHandler.Play (this, "GasSpawn");
			}
		}
	}

	public void TurnOffGas ()
	{
		for (int i = 0; i < gc.gasesList.Count; i++)
		{
			// Only gases whose source is this vent are affected: each is cleared of `neverGoAway`,
			// stopped and given zero time left.
			if (gc.gasesList [i].sourceObject == this)
			{
				gc.gasesList [i].neverGoAway = false;
				gc.gasesList [i].StopGas ();
				gc.gasesList [i].timeLeft = 0;
			}
		}
		
		constantSpew = false;
		gc.audioHandler.Stop (this, ambientAudio);

		// Setting `stoppedGas` makes `CheckSaveWorldData` record the vent as shut off.
		stoppedGas = true;
	}
}

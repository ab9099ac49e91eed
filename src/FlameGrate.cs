/*
 * A floor grate that spawns fire and marks itself dangerous to walk on. The server removes it
 * outside theme 1 unless the MixedUpLevels challenge is on and the level has flame grates. Once
 * loaded, TurnOn either runs FireCycle (extraVar 0), switching fire on and off every 3 seconds, or
 * keeps a permanent fire. The first grate per chunk starts ambient audio. extraVar 1 also disables
 * the pathing helper and marks the tile as an incinerator.
 */
using Pathfinding;
using System;
using System.Collections;
using UnityEngine;

public class FlameGrate : ObjectReal
{
	/// <summary>
	/// Fire currently spawned by this grate. StopFire destroys it.
	/// </summary>
	public Fire myFire;

	/// <summary>
	/// Kept so TurnOff can stop the cycle alone.
	/// </summary>
	public Coroutine fireCycleCoroutine;

	/// <summary>
	/// Set on every grate in the chunk so only the first one starts the ambient audio.
	/// </summary>
	public bool startedFlamePitSound;

	public int state { get { return ora.objectInt1; } set { ora.objectInt1 = value; } }

	public void SetVars()
	{
		this.OnFloor = true;
		this.interactable = false;
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.damageAccumulates = false;
		this.noInterest = true;
		this.noLight = true;
		this.fireProof = true;
		this.damageAccumulates = false;
		this.noShadow = true;
		this.SetSDangerousToWalk(true);
		// Starting this here re-arms the pathing tag for both fresh and recycled grates.
		base.StartCoroutine(this.WaitForLoadCompleteEarly());
		this.ambientAudio = "FireConstant";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (this.state != 0)
		{
			this.state = 0;
		}
		this.myFire = null;
		this.fireCycleCoroutine = null;
		this.startedFlamePitSound = false;
		base.StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
		this.pathingHelper = this.tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
		this.pathingHelper.RecycleAwake();
		// Re-enables a helper that extraVar 1 may have disabled in a previous use.
		this.pathingHelper.go.SetActive(true);
	}

	private IEnumerator WaitForLoadCompleteEarly()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		// Only the server applies tag 3 to the grate's pathing helper.
		if (gc.serverPlayer)
		{
			this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 3;
			this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
		}
		yield break;
	}

	protected override void Start()
	{
		base.Start();
		if (gc.levelTheme != 1 && (!gc.challenges.Contains("MixedUpLevels") || !gc.loadLevel.hasFlameGrates) && gc.serverPlayer)
		{
			this.RemoveMe();
			return;
		}
		base.StartCoroutine(this.StartLate());
	}

	private IEnumerator StartLate()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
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
		// Tile data is read before waiting for loadComplete, and the incinerator mark is set on it
		// afterwards.
		TileData myTileData = gc.tileInfo.GetTileData(this.tr.position);
		this.TurnOn();
		while (!gc.loadComplete)
		{
			yield return null;
		}
		if (this.extraVar == 1)
		{
			this.pathingHelper.go.SetActive(false);
			myTileData.incinerator = true;
		}
		yield break;
	}

	/// <summary>
	/// Restarts the grate by stopping the cycle, removing the fire and turning it on again.
	/// </summary>
	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);
		this.TurnOff();
		this.StopFire();
		this.TurnOn();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	/// <summary>
	/// Each pass lasts 6 seconds, 3 on and 3 off. The functional flag is checked only between
	/// passes, and an inactive grate waits one frame per check.
	/// </summary>
	private IEnumerator FireCycle()
	{
		while (this.functional)
		{
			if (this.activeObject)
			{
				this.state = 1;
				this.Operate(null);
				yield return new WaitForSeconds(3f);
				this.state = 0;
				this.StopFire();
				yield return new WaitForSeconds(3f);
			}
			else
			{
				yield return null;
			}
		}
		yield break;
	}

	public void TurnOn()
	{
		if (gc.serverPlayer)
		{
			if (this.extraVar == 0)
			{
				// Started by name, and the handle is stored so TurnOff can stop it.
				this.fireCycleCoroutine = base.StartCoroutine("FireCycle");
				return;
			}
			this.Operate(null);
			if (!this.startedFlamePitSound)
			{
				base.StartCoroutine(this.WaitToStartAmbientAudio());
				for (int i = 0; i < gc.objectRealList.Count; i++)
				{
					// The name check ensures each cast object is a FlameGrate.
					if (gc.objectRealList[i].objectName == "FlameGrate" && gc.objectRealList[i].startingChunk == this.startingChunk)
					{
						((FlameGrate)gc.objectRealList[i]).startedFlamePitSound = true;
					}
				}
			}
		}
	}

	public void TurnOff()
	{
		if (gc.serverPlayer)
		{
			if (this.fireCycleCoroutine != null)
			{
				base.StopCoroutine(this.fireCycleCoroutine);
			}
			gc.audioHandler.Stop(this, "FireConstant");
		}
	}

	public void Operate(Agent myAgent)
	{
		this.myFire = gc.spawnerMain.SpawnFire(this, this.tr.position, false, true);
		// Burns until StopFire removes it.
		this.myFire.neverGoOut = true;
	}

	public void StopFire()
	{
		if (this.myFire != null)
		{
			this.myFire.mustDestroy = true;
			this.myFire.DestroyMe();
		}
	}

	public void ToggleFunctional()
	{
		if (this.functional)
		{
			this.MakeNonFunctional(null);
			return;
		}
		this.MakeFunctional();
	}

	public override void MakeFunctional()
	{
		base.MakeFunctional();
		if (!this.functional)
		{
			this.functional = true;
			this.TurnOn();
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (this.functional)
		{
			this.functional = false;
			this.TurnOff();
			this.StopFire();
		}
	}
}

/*
 * A breakable barrel that, when the server destroys it, spawns a slime explosion and then reveals
 * a slime puddle. The puddle is a child object found in Awake and kept inactive until it is
 * needed. Whether it is shown lives in ora.bool1, is written to streaming world data, and is
 * replayed on clients once loading finishes. The server tells clients to show the puddle through
 * the SpawnSlimePuddle object action.
 */
using System.Collections;
using UnityEngine;

public class SlimeBarrel : ObjectReal
{
	public SlimePuddle slimePuddle;

	private PlayfieldObject savedDamagerObject;

	public bool showingSlimePuddle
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

	public void SetVars()
	{
		shiftTowardWalls = true;
		damageThreshold = 5;
		interactable = false;
		pickUppable = true;
		customShadow = true;
		aimAtObject = true;
		attractAutoAim = true;
		dontAttractMelee = true;
		breakForAthleteQuest = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		showingSlimePuddle = false;
		savedDamagerObject = null;
	}

	public override void CheckSaveWorldData()
	{
		// A barrel with a visible puddle is saved even when nothing else about it was modified, so
		// the puddle comes back on reload.
		if (streamingModified || showingSlimePuddle)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		worldData.boolList[elementPosition] = showingSlimePuddle;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		showingSlimePuddle = worldData.boolList[elementPosition];
	}

	protected override void Awake()
	{
		base.Awake();
		slimePuddle = base.transform.Find("SlimePuddle").GetComponent<SlimePuddle>();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		slimePuddle.gameObject.SetActive(false);
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		// The server removes barrels outside themes 1 and 2 unless MixedUpLevels is active (a pooled one is off at
		// once, and waits for nothing).
		if (gc.levelTheme != 1 && gc.levelTheme != 2 && !gc.challenges.Contains("MixedUpLevels") && gc.serverPlayer)
		{
			objectName = "SlimeBarrel";
			RemoveMe();
			return;
		}
		StartCoroutine(WaitToStart());
	}

	private IEnumerator WaitToStart()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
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
		// On clients that are neither the server nor controlling, the puddle is rebuilt from the
		// stored flag once loading finishes, with no explosion.
		if (!gc.serverPlayer && !gc.clientControlling && showingSlimePuddle)
		{
			slimePuddle.objectName = "SlimePuddle";
			slimePuddle.gameObject.SetActive(true);
			slimePuddle.RecycleAwake();
			slimePuddle.RecycleStart();
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying)
		{
			savedDamagerObject = damagerObject;
			// spawnedExplosion stops a repeated server call from spawning a second explosion and
			// puddle.
			if (gc.serverPlayer && !spawnedExplosion)
			{
				spawnedExplosion = true;
				gc.spawnerMain.SpawnExplosion(damagerObject, tr.position, "Slime", false, -1, false, FindMustSpawnExplosionOnClients(damagerObject));
				// Started on gc rather than on this barrel, so the 0.2 s wait keeps running after
				// the barrel is destroyed or disabled, which a coroutine on the barrel would not.
				gc.StartCoroutine(SpawnSlimePuddle());
			}
			base.DestroyMe(damagerObject);
		}
	}

	private IEnumerator SpawnSlimePuddle()
	{
		yield return new WaitForSeconds(0.2f);
		SpawnSlimePuddle2();
	}

	/// <summary>
	/// On the server this also broadcasts the action, so each client runs this same method through
	/// ObjectAction. The child is reactivated and reinitialised as a recycled object before the
	/// flag is set.
	/// </summary>
	public void SpawnSlimePuddle2()
	{
		if (gc.serverPlayer)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "SpawnSlimePuddle");
		}
		slimePuddle.objectName = "SlimePuddle";
		slimePuddle.gameObject.SetActive(true);
		slimePuddle.RecycleAwake();
		slimePuddle.RecycleStart();
		showingSlimePuddle = true;
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions && myAction == "SpawnSlimePuddle")
		{
			SpawnSlimePuddle2();
		}
		// The flag is cleared after every action, so when set it suppresses only one call.
		noMoreObjectActions = false;
	}
}

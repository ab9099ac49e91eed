/*
 * Runs a breakable gravestone. Each time one is destroyed, a session counter goes up, and once
 * that counter reaches the unlock amount, an unlock is granted. On the server, destroying it can
 * also spawn a ghost through a seeded random roll.
 */
using System;
using System.Runtime.CompilerServices;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class Gravestone : ObjectReal
{
	public Gravestone()
	{
	}

	public void SetVars()
	{
		this.noLight = true;
		this.interactable = false;
		this.damageThreshold = 30;
		this.fireProof = true;
		this.pickUppable = true;
		this.customShadow = true;
		this.breakForAthleteQuest = true;
		this.chestMoneyTier = 12;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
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

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Any single hit of at least the threshold (30) destroys it outright.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!this.destroying)
		{
			// An already destroyed gravestone is counted again only when it is being thrown.
			if (!this.destroyed || this.objectBeingThrown)
			{
				this.gc.sessionData.gravestonesDestroyed++;
				if (this.gc.sessionData.gravestonesDestroyed >= this.gc.unlocks.gravestoneUnlockAmount)
				{
					this.gc.unlocks.DoUnlock("Vampire", "Agent");
				}
				if (this.gc.serverPlayer)
				{
					// The base chance is 20%, which the last hitter's luck may adjust.
					int num = 20;
					if (this.gc.streamingWorld)
					{
						// Seeding from the level seed, the endless level number and this object's
						// ID makes the roll repeatable for the same gravestone. Streaming worlds
						// use the chunk object ID instead.
						UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
					}
					else
					{
						UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.objectRealID);
					}
					if (this.lastHitByAgent != null)
					{
						num = this.lastHitByAgent.DetermineLuck(num, "DestroyGravestone", true);
					}
					if (this.gc.percentChance(num))
					{
						Agent agent = this.gc.spawnerMain.SpawnAgent(this.gc.tileInfo.FindLocationNearLocation(this.tr.position, null, 0.96f, 1.28f, true, true), this, "Ghost", "Gravestone", this.lastHitByAgent);
						// There is then a 66% chance that the ghost gets its inventory filled.
						if (this.gc.percentChance(66))
						{
							agent.inventory.FillAgent();
						}
					}
				}
			}
			base.DestroyMe(damagerObject);
		}
	}
}

/*
 * A wall-facing toilet with two options. Small agents (Diminutive trait or Shrunk, and not Giant)
 * can flush themselves to another toilet, and agents carrying any purgeable status effect can
 * purge those effects. Both options are withheld in HomeBase levels, where the toilet is also
 * non-interactable; with no option the agent says it won't go. Flushing prefers a random
 * undestroyed toilet in a different starting chunk, falls back to any other toilet, and lands the
 * agent 0.32 units in front of it. Enough damage sets off a single Water explosion on the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Toilet : ObjectReal
{
	public void SetVars()
	{
		this.noLight = true;
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.shiftAmountEW = 0.2f;
		this.shiftAmountN = 0.36f;
		this.damageThreshold = 15;
		this.pickUppable = true;
		this.customShadow = true;
		// HomeBase toilets cannot be interacted with.
		if (this.gc.levelType == "HomeBase")
		{
			this.interactable = false;
		}
		this.itemObjectStatusEffect = "Poisoned";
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

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		this.ShowObjectButtons();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// hasOption records whether any button was added; if none was, the agent says the
		// ToiletWontGo line instead.
		bool hasOption = false;
		if (this.gc.levelType != "HomeBase")
		{
			// Flushing needs a small agent, meaning the Diminutive trait or the Shrunk effect but
			// not Giant. FlushYourself repeats the same test.
			if (this.interactingAgent.statusEffects.hasTrait("Diminutive") || this.interactingAgent.statusEffects.hasStatusEffect("Shrunk"))
			{
				if (!this.interactingAgent.statusEffects.hasStatusEffect("Giant"))
				{
					this.buttons.Add("FlushYourself");
					hasOption = true;
				}
			}
			if (this.hasPurgeStatusEffects())
			{
				this.buttons.Add("PurgeStatusEffects");
				hasOption = true;
			}
		}
		if (!hasOption)
		{
			this.interactingAgent.SayDialogue("ToiletWontGo");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		// Unknown or null text ends the interaction. PurgeStatusEffects ends it itself, while
		// FlushYourself does not call StopInteraction.
		string pressed = buttonText;
		if (pressed != null)
		{
			if (!(pressed == "FlushYourself"))
			{
				if (!(pressed == "PurgeStatusEffects"))
				{
					this.StopInteraction();
				}
				else
				{
					this.PurgeStatusEffects();
				}
			}
			else
			{
				this.FlushYourself();
			}
		}
		else
		{
			this.StopInteraction();
		}
	}

	/// <summary>
	/// Each pass removes every purgeable effect it finds, and passes repeat until one removes
	/// nothing, at most 100. Entries missed while the list changes mid-pass are caught on the next
	/// pass. The purge sound plays and the interaction ends even if nothing was removed.
	/// </summary>
	public void PurgeStatusEffects()
	{
		int passes = 0;
		bool removedAny;
		do
		{
			removedAny = false;
			passes++;
			for (int i = 0; i < this.interactingAgent.statusEffects.StatusEffectList.Count; i++)
			{
				StatusEffect statusEffect = this.interactingAgent.statusEffects.StatusEffectList[i];
				if (this.isStatusEffectPurgeable(statusEffect.statusEffectName))
				{
					this.interactingAgent.statusEffects.RemoveStatusEffect(statusEffect.statusEffectName);
					removedAny = true;
				}
			}
		}
		while (removedAny && passes < 100);
		this.gc.audioHandler.Play(this, "ToiletPurge");
		this.StopInteraction();
	}

	/// <summary>
	/// Uses the same purgeable test as PurgeStatusEffects and stops at the first match; its result
	/// decides whether the purge button appears.
	/// </summary>
	public bool hasPurgeStatusEffects()
	{
		for (int i = 0; i < this.interactingAgent.statusEffects.StatusEffectList.Count; i++)
		{
			StatusEffect statusEffect = this.interactingAgent.statusEffects.StatusEffectList[i];
			if (this.isStatusEffectPurgeable(statusEffect.statusEffectName))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Any name not on this exclusion list is purgeable, including names the list does not mention;
	/// the excluded ones cover debts, charge levels, and several resistances and small buffs.
	/// </summary>
	public bool isStatusEffectPurgeable(string statusEffectName)
	{
		return !(statusEffectName == "Withdrawal") && !(statusEffectName == "FeelingGood") && !(statusEffectName == "WerwolfEffect") && !(statusEffectName == "InDebt") && !(statusEffectName == "InDebt2") && !(statusEffectName == "InDebt3") && !(statusEffectName == "ExtraLife") && !(statusEffectName == "AboveTheLaw") && !(statusEffectName == "ResistDamageSmall") && !(statusEffectName == "StrengthSmall") && !(statusEffectName == "ResistBullets") && !(statusEffectName == "ResistFire") && !(statusEffectName == "ResistGas") && !(statusEffectName == "Revenue") && !(statusEffectName == "OweCops1") && !(statusEffectName == "OweCops2") && !(statusEffectName == "DeliverPackage") && !(statusEffectName == "ChargeLevel1") && !(statusEffectName == "ChargeLevel2") && !(statusEffectName == "ChargeLevel3") && !(statusEffectName == "ChargeLevel4");
	}

	public void FlushYourself()
	{
		if (this.interactingAgent.statusEffects.hasTrait("Diminutive") || this.interactingAgent.statusEffects.hasStatusEffect("Shrunk"))
		{
			if (!this.interactingAgent.statusEffects.hasStatusEffect("Giant"))
			{
				// The first pass collects undestroyed toilets, other than this one, whose starting
				// chunk differs from this one's.
				List<ObjectReal> toilets = new List<ObjectReal>();
				float maxDistance = 0f;
				for (int i = 0; i < this.gc.objectRealList.Count; i++)
				{
					ObjectReal toilet = this.gc.objectRealList[i];
					if (toilet.objectName == "Toilet" && toilet != this && !toilet.destroyed && toilet.startingChunk != this.startingChunk)
					{
						toilets.Add(toilet);
						float distance = Vector2.Distance(this.tr.position, toilet.tr.position);
						if (distance > maxDistance)
						{
							maxDistance = distance;
						}
					}
				}
				// If none qualify, any other undestroyed toilet is accepted regardless of chunk.
				if (toilets.Count == 0)
				{
					for (int j = 0; j < this.gc.objectRealList.Count; j++)
					{
						ObjectReal toilet2 = this.gc.objectRealList[j];
						if (toilet2.objectName == "Toilet" && toilet2 != this && !toilet2.destroyed)
						{
							toilets.Add(toilet2);
							float distance2 = Vector2.Distance(this.tr.position, toilet2.tr.position);
							if (distance2 > maxDistance)
							{
								maxDistance = distance2;
							}
						}
					}
				}
				ObjectReal targetToilet = null;
				// With no other toilet at all, the agent is sent back to this one.
				if (toilets.Count > 0)
				{
					targetToilet = toilets[UnityEngine.Random.Range(0, toilets.Count)];
				}
				else
				{
					targetToilet = this;
				}
				Vector3 targetPosition = Vector3.zero;
				// The landing spot is 0.32 units out the toilet's facing side; for example, a
				// south-facing toilet at y=4 puts the agent at y=3.68.
				switch (targetToilet.direction)
				{
				case "N":
					targetPosition = new Vector3(targetToilet.tr.position.x, targetToilet.tr.position.y + 0.32f, targetToilet.tr.position.z);
					break;
				case "S":
					targetPosition = new Vector3(targetToilet.tr.position.x, targetToilet.tr.position.y - 0.32f, targetToilet.tr.position.z);
					break;
				case "E":
					targetPosition = new Vector3(targetToilet.tr.position.x + 0.32f, targetToilet.tr.position.y, targetToilet.tr.position.z);
					break;
				case "W":
					targetPosition = new Vector3(targetToilet.tr.position.x - 0.32f, targetToilet.tr.position.y, targetToilet.tr.position.z);
					break;
				}
				this.gc.audioHandler.Play(this, "ToiletTeleportIn");
				this.interactingAgent.toiletTeleporting = true;
				this.interactingAgent.Teleport(targetPosition);
				return;
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if ((float)this.damageThreshold <= damageAmount)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// destroying stops repeat destruction, and spawnedExplosion ensures the server spawns only
		// one Water explosion.
		if (!this.destroying)
		{
			if (this.gc.serverPlayer && !this.spawnedExplosion)
			{
				this.spawnedExplosion = true;
				Vector3 position = this.tr.position;
				// A south-facing toilet places its explosion 0.08 units lower.
				if (this.direction == "S")
				{
					position = new Vector3(this.tr.position.x, this.tr.position.y - 0.08f, this.tr.position.z);
				}
				this.gc.spawnerMain.SpawnExplosion(damagerObject, position, "Water", false, -1, false, base.FindMustSpawnExplosionOnClients(damagerObject));
			}
			base.DestroyMe(damagerObject);
		}
	}

	public Toilet()
	{
	}
}

/*
 * Implements a wishing well where each agent may toss one coin, costing 1 or 30, and the dearer
 * toss adds FeelingLucky. tossedAgents records who has paid, and Interact refuses a second toss
 * unless the NoLimits challenge is active. On the server a well removes itself when another Well
 * is in the object list. Destroying it leaves a hole and makes the player who last hit it
 * FeelingUnlucky.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Well : ObjectReal
{
	public Hole hole;

	public void SetVars()
	{
		this.interactable = true;
		this.damageThreshold = 30;
		this.pickUppable = false;
		this.customShadow = true;
		this.fireProof = true;
		this.customShadow = true;
		this.SetSDangerousToWalk(true);
	}

	/// <summary>
	/// Clearing tossedAgents on recycle lets a reused well accept tosses from everyone again.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.hole = null;
		this.tossedAgents.Clear();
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
		// Collider and hitbox are resized only outside the streaming world.
		if (!this.gc.streamingWorld)
		{
			this.objectCollider.offset = new Vector2(0f, -0.06f);
			this.objectCollider.size = new Vector2(0.8f, 0.48f);
			this.objectHitbox.size = new Vector2(0.72f, 0.56f);
		}
		if (this.gc.serverPlayer)
		{
			// Removes this well if the list holds any other object named Well.
			for (int i = 0; i < this.gc.objectRealList.Count; i++)
			{
				if (this.gc.objectRealList[i].objectName == "Well" && this.gc.objectRealList[i] != this)
				{
					this.RemoveMe();
					break;
				}
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (this.tossedAgents.Contains(this.interactingAgent) && !this.gc.challenges.Contains("NoLimits"))
		{
			this.interactingAgent.SayDialogue("CantTossAnotherCoin");
			this.gc.audioHandler.Play(this, "CantDo");
			this.StopInteraction();
		}
		else
		{
			this.ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		this.buttons.Add("TossCoin");
		this.buttonPrices.Add(1);
		this.buttons.Add("TossCoin2");
		this.buttonPrices.Add(30);
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		string text = buttonText;
		if (text != null)
		{
			if (text == "TossCoin")
			{
				// The agent is recorded only when moneySuccess returns true, so a failed payment
				// leaves them free to try again.
				if (this.moneySuccess(buttonPrice))
				{
					UnityEngine.Debug.Log("Tossed Coin");
					this.tossedAgents.Add(this.interactingAgent);
				}
				this.StopInteraction();
				return;
			}
			if (text == "TossCoin2")
			{
				if (this.moneySuccess(buttonPrice))
				{
					this.tossedAgents.Add(this.interactingAgent);
					this.interactingAgent.statusEffects.AddStatusEffect("FeelingLucky", true, true);
				}
				this.StopInteraction();
				return;
			}
		}
		this.StopInteraction();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// Places a hole scaled 1.5 at 0.24 below the well's centre. The FeelingUnlucky penalty goes
	/// only to a player, meaning isPlayer is non-zero, who last hit the well.
	/// </summary>
	public override void DestroyMe3()
	{
		Vector3 a = this.tr.position;
		a = new Vector3(this.tr.position.x, this.tr.position.y - 0.24f, this.tr.position.z);
		this.hole = this.gc.spawnerMain.SpawnHole(this, a, new Vector3(1.5f, 1.5f, 1f), Quaternion.identity, false, true);
		this.hole.ObjectHoleAppear("Well");
		if (this.lastHitByAgent != null && this.lastHitByAgent.isPlayer != 0)
		{
			this.lastHitByAgent.statusEffects.AddStatusEffect("FeelingUnlucky", true, true);
		}
	}

	/// <summary>
	/// Agents who have paid for a toss; under NoLimits the same agent can appear more than once.
	/// </summary>
	public List<Agent> tossedAgents = new List<Agent>();
}

/*
 * Makes a pickable bar stool that tracks the agent sitting on it. While that agent is seated,
 * ObjectUpdate blocks interaction, melee hits and pickup. Tossing or destroying the stool releases
 * the sitter from joke listening or resets its goal to Guard.
 */
using UnityEngine;

public class BarStool : ObjectReal
{
	public Agent sitterAgent;

	public bool hasSitterAgent;

	public void SetVars()
	{
		noLight = true;
		bulletsCanPass = true;
		interactable = false;
		damageThreshold = 5;
		pickUppable = true;
		customShadow = true;
		hasUpdate = true;
		noInterest = false;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		sitterAgent = null;
		hasSitterAgent = false;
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

	/// <summary>
	/// Claiming the stool also drops all agent interest in it, so other agents stop targeting it.
	/// </summary>
	public void SetSitterAgent(Agent myAgent)
	{
		sitterAgent = myAgent;
		hasSitterAgent = true;
		noInterest = true;
		RemoveAgentInterests();
	}

	public override void TossObjectPickUp()
	{
		base.TossObjectPickUp();
		if (sitterAgent != null)
		{
			// A sitter listening to a joke only stops listening; any other sitter falls back to
			// the Guard goal.
			if (sitterAgent.sitAndListenToJoke)
			{
				sitterAgent.sitAndListenToJoke = false;
			}
			else
			{
				sitterAgent.SetDefaultGoal("Guard");
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if ((double)damageAmount < (double)damageThreshold)
		{
			return;
		}
		DestroyMe(damagerObject);
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// Guards against a second destroy call, which would release the sitter twice.
		if (destroying)
		{
			return;
		}
		// Only the server changes the sitter's goal.
		if (gc.serverPlayer && sitterAgent != null)
		{
			if (sitterAgent.sitAndListenToJoke)
			{
				sitterAgent.sitAndListenToJoke = false;
			}
			else
			{
				sitterAgent.SetDefaultGoal("Guard");
			}
		}
		base.DestroyMe(damagerObject);
	}

	public override void ObjectUpdate()
	{
		if (hasSitterAgent)
		{
			// A non-zero sittingDir means the agent is seated, which locks the stool. Once the
			// agent stands up, the stool is usable again.
			if (sitterAgent.oma.sittingDir != 0)
			{
				tempNoInteractions = true;
				tempNoMeleeHits = true;
				pickUppable = false;
			}
			else
			{
				tempNoInteractions = false;
				tempNoMeleeHits = false;
				pickUppable = true;
			}
		}
		else
		{
			tempNoInteractions = false;
			tempNoMeleeHits = false;
			pickUppable = true;
		}
	}
}

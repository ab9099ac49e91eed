/*
 * Runs a fountain that lets each agent toss a single coin, for a price of 1, into its own
 * inventory. Agents who have tossed are kept in `tossedAgents` until the object is reset, and
 * `Interact` refuses any agent already in it. The fountain cannot burn, raises its light once that
 * light exists, and on destruction the server spawns a water explosion once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fountain : ObjectReal 
{
	/// <summary>
	/// Holds every agent that paid for a toss. It is cleared only in `RevertAllVars`, so the limit
	/// of one toss lasts for the object's whole life.
	/// </summary>
	public List<Agent> tossedAgents = new List<Agent>();

	public void SetVars ()
	{
		interactable = true;
		damageThreshold = 30;
		pickUppable = false;
		customShadow = true;
		chestMoneyTier = 1;
		fireProof = true;
		lightAlpha = 64;
	}

	public override void RevertAllVars () 
	{
		base.RevertAllVars ();

		tossedAgents.Clear ();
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

		// Outside streaming worlds the sprite is lifted by 0.24 and the collider and hitbox widths
		// are set to 1.12 and 0.6, keeping their heights.
		if (gc.streamingWorld == false)
		{
			spr.transform.localPosition = new Vector3 (0, 0.24f, 0);
			objectCollider.size = new Vector2 (1.12f, objectCollider.size.y);
			objectHitbox.size = new Vector2 (0.6f, objectHitbox.size.y);
		}

		StartCoroutine (SetLightExtras ());
	}

	IEnumerator SetLightExtras ()
	{
		// The light may be created after `Start`, so this polls once per frame until it exists,
		// then lifts it by 0.16.
		while (lightReal == null)
		{
			yield return null;
		}

		lightReal.tr.position = new Vector3 (lightReal.tr.position.x, lightReal.tr.position.y + 0.16f, lightReal.tr.position.z);
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);

		if (tossedAgents.Contains (interactingAgent) == true)
		{
			interactingAgent.SayDialogue ("CantTossAnotherCoin");

			gc.audioHandler.Play (this, "CantDo");

			StopInteraction ();

			return;
		}

		ShowObjectButtons ();
	}

	public override void DetermineButtons ()
	{
		base.DetermineButtons ();

		buttons.Add ("TossCoin");
		buttonPrices.Add (1);
	}

	public override void PressedButton (string buttonText, int buttonPrice)
	{
		base.PressedButton (buttonText, buttonPrice);

		if (buttonText == "TossCoin") 
		{
			// A toss is recorded only when `moneySuccess` accepts the price of 1. Either way the
			// interaction ends.
			if (moneySuccess (buttonPrice) == true) 
			{
				Debug.Log ("Tossed Coin");

				tossedAgents.Add (interactingAgent);

				objectInvDatabase.AddItem ("Money", 1);
			}

			StopInteraction ();
		}
		else
		{
			StopInteraction ();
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
			// `spawnedExplosion` makes sure the server spawns the water explosion once, even if
			// destruction is requested again.
			if (gc.serverPlayer && spawnedExplosion == false)
			{
				spawnedExplosion = true;

				Vector3 explosionPosition = tr.position;

				gc.spawnerMain.SpawnExplosion (damagerObject, explosionPosition, "Water", false, -1, false, FindMustSpawnExplosionOnClients (damagerObject));
			}

			base.DestroyMe (damagerObject);
		}
	}
}

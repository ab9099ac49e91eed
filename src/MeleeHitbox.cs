using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hitbox at the end of a melee arm. While the swing can damage (Melee.canDamage, set by the
/// swing animation through MeleeContainer), MeleeColliderBox reports every collider it touches to
/// HitObject, which applies each object once per swing: damage through the object's Damage with
/// the Melee as damager (FindDamage does the melee rules), knockback, sound and blood (a thief's glove also takes an item). In
/// multiplayer the server resolves hits; a client sends its own player's hits to the server and
/// shows them as fake hits. ObjectMult calls HitObject with fromClient set when the server replays
/// a reported hit.
/// </summary>
public class MeleeHitbox : MonoBehaviour
{
	public GameController gc;
	public Transform tr;
	public Melee myMelee;
	public MeleeColliderBox meleeColliderBox;
	public BoxCollider2D boxCollider2D;
	public List<GameObject> objectList = new List<GameObject>();
	public bool justHitWindow;

	// The collider shape of the weapon in hand; Melee sets them when a weapon is shown.
	public float boxColliderDefaultSizeX = 0.16f;
	public float boxColliderDefaultSizeY = 0.16f;
	public float boxColliderDefaultOffsetX;
	public float boxColliderDefaultOffsetY;

	// How long a fake hit keeps an object from flashing again.
	private const float fakeHitTime = 0.2f;

	private void Awake()
	{
		gc = GameController.gameController;
		tr = base.transform;
		myMelee = base.GetComponentInParent<Melee>();
		boxCollider2D = base.GetComponent<BoxCollider2D>();
	}

	public void RevertAllVars()
	{
		objectList.Clear();
		justHitWindow = false;
		boxColliderDefaultSizeX = 0.16f;
		boxColliderDefaultSizeY = 0.16f;
		boxColliderDefaultOffsetX = 0f;
		boxColliderDefaultOffsetY = 0f;
		SetDisabled();
	}

	/// <summary>
	/// Ends the swing: no more damage, colliders and weapon sprite off, the agent free to move and
	/// to swing, switch weapons or interact again, and the list of objects hit cleared for the next swing.
	/// </summary>
	public void SetDisabled()
	{
		if (myMelee == null)
		{
			return;
		}
		myMelee.canDamage = false;
		myMelee.canMove = true;
		myMelee.specialLunge = false;
		myMelee.attackAnimPlaying = false;
		if (myMelee.meleeColliders != null && myMelee.meleeColliders.go != null && myMelee.meleeColliders.go.activeSelf)
		{
			myMelee.meleeColliders.go.SetActive(false);
		}
		if (myMelee.meshRendererMelee != null)
		{
			myMelee.HideMelee();
		}
		objectList.Clear();
		justHitWindow = false;
	}

	/// <summary>
	/// Each frame: keeps the collider at the weapon's shape and counts down the fake-hit timers.
	/// </summary>
	public void MeleeHitboxUpdate()
	{
		if (boxCollider2D != null)
		{
			boxCollider2D.size = new Vector2(boxColliderDefaultSizeX, boxColliderDefaultSizeY);
			boxCollider2D.offset = new Vector2(boxColliderDefaultOffsetX, boxColliderDefaultOffsetY);
		}
		for (int i = myMelee.recentFakeHitObjectTimers.Count - 1; i >= 0; i--)
		{
			myMelee.recentFakeHitObjectTimers[i] -= Time.deltaTime;
			if (myMelee.recentFakeHitObjectTimers[i] <= 0f)
			{
				myMelee.recentFakeHitObjectTimers.RemoveAt(i);
				myMelee.recentFakeHitObjects.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Shows a hit that another machine resolves: the object flashes, once per short while.
	/// </summary>
	public void FakeHit(GameObject hitObject)
	{
		if (hitObject == null || myMelee.recentFakeHitObjects.Contains(hitObject))
		{
			return;
		}
		myMelee.recentFakeHitObjects.Add(hitObject);
		myMelee.recentFakeHitObjectTimers.Add(fakeHitTime);
		ObjectSprite objectSprite = hitObject.GetComponent<ObjectSprite>();
		if (objectSprite != null)
		{
			objectSprite.Flash();
			if (hitObject.CompareTag("AgentSprite"))
			{
				myMelee.fakeHitAgent = true;
			}
		}
	}

	public void HitObject(GameObject hitObject, bool fromClient)
	{
		if (hitObject == null || myMelee == null)
		{
			return;
		}
		Agent attacker = myMelee.agent;
		if (!fromClient && !myMelee.canDamage)
		{
			return;
		}
		// A melee collider counts as its hitbox, since the collider goes off right after the swing.
		GameObject listObject = hitObject;
		if (hitObject.CompareTag("MeleeHitbox"))
		{
			MeleeColliderBox otherBox = hitObject.GetComponent<MeleeColliderBox>();
			if (otherBox == null || otherBox.meleeHitbox == this)
			{
				return;
			}
			listObject = otherBox.meleeHitbox.gameObject;
		}
		if (objectList.Contains(listObject))
		{
			return;
		}
		objectList.Add(listObject);

		// Only the server applies hits. A client reports its own player's hits and fakes them;
		// the server leaves a remote player's swings to that player's client.
		if (gc.multiplayerMode && !fromClient)
		{
			if (!gc.serverPlayer)
			{
				if (attacker.localPlayer)
				{
					SendHitToServer(hitObject);
					FakeHit(hitObject);
				}
				return;
			}
			if (attacker.isPlayer != 0 && !attacker.localPlayer)
			{
				FakeHit(hitObject);
				return;
			}
		}

		if (hitObject.CompareTag("AgentSprite"))
		{
			Agent target = hitObject.GetComponent<ObjectSprite>().agent;
			if (target == null || target == attacker)
			{
				return;
			}
			// A thief's glove takes an item from the agent it touches, the one StealItem picks.
			if (myMelee.invItem != null && myMelee.invItem.invItemName == "StealingGlove" && !target.dead)
			{
				InvItem stolen = target.inventory.StealItem(attacker.isPlayer != 0, false);
				if (stolen != null)
				{
					target.inventory.GiveItem(stolen, attacker);
				}
				target.didPickpocket = true;
			}
			bool wasDead = target.dead;
			target.SetJustHitByAgent(attacker);
			target.justHitByAgent2 = attacker;
			target.lastHitByAgent = attacker;
			target.Damage(myMelee, fromClient);
			if (target.lastDamageVal != 9999)
			{
				float strength = target.lastDamageVal * (target.dead && !wasDead ? 20f : 10f);
				target.movement.KnockBack(attacker.go, strength, attacker);
				HitAftermath(hitObject, fromClient, target, myMelee.invItem != null ? myMelee.invItem.invItemName : "");
			}
		}
		else if (hitObject.CompareTag("ObjectRealSprite"))
		{
			ObjectReal objectReal = null;
			// ExtraSprite pieces hold their ObjectReal on the grandparent transform.
			if (hitObject.name.Contains("ExtraSprite"))
			{
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
			if (objectReal == null || objectReal.destroyed)
			{
				return;
			}
			objectReal.lastHitByAgent = attacker;
			objectReal.Damage(myMelee, fromClient);
		}
		else if (hitObject.CompareTag("ItemImage"))
		{
			Item item = hitObject.GetComponent<ItemHitbox>().item;
			if (item == null)
			{
				return;
			}
			item.Damage(myMelee, fromClient);
			item.movement.KnockBackItem(attacker.go, 200f, attacker);
			gc.audioHandler.Play(item, "ItemHitItem");
		}
		else if (hitObject.CompareTag("MeleeHitbox"))
		{
			// Two swings meet: both fighters are pushed apart.
			MeleeHitbox otherHitbox = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox;
			Agent otherAgent = otherHitbox.myMelee.agent;
			if (otherAgent == attacker)
			{
				return;
			}
			otherAgent.SetJustHitByAgent(attacker);
			otherAgent.justHitByAgent2 = attacker;
			otherAgent.lastHitByAgent = attacker;
			otherAgent.movement.KnockBack(attacker.go, 200f, attacker);
			attacker.movement.KnockBack(otherAgent.go, 200f, otherAgent);
			gc.audioHandler.Play(attacker, "MeleeHitMelee");
		}
		else if (hitObject.CompareTag("Wall"))
		{
			if (attacker.statusEffects.hasTrait("MeleeDestroysWalls") || attacker.statusEffects.hasTrait("MeleeDestroysWalls2"))
			{
				Vector3 wallPos = hitObject.transform.position;
				gc.tileInfo.DestroyWallTileAtPosition(wallPos.x, wallPos.y, true, attacker);
			}
		}
	}

	/// <summary>
	/// What follows a landed hit on an agent: the hit sound (larger for weapons than for fists) and
	/// blood.
	/// </summary>
	public void HitAftermath(GameObject hitObject, bool fromClient, Agent otherAgent, string meleeType)
	{
		if (otherAgent == null)
		{
			return;
		}
		if (meleeType == "Fist" || meleeType == "")
		{
			gc.audioHandler.Play(otherAgent, "MeleeHitAgentSmall");
		}
		else
		{
			gc.audioHandler.Play(otherAgent, "MeleeHitAgentLarge");
		}
		if (!otherAgent.inhuman && !otherAgent.objectAgent)
		{
			gc.spawnerMain.SpawnParticleEffect("BloodHit", otherAgent.tr.position, tr.eulerAngles.z);
		}
	}

	// A client's own hit goes to the server, which replays it with fromClient set.
	private void SendHitToServer(GameObject hitObject)
	{
		Agent attacker = myMelee.agent;
		ObjectMult objectMult = attacker.objectMult;
		Vector2 velocity = attacker.rb != null ? attacker.rb.velocity : Vector2.zero;
		if (hitObject.CompareTag("AgentSprite"))
		{
			Agent target = hitObject.GetComponent<ObjectSprite>().agent;
			objectMult.CallCmdMeleeHitAgent(target.objectNetID, target.tr.position, 10, target.tr.position, velocity);
		}
		else if (hitObject.CompareTag("MeleeHitbox"))
		{
			Agent otherAgent = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent;
			objectMult.CallCmdMeleeHitMelee(otherAgent.objectNetID, otherAgent.tr.position, 10, otherAgent.tr.position, velocity);
		}
		else if (hitObject.CompareTag("ObjectRealSprite"))
		{
			ObjectSprite objectSprite = hitObject.GetComponent<ObjectSprite>();
			if (objectSprite != null && objectSprite.objectReal != null)
			{
				objectMult.CallCmdMeleeHitObjectReal(objectSprite.objectReal.objectNetID);
			}
		}
		else if (hitObject.CompareTag("ItemImage"))
		{
			Item item = hitObject.GetComponent<ItemHitbox>().item;
			objectMult.CallCmdMeleeHitItem(item.objectNetID, item.tr.position, 10, item.tr.position, velocity);
		}
		else if (hitObject.CompareTag("Wall"))
		{
			objectMult.CallCmdMeleeHitWall(hitObject.transform.position);
		}
	}
}

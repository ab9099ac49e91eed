/*
 * Trigger handler for a real item's hitbox. When the item touches another item's image or an
 * object's sprite, it runs TouchMe, Damage, noise, thrower credit and knockback, but only on the
 * server player and only after loadComplete. Contacts are recorded in objectList so each pair is
 * handled once. It also picks a themed wreckage sprite and destroys the item if it or a nearby
 * point overlaps a Hole or Water tile.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ItemHitbox : MonoBehaviour
{
	GameController gc;
	public Item item;
	public Animator animator;
	/// <summary>
	/// Contacts already handled. Both items in a collision add each other's hitbox object here, and
	/// nothing in this class removes entries.
	/// </summary>
	public List<GameObject> objectList = new List<GameObject>();

	void Awake()
	{
		gc = GameController.gameController;
		item = transform.parent.GetComponent<Item>();
		animator = GetComponent<Animator>();
	}

	public void StopAnim()
	{
		animator.enabled = false;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!gc.loadComplete)
		{
			return;
		}
		if (item.isRealItem)
		{
			if (other.CompareTag("ItemImage"))
			{
				if (!objectList.Contains(other.gameObject) && !(item.invItem.itemType == "NonItem"))
				{
					objectList.Add(other.gameObject);
					// The contact is recorded before this speed check. An item touched while at
					// rest (speed 0.001 or below) will not react to that same image later.
					if (item.rb.velocity.magnitude > 0.001f)
					{
						Item component = other.transform.parent.GetComponent<Item>();
						if (!item.gc.serverPlayer)
						{
							return;
						}
						// Skip if the other side already handled this contact, or if both items
						// share a non-null source, and require the other item to be tagged Item.
						if (!component.itemHitbox.objectList.Contains(other.gameObject) && ((item.source != component.source) || item.source == null || component.source == null) && component.CompareTag("Item"))
						{
							item.TouchMe(component, "ItemImage");
							component.TouchMe(item, "ItemImage");
							// Damage and a volume-1 noise happen only if either item is on layer
							// 19; otherwise the noise is spawned at volume 0.
							if (item.go.layer == 19 || component.go.layer == 19)
							{
								component.Damage(item);
								item.Damage(component);
								item.gc.spawnerMain.SpawnNoise(component.FindDamageNoisePos(transform.position), 1f, null, null, item.thrower);
								// The layer-19 item's thrower, when set, is copied to the item it
								// hit; OwnCheck runs first only if the thrown item's startingOwner
								// is nonzero.
								if (item.thrower != null && item.go.layer == 19)
								{
									if (item.startingOwner != 0)
									{
										item.gc.OwnCheck(item.thrower, component.gameObject, "Normal", 1);
									}
									component.thrower = item.thrower;
								}
								else if (component.thrower != null && component.go.layer == 19)
								{
									if (component.startingOwner != 0)
									{
										component.gc.OwnCheck(component.thrower, item.gameObject, "Normal", 1);
									}
									item.thrower = component.thrower;
								}
							}
							else
							{
								item.gc.spawnerMain.SpawnNoise(component.FindDamageNoisePos(transform.position), 0f, null, null, item.thrower);
							}
							if (component.go.layer == 19)
							{
								item.itemHitbox.objectList.Add(component.itemHitbox.gameObject);
								component.itemHitbox.objectList.Add(item.itemHitbox.gameObject);
								// Knockback force is the other item's speed divided by 4, times
								// 100, so a speed of 8 gives 200.
								item.movement.KnockBack(component.gameObject, component.rb.velocity.magnitude / 4f * 100f, component);
							}
							else
							{
								component.itemHitbox.objectList.Add(item.itemHitbox.gameObject);
								item.itemHitbox.objectList.Add(component.itemHitbox.gameObject);
							}
						}
					}
				}
				return;
			}
			else if (other.CompareTag("ObjectRealSprite"))
			{
				ObjectReal objectReal = null;
				// Sprites named with ExtraSprite sit one level deeper, so the ObjectReal is on the
				// grandparent.
				if (other.name.Contains("ExtraSprite"))
				{
					objectReal = other.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					objectReal = other.transform.parent.GetComponent<ObjectReal>();
				}
				if (!item.gc.serverPlayer)
				{
					return;
				}
				// Ignore objects that are not rendered, not on layer 30, or flagged notRealObject;
				// objects bullets pass through are ignored too unless named Window.
				if ((!objectReal.spr.GetComponent<MeshRenderer>().enabled) || !(objectReal.gameObject.layer == 30) || objectReal.notRealObject)
				{
					return;
				}
				if (objectReal.bulletsCanPass && objectReal.objectName != "Window")
				{
					return;
				}
				item.TouchMe(objectReal, "ObjectRealSprite");
				if (item.go.layer == 19)
				{
					objectReal.Damage(item);
					if (item.rb.velocity.magnitude > 4f)
					{
						item.gc.audioHandler.Play(item, "ItemHitItem");
						item.TouchAnything(objectReal);
					}
					if (!objectReal.noDamageNoise)
					{
						item.gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(transform.position), (float)objectReal.noiseHitVol, null, null, item.thrower);
					}
					if (objectReal.destroying || objectReal.justDamaged)
					{
						item.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", objectReal.tr.position, item.tr.eulerAngles.z);
						if (item.thrower != null && item.thrower.isPlayer > 0 && item.thrower.localPlayer)
						{
							item.gc.ScreenShake(0.2f, 80f, item.tr.position, item.thrower);
							item.gc.FreezeFrames(1);
						}
					}
					// The item damages itself only against objects that stop bullets, so hitting a
					// Window leaves it intact.
					if (!objectReal.bulletsCanPass)
					{
						item.Damage(null);
					}
					if (item.thrower != null && objectReal.destroying)
					{
						item.gc.OwnCheck(item.thrower, other.gameObject, "Normal", 1);
					}
				}
				return;
			}
		}
	}

	/// <summary>
	/// Picks the wreckage sprite, then disables this hitbox's animator, which SetRandomWreckage
	/// alone leaves running.
	/// </summary>
	public void SetRandomWreckageFinal()
	{
		SetRandomWreckage();
		animator.enabled = false;
	}

	public void SetRandomWreckage()
	{
		string text = "";
		if ((item.wallType == "WallCave") || (item.wallType == "WallGlass") || (item.wallType == "WallHedge"))
		{
			text = "";
		}
		else if (item.gc.levelTheme == 0)
		{
			text = "";
		}
		else if (item.gc.levelTheme == 1)
		{
			text = "Industrial";
		}
		else if (item.gc.levelTheme == 2)
		{
			text = "Outdoor";
		}
		else if (item.gc.levelTheme == 3)
		{
			text = "Downtown";
		}
		else if (item.gc.levelTheme == 4)
		{
			text = "Uptown";
		}
		else if (item.gc.levelTheme == 5)
		{
			text = "Mayor";
		}
		// Name is wallType, theme suffix, "Wreckage", then 1 to 5; e.g. theme 2 with Random.Range
		// returning 2 gives wallType + "OutdoorWreckage3". Cave, glass and hedge walls, theme 0
		// and themes above 5 get no suffix.
		string name = item.wallType + text + "Wreckage" + (Random.Range(0, 5) + 1);
		item.itemImageReal.SetSprite(item.itemImageReal.GetSpriteIdByName(name));
		Transform transformMe = transform;
		// The centre is checked, then points 0.32 units right, left, up and down; the first point
		// over a Hole or Water tile destroys the item and ends the checks.
		if (item.gc.tileInfo.IsOverlapping(transformMe.position, "Hole") || item.gc.tileInfo.IsOverlapping(transformMe.position, "Water"))
		{
			DestroyMe();
			return;
		}
		if (item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x + 0.32f, transformMe.position.y), "Hole") || item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x + 0.32f, transformMe.position.y), "Water"))
		{
			DestroyMe();
			return;
		}
		if (item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x - 0.32f, transformMe.position.y), "Hole") || item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x - 0.32f, transformMe.position.y), "Water"))
		{
			DestroyMe();
			return;
		}
		if (item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x, transformMe.position.y + 0.32f), "Hole") || item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x, transformMe.position.y + 0.32f), "Water"))
		{
			DestroyMe();
			return;
		}
		if (item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x, transformMe.position.y - 0.32f), "Hole") || item.gc.tileInfo.IsOverlapping(new Vector2(transformMe.position.x, transformMe.position.y - 0.32f), "Water"))
		{
			DestroyMe();
			return;
		}
	}

	public void TurnOffAnimator()
	{
		item.animator.enabled = false;
	}

	public void DestroyMe()
	{
		Debug.Log("ItemHitbox DestroyMe " + item.go.activeSelf.ToString() + " - " + item.destroySafeguard.ToString());
		item.DestroyMe();
		return;
	}
}

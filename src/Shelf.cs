/*
 * Configures a shelf that sits against walls and whose sprite and collider depend on which way it
 * faces and on the shelves next to it. Start waits for the level or streamed chunk to load before
 * SetShelfSprite runs, and the server and clients wait on different load flags. East- or
 * west-facing shelves look for shelves 0.64 units above and below and size their collider to
 * match, while every other facing gets one wide shape. In streaming worlds the first fit leaves
 * the collider alone, and later refits move the object between pools named after the collider
 * shape. Destroying a shelf makes the shelves above and below refit.
 */
using System.Collections;
using UnityEngine;

public class Shelf : ObjectReal
{
	/// <summary>
	/// Stays false until SetShelfSprite has finished once, and RevertAllVars clears it so a
	/// recycled shelf starts over. In streaming worlds, collider changes are allowed only once it
	/// is true.
	/// </summary>
	public bool setFirstSprite;

	public void SetVars()
	{
		colliderSize = "Wide";
		faceAwayFromWalls = true;
		shiftTowardWallsExclusive = true;
		interactable = false;
		blocksView = true;
		noLight = true;
		shiftAmountEW = 0.32f;
		shiftAmountN = 0.48f;
		shiftAmountS = 0.12f;
		damageThreshold = 15;
		pickUppable = true;
		customShadow = true;
		customShadowLate = true;
		alwaysVisibleRogueVision = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		setFirstSprite = false;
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

	protected override void Start()
	{
		base.Start();
		if (gc.serverPlayer)
		{
			StartCoroutine(SetShelfDelay());
			return;
		}
		StartCoroutine(SetShelfDelayClient());
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// One hit of at least damageThreshold (15, from SetVars) destroys the shelf, and weaker
		// hits go only through the base handling.
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// On the server, waits until the chunk has streamed in or, in a normal level, until
	/// startedSetupMore is set, and only then runs the neighbour checks in SetShelfSprite.
	/// </summary>
	private IEnumerator SetShelfDelay()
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
			while (!gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}
		}
		SetShelfSprite();
	}

	/// <summary>
	/// Same as SetShelfDelay, except that outside streaming it waits for startedSetupMore4.
	/// </summary>
	private IEnumerator SetShelfDelayClient()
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
			while (!gc.loadLevel.startedSetupMore4)
			{
				yield return null;
			}
		}
		SetShelfSprite();
	}

	/// <summary>
	/// Turns exact offset/size pairs into pool names, once for the current collider and once for
	/// the target, then moves this object between those pools. A pair that matches none of the five
	/// keeps the default "Shelf". Example: current (0, 0.12)/(0.24, 0.4) gives ShelfC and target
	/// (0, 0)/(0.24, 0.64) gives ShelfB, so the object moves from ShelfC to ShelfB.
	/// </summary>
	public void RePoolObject(Vector2 originalOffset, Vector2 originalSize, Vector2 newOffset, Vector2 newSize)
	{
		string oldName = "Shelf";
		string newName = "Shelf";
		if (originalOffset == new Vector2(0f, 0f) && originalSize == new Vector2(0.56f, 0.64f))
		{
			oldName = "Shelf";
		}
		else if (originalOffset == new Vector2(0f, 0f) && originalSize == new Vector2(0.24f, 0.64f))
		{
			oldName = "ShelfB";
		}
		else if (originalOffset == new Vector2(0f, 0.12f) && originalSize == new Vector2(0.24f, 0.4f))
		{
			oldName = "ShelfC";
		}
		else if (originalOffset == new Vector2(0f, -0.13f) && originalSize == new Vector2(0.24f, 0.38f))
		{
			oldName = "ShelfD";
		}
		else if (originalOffset == new Vector2(0f, 0.04f) && originalSize == new Vector2(0.24f, 0.16f))
		{
			oldName = "ShelfE";
		}
		if (newOffset == new Vector2(0f, 0f) && newSize == new Vector2(0.56f, 0.64f))
		{
			newName = "Shelf";
		}
		else if (newOffset == new Vector2(0f, 0f) && newSize == new Vector2(0.24f, 0.64f))
		{
			newName = "ShelfB";
		}
		else if (newOffset == new Vector2(0f, 0.12f) && newSize == new Vector2(0.24f, 0.4f))
		{
			newName = "ShelfC";
		}
		else if (newOffset == new Vector2(0f, -0.13f) && newSize == new Vector2(0.24f, 0.38f))
		{
			newName = "ShelfD";
		}
		else if (newOffset == new Vector2(0f, 0.04f) && newSize == new Vector2(0.24f, 0.16f))
		{
			newName = "ShelfE";
		}
		gc.poolsScene.TransferObjectRealPool(this, oldName, newName);
	}

	/// <summary>
	/// East- and west-facing shelves use the ShelfNS sprite and pick a collider from the shelves at
	/// plus or minus 0.64 on y. With shelves on both sides the box is 0.24x0.64, with one only
	/// above it is 0.24x0.4 raised 0.12, with one only below it is 0.24x0.38 lowered 0.13, and with
	/// none it is 0.24x0.16 at 0.04. The sprite hitbox stays 0.24x0.64 in all four cases. Every
	/// other facing uses ShelfEW and a 0.56x0.64 box.
	/// </summary>
	public void SetShelfSprite()
	{
		if (direction == "E" || direction == "W")
		{
			SetObjectSprite("ShelfNS");
			if ((bool)gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Shelf") && (bool)gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Shelf"))
			{
				// The pool transfer comes before the collider is written, because RePoolObject
				// reads the current collider to name the old pool.
				if (!gc.streamingWorld || setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0f), new Vector2(0.24f, 0.64f));
					}
					if (objectCollider.offset != new Vector2(0f, 0f))
					{
						objectCollider.offset = new Vector2(0f, 0f);
					}
					if (objectCollider.size != new Vector2(0.24f, 0.64f))
					{
						objectCollider.size = new Vector2(0.24f, 0.64f);
					}
					if (objectSprite.objectHitbox.size != new Vector2(0.24f, 0.64f))
					{
						objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
					}
				}
			}
			else if ((bool)gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Shelf"))
			{
				if (!gc.streamingWorld || setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.12f), new Vector2(0.24f, 0.4f));
					}
					if (objectCollider.offset != new Vector2(0f, 0.12f))
					{
						objectCollider.offset = new Vector2(0f, 0.12f);
					}
					if (objectCollider.size != new Vector2(0.24f, 0.4f))
					{
						objectCollider.size = new Vector2(0.24f, 0.4f);
					}
					if (objectSprite.objectHitbox.size != new Vector2(0.24f, 0.64f))
					{
						objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
					}
				}
			}
			else if ((bool)gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Shelf"))
			{
				if (!gc.streamingWorld || setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, -0.13f), new Vector2(0.24f, 0.38f));
					}
					if (objectCollider.offset != new Vector2(0f, -0.13f))
					{
						objectCollider.offset = new Vector2(0f, -0.13f);
					}
					if (objectCollider.size != new Vector2(0.24f, 0.38f))
					{
						objectCollider.size = new Vector2(0.24f, 0.38f);
					}
					if (objectSprite.objectHitbox.size != new Vector2(0.24f, 0.64f))
					{
						objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
					}
				}
			}
			else if (!gc.streamingWorld || setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.04f), new Vector2(0.24f, 0.16f));
				}
				if (objectCollider.offset != new Vector2(0f, 0.04f))
				{
					objectCollider.offset = new Vector2(0f, 0.04f);
				}
				if (objectCollider.size != new Vector2(0.24f, 0.16f))
				{
					objectCollider.size = new Vector2(0.24f, 0.16f);
				}
				if (objectSprite.objectHitbox.size != new Vector2(0.24f, 0.64f))
				{
					objectSprite.objectHitbox.size = new Vector2(0.24f, 0.64f);
				}
			}
			// Whatever shape the collider and hitbox have now, whether just changed or left alone,
			// is stored as the starting shape.
			startingBoxColliderOffset = objectCollider.offset;
			startingBoxColliderSize = objectCollider.size;
			startingSpriteBoxColliderSize = objectSprite.objectHitbox.size;
			StartCoroutine(ReverseDirection());
		}
		else
		{
			SetObjectSprite("ShelfEW");
			if (!gc.streamingWorld || setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0f), new Vector2(0.56f, 0.64f));
				}
				if (objectCollider.offset != new Vector2(0f, 0f))
				{
					objectCollider.offset = new Vector2(0f, 0f);
				}
				if (objectCollider.size != new Vector2(0.56f, 0.64f))
				{
					objectCollider.size = new Vector2(0.56f, 0.64f);
				}
			}
		}
		// observeLocation is placed 0.16 units out from the shelf in its facing direction. A
		// direction other than N, S, E or W leaves it unchanged.
		if (direction == "S")
		{
			observeLocation = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
		}
		else if (direction == "N")
		{
			observeLocation = new Vector3(tr.position.x, tr.position.y + 0.16f, tr.position.z);
		}
		else if (direction == "E")
		{
			observeLocation = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
		}
		else if (direction == "W")
		{
			observeLocation = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
		}
		observeDistance = 0.8f;
		// Once this is set, later calls in a streaming world can reshape the collider, for example
		// the calls made from DestroyMe3 of a neighbour.
		setFirstSprite = true;
	}

	/// <summary>
	/// After 0.1 s, if the tile under the shelf has a nonzero wallMaterial, the sprite is mirrored
	/// on x. Any shadow present is mirrored the same way and moved to (-0.04, 0.04).
	/// </summary>
	private IEnumerator ReverseDirection()
	{
		yield return new WaitForSeconds(0.1f);
		if (gc.tileInfo.GetTileData(base.transform.position).wallMaterial != 0)
		{
			objectSprite.tr.localScale = new Vector3(-1f, 1f, 1f);
			if (objectShadow != null)
			{
				objectShadow.transform.localScale = new Vector3(-1f, 1f, 1f);
				objectShadow.transform.localPosition = new Vector3(-0.04f, 0.04f, 0f);
			}
			if (objectShadowCustom != null)
			{
				objectShadowCustom.transform.localScale = new Vector3(-1f, 1f, 1f);
				objectShadowCustom.transform.localPosition = new Vector3(-0.04f, 0.04f, 0f);
			}
		}
	}

	/// <summary>
	/// Makes the shelves directly above and below, 0.64 units away, rerun SetShelfSprite so their
	/// colliders are worked out again.
	/// </summary>
	public override void DestroyMe3()
	{
		GameObject gameObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Shelf");
		if ((bool)gameObject)
		{
			gameObject.GetComponent<Shelf>().SetShelfSprite();
		}
		GameObject gameObject2 = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Shelf");
		if ((bool)gameObject2)
		{
			gameObject2.GetComponent<Shelf>().SetShelfSprite();
		}
	}
}

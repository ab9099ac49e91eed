/*
 * Turns an object marker into a placed ObjectReal. spawn may first swap the requested name by
 * level theme and chunk description, then enforces the per-name maxCount and builds the object
 * from the pool or the prefab. It next decides whether the object stays, checking dontSpawn, a
 * special spawn chance, the generator limit and the wall test. A kept object gets ownership and
 * chunk data and a facing resolved through the chunk's mirroring and rotation, then collider
 * sizes, wall-tile marks, position shifts and multiplayer registration. Every path through spawn
 * ends by setting spawned and destroying the marker itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
public class SpawnerObject : Spawner
{
	/// <summary>
	/// "N", "S", "E" or "W" names a facing, and any other non-empty text ends up as "S". An empty
	/// string sends spawn to wall-based facing or no facing, and it can be overwritten by the wall
	/// lookup.
	/// </summary>
	public string direction;

	protected override void Awake()
	{
		base.Awake();
		spawnerType = "Object";
		// Only the server or a controlling client keeps object markers. Elsewhere the marker is
		// marked spawned and taken out of loadLevel.spawners before it is destroyed, so level
		// loading does not wait on it.
		if (!gc.serverPlayer && !gc.clientControlling)
		{
			spawned = true;
			gc.loadLevel.spawners.Remove(base.gameObject);
			Object.Destroy(base.gameObject);
		}
	}

	public override void spawn(string objectRealName)
	{
		// A tile with tracks never receives an object, so the marker is dropped before any lookup.
		if (gc.tileInfo.GetTileData(base.transform.position).tracks)
		{
			spawned = true;
			Object.Destroy(base.gameObject);
			return;
		}
		// The marker may sit one level deeper inside the chunk, so the grandparent is tried when
		// the parent has no Chunk.
		Chunk chunk = base.transform.parent.GetComponent<Chunk>();
		if (chunk == null)
		{
			chunk = base.transform.parent.transform.parent.GetComponent<Chunk>();
		}
		// In theme 1 Hideout and Factory chunks, a Generator becomes Generator2 while no
		// Generator2 is in gc.objectRealList. Once one is placed, later generators keep the plain
		// name.
		if (gc.levelTheme == 1 && objectRealName == "Generator" && (chunk.description == "Hideout" || chunk.description == "Factory"))
		{
			bool noGenerator2Yet = true;
			foreach (ObjectReal objectReal in gc.objectRealList)
			{
				if (objectReal.objectName == "Generator2")
				{
					noGenerator2Yet = false;
				}
			}
			if (noGenerator2Yet)
			{
				objectRealName = "Generator2";
			}
		}
		// In Hideout and Factory chunks, SwitchBasic becomes SlimeBarrel in theme 2 and
		// ExplodingBarrel in theme 3. wasSwitch records the swap on the new object.
		bool wasSwitch = false;
		if (objectRealName == "SwitchBasic")
		{
			if (gc.levelTheme == 2)
			{
				if (chunk.description == "Hideout" || chunk.description == "Factory")
				{
					objectRealName = "SlimeBarrel";
					wasSwitch = true;
				}
			}
			else if (gc.levelTheme == 3 && (chunk.description == "Hideout" || chunk.description == "Factory"))
			{
				objectRealName = "ExplodingBarrel";
				wasSwitch = true;
			}
		}
		// Counts already placed objects with the final, possibly substituted name. With maxCount 3
		// and three placed, placedCount is 3 and the marker is discarded before anything is instantiated.
		int placedCount = 0;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectName == objectRealName)
			{
				placedCount++;
			}
		}
		objectRealPrefab = gr.objectPrefabDic[objectRealName];
		if (placedCount >= objectRealPrefab.GetComponent<ObjectReal>().maxCount)
		{
			spawned = true;
			Object.Destroy(base.gameObject);
			return;
		}
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
		GameObject spawnedObject = null;
		// The same gc.objectPools choice later decides between deactivating and destroying a
		// rejected object, and which NetworkServer.Spawn overload runs.
		if (gc.objectPools)
		{
			spawnedObject = gc.poolsScene.SpawnObjectReal(objectRealName, objectRealPrefab, position);
		}
		else
		{
			spawnedObject = Object.Instantiate(objectRealPrefab, position, Quaternion.Euler(0f, 0f, 0f));
		}
		ObjectReal spawnedObjectReal = spawnedObject.GetComponent<ObjectReal>();
		spawnedObject.name = objectRealName + " (" + spawnedObjectReal.UID + ")";
		spawnedObjectReal.objectName = objectRealName;
		spawnedObjectReal.scenarioChoice = scenarioChoice;
		spawnedObjectReal.wasSwitch = wasSwitch;
		// The checks run in order. dontSpawn sets "No", then a special spawn chance replaces that
		// result with a random pick. The generator limit and the wall test can afterwards only
		// force "No".
		string spawnChoice = "Yes";
		if (spawnedObjectReal.dontSpawn)
		{
			spawnChoice = "No";
		}
		if (spawnedObjectReal.spawnChanceSpecial)
		{
			// The table key is the object name plus "SpawnChance" plus the scenario difficulty,
			// with "Others" as the second argument. Only the results "Yes" and "No" have branches
			// below.
			spawnChoice = rnd.RandomSelect(spawnedObjectReal.objectName + "SpawnChance" + gc.FindScenarioDifficulty(spawnedObjectReal), "Others");
		}
		if (objectRealName == "Generator" || objectRealName == "Generator2")
		{
			// placedCount counts generators of this name already placed, so with four in place a fifth is
			// instantiated and then removed.
			if (placedCount >= 4)
			{
				spawnChoice = "No";
			}
		}
		if (spawnedObjectReal.destroyIfBetweenWalls)
		{
			gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(spawnedObjectReal.transform.position.x, spawnedObjectReal.transform.position.y), out var posX, out var posY);
			// Wall tile indices above 157 are logged. The new object goes through DestroyMe and
			// the method returns without the "No" cleanup.
			if (posX > 157 || posY > 157)
			{
				Debug.LogError(string.Concat(spawnedObjectReal, " out of bounds in ", chunk));
				spawned = true;
				Object.Destroy(base.gameObject);
				spawnedObjectReal.DestroyMe();
				return;
			}
			if (gc.tileInfo.DestroyIfBetweenWalls(spawnedObjectReal.transform.position))
			{
				spawnChoice = "No";
			}
		}
		if (spawnChoice == "No")
		{
			// A rejected object is taken out of every gc list, the quest lists and the playfield
			// dictionary. Its graph update is applied again before it is hidden or destroyed.
			gc.playfieldObjectDic.Remove(spawnedObjectReal.UID);
			gc.objectRealList.Remove(spawnedObjectReal);
			gc.objectRealListActive.Remove(spawnedObjectReal);
			gc.objectRealListAnimator.Remove(spawnedObjectReal);
			gc.objectRealListAnimatedSprite.Remove(spawnedObjectReal);
			gc.objectRealListUpdate.Remove(spawnedObjectReal);
			gc.objectRealListWithDestroyed.Remove(spawnedObjectReal);
			gc.quests.RemoveObjectFromQuestLists(spawnedObjectReal);
			gc.quests.bigQuestObjectList.Remove(spawnedObjectReal);
			spawnedObjectReal.graphUpdateScene.Apply();
			if (gc.objectPools)
			{
				spawnedObject.SetActive(value: false);
			}
			else
			{
				Object.Destroy(spawnedObject);
			}
		}
		else if (spawnChoice == "Yes")
		{
			// ownerID is used only when it is nonzero and ownedByID is 0. Otherwise ownedByID is
			// copied, even when it is 0. levelShape 2 then forces owner 1.
			if (ownerID != 0 && ownedByID == 0)
			{
				spawnedObjectReal.owner = ownerID;
			}
			else
			{
				spawnedObjectReal.owner = ownedByID;
			}
			if (gc.levelShape == 2)
			{
				spawnedObjectReal.owner = 1;
			}
			spawnedObjectReal.startingChunk = startingChunk;
			spawnedObjectReal.startingChunkReal = chunk;
			if (chunk != null)
			{
				spawnedObjectReal.hasStartingChunkReal = true;
			}
			spawnedObjectReal.startingChunkRealDescription = chunk.description;
			spawnedObjectReal.startingSector = chunk.sector;
			spawnedObjectReal.chunkFunctionType = chunk.functionType;
			spawnedObjectReal.startingPosition = base.transform.position;
			spawnedObjectReal.transform.SetParent(gc.objectRealsNest.transform);
			spawnedObjectReal.extraVar = extraVar;
			// Any exception while copying the extra strings is swallowed, leaving the remaining
			// fields unset.
			try
			{
				spawnedObjectReal.extraVarString = extraVarString;
				spawnedObjectReal.extraVarString2 = extraVarString2;
				spawnedObjectReal.extraVarString3 = extraVarString3;
				spawnedObjectReal.extraVarString4 = extraVarString4;
			}
			catch
			{
			}
			spawnedObjectReal.important = important;
			if (!spawnedObjectReal.movingObject)
			{
				// Objects without movingObject are marked static.
				spawnedObjectReal.gameObject.isStatic = true;
			}
			spawnedObjectReal.AdjustZ();
			string spawnDir = "N";
			// A Door or Window without a direction only logs an error. direction stays empty and
			// becomes "S" in the switch below, and skipRotations is left unchanged here.
			if (direction == "" && (spawnedObjectReal.objectName == "Door" || spawnedObjectReal.objectName == "Window"))
			{
				Debug.LogError("Direction Missing for " + spawnedObjectReal + " in " + chunk);
			}
			else if (direction == "" && spawnedObjectReal.faceAwayFromWalls)
			{
				// Neighbours are tested in a fixed order: a wall to the north (posY+1) makes the
				// object face S, then south gives N, west gives E and east gives W. The facing
				// comes from the placed tiles, so the chunk mirroring below is skipped. With no
				// wall around, direction stays empty and falls to "S".
				skipRotations = true;
				tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out var posX2, out var posY2);
				if (tileInfo.tileArray[posX2, posY2 + 1].wallMaterial != 0)
				{
					direction = "S";
				}
				else if (tileInfo.tileArray[posX2, posY2 - 1].wallMaterial != 0)
				{
					direction = "N";
				}
				else if (tileInfo.tileArray[posX2 - 1, posY2].wallMaterial != 0)
				{
					direction = "E";
				}
				else if (tileInfo.tileArray[posX2 + 1, posY2].wallMaterial != 0)
				{
					direction = "W";
				}
			}
			else if (direction == "" && spawnedObjectReal.faceAwayFromWallsFlipEW)
			{
				// Only east and west are possible here. A wall on one side picks the other facing,
				// and with neither wall, Random.Range(0, 2) picks 0 or 1 for a 50/50 choice. A W
				// result mirrors the x scale at once.
				skipRotations = true;
				tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out var posX3, out var posY3);
				if (tileInfo.tileArray[posX3 - 1, posY3].wallMaterial != 0)
				{
					direction = "E";
				}
				else if (tileInfo.tileArray[posX3 + 1, posY3].wallMaterial != 0)
				{
					direction = "W";
					spawnedObjectReal.transform.localScale = new Vector3(0f - spawnedObjectReal.transform.localScale.x, spawnedObjectReal.transform.localScale.y, spawnedObjectReal.transform.localScale.z);
				}
				else if (Random.Range(0, 2) == 0)
				{
					direction = "E";
				}
				else
				{
					direction = "W";
					spawnedObjectReal.transform.localScale = new Vector3(0f - spawnedObjectReal.transform.localScale.x, spawnedObjectReal.transform.localScale.y, spawnedObjectReal.transform.localScale.z);
				}
			}
			else if (direction == "")
			{
				// An object with no direction and no wall rule takes the default "S" without any
				// chunk transform.
				skipRotations = true;
			}
			switch (direction)
			{
			case "N":
				spawnDir = "N";
				break;
			case "S":
				spawnDir = "S";
				break;
			case "E":
				spawnDir = "E";
				break;
			case "W":
				spawnDir = "W";
				break;
			default:
				spawnDir = "S";
				break;
			}
			// The three transforms run in order: X reverse swaps E and W, Y reverse swaps N and S,
			// then chunkRotate 1 maps N to W, S to E, E to N and W to S. For example, "E" in a
			// chunk with X reverse becomes W, and rotation then turns it into S.
			if (chunk.chunkDirX == "Reverse" && !skipRotations)
			{
				switch (spawnDir)
				{
				case "N":
					spawnDir = "N";
					break;
				case "S":
					spawnDir = "S";
					break;
				case "E":
					spawnDir = "W";
					break;
				case "W":
					spawnDir = "E";
					break;
				}
			}
			if (chunk.chunkDirY == "Reverse" && !skipRotations)
			{
				switch (spawnDir)
				{
				case "N":
					spawnDir = "S";
					break;
				case "S":
					spawnDir = "N";
					break;
				case "E":
					spawnDir = "E";
					break;
				case "W":
					spawnDir = "W";
					break;
				}
			}
			if (chunk.chunkRotate == 1 && !skipRotations)
			{
				switch (spawnDir)
				{
				case "N":
					spawnDir = "W";
					break;
				case "S":
					spawnDir = "E";
					break;
				case "E":
					spawnDir = "N";
					break;
				case "W":
					spawnDir = "S";
					break;
				}
			}
			// Objects with two facings show west by mirroring the x scale. fourDirection objects
			// get a W sprite further down instead.
			if (direction != "" && !skipRotations && !spawnedObjectReal.fourDirection && spawnDir == "W")
			{
				spawnedObjectReal.transform.localScale = new Vector3(0f - spawnedObjectReal.transform.localScale.x, spawnedObjectReal.transform.localScale.y, spawnedObjectReal.transform.localScale.z);
			}
			// The main collider is on the object or on a child named ObjectColliderChild. If that
			// child is missing, the exception is caught and boxCollider2D stays null, so later
			// uses are guarded.
			BoxCollider2D boxCollider2D = spawnedObjectReal.GetComponent<BoxCollider2D>();
			try
			{
				if (boxCollider2D == null)
				{
					boxCollider2D = spawnedObjectReal.transform.Find("ObjectColliderChild").GetComponent<BoxCollider2D>();
				}
			}
			catch
			{
			}
			try
			{
				// The sprite child at index 0 must exist, or the exception skips all sizing. An
				// unknown colliderSize is treated as "Normal".
				BoxCollider2D childCollider = spawnedObjectReal.transform.GetChild(0).GetComponent<BoxCollider2D>();
				switch (spawnedObjectReal.colliderSize)
				{
				case "Normal":
				default:
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.4f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, 0.06f);
					}
					childCollider.size = new Vector2(0.56f, 0.56f);
					childCollider.offset = new Vector2(0f, 0f);
					break;
				case "Wide":
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.64f, 0.24f);
						boxCollider2D.offset = new Vector2(0f, 0.04f);
					}
					childCollider.size = new Vector2(0.56f, 0.64f);
					childCollider.offset = new Vector2(0f, 0f);
					break;
				case "Long":
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.4f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, -0.18f);
					}
					childCollider.size = new Vector2(0.56f, 1f);
					childCollider.offset = new Vector2(0f, -0.08f);
					break;
				case "Huge":
				{
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(1.04f, 0.68f);
						boxCollider2D.offset = new Vector2(0f, 0.02f);
					}
					childCollider.size = new Vector2(1.12f, 1.12f);
					childCollider.offset = new Vector2(0f, 0f);
					// Huge objects get z = -2 + (y + 0.4) / 1000. For example, y = 10 gives
					// -1.9896, so higher objects sit slightly deeper.
					Vector3 position2 = new Vector3(spawnedObjectReal.transform.position.x, spawnedObjectReal.transform.position.y, -2f + (spawnedObjectReal.transform.position.y + 0.4f) * 100f / 100000f);
					spawnedObjectReal.transform.position = position2;
					spawnedObjectReal.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -1E-06f);
					break;
				}
				}
			}
			catch
			{
			}
			if (spawnedObjectReal.attachedToWall)
			{
				TileData tileData = gc.tileInfo.GetTileData(spawnedObjectReal.tr.position);
				gc.tileInfo.tileArray[tileData.posX, tileData.posY].isNearAttachedObject = true;
				if (spawnDir == "W")
				{
					gc.tileInfo.tileArray[tileData.posX + 1, tileData.posY].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX + 2, tileData.posY].isNearAttachedObject = true;
				}
				else if (spawnDir == "E")
				{
					gc.tileInfo.tileArray[tileData.posX - 1, tileData.posY].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX - 2, tileData.posY].isNearAttachedObject = true;
				}
				else if (spawnDir == "S")
				{
					gc.tileInfo.tileArray[tileData.posX, tileData.posY + 1].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX, tileData.posY + 2].isNearAttachedObject = true;
				}
				else if (spawnDir == "N")
				{
					gc.tileInfo.tileArray[tileData.posX, tileData.posY - 1].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX, tileData.posY - 2].isNearAttachedObject = true;
				}
			}
			// Objects outside the wall-shift flags and the excluded names get shiftAmountS -0.16.
			// When a wall lies south of the marker tile, y minus -0.16 moves the object up 0.16.
			if (spawnedObjectReal.shiftTowardWalls)
			{
				spawnedObjectReal.ShiftTowardWalls();
			}
			else if (spawnedObjectReal.shiftTowardWallsExclusive)
			{
				spawnedObjectReal.ShiftTowardWallsExclusive(spawnDir);
			}
			else if (spawnedObjectReal.objectName != "Door" && spawnedObjectReal.objectName != "Window" && spawnedObjectReal.objectName != "DoorHelper" && spawnedObjectReal.objectName != "DoorHelper2" && spawnedObjectReal.objectName != "WindowHelper" && spawnedObjectReal.objectName != "Counter" && spawnedObjectReal.objectName != "Bars")
			{
				spawnedObjectReal.shiftAmountS = -0.16f;
				tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out var posX4, out var posY4);
				if (tileInfo.tileArray[posX4, posY4 - 1].wallMaterial != 0)
				{
					spawnedObjectReal.transform.position = new Vector3(spawnedObjectReal.transform.position.x, spawnedObjectReal.transform.position.y - spawnedObjectReal.shiftAmountS, spawnedObjectReal.transform.position.z);
				}
			}
			// fourDirection objects take an E, W or N sprite suffix and the bare name for S, and
			// startingObjectSprite keeps that choice. E and W also get narrower colliders.
			if (spawnedObjectReal.fourDirection)
			{
				BoxCollider2D childCollider = spawnedObjectReal.transform.GetChild(0).GetComponent<BoxCollider2D>();
				if (spawnDir == "E")
				{
					spawnedObjectReal.ChangeSprite(spawnedObjectReal.objectName + "E");
					spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName + "E";
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.32f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, 0.06f);
					}
					childCollider.size = new Vector2(0.4f, 0.56f);
					childCollider.offset = new Vector2(0f, 0f);
				}
				else if (spawnDir == "W")
				{
					spawnedObjectReal.ChangeSprite(spawnedObjectReal.objectName + "W");
					spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName + "W";
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.32f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, 0.06f);
					}
					childCollider.size = new Vector2(0.4f, 0.56f);
					childCollider.offset = new Vector2(0f, 0f);
				}
				else if (spawnDir == "N")
				{
					spawnedObjectReal.ChangeSprite(spawnedObjectReal.objectName + "N");
					spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName + "N";
				}
				else if (spawnDir == "S")
				{
					spawnedObjectReal.ChangeSprite(spawnedObjectReal.objectName);
					spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName;
				}
			}
			Vector3 position3 = Vector3.zero;
			Vector3 position4 = Vector3.zero;
			// For doors and windows, position3 lies 0.64 from the marker in spawnDir. position4
			// uses 0.26 for N, 0 for S and 0.14 for E or W. Both go to SpawnActions along with the
			// collider and the wall tilemap.
			if (spawnedObjectReal.objectName == "Door" || spawnedObjectReal.objectName == "Window")
			{
				switch (spawnDir)
				{
				case "N":
					position3 = new Vector3(base.transform.position.x, base.transform.position.y + 0.64f, spawnedObjectReal.transform.position.z);
					position4 = new Vector3(base.transform.position.x, base.transform.position.y + 0.26f, spawnedObjectReal.transform.position.z);
					break;
				case "S":
					position3 = new Vector3(base.transform.position.x, base.transform.position.y - 0.64f, spawnedObjectReal.transform.position.z);
					position4 = new Vector3(base.transform.position.x, base.transform.position.y + 0f, spawnedObjectReal.transform.position.z);
					break;
				case "E":
					position3 = new Vector3(base.transform.position.x + 0.64f, base.transform.position.y, spawnedObjectReal.transform.position.z);
					position4 = new Vector3(base.transform.position.x + 0.14f, base.transform.position.y, spawnedObjectReal.transform.position.z);
					break;
				default:
					position3 = new Vector3(base.transform.position.x - 0.64f, base.transform.position.y, spawnedObjectReal.transform.position.z);
					position4 = new Vector3(base.transform.position.x - 0.14f, base.transform.position.y, spawnedObjectReal.transform.position.z);
					break;
				}
			}
			// The facing is stored before SpawnActions runs, so door and window setup can read it.
			spawnedObjectReal.direction = spawnDir;
			if (spawnedObjectReal.objectName == "Door")
			{
				((Door)spawnedObjectReal).SpawnActions(position3, position4, ownedByID, startingChunk, spawnDir, extraVar, boxCollider2D, tilemapWalls);
			}
			if (spawnedObjectReal.objectName == "Window")
			{
				((Window)spawnedObjectReal).SpawnActions(position3, position4, ownedByID, startingChunk, spawnDir, extraVar, boxCollider2D, tilemapWalls);
			}
			// The height check truncates to whole hundredths, so heights from 0.79 up to below
			// 0.80 match. Those sprites are raised 0.08, and the collider offset drops 0.08 so the
			// collider keeps its world position.
			if (spawnedObjectReal.spr != null && spawnedObjectReal.objectName != "Door" && spawnedObjectReal.objectName != "Window" && (int)(spawnedObjectReal.spr.GetBounds().size.y * 100f) == 79)
			{
				spawnedObjectReal.tr.position = new Vector3(spawnedObjectReal.tr.position.x, spawnedObjectReal.tr.position.y + 0.08f, spawnedObjectReal.tr.position.z);
				if (boxCollider2D != null)
				{
					boxCollider2D.offset = new Vector2(boxCollider2D.offset.x, boxCollider2D.offset.y - 0.08f);
				}
			}
			if (spawnedObjectReal.blocksView)
			{
				// View-blocking objects go to layer 8.
				spawnedObjectReal.gameObject.layer = 8;
			}
			if (gc.multiplayerMode)
			{
				// In multiplayer, the final collider sizes, offsets and sprite position are
				// recorded as the starting values.
				if (boxCollider2D != null)
				{
					spawnedObjectReal.startingBoxColliderSize = boxCollider2D.size;
					spawnedObjectReal.startingBoxColliderOffset = boxCollider2D.offset;
				}
				if (spawnedObjectReal.transform.childCount > 0)
				{
					spawnedObjectReal.startingObjectSpritePosition = spawnedObjectReal.transform.GetChild(0).transform.localPosition;
					if (spawnedObjectReal.transform.GetChild(0).GetComponent<BoxCollider2D>() != null)
					{
						spawnedObjectReal.startingSpriteBoxColliderSize = spawnedObjectReal.transform.GetChild(0).GetComponent<BoxCollider2D>().size;
						spawnedObjectReal.startingSpriteBoxColliderOffset = spawnedObjectReal.transform.GetChild(0).GetComponent<BoxCollider2D>().offset;
					}
				}
				// The server network-spawns non-simple objects except on HomeBase levels, passing
				// the assetId when the object came from a pool. Other cases reach the else branch,
				// where an instance on a machine that is not clientControlling is flagged
				// removeClientVersion and added to objectRealListTemp.
				if (gc.serverPlayer && !spawnedObjectReal.simpleObject)
				{
					if (gc.levelType != "HomeBase")
					{
						if (gc.objectPools)
						{
							NetworkServer.Spawn(spawnedObject, spawnedObject.GetComponent<NetworkIdentity>().assetId);
						}
						else
						{
							NetworkServer.Spawn(spawnedObject);
						}
					}
				}
				else if (!gc.clientControlling)
				{
					spawnedObjectReal.removeClientVersion = true;
					gc.objectRealListTemp.Add(spawnedObjectReal);
				}
			}
		}
		spawned = true;
		Object.Destroy(base.gameObject);
	}
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
/// <summary>
/// Turns an object marker in a level piece into a live ObjectReal. Per-type caps and spawn chance
/// decide whether it stays, then facing, colliders and network registration are applied. Every path
/// through spawn destroys the marker.
/// </summary>
public class SpawnerObject : Spawner
{
	public string direction;

	protected override void Awake()
	{
		base.Awake();
		spawnerType = "Object";
		// Only the server or a controlling client places objects from markers. Anywhere else the
		// marker leaves the load queue before it can spawn.
		if (!gc.serverPlayer && !gc.clientControlling)
		{
			spawned = true;
			gc.loadLevel.spawners.Remove(base.gameObject);
			Object.Destroy(base.gameObject);
		}
	}

	public override void spawn(string objectRealName)
	{
		// A marker on a tile with tracks places nothing.
		if (gc.tileInfo.GetTileData(base.transform.position).tracks)
		{
			spawned = true;
			Object.Destroy(base.gameObject);
			return;
		}
		Chunk chunk = base.transform.parent.GetComponent<Chunk>();
		if (chunk == null)
		{
			chunk = base.transform.parent.transform.parent.GetComponent<Chunk>();
		}
		// In theme 1, a Generator in a Hideout or Factory piece becomes Generator2, but only while
		// no Generator2 exists yet.
		if (gc.levelTheme == 1 && objectRealName == "Generator" && (chunk.description == "Hideout" || chunk.description == "Factory"))
		{
			bool flag = true;
			foreach (ObjectReal objectReal in gc.objectRealList)
			{
				if (objectReal.objectName == "Generator2")
				{
					flag = false;
				}
			}
			if (flag)
			{
				objectRealName = "Generator2";
			}
		}
		// Tells the object it replaced a SwitchBasic. This happens for themes 2 and 3 in Hideout
		// or Factory pieces.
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
		// and three placed, num is 3 and the marker is discarded before anything is instantiated.
		int num = 0;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectName == objectRealName)
			{
				num++;
			}
		}
		// objectRealName must be a key of objectPrefabDic.
		objectRealPrefab = gr.objectPrefabDic[objectRealName];
		if (num >= objectRealPrefab.GetComponent<ObjectReal>().maxCount)
		{
			spawned = true;
			Object.Destroy(base.gameObject);
			return;
		}
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
		GameObject gameObject = null;
		if (gc.objectPools)
		{
			gameObject = gc.poolsScene.SpawnObjectReal(objectRealName, objectRealPrefab, position);
		}
		else
		{
			gameObject = Object.Instantiate(objectRealPrefab, position, Quaternion.Euler(0f, 0f, 0f));
		}
		ObjectReal objectReal2 = gameObject.GetComponent<ObjectReal>();
		gameObject.name = objectRealName + " (" + objectReal2.UID + ")";
		objectReal2.objectName = objectRealName;
		objectReal2.scenarioChoice = scenarioChoice;
		objectReal2.wasSwitch = wasSwitch;
		// "Yes" keeps the object and "No" undoes it. The spawnChanceSpecial pick overrides
		// dontSpawn, and the generator and between-walls checks below can still turn the result to
		// "No".
		string text = "Yes";
		if (objectReal2.dontSpawn)
		{
			text = "No";
		}
		if (objectReal2.spawnChanceSpecial)
		{
			text = rnd.RandomSelect(objectReal2.objectName + "SpawnChance" + gc.FindScenarioDifficulty(objectReal2), "Others");
		}
		if (objectRealName == "Generator" || objectRealName == "Generator2")
		{
			// num counts generators of this name already placed, so with four in place a fifth is
			// instantiated and then removed.
			if (num >= 4)
			{
				text = "No";
			}
		}
		if (objectReal2.destroyIfBetweenWalls)
		{
			gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(objectReal2.transform.position.x, objectReal2.transform.position.y), out var posX, out var posY);
			// Only for destroyIfBetweenWalls objects: a wall tile index above 157 ends spawn,
			// destroying both the marker and the new object.
			if (posX > 157 || posY > 157)
			{
				Debug.LogError(string.Concat(objectReal2, " out of bounds in ", chunk));
				spawned = true;
				Object.Destroy(base.gameObject);
				objectReal2.DestroyMe();
				return;
			}
			if (gc.tileInfo.DestroyIfBetweenWalls(objectReal2.transform.position))
			{
				text = "No";
			}
		}
		if (text == "No")
		{
			// Undoes every registration the new object may already hold, so a rejected object
			// leaves no trace in lists or quests.
			gc.playfieldObjectDic.Remove(objectReal2.UID);
			gc.objectRealList.Remove(objectReal2);
			gc.objectRealListActive.Remove(objectReal2);
			gc.objectRealListAnimator.Remove(objectReal2);
			gc.objectRealListAnimatedSprite.Remove(objectReal2);
			gc.objectRealListUpdate.Remove(objectReal2);
			gc.objectRealListWithDestroyed.Remove(objectReal2);
			gc.quests.RemoveObjectFromQuestLists(objectReal2);
			gc.quests.bigQuestObjectList.Remove(objectReal2);
			// Refreshes the pathfinding graph over the object's area before it is pooled or
			// destroyed.
			objectReal2.graphUpdateScene.Apply();
			if (gc.objectPools)
			{
				gameObject.SetActive(value: false);
			}
			else
			{
				Object.Destroy(gameObject);
			}
		}
		else if (text == "Yes")
		{
			// A nonzero ownerID is used only when ownedByID is 0. Otherwise ownedByID wins, and
			// levelShape 2 forces owner 1 regardless.
			if (ownerID != 0 && ownedByID == 0)
			{
				objectReal2.owner = ownerID;
			}
			else
			{
				objectReal2.owner = ownedByID;
			}
			if (gc.levelShape == 2)
			{
				objectReal2.owner = 1;
			}
			objectReal2.startingChunk = startingChunk;
			objectReal2.startingChunkReal = chunk;
			if (chunk != null)
			{
				objectReal2.hasStartingChunkReal = true;
			}
			objectReal2.startingChunkRealDescription = chunk.description;
			objectReal2.startingSector = chunk.sector;
			objectReal2.chunkFunctionType = chunk.functionType;
			objectReal2.startingPosition = base.transform.position;
			objectReal2.transform.SetParent(gc.objectRealsNest.transform);
			objectReal2.extraVar = extraVar;
			try
			{
				objectReal2.extraVarString = extraVarString;
				objectReal2.extraVarString2 = extraVarString2;
				objectReal2.extraVarString3 = extraVarString3;
				objectReal2.extraVarString4 = extraVarString4;
			}
			catch
			{
			}
			objectReal2.important = important;
			if (!objectReal2.movingObject)
			{
				objectReal2.gameObject.isStatic = true;
			}
			objectReal2.AdjustZ();
			// Holds the final facing after mirroring and rotation. An empty or unknown direction
			// falls back to "S".
			string text2 = "N";
			if (direction == "" && (objectReal2.objectName == "Door" || objectReal2.objectName == "Window"))
			{
				Debug.LogError("Direction Missing for " + objectReal2 + " in " + chunk);
			}
			else if (direction == "" && objectReal2.faceAwayFromWalls)
			{
				// Faces away from the first wall found. A wall at posY+1 gives S, posY-1 gives N,
				// posX-1 gives E and posX+1 gives W. skipRotations keeps chunk transforms from
				// changing a facing taken from real walls.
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
			else if (direction == "" && objectReal2.faceAwayFromWallsFlipEW)
			{
				// Faces only E or W. W is produced by mirroring the x scale, and with no side wall
				// the choice is random, 50/50.
				skipRotations = true;
				tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out var posX3, out var posY3);
				if (tileInfo.tileArray[posX3 - 1, posY3].wallMaterial != 0)
				{
					direction = "E";
				}
				else if (tileInfo.tileArray[posX3 + 1, posY3].wallMaterial != 0)
				{
					direction = "W";
					objectReal2.transform.localScale = new Vector3(0f - objectReal2.transform.localScale.x, objectReal2.transform.localScale.y, objectReal2.transform.localScale.z);
				}
				else if (Random.Range(0, 2) == 0)
				{
					direction = "E";
				}
				else
				{
					direction = "W";
					objectReal2.transform.localScale = new Vector3(0f - objectReal2.transform.localScale.x, objectReal2.transform.localScale.y, objectReal2.transform.localScale.z);
				}
			}
			else if (direction == "")
			{
				// No direction and no wall rule: the object ends as an unrotated "S".
				skipRotations = true;
			}
			switch (direction)
			{
			case "N":
				text2 = "N";
				break;
			case "S":
				text2 = "S";
				break;
			case "E":
				text2 = "E";
				break;
			case "W":
				text2 = "W";
				break;
			default:
				text2 = "S";
				break;
			}
			// Mirroring comes before rotation. For example, "E" in a piece reversed in X and
			// rotated becomes W and then S.
			if (chunk.chunkDirX == "Reverse" && !skipRotations)
			{
				switch (text2)
				{
				case "N":
					text2 = "N";
					break;
				case "S":
					text2 = "S";
					break;
				case "E":
					text2 = "W";
					break;
				case "W":
					text2 = "E";
					break;
				}
			}
			if (chunk.chunkDirY == "Reverse" && !skipRotations)
			{
				switch (text2)
				{
				case "N":
					text2 = "S";
					break;
				case "S":
					text2 = "N";
					break;
				case "E":
					text2 = "E";
					break;
				case "W":
					text2 = "W";
					break;
				}
			}
			if (chunk.chunkRotate == 1 && !skipRotations)
			{
				switch (text2)
				{
				case "N":
					text2 = "W";
					break;
				case "S":
					text2 = "E";
					break;
				case "E":
					text2 = "N";
					break;
				case "W":
					text2 = "S";
					break;
				}
			}
			// Two-direction objects show W by mirroring their east art. The FlipEW path has
			// already mirrored itself, and fourDirection objects switch sprites instead.
			if (direction != "" && !skipRotations && !objectReal2.fourDirection && text2 == "W")
			{
				objectReal2.transform.localScale = new Vector3(0f - objectReal2.transform.localScale.x, objectReal2.transform.localScale.y, objectReal2.transform.localScale.z);
			}
			// The outer collider is on the object or on ObjectColliderChild. It may stay null, so
			// later uses check it.
			BoxCollider2D boxCollider2D = objectReal2.GetComponent<BoxCollider2D>();
			try
			{
				if (boxCollider2D == null)
				{
					boxCollider2D = objectReal2.transform.Find("ObjectColliderChild").GetComponent<BoxCollider2D>();
				}
			}
			catch
			{
			}
			try
			{
				// Child 0 holds the sprite collider. Any exception, including a missing child,
				// skips all sizing. Unknown colliderSize values use Normal.
				BoxCollider2D component = objectReal2.transform.GetChild(0).GetComponent<BoxCollider2D>();
				switch (objectReal2.colliderSize)
				{
				case "Normal":
				default:
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.4f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, 0.06f);
					}
					component.size = new Vector2(0.56f, 0.56f);
					component.offset = new Vector2(0f, 0f);
					break;
				case "Wide":
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.64f, 0.24f);
						boxCollider2D.offset = new Vector2(0f, 0.04f);
					}
					component.size = new Vector2(0.56f, 0.64f);
					component.offset = new Vector2(0f, 0f);
					break;
				case "Long":
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.4f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, -0.18f);
					}
					component.size = new Vector2(0.56f, 1f);
					component.offset = new Vector2(0f, -0.08f);
					break;
				case "Huge":
				{
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(1.04f, 0.68f);
						boxCollider2D.offset = new Vector2(0f, 0.02f);
					}
					component.size = new Vector2(1.12f, 1.12f);
					component.offset = new Vector2(0f, 0f);
					// Huge objects take depth from y. For y = 10, z = -2 + 10.4 * 100 / 100000 =
					// -1.9896.
					Vector3 position2 = new Vector3(objectReal2.transform.position.x, objectReal2.transform.position.y, -2f + (objectReal2.transform.position.y + 0.4f) * 100f / 100000f);
					objectReal2.transform.position = position2;
					objectReal2.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -1E-06f);
					break;
				}
				}
			}
			catch
			{
			}
			if (objectReal2.attachedToWall)
			{
				// Marks the tile and two more beyond it. For example, W marks posX+1 and posX+2.
				TileData tileData = gc.tileInfo.GetTileData(objectReal2.tr.position);
				gc.tileInfo.tileArray[tileData.posX, tileData.posY].isNearAttachedObject = true;
				if (text2 == "W")
				{
					gc.tileInfo.tileArray[tileData.posX + 1, tileData.posY].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX + 2, tileData.posY].isNearAttachedObject = true;
				}
				else if (text2 == "E")
				{
					gc.tileInfo.tileArray[tileData.posX - 1, tileData.posY].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX - 2, tileData.posY].isNearAttachedObject = true;
				}
				else if (text2 == "S")
				{
					gc.tileInfo.tileArray[tileData.posX, tileData.posY + 1].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX, tileData.posY + 2].isNearAttachedObject = true;
				}
				else if (text2 == "N")
				{
					gc.tileInfo.tileArray[tileData.posX, tileData.posY - 1].isNearAttachedObject = true;
					gc.tileInfo.tileArray[tileData.posX, tileData.posY - 2].isNearAttachedObject = true;
				}
			}
			if (objectReal2.shiftTowardWalls)
			{
				objectReal2.ShiftTowardWalls();
			}
			else if (objectReal2.shiftTowardWallsExclusive)
			{
				objectReal2.ShiftTowardWallsExclusive(text2);
			}
			else if (objectReal2.objectName != "Door" && objectReal2.objectName != "Window" && objectReal2.objectName != "DoorHelper" && objectReal2.objectName != "DoorHelper2" && objectReal2.objectName != "WindowHelper" && objectReal2.objectName != "Counter" && objectReal2.objectName != "Bars")
			{
				// Everything except doors, windows, their helpers, counters and bars gets
				// shiftAmountS. The object moves up by 0.16 only if a wall is at posY-1.
				objectReal2.shiftAmountS = -0.16f;
				tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out var posX4, out var posY4);
				if (tileInfo.tileArray[posX4, posY4 - 1].wallMaterial != 0)
				{
					objectReal2.transform.position = new Vector3(objectReal2.transform.position.x, objectReal2.transform.position.y - objectReal2.shiftAmountS, objectReal2.transform.position.z);
				}
			}
			if (objectReal2.fourDirection)
			{
				// E, W and N use sprites named with that suffix and S uses the base name. E and W
				// also narrow both colliders.
				BoxCollider2D component2 = objectReal2.transform.GetChild(0).GetComponent<BoxCollider2D>();
				if (text2 == "E")
				{
					objectReal2.ChangeSprite(objectReal2.objectName + "E");
					objectReal2.startingObjectSprite = objectReal2.objectName + "E";
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.32f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, 0.06f);
					}
					component2.size = new Vector2(0.4f, 0.56f);
					component2.offset = new Vector2(0f, 0f);
				}
				else if (text2 == "W")
				{
					objectReal2.ChangeSprite(objectReal2.objectName + "W");
					objectReal2.startingObjectSprite = objectReal2.objectName + "W";
					if (boxCollider2D != null)
					{
						boxCollider2D.size = new Vector2(0.32f, 0.28f);
						boxCollider2D.offset = new Vector2(0f, 0.06f);
					}
					component2.size = new Vector2(0.4f, 0.56f);
					component2.offset = new Vector2(0f, 0f);
				}
				else if (text2 == "N")
				{
					objectReal2.ChangeSprite(objectReal2.objectName + "N");
					objectReal2.startingObjectSprite = objectReal2.objectName + "N";
				}
				else if (text2 == "S")
				{
					objectReal2.ChangeSprite(objectReal2.objectName);
					objectReal2.startingObjectSprite = objectReal2.objectName;
				}
			}
			// Used only by doors and windows. Both points lie on the facing side, one 0.64 out and
			// one at a smaller inset.
			Vector3 position3 = Vector3.zero;
			Vector3 position4 = Vector3.zero;
			if (objectReal2.objectName == "Door" || objectReal2.objectName == "Window")
			{
				switch (text2)
				{
				case "N":
					position3 = new Vector3(base.transform.position.x, base.transform.position.y + 0.64f, objectReal2.transform.position.z);
					position4 = new Vector3(base.transform.position.x, base.transform.position.y + 0.26f, objectReal2.transform.position.z);
					break;
				case "S":
					position3 = new Vector3(base.transform.position.x, base.transform.position.y - 0.64f, objectReal2.transform.position.z);
					position4 = new Vector3(base.transform.position.x, base.transform.position.y + 0f, objectReal2.transform.position.z);
					break;
				case "E":
					position3 = new Vector3(base.transform.position.x + 0.64f, base.transform.position.y, objectReal2.transform.position.z);
					position4 = new Vector3(base.transform.position.x + 0.14f, base.transform.position.y, objectReal2.transform.position.z);
					break;
				default:
					position3 = new Vector3(base.transform.position.x - 0.64f, base.transform.position.y, objectReal2.transform.position.z);
					position4 = new Vector3(base.transform.position.x - 0.14f, base.transform.position.y, objectReal2.transform.position.z);
					break;
				}
			}
			objectReal2.direction = text2;
			if (objectReal2.objectName == "Door")
			{
				((Door)objectReal2).SpawnActions(position3, position4, ownedByID, startingChunk, text2, extraVar, boxCollider2D, tilemapWalls);
			}
			if (objectReal2.objectName == "Window")
			{
				((Window)objectReal2).SpawnActions(position3, position4, ownedByID, startingChunk, text2, extraVar, boxCollider2D, tilemapWalls);
			}
			// Heights that truncate to 79 hundredths, such as 0.795, raise the object by 0.08. The
			// collider offset drops by 0.08 so the collider keeps its world place.
			if (objectReal2.spr != null && objectReal2.objectName != "Door" && objectReal2.objectName != "Window" && (int)(objectReal2.spr.GetBounds().size.y * 100f) == 79)
			{
				objectReal2.tr.position = new Vector3(objectReal2.tr.position.x, objectReal2.tr.position.y + 0.08f, objectReal2.tr.position.z);
				if (boxCollider2D != null)
				{
					boxCollider2D.offset = new Vector2(boxCollider2D.offset.x, boxCollider2D.offset.y - 0.08f);
				}
			}
			if (objectReal2.blocksView)
			{
				objectReal2.gameObject.layer = 8;
			}
			if (gc.multiplayerMode)
			{
				// Records final collider and sprite layout as starting values, so this must run
				// after all sizing above.
				if (boxCollider2D != null)
				{
					objectReal2.startingBoxColliderSize = boxCollider2D.size;
					objectReal2.startingBoxColliderOffset = boxCollider2D.offset;
				}
				if (objectReal2.transform.childCount > 0)
				{
					objectReal2.startingObjectSpritePosition = objectReal2.transform.GetChild(0).transform.localPosition;
					if (objectReal2.transform.GetChild(0).GetComponent<BoxCollider2D>() != null)
					{
						objectReal2.startingSpriteBoxColliderSize = objectReal2.transform.GetChild(0).GetComponent<BoxCollider2D>().size;
						objectReal2.startingSpriteBoxColliderOffset = objectReal2.transform.GetChild(0).GetComponent<BoxCollider2D>().offset;
					}
				}
				// The server network-spawns everything except simpleObject or HomeBase objects,
				// passing assetId when pooled. Non-controlling clients instead flag the object and
				// queue it in objectRealListTemp.
				if (gc.serverPlayer && !objectReal2.simpleObject)
				{
					if (gc.levelType != "HomeBase")
					{
						if (gc.objectPools)
						{
							NetworkServer.Spawn(gameObject, gameObject.GetComponent<NetworkIdentity>().assetId);
						}
						else
						{
							NetworkServer.Spawn(gameObject);
						}
					}
				}
				else if (!gc.clientControlling)
				{
					objectReal2.removeClientVersion = true;
					gc.objectRealListTemp.Add(objectReal2);
				}
			}
		}
		// Runs whether the object was kept or rejected.
		spawned = true;
		Object.Destroy(base.gameObject);
	}
}

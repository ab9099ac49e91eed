/*
 * Handles runtime changes to single floor and wall tiles: removing floors, placing and removing
 * walls, toggling doors and reading a tile's wall material, for both a single fixed tile array and
 * a streaming world split into chunks. Each public entry point turns a world position into tile
 * indices; in streaming mode it calls GetTileArray to select a chunk and CorrectTile to make the
 * indices chunk-local, then clears curStreamingTileArray when done. Neighbouring tiles are
 * re-set-up so their edges match the change. Wall colliders and tilemap rebuilds are batched into
 * two end-of-frame coroutines, driven by the buildNow, buildNow2, endOfFrameBuild and
 * endOfFrameBuild2 flags and their queued lists.
 */
using Pathfinding;
using UnityEngine;

public partial class TileInfo : MonoBehaviour
{
	public void DestroyFloorTileAtPosition(float x, float y)
	{
		// Tiles are 0.64 units wide and centred on multiples of 0.64, so adding half a tile before
		// dividing rounds to the nearest centre: x = 1.0 gives 1.32 / 0.64 = 2.06, tile 2.
		int tileX = (int)((x + 0.32f) / 0.64f);
		int tileY = (int)((y + 0.32f) / 0.64f);
		TileData[,] tiles = tileArray;
		tk2dTileMap tilemap = tilemapFloors;
		if (gc.streamingWorld)
		{
			// The int cast truncates toward zero, so in streaming mode a negative coordinate is
			// moved down one index after truncation: x = -0.5 gives -0.28, which truncates to 0
			// and becomes -1 here.
			if (x < 0f)
			{
				tileX--;
			}
			if (y < 0f)
			{
				tileY--;
			}
			// GetTileArray also updates lastStreamingTileArray, which the next line reads for the
			// chunk's floor tilemap, so the two lines must stay in this order.
			tiles = GetTileArray(tileX, tileY);
			tilemap = lastStreamingTileArray.streamingTileMaps.tilemapFloors;
			tileX = CorrectTile(tileX);
			tileY = CorrectTile(tileY);
			curStreamingTileArray = null;
		}
		TileData tile = GetTileData(new Vector2(x, y));
		tilemap.SetTile(tile.posX, tile.posY, 0, 0);
		tiles[tile.posX, tile.posY].floorMaterialOffset = 0;
		tile.floorMaterial = floorMaterialType.None;
		// tileArray is pointed at the chosen chunk's array before the SetupFloorTile calls below,
		// so those calls work on the chunk that holds the changed tile.
		tileArray = tiles;
		// playerBuildingFloor is true only while the 3x3 block around the tile is set up again, so
		// neighbouring floor edges are recalculated for the removed floor.
		playerBuildingFloor = true;
		SetupFloorTile(tileX, tileY, 0);
		SetupFloorTile(tileX + 1, tileY + 1, 0);
		SetupFloorTile(tileX + 1, tileY, 0);
		SetupFloorTile(tileX + 1, tileY - 1, 0);
		SetupFloorTile(tileX, tileY + 1, 0);
		SetupFloorTile(tileX, tileY - 1, 0);
		SetupFloorTile(tileX - 1, tileY + 1, 0);
		SetupFloorTile(tileX - 1, tileY, 0);
		SetupFloorTile(tileX - 1, tileY - 1, 0);
		playerBuildingFloor = false;
		if (gc.streamingWorld)
		{
			// In streaming mode the floor tilemaps listed in endOfFrameSetupFloorTilemaps are
			// rebuilt; that list is cleared at the end of the method.
			for (int i = 0; i < endOfFrameSetupFloorTilemaps.Count; i++)
			{
				endOfFrameSetupFloorTilemaps[i].tilemapFloors.Build();
			}
		}
		else
		{
			tilemap.Build();
		}
		if (gc.streamingWorld)
		{
			gc.saveLoadStreaming.UpdateTileFloor(x, y, tileX, tileY, true, floorMaterialType.None);
		}
		endOfFrameSetupFloorTilemaps.Clear();
	}

	public void BuildWallTileAtPosition(float x, float y, wallMaterialType wallMaterial)
	{
		// Same tile conversion and streaming chunk selection as the floor method. Values assigned
		// to _ are read and then discarded; only the walls tilemap is kept.
		int num = (int)((x + 0.32f) / 0.64f);
		int num2 = (int)((y + 0.32f) / 0.64f);
		_ = tileArray;
		tk2dTileMap tilemap = tilemapWalls;
		_ = tilemapWallTops;
		_ = tilemapShadows;
		if (gc.streamingWorld)
		{
			if (x < 0f)
			{
				num--;
			}
			if (y < 0f)
			{
				num2--;
			}
			// The return value is ignored; the call selects the chunk and sets
			// lastStreamingTileArray for the next line.
			GetTileArray(num, num2);
			tilemap = lastStreamingTileArray.streamingTileMaps.tilemapWalls;
			_ = lastStreamingTileArray.streamingTileMaps.tilemapWallTops;
			_ = lastStreamingTileArray.streamingTileMaps.tilemapShadows;
			num = CorrectTile(num);
			num2 = CorrectTile(num2);
			curStreamingTileArray = null;
		}
		TileData tileData = GetTileData(new Vector2(x, y));
		// Only a Normal wall resets the wall cell to tile 0 and clears both material offsets.
		// Other materials keep the cell and offsets as they are and only change wallMaterial.
		if (wallMaterial == wallMaterialType.Normal)
		{
			tilemap.SetTile(tileData.posX, tileData.posY, 0, 0);
			tileData.wallMaterialOffset = 0;
			tileData.wallMaterialOffsetTop = 0;
		}
		tileData.wallMaterial = wallMaterial;
		// Setting both flags makes the two coroutines started below run without their usual frame
		// waits, so the new wall's collider and tilemaps show up in this frame.
		buildNow = true;
		buildNow2 = true;
		SetupWallTile(num, num2, doChange: true);
		SetupWallTile(num + 1, num2, doChange: true);
		SetupWallTile(num - 1, num2, doChange: true);
		SetupWallTile(num, num2 + 1, doChange: true);
		SetupWallTile(num, num2 - 1, doChange: true);
		SetupWallTile(num + 1, num2 + 1, doChange: true);
		SetupWallTile(num + 1, num2 - 1, doChange: true);
		SetupWallTile(num - 1, num2 + 1, doChange: true);
		SetupWallTile(num - 1, num2 - 1, doChange: true);
		StartCoroutine(BuildAtEndOfFrame());
		StartCoroutine(BuildAtEndOfFrame2());
		if (gc.streamingWorld)
		{
			gc.saveLoadStreaming.UpdateTileWall(x, y, num, num2, false, wallMaterial);
		}
	}

	public void DestroyWallTileAtPosition(float x, float y, bool checkPrisonWallDown, Agent lastHitByAgent)
	{
		// Shorthand overload: no object position, no burn, no noise, not from another player, no
		// agent body, and not in build mode.
		DestroyWallTileAtPosition(x, y, Vector3.zero, checkPrisonWallDown, lastHitByAgent, burntDown: false, makeNoise: false, cameFromOtherPlayer: false, null, buildMode: false);
	}

	public void DestroyWallTileAtPosition(float x, float y, bool checkPrisonWallDown, Agent lastHitByAgent, bool burntDown)
	{
		DestroyWallTileAtPosition(x, y, Vector3.zero, checkPrisonWallDown, lastHitByAgent, burntDown, makeNoise: false, cameFromOtherPlayer: false, null, buildMode: false);
	}

	/// <summary>
	/// Full wall-destruction path: clears the tilemap cells and updates neighbours, removes or
	/// pools the wall collider object, updates save data and pathfinding, puts out fires, spawns
	/// wreckage, tells other players and starts ooze spread. Effects that need a running level are
	/// gated on gc.loadComplete and flag (chunk loaded), and are skipped while
	/// clearingDoorWindowWalls is set or in buildMode.
	/// </summary>
	public void DestroyWallTileAtPosition(float x, float y, Vector3 objectPos, bool checkPrisonWallDown, Agent lastHitByAgent, bool burntDown, bool makeNoise, bool cameFromOtherPlayer, Agent agentBody, bool buildMode)
	{
		// Vertical offset for the overlap probe below. It is 0.12 only once the level has loaded
		// and the chunk is loaded, and 0 otherwise.
		float num = 0f;
		int num2 = (int)((x + 0.32f) / 0.64f);
		int num3 = (int)((y + 0.32f) / 0.64f);
		TileData[,] array = tileArray;
		tk2dTileMap arg = tilemapWalls;
		tk2dTileMap arg2 = tilemapWallTops;
		tk2dTileMap tk2dTileMap = tilemapShadows;
		bool flag = false;
		if (gc.streamingWorld)
		{
			if (x < 0f)
			{
				num2--;
			}
			if (y < 0f)
			{
				num3--;
			}
			array = GetTileArray(num2, num3);
			// lastStreamingTileArray3 stores the selected chunk for DestroyWallTile, which reads
			// its neighbour links to clear shadows across chunk borders. It is set back to null on
			// both exits.
			lastStreamingTileArray3 = curStreamingTileArray;
			arg = lastStreamingTileArray.streamingTileMaps.tilemapWalls;
			arg2 = lastStreamingTileArray.streamingTileMaps.tilemapWallTops;
			tk2dTileMap = lastStreamingTileArray3.streamingTileMaps.tilemapShadows;
			num2 = CorrectTile(num2);
			num3 = CorrectTile(num3);
			// flag is the chunk's streamingLoaded2 state in streaming mode and always true
			// otherwise; most visual, audio and network effects below need it.
			flag = curStreamingTileArray.chunk.streamingLoaded2;
			curStreamingTileArray = null;
		}
		else
		{
			flag = true;
		}
		if (gc.loadComplete && flag)
		{
			num = 0.12f;
		}
		// The material offset is read before any clearing, so the wreckage type chosen below comes
		// from the wall as it was before it was destroyed.
		int wallMaterialOffset = array[num2, num3].wallMaterialOffset;
		if (gc.serverPlayer)
		{
			DestroyDoorsWindowsNearWalls(x, y, lastHitByAgent);
		}
		DestroyWallTile(num2, num3, checkPrisonWallDown, arg, arg2, tk2dTileMap, array);
		// Looks for the wall's collider object just above the tile centre, using the 0.12 offset
		// once the level has loaded.
		GameObject gameObject = IsOverlapping(new Vector2(x, y + num), "Wall");
		foreach (ColliderInfo collider in gc.collidersList)
		{
			if (collider.go == gameObject)
			{
				// Removing during the foreach is followed at once by break, so the enumerator is
				// never advanced after the list changes.
				gc.collidersList.Remove(collider);
				break;
			}
		}
		if (gc.streamingWorld && !clearingDoorWindowWalls)
		{
			gc.saveLoadStreaming.UpdateTileWall(x, y, num2, num3, true, wallMaterialType.None);
		}
		TileData tileData = array[num2, num3];
		// Breaking a wall on an arena floor disables every EventTriggerFloor that started in the
		// same chunk and marks it as having broken walls.
		if (tileData.arenaFloor && gc.loadComplete && flag && !clearingDoorWindowWalls && !buildMode)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				if (objectReal.startingChunk == tileData.chunkID && objectReal.objectName == "EventTriggerFloor")
				{
					EventTriggerFloor eventTriggerFloor = (EventTriggerFloor)objectReal;
					eventTriggerFloor.MakeNonFunctional(null);
					eventTriggerFloor.wallsBroken = true;
				}
			}
		}
		// The tilemap clearing above runs on every call, but everything after this point runs only
		// the first time a tile's wall is destroyed.
		if (tileData.destroyedWall)
		{
			lastStreamingTileArray3 = null;
			return;
		}
		tileData.destroyedWall = true;
		if (gc.loadComplete && flag && !clearingDoorWindowWalls && !buildMode)
		{
			gc.spawnerMain.SpawnParticleEffect("WallDestroyed", new Vector2(x, y));
		}
		if (gameObject != null && gc.loadComplete && flag)
		{
			// GraphUpdateScene.Apply updates the A* Pathfinding graph over the wall's bounds so
			// agents can path through the gap.
			gameObject.GetComponent<GraphUpdateScene>().Apply();
		}
		if (gameObject != null)
		{
			// In a streaming world the wall object is handed back to the pool one frame later by
			// ResetWallLate; otherwise it is only deactivated.
			if (gc.streamingWorld)
			{
				StartCoroutine(ResetWallLate(gameObject, tileData));
			}
			else
			{
				gameObject.SetActive(value: false);
			}
		}
		if (gc.serverPlayer)
		{
			for (int j = 0; j < gc.firesList.Count; j++)
			{
				Fire fire = gc.firesList[j];
				// On the server, any fire that is burning this wall object, or is standing on the
				// same tile, is ended at once unless it is already being destroyed.
				if ((fire.burningObject == gameObject || (fire.curTileData.posX == tileData.posX && fire.curTileData.posY == tileData.posY)) && !fire.destroying)
				{
					fire.timeLeft = 0f;
					fire.DestroyMe();
				}
			}
		}
		string text = "";
		// Maps the wall material offset to the wreckage sprite family. An offset not listed here
		// leaves text empty, which gives wreckage sprite names with no family prefix.
		switch (wallMaterialOffset)
		{
		case 0:
		case 116:
		case 148:
		case 156:
		case 164:
		case 292:
			text = "WallBrick";
			break;
		case 36:
		case 130:
		case 172:
		case 180:
		case 188:
		case 276:
			text = "WallWood";
			break;
		case 108:
		case 138:
		case 196:
		case 204:
		case 212:
		case 284:
			text = "WallSteel";
			break;
		case 72:
		case 220:
		case 228:
		case 236:
		case 244:
		case 300:
			text = "WallBorder";
			break;
		default:
			if (wallMaterialOffset == 252)
			{
				text = "WallCave";
			}
			else if (wallMaterialOffset == 268)
			{
				text = "WallGlass";
			}
			else if (wallMaterialOffset == 260)
			{
				text = "WallHedge";
			}
			break;
		}
		// flag3 records that wreckage was spawned from the found wall object, so the fallback
		// spawn further down does not spawn a second set.
		bool flag3 = false;
		if (gc.loadComplete && flag && !clearingDoorWindowWalls && gameObject != null && !buildMode)
		{
			objectPos = gameObject.transform.position;
			StartCoroutine(WallWreckage(objectPos, text, burntDown));
			flag3 = true;
			if (gc.multiplayerMode)
			{
				if (gc.serverPlayer)
				{
					gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), objectPos, burntDown, makeNoise, agentBody);
				}
				else
				{
					gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), objectPos, burntDown, makeNoise, agentBody);
				}
			}
		}
		else if (gc.loadComplete && flag && !clearingDoorWindowWalls && gameObject == null && gc.multiplayerMode && !buildMode)
		{
			if (gc.serverPlayer)
			{
				gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), Vector3.zero, burntDown, makeNoise, agentBody);
			}
			else
			{
				gc.playerAgent.objectMult.DestroyWall(new Vector2(x, y), Vector3.zero, burntDown, makeNoise, agentBody);
			}
		}
		if (gc.loadComplete && flag && !clearingDoorWindowWalls && !buildMode)
		{
			// The sound is played only for a destruction sent from another player, at that
			// player's agent. Glass walls add a second glass sound.
			if (gc.multiplayerMode && makeNoise && cameFromOtherPlayer && agentBody != null)
			{
				gc.audioHandler.Play(agentBody, "WallDestroy");
				if (text == "WallGlass")
				{
					gc.audioHandler.Play(agentBody, "WallDestroyGlass");
				}
			}
			if (gc.serverPlayer && gc.levelFeeling == "Ooze")
			{
				if (GetTileData(new Vector3(x + 0.64f, y)).spillOoze)
				{
					OozeEdge oozeEdge = new OozeEdge();
					oozeEdge.oozeEdgePosition = new Vector2(x + 0.64f, y);
					oozeEdge.oozeEdgeTime = 0;
					// The int overload of Random.Range excludes its upper bound, so each ooze edge
					// gets a time limit from 8 to 14.
					oozeEdge.oozeEdgeTimeLimit = Random.Range(8, 15);
					oozeEdges.Add(oozeEdge);
				}
				if (GetTileData(new Vector3(x - 0.64f, y)).spillOoze)
				{
					OozeEdge oozeEdge2 = new OozeEdge();
					oozeEdge2.oozeEdgePosition = new Vector2(x - 0.64f, y);
					oozeEdge2.oozeEdgeTime = 0;
					oozeEdge2.oozeEdgeTimeLimit = Random.Range(8, 15);
					oozeEdges.Add(oozeEdge2);
				}
				if (GetTileData(new Vector3(x, y + 0.64f)).spillOoze)
				{
					OozeEdge oozeEdge3 = new OozeEdge();
					oozeEdge3.oozeEdgePosition = new Vector2(x, y + 0.64f);
					oozeEdge3.oozeEdgeTime = 0;
					oozeEdge3.oozeEdgeTimeLimit = Random.Range(8, 15);
					oozeEdges.Add(oozeEdge3);
				}
				if (GetTileData(new Vector3(x, y - 0.64f)).spillOoze)
				{
					OozeEdge oozeEdge4 = new OozeEdge();
					oozeEdge4.oozeEdgePosition = new Vector2(x, y - 0.64f);
					oozeEdge4.oozeEdgeTime = 0;
					oozeEdge4.oozeEdgeTimeLimit = Random.Range(8, 15);
					oozeEdges.Add(oozeEdge4);
				}
			}
		}
		// Fallback wreckage at a position the caller passed in, used when none was spawned above.
		// Unlike the main path, it does not require gc.loadComplete.
		if (objectPos != Vector3.zero && !flag3 && flag && !clearingDoorWindowWalls && !buildMode)
		{
			StartCoroutine(WallWreckage(objectPos, text, burntDown));
		}
		if (gc.serverPlayer && gc.loadComplete && flag && !clearingDoorWindowWalls && !buildMode)
		{
			destroyedWalls.Add(new Vector2(x, y));
		}
		lastStreamingTileArray3 = null;
	}

	public System.Collections.IEnumerator ResetWallLate(GameObject myWall, TileData tileData)
	{
		// wallJustDestroyed stays true for one frame, from here until the end of this coroutine.
		tileData.wallJustDestroyed = true;
		myWall.SetActive(value: false);
		tileData.wallCollider = null;
		yield return null;
		// If something reactivated the wall during the frame, it is left in its chunk list and not
		// returned to the pool.
		if (!myWall.activeSelf)
		{
			for (int i = 0; i < gc.streamingWorldController.chunksLoaded.Count; i++)
			{
				if (gc.streamingWorldController.chunksLoaded[i].chunkID == tileData.chunkID)
				{
					gc.streamingWorldController.chunksLoaded[i].wallsListReal.Remove(myWall);
				}
			}
			gc.poolsScene.ResetWall(myWall, tileData);
		}
		tileData.wallJustDestroyed = false;
	}

	public System.Collections.IEnumerator WallWreckage(Vector3 otherPos, string wallType, bool burntDown)
	{
		// Three wreckage pieces are spawned 0.1 s apart. Each step first checks loadCompleteEarly
		// again, so a level that unloads between steps stops the sequence.
		yield return new WaitForSeconds(0.1f);
		if (gc.loadCompleteEarly)
		{
			string levelType = "";
			// Cave, glass and hedge wreckage do not depend on the theme; other walls add the theme
			// name, for example WallBrick + Industrial + Wreckage1.
			if (!(wallType == "WallCave") && !(wallType == "WallGlass") && !(wallType == "WallHedge"))
			{
				if (gc.levelTheme == 0)
				{
					levelType = "";
				}
				else if (gc.levelTheme == 1)
				{
					levelType = "Industrial";
				}
				else if (gc.levelTheme == 2)
				{
					levelType = "Outdoor";
				}
				else if (gc.levelTheme == 3)
				{
					levelType = "Downtown";
				}
				else if (gc.levelTheme == 4)
				{
					levelType = "Uptown";
				}
				else if (gc.levelTheme == 5)
				{
					levelType = "Mayor";
				}
			}
			// One InvItem is reused for all three spawns, and only its sprite is changed between
			// them.
			InvItem wreckageItem = new InvItem();
			wreckageItem.invItemName = "Wreckage";
			wreckageItem.SetupDetails();
			wreckageItem.LoadItemSprite(wallType + levelType + "Wreckage1");
			gc.spawnerMain.SpawnWreckage(otherPos, wreckageItem, null, null, burntDown).wallType = wallType;
			yield return new WaitForSeconds(0.1f);
			if (gc.loadCompleteEarly)
			{
				wreckageItem.LoadItemSprite(wallType + levelType + "Wreckage2");
				gc.spawnerMain.SpawnWreckage(otherPos, wreckageItem, null, null, burntDown).wallType = wallType;
				yield return new WaitForSeconds(0.1f);
				if (gc.loadCompleteEarly)
				{
					wreckageItem.LoadItemSprite(wallType + levelType + "Wreckage3");
					gc.spawnerMain.SpawnWreckage(otherPos, wreckageItem, null, null, burntDown).wallType = wallType;
				}
			}
		}
	}

	public void DestroyWallTile(int x, int y, bool checkPrisonWallDown, tk2dTileMap myTilemapWalls, tk2dTileMap myTilemapWallTops, tk2dTileMap myTilemapShadows, TileData[,] myTileArray)
	{
		// num and num2 address the wall-top cell and num3 and num4 the shadow cells. In streaming
		// mode they are shifted: the wall top is cleared at (x+1, y) and the shadow base is (x+1,
		// y+1), while the fixed world uses (x, y+1) and (x, y).
		int num = x;
		int num2 = y;
		int num3 = x;
		int num4 = y;
		if (gc.streamingWorld)
		{
			num++;
			num2--;
			num3++;
			num4++;
		}
		// Each cell is written only if it is not already -1, the value this code uses for an empty
		// cell.
		if (myTilemapWalls.GetTile(x, y, 0) != -1)
		{
			myTilemapWalls.SetTile(x, y, 0, -1);
		}
		if (myTilemapWallTops.GetTile(num, num2 + 1, 0) != -1)
		{
			myTilemapWallTops.SetTile(num, num2 + 1, 0, -1);
		}
		// With dynamicWallTops, layers 1 to 9 of the wall-top cell are cleared as well as layer 0.
		if (dynamicWallTops)
		{
			if (myTilemapWallTops.GetTile(num, num2 + 1, 1) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 1, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 2) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 2, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 3) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 3, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 4) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 4, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 5) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 5, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 6) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 6, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 7) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 7, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 8) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 8, -1);
			}
			if (myTilemapWallTops.GetTile(num, num2 + 1, 9) != -1)
			{
				myTilemapWallTops.SetTile(num, num2 + 1, 9, -1);
			}
		}
		if (gc.streamingWorld)
		{
			bool flag = true;
			// A shadow index of 17 falls past the chunk's own map, so that cell is cleared in the
			// east, north or north-east chunk at index 1 instead. For example, x = 15 gives num3 =
			// 16, and 16 + 1 = 17.
			if (num3 + 1 == 17 && num4 + 1 == 17)
			{
				if (lastStreamingTileArray3.hasTileArrayNE)
				{
					if (lastStreamingTileArray3.hasTileArrayE)
					{
						lastStreamingTileArray3.tileArrayE.streamingTileMaps.tilemapShadows.SetTile(1, num4, 0, -1);
					}
					if (lastStreamingTileArray3.hasTileArrayN)
					{
						lastStreamingTileArray3.tileArrayN.streamingTileMaps.tilemapShadows.SetTile(num3, 1, 0, -1);
					}
					lastStreamingTileArray3.tileArrayNE.streamingTileMaps.tilemapShadows.SetTile(1, 1, 0, -1);
					flag = false;
				}
			}
			else if (num3 + 1 == 17)
			{
				if (lastStreamingTileArray3.hasTileArrayE)
				{
					lastStreamingTileArray3.tileArrayE.streamingTileMaps.tilemapShadows.SetTile(1, num4, 0, -1);
					myTilemapShadows.SetTile(num3, num4 + 1, 0, -1);
					lastStreamingTileArray3.tileArrayE.streamingTileMaps.tilemapShadows.SetTile(1, num4 + 1, 0, -1);
					flag = false;
				}
			}
			else if (num4 + 1 == 17 && lastStreamingTileArray3.hasTileArrayN)
			{
				myTilemapShadows.SetTile(num3 + 1, num4, 0, -1);
				lastStreamingTileArray3.tileArrayN.streamingTileMaps.tilemapShadows.SetTile(num3, 1, 0, -1);
				lastStreamingTileArray3.tileArrayN.streamingTileMaps.tilemapShadows.SetTile(num3 + 1, 1, 0, -1);
				flag = false;
			}
			// flag stays true when no border case applied or the needed neighbour chunk is
			// missing; the three shadow cells are then cleared in this chunk's own map.
			if (flag)
			{
				myTilemapShadows.SetTile(num3 + 1, num4, 0, -1);
				myTilemapShadows.SetTile(num3, num4 + 1, 0, -1);
				myTilemapShadows.SetTile(num3 + 1, num4 + 1, 0, -1);
			}
		}
		else
		{
			myTilemapShadows.SetTile(num3 + 1, num4, 0, -1);
			myTilemapShadows.SetTile(num3, num4 + 1, 0, -1);
			myTilemapShadows.SetTile(num3 + 1, num4 + 1, 0, -1);
		}
		myTileArray[x, y].wallSide = wallSideType.None;
		// During setupInitialWalls the tile is queued for a minimap update, and each end-of-frame
		// coroutine is started at most once per batch through its endOfFrameBuild flag.
		if (gc.loadLevel.setupInitialWalls)
		{
			minimapUpdates.Add(new Vector2(x, y));
			if (!endOfFrameBuild)
			{
				endOfFrameBuild = true;
				StartCoroutine(BuildAtEndOfFrame());
			}
			if (!endOfFrameBuild2)
			{
				endOfFrameBuild2 = true;
				StartCoroutine(BuildAtEndOfFrame2());
			}
		}
		// Only the eight neighbours are set up again here; the destroyed tile itself has its
		// wallSide cleared above.
		SetupWallTile(x + 1, y, doChange: true);
		SetupWallTile(x - 1, y, doChange: true);
		SetupWallTile(x, y + 1, doChange: true);
		SetupWallTile(x, y - 1, doChange: true);
		SetupWallTile(x + 1, y + 1, doChange: true);
		SetupWallTile(x + 1, y - 1, doChange: true);
		SetupWallTile(x - 1, y + 1, doChange: true);
		SetupWallTile(x - 1, y - 1, doChange: true);
		if (checkPrisonWallDown && gc.serverPlayer)
		{
			PrisonWallDownCheck(x, y);
		}
		DirtyWalls();
	}

	public GameObject BuildWallObject(TileData myTileData, StreamingTileArray myStreamingTileArray, bool buildingStreamingChunk)
	{
		GameObject result = null;
		// A collider is built or adjusted only for a tile with a nonzero material, a nonzero wall
		// width and no destroyed wall.
		if (myTileData.wallMaterial != 0 && myTileData.wallSize.x != 0f && !myTileData.destroyedWall)
		{
			// A new wall object is spawned only when the tile has no collider. It is centred half
			// a tile from the tile's corner and registered in gc.wallsList, gc.collidersList and,
			// in streaming mode, in the chunk's wallsListReal.
			if (myTileData.wallCollider == null)
			{
				Vector3 tilePosition = tilemapWalls.GetTilePosition(myTileData.posX, myTileData.posY);
				if (gc.streamingWorld)
				{
					tilePosition = myStreamingTileArray.streamingTileMaps.tilemapWalls.GetTilePosition(myTileData.posX, myTileData.posY);
				}
				Vector2 vector = new Vector2(tilePosition.x + 0.32f, tilePosition.y + 0.32f);
				bool side = false;
				if (myTileData.wallSide == wallSideType.Front)
				{
					side = true;
				}
				result = gc.poolsScene.SpawnWall(side, myTileData.wallMaterial, vector, myTileData, -1, -1, buildingStreamingChunk);
				gc.wallsList.Add(result);
				myTileData.wallCollider = result.GetComponent<BoxCollider2D>();
				ColliderInfo colliderInfo = new ColliderInfo();
				colliderInfo.go = result;
				colliderInfo.pos = vector;
				colliderInfo.collider = myTileData.wallCollider;
				gc.collidersList.Add(colliderInfo);
				if (gc.streamingWorld)
				{
					myStreamingTileArray.chunk.wallsListReal.Add(result);
				}
			}
			// A collider that already exists is brought in line with the tile's stored size
			// (streaming mode only) and offset. Streaming walls change through the pool, and
			// fixed-world walls set the offset directly.
			if (gc.streamingWorld && myTileData.wallSize != myTileData.wallCollider.size)
			{
				gc.poolsScene.ChangeWallSize(myTileData.wallCollider, myTileData.wallSize, Vector2.zero);
			}
			if (myTileData.wallOffset != myTileData.wallCollider.offset)
			{
				if (gc.streamingWorld)
				{
					gc.poolsScene.ChangeWallSize(myTileData.wallCollider, Vector2.zero, myTileData.wallOffset);
				}
				else
				{
					myTileData.wallCollider.offset = myTileData.wallOffset;
				}
			}
		}
		// Returns null unless a new wall object was spawned during this call.
		return result;
	}

	public System.Collections.IEnumerator BuildAtEndOfFrame()
	{
		// The chunk is captured when the coroutine starts, because lastStreamingTileArray can
		// change before the end of the frame.
		StreamingTileArray myStreamingTileArray = lastStreamingTileArray;
		// When not run at once, the coroutine waits for end of frame so that every tile queued
		// during the frame is built in one pass.
		if (!buildNow)
		{
			yield return new WaitForEndOfFrame();
		}
		bool setupStreamingProblem = false;
		for (int k = 0; k < endOfFrameSetupTiles.Count; k++)
		{
			if (gc.streamingWorld)
			{
				try
				{
					for (int j = 0; j < gc.streamingWorldController.tileArrays.Count; j++)
					{
						// With buildNow, the owning tile array must match on chunk ID and
						// position; otherwise the first array with the same chunk ID is used.
						if (buildNow)
						{
							if (endOfFrameSetupTiles[k].chunkID == gc.streamingWorldController.tileArrays[j].chunkID && endOfFrameSetupTiles[k].posX == gc.streamingWorldController.tileArrays[j].pos.x && endOfFrameSetupTiles[k].posY == gc.streamingWorldController.tileArrays[j].pos.y)
							{
								myStreamingTileArray = gc.streamingWorldController.tileArrays[j];
								break;
							}
						}
						else if (endOfFrameSetupTiles[k].chunkID == gc.streamingWorldController.tileArrays[j].chunkID)
						{
							myStreamingTileArray = gc.streamingWorldController.tileArrays[j];
							break;
						}
					}
					BuildWallObject(endOfFrameSetupTiles[k], myStreamingTileArray, buildingStreamingChunk: false);
				}
				catch
				{
					// An exception in streaming mode is logged, and the particle stopping-point
					// reset below is skipped for this batch.
					Debug.LogError("BuildAtEndOfFrame Error: " + myStreamingTileArray.chunkID);
					setupStreamingProblem = true;
				}
			}
			else
			{
				BuildWallObject(endOfFrameSetupTiles[k], null, buildingStreamingChunk: false);
			}
		}
		endOfFrameSetupTiles.Clear();
		if (!setupStreamingProblem)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				// Particle stopping points are cleared so they are worked out again against the
				// new walls; fire spewers and fire hydrants also clear their own copy on a
				// multiplayer server.
				gc.objectRealList[i].particleStoppingPoint = Vector3.zero;
				if (gc.objectRealList[i].needsParticleStoppingPoint && gc.serverPlayer && gc.multiplayerMode)
				{
					if (gc.objectRealList[i].objectName == "FireSpewer")
					{
						gc.objectRealList[i].GetComponent<FireSpewer>().particleStoppingPointFireSpewer = Vector3.zero;
					}
					else if (gc.objectRealList[i].objectName == "FireHydrant")
					{
						gc.objectRealList[i].GetComponent<FireHydrant>().particleStoppingPointFireHydrant = Vector3.zero;
					}
				}
			}
		}
		// endOfFrameBuild is cleared only on the deferred path, which is the path DestroyWallTile
		// starts through that flag.
		if (!buildNow)
		{
			endOfFrameBuild = false;
		}
		buildNow = false;
	}

	private System.Collections.IEnumerator BuildAtEndOfFrame2()
	{
		StreamingTileArray myStreamingTileArray = lastStreamingTileArray;
		// On the deferred path the coroutine waits two frames and then end of frame; with
		// buildNow2 it only waits for end of frame.
		if (!buildNow2)
		{
			yield return null;
		}
		if (!buildNow2)
		{
			yield return null;
		}
		yield return new WaitForEndOfFrame();
		tk2dTileMap tk2dTileMap = tilemapWalls;
		tk2dTileMap tk2dTileMap2 = tilemapWallTops;
		tk2dTileMap tk2dTileMap3 = tilemapShadows;
		bool setupStreamingProblem = false;
		if (gc.streamingWorld)
		{
			try
			{
				tk2dTileMap = myStreamingTileArray.streamingTileMaps.tilemapWalls;
				tk2dTileMap2 = myStreamingTileArray.streamingTileMaps.tilemapWallTops;
				tk2dTileMap3 = myStreamingTileArray.streamingTileMaps.tilemapShadows;
			}
			catch
			{
				Debug.LogError("BuildAtEndOfFrame2 Error: " + myStreamingTileArray.chunkID);
				setupStreamingProblem = true;
			}
		}
		if (!setupStreamingProblem)
		{
			if (gc.streamingWorld)
			{
				// Every tile array queued in endOfFrameSetupTileArrays has its three tilemaps
				// rebuilt. An exception in one array is ignored so the rest are still built.
				for (int i = 0; i < endOfFrameSetupTileArrays.Count; i++)
				{
					try
					{
						endOfFrameSetupTileArrays[i].streamingTileMaps.tilemapWalls.Build();
						endOfFrameSetupTileArrays[i].streamingTileMaps.tilemapWallTops.Build();
						endOfFrameSetupTileArrays[i].streamingTileMaps.tilemapShadows.Build();
					}
					catch
					{
					}
				}
			}
			else
			{
				tk2dTileMap.Build();
				tk2dTileMap2.Build();
				tk2dTileMap3.Build();
			}
			if (minimapUpdates.Count > 0)
			{
				// Minimap lighting is updated for each queued tile, then the texture is applied
				// once for the whole batch.
				for (int j = 0; j < minimapUpdates.Count; j++)
				{
					gc.minimap.UpdateMiniMapTileLight((int)minimapUpdates[j].x, (int)minimapUpdates[j].y);
				}
				gc.minimap.ApplyMinimapTexture();
				minimapUpdates.Clear();
			}
		}
		endOfFrameSetupTileArrays.Clear();
		endOfFrameBuild2 = false;
		buildNow2 = false;
	}

	public wallMaterialType GetWallMaterial(float x, float y)
	{
		// Same tile conversion and streaming chunk selection as the methods above. The returned
		// material comes from the chunk array in streaming mode and from tileArray otherwise.
		int x2 = (int)((x + 0.32f) / 0.64f);
		int y2 = (int)((y + 0.32f) / 0.64f);
		TileData[,] array = tileArray;
		if (gc.streamingWorld)
		{
			if (x < 0f)
			{
				x2--;
			}
			if (y < 0f)
			{
				y2--;
			}
			array = GetTileArray(x2, y2);
			curStreamingTileArray = null;
			x2 = CorrectTile(x2);
			y2 = CorrectTile(y2);
		}
		return array[x2, y2].wallMaterial;
	}

	public void ToggleDoorAtPosition(float x, float y, bool destroyed, bool open)
	{
		int x2 = (int)((x + 0.32f) / 0.64f);
		int y2 = (int)((y + 0.32f) / 0.64f);
		if (gc.streamingWorld)
		{
			if (x < 0f)
			{
				x2--;
			}
			if (y < 0f)
			{
				y2--;
			}
			GetTileArray(x2, y2);
			x2 = CorrectTile(x2);
			y2 = CorrectTile(y2);
		}
		ToggleDoor(x2, y2, destroyed, open);
		// curStreamingTileArray is cleared only after ToggleDoor, so the chunk chosen by
		// GetTileArray is still the current one during that call.
		curStreamingTileArray = null;
	}
}

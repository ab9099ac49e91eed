/*
 * Sets up wall tiles: it sizes each wall's collider, picks door shadows and light obstacles,
 * destroys doors, windows and wall-mounted objects near a point, and rebuilds the floor around a
 * newly built tile. Tiles are 0.64 world units apart. In streaming mode a chunk is 16 tiles (10.24
 * units); otherwise one 160×160 grid is used. SetupWallTile works out front or top height, then
 * calls SetWallSizeX for the width. It may also call DetermineDoorLightObstacle. All of them share
 * fields that GetEdgeMaps and CorrectTile leave behind (curNoArray, curMyTileArray,
 * curMyStreamingTileArray, curTileArrayUnreachable), plus one-call flags such as justSetWallTop.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public partial class TileInfo : MonoBehaviour
{
	/// <summary>
	/// For a tile with a wall above and no wall to its left or right, swaps the LightObstacle
	/// sprite on the wall colliders at that tile for LightObstacleNearDoor and lifts it to local y
	/// 0.4. A neighbour counts as a wall if a "Wall"-tagged collider overlaps its point or its tile
	/// data has a wall material other than None.
	/// </summary>
	public void DetermineDoorLightObstacle(int x, int y, StreamingTileArray myTileArray)
	{
		bool wallAbove = false;
		bool wallRight = false;
		bool wallLeft = false;
		// The key includes the chunk position in streaming mode, so the same local cell in
		// different chunks stays distinct; tile (3,5) in chunk (2,-1) gives "2,-1:3,5".
		string cellKey = x.ToString() + "," + y.ToString();
		if (gc.streamingWorld)
		{
			cellKey = myTileArray.pos.x.ToString() + "," + myTileArray.pos.y.ToString() + ":" + cellKey;
		}
		// Each cell is handled once, unless settingDoorFirstTime is set; in that case the cell is
		// neither skipped nor recorded, so it can be handled again.
		if (doorLightObstacles.Contains(cellKey) && !settingDoorFirstTime)
		{
			return;
		}
		if (!settingDoorFirstTime)
		{
			doorLightObstacles.Add(cellKey);
		}
		float chunkOriginX = 0f;
		float chunkOriginY = 0f;
		if (gc.streamingWorld)
		{
			// Chunk position times 10.24 (16 tiles of 0.64) gives the chunk's world origin; tile
			// coordinates here are local to that chunk.
			chunkOriginX = myTileArray.pos.x * 10.24f;
			chunkOriginY = myTileArray.pos.y * 10.24f;
		}
		// Checks the tile above: for non-streaming tile (3,5) the point is (1.92, 3.84).
		int hitCount = Physics2D.OverlapPointNonAlloc(new Vector2((float)x * 0.64f + chunkOriginX, (float)(y + 1) * 0.64f + chunkOriginY), hitsAlloc);
		for (int i = 0; i < hitCount; i++)
		{
			if (hitsAlloc[i].CompareTag("Wall"))
			{
				wallAbove = true;
			}
		}
		if (GetTileData(new Vector3((float)x * 0.64f + chunkOriginX, (float)(y + 1) * 0.64f + chunkOriginY, 0f)).wallMaterial != wallMaterialType.None)
		{
			wallAbove = true;
		}
		hitCount = Physics2D.OverlapPointNonAlloc(new Vector2((float)(x + 1) * 0.64f + chunkOriginX, (float)y * 0.64f + chunkOriginY), hitsAlloc);
		for (int j = 0; j < hitCount; j++)
		{
			if (hitsAlloc[j].CompareTag("Wall"))
			{
				wallRight = true;
			}
		}
		if (GetTileData(new Vector3((float)(x + 1) * 0.64f + chunkOriginX, (float)y * 0.64f + chunkOriginY, 0f)).wallMaterial != wallMaterialType.None)
		{
			wallRight = true;
		}
		hitCount = Physics2D.OverlapPointNonAlloc(new Vector2((float)(x - 1) * 0.64f + chunkOriginX, (float)y * 0.64f + chunkOriginY), hitsAlloc);
		for (int k = 0; k < hitCount; k++)
		{
			if (hitsAlloc[k].CompareTag("Wall"))
			{
				wallLeft = true;
			}
		}
		if (GetTileData(new Vector3((float)(x - 1) * 0.64f + chunkOriginX, (float)y * 0.64f + chunkOriginY, 0f)).wallMaterial != wallMaterialType.None)
		{
			wallLeft = true;
		}
		// The sprite changes only when the wall is above alone; a wall on either side leaves
		// everything as it was.
		if (wallAbove && !wallRight && !wallLeft)
		{
			hitCount = Physics2D.OverlapPointNonAlloc(new Vector2((float)x * 0.64f + chunkOriginX, (float)y * 0.64f + chunkOriginY), hitsAlloc);
			for (int l = 0; l < hitCount; l++)
			{
				Collider2D hit = hitsAlloc[l];
				if (!hit.CompareTag("Wall"))
				{
					continue;
				}
				// If the hit has no LightObstacle child, Find returns null and GetComponent
				// throws; the empty catch drops it and the loop goes on with the next hit.
				try
				{
					SpriteRenderer lightObstacle = hit.transform.Find("LightObstacle").GetComponent<SpriteRenderer>();
					lightObstacle.sprite = LightObstacleNearDoor;
					lightObstacle.transform.localPosition = new Vector3(lightObstacle.transform.localPosition.x, 0.4f, lightObstacle.transform.localPosition.z);
					// The object is turned off and then on again right after its sprite and
					// position change.
					lightObstacle.gameObject.SetActive(false);
					lightObstacle.gameObject.SetActive(true);
				}
				catch
				{
				}
			}
		}
	}

	/// <summary>
	/// Works out whether the tile is a front-facing or top-facing wall and sets the collider height
	/// and offset to match. Then it calls SetWallSizeX to set the width and setWallTopSameY for
	/// some tile ids. In streaming mode, x and y are world tile indices, and CorrectTile turns them
	/// into chunk-local ones.
	/// </summary>
	public void SetupWallTile(int x, int y, bool doChange)
	{
		// origX/origY start as the raw coordinates and are replaced by chunk-local ones in
		// streaming mode; DetermineDoorLightObstacle is later called with them.
		origX = x;
		origY = y;
		int tileX = x;
		int tileY = y;
		TileData[,] tiles = tileArray;
		myTileArrayOrig = tileArray;
		TileData tileAbove = null;
		StreamingTileArray streamingTileArray = null;
		StreamingTileArray savedCurStreamingTileArray = null;
		bool noArrayAbove = false;
		StreamingTilemaps lastChunkTilemaps = default(StreamingTilemaps);
		if (gc.streamingWorld)
		{
			savedCurStreamingTileArray = gc.streamingWorldController.curStreamingTilemaps.streamingTileArray;
			if (lastStreamingTileArray != null)
			{
				tiles = lastStreamingTileArray.tileArray;
				myTileArrayOrig = lastStreamingTileArray.tileArray;
				tileX = CorrectTile(x);
				tileY = CorrectTile(y);
				lastChunkTilemaps = lastStreamingTileArray.streamingTileMaps;
				GetEdgeMaps(x, y, lastChunkTilemaps, lastStreamingTileArray);
				// curNoArray, set by GetEdgeMaps, means no tile array was found for this position,
				// so the method does nothing.
				if (curNoArray)
				{
					return;
				}
				tiles = curMyTileArray;
				myTileArrayOrig = curMyTileArray;
				streamingTileArray = curMyStreamingTileArray;
				origX = tileX;
				origY = tileY;
			}
		}
		// Finds the StreamingTileArray whose array is the same instance as tiles (reference
		// comparison); if several match, the last one wins.
		for (int i = 0; i < gc.streamingWorldController.tileArrays.Count; i++)
		{
			if (gc.streamingWorldController.tileArrays[i].tileArray == tiles)
			{
				lastStreamingTileArray2 = gc.streamingWorldController.tileArrays[i];
			}
		}
		TileData tile = tiles[tileX, tileY];
		// When building is deferred, the tile and every chunk array involved are queued once each;
		// the Contains checks prevent duplicates.
		if (doChange && (endOfFrameBuild || buildNow))
		{
			if (!endOfFrameSetupTiles.Contains(tile))
			{
				endOfFrameSetupTiles.Add(tile);
			}
			if (gc.streamingWorld)
			{
				if (lastStreamingTileArray != null && !endOfFrameSetupTileArrays.Contains(lastStreamingTileArray))
				{
					endOfFrameSetupTileArrays.Add(lastStreamingTileArray);
				}
				if (lastStreamingTileArray2 != null && !endOfFrameSetupTileArrays.Contains(lastStreamingTileArray2))
				{
					endOfFrameSetupTileArrays.Add(lastStreamingTileArray2);
				}
				if (lastStreamingTileArray3 != null && !endOfFrameSetupTileArrays.Contains(lastStreamingTileArray3))
				{
					endOfFrameSetupTileArrays.Add(lastStreamingTileArray3);
				}
			}
		}
		// curStreamingTileArray is switched to the tile's own chunk for SetupWalls/SetupShadows,
		// and restored at the end of this block.
		if (gc.streamingWorld)
		{
			savedCurStreamingTileArray = curStreamingTileArray;
			curStreamingTileArray = curMyStreamingTileArray;
			tiles = curStreamingTileArray.tileArray;
		}
		// Walls and shadows are set up when nothing is changing, or when a shadow-type wall exists
		// at the tile.
		if (!doChange || WallExist(tileX, tileY, tileExistType.Shadow))
		{
			wallMaterialType wallMaterial = tile.wallMaterial;
			switch (wallMaterial)
			{
			// Doors and windows skip SetupWalls but still get the near-door pass and SetupShadows
			// below.
			default:
				tileLogic.SetupWalls(tileX, tileY);
				break;
			case wallMaterialType.Door:
			case wallMaterialType.Window:
				break;
			}
			if (tile.isNearDoor > 0)
			{
				tileLogic.setupWallNearDoor(tileX, tileY, tile.isNearDoor);
			}
			// The tileArray field is pointed at this chunk's array before SetupShadows and keeps
			// that value after the method returns.
			tileArray = tiles;
			tileLogic.SetupShadows(tileX, tileY);
			if (wallMaterial == wallMaterialType.Door || wallMaterial == wallMaterialType.Window)
			{
				float chunkOriginX = 0f;
				float chunkOriginY = 0f;
				if (gc.streamingWorld)
				{
					chunkOriginX = curMyStreamingTileArray.pos.x * 10.24f;
					chunkOriginY = curMyStreamingTileArray.pos.y * 10.24f;
				}
				// A door or window whose ObjectReal at this point faces W or E gets shadow id 26;
				// the two directions give the same result.
				int hitCount = Physics2D.OverlapPointNonAlloc(new Vector2((float)tileX * 0.64f + chunkOriginX, (float)tileY * 0.64f + chunkOriginY), hitsAlloc);
				for (int j = 0; j < hitCount; j++)
				{
					Collider2D collider2D = hitsAlloc[j];
					if (!collider2D.CompareTag("ObjectReal"))
					{
						continue;
					}
					if (collider2D.GetComponent<ObjectReal>().direction == "W")
					{
						setShadow(tileX, tileY, 26);
					}
					else if (collider2D.GetComponent<ObjectReal>().direction == "E")
					{
						setShadow(tileX, tileY, 26);
					}
				}
			}
		}
		if (gc.streamingWorld)
		{
			curStreamingTileArray = savedCurStreamingTileArray;
			tiles = myTileArrayOrig;
		}
		int wallMaterialOffset = tile.wallMaterialOffset;
		bool wallUnreachable = false;
		bool chunkFullyLoaded = false;
		tk2dTileMap wallTilemap = tilemapWalls;
		// Chooses the chunk that serves as the reference for GetEdgeMaps: curStreamingTileArray
		// first, then lastStreamingTileArray3, 2, then 1, else the current streaming tilemaps.
		if (gc.streamingWorld && gc.loadComplete)
		{
			if (lastStreamingTileArray != null)
			{
				tiles = lastStreamingTileArray.tileArray;
			}
			else
			{
				tiles = gc.streamingWorldController.curStreamingTilemaps.streamingTileArray.tileArray;
			}
			StreamingTilemaps streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
			StreamingTileArray chunkTileArray = streamingTilemaps.streamingTileArray;
			if (curStreamingTileArray != null)
			{
				chunkTileArray = curStreamingTileArray;
				streamingTilemaps = curStreamingTileArray.streamingTileMaps;
			}
			else if (lastStreamingTileArray3 != null)
			{
				chunkTileArray = lastStreamingTileArray3;
				streamingTilemaps = lastStreamingTileArray3.streamingTileMaps;
			}
			else if (lastStreamingTileArray2 != null)
			{
				chunkTileArray = lastStreamingTileArray2;
				streamingTilemaps = lastStreamingTileArray2.streamingTileMaps;
			}
			else if (lastStreamingTileArray != null)
			{
				chunkTileArray = lastStreamingTileArray;
				streamingTilemaps = lastStreamingTileArray.streamingTileMaps;
			}
			tileX = CorrectTile(x);
			tileY = CorrectTile(y);
			GetEdgeMaps(x, y, streamingTilemaps, chunkTileArray);
			if (!curNoArray)
			{
				tiles = curMyTileArray;
			}
			wallTilemap = curMyStreamingTileArray.streamingTileMaps.tilemapWalls;
			// A second GetEdgeMaps call for y + 1 finds the chunk holding the tile above, which
			// may be the next chunk up.
			GetEdgeMaps(x, y + 1, streamingTilemaps, chunkTileArray);
			if (!curNoArray)
			{
				try
				{
					// At the top row of a chunk (tileY 15), tileY + 1 is 16, so row 0 of the array
					// found for y + 1 is read instead.
					tileAbove = ((tileY + 1 != 16) ? curTileArrayUnreachable[tileX, tileY + 1] : curTileArrayUnreachable[tileX, 0]);
				}
				catch
				{
					// If that lookup throws, the tile above is read from tiles with the raw
					// coordinates.
					tileAbove = tiles[x, y + 1];
				}
			}
			else
			{
				noArrayAbove = true;
			}
			chunkFullyLoaded = streamingTilemaps.chunk.streamingLoaded2;
		}
		else if (y != 159)
		{
			tileAbove = tiles[x, y + 1];
		}
		int wallTileId = wallTilemap.GetTile(tileX, tileY, 0);
		if (!gc.streamingWorld)
		{
			// Without streaming, everything counts as loaded, so later checks on chunkFullyLoaded
			// are always satisfied.
			chunkFullyLoaded = true;
		}
		// noArrayAbove is set when the chunk above has no array, and then no tile above is read.
		if ((y != 159 || gc.streamingWorld) && !noArrayAbove)
		{
			TileData unreachableTile;
			// A tile above whose top tile id before offset is 29 marks this wall as unreachable.
			// The read of myTileArrayOrig uses raw coordinates; if the index is out of range, the
			// catch clears the flag again.
			if (tileAbove.wallTileBeforeOffsetTop == 29 && x != -1 && y != -1)
			{
				wallUnreachable = true;
				try
				{
					unreachableTile = myTileArrayOrig[x, y];
				}
				catch
				{
					wallUnreachable = false;
				}
			}
		}
		// Returning here skips the sizing below and also the resets of lastStreamingTileArray2 and
		// justSetWallTop at the end of the method.
		if (justSettingUpWindow)
		{
			return;
		}
		// Front-facing tiles are ids from wallMaterialOffset to wallMaterialOffset + 7, plus 20,
		// 21, 24, 25 and 28; with offset 40 that is 40–47 and those five.
		if ((wallTileId <= 7 + wallMaterialOffset && wallTileId >= wallMaterialOffset) || wallTileId == 20 || wallTileId == 21 || wallTileId == 24 || wallTileId == 25 || wallTileId == 28)
		{
			// A tile already marked Front only has its size refreshed, and only when
			// justSetWallTop is set.
			if (tile.wallSide == wallSideType.Front)
			{
				if (justSetWallTop)
				{
					TileData wallTile = tiles[tileX, tileY];
					if (WallExist(wallTile) && wallTile.wallSize.x != 0f)
					{
						Vector2 wallSize = wallTile.wallSize;
						Vector2 wallOffset = wallTile.wallOffset;
						// A wall next to a window to the south gets a narrower, raised box of
						// 0.4×0.48 at offset y 0.32.
						if (tile.isNearWindowS > 0)
						{
							wallSize = new Vector2(0.4f, 0.48f);
							wallOffset = new Vector2(0f, 0.32f);
						}
						wallTile.wallSize = wallSize;
						wallTile.wallOffset = wallOffset;
						if (gc.streamingWorld)
						{
							// A null wallCollider throws here, and the catch ignores it; the size
							// comparison avoids calling ChangeWallSize when nothing differs.
							try
							{
								if (wallTile.wallSize != wallTile.wallCollider.size)
								{
									gc.poolsScene.ChangeWallSize(wallTile.wallCollider, wallSize, wallOffset);
								}
							}
							catch
							{
							}
						}
						SetWallNearFrontY(tileX, tileY);
					}
				}
			}
			else
			{
				// When a Top tile turns into Front, the stored collider size is zeroed first, then
				// the front dimensions are written.
				if (tile.wallSide == wallSideType.Top)
				{
					TileData wallTile = tiles[tileX, tileY];
					if (WallExist(wallTile) && wallTile.wallSize.x != 0f)
					{
						wallTile.wallSize = Vector2.zero;
						wallTile.wallOffset = Vector2.zero;
					}
				}
				tile.wallSize = new Vector2(0.641f, 0.44f);
				tile.wallOffset = new Vector2(0f, 0.1f);
				tile.posX = tileX;
				tile.posY = tileY;
				tile.wallSide = wallSideType.Front;
				if (justSetWallTop)
				{
					TileData wallTile = tiles[tileX, tileY];
					Vector2 wallSize = wallTile.wallSize;
					Vector2 wallOffset = wallTile.wallOffset;
					if (tile.isNearWindowS > 0)
					{
						wallSize = new Vector2(0.4f, 0.48f);
						wallOffset = new Vector2(0f, 0.32f);
					}
					wallTile.wallSize = wallSize;
					wallTile.wallOffset = wallOffset;
					if (gc.streamingWorld)
					{
						try
						{
							if (wallTile.wallSize != wallTile.wallCollider.size)
							{
								gc.poolsScene.ChangeWallSize(wallTile.wallCollider, wallSize, wallOffset);
							}
						}
						catch
						{
						}
					}
					SetWallNearFrontY(tileX, tileY);
				}
			}
		}
		else if (wallUnreachable)
		{
			if (gc.streamingWorld)
			{
				TileData unreachableTile = myTileArrayOrig[x, y];
				if (unreachableTile.wallCollider != null)
				{
					// The collider's object is removed from the wallsListReal of every loaded
					// chunk with a matching chunkID before it is reset.
					for (int k = 0; k < gc.streamingWorldController.chunksLoaded.Count; k++)
					{
						if (gc.streamingWorldController.chunksLoaded[k].chunkID == tile.chunkID)
						{
							gc.streamingWorldController.chunksLoaded[k].wallsListReal.Remove(unreachableTile.wallCollider.gameObject);
						}
					}
					gc.poolsScene.ResetWall(unreachableTile.wallCollider.gameObject, unreachableTile);
					unreachableTile.wallColliderUnreachable = unreachableTile.wallCollider;
					unreachableTile.wallCollider = null;
				}
			}
		}
		else if (wallTilemap.GetTile(tileX, tileY, 0) != -1)
		{
			if (tile.wallSide == wallSideType.Top)
			{
				if (justSetWallTop)
				{
					TileData wallTile = tiles[tileX, tileY];
					float chunkOriginX = 0f;
					float chunkOriginY = 0f;
					if (gc.streamingWorld)
					{
						chunkOriginX = curMyStreamingTileArray.pos.x * 10.24f;
						chunkOriginY = curMyStreamingTileArray.pos.y * 10.24f;
					}
					Physics2D.OverlapPointNonAlloc(new Vector2((float)tileX * 0.64f + chunkOriginX, (float)tileY * 0.64f + chunkOriginY), hitsAlloc);
					if (WallExist(wallTile) && wallTile.wallSize.x != 0f)
					{
						Vector2 wallSize = wallTile.wallSize;
						Vector2 wallOffset = wallTile.wallOffset;
						// The height is set to 0.72 at offset y 0.04, whatever the stored size was
						// before.
						wallSize = new Vector2(0.641f, 0.72f);
						wallOffset = new Vector2(0f, 0.04f);
						wallTile.wallSize = wallSize;
						wallTile.wallOffset = wallOffset;
						if (gc.streamingWorld)
						{
							try
							{
								// A collider kept aside by the unreachable branch is reactivated
								// and becomes the wallCollider again before it is resized.
								if (gc.streamingWorld && wallTile.wallColliderUnreachable != null)
								{
									wallTile.wallColliderUnreachable.gameObject.SetActive(true);
									wallTile.wallCollider = wallTile.wallColliderUnreachable;
									wallTile.wallColliderUnreachable = null;
								}
								if (wallTile.wallSize != wallTile.wallCollider.size)
								{
									gc.poolsScene.ChangeWallSize(wallTile.wallCollider, wallSize, wallOffset);
								}
							}
							catch
							{
							}
						}
						SetWallNearFrontY2(tileX, tileY);
						// The light obstacle is set while the world or chunk is still loading, or
						// on a door's first setup. streamingTileArray is null outside streaming
						// mode, but DetermineDoorLightObstacle only reads it in streaming mode.
						if (!gc.loadComplete || !chunkFullyLoaded || settingDoorFirstTime)
						{
							DetermineDoorLightObstacle(origX, origY, streamingTileArray);
						}
					}
				}
			}
			else
			{
				// When a Front tile turns into Top, the stored size is zeroed before the base top
				// size of 0.641×0.64 at offset zero is written.
				if (tile.wallSide == wallSideType.Front)
				{
					TileData wallTile = tiles[tileX, tileY];
					if (WallExist(wallTile) && wallTile.wallSize.x != 0f)
					{
						wallTile.wallSize = Vector2.zero;
						wallTile.wallOffset = Vector2.zero;
					}
				}
				tile.wallSize = new Vector2(0.641f, 0.64f);
				tile.wallOffset = Vector2.zero;
				tile.posX = tileX;
				tile.posY = tileY;
				tile.wallSide = wallSideType.Top;
				if (justSetWallTop)
				{
					TileData wallTile = tiles[tileX, tileY];
					Vector2 wallSize = wallTile.wallSize;
					Vector2 wallOffset = wallTile.wallOffset;
					wallSize = new Vector2(0.641f, 0.72f);
					wallOffset = new Vector2(0f, 0.04f);
					wallTile.wallSize = wallSize;
					wallTile.wallOffset = wallOffset;
					if (gc.streamingWorld)
					{
						try
						{
							if (wallTile.wallSize != wallTile.wallCollider.size)
							{
								gc.poolsScene.ChangeWallSize(wallTile.wallCollider, wallSize, wallOffset);
							}
						}
						catch
						{
						}
					}
					SetWallNearFrontY2(tileX, tileY);
				}
			}
		}
		// The width is set after the height, and only for walls that exist and have a non-zero
		// width.
		TileData currentWallTile = tiles[tileX, tileY];
		if (WallExist(currentWallTile) && currentWallTile.wallSize.x != 0f)
		{
			SetWallSizeX(tileX, tileY, tiles);
		}
		int wallTileBeforeOffset = tiles[tileX, tileY].wallTileBeforeOffset;
		if (!WallExist(tileX, tileY))
		{
			wallTileBeforeOffset = 0;
		}
		// Maps the tile id before offset to the argument for setWallTopSameY: 13 → 8; 14, 22 and
		// 27 → 10; 15, 23 and 26 → 11; other ids make no call.
		if (wallTileBeforeOffset == 13)
		{
			setWallTopSameY(tileX, tileY, 8);
		}
		else if (wallTileBeforeOffset == 14)
		{
			setWallTopSameY(tileX, tileY, 10);
		}
		else if (wallTileBeforeOffset == 15)
		{
			setWallTopSameY(tileX, tileY, 11);
		}
		else if (wallTileBeforeOffset == 22)
		{
			setWallTopSameY(tileX, tileY, 10);
		}
		else if (wallTileBeforeOffset == 23)
		{
			setWallTopSameY(tileX, tileY, 11);
		}
		else if (wallTileBeforeOffset == 26)
		{
			setWallTopSameY(tileX, tileY, 11);
		}
		else if (wallTileBeforeOffset == 27)
		{
			setWallTopSameY(tileX, tileY, 10);
		}
		// These fields only last for one call, so the next call starts without them.
		lastStreamingTileArray2 = null;
		justSetWallTop = false;
	}

	/// <summary>
	/// Sets the collider width and horizontal offset of the wall at (x, y) from its tile id before
	/// offset, checking whether the neighbours to the left and right are doors or windows. Any
	/// exception is logged and not rethrown.
	/// </summary>
	public void SetWallSizeX(int x, int y, TileData[,] myTileArray)
	{
		try
		{
			int wallTileBeforeOffset = myTileArray[x, y].wallTileBeforeOffset;
			TileData tileData = myTileArray[x, y];
			TileData tileData2 = null;
			TileData tileData3 = null;
			bool flag = true;
			bool flag2 = true;
			// In streaming mode, the neighbours come from GetEdgeMaps, so a neighbour across a
			// chunk edge is read from the next chunk.
			if (gc.streamingWorld && gc.loadComplete)
			{
				StreamingTilemaps streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
				StreamingTileArray streamingTileArray = streamingTilemaps.streamingTileArray;
				if (curStreamingTileArray != null)
				{
					streamingTileArray = curStreamingTileArray;
					streamingTilemaps = curStreamingTileArray.streamingTileMaps;
				}
				else if (lastStreamingTileArray2 != null)
				{
					streamingTileArray = lastStreamingTileArray2;
					streamingTilemaps = lastStreamingTileArray2.streamingTileMaps;
				}
				else if (lastStreamingTileArray != null)
				{
					streamingTileArray = lastStreamingTileArray;
					streamingTilemaps = lastStreamingTileArray.streamingTileMaps;
				}
				GetEdgeMaps(x + 1, y, streamingTilemaps, streamingTileArray);
				if (!curNoArray)
				{
					// x + 1 == 16 is past the chunk's right edge, so column 0 of the neighbouring
					// array is used; x - 1 == -1 likewise uses column 15.
					if (x + 1 == 16)
					{
						tileData2 = curMyTileArray[0, y];
					}
					else
					{
						tileData2 = curMyTileArray[x + 1, y];
					}
				}
				else
				{
					flag = false;
				}
				// The left lookup always starts from the current streaming tilemaps, not from the
				// chunk chosen above.
				streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
				streamingTileArray = streamingTilemaps.streamingTileArray;
				GetEdgeMaps(x - 1, y, streamingTilemaps, streamingTileArray);
				if (!curNoArray)
				{
					if (x - 1 == -1)
					{
						tileData3 = curMyTileArray[15, y];
					}
					else
					{
						tileData3 = curMyTileArray[x - 1, y];
					}
				}
				else
				{
					flag2 = false;
				}
			}
			else
			{
				// Without streaming, indices are clamped to 0–159, so an edge tile is compared
				// with itself.
				tileData2 = tileArray[Mathf.Clamp(x + 1, 0, 159), y];
				tileData3 = tileArray[Mathf.Clamp(x - 1, 0, 159), y];
			}
			// flag3 means the right neighbour is a door or window; flag4 means the left one is.
			bool flag3 = false;
			bool flag4 = false;
			if (flag)
			{
				flag3 = tileData2.wallMaterial == wallMaterialType.Door || tileData2.wallMaterial == wallMaterialType.Window;
			}
			if (flag2)
			{
				flag4 = tileData3.wallMaterial == wallMaterialType.Door || tileData3.wallMaterial == wallMaterialType.Window;
			}
			Vector2 wallSize = tileData.wallSize;
			Vector2 wallOffset = tileData.wallOffset;
			// These ids get the full width of 0.641, centred. Id 2 only counts when there is a
			// door or window on the left, and id 3 only when there is one on the right; otherwise
			// they fall through to the 0.52-wide cases below.
			if (wallTileBeforeOffset == 1 || (wallTileBeforeOffset == 2 && flag4) || (wallTileBeforeOffset == 3 && flag3) || wallTileBeforeOffset == 5 || wallTileBeforeOffset == 24 || wallTileBeforeOffset == 25 || wallTileBeforeOffset == 28 || wallTileBeforeOffset == 29 || wallTileBeforeOffset == 30 || wallTileBeforeOffset == 31 || wallTileBeforeOffset == 32 || wallTileBeforeOffset == 33 || wallTileBeforeOffset == 34 || wallTileBeforeOffset == 35)
			{
				wallSize = new Vector2(0.641f, wallSize.y);
				wallOffset = new Vector2(0f, wallOffset.y);
				tileData.wallSize = wallSize;
				tileData.wallOffset = wallOffset;
				if (gc.streamingWorld && tileData.wallCollider != null && tileData.wallSize != tileData.wallCollider.size)
				{
					gc.poolsScene.ChangeWallSize(tileData.wallCollider, wallSize, wallOffset);
				}
				return;
			}
			switch (wallTileBeforeOffset)
			{
			// These ids get a narrow, centred width of 0.4; the height and y offset are kept.
			case 0:
			case 4:
			case 9:
			case 10:
			case 11:
			case 13:
			case 14:
			case 15:
			case 26:
			case 27:
				wallSize = new Vector2(0.4f, wallSize.y);
				wallOffset = new Vector2(0f, wallOffset.y);
				tileData.wallSize = wallSize;
				tileData.wallOffset = wallOffset;
				if (gc.streamingWorld && tileData.wallCollider != null && tileData.wallSize != tileData.wallCollider.size)
				{
					gc.poolsScene.ChangeWallSize(tileData.wallCollider, wallSize, wallOffset);
				}
				return;
			}
			switch (wallTileBeforeOffset)
			{
			// Width 0.52, shifted 0.06 to the right; id 2 without a door or window on the left
			// ends up here.
			case 2:
			case 6:
			case 18:
			case 21:
			case 22:
				wallSize = new Vector2(0.52f, wallSize.y);
				wallOffset = new Vector2(0.06f, wallOffset.y);
				tileData.wallSize = wallSize;
				tileData.wallOffset = wallOffset;
				if (gc.streamingWorld && tileData.wallCollider != null && tileData.wallSize != tileData.wallCollider.size)
				{
					gc.poolsScene.ChangeWallSize(tileData.wallCollider, wallSize, wallOffset);
				}
				return;
			}
			switch (wallTileBeforeOffset)
			{
			// Width 0.52, shifted 0.06 to the left; ids not listed in any case keep their size
			// unchanged.
			case 3:
			case 7:
			case 19:
			case 20:
			case 23:
				wallSize = new Vector2(0.52f, wallSize.y);
				wallOffset = new Vector2(-0.06f, wallOffset.y);
				tileData.wallSize = wallSize;
				tileData.wallOffset = wallOffset;
				if (gc.streamingWorld && tileData.wallCollider != null && tileData.wallSize != tileData.wallCollider.size)
				{
					gc.poolsScene.ChangeWallSize(tileData.wallCollider, wallSize, wallOffset);
				}
				break;
			}
		}
		catch
		{
			Debug.LogError("Streaming ERR: SetWallSizeX");
		}
	}

	/// <summary>
	/// Destroys the nearest door or window, plus every wall-attached object, within 1.28 units (two
	/// tiles) of a world point. This happens only if the world is loaded and the tile at that point
	/// is flagged as near a door or near an attached object.
	/// </summary>
	public void DestroyDoorsWindowsNearWalls(float x, float y, Agent lastHitByAgent)
	{
		// Rounds a world coordinate to a tile index: x = 1.0 gives (1.32 / 0.64) = 2.06, truncated
		// to tile 2.
		int num = (int)((x + 0.32f) / 0.64f);
		int num2 = (int)((y + 0.32f) / 0.64f);
		TileData[,] tileArray = this.tileArray;
		bool flag = false;
		if (gc.streamingWorld)
		{
			// The int cast truncates toward zero, so negative coordinates are lowered by one: x =
			// -1.0 gives -1 from the cast, then -2.
			if (x < 0f)
			{
				num--;
			}
			if (y < 0f)
			{
				num2--;
			}
			tileArray = GetTileArray(num, num2);
			num = CorrectTile(num);
			num2 = CorrectTile(num2);
			// The loaded flag is read from the chunk left in curStreamingTileArray, which is then
			// cleared so it does not affect later calls.
			flag = curStreamingTileArray.chunk.streamingLoaded2;
			curStreamingTileArray = null;
		}
		else
		{
			flag = true;
		}
		if (gc.loadComplete & flag && tileArray[num, num2].isNearDoorGeneral)
		{
			List<ObjectReal> objectRealList = gc.objectRealList;
			for (int i = 0; i < objectRealList.Count; i++)
			{
				ObjectReal objectReal = objectRealList[i];
				// Only the first door or window in range is handled, since each path ends with
				// break. Other objects are skipped.
				if (!(objectReal.objectName == "Door"))
				{
					if (!(objectReal.objectName == "Window") || !(Vector2.Distance(objectReal.curPosition, new Vector2(x, y)) < 1.28f))
					{
						continue;
					}
					Window window = (Window)objectReal;
					if (!window.broken)
					{
						// A window not yet broken spawns shards first, and SpecialWindowDestroy
						// runs only if it is not already in progress.
						window.SpawnShards(null);
					}
					if (lastHitByAgent != null)
					{
						objectReal.lastHitByAgent = lastHitByAgent;
					}
					if (!window.specialDestroying)
					{
						window.SpecialWindowDestroy(null);
					}
					break;
				}
				if (!(Vector2.Distance(objectReal.curPosition, new Vector2(x, y)) < 1.28f))
				{
					continue;
				}
				if (lastHitByAgent != null)
				{
					objectReal.lastHitByAgent = lastHitByAgent;
				}
				objectReal.DestroyMe();
				break;
			}
		}
		// Attached objects are looked up in the list that includes destroyed ones; the flags below
		// skip any that are already destroyed or being destroyed.
		if (!(gc.loadComplete & flag) || !tileArray[num, num2].isNearAttachedObject)
		{
			return;
		}
		List<ObjectReal> objectRealListWithDestroyed = gc.objectRealListWithDestroyed;
		for (int j = 0; j < objectRealListWithDestroyed.Count; j++)
		{
			ObjectReal objectReal2 = objectRealListWithDestroyed[j];
			if (!objectReal2.attachedToWall || objectReal2.destroyed || objectReal2.destroying)
			{
				continue;
			}
			// A Crusher's distance is measured from originalPosition instead of curPosition.
			// Unlike doors, every match in range is destroyed, with no early break.
			if (objectReal2.objectName == "Crusher")
			{
				if (Vector2.Distance((Vector2)((Crusher)objectReal2).originalPosition, new Vector2(x, y)) < 1.28f)
				{
					if (lastHitByAgent != null)
					{
						objectReal2.lastHitByAgent = lastHitByAgent;
					}
					objectReal2.DestroyMe();
				}
			}
			else if (Vector2.Distance(objectReal2.curPosition, new Vector2(x, y)) < 1.28f)
			{
				if (lastHitByAgent != null)
				{
					objectReal2.lastHitByAgent = lastHitByAgent;
				}
				objectReal2.DestroyMe();
			}
		}
	}

	/// <summary>
	/// Places a floor material at a world point, rebuilds the 3×3 block of floor tiles around it,
	/// and rebuilds the tilemaps. In streaming mode it also records the change through
	/// saveLoadStreaming.
	/// </summary>
	public void BuildFloorTileAtPosition(float x, float y, floorMaterialType floorMaterial)
	{
		int num = (int)((x + 0.32f) / 0.64f);
		int num2 = (int)((y + 0.32f) / 0.64f);
		TileData[,] array = tileArray;
		tk2dTileMap tk2dTileMap2 = tilemapFloors;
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
			array = GetTileArray(num, num2);
			// In streaming mode, the floor tilemap comes from lastStreamingTileArray after
			// GetTileArray has run.
			tk2dTileMap2 = lastStreamingTileArray.streamingTileMaps.tilemapFloors;
			num = CorrectTile(num);
			num2 = CorrectTile(num2);
			curStreamingTileArray = null;
		}
		// The material is written through a separate lookup by world position, not through
		// array[num, num2].
		TileData tileData = gc.tileInfo.GetTileData(new Vector3(x, y, 0f));
		if (floorMaterial == floorMaterialType.Normal)
		{
			// Normal floor puts tile id 1 on layer 0 and sets the tile's floorMaterialOffset to
			// 110.
			tk2dTileMap2.SetTile(num, num2, 0, 1);
			array[num, num2].floorMaterialOffset = 110;
		}
		tileData.floorMaterial = floorMaterial;
		// The tileArray field is pointed at the chunk's array for the SetupFloorTile calls and is
		// left that way afterwards.
		tileArray = array;
		// playerBuildingFloor is true only while the centre tile and its eight neighbours are set
		// up.
		playerBuildingFloor = true;
		SetupFloorTile(num, num2, 0);
		SetupFloorTile(num + 1, num2 + 1, 0);
		SetupFloorTile(num + 1, num2, 0);
		SetupFloorTile(num + 1, num2 - 1, 0);
		SetupFloorTile(num, num2 + 1, 0);
		SetupFloorTile(num, num2 - 1, 0);
		SetupFloorTile(num - 1, num2 + 1, 0);
		SetupFloorTile(num - 1, num2, 0);
		SetupFloorTile(num - 1, num2 - 1, 0);
		playerBuildingFloor = false;
		int i;
		if (gc.streamingWorld)
		{
			// In streaming mode, every tilemap collected in endOfFrameSetupFloorTilemaps is
			// rebuilt; otherwise only the one floor tilemap is.
			for (i = 0; i < endOfFrameSetupFloorTilemaps.Count; i++)
			{
				endOfFrameSetupFloorTilemaps[i].tilemapFloors.Build();
			}
		}
		else
		{
			tk2dTileMap2.Build();
		}
		if (gc.streamingWorld)
		{
			gc.saveLoadStreaming.UpdateTileFloor(x, y, num, num2, false, floorMaterial);
		}
		// The list is cleared after each call, so tilemaps are not rebuilt again on the next call.
		endOfFrameSetupFloorTilemaps.Clear();
	}
}

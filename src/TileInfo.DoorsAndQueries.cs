/*
 * Keeps the level's tile grid in step with doors and windows and answers questions about tiles. A
 * world coordinate becomes a tile index by adding half a tile (0.32) and dividing by the 0.64 tile
 * size. Door and window changes are written into the tile data, and the wall and shadow tiles
 * around them are rebuilt. The queries return a tile's data, whether a point is indoors, which
 * tagged collider overlaps a point, and which tiles count as private property. In the streaming
 * world most methods first resolve the chunk's tile array through GetTileArray and CorrectTile and
 * the shared curStreamingTileArray and lastStreamingTileArray fields, and several set
 * curStreamingTileArray to null afterwards, so the order of calls matters. Every physics query
 * writes into the same hitsAlloc buffer.
 */
using System.Collections.Generic;
using UnityEngine;

using Pathfinding;

public partial class TileInfo : MonoBehaviour {

	/// <summary>
	/// Records a door's new state in its tile and refreshes walls and shadows in the 3x3 block
	/// around it. In the streaming world it also rebuilds neighbouring chunks' shadow maps when the
	/// door is on a chunk edge. In the streaming world it reads curStreamingTileArray without
	/// setting it, so the caller must point that field at the door's chunk first; if it is null,
	/// this throws.
	/// </summary>
	public void ToggleDoor(int x, int y, bool destroyed, bool open) {
		TileData[,] myTileArray = tileArray;
		tk2dTileMap myTilemapShadows = this.tilemapShadows;
		StreamingTileArray streamingTileArray = null;
		if (gc.streamingWorld) {
			myTileArray = curStreamingTileArray.tileArray;
			myTilemapShadows = curStreamingTileArray.streamingTileMaps.tilemapShadows;
			streamingTileArray = curStreamingTileArray;
		}

		// TileData is a reference type, since other methods here assign null to it, so writing
		// wallMaterial changes the stored tile itself.
		TileData myTileData = myTileArray [x, y];

		// Destroyed takes priority over open: a destroyed door gives None whatever open is, a
		// closed intact door gives Door, and an open intact door gives DoorOpen.
		if(!open && !destroyed)
			myTileData.wallMaterial = wallMaterialType.Door;
		else if(destroyed){
			myTileData.wallMaterial = wallMaterialType.None;
        }else
			myTileData.wallMaterial = wallMaterialType.DoorOpen;

		// A destroyed door wipes the 2x2 block of shadow cells whose lower-left corner is the door
		// tile. The streaming shadow map is indexed one higher than the tile array, hence adjust.
		// For example, door tile (3,4) clears cells (4,5) to (5,6) in the streaming world and
		// (3,4) to (4,5) otherwise.
		if (destroyed) {
			int adjust = 0;
			if (gc.streamingWorld)
				adjust = 1;
			
			myTilemapShadows.SetTile(x + adjust, y + adjust, 0, -1);
			myTilemapShadows.SetTile(x + 1 + adjust, y + adjust, 0, -1);
			myTilemapShadows.SetTile(x + adjust, y + 1 + adjust, 0, -1);
			myTilemapShadows.SetTile(x + 1 + adjust, y + 1 + adjust, 0, -1);
		}

		// SetupWallTile runs again on the door tile and all eight neighbours, so each one picks up
		// the changed wallMaterial.
		SetupWallTile (x, y, true);
		SetupWallTile (x + 1, y, true);
		SetupWallTile (x - 1, y, true);
		SetupWallTile (x, y + 1, true);
		SetupWallTile (x, y - 1, true);
		SetupWallTile (x + 1, y + 1, true);
		SetupWallTile (x + 1, y - 1, true);
		SetupWallTile (x - 1, y + 1, true);
		SetupWallTile (x - 1, y - 1, true);

		// With no shadow-type wall directly above or below, the shadow column is cleared on each
		// side (right or left) that also has no wall. Otherwise, if left and right are both free,
		// cells are cleared according to which vertical neighbour is missing. If there are walls
		// on both axes, neither branch runs.
		if (!WallExist(x, y + 1, tileExistType.Shadow) && !WallExist(x, y - 1, tileExistType.Shadow)) {
            if (!WallExist(x + 1, y, tileExistType.Shadow)) {
				setShadow (x + 1, y, -1);
				setShadow (x + 1, y + 1, -1);
			}
			if (!WallExist(x - 1, y, tileExistType.Shadow)) {
				setShadow (x, y, -1);
				setShadow (x, y + 1, -1);
			}
		} else if (!WallExist(x + 1, y, tileExistType.Shadow) && !WallExist(x - 1, y, tileExistType.Shadow)) {
			if (!WallExist(x, y + 1, tileExistType.Shadow)) {
				setShadow (x, y, -1);
				setShadow (x, y + 1, -1);
				setShadow (x + 1, y + 1, -1);
            }
			if (!WallExist(x, y - 1, tileExistType.Shadow)) {
				setShadow (x + 1, y, -1);
				setShadow (x, y, -1);
            }
        }

		// A door with no orthogonal wall neighbours at all loses its whole 2x2 shadow block.
		DestroyDoorAloneShadows (x, y);

		// Build applies the SetTile and setShadow edits to the tilemap; until it runs, they are
		// not shown.
		myTilemapShadows.Build ();

		// Chunks are 16 tiles across (0..15), so a door in column or row 0 or 15 touches shadows
		// owned by a neighbouring chunk. Each GetEdgeMaps call uses a coordinate one step outside
		// the chunk (16 or -1) and 8 for the other axis. The shadow map it leaves in
		// curMyStreamingTileArray is rebuilt only if it is not the map already built above.
		if (gc.streamingWorld) {
			if (x == 15 || x == 0) {
                GetEdgeMaps(16, 8, streamingTileArray.streamingTileMaps, streamingTileArray);

                if (curMyStreamingTileArray.streamingTileMaps.tilemapShadows != myTilemapShadows) {
					curMyStreamingTileArray.streamingTileMaps.tilemapShadows.Build ();
				}

                GetEdgeMaps(-1, 8, streamingTileArray.streamingTileMaps, streamingTileArray);
                if (curMyStreamingTileArray.streamingTileMaps.tilemapShadows != myTilemapShadows) {
					curMyStreamingTileArray.streamingTileMaps.tilemapShadows.Build ();
				}
			}
			if (y == 15 || y == 0) {
                GetEdgeMaps(8, 16, streamingTileArray.streamingTileMaps, streamingTileArray);
                if (curMyStreamingTileArray.streamingTileMaps.tilemapShadows != myTilemapShadows) {
					curMyStreamingTileArray.streamingTileMaps.tilemapShadows.Build ();
				}

                GetEdgeMaps(8, -1, streamingTileArray.streamingTileMaps, streamingTileArray);
                if (curMyStreamingTileArray.streamingTileMaps.tilemapShadows != myTilemapShadows) {
					curMyStreamingTileArray.streamingTileMaps.tilemapShadows.Build ();
				}
			}
		}
	}

	/// <summary>
	/// Converts a world position to a tile and sets up a window there. Each axis maps to tile
	/// (int)((c + 0.32) / 0.64); for example, c = 1.0 gives 2.06, truncated to 2.
	/// </summary>
	public void SetupWindowAtPosition(float x, float y, bool destroyed) {
		int tileX = (int)((x + 0.32f) / 0.64f);
		int tileY = (int)((y + 0.32f) / 0.64f);

		// The cast truncates toward zero, so c = -0.5 gives (int)(-0.28) = 0. The streaming world
		// subtracts 1 for negatives, giving -1, before CorrectTile.
		if (gc.streamingWorld) {
			if (x < 0) {
				tileX -= 1;
			}
			if (y < 0) {
				tileY -= 1;
			}

			tileX = CorrectTile (tileX);
			tileY = CorrectTile (tileY);
		}

		// After the window, the wall tile directly below it is set up again as well.
		SetupWindow (tileX, tileY, destroyed);
		SetupWallTile (tileX, tileY - 1, true);
	}

	/// <summary>
	/// In the streaming world the tile array comes from GetTileArray. The shadow map is taken from
	/// curStreamingTileArray, then lastStreamingTileArray2, then lastStreamingTileArray, whichever
	/// is set first, falling back to the controller's current tilemaps.
	/// </summary>
	public void SetupWindow(int x, int y, bool destroyed) {
		TileData[,] myTileArray = tileArray;
		tk2dTileMap myTilemapShadows = this.tilemapShadows;

		if (gc.streamingWorld) {
			myTileArray = GetTileArray (x, y);
			x = CorrectTile (x);
			y = CorrectTile (y);
			myTilemapShadows = gc.streamingWorldController.curStreamingTilemaps.tilemapShadows;
			if (curStreamingTileArray != null) {
				myTilemapShadows = curStreamingTileArray.streamingTileMaps.tilemapShadows;
			} else if (lastStreamingTileArray2 != null) {
				myTilemapShadows = lastStreamingTileArray2.streamingTileMaps.tilemapShadows;
			} else if (lastStreamingTileArray != null) {
				myTilemapShadows = lastStreamingTileArray.streamingTileMaps.tilemapShadows;
			}
			// From here on, readers of curStreamingTileArray such as ToggleDoor find it null until
			// something sets it again.
			curStreamingTileArray = null;
		}

		TileData myTileData = myTileArray [x, y];

		// An intact window is stored as Window and a destroyed one as None.
		if(!destroyed)
			myTileData.wallMaterial = wallMaterialType.Window;
		else if(destroyed)
			myTileData.wallMaterial = wallMaterialType.None;

		// Clears the same 2x2 shadow block, with the same streaming offset, as a destroyed door in
		// ToggleDoor.
		if (destroyed) {
			int adjust = 0;
			if (gc.streamingWorld)
				adjust = 1;

            myTilemapShadows.SetTile(x + adjust, y + adjust, 0, -1);
			myTilemapShadows.SetTile(x + 1 + adjust, y + adjust, 0, -1);
			myTilemapShadows.SetTile(x + adjust, y + 1 + adjust, 0, -1);
			myTilemapShadows.SetTile(x + 1 + adjust, y + 1 + adjust, 0, -1);
		}


		// justSettingUpWindow is true only during the nine SetupWallTile calls, so anything that
		// reads it sees true only while these tiles are set up.
		justSettingUpWindow = true;
		SetupWallTile (x, y, true);
		SetupWallTile (x + 1, y, true);
		SetupWallTile (x - 1, y, true);
		SetupWallTile (x, y + 1, true);
		SetupWallTile (x, y - 1, true);
		SetupWallTile (x + 1, y + 1, true);
		SetupWallTile (x + 1, y - 1, true);
		SetupWallTile (x - 1, y + 1, true);
		SetupWallTile (x - 1, y - 1, true);

		justSettingUpWindow = false;

		// Uses the same neighbour-based shadow clearing as ToggleDoor, but only myTilemapShadows
		// is rebuilt; no neighbouring chunk maps are.
		if (!WallExist(x, y + 1, tileExistType.Shadow) && !WallExist(x, y - 1, tileExistType.Shadow)) {
            if (!WallExist(x + 1, y, tileExistType.Shadow)) {
				setShadow (x + 1, y, -1);
				setShadow (x + 1, y + 1, -1);
			}
			if (!WallExist(x - 1, y, tileExistType.Shadow)) {
				setShadow (x, y, -1);
				setShadow (x, y + 1, -1);
			}
		} else if (!WallExist(x + 1, y, tileExistType.Shadow) && !WallExist(x - 1, y, tileExistType.Shadow)) {
			if (!WallExist(x, y + 1, tileExistType.Shadow)) {
				setShadow (x, y, -1);
				setShadow (x, y + 1, -1);
				setShadow (x + 1, y + 1, -1);
			}
			if (!WallExist(x, y - 1, tileExistType.Shadow)) {
				setShadow (x + 1, y, -1);
				setShadow (x, y, -1);
			}
		}

		DestroyDoorAloneShadows (x, y);

		myTilemapShadows.Build ();
	}

	/// <summary>
	/// Clears the 2x2 shadow block at (x,y) only when none of the four orthogonal neighbours has a
	/// shadow-type wall. The caller must call Build afterwards.
	/// </summary>
	public void DestroyDoorAloneShadows(int x, int y) {
		
		if (!WallExist(x + 1, y, tileExistType.Shadow) && !WallExist(x - 1, y, tileExistType.Shadow) && !WallExist(x, y + 1, tileExistType.Shadow) && !WallExist(x, y - 1, tileExistType.Shadow)) {
            setShadow(x, y, -1);
			setShadow (x, y + 1, -1);
			setShadow (x + 1, y, -1);
			setShadow (x + 1, y + 1, -1);
		}
	}

	/// <summary>
	/// Rescans the pathfinding graphs through the AstarPath component on the scene object named
	/// "A*", then clears cantRegen. GameObject.Find returns null when no such active object exists,
	/// and then this line throws before cantRegen is reset.
	/// </summary>
	public void Regen() {
		GameObject.Find("A*").GetComponent<AstarPath>().Scan();
		cantRegen = false;
	}

	/// <summary>
	/// The local flag ends true, and nothing more happens, in two cases: the tile has a wall on at
	/// least one horizontal and one vertical side, or its prison in this chunk is already in
	/// prisonsBroken. Otherwise the prison is recorded and its locked doors are released. It reads
	/// tileArray directly, with no streaming lookup.
	/// </summary>
	public void PrisonWallDownCheck(int x, int y) {
		bool wallDown = false;
		TileData myTileData = tileArray [x, y];
		if (WallExist(x + 1, y) || WallExist(x - 1, y)) {
			if (WallExist(x, y + 1) || WallExist(x, y - 1)) {
				wallDown = true;
			}
		}

		// The search for an existing record runs only for tiles whose prison id is above zero.
		if (myTileData.prison > 0) {
			foreach (PrisonBroken pb in prisonsBroken) {
				if (pb.prisonID == myTileData.prison && pb.chunkID == myTileData.chunkID) {
					wallDown = true;
				}
			}
		}

		if (!wallDown) {
			PrisonBroken newPB = new PrisonBroken ();
			newPB.chunkID = myTileData.chunkID;
			newPB.prisonID = myTileData.prison;
			prisonsBroken.Add (newPB);

            // Every locked door with the same prison and starting chunk gets prisonWallDown set.
            // FreeFromPrison("Wall") runs only the first time a door is marked, and only when its
            // prisonObject is above zero. The cast assumes every object named "Door" is a Door.
            List<ObjectReal> orl = gc.objectRealList;
            for (int i = 0; i < orl.Count; i++) {
                ObjectReal obr = orl[i];
                if (obr.objectName == "Door") {
                    Door d = (Door)obr;
                    if (d.locked) {
                        if (d.prisonDoor == myTileData.prison && d.startingChunk == myTileData.chunkID) {
                            if (d.prisonObject > 0 && !d.prisonWallDown) {
                                d.FreeFromPrison("Wall");
                            }
                            d.prisonWallDown = true;
                        }
                    }
                }
            }
        }
	}

	/// <summary>
	/// Returns the tile under a world position, with posX and posY set to the final indices. In the
	/// fixed grid, (1.0, 2.0) gives (2.06, 3.63), which truncates to tile (2, 3).
	/// </summary>
	public TileData GetTileData(Vector3 pos) {
		int xPosition = (int)((pos.x + 0.32f) / 0.64f);
		int yPosition = (int)((pos.y + 0.32f) / 0.64f);

		TileData[,] myTileArray = tileArray;
		if (gc.streamingWorld) {
			if (pos.x < 0) {
				xPosition -= 1;
			}
			if (pos.y < 0) {
				yPosition -= 1;
			}
			myTileArray = GetTileArray (xPosition, yPosition);
			curStreamingTileArray = null;
			// A 160*160 = 25600-entry array is the size of the whole fixed grid. When GetTileArray
			// returns one, the controller's current streaming tile array is used instead. Any
			// exception there is swallowed, and the 160x160 array is kept.
			if (myTileArray.Length == 160 * 160) {
				try {
					myTileArray = gc.streamingWorldController.curStreamingTilemaps.streamingTileArray.tileArray;
				} catch {

				}
			}
			xPosition = CorrectTile (xPosition);
			yPosition = CorrectTile (yPosition);
		}



		// Clamping keeps indices within 0..159, so an off-map position returns an edge tile
		// instead of throwing; for example, -3 becomes 0 and 170 becomes 159.
		if (xPosition < 0) 
			xPosition = 0;
		else if (xPosition > 159) 
			xPosition = 159;
		
		if (yPosition < 0) 
			yPosition = 0;
		else if (yPosition > 159) 
			yPosition = 159;


		TileData ret = myTileArray [xPosition, yPosition];

		// posX and posY are written into the stored tile object itself, so they hold the indices
		// from the latest lookup.
		ret.posX = xPosition;
		ret.posY = yPosition;

		return ret;
	}

	/// <summary>
	/// Returns an entry of tempTileData stamped with its indices and chunk id. In the streaming
	/// world the indices are recomputed at 0.32 resolution before CorrectTile32: x = 1.0 gives 1.32
	/// / 0.32 = 4.125, truncated to 4. The fixed grid keeps the 0.64 tile indices, and no clamp is
	/// applied.
	/// </summary>
	public TileData GetTileData32(Vector3 pos) {
		int xPosition = (int)((pos.x + 0.32f) / 0.64f);
		int yPosition = (int)((pos.y + 0.32f) / 0.64f);

		TileData[,] myTileArray = tileArray;
		// chunkID stays 0 in the fixed grid or when curStreamingTileArray is null. It is read
		// before that field is cleared.
		int chunkID = 0;
		if (gc.streamingWorld) {
			if (pos.x < 0) {
				xPosition -= 1;
			}
			if (pos.y < 0) {
				yPosition -= 1;
			}
			myTileArray = GetTileArray (xPosition, yPosition);
			if (curStreamingTileArray != null) {
				chunkID = curStreamingTileArray.chunkID;
			}
			curStreamingTileArray = null;
			if (myTileArray.Length == 160 * 160) {
				try {
					myTileArray = gc.streamingWorldController.curStreamingTilemaps.streamingTileArray.tileArray;
				} catch {

				}
			}
			xPosition = (int)((pos.x + 0.32f) / 0.32f);
			yPosition = (int)((pos.y + 0.32f) / 0.32f);
			xPosition = CorrectTile32 (xPosition);
			yPosition = CorrectTile32 (yPosition);
		}

		TileData ret = tempTileData [xPosition, yPosition];

		ret.posX = xPosition;
		ret.posY = yPosition;
		ret.chunkID = chunkID;

		return ret;
	}

	/// <summary>
	/// Returns the tile under the agent and, as a side effect, sets myAgent.nearWater when that
	/// tile or any of its eight neighbours is water.
	/// </summary>
	public TileData GetTileDataAndNearWater(Agent myAgent, Vector2 agentPos) {
		int xPosition = (int)((agentPos.x + 0.32f) / 0.64f);
		int yPosition = (int)((agentPos.y + 0.32f) / 0.64f);

		TileData[,] myTileArray = tileArray;
		if (gc.streamingWorld) {
			if (agentPos.x < 0) {
				xPosition -= 1;
			}
			if (agentPos.y < 0) {
				yPosition -= 1;
			}
			myTileArray = GetTileArray (xPosition, yPosition);
			curStreamingTileArray = null;
			xPosition = CorrectTile (xPosition);
			yPosition = CorrectTile (yPosition);
		}
		TileData ret = null;
		// On level theme 0 or 1 with no lakes, no custom level, no custom chunks and no chunk
		// editing, water is not searched at all, and nearWater is forced to false.
		if ((gc.levelTheme == 0 || gc.levelTheme == 1) && !gc.loadLevel.hasLakes && !gc.customLevel && !gc.sessionDataBig.useCustomLevelChunks && !gc.wasLevelEditingChunk) {
			myAgent.nearWater = false;
			// posX and posY get the unclamped indices here, while GetTileData stores the clamped
			// ones.
			ret = myTileArray [Mathf.Clamp(xPosition, 0, 159), Mathf.Clamp(yPosition, 0, 159)];
			ret.posX = xPosition;
			ret.posY = yPosition;
		} else {
			// For indices 1..158 all eight neighbours are in range, so the 3x3 block is read
			// directly. On the border each read is clamped; at x = 0, for example, the x-1 reads
			// fall back to column 0.
			if (xPosition > 0 && xPosition < 159 && yPosition > 0 && yPosition < 159) {
				if (myTileArray [xPosition, yPosition].water || myTileArray [xPosition + 1, yPosition + 1].water || myTileArray [xPosition + 1, yPosition - 1].water || myTileArray [xPosition + 1, yPosition].water || myTileArray [xPosition - 1, yPosition + 1].water || myTileArray [xPosition - 1, yPosition - 1].water || myTileArray [xPosition - 1, yPosition].water || myTileArray [xPosition, yPosition + 1].water || myTileArray [xPosition, yPosition - 1].water) {
					myAgent.nearWater = true;
				} else {
					myAgent.nearWater = false;
				}
				ret = myTileArray [xPosition, yPosition];
				ret.posX = xPosition;
				ret.posY = yPosition;
			} else {
				if (myTileArray [Mathf.Clamp (xPosition, 0, 159), Mathf.Clamp (yPosition, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition + 1, 0, 159), Mathf.Clamp (yPosition + 1, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition + 1, 0, 159), Mathf.Clamp (yPosition - 1, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition + 1, 0, 159), Mathf.Clamp (yPosition, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition - 1, 0, 159), Mathf.Clamp (yPosition + 1, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition - 1, 0, 159), Mathf.Clamp (yPosition - 1, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition - 1, 0, 159), Mathf.Clamp (yPosition, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition, 0, 159), Mathf.Clamp (yPosition + 1, 0, 159)].water) {
					myAgent.nearWater = true;
				} else if (myTileArray [Mathf.Clamp (xPosition, 0, 159), Mathf.Clamp (yPosition - 1, 0, 159)].water) {
					myAgent.nearWater = true;
				} else {
					myAgent.nearWater = false;
				}
				ret = myTileArray [Mathf.Clamp (xPosition, 0, 159), Mathf.Clamp (yPosition, 0, 159)];
				ret.posX = xPosition;
				ret.posY = yPosition;
			}
		}

		return ret;
	}


	/// <summary>
	/// Integer-index form of GetTileData. In the streaming world it resolves the chunk array and
	/// corrects the indices, then it clamps to 0..159 and stamps posX and posY.
	/// </summary>
	public TileData GetTileDataInt(int xPosition, int yPosition) {
		TileData[,] myTileArray = tileArray;
		if (gc.streamingWorld) {
			myTileArray = GetTileArray (xPosition, yPosition);
			curStreamingTileArray = null;
			xPosition = CorrectTile (xPosition);
			yPosition = CorrectTile (yPosition);
		}
		if (xPosition < 0) 
			xPosition = 0;
		else if (xPosition > 159) 
			xPosition = 159;

		if (yPosition < 0) 
			yPosition = 0;
		else if (yPosition > 159) 
			yPosition = 159;

		TileData ret = myTileArray [xPosition, yPosition];
		ret.posX = xPosition;
		ret.posY = yPosition;

		return ret;
	}

	/// <summary>
	/// Zeroes penaltyDelta on every floor-penalty object within 10 units, measured in 2D with z
	/// ignored. Apply then updates the pathfinding graph inside that object's bounds.
	/// </summary>
	public void RefreshPenalties(Vector3 nearPosition) {
		foreach (GameObject floorPenalty in gc.floorPenaltiesList) {
			if (Vector2.Distance(nearPosition, floorPenalty.transform.position) < 10) {
				floorPenalty.GetComponent<GraphUpdateScene> ().penaltyDelta = 0;
				floorPenalty.GetComponent<GraphUpdateScene> ().Apply ();
			}
		}
	}

	/// <summary>
	/// Deactivates the lights that started in chunkID; with onlyIndoors, only those that IsIndoors
	/// reports as indoors. On a multiplayer server with a player agent, the call is also sent as an
	/// RPC and the chunk id is appended to lightsOffList, which accepts repeated ids.
	/// </summary>
	public void TurnOffLights(int chunkID, bool onlyIndoors) {
		for (int i = 0; i < gc.lightRealsList.Count; i++) {
			if (gc.lightRealsList [i].startingChunk == chunkID) {
				if (!onlyIndoors || gc.tileInfo.IsIndoors(gc.lightRealsList [i].tr.position)) {
					gc.lightRealsList [i].gameObject.SetActive (false);
				}
			}
		}
		if (gc.serverPlayer && gc.multiplayerMode && gc.playerAgent != null) {
			gc.playerAgent.objectMult.CallRpcTurnOffLights (chunkID, onlyIndoors);
			lightsOffList.Add (chunkID);
		}
	}

	/// <summary>
	/// This overload counts clear floors as indoors.
	/// </summary>
	public bool IsIndoors(Vector3 pos) {
		return IsIndoors (pos, true);
	}

	/// <summary>
	/// Level shape 2 counts everything as indoors. Otherwise a tile is indoors when floorMaterial3
	/// is outside the outdoor set (None, Canal, Pool, CityParkFloor, DirtFloor). It is also indoors
	/// when floorMaterial is not Canal, Pool, CityParkFloor or DirtFloor and the floor tilemap
	/// holds a tile above 0 there. ClearFloor alone depends on includeClearFloors.
	/// </summary>
	public bool IsIndoors(Vector3 pos, bool includeClearFloors) {
		
		if (gc.levelShape == 2) {
			return true;
		}


		int xPosition = (int)((pos.x + 0.32f) / 0.64f);
		int yPosition = (int)((pos.y + 0.32f) / 0.64f);

		TileData[,] myTileArray = tileArray;

		// This runs only once loading has completed. The shared tilemapFloors fields are
		// overwritten with the chosen chunk's maps, and GetEdgeMaps, given the raw indices,
		// supplies curMyTileArray. Any exception is swallowed, which leaves the array and indices
		// as they were when it was thrown; the clamp below then applies.
		if (gc.streamingWorld && gc.loadComplete) {
			try {
				if (pos.x < 0) {
					xPosition -= 1;
				}
				if (pos.y < 0) {
					yPosition -= 1;
				}
				TileData activeTileData = GetTileData(pos);



				StreamingTilemaps curST = gc.streamingWorldController.curStreamingTilemaps;
				if (curStreamingTileArray != null) {
					curST = curStreamingTileArray.streamingTileMaps;
				} else if (lastStreamingTileArray2 != null) {
					curST = lastStreamingTileArray2.streamingTileMaps;
				} else if (lastStreamingTileArray != null) {
					curST = lastStreamingTileArray.streamingTileMaps;
				}
				tilemapFloors = curST.tilemapFloors;
				tilemapFloors2 = curST.tilemapFloors2;
				tilemapFloors3 = curST.tilemapFloors3;
				tilemapFloors4 = curST.tilemapFloors4;

				GetEdgeMaps(xPosition, yPosition, curST, curST.streamingTileArray);

				myTileArray = curMyTileArray;

				xPosition = CorrectTile(xPosition);
				yPosition = CorrectTile(yPosition);

			} catch {

			}
		}


		if (xPosition < 0) 
			xPosition = 0;
		else if (xPosition > 159) 
			xPosition = 159;

		if (yPosition < 0) 
			yPosition = 0;
		else if (yPosition > 159) 
			yPosition = 159;

		floorMaterialType myMaterialType = myTileArray [xPosition, yPosition].floorMaterial;
		floorMaterialType myMaterialType2 = myTileArray [xPosition, yPosition].floorMaterial3;

		switch (myMaterialType2) {
		case floorMaterialType.None:
		case floorMaterialType.Canal:
		case floorMaterialType.Pool:
		case floorMaterialType.CityParkFloor:
		case floorMaterialType.DirtFloor:
			break;
		default:
			return true;
		}

		// Worked case: floorMaterial3 None, floorMaterial ClearFloor, and no tile on
		// tilemapFloors. IsIndoors(pos) then returns true, and IsIndoors(pos, false) returns
		// false.
		if (myMaterialType == floorMaterialType.Canal || myMaterialType == floorMaterialType.Pool || myMaterialType == floorMaterialType.CityParkFloor || myMaterialType == floorMaterialType.DirtFloor) {
			return false;
		} else {
			if (tilemapFloors.GetTile (xPosition, yPosition, 0) > 0) {
				return true;
			} else if (myMaterialType == floorMaterialType.ClearFloor) {
				if (includeClearFloors) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}
	}

	public GameObject IsOverlapping(Vector2 pos, string myTag) {
		return IsOverlapping (pos, myTag, 0);
	}
	/// <summary>
	/// Returns the first collider at pos, or within circleRadius when it is non-zero, that matches
	/// myTag. "Anything" matches walls, objects, sprites, danger, holes, conveyor belts, water and
	/// item images. "SafeToWalk" is the same without water, and "PossibleToWalk" is only walls,
	/// objects, sprites and holes. Any other string is compared as a single tag. Only as many
	/// colliders as hitsAlloc holds are seen.
	/// </summary>
	public GameObject IsOverlapping(Vector2 pos, string myTag, float circleRadius) {
		int cols = 0;
		if (circleRadius == 0) {
			cols = Physics2D.OverlapPointNonAlloc (pos, hitsAlloc);
		} else {
			cols = Physics2D.OverlapCircleNonAlloc (pos, circleRadius, hitsAlloc);
		}

		for (int i = 0; i < cols; i++) {
			Collider2D hit = hitsAlloc [i];
			if (myTag == "Anything") {
				if (hit.CompareTag ("Wall") || hit.CompareTag ("ObjectReal") || hit.CompareTag ("ObjectRealSprite") || hit.CompareTag ("Danger") || hit.CompareTag ("Hole") || hit.CompareTag ("ConveyorBelt") || hit.CompareTag ("Water") || hit.CompareTag ("ItemImage")) {
					return hit.gameObject;
				}
			} else if (myTag == "PossibleToWalk") {
				if (hit.CompareTag ("Wall") || hit.CompareTag ("ObjectReal") || hit.CompareTag ("ObjectRealSprite") || hit.CompareTag ("Hole")) {
					return hit.gameObject;
				}
			} else if (myTag == "SafeToWalk") {
				if (hit.CompareTag ("Wall") || hit.CompareTag ("ObjectReal") || hit.CompareTag ("ObjectRealSprite") || hit.CompareTag ("Danger") || hit.CompareTag ("Hole") || hit.CompareTag ("ConveyorBelt") || hit.CompareTag ("ItemImage")) {
					return hit.gameObject;
				}
			} else {
				if (hit.CompareTag (myTag)) {
					return hit.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Finds the first collider with myTag whose PlayfieldObject has objectName, or any name when
	/// objectName is "Any". The name comparison runs before the "Any" test, so a collider without
	/// PlayfieldObject throws and is skipped by the catch, even for "Any".
	/// </summary>
	public GameObject IsOverlappingObject(Vector2 pos, string myTag, string objectName) {
		int cols = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
		for (int i = 0; i < cols; i++) {
			Collider2D hit = hitsAlloc [i];
			if (hit.CompareTag (myTag)) {
				try {
					if (hit.GetComponent<PlayfieldObject> ().objectName == objectName || objectName == "Any") {
						return hit.gameObject;
					}
				} catch {

				}
			}
		}
		return null;
	}
	/// <summary>
	/// Same search through ObjectSprite.playFieldObject, but with no catch: a tagged collider
	/// lacking ObjectSprite throws to the caller.
	/// </summary>
	public GameObject IsOverlappingObjectSprite(Vector2 pos, string myTag, string objectName) {
		int cols = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
		for (int i = 0; i < cols; i++) {
			Collider2D hit = hitsAlloc [i];
			if (hit.CompareTag (myTag)) {
				if (hit.GetComponent<ObjectSprite> ().playFieldObject.objectName == objectName || objectName == "Any") {
					return hit.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Matches by GameObject name "MouseBox" rather than by tag. It returns the object behind that
	/// box, not the box itself.
	/// </summary>
	public GameObject IsOverlappingObjectMouseBox(Vector2 pos) {
		int cols = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
		for (int i = 0; i < cols; i++) {
			Collider2D hit = hitsAlloc [i];
			if (hit.name == "MouseBox") {
				return hit.GetComponent<ObjectMouseBox> ().objectReal.go;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first hit that is a Wall, or an ObjectReal whose objectName is Door or Window.
	/// </summary>
	public GameObject IsOverlappingBlocker(Vector2 pos) {
		int cols = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
		for (int i = 0; i < cols; i++) {
			Collider2D hit = hitsAlloc [i];
			if (hit.CompareTag ("Wall")) {
				return hit.gameObject;
			} else if (hit.CompareTag ("ObjectReal")) {
				string objName = hit.GetComponent<PlayfieldObject> ().objectName;
				if (objName == "Door" || objName == "Window") {
					return hit.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns true as soon as any collider at pos is a Wall, ObjectReal or Hole.
	/// </summary>
	public bool IsOverlappingBattlingAgent(Vector2 pos) {
		int cols = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
		for (int i = 0; i < cols; i++) {
			Collider2D hit = hitsAlloc [i];
			if (hit.CompareTag ("Wall")) {
				return true;
			} else if (hit.CompareTag ("ObjectReal")) {
				return true;
			} else if (hit.CompareTag ("Hole")) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Marks tiles as private property for chunkID, or for every chunk when chunkID is 0. It does
	/// this from owning agents that protect property and from locked doors. It also copies tile
	/// owners onto unowned objects and items.
	/// </summary>
	public void DeterminePrivateProperty(int chunkID) {

		List<GameObject> updateList = new List<GameObject> ();

		// In the fixed grid, levelSizeAxis 10 gives size 159, so the loops below visit x and y
		// 0..158. In the streaming world a chunk is 16 x 16.
		int size = loadLevel.levelSizeAxis * 16 - 1;

		TileData[,] myTileArray = tileArray;
		int subTiles = 1;

		int shape = 0;
		int chunkRotate = 0;
		StreamingTileArray matchingSTA = null;
		if (gc.streamingWorld) {
			size = 16;
			for (int i = 0; i < gc.streamingWorldController.tileArrays.Count; i++) {
				matchingSTA = gc.streamingWorldController.tileArrays [i];
				if (matchingSTA.chunkID == chunkID) {
					Chunk curChunk = matchingSTA.chunk;
					myTileArray = matchingSTA.tileArray;
					// Shape 5 (half circle) spans two tile arrays and shape 6 (quarter circle)
					// spans four, so subTiles sets how many arrays the loops walk; other shapes
					// use one.
					if (curChunk.shape == 5) {
						subTiles = 2;
					} else if (curChunk.shape == 6) {
						subTiles = 4;
					}
					shape = curChunk.shape;
					chunkRotate = curChunk.chunkRotate;
					break;
				}
			}
		}

		for (int z = 0; z < gc.agentList.Count; z++) {
			Agent myAgent = gc.agentList [z];

			if (myAgent.startingChunk == chunkID || chunkID == 0) {
				if (myAgent.oma.modProtectsProperty == 1) {
					if (myAgent.ownerID > 0) {
						// Per sub-array, a half circle uses the base array and then N (when
						// chunkRotate is 0) or E. A quarter circle walks base, E, N and NE. The
						// fixed grid keeps tileArray.
						for (int tileNum = 0; tileNum < subTiles; tileNum++) {
							if (gc.streamingWorld) {
								if (shape == 5) {
									//5 is half circle
									if (tileNum == 1) {
										if (chunkRotate == 0) {
											myTileArray = matchingSTA.tileArrayN.tileArray;
										} else {
											myTileArray = matchingSTA.tileArrayE.tileArray;
										}
									} else {
										myTileArray = matchingSTA.tileArray;
									}
								} else if (shape == 6) {
									//6 is quarter circle
									if (tileNum == 1) {
										myTileArray = matchingSTA.tileArrayE.tileArray;
									} else if (tileNum == 2) {
										myTileArray = matchingSTA.tileArrayN.tileArray;
									} else if (tileNum == 3) {
										myTileArray = matchingSTA.tileArrayNE.tileArray;
									} else {
										myTileArray = matchingSTA.tileArray;
									}
								} else {
									myTileArray = matchingSTA.tileArray;
								}
							}
							for (int x = 0; x < size; x++) {
								for (int y = 0; y < size; y++) {
									TileData td = null;
									td = myTileArray [x, y];

									// A tile owned by the agent's ownerID in its starting chunk
									// sets both private-property fields and gets overlay tile 0.
									// The floor penalty at the tile's position (x*0.64, y*0.64) is
									// zeroed and applied, and updateList keeps each penalty object
									// from being updated twice.
									if (td.owner == myAgent.ownerID && td.chunkID == myAgent.startingChunk) {
										td.privateProperty = myAgent.ownerID;
										td.privateProperty2 = myAgent.ownerID;
										tilemapOverlays.SetTile (x, y, 0, 0);
										Vector2 myPos = new Vector2 (x * 0.64f, y * 0.64f);
										if (IsOverlapping (myPos, "FloorPenalty")) { 
											GameObject obj = IsOverlapping (myPos, "FloorPenalty");
											if (!updateList.Contains (obj)) {
												obj.GetComponent<GraphUpdateScene> ().penaltyDelta = 0;
												obj.GetComponent<GraphUpdateScene> ().Apply ();
												updateList.Add (obj);
											} 
										}
									}
								}
							}
						}
					}
				}
			}
		}

		List<ObjectReal> orL = gc.objectRealList;
		for (int i = 0; i < orL.Count; i++) {
            ObjectReal obR = orL[i];
			if (obR != null) {
				if (obR.startingChunk == chunkID || chunkID == 0) {
					Vector3 myPos;
					// The probe point is offset from the object's position: 0.2 units down (0.16
					// when facing N), and moved 0.02 left for W or right for E.
					if (obR.direction == "W") {
						myPos = new Vector3 (obR.tr.position.x - 0.02f, obR.tr.position.y - 0.2f, obR.tr.position.z);
					} else if (obR.direction == "E") {
						myPos = new Vector3 (obR.tr.position.x + 0.02f, obR.tr.position.y - 0.2f, obR.tr.position.z);
					} else if (obR.direction == "N") {
						myPos = new Vector3 (obR.tr.position.x, obR.tr.position.y - 0.16f, obR.tr.position.z);
					} else {
						myPos = new Vector3 (obR.tr.position.x, obR.tr.position.y - 0.2f, obR.tr.position.z);
					}
					int xPos = (int)((myPos.x + 0.32f) / 0.64f);
					int yPos = (int)((myPos.y + 0.32f) / 0.64f);

					if (gc.streamingWorld) {
						if (myPos.x < 0) {
							xPos -= 1;
						}
						if (myPos.y < 0) {
							yPos -= 1;
						}
					}


					// In the streaming world GetTileData uses the object's own position, so the
					// offset and xPos/yPos only matter in the fixed grid.
					TileData td = null;
					if (!gc.streamingWorld) {
						td = tileArray [xPos, yPos];
					} else {
						td = GetTileData (obR.tr.position);
					}

					// An object takes the tile's owner only when it has none yet, and never in a
					// HomeBase level.
					if (td.owner > 0 && obR.owner == 0 && gc.levelType != "HomeBase") {
						obR.owner = td.owner;
					}

					// A locked door marks every tile owned by the door's owner in its starting
					// chunk. It sets only privateProperty, not privateProperty2.
					if (obR.objectName == "Door") {
						Door myDoor = (Door)obR;
						if (myDoor.locked) {
							for (int tileNum = 0; tileNum < subTiles; tileNum++) {
								if (gc.streamingWorld) {
									if (shape == 5) {
										//5 is half circle
										if (tileNum == 1) {
											if (chunkRotate == 0) {
												myTileArray = matchingSTA.tileArrayN.tileArray;
											} else {
												myTileArray = matchingSTA.tileArrayE.tileArray;
											}
										} else {
											myTileArray = matchingSTA.tileArray;
										}
									} else if (shape == 6) {
										//6 is quarter circle
										if (tileNum == 1) {
											myTileArray = matchingSTA.tileArrayE.tileArray;
										} else if (tileNum == 2) {
											myTileArray = matchingSTA.tileArrayN.tileArray;
										} else if (tileNum == 3) {
											myTileArray = matchingSTA.tileArrayNE.tileArray;
										} else {
											myTileArray = matchingSTA.tileArray;
										}
									} else {
										myTileArray = matchingSTA.tileArray;
									}

								}


								for (int x = 0; x < size; x++) {
									for (int y = 0; y < size; y++) {
										TileData td2 = myTileArray [x, y];
										if (td2.owner == myDoor.owner && td2.chunkID == myDoor.startingChunk) {
											td2.privateProperty = myDoor.owner;
											tilemapOverlays.SetTile (x, y, 0, 0);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// An item takes the tile owner as startingOwner only while it has none and its invItem
		// allows one. The tile is looked up from the item's own position, with no offset.
		List<Item> itL = gc.itemList;
		for (int i = 0; i < itL.Count; i++) {
			Item myItem = itL [i];
			if (myItem.startingChunk == chunkID || chunkID == 0) {
				Vector2 myPos = myItem.tr.position;
				int xPos = (int)((myPos.x + 0.32f) / 0.64f);
				int yPos = (int)((myPos.y + 0.32f) / 0.64f);

				if (gc.streamingWorld) {
					if (myPos.x < 0) {
						xPos -= 1;
					}
					if (myPos.y < 0) {
						yPos -= 1;
					}
				}

				TileData td = null;

				if (!gc.streamingWorld) {
					td = tileArray [xPos, yPos];
				} else {
					td = GetTileData (myItem.tr.position);
				}

				if (td.owner > 0 && myItem.startingOwner == 0 && myItem.invItem.canHaveStartingOwner) {
					myItem.startingOwner = td.owner;
				}
			}
		}

	}

}

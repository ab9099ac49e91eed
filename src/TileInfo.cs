/*
 * Reads and writes wall, floor and shadow tiles on a grid that, in streaming worlds, is split into
 * chunks with coordinates 0 to 15 per axis and up to eight neighbours. After loading, each query
 * or setter first picks a chunk (curStreamingTileArray, then lastStreamingTileArray2, then
 * lastStreamingTileArray, else the controller's current tilemaps). It then calls GetEdgeMaps,
 * which records in shared cur* fields which neighbour's tilemaps and tile array own the
 * coordinate, and the caller reads those fields straight after. Conveyor belt tiles are collected
 * once after loading and then animated through an eight-step frame counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TileInfo : MonoBehaviour
{
	/// <summary>
	/// Decides which chunk owns the raw coordinate (x, y): a value below 0 or above 15 on an axis
	/// means the neighbour on that side. Corners are tested first and set flag, so the later
	/// north/south pass is skipped. For the chosen side it stores the neighbour's wall tilemap
	/// (also into the tilemapWalls field), its wall-top map when asked, and then its tile array if
	/// one exists. If the neighbour's tilemaps are missing it returns early with curNoArray still
	/// true.
	/// </summary>
	public void GetEdgeMaps(int x, int y, StreamingTilemaps myStreamingTilemaps, StreamingTileArray myStreamingTileArray, bool setEdgeMapsWallTops = false)
	{
		// Defaults: when both coordinates are inside 0 to 15, every field below keeps pointing at
		// the caller's own chunk.
		curMyStreamingTileArray = myStreamingTileArray;
		curMyTileArray = myStreamingTileArray.tileArray;
		// The shadow array moves away from the own array only in the x == 0 case further down.
		curMyTileArrayShadowSpecial = myStreamingTileArray.tileArray;
		curMyTilemapWalls = myStreamingTileArray.streamingTileMaps.tilemapWalls;
		// Stays true only when a needed neighbour's tilemaps are missing; callers check it and
		// then report no tile.
		curNoArray = true;
		// Set by the four corner branches so the north/south pass below cannot override the
		// diagonal choice.
		bool flag = false;
		if (x < 0 && y < 0)
		{
			if (myStreamingTilemaps.hasTilemapsSW)
			{
				tilemapWalls = myStreamingTilemaps.tilemapsSW.tilemapWalls;
				curMyTilemapWalls = myStreamingTilemaps.tilemapsSW.tilemapWalls;
				if (setEdgeMapsWallTops)
				{
					edgeMapsWallTops = myStreamingTilemaps.tilemapsSW.tilemapWallTops;
				}
			}
			else
			{
				return;
			}
			// A neighbour can have tilemaps but no tile array; walls then come from the neighbour
			// while tile data still comes from the caller's array.
			if (myStreamingTileArray.hasTileArraySW)
			{
				curMyTileArray = myStreamingTileArray.tileArraySW.tileArray;
				curMyStreamingTileArray = myStreamingTileArray.tileArraySW;
			}
			flag = true;
		}
		else if (x < 0 && y > 15)
		{
			if (myStreamingTilemaps.hasTilemapsNW)
			{
				tilemapWalls = myStreamingTilemaps.tilemapsNW.tilemapWalls;
				curMyTilemapWalls = myStreamingTilemaps.tilemapsNW.tilemapWalls;
				if (setEdgeMapsWallTops)
				{
					edgeMapsWallTops = myStreamingTilemaps.tilemapsNW.tilemapWallTops;
				}
			}
			else
			{
				return;
			}
			if (myStreamingTileArray.hasTileArrayNW)
			{
				curMyTileArray = myStreamingTileArray.tileArrayNW.tileArray;
				curMyStreamingTileArray = myStreamingTileArray.tileArrayNW;
			}
			flag = true;
		}
		else if (x > 15 && y < 0)
		{
			if (myStreamingTilemaps.hasTilemapsSE)
			{
				tilemapWalls = myStreamingTilemaps.tilemapsSE.tilemapWalls;
				curMyTilemapWalls = myStreamingTilemaps.tilemapsSE.tilemapWalls;
				if (setEdgeMapsWallTops)
				{
					edgeMapsWallTops = myStreamingTilemaps.tilemapsSE.tilemapWallTops;
				}
			}
			else
			{
				return;
			}
			if (myStreamingTileArray.hasTileArraySE)
			{
				curMyTileArray = myStreamingTileArray.tileArraySE.tileArray;
				curMyStreamingTileArray = myStreamingTileArray.tileArraySE;
			}
			flag = true;
		}
		else if (x > 15 && y > 15)
		{
			if (myStreamingTilemaps.hasTilemapsNE)
			{
				tilemapWalls = myStreamingTilemaps.tilemapsNE.tilemapWalls;
				curMyTilemapWalls = myStreamingTilemaps.tilemapsNE.tilemapWalls;
				if (setEdgeMapsWallTops)
				{
					edgeMapsWallTops = myStreamingTilemaps.tilemapsNE.tilemapWallTops;
				}
			}
			else
			{
				return;
			}
			if (myStreamingTileArray.hasTileArrayNE)
			{
				curMyTileArray = myStreamingTileArray.tileArrayNE.tileArray;
				curMyStreamingTileArray = myStreamingTileArray.tileArrayNE;
			}
			flag = true;
		}
		else if (x < 0)
		{
			if (myStreamingTilemaps.hasTilemapsW)
			{
				tilemapWalls = myStreamingTilemaps.tilemapsW.tilemapWalls;
				curMyTilemapWalls = myStreamingTilemaps.tilemapsW.tilemapWalls;
				if (setEdgeMapsWallTops)
				{
					edgeMapsWallTops = myStreamingTilemaps.tilemapsW.tilemapWallTops;
				}
			}
			else
			{
				return;
			}
			if (myStreamingTileArray.hasTileArrayW)
			{
				curMyTileArray = myStreamingTileArray.tileArrayW.tileArray;
				curMyStreamingTileArray = myStreamingTileArray.tileArrayW;
			}
		}
		else if (x > 15)
		{
			if (myStreamingTilemaps.hasTilemapsE)
			{
				tilemapWalls = myStreamingTilemaps.tilemapsE.tilemapWalls;
				curMyTilemapWalls = myStreamingTilemaps.tilemapsE.tilemapWalls;
				if (setEdgeMapsWallTops)
				{
					edgeMapsWallTops = myStreamingTilemaps.tilemapsE.tilemapWallTops;
				}
			}
			else
			{
				return;
			}
			if (myStreamingTileArray.hasTileArrayE)
			{
				curMyTileArray = myStreamingTileArray.tileArrayE.tileArray;
				curMyStreamingTileArray = myStreamingTileArray.tileArrayE;
			}
		}
		else if (x == 0 && y > -1 && y < 16 && myStreamingTileArray.hasTileArrayW)
		{
			// Column 0 inside the chunk: only the shadow array moves to the west neighbour, and
			// ShadowOtherWall reads its left-hand tile from it, while walls and tile data stay
			// local.
			curMyTileArrayShadowSpecial = myStreamingTileArray.tileArrayW.tileArray;
		}
		// Handles edge-only y cases: for example, x = 5, y = 16 selects the north neighbour, while
		// x = -1, y = 16 was already handled as north-west.
		if (!flag)
		{
			if (y < 0)
			{
				if (myStreamingTilemaps.hasTilemapsS)
				{
					tilemapWalls = myStreamingTilemaps.tilemapsS.tilemapWalls;
					curMyTilemapWalls = myStreamingTilemaps.tilemapsS.tilemapWalls;
					if (setEdgeMapsWallTops)
					{
						edgeMapsWallTops = myStreamingTilemaps.tilemapsS.tilemapWallTops;
					}
				}
				else
				{
					return;
				}
				if (myStreamingTileArray.hasTileArrayS)
				{
					curMyTileArray = myStreamingTileArray.tileArrayS.tileArray;
					curMyStreamingTileArray = myStreamingTileArray.tileArrayS;
				}
			}
			else if (y > 15)
			{
				if (myStreamingTilemaps.hasTilemapsN)
				{
					tilemapWalls = myStreamingTilemaps.tilemapsN.tilemapWalls;
					curMyTilemapWalls = myStreamingTilemaps.tilemapsN.tilemapWalls;
					if (setEdgeMapsWallTops)
					{
						edgeMapsWallTops = myStreamingTilemaps.tilemapsN.tilemapWallTops;
					}
				}
				else
				{
					return;
				}
				if (myStreamingTileArray.hasTileArrayN)
				{
					curMyTileArray = myStreamingTileArray.tileArrayN.tileArray;
					curMyStreamingTileArray = myStreamingTileArray.tileArrayN;
				}
			}
		}
		curNoArray = false;
	}

	/// <summary>
	/// Judges by tile data alone: any wall material other than None counts, and no tilemap is
	/// consulted.
	/// </summary>
	public bool WallExist(TileData myTileData)
	{
		if (myTileData.wallMaterial == wallMaterialType.None)
		{
			return false;
		}
		return true;
	}

	public bool WallExist(int x, int y)
	{
		return WallExist(x, y, tileExistType.None);
	}

	/// <summary>
	/// Answers a wall question about (x, y), comparing it with the tile at origX, origY in
	/// myTileArrayOrig. None asks whether a wall tile is placed, meaning its layer-0 id is not -1.
	/// SameType also needs the same wall material. Shadow also counts doors and windows.
	/// ShadowOtherWall needs a placed wall of a different material with no door or window on it or
	/// to its left. Any other type, and any exception in these checks, gives false.
	/// </summary>
	public bool WallExist(int x, int y, tileExistType type)
	{
		int tileX = x;
		int tileY = y;
		TileData[,] tiles = tileArray;
		TileData[,] shadowTiles = tileArray;
		tk2dTileMap tk2dTileMap = tilemapWalls;
		// Outside streaming, or before loading completes, the local arrays and raw coordinates are
		// used.
		if (gc.streamingWorld && gc.loadComplete)
		{
			// Exceptions here are swallowed, and the checks below then run with whatever had been
			// assigned up to that point.
			try
			{
				// With fewerWallExistStreamChecks set, the chunk is not resolved again: the cur*
				// fields from the previous GetEdgeMaps call are reused, and x, y are used
				// unconverted.
				if (!fewerWallExistStreamChecks)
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
					tk2dTileMap = streamingTilemaps.tilemapWalls;
					tileX = CorrectTile(x);
					tileY = CorrectTile(y);
					// GetEdgeMaps gets the raw x, y so it can see out-of-chunk values, while the
					// converted tileX, tileY index the chosen chunk.
					GetEdgeMaps(x, y, streamingTilemaps, streamingTileArray);
					// The owning neighbour's tilemaps do not exist, so no wall is reported.
					if (curNoArray)
					{
						return false;
					}
				}
				tiles = curMyTileArray;
				shadowTiles = curMyTileArrayShadowSpecial;
				tk2dTileMap = curMyTilemapWalls;
				// In streaming mode the comparison array is set once and then kept; the
				// non-streaming branch resets it on every call.
				if (myTileArrayOrig == null)
				{
					myTileArrayOrig = tileArray;
				}
			}
			catch
			{
			}
		}
		else
		{
			myTileArrayOrig = tileArray;
		}
		if (type == tileExistType.None)
		{
			if (tk2dTileMap.GetTile(tileX, tileY, 0) != -1)
			{
				return true;
			}
			return false;
		}
		if (type == tileExistType.SameType)
		{
			try
			{
				// Both conditions index arrays. An out-of-range index lands in the catch, which
				// logs and lets the method fall through to the final false.
				if (tk2dTileMap.GetTile(tileX, tileY, 0) != -1 && tiles[tileX, tileY].wallMaterial == myTileArrayOrig[origX, origY].wallMaterial)
				{
					return true;
				}
				return false;
			}
			catch
			{
				Debug.LogError("Streaming ERR WallExist 1: " + x + ", " + y + " - " + tileX + ", " + tileY + " - " + origX + ", " + origY + " - " + lastStreamingTileArray2.chunkID);
			}
		}
		if (type == tileExistType.Shadow)
		{
			try
			{
				if (tk2dTileMap.GetTile(tileX, tileY, 0) != -1)
				{
					return true;
				}
				// With no placed wall tile, doors and windows in the tile data still count as
				// shadow casters.
				TileData tile = tiles[tileX, tileY];
				if (tile.wallMaterial == wallMaterialType.Door || tile.wallMaterial == wallMaterialType.Window)
				{
					return true;
				}
				return false;
			}
			catch
			{
				Debug.LogError("Streaming ERR WallExist 2: " + x + ", " + y + " - " + tileX + ", " + tileY + " - " + origX + ", " + origY);
			}
		}
		if (type == tileExistType.ShadowOtherWall)
		{
			try
			{
				TileData tile = tiles[tileX, tileY];
				if (tile.wallMaterial == wallMaterialType.Door || tile.wallMaterial == wallMaterialType.Window)
				{
					return false;
				}
				// The tile one column to the left comes from shadowTiles, which GetEdgeMaps points
				// at the west neighbour when raw x is 0 and that neighbour has a tile array.
				TileData leftTile = shadowTiles[tileX - 1, tileY];
				if (leftTile.wallMaterial == wallMaterialType.Door || leftTile.wallMaterial == wallMaterialType.Window)
				{
					return false;
				}
				// A placed wall whose material differs from the origin's returns true. A matching
				// material returns false, as do the door and window cases above.
				if (tk2dTileMap.GetTile(tileX, tileY, 0) != -1 && tile.wallMaterial != myTileArrayOrig[origX, origY].wallMaterial)
				{
					return true;
				}
				return false;
			}
			catch
			{
			}
		}
		return false;
	}

	public bool FloorExist(int x, int y)
	{
		return FloorExist(x, y, tileExistType.None, 0);
	}

	/// <summary>
	/// Presence check on the given layer; only layers 0, 3 and 4 can ever return true.
	/// </summary>
	public bool FloorExist(int x, int y, int layerNum)
	{
		return FloorExist(x, y, tileExistType.None, layerNum);
	}

	/// <summary>
	/// Answers whether a floor tile is placed at (x, y) on layer 0, 3 or 4. With SameType it also
	/// asks whether that layer's material matches the origin tile at origX, origY, and layer 4 also
	/// requires the same direction. Any other layer number returns false. Unlike WallExist, the
	/// chunk is resolved on every streaming call and myTileArrayOrig is reset each time.
	/// </summary>
	public bool FloorExist(int x, int y, tileExistType type, int layerNum)
	{
		int num = x;
		int num2 = y;
		TileData[,] array = tileArray;
		// Non-streaming calls compare against the local array.
		myTileArrayOrig = tileArray;
		if (gc.streamingWorld && gc.loadComplete)
		{
			try
			{
				StreamingTilemaps streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
				if (curStreamingTileArray != null)
				{
					streamingTilemaps = curStreamingTileArray.streamingTileMaps;
				}
				else if (lastStreamingTileArray2 != null)
				{
					streamingTilemaps = lastStreamingTileArray2.streamingTileMaps;
				}
				else if (lastStreamingTileArray != null)
				{
					streamingTilemaps = lastStreamingTileArray.streamingTileMaps;
				}
				// These floor fields keep their values after the call returns, so SetConveyorBelt
				// later draws on whatever tilemapFloors3 was last set to.
				tilemapFloors = streamingTilemaps.tilemapFloors;
				tilemapFloors2 = streamingTilemaps.tilemapFloors2;
				tilemapFloors3 = streamingTilemaps.tilemapFloors3;
				tilemapFloors4 = streamingTilemaps.tilemapFloors4;
				// The origin comes from the resolved chunk, not from the neighbour that owns (x,
				// y).
				myTileArrayOrig = streamingTilemaps.streamingTileArray.tileArray;
				num = CorrectTile(x);
				num2 = CorrectTile(y);
				GetEdgeMaps(x, y, streamingTilemaps, streamingTilemaps.streamingTileArray);
				if (curNoArray)
				{
					return false;
				}
				// curMyStreamingTileArray is the neighbour only when that neighbour has a tile
				// array; otherwise these fields stay on the resolved chunk's maps.
				tilemapFloors = curMyStreamingTileArray.streamingTileMaps.tilemapFloors;
				tilemapFloors2 = curMyStreamingTileArray.streamingTileMaps.tilemapFloors2;
				tilemapFloors3 = curMyStreamingTileArray.streamingTileMaps.tilemapFloors3;
				tilemapFloors4 = curMyStreamingTileArray.streamingTileMaps.tilemapFloors4;
				array = curMyTileArray;
			}
			catch
			{
			}
		}
		if (layerNum == 0)
		{
			// A SameType query that fails here returns false at once rather than falling through
			// to the plain presence test.
			if (type == tileExistType.SameType && tilemapFloors.GetTile(num, num2, 0) != -1 && array[num, num2].floorMaterial == myTileArrayOrig[origX, origY].floorMaterial)
			{
				return true;
			}
			if (type == tileExistType.SameType)
			{
				return false;
			}
			if (tilemapFloors.GetTile(num, num2, 0) != -1)
			{
				return true;
			}
			return false;
		}
		if (layerNum == 3)
		{
			if (type == tileExistType.SameType && tilemapFloors3.GetTile(num, num2, 0) != -1 && array[num, num2].floorMaterial3 == myTileArrayOrig[origX, origY].floorMaterial3)
			{
				return true;
			}
			if (type == tileExistType.SameType)
			{
				return false;
			}
			if (tilemapFloors3.GetTile(num, num2, 0) != -1)
			{
				return true;
			}
			return false;
		}
		if (layerNum == 4)
		{
			// Both arrays are indexed before the type is checked, so a bad index throws here even
			// for a plain presence query.
			TileData tileData = array[num, num2];
			TileData tileData2 = myTileArrayOrig[origX, origY];
			if (type == tileExistType.SameType && tilemapFloors4.GetTile(num, num2, 0) != -1 && tileData.floorMaterial4 == tileData2.floorMaterial4 && tileData.direction == tileData2.direction)
			{
				return true;
			}
			if (type == tileExistType.SameType)
			{
				return false;
			}
			if (tilemapFloors4.GetTile(num, num2, 0) != -1)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Places wall tile id tileNum at (x, y) and records tileNum in the tile's
	/// wallTileBeforeOffset. Ids up to 3 are shifted by the tile's wallMaterialOffset, and id 1
	/// also gets a random variant. Ids above 3 become tileNum + 4 with no material offset, so 5
	/// becomes 9.
	/// </summary>
	public void setWall(int x, int y, int tileNum)
	{
		int tileX = x;
		int tileY = y;
		// Read with raw coordinates before any streaming conversion; the streaming branch reads it
		// again from the owning chunk's array.
		TileData tile = tileArray[x, y];
		TileData[,] tiles = tileArray;
		tk2dTileMap tk2dTileMap = tilemapWalls;
		if (gc.streamingWorld && gc.loadComplete)
		{
			StreamingTilemaps streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
			if (curStreamingTileArray != null)
			{
				streamingTilemaps = curStreamingTileArray.streamingTileMaps;
			}
			else if (lastStreamingTileArray2 != null)
			{
				streamingTilemaps = lastStreamingTileArray2.streamingTileMaps;
			}
			else if (lastStreamingTileArray != null)
			{
				streamingTilemaps = lastStreamingTileArray.streamingTileMaps;
			}
			tk2dTileMap = streamingTilemaps.tilemapWalls;
			tileX = CorrectTile(x);
			tileY = CorrectTile(y);
			GetEdgeMaps(x, y, streamingTilemaps, streamingTilemaps.streamingTileArray, true);
			tiles = curMyTileArray;
			tile = tiles[tileX, tileY];
		}
		if (tileNum == 1)
		{
			if (gc.streamingWorld)
			{
				// Outside streaming the variant comes from int.Parse of gc.rnd.RandomSelect, which
				// throws unless that call returns an integer string.
				tk2dTileMap.SetTile(tileX, tileY, 0, tileNum + tile.wallMaterialOffset + gc.Choose(0, 3, 4, 5, 6));
			}
			else
			{
				tk2dTileMap.SetTile(tileX, tileY, 0, tileNum + tile.wallMaterialOffset + int.Parse(gc.rnd.RandomSelect("WallTiles", "RandomFloorsWalls")));
			}
		}
		else if (tileNum > 3)
		{
			tk2dTileMap.SetTile(tileX, tileY, 0, tileNum + 4);
		}
		else
		{
			tk2dTileMap.SetTile(tileX, tileY, 0, tileNum + tile.wallMaterialOffset);
		}
		// The previous id is read before it is overwritten at the end. If it is one of the listed
		// ids, setWallTopSameY is called with -1 for the same raw x, y.
		int wallTileBeforeOffset = tiles[tileX, tileY].wallTileBeforeOffset;
		if (wallTileBeforeOffset == 13 || wallTileBeforeOffset == 14 || wallTileBeforeOffset == 15 || wallTileBeforeOffset == 22 || wallTileBeforeOffset == 23 || wallTileBeforeOffset == 26 || wallTileBeforeOffset == 27)
		{
			setWallTopSameY(x, y, -1);
		}
		tile.wallTileBeforeOffset = tileNum;
	}

	/// <summary>
	/// Places floor tile id tileNum on layer 0, 3 or 4 and stores tileNum in that layer's
	/// floorTileBeforeOffset field; other layers change no tilemap. The tile's flags pick a branch
	/// in a fixed order: hole, water, ice that is not an ice rink, conveyor belt, then plain floor.
	/// A tile marked both hole and water therefore follows the hole rules. Each branch adds the
	/// layer's material offset, and most also add a random variant for one particular id.
	/// </summary>
	public void setFloor(int x, int y, int tileNum, int layerNum)
	{
		int tileX = x;
		int tileY = y;
		TileData[,] array = tileArray;
		if (gc.streamingWorld && gc.loadComplete)
		{
			StreamingTilemaps streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
			if (curStreamingTileArray != null)
			{
				streamingTilemaps = curStreamingTileArray.streamingTileMaps;
			}
			else if (lastStreamingTileArray2 != null)
			{
				streamingTilemaps = lastStreamingTileArray2.streamingTileMaps;
			}
			else if (lastStreamingTileArray != null)
			{
				streamingTilemaps = lastStreamingTileArray.streamingTileMaps;
			}
			tilemapFloors = streamingTilemaps.tilemapFloors;
			tilemapFloors2 = streamingTilemaps.tilemapFloors2;
			tilemapFloors3 = streamingTilemaps.tilemapFloors3;
			tilemapFloors4 = streamingTilemaps.tilemapFloors4;
			tileX = CorrectTile(x);
			tileY = CorrectTile(y);
			GetEdgeMaps(x, y, streamingTilemaps, streamingTilemaps.streamingTileArray, true);
			array = curMyTileArray;
			// While the player builds floors, each chunk it touches is queued once for
			// end-of-frame setup; the Contains check keeps duplicates out.
			if (playerBuildingFloor && !endOfFrameSetupFloorTilemaps.Contains(streamingTilemaps))
			{
				endOfFrameSetupFloorTilemaps.Add(streamingTilemaps);
			}
		}
		if (layerNum == 0)
		{
			TileData tileData = array[x, y];
			if (tileData.hole)
			{
				if (tileNum == 2)
				{
					if (gc.streamingWorld)
					{
						// Hole variants come from gc.Choose or the HoleTiles entry, and conveyor
						// belts below use the same source.
						tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset + gc.Choose(0, 14, 15, 16, 17));
					}
					else
					{
						tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset);
				}
			}
			else if (tileData.water)
			{
				if (tileNum == 1)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors.SetTile(tileX, tileY, 0, tileNum + array[x, y].floorMaterialOffset + gc.Choose(0, 15, 16, 17, 18));
					}
					else
					{
						tilemapFloors.SetTile(tileX, tileY, 0, tileNum + array[x, y].floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset);
				}
			}
			else if (tileData.ice && tileData.floorMaterial != floorMaterialType.IceRink)
			{
				// Ice on layer 0 never gets a variant, and an IceRink floor skips this branch and
				// is drawn as a plain floor.
				tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset);
			}
			else if (tileData.conveyorBelt)
			{
				if (tileNum == 2)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset + gc.Choose(0, 14, 15, 16, 17));
					}
					else
					{
						tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset);
				}
			}
			else if (tileNum == 1)
			{
				if (gc.streamingWorld)
				{
					tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset + gc.Choose(0, 15, 16, 17, 18));
				}
				else
				{
					tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
				}
			}
			else
			{
				tilemapFloors.SetTile(tileX, tileY, 0, tileNum + tileData.floorMaterialOffset);
			}
			// The stored id carries neither the material offset nor the variant.
			tileData.floorTileBeforeOffset = tileNum;
		}
		if (layerNum == 3)
		{
			TileData tileData2 = array[x, y];
			if (tileData2.hole)
			{
				if (tileNum == 2)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3 + gc.Choose(0, 14, 15, 16, 17));
					}
					else
					{
						tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3);
				}
			}
			else if (array[x, y].water)
			{
				// Water on layer 3 gets no variant.
				tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3);
			}
			else if (tileData2.ice && tileData2.floorMaterial3 != floorMaterialType.IceRink)
			{
				// On layer 3 it is ice, not water, whose id 1 gets a FloorTiles variant.
				if (tileNum == 1)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + array[x, y].floorMaterialOffset3 + gc.Choose(0, 15, 16, 17, 18));
					}
					else
					{
						tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + array[x, y].floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3);
				}
			}
			else if (array[x, y].conveyorBelt)
			{
				if (tileNum == 2)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3 + gc.Choose(0, 14, 15, 16, 17));
					}
					else
					{
						tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3);
				}
			}
			else if (tileNum == 1)
			{
				if (gc.streamingWorld)
				{
					tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3 + gc.Choose(0, 15, 16, 17, 18));
				}
				else
				{
					tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
				}
			}
			else
			{
				tilemapFloors3.SetTile(tileX, tileY, 0, tileNum + tileData2.floorMaterialOffset3);
			}
			tileData2.floorTileBeforeOffset3 = tileNum;
		}
		if (layerNum == 4)
		{
			TileData tileData3 = array[x, y];
			if (tileData3.hole)
			{
				if (tileNum == 2)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + gc.Choose(0, 14, 15, 16, 17));
					}
					else
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4);
				}
			}
			else if (tileData3.water)
			{
				// Pool water on layer 4 randomises id 1 like a plain floor, while other water
				// randomises id 15 from WaterTiles.
				if (tileData3.floorMaterial4 == floorMaterialType.Pool)
				{
					if (tileNum == 1)
					{
						if (gc.streamingWorld)
						{
							tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + array[x, y].floorMaterialOffset4 + gc.Choose(0, 15, 16, 17, 18));
						}
						else
						{
							tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + array[x, y].floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
						}
					}
					else
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4);
					}
				}
				else if (tileNum == 15)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + gc.Choose(0, 1, 2, 3, 4));
					}
					else
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("WaterTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4);
				}
			}
			else if (tileData3.ice && tileData3.floorMaterial4 != floorMaterialType.IceRink)
			{
				// Ice on layer 4 also randomises id 15, drawing from IceTiles when not streaming.
				if (tileNum == 15)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + gc.Choose(0, 1, 2, 3, 4));
					}
					else
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("IceTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4);
				}
			}
			else if (tileData3.conveyorBelt)
			{
				if (tileNum == 2)
				{
					if (gc.streamingWorld)
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + gc.Choose(0, 14, 15, 16, 17));
					}
					else
					{
						tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
					}
				}
				else
				{
					tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4);
				}
			}
			else if (tileNum == 1)
			{
				if (gc.streamingWorld)
				{
					tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + gc.Choose(0, 15, 16, 17, 18));
				}
				else
				{
					tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4 + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
				}
			}
			else
			{
				tilemapFloors4.SetTile(tileX, tileY, 0, tileNum + tileData3.floorMaterialOffset4);
			}
			tileData3.floorTileBeforeOffset4 = tileNum;
		}
	}

	/// <summary>
	/// Coroutine that waits one frame at a time until loading completes. It then scans the tile
	/// array and adds an entry, with posX and posY set, to conveyorBeltList for each conveyor belt
	/// tile. The bound is levelSizeAxis * 16 - 1 with a strict comparison, so for levelSizeAxis 4
	/// it visits indices 0 to 62 on each axis. Running it again appends the same tiles again.
	/// </summary>
	private IEnumerator StartConveyorBelts()
	{
		int tilesLength = loadLevel.levelSizeAxis * 16 - 1;
		while (!gc.loadComplete)
		{
			yield return null;
		}
		for (int tilesX = 0; tilesX < tilesLength; tilesX++)
		{
			for (int tilesY = 0; tilesY < tilesLength; tilesY++)
			{
				TileData tileData = tileArray[tilesX, tilesY];
				if (tileData.conveyorBelt)
				{
					TileData tileDataCopy = tileData;
					tileDataCopy.posX = tilesX;
					tileDataCopy.posY = tilesY;
					conveyorBeltList.Add(tileDataCopy);
				}
			}
		}
	}

	/// <summary>
	/// Moves every listed belt one animation step on layer 3. conveyorBeltPosition runs from 0 to
	/// 7, so north counts ids 608 up to 615 and south counts the same ids downward. West counts 616
	/// up to 623 and east counts downward. Any other direction string leaves its tile unchanged.
	/// </summary>
	public void SetConveyorBelt()
	{
		int index = 0;
		int count = conveyorBeltList.Count;
		while (index < count)
		{
			int posX = conveyorBeltList[index].posX;
			int posY = conveyorBeltList[index].posY;
			switch (conveyorBeltList[index].direction)
			{
			case "N":
				tilemapFloors3.SetTile(posX, posY, 0, 608 + conveyorBeltPosition);
				break;
			case "S":
				tilemapFloors3.SetTile(posX, posY, 0, 615 - conveyorBeltPosition);
				break;
			case "E":
				tilemapFloors3.SetTile(posX, posY, 0, 623 - conveyorBeltPosition);
				break;
			case "W":
				tilemapFloors3.SetTile(posX, posY, 0, 616 + conveyorBeltPosition);
				break;
			}
			index++;
		}
		// Build runs once after all SetTile calls rather than once per tile.
		tilemapFloors3.Build();
		conveyorBeltPosition++;
		// Wraps after 7: the step after 7 makes it 8, which is reset to 0.
		if (conveyorBeltPosition >= 8)
		{
			conveyorBeltPosition = 0;
		}
	}

	/// <summary>
	/// Sets shadow tile tileNum at (x, y), using the coordinates directly outside streaming. In
	/// streaming worlds CorrectTile2 is applied and both axes are shifted by one. A value of 0 or
	/// 17 on an axis then moves the write to the neighbour on that side, for example x = 17, y = 5
	/// becomes x = 1 on the east neighbour. If that neighbour is missing, tileNum becomes -1 and -1
	/// is written at the unmoved position.
	/// </summary>
	public void setShadow(int x, int y, int tileNum)
	{
		tk2dTileMap tk2dTileMap = tilemapShadows;
		if (gc.streamingWorld && gc.loadComplete)
		{
			StreamingTilemaps streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
			tk2dTileMap = gc.streamingWorldController.curStreamingTilemaps.tilemapShadows;
			if (curStreamingTileArray != null)
			{
				streamingTilemaps = curStreamingTileArray.streamingTileMaps;
				tk2dTileMap = curStreamingTileArray.streamingTileMaps.tilemapShadows;
			}
			else if (lastStreamingTileArray2 != null)
			{
				streamingTilemaps = lastStreamingTileArray2.streamingTileMaps;
				tk2dTileMap = lastStreamingTileArray2.streamingTileMaps.tilemapShadows;
			}
			else if (lastStreamingTileArray != null)
			{
				streamingTilemaps = lastStreamingTileArray.streamingTileMaps;
				tk2dTileMap = lastStreamingTileArray.streamingTileMaps.tilemapShadows;
			}
			x = CorrectTile2(x);
			y = CorrectTile2(y);
			x++;
			y++;
			// Corners are tested before single edges; for example, x = 0, y = 0 moves to cell (16,
			// 16) of the south-west neighbour.
			if (x == 17 && y == 17)
			{
				if (streamingTilemaps.hasTilemapsNE)
				{
					x = 1;
					y = 1;
					streamingTilemaps = streamingTilemaps.tilemapsNE;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
			else if (x == 0 && y == 0)
			{
				if (streamingTilemaps.hasTilemapsSW)
				{
					x = 16;
					y = 16;
					streamingTilemaps = streamingTilemaps.tilemapsSW;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
			else if (x == 17 && y == 0)
			{
				if (streamingTilemaps.hasTilemapsSE)
				{
					x = 1;
					y = 16;
					streamingTilemaps = streamingTilemaps.tilemapsSE;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
			else if (x == 0 && y == 17)
			{
				if (streamingTilemaps.hasTilemapsNW)
				{
					x = 16;
					y = 1;
					streamingTilemaps = streamingTilemaps.tilemapsNW;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
			else if (x == 17)
			{
				if (streamingTilemaps.hasTilemapsE)
				{
					x = 1;
					streamingTilemaps = streamingTilemaps.tilemapsE;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
			else if (x == 0)
			{
				if (streamingTilemaps.hasTilemapsW)
				{
					x = 16;
					streamingTilemaps = streamingTilemaps.tilemapsW;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
			else if (y == 17)
			{
				if (streamingTilemaps.hasTilemapsN)
				{
					y = 1;
					streamingTilemaps = streamingTilemaps.tilemapsN;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
			else if (y == 0)
			{
				if (streamingTilemaps.hasTilemapsS)
				{
					y = 16;
					streamingTilemaps = streamingTilemaps.tilemapsS;
					tk2dTileMap = streamingTilemaps.tilemapShadows;
				}
				else
				{
					tileNum = -1;
				}
			}
		}
		// Runs in both modes; when a neighbour was missing, this clears the edge cell of the
		// current shadow map.
		tk2dTileMap.SetTile(x, y, 0, tileNum);
	}
}

/*
 * Groups the tk2d tilemap layers of one streamed chunk (walls, wall tops, four floor layers,
 * liquid, shadows) with the GameObjects streamed in alongside them. It mirrors StreamingTileArray:
 * the same eight neighbour links and flags, the same chunk placement fields, and a link back to
 * its paired tile array. It has no methods or reset logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class StreamingTilemaps
{
	public tk2dTileMap tilemapWalls;

	public tk2dTileMap tilemapWallTops;

	public tk2dTileMap tilemapFloors;

	public tk2dTileMap tilemapFloors2;

	public tk2dTileMap tilemapFloors3;

	public tk2dTileMap tilemapFloors4;

	public tk2dTileMap tilemapLiquid;

	public tk2dTileMap tilemapShadows;

	/// <summary>
	/// Starts as an empty list for each new instance.
	/// </summary>
	public List<GameObject> tilemapStreamingObjects = new List<GameObject>();

	public StreamingTilemaps tilemapsN;

	public StreamingTilemaps tilemapsS;

	public StreamingTilemaps tilemapsE;

	public StreamingTilemaps tilemapsW;

	public StreamingTilemaps tilemapsNE;

	public StreamingTilemaps tilemapsNW;

	public StreamingTilemaps tilemapsSE;

	public StreamingTilemaps tilemapsSW;

	public bool hasTilemapsN;

	public bool hasTilemapsS;

	public bool hasTilemapsE;

	public bool hasTilemapsW;

	public bool hasTilemapsNE;

	public bool hasTilemapsNW;

	public bool hasTilemapsSE;

	public bool hasTilemapsSW;

	public StreamingTileArray streamingTileArray;

	public Chunk chunk;

	public int chunkID;

	public int chunkShape;

	public int chunkDirX;

	public int chunkDirY;

	public int chunkRotate;

	public Vector2 pos;

	public Vector2 worldChunkPos;
}

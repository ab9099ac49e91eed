/*
 * Holds one chunk's TileData grid with its placement values (id, shape, direction, rotation,
 * positions), links to up to eight neighbouring tile arrays, and the paired StreamingTilemaps.
 * RevertAllVars returns everything except tileArray to defaults.
 */
using UnityEngine;

public class StreamingTileArray
{
	public TileData[,] tileArray;

	public Chunk chunk;

	public int chunkID;

	public int chunkShape;

	public int chunkDirX;

	public int chunkDirY;

	public int chunkRotate;

	public Vector2 pos;

	public Vector2 worldChunkPos;

	/// <summary>
	/// Neighbour links cover the eight compass directions, and each has its own hasTileArray flag
	/// below; RevertAllVars clears the link and its flag together.
	/// </summary>
	public StreamingTileArray tileArrayN;

	public StreamingTileArray tileArrayS;

	public StreamingTileArray tileArrayE;

	public StreamingTileArray tileArrayW;

	public StreamingTileArray tileArrayNE;

	public StreamingTileArray tileArrayNW;

	public StreamingTileArray tileArraySE;

	public StreamingTileArray tileArraySW;

	public bool hasTileArrayN;

	public bool hasTileArrayS;

	public bool hasTileArrayE;

	public bool hasTileArrayW;

	public bool hasTileArrayNE;

	public bool hasTileArrayNW;

	public bool hasTileArraySE;

	public bool hasTileArraySW;

	public StreamingTilemaps streamingTileMaps;

	/// <summary>
	/// Leaves tileArray untouched, so the grid's contents survive a reset. Every other reference
	/// becomes null, every number zero and every flag false.
	/// </summary>
	public void RevertAllVars()
	{
		chunk = null;
		chunkID = 0;
		chunkShape = 0;
		chunkDirX = 0;
		chunkDirY = 0;
		chunkRotate = 0;
		pos = Vector2.zero;
		worldChunkPos = Vector2.zero;
		tileArrayN = null;
		tileArrayS = null;
		tileArrayE = null;
		tileArrayW = null;
		tileArrayNE = null;
		tileArrayNW = null;
		tileArraySE = null;
		tileArraySW = null;
		hasTileArrayN = false;
		hasTileArrayS = false;
		hasTileArrayE = false;
		hasTileArrayW = false;
		hasTileArrayNE = false;
		hasTileArrayNW = false;
		hasTileArraySE = false;
		hasTileArraySW = false;
		streamingTileMaps = null;
	}
}

/*
 * Serializable description of one map grid chunk: its position, per-side exit, blocked and door
 * flags, identity, sector and content strings. special and functionType start empty rather than
 * null.
 */
using System;

[Serializable]
public class MapChunk
{
	public int posX;

	public int posY;

	public bool filled;

	public bool exitN;

	public bool exitS;

	public bool exitE;

	public bool exitW;

	public bool blockedN;

	public bool blockedS;

	public bool blockedE;

	public bool blockedW;

	public bool doorN;

	public bool doorS;

	public bool doorE;

	public bool doorW;

	public int chunkID;

	public string challenge;

	public string special = string.Empty;

	public string functionType = string.Empty;

	public int sector;

	public bool customLevelChunk;

	public bool chunkMainTile;

	public string chunkName;

	public int chunkShape;

	public string chunkDirX;

	public string chunkDirY;

	public int chunkRotate;

	public bool randomTile;

	public string specificQuest;
}

/*
 * Plain data describing a world chunk's name, layout, orientation, difficulty and spawned state.
 */
using UnityEngine;

public class WorldChunk
{
	public string chunkName;
	public int chunkShape;
	public int chunkRotate;
	public int chunkDirX;
	public int chunkDirY;
	public int chunkCorner;
	public int difficultyLevel;
	public bool spawnedOnce;
}

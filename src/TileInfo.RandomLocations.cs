/*
 * Tags the objects, items and agents standing on prison tiles and paints prison overlay tiles.
 * Answers whether an agent may walk at a position, and picks flee, random or nearby destinations
 * by sampling positions snapped to the 0.64-unit tile grid and rejecting any that fail tile-flag
 * or overlap checks. Every method reads the grid through GetTileData, WallExist and IsOverlapping,
 * and the streaming branches use loaded chunk bounds instead of the whole level size. Samplers try
 * up to 50 times, then fall back to Vector2.zero, the searcher's position or the given pos, so
 * callers must handle those values.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
public partial class TileInfo : MonoBehaviour
{
	/// <summary>
	/// A chunkID of 0 processes every object, item and agent whatever its startingChunk; any other
	/// ID only those that started in that chunk. Prison IDs are read from the tile under each thing
	/// and copied onto it, then the prison overlay is painted from the tile arrays.
	/// </summary>
	public void DeterminePrisons(int chunkID)
	{
		List<ObjectReal> objectRealList = gc.objectRealList;
		// Square extent of the overlay scan in the non-streaming case; for example levelSizeAxis 4
		// gives 63, so indices 0 to 62 are scanned on each axis. In a streaming world it becomes
		// 16, one chunk's tile arrays.
		int num = loadLevel.levelSizeAxis * 16 - 1;
		TileData[,] array = tileArray;
		// Number of tile arrays the overlay pass must cover: 2 for shape 5, 4 for shape 6, 1 for
		// any other shape.
		int num2 = 1;
		int num3 = 0;
		int num4 = 0;
		StreamingTileArray streamingTileArray = null;
		if (gc.streamingWorld)
		{
			num = 16;
			// Linear search for the streaming array that belongs to chunkID; its shape and
			// rotation decide which neighbour arrays the overlay pass visits.
			for (int i = 0; i < gc.streamingWorldController.tileArrays.Count; i++)
			{
				streamingTileArray = gc.streamingWorldController.tileArrays[i];
				if (streamingTileArray.chunkID == chunkID)
				{
					Chunk chunk = streamingTileArray.chunk;
					array = streamingTileArray.tileArray;
					if (chunk.shape == 5)
					{
						num2 = 2;
					}
					else if (chunk.shape == 6)
					{
						num2 = 4;
					}
					num3 = chunk.shape;
					num4 = chunk.chunkRotate;
					break;
				}
			}
		}
		for (int j = 0; j < objectRealList.Count; j++)
		{
			ObjectReal objectReal = objectRealList[j];
			if (!(objectReal == null) && (objectReal.startingChunk == chunkID || chunkID == 0))
			{
				Vector2 vector = objectReal.tr.position;
				// World-to-tile index: tiles are 0.64 units, and adding 0.32 before the int cast
				// rounds to the nearest tile centre, e.g. x = 1.0 gives 1.32 / 0.64 = 2.06, so
				// column 2.
				int num5 = (int)((vector.x + 0.32f) / 0.64f);
				int num6 = (int)((vector.y + 0.32f) / 0.64f);
				if (gc.streamingWorld)
				{
					if (vector.x < 0f)
					{
						num5--;
					}
					if (vector.y < 0f)
					{
						num6--;
					}
				}
				TileData tileData;
				// Non-streaming worlds index the single level array directly; streaming worlds ask
				// GetTileData, which takes the world position.
				if (!gc.streamingWorld)
				{
					tileData = array[num5, num6];
				}
				else
				{
					tileData = GetTileData(objectReal.tr.position);
				}
				if (objectReal.objectName == "Door")
				{
					Door door = (Door)objectReal;
					if (door.locked)
					{
						// A locked door that landed on no prison tile is looked up again with a
						// truncating index, so one lying on a tile edge can still match; x = 1.0
						// gives column 1 here instead of 2.
						if (tileData.prison == 0)
						{
							num5 = (int)(vector.x / 0.64f);
							num6 = (int)(vector.y / 0.64f);
							if (!gc.streamingWorld)
							{
								tileData = array[num5, num6];
							}
							else
							{
								tileData = GetTileData(objectReal.tr.position);
							}
							if (tileData.prison > 0)
							{
								// Logged as an error so door placements that need the second
								// lookup show up, even though the prison is still assigned below.
								Debug.LogError("Error Set Prison on Second Try: " + door);
							}
						}
						if (tileData.prison > 0)
						{
							// The door records its prison ID, and Apply retags the pathfinding
							// nodes it covers with tag 5.
							door.prisonDoor = tileData.prison;
							door.graphUpdateScene.setTag = 5;
							door.graphUpdateScene.Apply();
						}
					}
				}
				// Any object on a prison tile, door or not, gets that tile's prison ID.
				if (tileData.prison > 0)
				{
					if (objectReal.objectName == "Door")
					{
						Debug.Log("Set Door Prison: " + objectReal + " - " + tileData.prison);
					}
					objectReal.prisonObject = tileData.prison;
				}
			}
		}
		// Items get the same rounded-index or GetTileData lookup as objects, and only prisonObject
		// is set.
		List<Item> itemList = gc.itemList;
		for (int k = 0; k < itemList.Count; k++)
		{
			Item item = itemList[k];
			if (item.startingChunk == chunkID || chunkID == 0)
			{
				Vector2 vector2 = item.tr.position;
				int num7 = (int)((vector2.x + 0.32f) / 0.64f);
				int num8 = (int)((vector2.y + 0.32f) / 0.64f);
				if (gc.streamingWorld)
				{
					if (vector2.x < 0f)
					{
						num7--;
					}
					if (vector2.y < 0f)
					{
						num8--;
					}
				}
				TileData tileData2;
				if (!gc.streamingWorld)
				{
					tileData2 = array[num7, num8];
				}
				else
				{
					tileData2 = GetTileData(item.tr.position);
				}
				if (tileData2.prison > 0)
				{
					item.prisonObject = tileData2.prison;
				}
			}
		}
		// Agents standing on a prison tile become prisoners of that prison; SafeToWalk and the
		// samplers later compare tile.prison against this value.
		for (int l = 0; l < gc.agentList.Count; l++)
		{
			Agent agent = gc.agentList[l];
			if (!(agent == null) && (agent.startingChunk == chunkID || chunkID == 0))
			{
				Vector2 vector3 = agent.tr.position;
				int num9 = (int)((vector3.x + 0.32f) / 0.64f);
				int num10 = (int)((vector3.y + 0.32f) / 0.64f);
				if (gc.streamingWorld)
				{
					if (vector3.x < 0f)
					{
						num9--;
					}
					if (vector3.y < 0f)
					{
						num10--;
					}
				}
				TileData tileData3;
				if (!gc.streamingWorld)
				{
					tileData3 = array[num9, num10];
				}
				else
				{
					tileData3 = GetTileData(agent.tr.position);
				}
				if (tileData3.prison > 0)
				{
					Debug.Log("Set Agent Prisoner: " + agent + " - " + tileData3.prison);
					agent.prisoner = tileData3.prison;
				}
			}
		}
		// Overlay pass, once per tile array: shape 5 adds the north array at rotation 0 and the
		// east array otherwise; shape 6 visits the main, east, north and north-east arrays in that
		// order. Overlay coordinates are the local array indices.
		for (int m = 0; m < num2; m++)
		{
			if (gc.streamingWorld)
			{
				if (num3 == 5)
				{
					if (m == 1)
					{
						if (num4 == 0)
						{
							array = streamingTileArray.tileArrayN.tileArray;
						}
						else
						{
							array = streamingTileArray.tileArrayE.tileArray;
						}
					}
					else
					{
						array = streamingTileArray.tileArray;
					}
				}
				else if (num3 == 6)
				{
					if (m == 1)
					{
						array = streamingTileArray.tileArrayE.tileArray;
					}
					else if (m == 2)
					{
						array = streamingTileArray.tileArrayN.tileArray;
					}
					else if (m == 3)
					{
						array = streamingTileArray.tileArrayNE.tileArray;
					}
					else
					{
						array = streamingTileArray.tileArray;
					}
				}
				else
				{
					array = streamingTileArray.tileArray;
				}
			}
			for (int n = 0; n < num; n++)
			{
				for (int num11 = 0; num11 < num; num11++)
				{
					if (array[n, num11].prison > 0)
					{
						tilemapOverlays.SetTile(n, num11, 1, 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Zones only matter while gc.lockdown is set; outside a lockdown this always returns false.
	/// </summary>
	public bool DifferentLockdownZones(TileData tileData1, TileData tileData2)
	{
		if (tileData1.lockdownZone != tileData2.lockdownZone && gc.lockdown)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Strict check for an agent at myPos. Holes, conveyor belts and dangerous tiles return false
	/// at once; after that the first matching rule in the else-if chain decides.
	/// </summary>
	public bool SafeToWalk(Agent myAgent, Vector3 myPos)
	{
		TileData tileData = GetTileData(myPos);
		bool result = true;
		if (tileData.hole)
		{
			return false;
		}
		if (tileData.conveyorBelt)
		{
			return false;
		}
		// A dangerous tile is allowed only if it is ooze and the agent has preventStatusEffects;
		// any other dangerous tile is refused.
		if (tileData.dangerousToWalk && (!tileData.spillOoze || !myAgent.preventStatusEffects))
		{
			return false;
		}
		if (tileData.solidObject)
		{
			result = false;
		}
		else if (tileData.owner > 0 && tileData.owner != myAgent.ownerID)
		{
			result = false;
		}
		else if (tileData.owner > 0 && tileData.owner == myAgent.ownerID && tileData.chunkID != myAgent.startingChunk)
		{
			result = false;
		}
		else if (tileData.owner != 0 && tileData.owner != 88 && myAgent.haunted)
		{
			result = false;
		}
		else if (DifferentLockdownZones(tileData, myAgent.curTileData))
		{
			result = false;
		}
		else if (tileData.prison > 0 && tileData.prison != myAgent.prisoner)
		{
			result = false;
		}
		else if (tileData.prison > 0 && tileData.prison == myAgent.prisoner && tileData.chunkID != myAgent.startingChunk)
		{
			result = false;
		}
		else if (WallExist(tileData))
		{
			result = false;
		}
		else if (IsOverlapping((Vector2)myPos, "SafeToWalk"))
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Looser test than SafeToWalk: prison tiles pass once prisonOpened is set, destroyed walls
	/// pass, and ownership and dangerous floors are not checked, but rail tracks block.
	/// </summary>
	public bool PossibleToWalk(Agent myAgent, Vector3 myPos)
	{
		TileData tileData = GetTileData(myPos);
		bool result = true;
		if (tileData.prison > 0 && tileData.prison != myAgent.prisoner && !tileData.prisonOpened)
		{
			result = false;
		}
		else if (tileData.prison > 0 && tileData.prison == myAgent.prisoner && tileData.chunkID != myAgent.startingChunk && !tileData.prisonOpened)
		{
			result = false;
		}
		else if (DifferentLockdownZones(tileData, myAgent.curTileData))
		{
			result = false;
		}
		else if (tileData.hole || tileData.tracks || tileData.conveyorBelt)
		{
			result = false;
		}
		else if (WallExist(tileData) && !tileData.destroyedWall)
		{
			result = false;
		}
		else if (!tileData.notRealObject)
		{
			GameObject gameObject = IsOverlapping((Vector2)myPos, "PossibleToWalk");
			if (gameObject != null)
			{
				ObjectSprite component = gameObject.GetComponent<ObjectSprite>();
				if (component != null)
				{
					if (component.objectReal != null)
					{
						if (!component.objectReal.OnFloorCanCommandWalk)
						{
							result = false;
						}
					}
					else
					{
						result = false;
					}
				}
				else
				{
					result = false;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Draws one random grid-snapped point in the given box and returns it if it lies inside any
	/// chunk with streamingLoaded2 set, else Vector2.zero. One call is one try, so callers loop or
	/// accept zero.
	/// </summary>
	public Vector2 StreamingBoundariesTest(float xSearchLeft, float xSearchRight, float xSearchDown, float xSearchUp)
	{
		// Snapping truncates toward zero: a random 1.0 becomes (int)1.56 = 1, giving 0.64.
		Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(xSearchLeft, xSearchRight) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(xSearchDown, xSearchUp) / 0.64f) * 0.64f);
		for (int i = 0; i < gc.streamingWorldController.chunksLoaded.Count; i++)
		{
			Chunk chunk = gc.streamingWorldController.chunksLoaded[i];
			if (!chunk.streamingLoaded2)
			{
				continue;
			}
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			Vector2 vector2 = new Vector2(chunk.transform.position.x - 0.64f, chunk.transform.position.y - 0.64f);
			// Chunk bounds are centred on its position shifted by -0.64. Shape 5 is half a chunk
			// wide and a full chunk tall at rotation 0 and the reverse at other rotations, shape 6
			// is a full chunk each way, and other shapes are half a chunk each way.
			if (chunk.shape == 5)
			{
				if (chunk.chunkRotate == 0)
				{
					num = vector2.x - gc.loadLevel.halfChunkSize;
					num2 = vector2.x + gc.loadLevel.halfChunkSize;
					num4 = vector2.y - gc.loadLevel.chunkSize;
					num3 = vector2.y + gc.loadLevel.chunkSize;
				}
				else
				{
					num = vector2.x - gc.loadLevel.chunkSize;
					num2 = vector2.x + gc.loadLevel.chunkSize;
					num4 = vector2.y - gc.loadLevel.halfChunkSize;
					num3 = vector2.y + gc.loadLevel.halfChunkSize;
				}
			}
			else if (chunk.shape == 6)
			{
				num = vector2.x - gc.loadLevel.chunkSize;
				num2 = vector2.x + gc.loadLevel.chunkSize;
				num4 = vector2.y - gc.loadLevel.chunkSize;
				num3 = vector2.y + gc.loadLevel.chunkSize;
			}
			else
			{
				num = vector2.x - gc.loadLevel.halfChunkSize;
				num2 = vector2.x + gc.loadLevel.halfChunkSize;
				num4 = vector2.y - gc.loadLevel.halfChunkSize;
				num3 = vector2.y + gc.loadLevel.halfChunkSize;
			}
			if (vector.x > num && vector.x < num2 && vector.y > num4 && vector.y < num3)
			{
				return vector;
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Clears the agent's final destination object before choosing a point. No tile checks are made
	/// here, and the streaming branches can return Vector2.zero when the point lands outside loaded
	/// chunks.
	/// </summary>
	public Vector2 GetFleeLocation(Agent fleeingAgent, Vector3 dangerPosition, bool fleeAnywhere)
	{
		float x = 0f;
		float y = 0f;
		fleeingAgent.SetFinalDestObject(null);
		if (fleeAnywhere)
		{
			// Fleeing anywhere picks from a 60-unit square around the agent's starting position in
			// a streaming world, or from the whole level inset by one tile.
			if (gc.streamingWorld)
			{
				float num = 60f;
				float xSearchLeft = fleeingAgent.startingPosition.x - num;
				float xSearchRight = fleeingAgent.startingPosition.x + num;
				float xSearchDown = fleeingAgent.startingPosition.y - num;
				float xSearchUp = fleeingAgent.startingPosition.y + num;
				Vector2 vector = StreamingBoundariesTest(xSearchLeft, xSearchRight, xSearchDown, xSearchUp);
				x = vector.x;
				y = vector.y;
			}
			else
			{
				x = (int)(UnityEngine.Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f;
				y = (int)(UnityEngine.Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f;
			}
		}
		else if (gc.streamingWorld)
		{
			float num2 = 60f;
			float xSearchLeft2 = 0f;
			float xSearchRight2 = 0f;
			float xSearchDown2 = 0f;
			float xSearchUp2 = 0f;
			// The two tests on each axis are complementary, so exactly one sets each bound; the
			// box spans 60 units on the side away from the danger, and a tie counts as the danger
			// being on the higher side.
			if (dangerPosition.x >= fleeingAgent.curPosition.x)
			{
				xSearchLeft2 = fleeingAgent.curPosition.x - num2;
				xSearchRight2 = fleeingAgent.curPosition.x;
			}
			if (dangerPosition.x < fleeingAgent.curPosition.x)
			{
				xSearchLeft2 = fleeingAgent.curPosition.x;
				xSearchRight2 = fleeingAgent.curPosition.x + num2;
			}
			if (dangerPosition.y >= fleeingAgent.curPosition.y)
			{
				xSearchDown2 = fleeingAgent.curPosition.y - num2;
				xSearchUp2 = fleeingAgent.curPosition.y;
			}
			if (dangerPosition.y < fleeingAgent.curPosition.y)
			{
				xSearchDown2 = fleeingAgent.curPosition.y;
				xSearchUp2 = fleeingAgent.curPosition.y + num2;
			}
			Vector2 vector2 = StreamingBoundariesTest(xSearchLeft2, xSearchRight2, xSearchDown2, xSearchUp2);
			x = vector2.x;
			y = vector2.y;
		}
		else
		{
			// Non-streaming: if the danger is at or right of the agent, x is drawn between 0.64
			// and the danger's x; otherwise from the agent's x to the level edge. The y axis works
			// the same way.
			if (dangerPosition.x >= fleeingAgent.curPosition.x)
			{
				x = (int)(UnityEngine.Random.Range(0.64f, dangerPosition.x) / 0.64f) * 0.64f;
			}
			if (dangerPosition.x < fleeingAgent.curPosition.x)
			{
				x = (int)(UnityEngine.Random.Range(fleeingAgent.curPosition.x, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f;
			}
			if (dangerPosition.y >= fleeingAgent.curPosition.y)
			{
				y = (int)(UnityEngine.Random.Range(0.64f, dangerPosition.y) / 0.64f) * 0.64f;
			}
			if (dangerPosition.y < fleeingAgent.curPosition.y)
			{
				y = (int)(UnityEngine.Random.Range(fleeingAgent.curPosition.y, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f;
			}
		}
		return new Vector2(x, y);
	}

	public Vector2 FindRandLocation(Agent searcher)
	{
		return FindRandLocation(searcher, false, false);
	}

	public Vector2 FindRandLocation(Agent searcher, bool includeOwned)
	{
		return FindRandLocation(searcher, includeOwned, false);
	}

	/// <summary>
	/// Samples up to 50 grid-snapped points and returns the first one the rejection chain accepts,
	/// else the searcher's own position. Streaming worlds search a 60-unit square around
	/// startingPosition through StreamingBoundariesTest.
	/// </summary>
	public Vector2 FindRandLocation(Agent searcher, bool includeOwned, bool canDoDifferentLockdownZones)
	{
		float searchXMin = 0f;
		float searchXMax = 0f;
		float searchYMin = 0f;
		float searchYMax = 0f;
		searcher.SetFinalDestObject(null);
		if (gc.streamingWorld)
		{
			float searchRadius = 60f;
			searchXMin = searcher.startingPosition.x - searchRadius;
			searchXMax = searcher.startingPosition.x + searchRadius;
			searchYMin = searcher.startingPosition.y - searchRadius;
			searchYMax = searcher.startingPosition.y + searchRadius;
		}
		for (int i = 0; i < 50; i++)
		{
			Vector2 location = Vector2.zero;
			bool badLocation = false;
			if (gc.streamingWorld)
			{
				location = StreamingBoundariesTest(searchXMin, searchXMax, searchYMin, searchYMax);
				// Vector2.zero from StreamingBoundariesTest means no loaded chunk held the point,
				// so this try is rejected.
				if (location == Vector2.zero)
				{
					badLocation = true;
				}
			}
			else
			{
				// Non-streaming samples keep two tiles (1.28 units) from each level edge, and
				// HomeBase levels use a fixed rectangle instead.
				float levelXMin = 1.28f;
				float levelXMax = (float)gc.loadLevel.levelSizePixels - 1.28f;
				float levelYMin = 1.28f;
				float levelYMax = (float)gc.loadLevel.levelSizePixels - 1.28f;
				if (gc.levelType == "HomeBase")
				{
					levelXMin = 42f;
					levelXMax = 69f;
					levelYMin = 39.5f;
					levelYMax = 67f;
				}
				location = new Vector2((int)(UnityEngine.Random.Range(levelXMin, levelXMax) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(levelYMin, levelYMax) / 0.64f) * 0.64f);
			}
			TileData tile = GetTileData(location);
			if (!badLocation)
			{
				if (tile.hole)
				{
					badLocation = true;
				}
				else if (tile.water)
				{
					badLocation = true;
				}
				else if (tile.spillOil)
				{
					badLocation = true;
				}
				else if (tile.conveyorBelt)
				{
					badLocation = true;
				}
				else if (tile.dangerousToWalk && (!tile.spillOoze || !searcher.preventStatusEffects))
				{
					badLocation = true;
				}
				else if (tile.solidObject)
				{
					badLocation = true;
				}
				else if (tile.owner == 88 && searcher.ownerID == 0)
				{
					badLocation = true;
				}
				else if (tile.owner == 88 && searcher.ownerID != 0 && tile.chunkID != searcher.startingChunk)
				{
					badLocation = true;
				}
				else if (tile.owner > 0 && tile.owner != 88 && tile.owner != searcher.ownerID)
				{
					badLocation = true;
				}
				else if (tile.owner > 0 && tile.owner != 88 && tile.owner == searcher.ownerID && tile.chunkID != searcher.startingChunk)
				{
					badLocation = true;
				}
				else if (tile.owner != 0 && tile.owner != 88 && searcher.haunted)
				{
					badLocation = true;
				}
				else if (DifferentLockdownZones(tile, searcher.curTileData) && !canDoDifferentLockdownZones)
				{
					badLocation = true;
				}
				else if (tile.prison > 0 && tile.prison != searcher.prisoner)
				{
					badLocation = true;
				}
				else if (tile.prison > 0 && tile.prison == searcher.prisoner && tile.chunkID != searcher.startingChunk)
				{
					badLocation = true;
				}
				else if (WallExist(tile))
				{
					badLocation = true;
				}
				else if (IsOverlapping(location, "Anything", 0.32f))
				{
					badLocation = true;
				}
				else if (IsOverlapping(location, "Danger2"))
				{
					badLocation = true;
				}
			}
			if (!badLocation)
			{
				return location;
			}
		}
		return searcher.tr.position;
	}

	public Vector2 FindRandLocationGeneral()
	{
		return FindRandLocationGeneral(0f);
	}

	/// <summary>
	/// Agent-free sampler: owned, prison, ice and all dangerous tiles are refused outright, with no
	/// exceptions for owners or ooze. A positive awayFromObjectsRadius adds a wider "SafeToWalk"
	/// overlap check, and Vector2.zero is returned after 50 failures.
	/// </summary>
	public Vector2 FindRandLocationGeneral(float awayFromObjectsRadius)
	{
		float num = 1.28f;
		float num2 = (float)gc.loadLevel.levelSizePixels - 1.28f;
		float num3 = 1.28f;
		float num4 = (float)gc.loadLevel.levelSizePixels - 1.28f;
		for (int i = 0; i < 50; i++)
		{
			Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(num, num2) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(num3, num4) / 0.64f) * 0.64f);
			bool flag = false;
			TileData tileData = GetTileData(vector);
			if (tileData.owner > 0)
			{
				flag = true;
			}
			else if (tileData.prison > 0)
			{
				flag = true;
			}
			else if (tileData.hole)
			{
				flag = true;
			}
			else if (tileData.water)
			{
				flag = true;
			}
			else if (tileData.ice)
			{
				flag = true;
			}
			else if (tileData.conveyorBelt)
			{
				flag = true;
			}
			else if (tileData.dangerousToWalk)
			{
				flag = true;
			}
			else if (tileData.solidObject)
			{
				flag = true;
			}
			else if (WallExist(tileData))
			{
				flag = true;
			}
			else if (IsOverlapping(vector, "Anything"))
			{
				flag = true;
			}
			if (!flag && awayFromObjectsRadius > 0f && IsOverlapping(vector, "SafeToWalk", awayFromObjectsRadius))
			{
				flag = true;
			}
			if (!flag)
			{
				return vector;
			}
		}
		return Vector2.zero;
	}

	public Vector2 FindRandLocationWithinChunk(Vector2 chunkPos, int chunkShape, int chunkRotate)
	{
		return FindRandLocationWithinChunk(chunkPos, chunkShape, chunkRotate, 0f);
	}

	/// <summary>
	/// The chunk centre is shifted by -0.64, as in StreamingBoundariesTest. Each half-extent
	/// shrinks by half the clearance radius, e.g. radius 1.28 trims 0.64 from each side, which
	/// keeps samples that far inside the chunk edge.
	/// </summary>
	public Vector2 FindRandLocationWithinChunk(Vector2 chunkPos, int chunkShape, int chunkRotate, float awayFromObjectsRadius)
	{
		chunkPos = new Vector2(chunkPos.x - 0.64f, chunkPos.y - 0.64f);
		float num = awayFromObjectsRadius / 2f;
		float num2 = gc.loadLevel.halfChunkSize - num;
		float num3 = gc.loadLevel.halfChunkSize - num;
		// Shape 5 is tall at rotation 0 and wide at rotation 1; other rotations keep the square
		// half-chunk. Shape 6 uses a full chunk both ways.
		if (chunkShape == 5)
		{
			if (chunkRotate == 0)
			{
				num2 = gc.loadLevel.halfChunkSize - num;
				num3 = gc.loadLevel.chunkSize - num;
			}
			else if (chunkRotate == 1)
			{
				num2 = gc.loadLevel.chunkSize - num;
				num3 = gc.loadLevel.halfChunkSize - num;
			}
		}
		else if (chunkShape == 6)
		{
			num2 = gc.loadLevel.chunkSize - num;
			num3 = gc.loadLevel.chunkSize - num;
		}
		float num4 = chunkPos.x - num2;
		float num5 = chunkPos.x + num2;
		float num6 = chunkPos.y - num3;
		float num7 = chunkPos.y + num3;
		for (int i = 0; i < 50; i++)
		{
			Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(num4, num5) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(num6, num7) / 0.64f) * 0.64f);
			bool flag = false;
			TileData tileData = GetTileData(vector);
			if (tileData.owner > 0)
			{
				flag = true;
			}
			else if (tileData.prison > 0)
			{
				flag = true;
			}
			else if (tileData.hole)
			{
				flag = true;
			}
			else if (tileData.water)
			{
				flag = true;
			}
			else if (tileData.ice)
			{
				flag = true;
			}
			else if (tileData.conveyorBelt)
			{
				flag = true;
			}
			else if (tileData.dangerousToWalk)
			{
				flag = true;
			}
			else if (tileData.solidObject)
			{
				flag = true;
			}
			else if (WallExist(tileData))
			{
				flag = true;
			}
			else if (IsOverlapping(vector, "Anything"))
			{
				flag = true;
			}
			if (!flag && awayFromObjectsRadius > 0f && IsOverlapping(vector, "SafeToWalk", awayFromObjectsRadius))
			{
				flag = true;
			}
			if (!flag)
			{
				return vector;
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Looks for a free spot next to a wall. With a positive radius, any object, sprite, item,
	/// hole, water or belt within the radius rejects the point, and so does having no wall within
	/// it. The tile checks then run as in FindRandLocationGeneral.
	/// </summary>
	public Vector2 FindRandLocationNearWall(float awayFromObjectsRadius)
	{
		float num = 1.28f;
		float num2 = (float)gc.loadLevel.levelSizePixels - 1.28f;
		float num3 = 1.28f;
		float num4 = (float)gc.loadLevel.levelSizePixels - 1.28f;
		for (int i = 0; i < 50; i++)
		{
			Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(num, num2) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(num3, num4) / 0.64f) * 0.64f);
			bool flag = false;
			TileData tileData = GetTileData(vector);
			if (awayFromObjectsRadius > 0f)
			{
				if (IsOverlapping(vector, "ObjectReal", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "ObjectRealSprite", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "ItemImage", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "Hole", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "Water", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "ConveyorBelt", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (!IsOverlapping(vector, "Wall", awayFromObjectsRadius))
				{
					flag = true;
				}
			}
			if (tileData.owner > 0)
			{
				flag = true;
			}
			else if (tileData.prison > 0)
			{
				flag = true;
			}
			else if (tileData.hole)
			{
				flag = true;
			}
			else if (tileData.water)
			{
				flag = true;
			}
			else if (tileData.ice)
			{
				flag = true;
			}
			else if (tileData.conveyorBelt)
			{
				flag = true;
			}
			else if (tileData.dangerousToWalk)
			{
				flag = true;
			}
			else if (tileData.solidObject)
			{
				flag = true;
			}
			else if (IsOverlapping(vector, "Anything"))
			{
				flag = true;
			}
			else if (WallExist(tileData))
			{
				flag = true;
			}
			// Even a clear point is refused when the nearby wall found by IsOverlapping has
			// "Border" in its name, so level-edge walls do not count.
			if (!flag && !IsOverlapping(vector, "Wall", awayFromObjectsRadius).name.Contains("Border"))
			{
				return vector;
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Combines the chunk bounds of FindRandLocationWithinChunk with the near-wall tests of
	/// FindRandLocationNearWall, and returns Vector2.zero after 50 failures.
	/// </summary>
	public Vector2 FindRandLocationNearWallWithinChunk(Vector2 chunkPos, int chunkShape, int chunkRotate, float awayFromObjectsRadius)
	{
		chunkPos = new Vector2(chunkPos.x - 0.64f, chunkPos.y - 0.64f);
		float num = awayFromObjectsRadius / 2f;
		float num2 = gc.loadLevel.halfChunkSize - num;
		float num3 = gc.loadLevel.halfChunkSize - num;
		if (chunkShape == 5)
		{
			if (chunkRotate == 0)
			{
				num2 = gc.loadLevel.halfChunkSize - num;
				num3 = gc.loadLevel.chunkSize - num;
			}
			else if (chunkRotate == 1)
			{
				num2 = gc.loadLevel.chunkSize - num;
				num3 = gc.loadLevel.halfChunkSize - num;
			}
		}
		else if (chunkShape == 6)
		{
			num2 = gc.loadLevel.chunkSize - num;
			num3 = gc.loadLevel.chunkSize - num;
		}
		float num4 = chunkPos.x - num2;
		float num5 = chunkPos.x + num2;
		float num6 = chunkPos.y - num3;
		float num7 = chunkPos.y + num3;
		for (int i = 0; i < 50; i++)
		{
			Vector2 vector = new Vector2((int)(UnityEngine.Random.Range(num4, num5) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(num6, num7) / 0.64f) * 0.64f);
			bool flag = false;
			TileData tileData = GetTileData(vector);
			if (awayFromObjectsRadius > 0f)
			{
				if (IsOverlapping(vector, "ObjectReal", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "ObjectRealSprite", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "ItemImage", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "Hole", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "Water", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "ConveyorBelt", awayFromObjectsRadius))
				{
					flag = true;
				}
				else if (!IsOverlapping(vector, "Wall", awayFromObjectsRadius))
				{
					flag = true;
				}
			}
			if (tileData.owner > 0)
			{
				flag = true;
			}
			else if (tileData.prison > 0)
			{
				flag = true;
			}
			else if (tileData.hole)
			{
				flag = true;
			}
			else if (tileData.water)
			{
				flag = true;
			}
			else if (tileData.ice)
			{
				flag = true;
			}
			else if (tileData.conveyorBelt)
			{
				flag = true;
			}
			else if (tileData.dangerousToWalk)
			{
				flag = true;
			}
			else if (tileData.solidObject)
			{
				flag = true;
			}
			else if (IsOverlapping(vector, "Anything"))
			{
				flag = true;
			}
			else if (WallExist(tileData))
			{
				flag = true;
			}
			if (!flag && !IsOverlapping(vector, "Wall", awayFromObjectsRadius).name.Contains("Border"))
			{
				return vector;
			}
		}
		return Vector2.zero;
	}

	public Vector2 FindLocationNearLocation(Vector2 pos, Agent myAgent, float rangeNear, float rangeFar, bool accountForObstacles = false, bool notInside = false)
	{
		// Convenience overloads; every omitted flag is false.
		return FindLocationNearLocation(pos, myAgent, rangeNear, rangeFar, accountForObstacles, notInside, false, false, false);
	}

	public Vector2 FindLocationNearLocation(Vector2 pos, Agent myAgent, float rangeNear, float rangeFar, bool accountForObstacles, bool notInside, bool dontCareAboutDanger)
	{
		return FindLocationNearLocation(pos, myAgent, rangeNear, rangeFar, accountForObstacles, notInside, dontCareAboutDanger, false, false);
	}

	public Vector2 FindLocationNearLocation(Vector2 pos, Agent myAgent, float rangeNear, float rangeFar, bool accountForObstacles, bool notInside, bool dontCareAboutDanger, bool teleporting)
	{
		return FindLocationNearLocation(pos, myAgent, rangeNear, rangeFar, accountForObstacles, notInside, dontCareAboutDanger, teleporting, false);
	}

	/// <summary>
	/// Each axis offset has a magnitude in [rangeNear, rangeFar] and a random sign, so samples fall
	/// in four corner squares. For pos (10,10), near 1 and far 2, x is in [8,9] or [11,12], and y
	/// likewise. After 50 failures pos itself is returned.
	/// </summary>
	public Vector2 FindLocationNearLocation(Vector2 pos, Agent myAgent, float rangeNear, float rangeFar, bool accountForObstacles, bool notInside, bool dontCareAboutDanger, bool teleporting, bool accountForWalls)
	{
		for (int i = 0; i < 50; i++)
		{
			float num = UnityEngine.Random.Range(rangeNear, rangeFar);
			float num2 = UnityEngine.Random.Range(rangeNear, rangeFar);
			if (gc.percentChance(50))
			{
				num = 0f - num;
			}
			if (gc.percentChance(50))
			{
				num2 = 0f - num2;
			}
			bool flag = false;
			Vector2 vector = new Vector2(pos.x + num, pos.y + num2);
			TileData tileData = GetTileData(vector);
			if (tileData.hole)
			{
				flag = true;
			}
			else if (tileData.water)
			{
				flag = true;
			}
			else if (tileData.conveyorBelt)
			{
				flag = true;
			}
			else if (tileData.dangerousToWalk && !dontCareAboutDanger && !tileData.spillOoze)
			{
				flag = true;
			}
			else if (tileData.solidObject)
			{
				flag = true;
			}
			else if (WallExist(tileData) && (accountForObstacles || accountForWalls))
			{
				flag = true;
			}
			else if (IsOverlapping(vector, "Anything") && accountForObstacles)
			{
				flag = true;
			}
			else if (IsOverlapping(vector, "Danger2") && accountForObstacles)
			{
				flag = true;
			}
			else if (myAgent != null && accountForObstacles)
			{
				if (tileData.prison != myAgent.prisoner && !tileData.prisonOpened)
				{
					flag = true;
				}
				else if (!myAgent.movement.HasLOSPosition360IncludingObjects(vector) && myAgent.doorStuck == 0)
				{
					flag = true;
				}
			}
			else if (!accountForObstacles)
			{
				if (GetWallMaterial(vector.x, vector.y) == wallMaterialType.Border)
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "Hole"))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "Water"))
				{
					flag = true;
				}
				else if (IsOverlapping(vector, "ConveyorBelt"))
				{
					flag = true;
				}
			}
			else if (teleporting && accountForObstacles && IsOverlapping(vector, "Anything", 0.32f))
			{
				flag = true;
			}
			// notInside runs after the chain whatever it decided: indoor points, owner 55 tiles
			// and owned clear-floor tiles are refused.
			if (notInside)
			{
				if (IsIndoors(vector) || tileData.owner == 55 || (tileData.floorMaterial == floorMaterialType.ClearFloor && tileData.owner != 0))
				{
					flag = true;
				}
			}
			if (!flag)
			{
				return vector;
			}
		}
		return pos;
	}

	/// <summary>
	/// observeLocation equal to Vector3.zero means none is set, so the object's current position is
	/// used instead.
	/// </summary>
	public Vector2 FindCuriousObjectLocation(PlayfieldObject myObject)
	{
		Vector2 result = myObject.curPosition;
		if (myObject.observeLocation != Vector3.zero)
		{
			result = myObject.observeLocation;
		}
		return result;
	}
}

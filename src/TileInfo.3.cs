using System;
using System.Collections.Generic;

using UnityEngine;

public partial class TileInfo : MonoBehaviour
{
	/// <summary>
	/// Turns the wall at (x, y) into a short near-door light obstacle when there is a wall above it
	/// and none to the left or right. Each cell is handled only once unless settingDoorFirstTime is
	/// set, which neither checks nor records it.
	/// </summary>
	public void DetermineDoorLightObstacle(int x, int y, StreamingTileArray myTileArray)
	{
		bool flag = false;
		bool flag2 = false;
		bool flag3 = false;
		string text = x.ToString() + "," + y.ToString();
		if (gc.streamingWorld)
		{
			text = myTileArray.pos.x.ToString() + "," + myTileArray.pos.y.ToString() + ":" + text;
		}
		if (doorLightObstacles.Contains(text) && !settingDoorFirstTime)
		{
			return;
		}
		if (!settingDoorFirstTime)
		{
			doorLightObstacles.Add(text);
		}
		float num = 0f;
		float num2 = 0f;
		if (gc.streamingWorld)
		{
			// Chunks are 16 tiles of 0.64 each, so a chunk spans 10.24 units; chunk pos (2, 1)
			// puts its tile (0, 0) at world (20.48, 10.24).
			num = myTileArray.pos.x * 10.24f;
			num2 = myTileArray.pos.y * 10.24f;
		}
		int num3 = Physics2D.OverlapPointNonAlloc(new Vector2((float)x * 0.64f + num, (float)(y + 1) * 0.64f + num2), hitsAlloc);
		for (int i = 0; i < num3; i++)
		{
			if (hitsAlloc[i].CompareTag("Wall"))
			{
				flag = true;
			}
		}
		if (GetTileData(new Vector3((float)x * 0.64f + num, (float)(y + 1) * 0.64f + num2, 0f)).wallMaterial != wallMaterialType.None)
		{
			flag = true;
		}
		num3 = Physics2D.OverlapPointNonAlloc(new Vector2((float)(x + 1) * 0.64f + num, (float)y * 0.64f + num2), hitsAlloc);
		for (int j = 0; j < num3; j++)
		{
			if (hitsAlloc[j].CompareTag("Wall"))
			{
				flag2 = true;
			}
		}
		if (GetTileData(new Vector3((float)(x + 1) * 0.64f + num, (float)y * 0.64f + num2, 0f)).wallMaterial != wallMaterialType.None)
		{
			flag2 = true;
		}
		num3 = Physics2D.OverlapPointNonAlloc(new Vector2((float)(x - 1) * 0.64f + num, (float)y * 0.64f + num2), hitsAlloc);
		for (int k = 0; k < num3; k++)
		{
			if (hitsAlloc[k].CompareTag("Wall"))
			{
				flag3 = true;
			}
		}
		if (GetTileData(new Vector3((float)(x - 1) * 0.64f + num, (float)y * 0.64f + num2, 0f)).wallMaterial != wallMaterialType.None)
		{
			flag3 = true;
		}
		if (flag && !flag2 && !flag3)
		{
			num3 = Physics2D.OverlapPointNonAlloc(new Vector2((float)x * 0.64f + num, (float)y * 0.64f + num2), hitsAlloc);
			for (int l = 0; l < num3; l++)
			{
				Collider2D obj = hitsAlloc[l];
				if (!obj.CompareTag("Wall"))
				{
					continue;
				}
				// Walls without a LightObstacle child make Find return null; the exception is
				// swallowed and that wall is skipped.
				try
				{
					SpriteRenderer component = obj.transform.Find("LightObstacle").GetComponent<SpriteRenderer>();
					component.sprite = LightObstacleNearDoor;
					component.transform.localPosition = new Vector3(component.transform.localPosition.x, 0.4f, component.transform.localPosition.z);
					// Turning the object off and on again makes it run its disable and enable
					// handling with the new sprite and position.
					component.gameObject.SetActive(false);
					component.gameObject.SetActive(true);
				}
				catch
				{
				}
			}
		}
	}

	public void SetupWallTile(int x, int y, bool doChange)
	{
		origX = x;
		origY = y;
		int num = x;
		int num2 = y;
		TileData[,] array = tileArray;
		myTileArrayOrig = tileArray;
		TileData tileData = null;
		StreamingTileArray streamingTileArray = null;
		StreamingTileArray streamingTileArray2 = null;
		bool flag = false;
		StreamingTilemaps streamingTilemaps2 = default(StreamingTilemaps);
		if (gc.streamingWorld)
		{
			streamingTileArray2 = gc.streamingWorldController.curStreamingTilemaps.streamingTileArray;
			if (lastStreamingTileArray != null)
			{
				array = lastStreamingTileArray.tileArray;
				myTileArrayOrig = lastStreamingTileArray.tileArray;
				num = CorrectTile(x);
				num2 = CorrectTile(y);
				streamingTilemaps2 = lastStreamingTileArray.streamingTileMaps;
				GetEdgeMaps(x, y, streamingTilemaps2, lastStreamingTileArray);
				// GetEdgeMaps reports through curNoArray and curMyTileArray; with no array there
				// is nothing to set up.
				if (curNoArray)
				{
					return;
				}
				array = curMyTileArray;
				myTileArrayOrig = curMyTileArray;
				streamingTileArray = curMyStreamingTileArray;
				origX = num;
				origY = num2;
			}
		}
		// Finds the loaded chunk that owns this array so it can be queued for the end-of-frame
		// build.
		for (int i = 0; i < gc.streamingWorldController.tileArrays.Count; i++)
		{
			if (gc.streamingWorldController.tileArrays[i].tileArray == array)
			{
				lastStreamingTileArray2 = gc.streamingWorldController.tileArrays[i];
			}
		}
		TileData tileData2 = array[num, num2];
		// Deferred build: the tile and the touched chunks are queued once each instead of being
		// built now.
		if (doChange && (endOfFrameBuild || buildNow))
		{
			if (!endOfFrameSetupTiles.Contains(tileData2))
			{
				endOfFrameSetupTiles.Add(tileData2);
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
		// The current chunk is switched to the tile's own chunk for the setup calls below and
		// switched back afterwards; the calls must stay between the two.
		if (gc.streamingWorld)
		{
			streamingTileArray2 = curStreamingTileArray;
			curStreamingTileArray = curMyStreamingTileArray;
			array = curStreamingTileArray.tileArray;
		}
		if (!doChange || WallExist(num, num2, tileExistType.Shadow))
		{
			wallMaterialType wallMaterial = tileData2.wallMaterial;
			switch (wallMaterial)
			{
			// Doors and windows get no wall shape, but they still get the near-door and shadow
			// setup.
			default:
				tileLogic.SetupWalls(num, num2);
				break;
			case wallMaterialType.Door:
			case wallMaterialType.Window:
				break;
			}
			if (tileData2.isNearDoor > 0)
			{
				tileLogic.setupWallNearDoor(num, num2, tileData2.isNearDoor);
			}
			// SetupShadows reads the tileArray field, so it must point at this chunk's array
			// first.
			tileArray = array;
			tileLogic.SetupShadows(num, num2);
			if (wallMaterial == wallMaterialType.Door || wallMaterial == wallMaterialType.Window)
			{
				float num3 = 0f;
				float num4 = 0f;
				if (gc.streamingWorld)
				{
					num3 = curMyStreamingTileArray.pos.x * 10.24f;
					num4 = curMyStreamingTileArray.pos.y * 10.24f;
				}
				int num5 = Physics2D.OverlapPointNonAlloc(new Vector2((float)num * 0.64f + num3, (float)num2 * 0.64f + num4), hitsAlloc);
				for (int j = 0; j < num5; j++)
				{
					Collider2D collider2D = hitsAlloc[j];
					if (!collider2D.CompareTag("ObjectReal"))
					{
						continue;
					}
					if (collider2D.GetComponent<ObjectReal>().direction == "W")
					{
						setShadow(num, num2, 26);
					}
					else if (collider2D.GetComponent<ObjectReal>().direction == "E")
					{
						setShadow(num, num2, 26);
					}
				}
			}
		}
		if (gc.streamingWorld)
		{
			curStreamingTileArray = streamingTileArray2;
			array = myTileArrayOrig;
		}
		int num6 = tileData2.wallMaterialOffset;
		bool flag2 = false;
		bool flag3 = false;
		tk2dTileMap tk2dTileMap2 = tilemapWalls;
		if (gc.streamingWorld && gc.loadComplete)
		{
			if (lastStreamingTileArray != null)
			{
				array = lastStreamingTileArray.tileArray;
			}
			else
			{
				array = gc.streamingWorldController.curStreamingTilemaps.streamingTileArray.tileArray;
			}
			StreamingTilemaps streamingTilemaps = gc.streamingWorldController.curStreamingTilemaps;
			StreamingTileArray streamingTileArray3 = streamingTilemaps.streamingTileArray;
			if (curStreamingTileArray != null)
			{
				streamingTileArray3 = curStreamingTileArray;
				streamingTilemaps = curStreamingTileArray.streamingTileMaps;
			}
			else if (lastStreamingTileArray3 != null)
			{
				streamingTileArray3 = lastStreamingTileArray3;
				streamingTilemaps = lastStreamingTileArray3.streamingTileMaps;
			}
			else if (lastStreamingTileArray2 != null)
			{
				streamingTileArray3 = lastStreamingTileArray2;
				streamingTilemaps = lastStreamingTileArray2.streamingTileMaps;
			}
			else if (lastStreamingTileArray != null)
			{
				streamingTileArray3 = lastStreamingTileArray;
				streamingTilemaps = lastStreamingTileArray.streamingTileMaps;
			}
			num = CorrectTile(x);
			num2 = CorrectTile(y);
			GetEdgeMaps(x, y, streamingTilemaps, streamingTileArray3);
			if (!curNoArray)
			{
				array = curMyTileArray;
			}
			tk2dTileMap2 = curMyStreamingTileArray.streamingTileMaps.tilemapWalls;
			GetEdgeMaps(x, y + 1, streamingTilemaps, streamingTileArray3);
			if (!curNoArray)
			{
				try
				{
					// Row 16 is row 0 of the chunk above. If the lookup throws, the raw world
					// coordinates are tried on the current array instead.
					tileData = ((num2 + 1 != 16) ? curTileArrayUnreachable[num, num2 + 1] : curTileArrayUnreachable[num, 0]);
				}
				catch
				{
					tileData = array[x, y + 1];
				}
			}
			else
			{
				flag = true;
			}
			flag3 = streamingTilemaps.chunk.streamingLoaded2;
		}
		else if (y != 159)
		{
			tileData = array[x, y + 1];
		}
		int num7 = tk2dTileMap2.GetTile(num, num2, 0);
		if (!gc.streamingWorld)
		{
			flag3 = true;
		}
		// flag is set when the chunk above has no array, and then no tile above is read.
		if ((y != 159 || gc.streamingWorld) && !flag)
		{
			TileData tileData3;
			// A tile above with top shape 29 makes this wall unreachable; its collider is handed
			// back further down.
			if (tileData.wallTileBeforeOffsetTop == 29 && x != -1 && y != -1)
			{
				flag2 = true;
				try
				{
					tileData3 = myTileArrayOrig[x, y];
				}
				catch
				{
					flag2 = false;
				}
			}
		}
		// Returns before any collider sizing, leaving justSetWallTop and lastStreamingTileArray2
		// as they are.
		if (justSettingUpWindow)
		{
			return;
		}
		// These tile ids are front faces: front tiles keep their collider, any other tile is
		// turned into a front.
		if ((num7 <= 7 + num6 && num7 >= num6) || num7 == 20 || num7 == 21 || num7 == 24 || num7 == 25 || num7 == 28)
		{
			if (tileData2.wallSide == wallSideType.Front)
			{
				if (justSetWallTop)
				{
					TileData tileData4 = array[num, num2];
					if (WallExist(tileData4) && tileData4.wallSize.x != 0f)
					{
						Vector2 wallSize = tileData4.wallSize;
						Vector2 wallOffset = tileData4.wallOffset;
						if (tileData2.isNearWindowS > 0)
						{
							// Next to a window on the south, the collider shrinks to 0.4 wide and
							// covers 0.08 to 0.56 above the tile centre.
							wallSize = new Vector2(0.4f, 0.48f);
							wallOffset = new Vector2(0f, 0.32f);
						}
						tileData4.wallSize = wallSize;
						tileData4.wallOffset = wallOffset;
						if (gc.streamingWorld)
						{
							try
							{
								// The pool is only asked to resize when the size really changes; a
								// tile with no collider throws here and is skipped.
								if (tileData4.wallSize != tileData4.wallCollider.size)
								{
									gc.poolsScene.ChangeWallSize(tileData4.wallCollider, wallSize, wallOffset);
								}
							}
							catch
							{
							}
						}
						SetWallNearFrontY(num, num2);
					}
				}
			}
			else
			{
				if (tileData2.wallSide == wallSideType.Top)
				{
					TileData tileData5 = array[num, num2];
					if (WallExist(tileData5) && tileData5.wallSize.x != 0f)
					{
						tileData5.wallSize = Vector2.zero;
						tileData5.wallOffset = Vector2.zero;
					}
				}
				// Front collider: 0.44 tall centred 0.1 up, so it covers -0.12 to 0.32 about the
				// tile centre, reaching the tile's top edge. Width 0.641 is a hair over the 0.64
				// tile so neighbouring colliders overlap.
				tileData2.wallSize = new Vector2(0.641f, 0.44f);
				tileData2.wallOffset = new Vector2(0f, 0.1f);
				tileData2.posX = num;
				tileData2.posY = num2;
				tileData2.wallSide = wallSideType.Front;
				if (justSetWallTop)
				{
					TileData tileData6 = array[num, num2];
					Vector2 wallSize2 = tileData6.wallSize;
					Vector2 wallOffset2 = tileData6.wallOffset;
					if (tileData2.isNearWindowS > 0)
					{
						wallSize2 = new Vector2(0.4f, 0.48f);
						wallOffset2 = new Vector2(0f, 0.32f);
					}
					tileData6.wallSize = wallSize2;
					tileData6.wallOffset = wallOffset2;
					if (gc.streamingWorld)
					{
						try
						{
							if (tileData6.wallSize != tileData6.wallCollider.size)
							{
								gc.poolsScene.ChangeWallSize(tileData6.wallCollider, wallSize2, wallOffset2);
							}
						}
						catch
						{
						}
					}
					SetWallNearFrontY(num, num2);
				}
			}
		}
		else if (flag2)
		{
			if (gc.streamingWorld)
			{
				TileData tileData7 = myTileArrayOrig[x, y];
				if (tileData7.wallCollider != null)
				{
					for (int k = 0; k < gc.streamingWorldController.chunksLoaded.Count; k++)
					{
						if (gc.streamingWorldController.chunksLoaded[k].chunkID == tileData2.chunkID)
						{
							gc.streamingWorldController.chunksLoaded[k].wallsListReal.Remove(tileData7.wallCollider.gameObject);
						}
					}
					gc.poolsScene.ResetWall(tileData7.wallCollider.gameObject, tileData7);
					tileData7.wallColliderUnreachable = tileData7.wallCollider;
					tileData7.wallCollider = null;
				}
			}
		}
		else if (tk2dTileMap2.GetTile(num, num2, 0) != -1)
		{
			if (tileData2.wallSide == wallSideType.Top)
			{
				if (justSetWallTop)
				{
					TileData tileData8 = array[num, num2];
					float num8 = 0f;
					float num9 = 0f;
					if (gc.streamingWorld)
					{
						num8 = curMyStreamingTileArray.pos.x * 10.24f;
						num9 = curMyStreamingTileArray.pos.y * 10.24f;
					}
					Physics2D.OverlapPointNonAlloc(new Vector2((float)num * 0.64f + num8, (float)num2 * 0.64f + num9), hitsAlloc);
					if (WallExist(tileData8) && tileData8.wallSize.x != 0f)
					{
						Vector2 wallSize3 = tileData8.wallSize;
						Vector2 wallOffset3 = tileData8.wallOffset;
						// Top collider: 0.72 tall centred 0.04 up covers -0.32 to 0.40, so it
						// reaches 0.08 past the tile's upper edge.
						wallSize3 = new Vector2(0.641f, 0.72f);
						wallOffset3 = new Vector2(0f, 0.04f);
						tileData8.wallSize = wallSize3;
						tileData8.wallOffset = wallOffset3;
						if (gc.streamingWorld)
						{
							try
							{
								// This reactivates a collider parked earlier by the unreachable
								// branch.
								if (gc.streamingWorld && tileData8.wallColliderUnreachable != null)
								{
									tileData8.wallColliderUnreachable.gameObject.SetActive(true);
									tileData8.wallCollider = tileData8.wallColliderUnreachable;
									tileData8.wallColliderUnreachable = null;
								}
								if (tileData8.wallSize != tileData8.wallCollider.size)
								{
									gc.poolsScene.ChangeWallSize(tileData8.wallCollider, wallSize3, wallOffset3);
								}
							}
							catch
							{
							}
						}
						SetWallNearFrontY2(num, num2);
						// Light obstacles are only placed while loading, while the chunk is not
						// fully loaded, or on the first door setup.
						if (!gc.loadComplete || !flag3 || settingDoorFirstTime)
						{
							DetermineDoorLightObstacle(origX, origY, streamingTileArray);
						}
					}
				}
			}
			else
			{
				if (tileData2.wallSide == wallSideType.Front)
				{
					TileData tileData9 = array[num, num2];
					if (WallExist(tileData9) && tileData9.wallSize.x != 0f)
					{
						tileData9.wallSize = Vector2.zero;
						tileData9.wallOffset = Vector2.zero;
					}
				}
				tileData2.wallSize = new Vector2(0.641f, 0.64f);
				tileData2.wallOffset = Vector2.zero;
				tileData2.posX = num;
				tileData2.posY = num2;
				tileData2.wallSide = wallSideType.Top;
				if (justSetWallTop)
				{
					TileData tileData10 = array[num, num2];
					Vector2 wallSize4 = tileData10.wallSize;
					Vector2 wallOffset4 = tileData10.wallOffset;
					wallSize4 = new Vector2(0.641f, 0.72f);
					wallOffset4 = new Vector2(0f, 0.04f);
					tileData10.wallSize = wallSize4;
					tileData10.wallOffset = wallOffset4;
					if (gc.streamingWorld)
					{
						try
						{
							if (tileData10.wallSize != tileData10.wallCollider.size)
							{
								gc.poolsScene.ChangeWallSize(tileData10.wallCollider, wallSize4, wallOffset4);
							}
						}
						catch
						{
						}
					}
					SetWallNearFrontY2(num, num2);
				}
			}
		}
		// Width is set after height, and only for walls whose collider has not been shrunk to
		// zero.
		TileData tileData11 = array[num, num2];
		if (WallExist(tileData11) && tileData11.wallSize.x != 0f)
		{
			SetWallSizeX(num, num2, array);
		}
		int num10 = array[num, num2].wallTileBeforeOffset;
		if (!WallExist(num, num2))
		{
			num10 = 0;
		}
		if (num10 == 13)
		{
			setWallTopSameY(num, num2, 8);
		}
		else if (num10 == 14)
		{
			setWallTopSameY(num, num2, 10);
		}
		else if (num10 == 15)
		{
			setWallTopSameY(num, num2, 11);
		}
		else if (num10 == 22)
		{
			setWallTopSameY(num, num2, 10);
		}
		else if (num10 == 23)
		{
			setWallTopSameY(num, num2, 11);
		}
		else if (num10 == 26)
		{
			setWallTopSameY(num, num2, 11);
		}
		else if (num10 == 27)
		{
			setWallTopSameY(num, num2, 10);
		}
		// Per-call state; cleared so the next tile does not pick up this chunk or top flag.
		lastStreamingTileArray2 = null;
		justSetWallTop = false;
	}

	/// <summary>
	/// Sets collider width and x offset from the wall shape and any door or window neighbours. The
	/// height is kept. Any exception only logs.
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
					// Column 16 is column 0 of the next chunk; below, column -1 is column 15 of
					// the previous one.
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
				// Clamping to 0..159 makes an edge tile its own neighbour on the outer side.
				tileData2 = tileArray[Mathf.Clamp(x + 1, 0, 159), y];
				tileData3 = tileArray[Mathf.Clamp(x - 1, 0, 159), y];
			}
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
			// Shapes 2 and 3 take full width only when the neighbour on the open side (left for 2,
			// right for 3) is a door or window.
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
				// 0.4 wide and centred covers -0.20 to 0.20, leaving a gap on both sides.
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
			case 2:
			case 6:
			case 18:
			case 21:
			case 22:
				// 0.52 wide shifted +0.06 covers -0.20 to 0.32, flush with the right tile edge;
				// the -0.06 case below is flush with the left edge.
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

	public void DestroyDoorsWindowsNearWalls(float x, float y, Agent lastHitByAgent)
	{
		// Adding half a tile before dividing rounds to the nearest tile centre; x = 1.0 gives 1.32
		// / 0.64 = 2.06, so tile 2.
		int num = (int)((x + 0.32f) / 0.64f);
		int num2 = (int)((y + 0.32f) / 0.64f);
		TileData[,] tileArray = this.tileArray;
		bool flag = false;
		if (gc.streamingWorld)
		{
			// The int cast truncates toward zero, so negative positions are moved down one; x =
			// -1.0 gives -1.06, truncated to -1, then tile -2.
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
			// Only the first door or window within 1.28 (two tiles) is destroyed.
			for (int i = 0; i < objectRealList.Count; i++)
			{
				ObjectReal objectReal = objectRealList[i];
				if (!(objectReal.objectName == "Door"))
				{
					if (!(objectReal.objectName == "Window") || !(Vector2.Distance(objectReal.curPosition, new Vector2(x, y)) < 1.28f))
					{
						continue;
					}
					// Shards spawn only for an unbroken window, and the special destroy runs only
					// once.
					Window window = (Window)objectReal;
					if (!window.broken)
					{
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
		if (!(gc.loadComplete & flag) || !tileArray[num, num2].isNearAttachedObject)
		{
			return;
		}
		List<ObjectReal> objectRealListWithDestroyed = gc.objectRealListWithDestroyed;
		// Unlike doors, every wall-mounted object in range is destroyed.
		for (int j = 0; j < objectRealListWithDestroyed.Count; j++)
		{
			ObjectReal objectReal2 = objectRealListWithDestroyed[j];
			if (!objectReal2.attachedToWall || objectReal2.destroyed || objectReal2.destroying)
			{
				continue;
			}
			if (objectReal2.objectName == "Crusher")
			{
				// A crusher is measured from its original position because it moves away from the
				// wall.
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
	/// Lays a floor tile at a world position and refreshes its eight neighbours so their edges
	/// match.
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
			tk2dTileMap2 = lastStreamingTileArray.streamingTileMaps.tilemapFloors;
			num = CorrectTile(num);
			num2 = CorrectTile(num2);
			curStreamingTileArray = null;
		}
		TileData tileData = gc.tileInfo.GetTileData(new Vector3(x, y, 0f));
		if (floorMaterial == floorMaterialType.Normal)
		{
			// Normal floor uses tile 1 with material offset 110.
			tk2dTileMap2.SetTile(num, num2, 0, 1);
			array[num, num2].floorMaterialOffset = 110;
		}
		tileData.floorMaterial = floorMaterial;
		tileArray = array;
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
			// Neighbour setup can reach into other chunks, so every queued floor map is built; the
			// queue is cleared at the end.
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
		endOfFrameSetupFloorTilemaps.Clear();
	}
}

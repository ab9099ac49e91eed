/*
 * Streams world chunks in and out around the player agents. Each frame Update places the players
 * once at the start cell, then calls ChunkChanges to find chunk-boundary crossings, then starts at
 * most one chunk spawn and one chunk destroy as coroutines. ChunkChanges turns positions into
 * chunk coordinates, queues the leading strip of chunks through LoadChunk and passes trailing
 * chunks to RemoveChunk. RemoveChunk asks CanRemoveChunk whether every player is far enough away,
 * then either cancels a queued load or queues a destroy. destroyChunkQueueTempPos must stay
 * index-aligned with destroyChunkQueue, and loadingChunk and destroyingChunk mark in-flight items
 * that the queues must not drop.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class StreamingWorld : MonoBehaviour
{
	public List<SpawnerBasic> spawnersBasic = new List<SpawnerBasic>();
	public List<Agent> agentsInChunkList = new List<Agent>();
	public List<ObjectReal> objectsInChunkList = new List<ObjectReal>();
	private List<string> worldKeyList = new List<string>();

	/// <summary>
	/// Handles each player separately, and X and Y crossings separately in the same frame. A
	/// crossing loads the chunk rows or columns ahead and queues removal of those num7 or more
	/// chunks behind.
	/// </summary>
	public void ChunkChanges()
	{
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			Agent agent = this.gc.playerAgentList[i];
			// A chunk is 10.24 units wide. The cast truncates toward zero, so negative positions
			// are shifted down one below: x = 15 gives 15.01 / 10.24 = 1.47, so chunk 1, while x =
			// -3 gives -0.29, which truncates to 0 and becomes -1.
			int num = (int)((agent.tr.position.x + 0.01f) / 10.24f);
			int num2 = (int)((agent.tr.position.y + 0.01f) / 10.24f);
			if (agent.tr.position.x < 0f)
			{
				num--;
			}
			if (agent.tr.position.y < 0f)
			{
				num2--;
			}

			// On the first pass the previous chunk is seeded with the current one, so no crossing
			// fires and nothing is removed at spawn.
			if (!this.completedFirstChunkChanges)
			{
				this.playerPrevPosX[i] = num;
				this.playerPrevPosY[i] = num2;
			}
			// Removal distance in chunks, one more than the farthest ring loaded (2, or 3 when
			// expanded). This leaves a buffer column between loaded and removed chunks.
			int num7 = 4;
			if (this.expandChunkArea)
			{
				num7 = 5;
			}

			// The second test ignores stepping straight back into the chunk just left. For
			// example, after 3 -> 4, the recent X is 3, so returning to 3 does nothing and
			// playerPrevPosX stays 4; only reaching 2 fires a westward change.
			if (num > this.playerPrevPosX[i] && num != this.playerMostRecentChunkX[i])
			{
				Debug.Log(string.Concat(new object[]
				{
					"CHANGE X: ",
					this.playerPrevPosX[i],
					" -> ",
					num
				}));
				this.UpdateGraphs(num, num2, agent);
				this.playerCurWorldPos = new Vector2((float)this.GetWorldChunkPos(num), (float)this.GetWorldChunkPos(num2));
				// Counts crossings in a row per direction; an opposite crossing only decrements
				// it. Y movement resets both X counters.
				this.consecutiveEChanges++;
				if (this.consecutiveWChanges != 0)
				{
					this.consecutiveWChanges--;
				}
				this.consecutiveNChanges = 0;
				this.consecutiveSChanges = 0;
				// After two eastward crossings in a row, the Y back-step guard is disabled with a
				// sentinel, so a following Y return is handled again.
				if (this.consecutiveEChanges >= 2)
				{
					this.playerMostRecentChunkY[i] = -999999;
				}
				// The chunk being left must be recorded before playerPrevPosX is overwritten.
				this.playerMostRecentChunkX[i] = this.playerPrevPosX[i];
				this.playerPrevPosX[i] = num;
				if (!this.smallTest)
				{
					// Loads the two columns ahead (num + 1, num + 2) across rows num2 - 2 to num2
					// + 2. Expanded mode adds rows +/-3 and a third column. Moving from 3 to 4
					// queues columns 5 and 6.
					this.LoadChunk(num + 1, num2);
					this.LoadChunk(num + 1, num2 + 1);
					this.LoadChunk(num + 1, num2 - 1);
					this.LoadChunk(num + 1, num2 + 2);
					this.LoadChunk(num + 1, num2 - 2);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num + 1, num2 + 3);
						this.LoadChunk(num + 1, num2 - 3);
					}
					this.LoadChunk(num + 2, num2);
					this.LoadChunk(num + 2, num2 + 1);
					this.LoadChunk(num + 2, num2 - 1);
					this.LoadChunk(num + 2, num2 + 2);
					this.LoadChunk(num + 2, num2 - 2);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num + 2, num2 + 3);
						this.LoadChunk(num + 2, num2 - 3);
					}
					if (this.expandChunkArea)
					{
						this.LoadChunk(num + 3, num2);
						this.LoadChunk(num + 3, num2 + 1);
						this.LoadChunk(num + 3, num2 - 1);
						this.LoadChunk(num + 3, num2 + 2);
						this.LoadChunk(num + 3, num2 - 2);
						this.LoadChunk(num + 3, num2 + 3);
						this.LoadChunk(num + 3, num2 - 3);
					}
					// Collects targets first and removes afterwards, because RemoveChunk edits
					// loadChunkQueue while it is being scanned. With num = 4 and num7 = 4, column
					// 0 and everything west of it is collected from both loaded and queued chunks.
					List<Vector2> list = new List<Vector2>();
					for (int j = 0; j < this.chunksLoaded.Count; j++)
					{
						if (this.chunksLoaded[j].chunkX <= num - num7)
						{
							list.Add(new Vector2((float)this.chunksLoaded[j].chunkX, (float)this.chunksLoaded[j].chunkY));
						}
					}
					for (int k = 0; k < this.loadChunkQueue.Count; k++)
					{
						if (this.loadChunkQueue[k].x <= num - num7)
						{
							list.Add(this.loadChunkQueue[k]);
						}
					}
					for (int l = 0; l < list.Count; l++)
					{
						this.RemoveChunk((int)list[l].x, (int)list[l].y);
					}
				}
				else
				{
					// The small-test layout tracks a single row: one chunk two ahead is loaded and
					// the one four behind is removed.
					this.LoadChunk(num + 2, num2);
					this.RemoveChunk(num - 4, num2);
				}
			}
			else if (num < this.playerPrevPosX[i] && num != this.playerMostRecentChunkX[i])
			{
				Debug.Log(string.Concat(new object[]
				{
					"CHANGE X2: ",
					this.playerPrevPosX[i],
					" -> ",
					num
				}));
				this.UpdateGraphs(num, num2, agent);
				this.playerCurWorldPos = new Vector2((float)this.GetWorldChunkPos(num), (float)this.GetWorldChunkPos(num2));
				this.consecutiveWChanges++;
				if (this.consecutiveEChanges != 0)
				{
					this.consecutiveEChanges--;
				}
				this.consecutiveNChanges = 0;
				this.consecutiveSChanges = 0;
				if (this.consecutiveWChanges >= 2)
				{
					this.playerMostRecentChunkY[i] = -999999;
				}
				this.playerMostRecentChunkX[i] = this.playerPrevPosX[i];
				this.playerPrevPosX[i] = num;
				if (!this.smallTest)
				{
					this.LoadChunk(num - 1, num2);
					this.LoadChunk(num - 1, num2 + 1);
					this.LoadChunk(num - 1, num2 - 1);
					this.LoadChunk(num - 1, num2 + 2);
					this.LoadChunk(num - 1, num2 - 2);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num - 1, num2 + 3);
						this.LoadChunk(num - 1, num2 - 3);
					}
					this.LoadChunk(num - 2, num2);
					this.LoadChunk(num - 2, num2 + 1);
					this.LoadChunk(num - 2, num2 - 1);
					this.LoadChunk(num - 2, num2 + 2);
					this.LoadChunk(num - 2, num2 - 2);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num - 2, num2 + 3);
						this.LoadChunk(num - 2, num2 - 3);
					}
					if (this.expandChunkArea)
					{
						this.LoadChunk(num - 3, num2);
						this.LoadChunk(num - 3, num2 + 1);
						this.LoadChunk(num - 3, num2 - 1);
						this.LoadChunk(num - 3, num2 + 2);
						this.LoadChunk(num - 3, num2 - 2);
						this.LoadChunk(num - 3, num2 + 3);
						this.LoadChunk(num - 3, num2 - 3);
					}
					List<Vector2> list2 = new List<Vector2>();
					for (int m = 0; m < this.chunksLoaded.Count; m++)
					{
						if (this.chunksLoaded[m].chunkX >= num + num7)
						{
							list2.Add(new Vector2((float)this.chunksLoaded[m].chunkX, (float)this.chunksLoaded[m].chunkY));
						}
					}
					for (int n = 0; n < this.loadChunkQueue.Count; n++)
					{
						if (this.loadChunkQueue[n].x >= num + num7)
						{
							list2.Add(this.loadChunkQueue[n]);
						}
					}
					for (int num3 = 0; num3 < list2.Count; num3++)
					{
						this.RemoveChunk((int)list2[num3].x, (int)list2[num3].y);
					}
				}
				else
				{
					this.LoadChunk(num - 2, num2);
					this.RemoveChunk(num + 4, num2);
				}
			}
			// Vertical changes run only outside the small-test mode. Only vertical changes call
			// ChangeCameraZPos.
			if (num2 > this.playerPrevPosY[i] && num2 != this.playerMostRecentChunkY[i] && !this.smallTest)
			{
				Debug.Log(string.Concat(new object[]
				{
					"CHANGE Y: ",
					this.playerPrevPosY[i],
					" -> ",
					num2
				}));
				// The camera is adjusted before graphs and loading are updated for the new row.
				this.ChangeCameraZPos(agent);
				this.UpdateGraphs(num, num2, agent);
				this.playerCurWorldPos = new Vector2((float)this.GetWorldChunkPos(num), (float)this.GetWorldChunkPos(num2));
				this.consecutiveNChanges++;
				if (this.consecutiveSChanges != 0)
				{
					this.consecutiveSChanges--;
				}
				this.consecutiveEChanges = 0;
				this.consecutiveWChanges = 0;
				// This is the Y counterpart of the X sentinel: two northward crossings in a row
				// clear the X back-step guard.
				if (this.consecutiveNChanges >= 2)
				{
					this.playerMostRecentChunkX[i] = -999999;
				}
				this.playerMostRecentChunkY[i] = this.playerPrevPosY[i];
				this.playerPrevPosY[i] = num2;
				if (!this.smallTest)
				{
					// Loads the two rows above (num2 + 1, num2 + 2) across columns num - 2 to num
					// + 2, plus the expanded ring when enabled.
					this.LoadChunk(num, num2 + 1);
					this.LoadChunk(num + 1, num2 + 1);
					this.LoadChunk(num - 1, num2 + 1);
					this.LoadChunk(num + 2, num2 + 1);
					this.LoadChunk(num - 2, num2 + 1);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num + 3, num2 + 1);
						this.LoadChunk(num - 3, num2 + 1);
					}
					this.LoadChunk(num, num2 + 2);
					this.LoadChunk(num + 1, num2 + 2);
					this.LoadChunk(num - 1, num2 + 2);
					this.LoadChunk(num + 2, num2 + 2);
					this.LoadChunk(num - 2, num2 + 2);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num + 3, num2 + 2);
						this.LoadChunk(num - 3, num2 + 2);
					}
					if (this.expandChunkArea)
					{
						this.LoadChunk(num, num2 + 3);
						this.LoadChunk(num + 1, num2 + 3);
						this.LoadChunk(num - 1, num2 + 3);
						this.LoadChunk(num + 2, num2 + 3);
						this.LoadChunk(num - 2, num2 + 3);
						this.LoadChunk(num + 3, num2 + 3);
						this.LoadChunk(num - 3, num2 + 3);
					}
					// Drops rows at num2 - num7 or lower. For num2 = 6 and num7 = 4, that is row 2
					// and below.
					List<Vector2> list3 = new List<Vector2>();
					for (int num4 = 0; num4 < this.chunksLoaded.Count; num4++)
					{
						if (this.chunksLoaded[num4].chunkY <= num2 - num7)
						{
							list3.Add(new Vector2((float)this.chunksLoaded[num4].chunkX, (float)this.chunksLoaded[num4].chunkY));
						}
					}
					for (int num5 = 0; num5 < this.loadChunkQueue.Count; num5++)
					{
						if (this.loadChunkQueue[num5].y <= num2 - num7)
						{
							list3.Add(this.loadChunkQueue[num5]);
						}
					}
					for (int num6 = 0; num6 < list3.Count; num6++)
					{
						this.RemoveChunk((int)list3[num6].x, (int)list3[num6].y);
					}
				}
				else
				{
					this.LoadChunk(num, num2 + 2);
					this.RemoveChunk(num, num2 - 3);
				}
			}
			else if (num2 < this.playerPrevPosY[i] && num2 != this.playerMostRecentChunkY[i] && !this.smallTest)
			{
				Debug.Log(string.Concat(new object[]
				{
					"CHANGE Y2: ",
					this.playerPrevPosY[i],
					" -> ",
					num2
				}));
				this.ChangeCameraZPos(agent);
				this.UpdateGraphs(num, num2, agent);
				this.playerCurWorldPos = new Vector2((float)this.GetWorldChunkPos(num), (float)this.GetWorldChunkPos(num2));
				this.consecutiveSChanges++;
				if (this.consecutiveNChanges != 0)
				{
					this.consecutiveNChanges--;
				}
				this.consecutiveEChanges = 0;
				this.consecutiveWChanges = 0;
				if (this.consecutiveSChanges >= 2)
				{
					this.playerMostRecentChunkX[i] = -999999;
				}
				this.playerMostRecentChunkY[i] = this.playerPrevPosY[i];
				this.playerPrevPosY[i] = num2;
				if (!this.smallTest)
				{
					this.LoadChunk(num, num2 - 1);
					this.LoadChunk(num + 1, num2 - 1);
					this.LoadChunk(num - 1, num2 - 1);
					this.LoadChunk(num + 2, num2 - 1);
					this.LoadChunk(num - 2, num2 - 1);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num + 3, num2 - 1);
						this.LoadChunk(num - 3, num2 - 1);
					}
					this.LoadChunk(num, num2 - 2);
					this.LoadChunk(num + 1, num2 - 2);
					this.LoadChunk(num - 1, num2 - 2);
					this.LoadChunk(num + 2, num2 - 2);
					this.LoadChunk(num - 2, num2 - 2);
					if (this.expandChunkArea)
					{
						this.LoadChunk(num + 3, num2 - 2);
						this.LoadChunk(num - 3, num2 - 2);
					}
					if (this.expandChunkArea)
					{
						this.LoadChunk(num, num2 - 3);
						this.LoadChunk(num + 1, num2 - 3);
						this.LoadChunk(num - 1, num2 - 3);
						this.LoadChunk(num + 2, num2 - 3);
						this.LoadChunk(num - 2, num2 - 3);
						this.LoadChunk(num + 3, num2 - 3);
						this.LoadChunk(num - 3, num2 - 3);
					}
					List<Vector2> list4 = new List<Vector2>();
					for (int num8 = 0; num8 < this.chunksLoaded.Count; num8++)
					{
						if (this.chunksLoaded[num8].chunkY >= num2 + num7)
						{
							list4.Add(new Vector2((float)this.chunksLoaded[num8].chunkX, (float)this.chunksLoaded[num8].chunkY));
						}
					}
					for (int num9 = 0; num9 < this.loadChunkQueue.Count; num9++)
					{
						if (this.loadChunkQueue[num9].y >= num2 + num7)
						{
							list4.Add(this.loadChunkQueue[num9]);
						}
					}
					for (int num10 = 0; num10 < list4.Count; num10++)
					{
						this.RemoveChunk((int)list4[num10].x, (int)list4[num10].y);
					}
				}
				else
				{
					this.LoadChunk(num, num2 - 2);
					this.RemoveChunk(num, num2 + 3);
				}
			}
		}
		// This is set only after every player has been seeded, so all players skip crossing
		// detection on the first pass.
		if (!this.completedFirstChunkChanges)
		{
			this.completedFirstChunkChanges = true;
		}
	}

	/// <summary>
	/// Chunk coordinates are converted to worldChunks indices before lookup. The queue itself
	/// stores the raw chunk coordinates.
	/// </summary>
	public void LoadChunk(int posX, int posY)
	{
		WorldChunk worldChunk = null;
		int worldChunkPos = this.GetWorldChunkPos(posX);
		int worldChunkPos2 = this.GetWorldChunkPos(posY);
		int chunkID = this.GetChunkID(worldChunkPos, worldChunkPos2);
		// If indexing throws, for example for a position off the grid, the chunk is neither set up
		// nor queued.
		try
		{
			worldChunk = this.worldChunks[worldChunkPos, worldChunkPos2];
		}
		catch
		{
			return;
		}
		// Sets up this cell, then any neighbor cells a multi-cell shape covers, giving them the
		// same chunkID. Shape 5 spans two cells (vertically for rotate 0, horizontally for rotate
		// 1), with chunkCorner choosing the side. Shape 6 spans 2x2, with chunkCorner giving the
		// cell's quadrant: 0 extends +x+y, 1 -x+y, 2 +x-y and 3 -x-y.
		this.SetupChunkWorld(worldChunkPos, worldChunkPos2, chunkID);

		if (worldChunk.chunkShape == 5)
		{
			if (worldChunk.chunkRotate == 0)
			{
				if (worldChunk.chunkCorner == 0)
				{
					this.SetupChunkWorld(worldChunkPos, worldChunkPos2 + 1, chunkID);
				}
				else if (worldChunk.chunkCorner == 1)
				{
					this.SetupChunkWorld(worldChunkPos, worldChunkPos2 - 1, chunkID);
				}
			}
			else if (worldChunk.chunkRotate == 1)
			{
				if (worldChunk.chunkCorner == 0)
				{
					this.SetupChunkWorld(worldChunkPos + 1, worldChunkPos2, chunkID);
				}
				else if (worldChunk.chunkCorner == 1)
				{
					this.SetupChunkWorld(worldChunkPos - 1, worldChunkPos2, chunkID);
				}
			}
		}
		else if (worldChunk.chunkShape == 6)
		{
			if (worldChunk.chunkCorner == 0)
			{
				this.SetupChunkWorld(worldChunkPos + 1, worldChunkPos2, chunkID);
				this.SetupChunkWorld(worldChunkPos, worldChunkPos2 + 1, chunkID);
				this.SetupChunkWorld(worldChunkPos + 1, worldChunkPos2 + 1, chunkID);
			}
			else if (worldChunk.chunkCorner == 1)
			{
				this.SetupChunkWorld(worldChunkPos - 1, worldChunkPos2, chunkID);
				this.SetupChunkWorld(worldChunkPos - 1, worldChunkPos2 + 1, chunkID);
				this.SetupChunkWorld(worldChunkPos, worldChunkPos2 + 1, chunkID);
			}
			else if (worldChunk.chunkCorner == 2)
			{
				this.SetupChunkWorld(worldChunkPos, worldChunkPos2 - 1, chunkID);
				this.SetupChunkWorld(worldChunkPos + 1, worldChunkPos2 - 1, chunkID);
				this.SetupChunkWorld(worldChunkPos + 1, worldChunkPos2, chunkID);
			}
			else if (worldChunk.chunkCorner == 3)
			{
				this.SetupChunkWorld(worldChunkPos - 1, worldChunkPos2 - 1, chunkID);
				this.SetupChunkWorld(worldChunkPos, worldChunkPos2 - 1, chunkID);
				this.SetupChunkWorld(worldChunkPos - 1, worldChunkPos2, chunkID);
			}
		}

		// Queue system

		Vector2 item = new Vector2((float)posX, (float)posY);
		// A position already queued is not added twice.
		if (!this.loadChunkQueue.Contains(item))
		{
			this.loadChunkQueue.Add(item);
			// Positions requested during SetupChunksAroundPosition are also tracked in a second
			// list, which is pruned together with the main queue.
			if (this.settingUpChunksAroundPosition)
			{
				this.loadChunksAroundPositionQueue.Add(item);
			}
			// Requesting a chunk that is waiting to be destroyed cancels that destroy, unless it
			// is the chunk being destroyed right now. The TempPos entry at the same index is
			// removed too, so the two lists stay aligned.
			if (this.destroyChunkQueue.Contains(item))
			{
				if (this.destroyingChunk != item)
				{
					int destroyIndex = this.destroyChunkQueue.IndexOf(item);
					this.destroyChunkQueue.RemoveAt(destroyIndex);
					if (destroyIndex < this.destroyChunkQueueTempPos.Count)
					{
						this.destroyChunkQueueTempPos.RemoveAt(destroyIndex);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true only if (posX, posY) appears in chunkPositions and every player is far enough
	/// away. Set transformToWorld when the list holds chunk coordinates (loadChunkQueue); leave it
	/// unset when it already holds world indices (worldChunkPositions). With no players, the result
	/// is true.
	/// </summary>
	public bool CanRemoveChunk(int posX, int posY, List<Vector2> chunkPositions, bool transformToWorld)
	{
		List<Vector2> list = new List<Vector2>();
		for (int i = 0; i < chunkPositions.Count; i++)
		{
			if (transformToWorld)
			{
				list.Add(new Vector2((float)this.GetWorldChunkPos((int)chunkPositions[i].x), (float)this.GetWorldChunkPos((int)chunkPositions[i].y)));
			}
			else
			{
				list.Add(chunkPositions[i]);
			}
		}
		Vector2 item = new Vector2((float)this.GetWorldChunkPos(posX), (float)this.GetWorldChunkPos(posY));
		// Each player resets the flag to false. A position missing from the list therefore leaves
		// it false and returns false at once.
		bool flag = true;
		for (int j = 0; j < this.gc.playerAgentList.Count; j++)
		{
			flag = false;
			int num = (int)((this.gc.playerAgentList[j].tr.position.x + 0.01f) / 10.24f);
			int num2 = (int)((this.gc.playerAgentList[j].tr.position.y + 0.01f) / 10.24f);
			if (this.gc.playerAgentList[j].tr.position.x < 0f)
			{
				num--;
			}
			if (this.gc.playerAgentList[j].tr.position.y < 0f)
			{
				num2--;
			}
			// Matches num7 in ChunkChanges, so removal there and this check agree on distance.
			int num3 = 4;
			if (this.expandChunkArea)
			{
				num3 = 5;
			}
			for (int k = 0; k < list.Count; k++)
			{
				if (list[k] == item)
				{
					WorldChunk wChunk = this.worldChunks[this.GetWorldChunkPos(posX), this.GetWorldChunkPos(posY)];
					// tempRemoveX/Y become the lower-left cell of a multi-cell chunk. RemoveChunk
					// stores this in destroyChunkQueueTempPos, and Update matches it against
					// chunksLoaded.
					this.tempRemoveX = posX;
					this.tempRemoveY = posY;
					if (wChunk.chunkShape == 5)
					{
						if (wChunk.chunkRotate == 0)
						{
							if (wChunk.chunkCorner == 0)
							{
								// For a plain chunk, with posX = 10 and num3 = 4, a player
								// qualifies at chunk x >= 14 or <= 6. On the side a multi-cell
								// shape extends, >= becomes > (and <= becomes < below), so the
								// player must be one chunk farther away there.
								if (num >= posX + num3 || num2 > posY + num3 || num <= posX - num3 || num2 <= posY - num3)
								{
									flag = true;
								}
							}
							else
							{
								this.tempRemoveY--;
								if (num >= posX + num3 || num2 >= posY + num3 || num <= posX - num3 || num2 < posY - num3)
								{
									flag = true;
								}
							}
						}
						else if (wChunk.chunkCorner == 0)
						{
							if (num > posX + num3 || num2 >= posY + num3 || num <= posX - num3 || num2 <= posY - num3)
							{
								flag = true;
							}
						}
						else
						{
							this.tempRemoveX--;
							if (num >= posX + num3 || num2 >= posY + num3 || num < posX - num3 || num2 <= posY - num3)
							{
								flag = true;
							}
						}
					}
					else if (wChunk.chunkShape == 6)
					{
						if (wChunk.chunkCorner == 0)
						{
							if (num > posX + num3 || num2 > posY + num3 || num <= posX - num3 || num2 <= posY - num3)
							{
								flag = true;
							}
						}
						else if (wChunk.chunkCorner == 1)
						{
							this.tempRemoveX--;
							if (num >= posX + num3 || num2 > posY + num3 || num < posX - num3 || num2 <= posY - num3)
							{
								flag = true;
							}
						}
						else if (wChunk.chunkCorner == 2)
						{
							this.tempRemoveY--;
							if (num > posX + num3 || num2 >= posY + num3 || num <= posX - num3 || num2 < posY - num3)
							{
								flag = true;
							}
						}
						else if (wChunk.chunkCorner == 3)
						{
							this.tempRemoveX--;
							this.tempRemoveY--;
							if (num >= posX + num3 || num2 >= posY + num3 || num < posX - num3 || num2 < posY - num3)
							{
								flag = true;
							}
						}
					}
					else if (num >= posX + num3 || num2 >= posY + num3 || num <= posX - num3 || num2 <= posY - num3)
					{
						flag = true;
					}
				}
			}
			// A single player inside the range vetoes removal for everyone.
			if (!flag)
			{
				return false;
			}
		}
		return flag;
	}
	/// <summary>
	/// Prefers cancelling a queued load over destroying. If the chunk is being loaded now, it is
	/// flagged through removeAfterLoad instead of pulled from the queue.
	/// </summary>
	public void RemoveChunk(int posX, int posY)
	{
		Vector2 vector = new Vector2((float)posX, (float)posY);
		bool flag = false;
		if (this.CanRemoveChunk(posX, posY, this.loadChunkQueue, true))
		{
			if (this.loadingChunk == vector)
			{
				this.removeAfterLoad = vector;
			}
			else
			{
				this.loadChunkQueue.Remove(vector);
				this.loadChunksAroundPositionQueue.Remove(vector);
			}
			flag = true;
		}
		// The destroy path is tried only when no queued load was cancelled. It needs the chunk to
		// be spawned (in worldChunkPositions) and far from all players.
		if (!flag && this.CanRemoveChunk(posX, posY, this.worldChunkPositions, false))
		{
			Vector2 item = new Vector2((float)posX, (float)posY);
			if (!this.destroyChunkQueue.Contains(item))
			{
				this.destroyChunkQueue.Add(item);
				// Records the lower-left anchor computed by the preceding CanRemoveChunk call, at
				// the same index as the destroy entry.
				this.destroyChunkQueueTempPos.Add(new Vector2((float)this.tempRemoveX, (float)this.tempRemoveY));
				if (this.loadChunkQueue.Contains(new Vector2((float)posX, (float)posY)))
				{
					// A pending load for the same chunk is dropped unless it is already in flight.
					if (this.loadingChunk != new Vector2((float)posX, (float)posY))
					{
						this.loadChunkQueue.Remove(new Vector2((float)posX, (float)posY));
						this.loadChunksAroundPositionQueue.Remove(new Vector2((float)posX, (float)posY));
					}
				}
			}
		}
	}

	public void EnterBuilding(Agent myPlayer)
	{
		// The flag is set before Teleport moves the player by +960 on x and y, with z set to 0.
		myPlayer.enteringBuilding = true;
		myPlayer.Teleport(new Vector3(myPlayer.tr.position.x + 960f, myPlayer.tr.position.y + 960f, 0f), true, false);
	}

	/// <summary>
	/// Per frame, after loading completes: one-time placement, then clearing quickLoadChunks once
	/// the load queue is empty, then crossing detection, then one load start and one destroy start.
	/// </summary>
	private void Update()
	{
		if (this.gc.loadCompleteReally)
		{
			if (!this.setupInitialChunks)
			{
				// The players start where the world's map begins: in the chunk of the down elevator
				// (shape 10, the map's LevelStart cell, which holds the starting point), side by side.
				// worldChunks[x, y] is chunk (x - 4, y - 4) (GetWorldChunkPos).
				for (int x = 0; x < 160; x++)
				{
					for (int y = 0; y < 160; y++)
					{
						if (this.worldChunks[x, y].chunkShape == 10)
						{
							for (int i = 0; i < this.gc.playerAgentList.Count; i++)
							{
								// Centers each player in the start chunk, offset 0.8 units per
								// isPlayer - 1, so player 1 sits at the center and player 2 is 0.8
								// to the right. If several cells have shape 10, the last one
								// scanned (x outer, y inner) wins.
								this.gc.playerAgentList[i].tr.position = new Vector3(this.gc.loadLevel.chunkSize * (float)(x - 4) + this.gc.loadLevel.halfChunkSize + 0.8f * (float)(this.gc.playerAgentList[i].isPlayer - 1), this.gc.loadLevel.chunkSize * (float)(y - 4) + this.gc.loadLevel.halfChunkSize, 0f);
							}
						}
					}
				}
				// Sets up chunks around the main player's new position.
				this.SetupChunksAroundPosition(this.gc.playerAgent, this.gc.playerAgent.tr.position, true);
			}
			if (this.quickLoadChunks && this.loadChunkQueue.Count == 0)
			{
				this.quickLoadChunks = false;
			}
			this.ChunkChanges();
			bool flag = false;
			// Starts at most one spawn per pass. Entries already spawned are discarded and the
			// loop continues to the next entry.
			while (this.loadChunkQueue.Count > 0 && !flag)
			{
				flag = true;
				bool flag2 = true;
				// Nothing new is started while the head of the destroy queue is the chunk being
				// loaded, or while the head of the load queue is still the in-flight chunk.
				if (this.destroyChunkQueue.Count > 0 && this.destroyChunkQueue[0] == this.loadingChunk)
				{
					flag2 = false;
				}
				if (this.loadChunkQueue[0] != this.loadingChunk & flag2)
				{
					List<Vector2> list = new List<Vector2>();
					for (int i = 0; i < this.gc.playerAgentList.Count; i++)
					{
						// Fractional chunk positions are used here without truncation, so
						// distances compare precisely within a chunk.
						float x = (this.gc.playerAgentList[i].tr.position.x + 0.01f) / 10.24f;
						float y = (this.gc.playerAgentList[i].tr.position.y + 0.01f) / 10.24f;
						if (this.gc.playerAgentList[i].tr.position.x < 0f)
						{
							x -= 1f;
						}
						if (this.gc.playerAgentList[i].tr.position.y < 0f)
						{
							y -= 1f;
						}
						Vector2 item = new Vector2(x, y);
						list.Add(item);
					}
					Vector2 vector = this.loadChunkQueue[0];
					for (int j = 0; j < this.loadChunkQueue.Count; j++)
					{
						for (int k = 0; k < list.Count; k++)
						{
							// Chunk centers are queue coordinates + 0.5. A candidate replaces the
							// current pick when it is nearer to any player than the pick is. For a
							// player at x = 15 (1.47), chunk 1's center 1.5 is 0.03 away.
							if (Vector2.Distance(new Vector2(this.loadChunkQueue[j].x + 0.5f, this.loadChunkQueue[j].y + 0.5f), list[k]) < Vector2.Distance(new Vector2(vector.x + 0.5f, vector.y + 0.5f), list[k]))
							{
								vector = this.loadChunkQueue[j];
							}
						}
					}
					// Moves the nearest chunk to the front of the queue; SpawnChunk is then
					// started on that front entry.
					this.loadChunkQueue.Remove(vector);
					this.loadChunksAroundPositionQueue.Remove(vector);
					this.loadChunkQueue.Insert(0, vector);
					int num = (int)this.loadChunkQueue[0].x;
					int num2 = (int)this.loadChunkQueue[0].y;
					int worldChunkPos = this.GetWorldChunkPos(num);
					int worldChunkPos2 = this.GetWorldChunkPos(num2);
					if (this.worldChunkPositions.Contains(new Vector2((float)worldChunkPos, (float)worldChunkPos2)))
					{
						// Already in the world: loadingChunk is reset to the -99999 sentinel, the
						// entry is dropped, and the loop tries the next one.
						this.loadingChunk = new Vector2(-99999f, -99999f);
						this.loadChunkQueue.RemoveAt(0);
						flag = false;
					}
					else
					{
						base.StartCoroutine(this.SpawnChunk(num, num2));
					}
				}
			}
			if (this.destroyChunkQueue.Count > 0)
			{
				bool flag3 = true;
				// Waits if the load queue's head is the chunk being destroyed, or if the destroy
				// queue's head is already in progress.
				if (this.loadChunkQueue.Count > 0 && this.loadChunkQueue[0] == this.destroyingChunk)
				{
					flag3 = false;
				}
				if (this.destroyChunkQueue[0] != this.destroyingChunk & flag3)
				{
					bool flag4 = false;
					for (int l = 0; l < this.chunksLoaded.Count; l++)
					{
						// Loaded chunks are found by the anchor cell stored in TempPos, not by the
						// requested position.
						if (this.chunksLoaded[l].chunkX == this.destroyChunkQueueTempPos[0].x && this.chunksLoaded[l].chunkY == this.destroyChunkQueueTempPos[0].y)
						{
							flag4 = true;
							// A chunk whose ID matches the one currently loading is not destroyed.
							// The entry stays queued, so it is retried next frame.
							if (this.chunksLoaded[l].chunkID != this.curLoadingChunkID)
							{
								base.StartCoroutine(this.DestroyChunk(this.chunksLoaded[l], (int)this.destroyChunkQueue[0].x, (int)this.destroyChunkQueue[0].y));
								break;
							}
							Debug.LogError(string.Concat(new object[]
							{
								"OMGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGG  - ",
								this.chunksLoaded[l].chunkX,
								", ",
								this.chunksLoaded[l].chunkY,
								" - ",
								this.chunksLoaded[l].chunkID,
								" - ",
								this.chunksLoaded[l].shape
							}));
							break;
						}
					}
					// No loaded chunk matches the anchor, so the entry and its TempPos are dropped
					// together. An error is logged unless the main player is teleporting.
					if (!flag4)
					{
						if (!this.gc.playerAgent.teleporting)
						{
							Debug.LogError(string.Concat(new object[]
							{
								"REMOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOVE  - ",
								this.destroyChunkQueue[0].x,
								", ",
								this.destroyChunkQueue[0].y,
								" - ",
								this.destroyChunkQueue.Count
							}));
						}
						this.destroyChunkQueue.RemoveAt(0);
						this.destroyChunkQueueTempPos.RemoveAt(0);
					}
				}
			}
		}
	}

	public StreamingWorld()
	{
	}
}

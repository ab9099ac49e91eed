using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// The pieces of the layer being edited, laid out row by row as CreateTileLayer made them.
	/// </summary>
	private List<LevelEditorTile> CurrentLayerTiles()
	{
		switch (currentLayer)
		{
			case "Walls":
				return wallTiles;
			case "Floors":
				return floorTiles;
			case "Floors2":
				return floorTiles2;
			case "Floors3":
				return floorTiles3;
			case "Objects":
				return objectTiles;
			case "Agents":
				return agentTiles;
			case "Lights":
				return lightTiles;
			case "PatrolPoints":
				return patrolPointTiles;
			case "Items":
				return itemTiles;
			case "Level":
				return chunkTiles;
		}
		return new List<LevelEditorTile>();
	}

	/// <summary>
	/// Index on the current layer's grid of a world coordinate. Walls and floors are 0.64 wide,
	/// the other layers 0.32, and a level chunk 16 wall tiles (10.24).
	/// </summary>
	private int LayerTileIndex(float worldPos)
	{
		if (currentLayer == "Level")
		{
			return (int)((worldPos + 0.32f) / 10.24f);
		}
		if (currentLayer == "Walls" || currentLayer == "Floors" || currentLayer == "Floors2" || currentLayer == "Floors3")
		{
			return (int)((worldPos + 0.32f) / 0.64f);
		}
		return (int)((worldPos + 0.16f) / 0.32f);
	}

	/// <summary>
	/// The piece of the current layer at grid position (x, y), or null outside the grid.
	/// </summary>
	private LevelEditorTile LayerTileAt(List<LevelEditorTile> tileList, int x, int y)
	{
		if (tileList.Count == 0)
		{
			return null;
		}
		int width = (int)tileList[tileList.Count - 1].posX + 1;
		int height = (int)tileList[tileList.Count - 1].posY + 1;
		if (x < 0 || y < 0 || x >= width || y >= height)
		{
			return null;
		}
		return tileList[y * width + x];
	}

	/// <summary>
	/// The piece of the current layer under the pointer, or null off the grid. In level mode the
	/// chunk selection box is moved onto the chunk cell under the pointer (hidden off the grid or
	/// over the interface).
	/// </summary>
	public LevelEditorTile GetTile()
	{
		Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		int x = LayerTileIndex(vector.x);
		int y = LayerTileIndex(vector.y);
		LevelEditorTile tile = null;
		if (vector.x >= -0.64f && vector.y >= -0.64f)
		{
			tile = LayerTileAt(CurrentLayerTiles(), x, y);
		}
		if (levelMode)
		{
			if (tile != null && !overInterface)
			{
				chunkSelectionBox.SetActive(true);
				chunkSelectionBox.transform.position = new Vector3(5f + tile.posX * 10.2f, 5f + tile.posY * 10.2f, chunkSelectionBox.transform.position.z);
			}
			else
			{
				chunkSelectionBox.SetActive(false);
			}
		}
		return tile;
	}

	/// <summary>
	/// Marks or unmarks a piece on the selection-box map (0.32 grid; a 0.64 piece is marked at
	/// its centre cell). Level chunks show their selection in the interface only.
	/// </summary>
	private void SetSelectionBox(LevelEditorTile tile, bool selected)
	{
		if (tile.tileType == "Level")
		{
			return;
		}
		int x = (int)tile.posX;
		int y = (int)tile.posY;
		if (tile.tileType == "Walls" || tile.tileType == "Floors")
		{
			x *= 2;
			y *= 2;
		}
		if (selected)
		{
			tilemapSelectionBox.SetTile(x, y, 0, interfaceSprites.GetSpriteIdByName("SelectionBoxBlackSmall"));
		}
		else
		{
			tilemapSelectionBox.ClearTile(x, y, 0);
		}
	}

	/// <summary>
	/// Adds a piece to the selection. Batches pass false and refresh the interface once at the
	/// end.
	/// </summary>
	public void SelectTile(LevelEditorTile tile, bool updateInterface)
	{
		if (tile == null || selectedTiles.Contains(tile))
		{
			return;
		}
		selectedTiles.Add(tile);
		SetSelectionBox(tile, true);
		if (updateInterface)
		{
			UpdateInterface(false);
		}
	}

	public void DeselectTile(LevelEditorTile tile, bool updateInterface)
	{
		if (tile == null)
		{
			return;
		}
		selectedTiles.Remove(tile);
		SetSelectionBox(tile, false);
		if (updateInterface)
		{
			UpdateInterface(false);
		}
	}

	/// <summary>
	/// Left-click on a piece. Select mode selects it (a fresh press without Shift replaces the
	/// selection; a press that started on a selected piece deselects). Draw mode fills it from the
	/// active panel, or in level mode places the chosen chunk with its top-left cell here.
	/// </summary>
	public void LeftClickAction(LevelEditorTile tile)
	{
		if (tile == null)
		{
			return;
		}
		if (mode == "Select")
		{
			if (deselecting)
			{
				DeselectTile(tile, true);
				return;
			}
			if (!holdingLeftMouse && !usingSquare && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
			{
				ClearSelections(false);
			}
			SelectTile(tile, true);
			return;
		}
		if (levelMode)
		{
			PlaceChunkLevelMode(tile);
			return;
		}
		if (GetTileName() == "")
		{
			return;
		}
		// The panel's setters write to the selection, which Draw mode keeps empty; the piece is
		// selected only while they run.
		tile.tileFilled = true;
		selectedTiles.Add(tile);
		SetTileName();
		SetSpawnChance();
		SetSpawnChance2();
		SetSpawnChance3();
		SetOwnedByID();
		SetOwnerID();
		SetExtraVar();
		SetExtraVarString();
		SetExtraVarString2();
		SetExtraVarString3();
		SetExtraVarString4();
		SetImportant();
		SetDirection();
		SetOneOfEachScene();
		SetMultipleInChunk();
		SetPrison();
		SetFloorLayer();
		SetPatrolNum();
		SetPointNum();
		SetObjectCountNum();
		SetDefaultGoal();
		SetProtectsProperty();
		SetLightSize();
		SetLightSizeMedX();
		SetLightSizeMedY();
		SetOnlyFull();
		SetOnlyMed();
		SetScenarioChunk();
		SetScenarioChoice();
		selectedTiles.Remove(tile);
	}

	/// <summary>
	/// Places the chunk named in the Draw panel (loadedChunkData, or an Empty/Randomized
	/// placeholder of chunkShapelevelMode) on the level with its anchor cell at tile. Long chunks
	/// take the cell above (or to the right when rotated), huge ones the 2x2 block; all cells
	/// share a new chunk id and only the anchor is the main tile.
	/// </summary>
	private void PlaceChunkLevelMode(LevelEditorTile tile)
	{
		string chunkTileName = tileNameChunk.text;
		if (loadedChunkData != null)
		{
			chunkTileName = loadedChunkData.chunkName;
		}
		else if (!chunkTileName.StartsWith("Empty") && !chunkTileName.StartsWith("Randomized"))
		{
			return;
		}
		int myShape = chunkShapelevelMode;
		if (loadedChunkData != null)
		{
			myShape = loadedChunkData.shape;
		}
		int myRotation = 0;
		int myDirectionX = 0;
		int myDirectionY = 0;
		if (rotationChunk.text != "")
		{
			myRotation = int.Parse(rotationChunk.text);
		}
		if (directionXChunk.text != "")
		{
			myDirectionX = int.Parse(directionXChunk.text);
		}
		if (directionYChunk.text != "")
		{
			myDirectionY = int.Parse(directionYChunk.text);
		}
		int x = (int)tile.posX;
		int y = (int)tile.posY;
		List<LevelEditorTile> cells = new List<LevelEditorTile>();
		cells.Add(tile);
		if (myShape == 5)
		{
			cells.Add(myRotation == 0 ? LayerTileAt(chunkTiles, x, y + 1) : LayerTileAt(chunkTiles, x + 1, y));
		}
		else if (myShape == 6)
		{
			cells.Add(LayerTileAt(chunkTiles, x + 1, y));
			cells.Add(LayerTileAt(chunkTiles, x, y + 1));
			cells.Add(LayerTileAt(chunkTiles, x + 1, y + 1));
		}
		// A chunk that would run off the level is not placed.
		if (cells.Contains(null))
		{
			return;
		}
		foreach (LevelEditorTile cell in cells)
		{
			if (cell.tileFilled)
			{
				ClearTileLevelMode(cell);
			}
		}
		chunkIDCount++;
		foreach (LevelEditorTile cell in cells)
		{
			cell.tileFilled = true;
			cell.tileName = chunkTileName;
			cell.chunkID = chunkIDCount;
			cell.chunkShape = myShape;
			cell.chunkMainTile = cell == tile;
			cell.rotation = myRotation;
			cell.directionX = myDirectionX;
			cell.directionY = myDirectionY;
			cell.description = loadedChunkData != null ? loadedChunkData.description : "";
			cell.specificQuest = "";
		}
		if (loadedChunkData != null)
		{
			LoadChunkData(loadedChunkData, x, y, !usingSquare, tile);
			if (!chunkDataLevelList.Contains(loadedChunkData))
			{
				chunkDataLevelList.Add(loadedChunkData);
			}
		}
		else
		{
			CreateRandomizedChunk(chunkTileName, myShape, x, y, !usingSquare);
		}
	}

	/// <summary>
	/// Right-click. Select mode drops the whole selection (the tile may be null there). Draw mode
	/// empties the piece, or in level mode removes the chunk it belongs to.
	/// </summary>
	public void RightClickAction(LevelEditorTile tile)
	{
		if (mode == "Select")
		{
			ClearSelections(false);
			return;
		}
		if (tile == null || !tile.tileFilled)
		{
			return;
		}
		if (levelMode)
		{
			ClearTileLevelMode(tile);
			return;
		}
		tile.tileFilled = false;
		tile.tileName = "";
		tile.tileMap.ClearTile((int)tile.posX, (int)tile.posY, 0);
		if (!usingSquare)
		{
			tile.tileMap.Build();
		}
	}

	/// <summary>
	/// Removes the level chunk that tile belongs to: its contents are cleared back to border
	/// walls, its quest marker goes, and every cell sharing its chunk id is emptied.
	/// </summary>
	public void ClearTileLevelMode(LevelEditorTile tile)
	{
		LevelEditorTile mainTile = tile;
		List<LevelEditorTile> cells = new List<LevelEditorTile>();
		foreach (LevelEditorTile cell in chunkTiles)
		{
			if (cell == tile || (tile.chunkID != 0 && cell.chunkID == tile.chunkID))
			{
				cells.Add(cell);
				if (cell.chunkMainTile)
				{
					mainTile = cell;
				}
			}
		}
		ClearTileRanges((int)mainTile.posX, (int)mainTile.posY, mainTile.chunkShape, mainTile.rotation, true);
		bool hadQuest = mainTile.specificQuest != "";
		foreach (LevelEditorTile cell in cells)
		{
			selectedTiles.Remove(cell);
			cell.tileFilled = false;
			cell.tileName = "";
			cell.chunkID = 0;
			cell.chunkShape = 0;
			cell.chunkMainTile = false;
			cell.rotation = 0;
			cell.directionX = 0;
			cell.directionY = 0;
			cell.description = "";
		}
		if (hadQuest)
		{
			ClearQuest(mainTile);
		}
		if (!usingSquare)
		{
			BuildAllTiles();
		}
	}

	/// <summary>
	/// The pointer moved onto another piece: the hover box follows it, and a held button keeps
	/// drawing, erasing or selecting on each piece passed over.
	/// </summary>
	public void EnteredTile()
	{
		LevelEditorTile tile = GetTile();
		if (tile == null || clickedOverInterface)
		{
			return;
		}
		if (levelMode && (mode != "Draw" || !holdingLeftMouse))
		{
			foreach (LevelEditorTile cell in chunkTiles)
			{
				if (cell.chunkMainTile && tile.chunkID != 0 && cell.chunkID == tile.chunkID)
				{
					tile = cell;
					break;
				}
			}
		}
		if (holdingLeftMouse)
		{
			LeftClickAction(tile);
		}
		else if (holdingRightMouse)
		{
			RightClickAction(tile);
		}
	}

	/// <summary>
	/// Ends a press. In chunk editing a press with the Walls or Floors panel or in Select mode
	/// drew a box (see HeldMouseButton); on release every piece of the current layer inside it is
	/// selected, or in Draw mode filled (left) or emptied (right), and the map is rebuilt once.
	/// </summary>
	public void ReleasedMouseButton(int buttonNum)
	{
		if (buttonNum == 0)
		{
			holdingLeftMouse = false;
		}
		else
		{
			holdingRightMouse = false;
		}
		// Select mode draws its box with the left button only.
		if (mode == "Select" && buttonNum == 1)
		{
			return;
		}
		RectTransform rectTransform = squareSelect;
		if (mode != "Select")
		{
			rectTransform = squareSelect2;
		}
		if (!rectTransform.gameObject.activeSelf)
		{
			return;
		}
		rectTransform.gameObject.SetActive(false);
		Vector3 squareEndWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		int minX = LayerTileIndex(Mathf.Min(squareSelectStart.x, squareEndWorld.x));
		int maxX = LayerTileIndex(Mathf.Max(squareSelectStart.x, squareEndWorld.x));
		int minY = LayerTileIndex(Mathf.Min(squareSelectStart.y, squareEndWorld.y));
		int maxY = LayerTileIndex(Mathf.Max(squareSelectStart.y, squareEndWorld.y));
		List<LevelEditorTile> tileList = CurrentLayerTiles();
		usingSquare = true;
		if (mode == "Select" && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
		{
			ClearSelections(false);
		}
		for (int y = minY; y <= maxY; y++)
		{
			for (int x = minX; x <= maxX; x++)
			{
				LevelEditorTile tile = LayerTileAt(tileList, x, y);
				if (tile == null)
				{
					continue;
				}
				if (mode == "Select")
				{
					SelectTile(tile, false);
				}
				else if (buttonNum == 0)
				{
					LeftClickAction(tile);
				}
				else
				{
					RightClickAction(tile);
				}
			}
		}
		usingSquare = false;
		if (tileList.Count > 0 && tileList[0].tileMap != null)
		{
			tileList[0].tileMap.Build();
		}
		UpdateInterface(false);
	}
}

// Stand-in for 2D Toolkit's tile map (the plug-in is not here): keeps the tile set at each cell of
// each layer (-1 where none) and converts between cells and world positions. Nothing is drawn;
// Build only makes sure the render data object is there.
using System.Collections.Generic;
using UnityEngine;

public class tk2dTileMap : MonoBehaviour
{
	public int width = 256;
	public int height = 256;
	// Tile positions are the cells' lower-left corners.
	public Vector3 tileSize = new Vector3(0.64f, 0.64f, 0f);
	public Vector3 tileOrigin = Vector3.zero;

	private readonly List<int[]> layers = new List<int[]>();
	private GameObject _renderData;

	public GameObject renderData
	{
		get
		{
			if (_renderData == null)
			{
				_renderData = new GameObject(name + " render Data");
				_renderData.transform.SetParent(transform, false);
			}
			return _renderData;
		}
		set { _renderData = value; }
	}

	private int[] Layer(int layer, bool create)
	{
		while (create && layers.Count <= layer)
		{
			int[] cells = new int[width * height];
			for (int i = 0; i < cells.Length; i++)
			{
				cells[i] = -1;
			}
			layers.Add(cells);
		}
		return layer < layers.Count ? layers[layer] : null;
	}

	private bool InRange(int x, int y, int layer)
	{
		return x >= 0 && y >= 0 && x < width && y < height && layer >= 0;
	}

	public int GetTile(int x, int y, int layer)
	{
		if (!InRange(x, y, layer))
		{
			return -1;
		}
		int[] cells = Layer(layer, false);
		return cells == null ? -1 : cells[y * width + x];
	}

	public void SetTile(int x, int y, int layer, int tile)
	{
		if (!InRange(x, y, layer))
		{
			return;
		}
		Layer(layer, true)[y * width + x] = tile;
	}

	public void ClearTile(int x, int y, int layer)
	{
		SetTile(x, y, layer, -1);
	}

	public void Build()
	{
		GameObject data = renderData;
		data.name = name + " render Data";
	}

	public Vector3 GetTilePosition(int x, int y)
	{
		return transform.position + new Vector3(x * tileSize.x + tileOrigin.x, y * tileSize.y + tileOrigin.y, 0f);
	}

	public bool GetTileAtPosition(Vector3 position, out int x, out int y)
	{
		Vector3 local = position - transform.position - tileOrigin;
		x = Mathf.FloorToInt(local.x / tileSize.x);
		y = Mathf.FloorToInt(local.y / tileSize.y);
		return x >= 0 && y >= 0 && x < width && y < height;
	}
}

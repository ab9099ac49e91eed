using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TileInfo's field block and its setup: the level's tile array, the level-wide tk2d tile maps,
/// the chunk-resolution state the other pieces share, and the helpers that turn world tile indices
/// into chunk-local ones for a streaming world.
/// </summary>
public partial class TileInfo : MonoBehaviour
{
	public GameController gc;

	public LoadLevel loadLevel;

	public TileLogic tileLogic;

	/// <summary>
	/// The level's tiles, indexed [x, y] with 16 tiles per chunk: levelSizeAxis * 16 on a side,
	/// 160 at most. In a streaming world it is repointed at the chunk array being worked on.
	/// </summary>
	public TileData[,] tileArray;

	/// <summary>
	/// Scratch tiles for GetTileData32, one per half-tile cell of a chunk (32 by 32).
	/// </summary>
	public TileData[,] tempTileData;

	public TileData[,] myTileArrayOrig;

	public TileData[,] curMyTileArray;

	public TileData[,] curMyTileArrayShadowSpecial;

	public TileData[,] curTileArrayUnreachable;

	public StreamingTileArray curStreamingTileArray;

	public StreamingTileArray lastStreamingTileArray;

	public StreamingTileArray lastStreamingTileArray2;

	public StreamingTileArray lastStreamingTileArray3;

	public StreamingTileArray curMyStreamingTileArray;

	public bool curNoArray;

	public tk2dTileMap tilemapWalls;

	public tk2dTileMap tilemapWallsOriginal;

	public tk2dTileMap tilemapWallTops;

	public tk2dTileMap tilemapFloors;

	public tk2dTileMap tilemapFloors2;

	public tk2dTileMap tilemapFloors3;

	public tk2dTileMap tilemapFloors4;

	public tk2dTileMap tilemapLiquid;

	public tk2dTileMap tilemapShadows;

	public tk2dTileMap tilemapOverlays;

	public tk2dTileMap tilemapOutsideE;

	public tk2dTileMap tilemapOutsideW;

	public tk2dTileMap curMyTilemapWalls;

	public tk2dTileMap edgeMapsWallTops;

	/// <summary>
	/// Sprite given to a wall's LightObstacle child when the wall stands beside a door.
	/// </summary>
	public Sprite LightObstacleNearDoor;

	public Collider2D[] hitsAlloc;

	public List<string> doorLightObstacles = new List<string>();

	public List<int> lightsOffList = new List<int>();

	public int origX;

	public int origY;

	public bool justSetWallTop;

	public bool justSettingUpWindow;

	public bool settingDoorFirstTime;

	public bool clearingDoorWindowWalls;

	public bool playerBuildingFloor;

	public bool destroyingWallRpc;

	public bool fewerWallExistStreamChecks;

	public bool fewerWallTopStreamChecks;

	public bool buildNow;

	public bool buildNow2;

	public bool endOfFrameBuild;

	public bool endOfFrameBuild2;

	public bool cantRegen;

	public bool wallsDirtied;

	public int numWallsDirtied;

	public int conveyorBeltPosition;

	public int oozeMinimapCount;

	/// <summary>
	/// Furthest lake edges reached so far, as world positions, with the matching tile indices.
	/// </summary>
	public float lakeN;

	public float lakeS;

	public float lakeE;

	public float lakeW;

	public int lakeNTile;

	public int lakeSTile;

	public int lakeETile;

	public int lakeWTile;

	/// <summary>
	/// Like the other ScriptObject components, this relies on GameController.gameController
	/// already being set. The level-wide tile maps are scene objects found by name; streamed
	/// chunks carry their own maps under the same names.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		loadLevel = GetComponent<LoadLevel>();
		tileLogic = GetComponent<TileLogic>();
		hitsAlloc = new Collider2D[100];
		tileArray = new TileData[160, 160];
		for (int x = 0; x < 160; x++)
		{
			for (int y = 0; y < 160; y++)
			{
				tileArray[x, y] = new TileData();
			}
		}
		tempTileData = new TileData[32, 32];
		for (int x = 0; x < 32; x++)
		{
			for (int y = 0; y < 32; y++)
			{
				tempTileData[x, y] = new TileData();
			}
		}
		myTileArrayOrig = tileArray;
		tilemapWalls = GameObject.Find("TileMapWalls").GetComponent<tk2dTileMap>();
		// GetEdgeMaps and the wall helpers repoint tilemapWalls at streamed chunks; this keeps
		// the level's own map so a level reset can put it back.
		tilemapWallsOriginal = tilemapWalls;
		tilemapWallTops = GameObject.Find("TileMapWallTops").GetComponent<tk2dTileMap>();
		tilemapFloors = GameObject.Find("TileMapFloors").GetComponent<tk2dTileMap>();
		tilemapFloors2 = GameObject.Find("TileMapFloors2").GetComponent<tk2dTileMap>();
		tilemapFloors3 = GameObject.Find("TileMapFloors3").GetComponent<tk2dTileMap>();
		tilemapFloors4 = GameObject.Find("TileMapFloors4").GetComponent<tk2dTileMap>();
		tilemapLiquid = GameObject.Find("TileMapLiquid").GetComponent<tk2dTileMap>();
		tilemapShadows = GameObject.Find("TileMapShadows").GetComponent<tk2dTileMap>();
		tilemapOverlays = GameObject.Find("TileMapOverlays").GetComponent<tk2dTileMap>();
		tilemapOutsideE = GameObject.Find("TileMapOutsideE").GetComponent<tk2dTileMap>();
		tilemapOutsideW = GameObject.Find("TileMapOutsideW").GetComponent<tk2dTileMap>();
		curMyTilemapWalls = tilemapWalls;
	}

	private void Start()
	{
		// Collects the level's conveyor belts once loading completes, for SetConveyorBelt. The streaming world has no level tile array.
		if (!gc.streamingWorld)
		{
			StartCoroutine(StartConveyorBelts());
		}
	}

	/// <summary>
	/// World tile index to the index inside its 16-tile chunk, 0..15. Negative indices belong to
	/// chunks below zero, so -1 gives 15.
	/// </summary>
	public int CorrectTile(int tile)
	{
		return ((tile % 16) + 16) % 16;
	}

	/// <summary>
	/// Like CorrectTile, but for maps that carry a one-cell border (wall tops, shadows): an index
	/// already within -1..16 is kept, so the border cells stay on this chunk's map and the callers
	/// can pass them on to the neighbour.
	/// </summary>
	public int CorrectTile2(int tile)
	{
		if (tile >= -1 && tile <= 16)
		{
			return tile;
		}
		return CorrectTile(tile);
	}

	/// <summary>
	/// CorrectTile on the half-tile grid: 32 cells per chunk, 0..31.
	/// </summary>
	public int CorrectTile32(int tile)
	{
		return ((tile % 32) + 32) % 32;
	}

	/// <summary>
	/// Finds the loaded streaming chunk that holds world tile (x, y), leaves it in
	/// curStreamingTileArray and lastStreamingTileArray and returns its tile array. With no chunk there,
	/// curStreamingTileArray is null and the level's tileArray is returned.
	/// </summary>
	public TileData[,] GetTileArray(int x, int y)
	{
		curStreamingTileArray = null;
		int chunkX = (x >= 0) ? (x / 16) : ((x + 1) / 16 - 1);
		int chunkY = (y >= 0) ? (y / 16) : ((y + 1) / 16 - 1);
		List<StreamingTileArray> tileArrays = gc.streamingWorldController.tileArrays;
		for (int i = 0; i < tileArrays.Count; i++)
		{
			if (tileArrays[i].pos.x == chunkX && tileArrays[i].pos.y == chunkY)
			{
				curStreamingTileArray = tileArrays[i];
				lastStreamingTileArray = tileArrays[i];
				return tileArrays[i].tileArray;
			}
		}
		return tileArray;
	}

	/// <summary>
	/// Puts a pooled tile back to the state of a new TileData, so a reused chunk array starts
	/// empty.
	/// </summary>
	public void RevertTileData(TileData tileData)
	{
		tileData.chunkID = 0;
		tileData.privateProperty = 0;
		tileData.privateProperty2 = 0;
		tileData.prison = 0;
		tileData.prisonOpened = false;
		tileData.hole = false;
		tileData.solidObject = false;
		tileData.notRealObject = false;
		tileData.conveyorBelt = false;
		tileData.tracks = false;
		tileData.bush = false;
		tileData.lockdownWall = false;
		tileData.lockdownWallJustWentUp = false;
		tileData.dangerousToWalk = false;
		tileData.water = false;
		tileData.waterEdge = false;
		tileData.ice = false;
		tileData.organic = false;
		tileData.lake = false;
		tileData.arenaFloor = false;
		tileData.incinerator = false;
		tileData.futureHole = false;
		tileData.poisonWaterType.Clear();
		tileData.poisonWaterFake = false;
		tileData.bridge = false;
		tileData.panicRoom = false;
		tileData.wallJustDestroyed = false;
		tileData.waterReal = null;
		tileData.waterRealID = 0;
		tileData.owner = 0;
		tileData.barsOwner = 0;
		tileData.wallMaterial = wallMaterialType.None;
		tileData.wallMaterialOriginal = wallMaterialType.None;
		tileData.wallTileBeforeOffset = 0;
		tileData.direction = "";
		tileData.wallMaterialOffset = 0;
		tileData.wallMaterialOffsetTop = 0;
		tileData.wallTileBeforeOffsetTop = -1;
		tileData.wallSide = wallSideType.None;
		tileData.floorMaterial = floorMaterialType.None;
		tileData.floorMaterial3 = floorMaterialType.None;
		tileData.floorMaterial4 = floorMaterialType.None;
		tileData.floorTileBeforeOffset = 0;
		tileData.floorTileBeforeOffset3 = 0;
		tileData.floorTileBeforeOffset4 = 0;
		tileData.floorMaterialOffset = 0;
		tileData.floorMaterialOffset3 = 0;
		tileData.floorMaterialOffset4 = 0;
		tileData.wallFrontVariation = false;
		tileData.isNearDoor = 0;
		tileData.isNearDoorGeneral = false;
		tileData.isNearAttachedObject = false;
		tileData.isNearWindowS = 0;
		tileData.posX = 0;
		tileData.posY = 0;
		tileData.destroyedWall = false;
		tileData.destroyedWindow = false;
		tileData.spillWater = false;
		tileData.spillOil = false;
		tileData.spillOoze = false;
		tileData.groundFire = false;
		tileData.lockdownZone = 0;
		tileData.wallSize = Vector2.zero;
		tileData.wallOffset = Vector2.zero;
		tileData.wallCollider = null;
		tileData.wallColliderUnreachable = null;
	}

	/// <summary>
	/// Sets up the wall pieces of every tile that holds a wall. When buildingStreamingChunk is
	/// true the tiles are the chunk's, which becomes lastStreamingTileArray so SetupWallTile
	/// resolves its neighbours through it; otherwise they are the level's tileArray.
	/// </summary>
	public void SetupWallTiles(bool buildingStreamingChunk, StreamingTileArray myStreamingTileArray)
	{
		TileData[,] myTileArray = tileArray;
		if (buildingStreamingChunk)
		{
			lastStreamingTileArray = myStreamingTileArray;
			myTileArray = myStreamingTileArray.tileArray;
		}
		for (int x = 0; x < myTileArray.GetLength(0); x++)
		{
			for (int y = 0; y < myTileArray.GetLength(1); y++)
			{
				if (myTileArray[x, y].wallMaterial != wallMaterialType.None)
				{
					SetupWallTile(x, y, false);
				}
			}
		}
	}

	/// <summary>
	/// Picks the edge shape of every floor tile on layers 0, 3 and 4 that holds a floor there.
	/// The tiles come from the chunk or the level as in SetupWallTiles.
	/// </summary>
	public void SetupFloorTiles(bool buildingStreamingChunk, StreamingTileArray myStreamingTileArray)
	{
		TileData[,] myTileArray = tileArray;
		if (buildingStreamingChunk)
		{
			lastStreamingTileArray = myStreamingTileArray;
			myTileArray = myStreamingTileArray.tileArray;
		}
		for (int x = 0; x < myTileArray.GetLength(0); x++)
		{
			for (int y = 0; y < myTileArray.GetLength(1); y++)
			{
				TileData tileData = myTileArray[x, y];
				if (tileData.floorMaterial != floorMaterialType.None)
				{
					SetupFloorTile(x, y, 0);
				}
				if (tileData.floorMaterial3 != floorMaterialType.None)
				{
					SetupFloorTile(x, y, 3);
				}
				if (tileData.floorMaterial4 != floorMaterialType.None)
				{
					SetupFloorTile(x, y, 4);
				}
			}
		}
	}
}

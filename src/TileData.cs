/*
 * Serializable record of one map tile's state: flags for terrain, hazards, walls, spills and
 * ownership, the wall and floor materials with their tile offsets, and references to its Water and
 * wall colliders. It has no methods; every field is public and read or written directly.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TileData
{
    public int chunkID;
    public int privateProperty;
    public int privateProperty2;
    public int prison;
    public bool prisonOpened;
    public bool hole;
    public bool solidObject;
    public bool notRealObject;
    public bool conveyorBelt;
    public bool tracks;
    public bool bush;
    public bool lockdownWall;
    public bool lockdownWallJustWentUp;
    public bool dangerousToWalk;
    public bool water;
    public bool waterEdge;
    public bool ice;
    public bool organic;
    public bool lake;
    public bool arenaFloor;
    public bool incinerator;
    public bool futureHole;

    /// <summary>
    /// Starts as an empty list, so a new instance can be added to without a null check.
    /// </summary>
    public List<string> poisonWaterType = new List<string>();

    public bool poisonWaterFake;
    public bool bridge;
    public bool panicRoom;
    public bool wallJustDestroyed;
    public Water waterReal;
    public int waterRealID;
    public int owner;
    public int barsOwner;
    public wallMaterialType wallMaterial;
    public wallMaterialType wallMaterialOriginal;
    public int wallTileBeforeOffset;
    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public string direction = "";
    public int wallMaterialOffset;
    public int wallMaterialOffsetTop;
    /// <summary>
    /// Starts at -1, while the other offset fields start at 0.
    /// </summary>
    public int wallTileBeforeOffsetTop = -1;
    public wallSideType wallSide;
    public floorMaterialType floorMaterial;
    /// <summary>
    /// Floor fields come in three sets, unsuffixed, 3 and 4, each pairing a floorMaterialType with
    /// a before-offset and an offset.
    /// </summary>
    public floorMaterialType floorMaterial3;
    public floorMaterialType floorMaterial4;
    public int floorTileBeforeOffset;
    public int floorTileBeforeOffset3;
    public int floorTileBeforeOffset4;
    public int floorMaterialOffset;
    public int floorMaterialOffset3;
    public int floorMaterialOffset4;
    public bool wallFrontVariation;
    public int isNearDoor;
    public bool isNearDoorGeneral;
    public bool isNearAttachedObject;
    public int isNearWindowS;
    public int posX;
    public int posY;
    public bool destroyedWall;
    public bool destroyedWindow;
    public bool spillWater;
    public bool spillOil;
    public bool spillOoze;
    public bool groundFire;
    public int lockdownZone;
    public Vector2 wallSize;
    public Vector2 wallOffset;
    /// <summary>
    /// wallCollider and wallColliderUnreachable are separate BoxCollider2D references, each set
    /// independently.
    /// </summary>
    public BoxCollider2D wallCollider;
    public BoxCollider2D wallColliderUnreachable;
}

/*
 * Performs build-mode edits for an agent: it places or removes walls, floors and spawned objects
 * on the local tile map, then reports each change to the agent's objectMult. It also owns four
 * selection-box sprites in the world-space GUI, which it finds by name in Awake. It stores them in
 * three parallel lists indexed by spriteNum. FindExistingObject uses a box's position and the
 * cursor position to find an object already at the build spot.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildMode : MonoBehaviour
{
    GameController gc;

    /// <summary>
    /// The three lists are filled in the same order, so index n in each refers to the same box;
    /// spriteNum must be 0 to 3 or the lookup throws.
    /// </summary>
    List<GameObject> buildSelectionBox = new List<GameObject>();
    List<Transform> buildSelectionBoxTr = new List<Transform>();
    List<SpriteRenderer> buildSelectionBoxSprite = new List<SpriteRenderer>();

    /// <summary>
    /// True only while BuildObject spawns and records its object, and reset before that method
    /// returns.
    /// </summary>
    public bool buildingObject;

    void Awake()
    {
        gc = GameController.gameController;
        buildSelectionBox.Add(gc.worldSpaceGUI.transform.Find("BuildSelectionBox").gameObject);
        buildSelectionBox.Add(gc.worldSpaceGUI.transform.Find("BuildSelectionBox2").gameObject);
        buildSelectionBox.Add(gc.worldSpaceGUI.transform.Find("BuildSelectionBox3").gameObject);
        buildSelectionBox.Add(gc.worldSpaceGUI.transform.Find("BuildSelectionBox4").gameObject);
        
        buildSelectionBoxTr.Add(buildSelectionBox[0].transform);
        buildSelectionBoxTr.Add(buildSelectionBox[1].transform);
        buildSelectionBoxTr.Add(buildSelectionBox[2].transform);
        buildSelectionBoxTr.Add(buildSelectionBox[3].transform);

        buildSelectionBoxSprite.Add(buildSelectionBox[0].GetComponent<SpriteRenderer>());
        buildSelectionBoxSprite.Add(buildSelectionBox[1].GetComponent<SpriteRenderer>());
        buildSelectionBoxSprite.Add(buildSelectionBox[2].GetComponent<SpriteRenderer>());
        buildSelectionBoxSprite.Add(buildSelectionBox[3].GetComponent<SpriteRenderer>());
    }

    public void SetSelectionBoxActive(int spriteNum)
    {
        buildSelectionBox[spriteNum].SetActive(true);
    }

    public void SetSelectionBoxInactive(int spriteNum)
    {
        buildSelectionBox[spriteNum].SetActive(false);
    }

    /// <summary>
    /// The local tile is changed first and then passed to objectMult; the other build and remove
    /// methods follow the same order.
    /// </summary>
    public void BuildWall(Vector2 myPos, Agent myAgent)
    {
        Debug.LogError("BUILD");
        gc.tileInfo.BuildWallTileAtPosition(myPos.x, myPos.y, wallMaterialType.Normal);

        myAgent.objectMult.BuildWall(myPos);
    }

    public void RemoveWall(Vector2 myPos, Agent myAgent)
    {
        Debug.LogError("REMOVE");

        TileData tileData = gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y));

        // The wall material fields are cleared on the tile data before the wall tile is destroyed.
        tileData.wallMaterialOffset = 0;
        tileData.wallMaterialOffsetTop = 0;
        tileData.wallMaterial = wallMaterialType.None;

        gc.tileInfo.DestroyWallTileAtPosition(myPos.x, myPos.y, Vector3.zero, true, myAgent, false, false, false,
            null, true);

        myAgent.objectMult.RemoveWall(myPos);
    }

    public void BuildFloor(Vector2 myPos, Agent myAgent)
    {
        Debug.LogError("BUILD");
        gc.tileInfo.BuildFloorTileAtPosition(myPos.x, myPos.y, floorMaterialType.Normal);

        myAgent.objectMult.BuildFloor(myPos);
    }

    public void RemoveFloor(Vector2 myPos, Agent myAgent)
    {
        Debug.LogError("REMOVE");

        gc.tileInfo.DestroyFloorTileAtPosition(myPos.x, myPos.y);

        myAgent.objectMult.RemoveFloor(myPos);
    }

    public void BuildObject(Vector2 myPos, string objectName, Agent myAgent)
    {
        Debug.LogError("BUILD");

        buildingObject = true;

        // No parent is passed, and playerAdded is set before UpdateTileObject so the streaming
        // record marks the object as placed by a player.
        ObjectReal newObject = gc.spawnerMain.spawnObjectReal(new Vector3(myPos.x, myPos.y, 0), null, objectName);

        newObject.playerAdded = true;
        gc.saveLoadStreaming.UpdateTileObject(newObject);

        myAgent.objectMult.BuildObject(myPos, objectName);

        buildingObject = false;
    }

    public void RemoveObject(ObjectReal myObject, Agent myAgent)
    {
        Debug.LogError("REMOVE");

        // destroying is true only around UpdateTileObject, so the streaming save records the
        // object as removed; it is cleared again before the object goes back to its pool.
        myObject.destroying = true;
        gc.saveLoadStreaming.UpdateTileObject(myObject);
        myObject.destroying = false;

        myAgent.objectMult.RemoveObject(myObject);

        // The pool is looked up by prefabName, so a name missing from objectRealPoolDic throws
        // KeyNotFoundException.
        ObjectRealPool objectRealPool = gc.poolsScene.objectRealPoolDic[myObject.prefabName];
        gc.poolsScene.ResetObjectReal(myObject, objectRealPool);
        gc.poolsScene.ResetObjectRealStreamingExtras(myObject, objectRealPool);
    }

    /// <summary>
    /// Checks in this order: the mouse box at the selection box, then an ObjectReal there, then an
    /// ObjectReal sprite there, then an object and a sprite at the cursor. Each sprite hit becomes
    /// its owning ObjectReal's GameObject, and the first match wins. Returns null when none of the
    /// checks finds anything.
    /// </summary>
    public GameObject FindExistingObject(Vector2 cursorPos, int spriteNum)
    {
        GameObject foundObj = gc.tileInfo.IsOverlappingObjectMouseBox(buildSelectionBoxTr[spriteNum].position);
        if (foundObj == null)
        {
            foundObj = gc.tileInfo.IsOverlappingObject(buildSelectionBoxTr[spriteNum].position, "ObjectReal", "Any");
        }
        if (foundObj == null)
        {
            foundObj = gc.tileInfo.IsOverlappingObjectSprite(buildSelectionBoxTr[spriteNum].position, "ObjectRealSprite", "Any");
            if (foundObj != null)
            {
                foundObj = foundObj.GetComponent<ObjectSprite>().objectReal.go;
            }
        }
        
        if (foundObj == null)
        {
            foundObj = gc.tileInfo.IsOverlappingObject(cursorPos, "ObjectReal", "Any");
        }

        if (foundObj == null)
        {
            foundObj = gc.tileInfo.IsOverlappingObjectSprite(cursorPos, "ObjectRealSprite", "Any");
            if (foundObj != null)
            {
                foundObj = foundObj.GetComponent<ObjectSprite>().objectReal.go;
            }
        }

        return foundObj;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

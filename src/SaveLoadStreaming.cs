/*
 * Keeps an in-memory record of changes to a chunk-streamed world, split by kind (walls, floors,
 * objects, agents, items, lights), and writes it to or reads it from one binary file. Each Update*
 * method turns a world position into integer chunk coordinates with GetChunkWorldDataPos and uses
 * the string "chunkX,chunkY" as a dictionary key. It creates that chunk's record on first use,
 * then finds or appends a row by the tile's position inside the chunk. Each record stores its rows
 * across parallel lists that share one index, so every add and every Remove* method must touch all
 * lists in step. The Update* methods do nothing unless gc.streamingWorld is set. SaveTiles
 * serializes the dictionaries (for agents, only the save subset) plus quest data, and LoadTiles
 * replaces them from the same file.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;


public class SaveLoadStreaming : MonoBehaviour {
    /// <summary>
    /// Cached in Awake from the static GameController.gameController. Every Update*,
    /// GetChunkWorldDataPos and save/load call reads it, so none of them may run before Awake.
    /// </summary>
    private GameController gc;

    /// <summary>
    /// Each dictionary maps a "chunkX,chunkY" key to that chunk's change record. Rows are added by
    /// the matching Update* method, and the dictionaries themselves are what SaveTiles writes.
    /// </summary>
    public Dictionary<string, WorldDataWall> allWorldDataWall = new Dictionary<string, WorldDataWall>();
    public Dictionary<string, WorldDataFloor> allWorldDataFloor = new Dictionary<string, WorldDataFloor>();
    public Dictionary<string, WorldDataObject> allWorldDataObject = new Dictionary<string, WorldDataObject>();
    public Dictionary<string, WorldDataAgent> allWorldDataAgent = new Dictionary<string, WorldDataAgent>();
    /// <summary>
    /// A chunk's agent record is put here only when one of its rows is flagged saveToFile. It is
    /// the same record object as in allWorldDataAgent, not a copy, and SaveTiles writes this
    /// dictionary instead of allWorldDataAgent.
    /// </summary>
    public Dictionary<string, WorldDataAgent> allWorldDataAgentSave = new Dictionary<string, WorldDataAgent>();
    public Dictionary<string, WorldDataItem> allWorldDataItem = new Dictionary<string, WorldDataItem>();
    public Dictionary<string, WorldDataLight> allWorldDataLight = new Dictionary<string, WorldDataLight>();


    public Dictionary<string, WorldDataUnmodified> allWorldDataUnmodified = new Dictionary<string, WorldDataUnmodified>();

    private void Awake(){
        gc = GameController.gameController;
    }

    #region UPDATE WALL
    /// <summary>
    /// Records a wall tile's state in its chunk. The chunk comes from the real world position,
    /// while the row is matched by the integer tile coordinates the caller gives. A second call for
    /// the same tile overwrites destroyed and wallType instead of adding a row.
    /// </summary>
    public void UpdateTileWall(float wallTileRealPosX, float wallTileRealPosY, int tileDataPosX, int tileDataPosY, bool destroy, wallMaterialType wallType){
        if(gc.streamingWorld){
            //Get Chunk X,Y Integer
            Vector2 chunkPos = GetChunkWorldDataPos(new Vector2 (wallTileRealPosX, wallTileRealPosY));
            int chunkX = (int)chunkPos.x;
            int chunkY = (int)chunkPos.y;
            //Get Tile Position
            int tileX = tileDataPosX;
            int tileY = tileDataPosY;

            // Same key format the GetChunkWorldData* lookups build; chunk (3,-2) gives "3,-2".
            string key = chunkX.ToString () + "," + chunkY.ToString ();
            WorldDataWall worldData = new WorldDataWall ();
            // The freshly made record is kept only when the key is missing; otherwise the stored
            // one is used and changed in place, so edits through worldData reach the dictionary
            // either way.
            if (allWorldDataWall.ContainsKey (key)) {
                worldData = allWorldDataWall [key];
            } else {
                allWorldDataWall [key] = worldData;
            }

            //Check element num
            int elementNum = -1;
            // Linear scan for a row whose x and y both match; the cost grows with the number of
            // changed tiles in the chunk.
            for (int i = 0; i < worldData.xList.Count; i++) {
                if (tileX == worldData.xList [i] && tileY == worldData.yList [i]) {
                    elementNum = i;
                    break;
                }
            }
            // A new row appends one value to each of the four lists so they stay the same length
            // and the tile has one index in all of them.
            if (elementNum == -1) {
                //Set Data
                worldData.xList.Add (tileX);
                worldData.yList.Add (tileY);
                worldData.destroyedList.Add (destroy);
                worldData.wallTypeList.Add (wallType);
            } else {
                worldData.destroyedList [elementNum] = destroy;
                worldData.wallTypeList [elementNum] = wallType;
            }
        }
    }
    /// <summary>
    /// Removes one row. elementNum must be a real index, not the -99 that
    /// GetObjectElementInWorldDataWall returns when nothing matches, and the same index is dropped
    /// from every list so later rows stay aligned.
    /// </summary>
    public void RemoveWall(WorldDataWall worldData, int elementNum){
        worldData.xList.RemoveAt (elementNum);
        worldData.yList.RemoveAt (elementNum);
        worldData.destroyedList.RemoveAt (elementNum);
        worldData.wallTypeList.RemoveAt (elementNum);
    }
    #endregion UPDATE WALL

    #region UPDATE FLOOR
    /// <summary>
    /// Same flow as UpdateTileWall, storing a floorType per row instead of a wall type.
    /// </summary>
    public void UpdateTileFloor(float floorTileRealPosX, float floorTileRealPosY, int tileDataPosX, int tileDataPosY, bool destroy, floorMaterialType floorType){
        if(gc.streamingWorld){
        //Get Chunk X,Y Integer
        Vector2 chunkPos = GetChunkWorldDataPos(new Vector2 (floorTileRealPosX, floorTileRealPosY));
        int chunkX = (int)chunkPos.x;
        int chunkY = (int)chunkPos.y;
        //Get Tile Position
        int tileX = tileDataPosX;
        int tileY = tileDataPosY;

        string key = chunkX.ToString () + "," + chunkY.ToString ();
        WorldDataFloor worldData = new WorldDataFloor ();
        if (allWorldDataFloor.ContainsKey (key)) {
            worldData = allWorldDataFloor [key];
        } else {
            allWorldDataFloor [key] = worldData;
        }

        //Check element num
        int elementNum = -1;
        for (int i = 0; i < worldData.xList.Count; i++) {
            if (tileX == worldData.xList [i] && tileY == worldData.yList [i]) {
                elementNum = i;
                break;
            }
        }
        if (elementNum == -1) {
            //Set Data
            worldData.xList.Add (tileX);
            worldData.yList.Add (tileY);
            worldData.destroyedList.Add (destroy);
            worldData.floorTypeList.Add (floorType);
        } else {
            worldData.destroyedList [elementNum] = destroy;
            worldData.floorTypeList [elementNum] = floorType;
        }
        }
    }
    /// <summary>
    /// Row removal for floors; every list must lose the same index.
    /// </summary>
    public void RemoveFloor(WorldDataFloor worldData, int elementNum){
        worldData.xList.RemoveAt (elementNum);
        worldData.yList.RemoveAt (elementNum);
        worldData.destroyedList.RemoveAt (elementNum);
        worldData.floorTypeList.RemoveAt (elementNum);
    }
    #endregion UPDATE FLOOR

    #region UPDATE OBJECT
    /// <summary>
    /// Marks the object as modified and stores its whole state as one row of its chunk's object
    /// record. Rows use float coordinates: normally originalSpawnerPos, but for player-added
    /// objects the offset from the loaded chunk's position.
    /// </summary>
    public void UpdateTileObject(ObjectReal myObject){
        if(gc.streamingWorld){
        myObject.streamingModified = true;

        //Get Chunk X,Y Integer
        Vector2 chunkPos = GetChunkWorldDataPos(myObject.originalPosReal);
        int chunkX = (int)chunkPos.x;
        int chunkY = (int)chunkPos.y;
        //Get Tile Position
        float tileX = myObject.originalSpawnerPos.x;
        float tileY = myObject.originalSpawnerPos.y;

        Debug.Log ("SAVE OBJECT: " + myObject + " - " + myObject.originalPosReal + " - " + myObject.originalSpawnerPos.x + "," + myObject.originalSpawnerPos.y
            + " - " + chunkX + "," + chunkY + " - " + myObject.destroying + " - " + myObject.damageTotal);


        string key = chunkX.ToString () + "," + chunkY.ToString ();
        WorldDataObject worldData = new WorldDataObject ();
        if (allWorldDataObject.ContainsKey (key)) {
            worldData = allWorldDataObject [key];
        } else {
            allWorldDataObject [key] = worldData;
        }

        Vector2 posDiff = Vector2.zero;

        // Only loaded tilemaps are searched. If the object's chunk is not among them, the row
        // keeps originalSpawnerPos as its coordinates. Example: originalPosReal (25.0, 3.0) in a
        // chunk whose transform is at (20.48, 0) gives row coordinates (4.52, 3.0).
        if(myObject.playerAdded){
            for(int i = 0; i < gc.streamingWorldController.tilemaps.Count; i++){
                Vector2 wcPos = gc.streamingWorldController.tilemaps[i].worldChunkPos;
                Vector2 realPos = (Vector2)gc.streamingWorldController.tilemaps[i].chunk.transform.position;
                //If belongs to this chunk
                if(wcPos == new Vector2 (chunkX, chunkY)){
                    posDiff = new Vector2 (myObject.originalPosReal.x - realPos.x, myObject.originalPosReal.y - realPos.y);
                    tileX = posDiff.x;
                    tileY = posDiff.y;
                    break;
                }
            }
        }

        //Check element num
        int elementNum = -1;
        // Float coordinates are compared with ==, so a row is found only when exactly the same
        // computed values are used again.
        for (int i = 0; i < worldData.xList.Count; i++) {
            if (tileX == worldData.xList [i] && tileY == worldData.yList [i]) {
                elementNum = i;
                break;
            }
        }
        // Appends placeholders to every parallel list, including the three inventory slot lists.
        // This makes the new index exist everywhere before SaveWorldData writes the real values at
        // xList.Count - 1.
        if (elementNum == -1) {
            //Set Data
            worldData.xList.Add (tileX);
            worldData.yList.Add (tileY);
            worldData.objectNameList.Add (myObject.objectName);
            worldData.destroyedList.Add (myObject.destroying);
            worldData.disappearedList.Add (myObject.notInOriginalLocation);
            worldData.functionalList.Add (myObject.functional);
            worldData.playerAddedList.Add (myObject.playerAdded);
            worldData.damageTotalList.Add((int)myObject.damageTotal);
            worldData.streamingChunkObjectIDList.Add (0);
            // The three inventory slot lists are created on first use here, so a fresh record can
            // hold null slots until its first row is added.
            for(int i = 0; i < 3; i++){
                if(worldData.invItemList[i] == null){
                    worldData.invItemList[i] = new List<string>();
                }
                if(worldData.invItemCountList[i] == null){
                    worldData.invItemCountList[i] = new List<int>();
                }
                worldData.invItemList [i].Add ("");
                worldData.invItemCountList [i].Add (0);
                
            }
            worldData.intList.Add (0);
            worldData.intList2.Add (0);
            worldData.boolList.Add (false);
            worldData.boolList2.Add (false);
            worldData.boolList3.Add (false);
            worldData.boolList4.Add (false);
            worldData.stringList.Add ("");
            worldData.stringList2.Add ("");
            myObject.SaveWorldData (worldData, worldData.xList.Count - 1);
        } else {
            // An existing row is overwritten in place by the object's own SaveWorldData.
            myObject.SaveWorldData (worldData, elementNum);
        }
        }
    }
    /// <summary>
    /// Must remove the same index from all parallel lists, including each of the three inventory
    /// slots, or later rows would shift out of line.
    /// </summary>
    public void RemoveObject(WorldDataObject worldData, int elementNum){
        worldData.xList.RemoveAt (elementNum);
        worldData.yList.RemoveAt (elementNum);
        worldData.objectNameList.RemoveAt (elementNum);
        worldData.destroyedList.RemoveAt (elementNum);
        worldData.disappearedList.RemoveAt (elementNum);
        worldData.functionalList.RemoveAt (elementNum);
        worldData.playerAddedList.RemoveAt (elementNum);
        worldData.damageTotalList.RemoveAt (elementNum);
        worldData.streamingChunkObjectIDList.RemoveAt (elementNum);
        for(int i = 0; i < 3; i++){
            worldData.invItemList [i].RemoveAt (elementNum);
            worldData.invItemCountList [i].RemoveAt (elementNum);
        }
        worldData.intList.RemoveAt (elementNum);
        worldData.intList2.RemoveAt (elementNum);
        worldData.boolList.RemoveAt (elementNum);
        worldData.boolList2.RemoveAt (elementNum);
        worldData.boolList3.RemoveAt (elementNum);
        worldData.boolList4.RemoveAt (elementNum);
        worldData.stringList.RemoveAt (elementNum);
        worldData.stringList2.RemoveAt (elementNum);
    }
    #endregion UPDATE OBJECT

    #region UPDATE AGENT
    /// <summary>
    /// Stores an agent's state in its chunk's agent record. For real agents it first decides which
    /// position to file them under. Wandering or dead agents also trigger a second call with a
    /// temporary fakeStreaming agent, which records a placeholder row at the starting position.
    /// Rows flagged saveToFile put the whole chunk record into allWorldDataAgentSave.
    /// </summary>
    public void UpdateTileAgent(Agent myAgent){
        if(gc.streamingWorld){
        myAgent.streamingModified = true;

        // Skipped for the temporary agent, so the recursive call below goes only one level deep.
        if(!myAgent.fakeStreaming){
            bool positionReset = false;
            // When quitting to the main menu, a living wanderer with no employer is filed back at
            // its starting position. Because startingChunkWander is already non-zero here, the
            // inner test passes only when spawnedInChunk is false.
            if(gc.loadLevel.quittingToMainMenu
                && myAgent.startingChunkWander != 0
                && !myAgent.dead
                && !myAgent.hasEmployer
            ){
                if(myAgent.startingChunkWander == 0 || !myAgent.spawnedInChunk){
                    myAgent.originalPosReal = myAgent.startingPosition;
                    positionReset = true;
                }
            }
            // Dead agents, and wanderers that spawned in a chunk, are filed at their current
            // transform position. The temporary agent then records the starting position in
            // whichever chunk contains it.
            if(!positionReset && (myAgent.dead || (myAgent.startingChunkWander != 0 && myAgent.spawnedInChunk))){
                myAgent.originalPosReal = (Vector2)myAgent.tr.position;
                Agent testAgent = new Agent();
                testAgent.fakeStreaming = true;
                testAgent.originalPosReal = myAgent.startingPosition;
                testAgent.originalSpawnerPos = myAgent.originalSpawnerPos;
                testAgent.startingChunkWander = myAgent.startingChunkWander;
                testAgent.streamingChunkObjectID = myAgent.streamingChunkObjectID;
                UpdateTileAgent(testAgent);
                // Reached with startingChunkWander 0 only for dead agents. Copying startingChunk
                // into it makes later calls take the wanderer branch below.
                if(myAgent.startingChunkWander == 0){
                    myAgent.startingChunkWander = myAgent.startingChunk;
                }
            }
        }

        //Get Chunk X,Y Integer
        Vector2 chunkPos = GetChunkWorldDataPos(myAgent.originalPosReal);
        int chunkX = (int)chunkPos.x;
        int chunkY = (int)chunkPos.y;
        //Get Tile Position
        float tileX = myAgent.originalSpawnerPos.x;
        float tileY = myAgent.originalSpawnerPos.y;

        Debug.Log ("SAVE AGENT: " + myAgent + " - " + myAgent.originalPosReal + " - " + myAgent.originalSpawnerPos.x + "," + myAgent.originalSpawnerPos.y
            + " - " + chunkX + "," + chunkY);


        string key = chunkX.ToString () + "," + chunkY.ToString ();
        WorldDataAgent worldData = new WorldDataAgent ();
        if (allWorldDataAgent.ContainsKey (key)) {
            worldData = allWorldDataAgent [key];
        } else {
            allWorldDataAgent [key] = worldData;
        }

        Vector2 posDiff = Vector2.zero;

        // Wanderers are keyed by their offset from the chunk's position rather than by spawner
        // position. Loaded tilemaps are searched first, then removedTilemaps. If neither holds the
        // chunk, originalSpawnerPos stays as the key.
        if(myAgent.startingChunkWander != 0){
            bool agentAlreadyInAChunk = false;
            for(int i = 0; i < gc.streamingWorldController.tilemaps.Count; i++){
                Vector2 wcPos = gc.streamingWorldController.tilemaps[i].worldChunkPos;
                Vector2 realPos = (Vector2)gc.streamingWorldController.tilemaps[i].chunk.transform.position;
                //If belongs to this chunk
                if(wcPos == new Vector2 (chunkX, chunkY)){
                    posDiff = new Vector2 (myAgent.originalPosReal.x - realPos.x, myAgent.originalPosReal.y - realPos.y);
                    tileX = posDiff.x;
                    tileY = posDiff.y;
                    agentAlreadyInAChunk = true;
                    break;
                }
            }
            if(!agentAlreadyInAChunk){
                for(int i = 0; i < gc.streamingWorldController.removedTilemaps.Count; i++){
                    Vector2 wcPos = gc.streamingWorldController.removedTilemaps[i].worldChunkPos;
                    Vector2 realPos = (Vector2)gc.streamingWorldController.removedTilemaps[i].chunk.transform.position;
                    //If belongs to this chunk
                    if(wcPos == new Vector2 (chunkX, chunkY)){
                        posDiff = new Vector2 (myAgent.originalPosReal.x - realPos.x, myAgent.originalPosReal.y - realPos.y);
                        tileX = posDiff.x;
                        tileY = posDiff.y;
                        agentAlreadyInAChunk = true;
                        break;
                    }
                }
            }

            // Shifts tileX by 0.01 while it equals any stored x and tileY equals any stored y, not
            // necessarily in the same row, for at most 50 passes. Example: with a stored row (1.0,
            // 2.0), position (1.0, 2.0) becomes (1.01, 2.0) on the first pass, and the second pass
            // finds no x match and stops.
            bool changeAddableMatchingTile = false;
            int safety = 0;
            do {
                changeAddableMatchingTile = false;
                for (int i = 0; i < worldData.xList.Count; i++) {
                    if (tileX == worldData.xList [i]) {
                        for(int ii = 0; ii < worldData.yList.Count; ii++){
                            if (tileY == worldData.yList [ii]) {
                                changeAddableMatchingTile = true;
                                tileX += 0.01f;
                                break;
                            }
                        }
                    }
                }
                safety++;
            } while(changeAddableMatchingTile && safety < 50);
        }

        //Check element num
        int elementNum = -1;
        for (int i = 0; i < worldData.xList.Count; i++) {
            if (tileX == worldData.xList [i] && tileY == worldData.yList [i]) {
                elementNum = i;
                break;
            }
        }
        // New rows get placeholders in every parallel list, including five inventory slots
        // (objects use three). elementNum is set to the new index so the code below can write to
        // it.
        if (elementNum == -1) {
            //Set Data
            worldData.xList.Add (tileX);
            worldData.yList.Add (tileY);
            worldData.saveToFile.Add (false);
            worldData.agentNameList.Add ("");
            worldData.deadList.Add (false);
            worldData.disappearedList.Add (false);
            worldData.healthList.Add (0);
            worldData.wandererList.Add (false);
            worldData.angleList.Add (0);
            worldData.streamingChunkObjectIDList.Add (0);
            for(int i = 0; i < 5; i++){
                if(worldData.invItemList[i] == null){
                    worldData.invItemList[i] = new List<string>();
                }
                if(worldData.invItemCountList[i] == null){
                    worldData.invItemCountList[i] = new List<int>();
                }
                worldData.invItemList [i].Add ("");
                worldData.invItemCountList [i].Add (0);
            }
            worldData.relsList.Add (new AgentRels());
            worldData.originalPosListX.Add (0);
            worldData.originalPosListY.Add (0);
            worldData.newPosListX.Add (0);
            worldData.newPosListY.Add (0);
            elementNum = worldData.xList.Count - 1;
        }
        // The temporary agent sets only the save flag, the wanderer flag and the chunk object ID;
        // every other field keeps its placeholder. Real agents write their own state through
        // SaveWorldData.
        if(myAgent.fakeStreaming){
            worldData.saveToFile[elementNum] = true;
            worldData.wandererList[elementNum] = true;   //REMEMBER WANDERER - we save this data knowing that when loaded we need to spawn this agent.        
            worldData.streamingChunkObjectIDList[elementNum] = myAgent.streamingChunkObjectID;
        } else {
            myAgent.SaveWorldData (worldData, elementNum);
        }
        // saveToFile may already be true from an earlier call for this row. The chunk record is
        // stored by reference, so the save dictionary also sees later edits to this chunk.
        if(worldData.saveToFile[elementNum]){
            Debug.LogError ("SAVE AGENT TO FILE: " + myAgent + " - " + chunkX + "," + chunkY + " - " + tileX + "," + tileY);
            allWorldDataAgentSave[key] = worldData;
        }
        }
    }
    /// <summary>
    /// Removes one agent row from every parallel list, including the five inventory slots and the
    /// relations list.
    /// </summary>
    public void RemoveAgent(WorldDataAgent worldData, int elementNum){
        worldData.xList.RemoveAt (elementNum);
        worldData.yList.RemoveAt (elementNum);
        worldData.saveToFile.RemoveAt (elementNum);
        worldData.agentNameList.RemoveAt (elementNum);
        worldData.deadList.RemoveAt (elementNum);
        worldData.disappearedList.RemoveAt (elementNum);
        worldData.healthList.RemoveAt (elementNum);
        worldData.wandererList.RemoveAt (elementNum);
        worldData.angleList.RemoveAt (elementNum);
        worldData.streamingChunkObjectIDList.RemoveAt (elementNum);
        for(int i = 0; i < 5; i++){
            worldData.invItemList [i].RemoveAt (elementNum);
            worldData.invItemCountList [i].RemoveAt (elementNum);
        }
        worldData.relsList.RemoveAt (elementNum);
        worldData.originalPosListX.RemoveAt (elementNum);
        worldData.originalPosListY.RemoveAt (elementNum);
        worldData.newPosListX.RemoveAt (elementNum);
        worldData.newPosListY.RemoveAt (elementNum);
    }
    #endregion UPDATE AGENT

    #region UPDATE ITEM
    /// <summary>
    /// Adds, updates or removes an item row. Unlike walls and floors, the row position is always
    /// the offset of streamingSavePos from the chunk's transform. The chunk must therefore be found
    /// in tilemaps or removedTilemaps; otherwise nothing is recorded.
    /// </summary>
    public void UpdateTileItem( Item myItem, bool destroying){
        if(gc.streamingWorld){
        //Get Chunk X,Y Integer
        Vector2 chunkPos = GetChunkWorldDataPos(myItem.streamingSavePos);
        int chunkX = (int)chunkPos.x;
        int chunkY = (int)chunkPos.y;
        Chunk itemChunk = null;
        Vector2 posDiff = Vector2.zero;
        bool chunkFoundForItem = false;
        // Loaded tilemaps are searched first; removedTilemaps is tried only if no loaded chunk
        // matched.
        for(int i = 0; i < gc.streamingWorldController.tilemaps.Count; i++){
            Vector2 wcPos = gc.streamingWorldController.tilemaps[i].worldChunkPos;
            Vector2 realPos = (Vector2)gc.streamingWorldController.tilemaps[i].chunk.transform.position;
            //If belongs to this chunk
            if(wcPos == new Vector2 (chunkX, chunkY)){
                itemChunk = gc.streamingWorldController.tilemaps[i].chunk;
                posDiff = new Vector2 (myItem.streamingSavePos.x - realPos.x, myItem.streamingSavePos.y - realPos.y);
                chunkFoundForItem = true;
                break;
            }
        }
        if(!chunkFoundForItem){
            for(int i = 0; i < gc.streamingWorldController.removedTilemaps.Count; i++){
                Vector2 wcPos = gc.streamingWorldController.removedTilemaps[i].worldChunkPos;
                Vector2 realPos = (Vector2)gc.streamingWorldController.removedTilemaps[i].chunk.transform.position;
                //If belongs to this chunk
                if(wcPos == new Vector2 (chunkX, chunkY)){
                    itemChunk = gc.streamingWorldController.removedTilemaps[i].chunk;
                    posDiff = new Vector2 (myItem.streamingSavePos.x - realPos.x, myItem.streamingSavePos.y - realPos.y);
                    chunkFoundForItem = true;
                    break;
                }
            }
        }
        //If not null for some reason i imagine this can be null in some cases
        if(itemChunk != null){
            Debug.Log ("SAVE ITEM: " + myItem.streamingSavePos.x + "," + myItem.streamingSavePos.y
                + " - " + chunkX + "," + chunkY + " - " + posDiff.x + "," + posDiff.y);

            //Get Tile Position
            float tileX = posDiff.x;
            float tileY = posDiff.y;

            string key = chunkX.ToString () + "," + chunkY.ToString ();
            WorldDataItem worldData = new WorldDataItem ();
            if (allWorldDataItem.ContainsKey (key)) {
                worldData = allWorldDataItem [key];
            } else {
                allWorldDataItem [key] = worldData;
            }

            //Check element num
            int elementNum = -1;
            for (int i = 0; i < worldData.xList.Count; i++) {
                if (tileX == worldData.xList [i] && tileY == worldData.yList [i]) {
                    elementNum = i;
                    break;
                }
            }

            //DESTROYING ITEM
            if(destroying){
                if(elementNum != -1){
                    worldData.xList.RemoveAt (elementNum);
                    worldData.yList.RemoveAt (elementNum);
                    worldData.itemNameList.RemoveAt (elementNum);
                    worldData.itemCountList.RemoveAt (elementNum);
                    worldData.streamingChunkObjectIDList.RemoveAt (elementNum);
                }
            //CREATE ITEM
            } else {
                // Two items at exactly the same offset share one row, so a later call overwrites
                // the earlier item's name, count and ID.
                if (elementNum == -1) {
                    //Set Data
                    worldData.xList.Add (tileX);
                    worldData.yList.Add (tileY);
                    worldData.itemNameList.Add (myItem.itemName);
                    worldData.itemCountList.Add (myItem.itemCount);
                    worldData.streamingChunkObjectIDList.Add (myItem.streamingChunkObjectID);
                } else {
                    worldData.itemNameList [elementNum] = myItem.itemName;
                    worldData.itemCountList [elementNum] = myItem.itemCount;
                    worldData.streamingChunkObjectIDList [elementNum] = myItem.streamingChunkObjectID;
                }
            }
        }
        }
    }
    /// <summary>
    /// Same removal as the destroying branch of UpdateTileItem, for callers that already hold the
    /// index.
    /// </summary>
    public void RemoveItem(WorldDataItem worldData, int elementNum){
        worldData.xList.RemoveAt (elementNum);
        worldData.yList.RemoveAt (elementNum);
        worldData.itemNameList.RemoveAt (elementNum);
        worldData.itemCountList.RemoveAt (elementNum);
        worldData.streamingChunkObjectIDList.RemoveAt (elementNum);
    }
    #endregion UPDATE ITEM

    #region UPDATE LIGHT
    /// <summary>
    /// Lights keep only a destroyed flag per tile and are keyed, like walls, by the integer tile
    /// position inside the chunk.
    /// </summary>
    public void UpdateTileLight(float lightTileRealPosX, float lightTileRealPosY, int tileDataPosX, int tileDataPosY, bool destroy){
        if(gc.streamingWorld){
        //Get Chunk X,Y Integer
        Vector2 chunkPos = GetChunkWorldDataPos(new Vector2 (lightTileRealPosX, lightTileRealPosY));
        int chunkX = (int)chunkPos.x;
        int chunkY = (int)chunkPos.y;
        //Get Tile Position
        int tileX = tileDataPosX;
        int tileY = tileDataPosY;

        string key = chunkX.ToString () + "," + chunkY.ToString ();
        WorldDataLight worldData = new WorldDataLight ();
        if (allWorldDataLight.ContainsKey (key)) {
            worldData = allWorldDataLight [key];
        } else {
            allWorldDataLight [key] = worldData;
        }

        //Check element num
        int elementNum = -1;
        for (int i = 0; i < worldData.xList.Count; i++) {
            if (tileX == worldData.xList [i] && tileY == worldData.yList [i]) {
                elementNum = i;
                break;
            }
        }
        if (elementNum == -1) {
            //Set Data
            worldData.xList.Add (tileX);
            worldData.yList.Add (tileY);
            worldData.destroyedList.Add (destroy);
        } else {
            worldData.destroyedList [elementNum] = destroy;
        }
        }
    }
    #endregion UPDATE LIGHT


    #region GET
    /// <summary>
    /// Converts a world position to chunk coordinates. Each axis is divided by 10.24 and truncated
    /// toward zero, negative positions are moved one index lower, and the index is mapped through
    /// streamingWorldController.GetWorldChunkPos. Example: x = 15 gives 15.01 / 10.24 = 1.47, so
    /// index 1. x = -3 gives -2.99 / 10.24 = -0.29, truncated to 0, then -1.
    /// </summary>
    public Vector2 GetChunkWorldDataPos (Vector2 myPos) {
        // The origin offset is fixed at 0 for both axes, so the subtractions below change nothing.
        float placeStandardStreamingPosX = 0;
        // The +0.01 pushes a position lying within 0.01 below a multiple of 10.24 into the next
        // index; 10.235 gives 10.245 / 10.24, so index 1.
        int chunkXDiv =  (int)((myPos.x - placeStandardStreamingPosX + 0.01f) / 10.24f);
        int chunkYDiv =  (int)((myPos.y - placeStandardStreamingPosX + 0.01f) / 10.24f);
        if (myPos.x - placeStandardStreamingPosX < 0) {
            chunkXDiv--;
        }
        if (myPos.y - placeStandardStreamingPosX < 0) {
            chunkYDiv--;
        }   
        int chunkX = gc.streamingWorldController.GetWorldChunkPos (chunkXDiv);
        int chunkY = gc.streamingWorldController.GetWorldChunkPos (chunkYDiv);
        return new Vector2 (chunkX, chunkY);
    }
    /// <summary>
    /// Returns the wall record for a chunk, or null when nothing in that chunk has been recorded;
    /// callers must handle null.
    /// </summary>
    public WorldDataWall GetChunkWorldDataWall(int chunkPosX, int chunkPosY){
        string key = chunkPosX.ToString () + "," + chunkPosY.ToString ();
        if (allWorldDataWall.ContainsKey (key)) {
            return allWorldDataWall [key];
        }
        return null;
    }
    /// <summary>
    /// Floor record for a chunk, or null when none exists.
    /// </summary>
    public WorldDataFloor GetChunkWorldDataFloor(int chunkPosX, int chunkPosY){
        string key = chunkPosX.ToString () + "," + chunkPosY.ToString ();
        if (allWorldDataFloor.ContainsKey (key)) {
            return allWorldDataFloor [key];
        }
        return null;
    }
    /// <summary>
    /// Object record for a chunk, or null when none exists.
    /// </summary>
    public WorldDataObject GetChunkWorldDataObject(int chunkPosX, int chunkPosY){
        string key = chunkPosX.ToString () + "," + chunkPosY.ToString ();
        if (allWorldDataObject.ContainsKey (key)) {
            return allWorldDataObject [key];
        }
        return null;
    }
    /// <summary>
    /// Reads allWorldDataAgent, not the save subset, and returns null when the chunk has no agent
    /// record.
    /// </summary>
    public WorldDataAgent GetChunkWorldDataAgent(int chunkPosX, int chunkPosY){
        string key = chunkPosX.ToString () + "," + chunkPosY.ToString ();
        if (allWorldDataAgent.ContainsKey (key)) {
            return allWorldDataAgent [key];
        }
        return null;
    }
    /// <summary>
    /// Item record for a chunk, or null when none exists.
    /// </summary>
    public WorldDataItem GetChunkWorldDataItem(int chunkPosX, int chunkPosY){
        string key = chunkPosX.ToString () + "," + chunkPosY.ToString ();
        if (allWorldDataItem.ContainsKey (key)) {
            return allWorldDataItem [key];
        }
        return null;
    }
    /// <summary>
    /// Light record for a chunk, or null when none exists.
    /// </summary>
    public WorldDataLight GetChunkWorldDataLight(int chunkPosX, int chunkPosY){
        string key = chunkPosX.ToString () + "," + chunkPosY.ToString ();
        if (allWorldDataLight.ContainsKey (key)) {
            return allWorldDataLight [key];
        }
        return null;
    }

    /// <summary>
    /// Returns the row index of a wall tile, or -99 when absent, not the -1 the Update* methods use
    /// internally. Check for -99 before passing the result to RemoveWall.
    /// </summary>
    public int GetObjectElementInWorldDataWall(WorldDataWall worldData, int wallPosX, int wallPosY){
        for(int i = 0; i < worldData.xList.Count; i++){
            if(worldData.xList [i] == wallPosX && worldData.yList [i] == wallPosY){
                return i;
            }
        }
        return -99;
    }
    /// <summary>
    /// Same lookup for floors, with the same -99 result when the tile has no row.
    /// </summary>
    public int GetObjectElementInWorldDataFloor(WorldDataFloor worldData, int floorPosX, int floorPosY){
        for(int i = 0; i < worldData.xList.Count; i++){
            if(worldData.xList [i] == floorPosX && worldData.yList [i] == floorPosY){
                return i;
            }
        }
        return -99;
    }

    /// <summary>
    /// Object coordinates are floats compared exactly, so the caller must pass the values that were
    /// stored, such as the player-added offset.
    /// </summary>
    public int GetObjectElementInWorldDataObject(WorldDataObject worldData, float objectPosX, float objectPosY){
        for(int i = 0; i < worldData.xList.Count; i++){
            if(worldData.xList [i] == objectPosX && worldData.yList [i] == objectPosY){
                return i;
            }
        }
        return -99;
    }
    /// <summary>
    /// Agent rows may have been shifted in 0.01 steps by UpdateTileAgent, so a lookup by the
    /// unshifted position can miss them.
    /// </summary>
    public int GetObjectElementInWorldDataAgent(WorldDataAgent worldData, float agentPosX, float agentPosY){
        for(int i = 0; i < worldData.xList.Count; i++){
            if(worldData.xList [i] == agentPosX && worldData.yList [i] == agentPosY){
                return i;
            }
        }
        return -99;
    }
    /// <summary>
    /// Item rows hold offsets from the chunk's transform, so the caller must pass that offset, not
    /// a world position.
    /// </summary>
    public int GetObjectElementInWorldDataItem(WorldDataItem worldData, float itemPosX, float itemPosY){
        for(int i = 0; i < worldData.xList.Count; i++){
            if(worldData.xList [i] == itemPosX && worldData.yList [i] == itemPosY){
                return i;
            }
        }
        return -99;
    }
    /// <summary>
    /// Light lookup by integer tile position, returning -99 when absent.
    /// </summary>
    public int GetObjectElementInWorldDataLight(WorldDataLight worldData, int lightPosX, int lightPosY){
        for(int i = 0; i < worldData.xList.Count; i++){
            if(worldData.xList [i] == lightPosX && worldData.yList [i] == lightPosY){
                return i;
            }
        }
        return -99;
    }
    #endregion GET



    #region SAVELOAD TILES
    /// <summary>
    /// Calls CheckSaveWorldData on every agent that is not an objectAgent and whose isPlayer is 0,
    /// and on every object in objectRealListWithDestroyed, destroyed ones included.
    /// </summary>
    public void UpdateCurrentAgentsObjects(){

        for(int i = 0; i < gc.agentList.Count; i++){
            Agent currentAgent = gc.agentList[i];
            if(!currentAgent.objectAgent && currentAgent.isPlayer == 0){
                currentAgent.CheckSaveWorldData();
            }
        }
        for(int i = 0; i < gc.objectRealListWithDestroyed.Count; i++){
            gc.objectRealListWithDestroyed[i].CheckSaveWorldData();
        }
    }

    /// <summary>
    /// Bundles the record dictionaries into SaveTileData and serializes it with BinaryFormatter to
    /// WorldData.dat in Application.persistentDataPath, replacing any existing file. Agents are
    /// written from allWorldDataAgentSave, so agent chunks with no saveToFile row are not
    /// persisted.
    /// </summary>
    public void SaveTiles(){
        
        SaveTileData tileData = new SaveTileData ();
        // The dictionaries are assigned, not copied, so the file holds whatever they contain when
        // Serialize runs.
        tileData.saveWorldDataWall = allWorldDataWall;
        tileData.saveWorldDataFloor = allWorldDataFloor;
        tileData.saveWorldDataObject = allWorldDataObject;
        tileData.saveWorldDataAgent = allWorldDataAgentSave;
        tileData.saveWorldDataItem = allWorldDataItem;
        tileData.saveWorldDataLight = allWorldDataLight;
        tileData.streamingChunkObjectIDScattered = gc.streamingWorldController.streamingChunkObjectIDScattered;
        // Quests are stored in the light form produced by ConvertToQuestLight.
        for(int i = 0; i < gc.quests.mainQuestList.Count; i++){
            tileData.questLights.Add (gc.quests.ConvertToQuestLight (gc.quests.mainQuestList [i]));
        }

        string destination = Application.persistentDataPath;
        BinaryFormatter bf = new BinaryFormatter ();
        FileStream file = File.Create (destination+"/WorldData.dat");
        bf.Serialize (file, tileData);
        file.Close ();
        Debug.Log("SAVE: "+destination+"/WorldData.dat");
    }
    /// <summary>
    /// Reads WorldData.dat back and replaces the in-memory dictionaries. File.Open with
    /// FileMode.Open throws if the file does not exist.
    /// </summary>
    public void LoadTiles(){
        SaveTileData tileData = null;
        string destination = Application.persistentDataPath;
        BinaryFormatter bf = new BinaryFormatter ();
        FileStream file = File.Open (destination + "/WorldData.dat", FileMode.Open);
        tileData = (SaveTileData) bf.Deserialize (file);
        allWorldDataWall = tileData.saveWorldDataWall;
        allWorldDataFloor = tileData.saveWorldDataFloor;
        allWorldDataObject = tileData.saveWorldDataObject;
        // Both agent fields now point to the same deserialized dictionary, so rows added to
        // allWorldDataAgent after loading are also in the save set.
        allWorldDataAgent = tileData.saveWorldDataAgent;
        allWorldDataAgentSave = tileData.saveWorldDataAgent;
        allWorldDataItem = tileData.saveWorldDataItem;
        allWorldDataLight = tileData.saveWorldDataLight;

        gc.streamingWorldController.streamingChunkObjectIDScattered = tileData.streamingChunkObjectIDScattered;
        // Loaded quests are appended to mainQuestListLight without clearing it first, so calling
        // LoadTiles twice adds them twice.
        for(int i = 0; i < tileData.questLights.Count; i++){
            gc.quests.mainQuestListLight.Add (tileData.questLights [i]);
        }
        file.Close ();
        Debug.Log("LOAD: "+destination+"/WorldData.dat");
    }

    /// <summary>
    /// Fills allWorldDataObject with many synthetic chunk records keyed "i,i", replacing any record
    /// already under those keys, then starts TestSaveLoad2.
    /// </summary>
    void TestSaveLoad(){
        for(int i = 0; i < 99999; i++){
            WorldDataObject newWorldData = new WorldDataObject();
            newWorldData.intList [i] = UnityEngine.Random.Range (0, 100);
            for(int ii = 0; ii < 10; ii++){
                newWorldData.xList.Add (4);
                newWorldData.yList.Add (4);
                newWorldData.stringList.Add ("testString");
                newWorldData.destroyedList.Add (true);
                newWorldData.damageTotalList.Add (1);
            }
            string key = i +","+ i;
            allWorldDataObject[key] = newWorldData;
        }
        StartCoroutine(TestSaveLoad2());
    }

    /// <summary>
    /// Waits one frame and then ends.
    /// </summary>
    IEnumerator TestSaveLoad2(){
        yield return null;
    }
    #endregion SAVELOAD TILES
}

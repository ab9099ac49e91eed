/*
 * Turns a level spawner into a live agent. GetInfo caches the game controller and its helper
 * components, and Spawn relies on that cache. Spawn first decides whether to spawn at all. It then
 * rewrites the requested agent name through a chain of level, theme and challenge substitutions,
 * and creates the agent from a pool or a prefab. Next it copies the spawner's settings onto the
 * agent; in a streaming world it also links the agent to the loaded world chunk and its saved
 * data. Finally it picks a facing direction from nearby walls or the spawner's own direction, maps
 * that through the chunk's flips and rotation, and registers the agent with the network in
 * multiplayer.
 */
using Pathfinding;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public class BasicAgent : MonoBehaviour
{
    private GameController gc;
    private GameResources gr;

    public RandomSelection rnd;
    public GameObject chunkPrefab;
    public LoadLevel loadLevel;
    public TileInfo tileInfo;
    public tk2dTileMap tilemapWalls;

    /// <summary>
    /// Fills the cached references from the GameController singleton and its script object. It must
    /// run before Spawn, because Spawn dereferences gc and uses tileInfo and loadLevel without
    /// checking them.
    /// </summary>
    public void GetInfo()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        tilemapWalls = tileInfo.tilemapWalls;
    }
    /// <summary>
    /// Creates one agent for the given spawner. On every path except the streaming lookup failure,
    /// spawner.spawned ends up true. Because the name is rewritten step by step, the order of the
    /// substitution blocks decides the final agent type. myScale is not read here.
    /// </summary>
    public void Spawn(SpawnerBasic spawner, string agentName, Vector2 myPos, Vector2 myScale, Chunk startingChunkReal)
    {

        int tileAtPosX;
        int tileAtPosY;
        Vector3 tempPos;
        GameObject agentClone;
        Agent agentCloneScript;

        int curRotation;

        // In a streaming world the wall tilemap comes from the chunk set that is currently
        // streamed, so the field cached by GetInfo is replaced on every call.
        if (gc.streamingWorld)
        {
            tilemapWalls = gc.streamingWorldController.curStreamingTilemaps.tilemapWalls;
        }

        // Only the server player spawns agents, except in HomeBase levels. Other clients just mark
        // the spawner as done.
        if (!gc.serverPlayer && gc.levelType != "HomeBase")
        {
            spawner.spawned = true;
            return;
        }
        else
        {
            // This check uses the position as passed in, before the streaming-world offset below
            // is applied. Dangerous tiles are skipped for every agent except Bouncer. Holes and
            // tracks are skipped for all agents.
            TileData dangerTileData = gc.tileInfo.GetTileData(myPos);
            if ((dangerTileData.dangerousToWalk && agentName != "Bouncer") || (dangerTileData.hole || dangerTileData.tracks))
            {
                spawner.spawned = true;
                return;
            }
        }

        if (gc.streamingWorld)
        {
            // Shifts the spawn point one tile step (0.64) down and left. Everything after this
            // line, including myOriginalPos, uses the shifted value.
            myPos = new Vector2(myPos.x - 0.64f, myPos.y - 0.64f);
        }

        Vector2 myOriginalPos = myPos;

        Chunk localStartingChunk = startingChunkReal;

        SaveCharacterData tempCustomCharData = null;

        // A name that matches a custom character in the chunk becomes "Custom", and that
        // character's save data is kept. If several entries match, the last match wins, because
        // the loop does not stop early.
        if (localStartingChunk.customCharacterList != null)
        {
            for (int i = 0; i < localStartingChunk.customCharacterList.Count; i++)
            {
                if (localStartingChunk.customCharacterList[i].characterName == agentName)
                {
                    agentName = "Custom";
                    tempCustomCharData = localStartingChunk.customCharacterList[i];
                }
            }
        }


        //dramatic gang wars - swaps gangbanger
        if (agentName == "Gangbanger" || agentName == "GangbangerB")
        {
            // Looks for the first agent of the opposite gang that came from the same
            // startingChunk. When one exists, this agent is switched to that gang with a 66
            // percent chance, and the search then ends either way. User-created chunks are left as
            // authored.
            if (localStartingChunk.userCreated == false)
            {
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent currentAgentReference = gc.agentList[i];
                    if ((agentName == "Gangbanger" && (currentAgentReference.agentName == "GangbangerB")) || (agentName == "GangbangerB" && (currentAgentReference.agentName == "Gangbanger")))
                    {
                        if (currentAgentReference.startingChunk == spawner.startingChunk)
                        {
                            if (gc.percentChance(66))
                            {
                                if (agentName == "Gangbanger")
                                {
                                    agentName = "GangbangerB";
                                }
                                else
                                {
                                    agentName = "Gangbanger";
                                }
                            }
                            break;
                        }
                    }
                }
            }

        }

        //copB
        if (agentName == "CopB")
        {
            agentName = "Cop2";
        }
        else if(gc.levelTheme == 4 || gc.levelTheme == 5 || gc.challenges.Contains("SupercopsReplaceCops"))
        {
            if (agentName == "Cop")
            {
                agentName = "Cop2";
            }
        }

        //replace cops with gangbangers?
        if (agentName == "Cop2" && gc.loadLevel.replaceCopWithGangbanger)
        {
            agentName = "Gangbanger";
        }

        // With only one of the two gang-ban challenges active, agents are moved to the other gang.
        // With both active, a Hobo, DrugDealer or Thief is chosen instead. A DrugDealer chosen
        // here is still subject to the dealer cap that follows.
        if (agentName == "Gangbanger" || agentName == "GangbangerB")
        {
            //no gangbanger challenges
            if (gc.challenges.Contains("NoGangbangers") && !gc.challenges.Contains("NoGangbangersB"))
            {
                agentName = "GangbangerB";
            }
            else if (gc.challenges.Contains("NoGangbangersB") && !gc.challenges.Contains("NoGangbangers"))
            {
                agentName = "Gangbanger";
            }
            else if (gc.challenges.Contains("NoGangbangers") && gc.challenges.Contains("NoGangbangersB"))
            {
                agentName = gc.Choose<string>("Hobo", "DrugDealer", "Thief");
            }
        }

        //no more than 2 drug dealers
        if (agentName == "DrugDealer")
        {
            // Counts non-player DrugDealers already in agentList. At two or more, a new dealer
            // becomes a Hobo. The exception is a spawner with a nonzero ownerID inside a chunk
            // whose description is "DrugDen". User-created chunks are not capped.
            if (localStartingChunk.userCreated == false)
            {
                int countDealers = 0;
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    if (gc.agentList[i].agentName == "DrugDealer" && gc.agentList[i].isPlayer == 0)
                    {
                        countDealers++;
                    }
                }

                if (countDealers >= 2)
                {
                    if (spawner.ownerID == 0 || localStartingChunk.description != "DrugDen")
                    {
                        agentName = "Hobo";
                    }
                }
            }
        }

        // Guards become Guard2 from endless level 10 onward, or from level 7 onward when the
        // QuickGame challenge is active.
        if ((!gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 9)
            || (gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 6))
        {
            //switch out the guards
            if (agentName == "Guard")
            {
                agentName = "Guard2";
            }
        }



        tempPos = new Vector3(myPos.x, myPos.y, 0);

        agentClone = null;
        // With agent pools the pool builds the agent from its name. Otherwise the shared agent
        // prefab is instantiated with no rotation, and the facing is set further down.
        if (gc.agentPools)
        {
            agentClone = gc.poolsScene.SpawnAgent(agentName, tempPos);
        }
        else
        {
            agentClone = (GameObject)Instantiate(loadLevel.agentPrefab, tempPos, Quaternion.Euler(0, 0, 0));
        }
        agentCloneScript = agentClone.GetComponent<Agent>();

        // The GameObject name adds the agent's UID in brackets, so agents of the same type can be
        // told apart in the hierarchy.
        agentClone.name = agentName + " (" + agentCloneScript.UID + ")";

        if (agentName == "Custom")
        {
            agentCloneScript.customCharacterData = tempCustomCharData;
        }

        agentCloneScript.agentName = agentName;
        agentCloneScript.objectName = agentName;

        agentCloneScript.mult_NotPlayer = false;

        // If the spawner has no owner of its own but carries an ownedByID, the agent inherits that
        // owner. Otherwise it takes the spawner's ownerID, which may be zero.
        if (spawner.ownedByID != 0 && spawner.ownerID == 0)
        {
            //for owned houses
            agentCloneScript.ownerID = spawner.ownedByID;
        }
        else
        {
            agentCloneScript.ownerID = spawner.ownerID;
        }

        agentCloneScript.SetDefaultGoal(spawner.defaultGoal);
        agentCloneScript.patrolNum = spawner.patrolNum;
        // startingChunk and curChunk both start at the spawner's chunk. The gang check above
        // compares startingChunk, so agents from the same spawner chunk count as neighbours.
        agentCloneScript.startingChunk = spawner.startingChunk;
        agentCloneScript.curChunk = spawner.startingChunk;

        agentCloneScript.startingChunkReal = localStartingChunk;
        if (agentCloneScript.startingChunkReal != null)
        {
            agentCloneScript.hasStartingChunkReal = true;
        }

        agentCloneScript.startingChunkRealDescription = localStartingChunk.description;
        agentCloneScript.startingSector = localStartingChunk.sector;
        agentCloneScript.chunkFunctionType = localStartingChunk.functionType;

        // Both fields hold the position after the streaming offset. A caller wanting the unshifted
        // spawn point cannot recover it from these fields.
        agentCloneScript.startingPosition = myPos;
        agentCloneScript.originalPosReal = myOriginalPos;

        agentCloneScript.scenarioChoice = spawner.scenarioChoice;

        agentCloneScript.extraVar = spawner.extraVar;
        try
        {
            agentCloneScript.extraVarString = spawner.extraVarString;
            agentCloneScript.extraVarString2 = spawner.extraVarString2;
            agentCloneScript.extraVarString3 = spawner.extraVarString3;
            agentCloneScript.extraVarString4 = spawner.extraVarString4;
        }
        catch
        {

        }


        agentCloneScript.oma.modProtectsProperty = spawner.protectsProperty;
        agentCloneScript.important = spawner.important;

        agentCloneScript.spawnedInChunk = true;

        //STREAMING WORLD SPECIFIC
        if (gc.streamingWorld)
        {
            int objectElementLoaded = -99;
            WorldDataAgent currentWorldChunkDataAgent = null;

            // Rounds the position to the nearest 0.64 step. For example, x = 3.2 gives (3.2 +
            // 0.32) / 0.64 = 5.5, which truncates to 5.
            int chunkX = (int)((myPos.x + 0.32f) / 0.64f);
            int chunkY = (int)((myPos.y + 0.32f) / 0.64f);

            // GetTileArray stores its result in the shared curStreamingTileArray field instead of
            // returning it. If no array is found, the lookup is retried at (x-1, y), then (x,
            // y-1), then (x-1, y-1).
            gc.tileInfo.GetTileArray(chunkX, chunkY);
            if (gc.tileInfo.curStreamingTileArray == null)
            {
                chunkX = chunkX - 1;
                gc.tileInfo.GetTileArray(chunkX, chunkY);
                if (gc.tileInfo.curStreamingTileArray == null)
                {
                    chunkX = chunkX + 1;
                    chunkY = chunkY - 1;
                    gc.tileInfo.GetTileArray(chunkX, chunkY);
                    if (gc.tileInfo.curStreamingTileArray == null)
                    {
                        chunkX = chunkX - 1;
                        gc.tileInfo.GetTileArray(chunkX, chunkY);
                        if (gc.tileInfo.curStreamingTileArray == null)
                        {
                            // still not found!!!;   
                            Debug.LogError("Error spawning BasicAgent: " + agentName + " - " + chunkX + "," + chunkY);
                            // This exit returns after the agent has already been created and set
                            // up, and it does not set spawner.spawned.
                            return;
                        }
                    }
                }
            }

            StreamingTileArray curStreamingTileArray = gc.tileInfo.curStreamingTileArray;

            TileData tempTileData = gc.tileInfo.GetTileData32(myPos);

            Vector2 tempVector2 = new Vector2(tempTileData.posX, tempTileData.posY);
            // The spawner position is saved in tile coordinates taken from GetTileData32, not as a
            // world position.
            agentCloneScript.originalSpawnerPos = tempVector2;

            // The saved agent data is found by the world chunk position of the streamed tile
            // array. -99 means no saved entry was found, and the agent then keeps its freshly
            // spawned state.
            currentWorldChunkDataAgent = gc.saveLoadStreaming.GetChunkWorldDataAgent((int)curStreamingTileArray.worldChunkPos.x, (int)curStreamingTileArray.worldChunkPos.y);
            if (currentWorldChunkDataAgent != null)
            {
                objectElementLoaded = gc.saveLoadStreaming.GetObjectElementInWorldDataAgent(currentWorldChunkDataAgent, tempTileData.posX, tempTileData.posY);
            }

            if (objectElementLoaded != -99)
            {
                agentCloneScript.LoadWorldData(currentWorldChunkDataAgent, objectElementLoaded);
            }

            agentCloneScript.streamingChunkObjectID = gc.streamingWorldController.streamingChunkObjectID;


            // Clears the shared lookup result so that later GetTileArray callers do not read this
            // chunk by mistake.
            gc.tileInfo.curStreamingTileArray = null;

            // Registers the agent with the streaming controller's list for the current chunk,
            // together with the chunk object ID set just above.
            gc.streamingWorldController.agentsInChunkList.Add(agentCloneScript);
        }
        //END STREAMING WORLD SPECIFIC

        agentCloneScript.SetTraversable("Normal");

        // Scaled-down mode shrinks the agent's transform to two thirds of its size on x and y.
        if (gc.scaledDown)
        {
            agentCloneScript.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
        }

        curRotation = 0;
        string directionTemp = "";

        // A spawner with no direction gets one built from nearby walls. Letters are appended in N,
        // S, E, W order, so the results match the case labels below. Because the result is written
        // back to the spawner, a later Spawn on the same spawner reuses it. skipRotations is also
        // set, because the direction is already measured in world space and must not be flipped
        // again by the chunk transforms.
        if (spawner.direction == "")
        {
            spawner.skipRotations = true;

            tilemapWalls.GetTileAtPosition(new Vector2(myPos.x, myPos.y), out tileAtPosX, out tileAtPosY);
            // A tile index above 157 on either axis destroys the new agent, marks the spawner done
            // and stops the spawn.
            if (tileAtPosX > 157 || tileAtPosY > 157)
            {
                Debug.LogError(agentCloneScript + " out of bounds in " + agentCloneScript.startingChunkReal);
                spawner.spawned = true;
                agentCloneScript.DestroyMe();
                return;
            }

            //if the tile above is not solid
            if ((int)tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + 0.64f)).wallMaterial == 0)
            {
                //if the tile two above is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + 1.28f)).wallMaterial == 0)
                {
                    //set the direction to hit north
                    spawner.direction += "N";
                }
            }

            //if the tile below is not solid
            if ((int)tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - 0.64f)).wallMaterial == 0)
            {
                //if the tile two below is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - 1.28f)).wallMaterial == 0)
                {
                    //set the direction to hit south
                    spawner.direction += "S";
                }
            }

            //if the tile to the right is not solid
            if ((int)tileInfo.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y)).wallMaterial == 0)
            {
                //if the tile two to the right is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x + 1.28f, myPos.y)).wallMaterial == 0)
                {
                    //set the direction to hit east
                    spawner.direction += "E";
                }
            }

            //if the tile to the left is not solid
            if ((int)tileInfo.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y)).wallMaterial == 0)
            {
                //if the tile two to the left is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x - 1.28f, myPos.y)).wallMaterial == 0)
                {
                    //set the direction to hit west
                    spawner.direction += "W";
                }
            }

            //if no safety routes found, drop the 3 block requirement
            if (spawner.direction == "")
            {
                //if the tile above is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + 0.64f)).wallMaterial == 0)
                {
                    //set the direction to hit north
                    spawner.direction += "N";
                }

                //if the tile below is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - 0.64f)).wallMaterial == 0)
                {
                    //set the direction to hit south
                    spawner.direction += "S";
                }

                //if the tile to the right is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y)).wallMaterial == 0)
                {
                    //set the direction to hit east
                    spawner.direction += "E";
                }

                //if the tile to the left is not solid
                if ((int)tileInfo.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y)).wallMaterial == 0)
                {
                    //set the direction to hit west
                    spawner.direction += "W";
                }
            }
        }


        //spawner specific rotation check
        {

            // A single letter is used as is. Two- and three-letter sets pick one of their letters
            // at random. Random.Range with integers excludes the upper bound, so Range(0, 3) gives
            // 0, 1 or 2. "NSEW", "" and any other string pick uniformly from all four.
            switch (spawner.direction)
            {
                case "N":
                    directionTemp = "N";
                    break;
                case "S":
                    directionTemp = "S";
                    break;
                case "E":
                    directionTemp = "E";
                    break;
                case "W":
                    directionTemp = "W";
                    break;
                case "NSE":
                    int tempRandNSE = UnityEngine.Random.Range(0, 3);
                    switch (tempRandNSE)
                    {
                        case 0: directionTemp = "N"; break;
                        case 1: directionTemp = "S"; break;
                        case 2: directionTemp = "E"; break;
                        default: directionTemp = "N"; break;
                    }
                    break;
                case "NSW":
                    int tempRandNSW = UnityEngine.Random.Range(0, 3);
                    switch (tempRandNSW)
                    {
                        case 0: directionTemp = "N"; break;
                        case 1: directionTemp = "S"; break;
                        case 2: directionTemp = "W"; break;
                        default: directionTemp = "N"; break;
                    }
                    break;
                case "NEW":
                    int tempRandNEW = UnityEngine.Random.Range(0, 3);
                    switch (tempRandNEW)
                    {
                        case 0: directionTemp = "N"; break;
                        case 1: directionTemp = "E"; break;
                        case 2: directionTemp = "W"; break;
                        default: directionTemp = "N"; break;
                    }
                    break;
                case "SEW":
                    int tempRandSEW = UnityEngine.Random.Range(0, 3);
                    switch (tempRandSEW)
                    {
                        case 0: directionTemp = "S"; break;
                        case 1: directionTemp = "E"; break;
                        case 2: directionTemp = "W"; break;
                        default: directionTemp = "S"; break;
                    }
                    break;
                case "NE":
                    int tempRandNE = UnityEngine.Random.Range(0, 2);
                    switch (tempRandNE)
                    {
                        case 0: directionTemp = "N"; break;
                        case 1: directionTemp = "E"; break;
                        default: directionTemp = "N"; break;
                    }
                    break;
                case "NW":
                    int tempRandNW = UnityEngine.Random.Range(0, 2);
                    switch (tempRandNW)
                    {
                        case 0: directionTemp = "N"; break;
                        case 1: directionTemp = "W"; break;
                        default: directionTemp = "N"; break;
                    }
                    break;
                case "SE":
                    int tempRandSE = UnityEngine.Random.Range(0, 2);
                    switch (tempRandSE)
                    {
                        case 0: directionTemp = "S"; break;
                        case 1: directionTemp = "E"; break;
                        default: directionTemp = "S"; break;
                    }
                    break;
                case "SW":
                    int tempRandSW = UnityEngine.Random.Range(0, 2);
                    switch (tempRandSW)
                    {
                        case 0: directionTemp = "S"; break;
                        case 1: directionTemp = "W"; break;
                        default: directionTemp = "S"; break;
                    }
                    break;
                case "NS":
                    int tempRandNS = UnityEngine.Random.Range(0, 2);
                    switch (tempRandNS)
                    {
                        case 0: directionTemp = "N"; break;
                        case 1: directionTemp = "S"; break;
                        default: directionTemp = "N"; break;
                    }
                    break;
                case "EW":
                    int tempRandEW = UnityEngine.Random.Range(0, 2);
                    switch (tempRandEW)
                    {
                        case 0: directionTemp = "E"; break;
                        case 1: directionTemp = "W"; break;
                        default: directionTemp = "E"; break;
                    }
                    break;
                default:
                    int tempRand = UnityEngine.Random.Range(0, 4);
                    switch (tempRand)
                    {
                        case 0:
                            directionTemp = "N";
                            break;
                        case 1:
                            directionTemp = "S";
                            break;
                        case 2:
                            directionTemp = "E";
                            break;
                        case 3:
                            directionTemp = "W";
                            break;
                        default:
                            directionTemp = "N";
                            break;
                    }
                    break;
            }
        }

        // The mirroring applies only to directions that came from the spawner's own setting, which
        // are given in the chunk's local frame. A reversed X direction swaps E and W.
        if (localStartingChunk.chunkDirX == "Reverse" && spawner.skipRotations == false)
        {
            switch (directionTemp)
            {
                case "N":
                    directionTemp = "N";
                    break;
                case "S":
                    directionTemp = "S";
                    break;
                case "E":
                    directionTemp = "W";
                    break;
                case "W":
                    directionTemp = "E";
                    break;
            }
        }

        // A reversed Y direction swaps N and S. Because it runs after the X mirror, both flips
        // together turn N into S and E into W.
        if (localStartingChunk.chunkDirY == "Reverse" && spawner.skipRotations == false)
        {
            switch (directionTemp)
            {
                case "N":
                    directionTemp = "S";
                    break;
                case "S":
                    directionTemp = "N";
                    break;
                case "E":
                    directionTemp = "E";
                    break;
                case "W":
                    directionTemp = "W";
                    break;
            }
        }

        // chunkRotate 1 maps N to W, S to E, E to N and W to S. For example, "N" in a chunk with Y
        // reversed and rotated goes N to S to E, which ends at angle 0.
        if (localStartingChunk.chunkRotate == 1 && spawner.skipRotations == false)
        {
            switch (directionTemp)
            {
                case "N":
                    directionTemp = "W";
                    break;
                case "S":
                    directionTemp = "E";
                    break;
                case "E":
                    directionTemp = "N";
                    break;
                case "W":
                    directionTemp = "S";
                    break;
            }
        }

        // Angles run counter-clockwise from east: E 0, N 90, W 180, S 270. A directionTemp that is
        // not one of the four letters leaves the angle at 0.
        switch (directionTemp)
        {
            case "N":
                curRotation = 90;
                break;
            case "S":
                curRotation = 270;
                break;
            case "E":
                curRotation = 0;
                break;
            case "W":
                curRotation = 180;
                break;
        }

        // The facing is skipped only when the agent is dead in a streaming world. In every other
        // case the start direction and angle are applied through Movement.
        if (agentCloneScript.dead == false || gc.streamingWorld == false)
        {
            //set up directions at start
            agentCloneScript.startingDir = directionTemp;
            agentCloneScript.transform.GetComponent<Movement>().RotateToAngleTransform(curRotation);
            agentCloneScript.startingAngle = curRotation;
        }

        // Sets the relation to players 2 to 4 with the value 4, but only where no relation was
        // already set, so values already set on the agent are kept.
        if (gc.multiplayerMode)
        {
            if (!agentCloneScript.objectMult.didSetRelPlayer2)
            {
                agentCloneScript.objectMult.SetRelPlayer(2, 4);
            }
            if (!agentCloneScript.objectMult.didSetRelPlayer3)
            {
                agentCloneScript.objectMult.SetRelPlayer(3, 4);
            }
            if (!agentCloneScript.objectMult.didSetRelPlayer4)
            {
                agentCloneScript.objectMult.SetRelPlayer(4, 4);
            }

            // HomeBase agents are not spawned on the network. Pooled agents need the pool's asset
            // ID so that clients can build the matching object.
            if (gc.levelType != "HomeBase")
            {
                if (gc.agentPools)
                {
                    NetworkServer.Spawn(agentClone, gc.poolsScene.agentAssetId);
                }
                else
                {
                    NetworkServer.Spawn(agentClone);
                }
            }
        }

        // The spawner is marked done before the recycle restart, so an agent reused from a pool
        // gets its restart only after the spawn is complete.
        spawner.spawned = true;
        if (agentCloneScript.recyclingAgent == true)
        {
            agentCloneScript.recyclingAgent = false;
            agentCloneScript.RecycleStart();
        }
    }
}

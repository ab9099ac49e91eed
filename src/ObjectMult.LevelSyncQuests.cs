/*
 * Carries level state from the server to a joining client in stages, rebuilds it locally, then
 * hands over quest data. On the client, RetrieveLoadLevelStuff3 applies walls, lakes and lake
 * lights and asks the server for stage 4. RetrieveLoadLevelStuff4 applies liquids and door and
 * window openings and asks for stage 5, which the server's CmdRetrieveLoadLevelStuff5 answers
 * through a TargetRpc that starts RetrieveLoadLevelStuff5. Each stage first waits for
 * gc.loadLevel.readyForSetupMore2, and stage 5 also waits for the setupRetrieveLoadLevelStuff3 and
 * setupRetrieveLoadLevelStuff4 flags before it starts WaitToSetupMore2. RetrieveGameState2 puts
 * the local agent into the server's game state once loading completes, while TargetRetrieveQuests
 * and GotAllQuestsWait rebuild each quest and bind it to its networked objects and a quest sheet
 * slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using Steamworks;
using XGamingRuntime;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Video;
using Pathfinding;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;
using Rewired.UI.ControlMapper;
using System.Security.Cryptography;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Runs on the server when a client asks for stage 5. The server's tile, light and challenge
    /// lists are copied into arrays because the RPCs below take arrays. Each array is sized to its
    /// list, so an empty list sends an empty array and the client's matching loop does nothing.
    /// </summary>
    [Command]
    public void CmdRetrieveLoadLevelStuff5()
    {
        Debug.Log("CmdRetrieveLoadLevelStuff5 " + agent + " - " + agent.playerUniqueID);

        string[] simpleObjectArray = new string[gc.tileInfo.simpleObjects.Count];

        Vector2[] simpleObjectPositionArray = new Vector2[gc.tileInfo.simpleObjectPositions.Count];

        Vector2[] bushShakingArray = new Vector2[gc.tileInfo.bushShakingPositions.Count];

        int[] lightsOffArray = new int[gc.tileInfo.lightsOffList.Count];

        string[] challengesArray = new string[gc.challenges.Count];

        // The seed, the charactersExceed flag, the stock price and hasLakes go out as single
        // values next to the arrays.
        string userSetSeed = gc.sessionDataBig.userSetSeed;

        bool charactersExceed = gc.sessionData.charactersExceed;

        for (int i = 0; i < gc.tileInfo.simpleObjects.Count; i++)
        {
            simpleObjectArray[i] = gc.tileInfo.simpleObjects[i];
        }
        for (int i = 0; i < gc.tileInfo.simpleObjectPositions.Count; i++)
        {
            simpleObjectPositionArray[i] = gc.tileInfo.simpleObjectPositions[i];
        }
        for (int i = 0; i < gc.tileInfo.bushShakingPositions.Count; i++)
        {
            bushShakingArray[i] = gc.tileInfo.bushShakingPositions[i];
        }
        for (int i = 0; i < gc.tileInfo.lightsOffList.Count; i++)
        {
            lightsOffArray[i] = gc.tileInfo.lightsOffList[i];
        }
        for (int i = 0; i < gc.challenges.Count; i++)
        {
            challengesArray[i] = gc.challenges[i];
        }

        // A streaming world also sends the loaded chunks as two parallel arrays, so index i of
        // chunkIDArray and of worldChunkPosArray describe the same chunk. Otherwise the shorter
        // RPC without chunk data is used.
        if (gc.streamingWorld)
        {
            int[] chunkIDArray = new int[gc.streamingWorldController.chunksLoaded.Count];
            Vector2[] worldChunkPosArray = new Vector2[gc.streamingWorldController.chunksLoaded.Count];
            for (int i = 0; i < gc.streamingWorldController.chunksLoaded.Count; i++)
            {
                chunkIDArray[i] = gc.streamingWorldController.chunksLoaded[i].chunkID;
                worldChunkPosArray[i] = gc.streamingWorldController.chunksLoaded[i].worldChunkPos;
            }
            TargetRetrieveLoadLevelStuff5Streaming(connectionToClient, simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, gc.sessionData.stockPrice, gc.loadLevel.hasLakes, chunkIDArray, worldChunkPosArray);
        }
        else
        {
            TargetRetrieveLoadLevelStuff5(connectionToClient, simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, gc.sessionData.stockPrice, gc.loadLevel.hasLakes);
        }
    }

    /// <summary>
    /// Both TargetRpcs funnel into RetrieveLoadLevelStuff5_1. This one passes null for the chunk
    /// arrays, which RetrieveLoadLevelStuff5 reads only inside its gc.streamingWorld branch.
    /// </summary>
    [TargetRpc]
    public void TargetRetrieveLoadLevelStuff5(NetworkConnection targetConnection, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes)
    {
        RetrieveLoadLevelStuff5_1(targetConnection, simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, stockPrice, hasLakes, null, null);
    }

    [TargetRpc]
    public void TargetRetrieveLoadLevelStuff5Streaming(NetworkConnection targetConnection, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes, int[] chunkIDArray, Vector2[] worldChunkPosArray)
    {
        RetrieveLoadLevelStuff5_1(targetConnection, simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, stockPrice, hasLakes, chunkIDArray, worldChunkPosArray);
    }

    /// <summary>
    /// Shared body of both stage-5 RPCs. The host's own player already holds this state, so it
    /// returns early. A remote client starts a coroutine, so the data can wait for the level
    /// without holding up the RPC.
    /// </summary>
    public void RetrieveLoadLevelStuff5_1(NetworkConnection targetConnection, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes, int[] chunkIDArray, Vector2[] worldChunkPosArray)
    {
        Debug.Log("TARGETRETRIEVELOADLEVELSTUFF " + gc.serverPlayer);
        if (gc.serverPlayer)
        {
            return;
        }

        StartCoroutine(RetrieveLoadLevelStuff5(simpleObjectArray, simpleObjectPositionArray, bushShakingArray, lightsOffArray, challengesArray, userSetSeed, charactersExceed, stockPrice, hasLakes, chunkIDArray, worldChunkPosArray));
    }

    /// <summary>
    /// Applies stages 3, 4 and 5 together in one pass. retrievedLoadLevelStuff is set before the
    /// wait, so a second delivery that arrives while the first is still waiting is dropped rather
    /// than creating lakes, liquids and lights twice.
    /// </summary>
    IEnumerator RetrieveLoadLevelStuff2(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes)
    {
        Debug.Log("RetrieveLoadLevelStuff2 - " + gameState + " - " + gc.loadLevel.readyForSetupMore2 + " - " + this);

        if (!retrievedLoadLevelStuff)
        {
            retrievedLoadLevelStuff = true;

            // Nothing is placed until the local level reports readyForSetupMore2. The loop checks
            // once per frame.
            while (!gc.loadLevel.readyForSetupMore2)
            {
                yield return null;
            }

            Debug.Log("RetrieveLoadLevelStuff2 (2) - " + gameState + " - " + destroyedWallArray.Length);

            gotGameState = true;
            // The game state runs in its own coroutine, which waits for gc.loadComplete on its
            // own, so it does not hold up the tile work below.
            StartCoroutine(RetrieveGameState2(gameState));

            for (int i = 0; i < destroyedWallArray.Length; i++)
            {
                gc.tileInfo.DestroyWallTileAtPosition(destroyedWallArray[i].x, destroyedWallArray[i].y, Vector3.zero, false, null, false, false, true, null, false);
            }
            for (int i = 0; i < lakeArray.Length; i++)
            {
                string lakeName = "Water";
                if (gc.loadLevel.WaterToIce())
                {
                    lakeName = "Ice";
                }
                // Lake positions are scaled by 0.64 into world units, so (3, 5) becomes (1.92,
                // 3.2). The tile is made as ice instead of water whenever WaterToIce returns true.
                gc.tileInfo.CreateLakeTile(new Vector2(lakeArray[i].x * .64f, lakeArray[i].y * .64f), lakeName);
            }

            for (int i = 0; i < lakeLightArray.Length; i++)
            {
                LightReal light;
                // Lake light positions are used without scaling. Each light is enlarged to 8 by 8,
                // tinted a translucent cyan and given the special point-light sprite. Its position
                // is also kept in lakeLightLocations.
                light = gc.spawnerMain.SpawnLightReal(new Vector3(lakeLightArray[i].x, lakeLightArray[i].y, 0), null, 2);
                light.name = "LakeLight";
                light.tr.localScale = new Vector3(8, 8, 1);

                light.GetComponent<Light2D.LightSprite>().Color = new Color32(0, 213, 255, 85);
                light.GetComponent<Light2D.LightSprite>().Sprite = light.pointLightSpecial;
                gc.tileInfo.lakeLightLocations.Add(lakeLightArray[i]);
            }

            // Recoloured lakes go to ChangeLakeColorClientWait2 as positions plus a byte array
            // sent alongside them.
            StartCoroutine(ChangeLakeColorClientWait2(changedLakeColorArray, changedLakeColorByteArray, true));

            for (int i = 0; i < waterArray.Length; i++)
            {
                // Water, oil and ooze positions use the same 0.64 scaling as lake tiles.
                gc.tileInfo.SpillLiquid(new Vector2(waterArray[i].x * .64f, waterArray[i].y * .64f), "Water", false);
            }
            for (int i = 0; i < oilArray.Length; i++)
            {
                gc.tileInfo.SpillLiquid(new Vector2(oilArray[i].x * .64f, oilArray[i].y * .64f), "Oil", false);
            }
            for (int i = 0; i < oozeArray.Length; i++)
            {
                gc.tileInfo.SpillOoze(new Vector2(oozeArray[i].x * .64f, oozeArray[i].y * .64f));
            }
            for (int i = 0; i < doorPositionsArray.Length; i++)
            {
                // Each door or window position clears the wall tiles there. The string picks the
                // kind of opening: a door, a north-south window or an east-west window.
                gc.loadLevel.ClearDoorWindowWalls("Door", doorPositionsArray[i].x, doorPositionsArray[i].y);
            }
            for (int i = 0; i < windowPositionsNSArray.Length; i++)
            {
                gc.loadLevel.ClearDoorWindowWalls("WindowNS", windowPositionsNSArray[i].x, windowPositionsNSArray[i].y);
            }
            for (int i = 0; i < windowPositionsEWArray.Length; i++)
            {
                gc.loadLevel.ClearDoorWindowWalls("WindowEW", windowPositionsEWArray[i].x, windowPositionsEWArray[i].y);
            }

            for (int i = 0; i < simpleObjectArray.Length; i++)
            {
                // Simple object names and positions are appended in the order the server sent
                // them.
                gc.tileInfo.simpleObjects.Add(simpleObjectArray[i]);
            }
            for (int i = 0; i < simpleObjectPositionArray.Length; i++)
            {
                gc.tileInfo.simpleObjectPositions.Add(simpleObjectPositionArray[i]);
            }
            for (int i = 0; i < bushShakingArray.Length; i++)
            {
                gc.tileInfo.bushShakingPositions.Add(bushShakingArray[i]);
            }
            for (int i = 0; i < lightsOffArray.Length; i++)
            {
                gc.tileInfo.TurnOffLights(lightsOffArray[i], true);
            }

            // The session challenge lists are cleared and then pointed at gc.challenges and
            // gc.originalChallenges. After the first name is added, the Contains check therefore
            // looks at gc.challenges, so a name repeated in challengesArray is added only once.
            gc.sessionDataBig.challenges.Clear();
            gc.sessionDataBig.originalChallenges.Clear();
            for (int i = 0; i < challengesArray.Length; i++)
            {
                if (!gc.sessionDataBig.challenges.Contains(challengesArray[i]))
                {
                    gc.challenges.Add(challengesArray[i]);
                    gc.originalChallenges.Add(challengesArray[i]);

                    gc.sessionDataBig.challenges = gc.challenges;
                    gc.sessionDataBig.originalChallenges = gc.originalChallenges;
                }
            }

            // SetDailyRunText is called again after the seed and session values are written, so
            // the second call sees the server's values.
            gc.SetDailyRunText();

            gc.sessionDataBig.userSetSeed = userSetSeed;
            gc.sessionData.charactersExceed = charactersExceed;
            gc.sessionData.stockPrice = stockPrice;

            gc.loadLevel.hasLakes = hasLakes;

            gc.SetDailyRunText();

            // With everything applied, the client continues its setup in WaitToSetupMore2.
            StartCoroutine(WaitToSetupMore2());
        }
    }

    /// <summary>
    /// Stage 3 on the client applies the game state, destroyed walls, lakes, lake lights and lake
    /// colours. gotLoadLevelStuff3 is set before the wait, so repeated deliveries are ignored.
    /// </summary>
    IEnumerator RetrieveLoadLevelStuff3(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray)
    {
        if (!gotLoadLevelStuff3)
        {
            gotLoadLevelStuff3 = true;
            Debug.Log("RetrieveLoadLevelStuff3 - " + gameState + " - " + gc.loadLevel.readyForSetupMore2 + " - " + this);

            while (!gc.loadLevel.readyForSetupMore2)
            {
                yield return null;
            }

            Debug.Log("RetrieveLoadLevelStuff3 (2) - " + gameState + " - " + destroyedWallArray.Length);

            gotGameState = true;
            StartCoroutine(RetrieveGameState2(gameState));

            // Destroyed walls are replayed only when the world is not streaming.
            if (!gc.streamingWorld)
            {
                for (int i = 0; i < destroyedWallArray.Length; i++)
                {
                    gc.tileInfo.DestroyWallTileAtPosition(destroyedWallArray[i].x, destroyedWallArray[i].y, Vector3.zero, false, null, false, false, true, null, false);
                }
            }
            for (int i = 0; i < lakeArray.Length; i++)
            {
                string lakeName = "Water";
                if (gc.loadLevel.WaterToIce())
                {
                    lakeName = "Ice";
                }
                gc.tileInfo.CreateLakeTile(new Vector2(lakeArray[i].x * .64f, lakeArray[i].y * .64f), lakeName);
            }
            for (int i = 0; i < lakeLightArray.Length; i++)
            {
                LightReal light;
                light = gc.spawnerMain.SpawnLightReal(new Vector3(lakeLightArray[i].x, lakeLightArray[i].y, 0), null, 2);
                light.name = "LakeLight";
                light.tr.localScale = new Vector3(8, 8, 1);

                light.GetComponent<Light2D.LightSprite>().Color = new Color32(0, 213, 255, 85);
                light.GetComponent<Light2D.LightSprite>().Sprite = light.pointLightSpecial;
                gc.tileInfo.lakeLightLocations.Add(lakeLightArray[i]);
            }
            StartCoroutine(ChangeLakeColorClientWait2(changedLakeColorArray, changedLakeColorByteArray, true));

            // Marks stage 3 as applied for the wait in RetrieveLoadLevelStuff5, then requests
            // stage 4 from the server. The retry coroutine is started on gc.multFailSafes rather
            // than on this object and is given the agent to retry for.
            setupRetrieveLoadLevelStuff3 = true;

            CmdRetrieveLoadLevelStuff4();

            gc.multFailSafes.StartCoroutine(gc.multFailSafes.RetryLoadLevelStuff4(agent));
        }
    }

    /// <summary>
    /// Stage 4 on the client applies liquids and, outside a streaming world, door and window
    /// openings. gotLoadLevelStuff4 guards against repeats in the same way as stage 3.
    /// </summary>
    IEnumerator RetrieveLoadLevelStuff4(Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray)
    {
        if (!gotLoadLevelStuff4)
        {
            Debug.Log("RetrieveLoadLevelStuff4 - " + gc.loadLevel.readyForSetupMore2 + " - " + this);
            gotLoadLevelStuff4 = true;

            while (!gc.loadLevel.readyForSetupMore2)
            {
                yield return null;
            }

            Debug.Log("RetrieveLoadLevelStuff4 (2)");

            for (int i = 0; i < waterArray.Length; i++)
            {
                gc.tileInfo.SpillLiquid(new Vector2(waterArray[i].x * .64f, waterArray[i].y * .64f), "Water", false);
            }
            for (int i = 0; i < oilArray.Length; i++)
            {
                gc.tileInfo.SpillLiquid(new Vector2(oilArray[i].x * .64f, oilArray[i].y * .64f), "Oil", false);
            }
            for (int i = 0; i < oozeArray.Length; i++)
            {
                gc.tileInfo.SpillOoze(new Vector2(oozeArray[i].x * .64f, oozeArray[i].y * .64f));
            }

            // Door and window clearing follows the same streaming rule as destroyed walls in stage
            // 3.
            if (!gc.streamingWorld)
            {
                for (int i = 0; i < doorPositionsArray.Length; i++)
                {
                    gc.loadLevel.ClearDoorWindowWalls("Door", doorPositionsArray[i].x, doorPositionsArray[i].y);
                }
                for (int i = 0; i < windowPositionsNSArray.Length; i++)
                {
                    gc.loadLevel.ClearDoorWindowWalls("WindowNS", windowPositionsNSArray[i].x, windowPositionsNSArray[i].y);
                }
                for (int i = 0; i < windowPositionsEWArray.Length; i++)
                {
                    gc.loadLevel.ClearDoorWindowWalls("WindowEW", windowPositionsEWArray[i].x, windowPositionsEWArray[i].y);
                }
            }

            // Same hand-off as stage 3: mark this stage done, request stage 5 from the server, and
            // start its retry on gc.multFailSafes.
            setupRetrieveLoadLevelStuff4 = true;

            CmdRetrieveLoadLevelStuff5();

            gc.multFailSafes.StartCoroutine(gc.multFailSafes.RetryLoadLevelStuff5(agent));
        }
    }

    /// <summary>
    /// Stage 5 on the client ends the chain. It applies objects, lights, challenges and session
    /// values, then waits for the earlier stages before the remaining setup.
    /// </summary>
    IEnumerator RetrieveLoadLevelStuff5(string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes, int[] chunkIDArray, Vector2[] worldChunkPosArray)
    {
        if (!gotLoadLevelStuff5)
        {
            Debug.Log("RetrieveLoadLevelStuff5 - " + gc.loadLevel.readyForSetupMore2 + " - " + this);
            gotLoadLevelStuff5 = true;

            while (!gc.loadLevel.readyForSetupMore2)
            {
                yield return null;
            }

            Debug.Log("RetrieveLoadLevelStuff5 (2) - ");

            // In a streaming world only the server's loaded chunk IDs and positions are recorded,
            // each added once even if it repeats or is already known. Simple objects are not added
            // in that case.
            if (gc.streamingWorld)
            {
                for (int i = 0; i < chunkIDArray.Length; i++)
                {
                    if (!gc.streamingWorldController.clientLoadedChunkIDs.Contains(chunkIDArray[i]))
                    {
                        gc.streamingWorldController.clientLoadedChunkIDs.Add(chunkIDArray[i]);
                    }
                }
                for (int i = 0; i < worldChunkPosArray.Length; i++)
                {
                    if (!gc.streamingWorldController.clientLoadedChunkPositions.Contains(worldChunkPosArray[i]))
                    {
                        gc.streamingWorldController.clientLoadedChunkPositions.Add(worldChunkPosArray[i]);
                    }
                }
            }
            else
            {
                // Without streaming, simple objects are added unless gc.clientControlling is set.
                if (!gc.clientControlling)
                {
                    for (int i = 0; i < simpleObjectArray.Length; i++)
                    {
                        gc.tileInfo.simpleObjects.Add(simpleObjectArray[i]);
                    }
                    for (int i = 0; i < simpleObjectPositionArray.Length; i++)
                    {
                        gc.tileInfo.simpleObjectPositions.Add(simpleObjectPositionArray[i]);
                    }
                }
            }

            // Bush shaking positions and switched-off lights are applied in both modes.
            for (int i = 0; i < bushShakingArray.Length; i++)
            {
                gc.tileInfo.bushShakingPositions.Add(bushShakingArray[i]);
            }
            for (int i = 0; i < lightsOffArray.Length; i++)
            {
                gc.tileInfo.TurnOffLights(lightsOffArray[i], true);
            }

            // Challenges are rebuilt the same way as in RetrieveLoadLevelStuff2, with duplicates
            // added once.
            gc.sessionDataBig.challenges.Clear();
            gc.sessionDataBig.originalChallenges.Clear();
            for (int i = 0; i < challengesArray.Length; i++)
            {
                if (!gc.sessionDataBig.challenges.Contains(challengesArray[i]))
                {
                    gc.challenges.Add(challengesArray[i]);
                    gc.originalChallenges.Add(challengesArray[i]);

                    gc.sessionDataBig.challenges = gc.challenges;
                    gc.sessionDataBig.originalChallenges = gc.originalChallenges;
                }
            }

            gc.SetDailyRunText();

            gc.sessionDataBig.userSetSeed = userSetSeed;
            gc.sessionData.charactersExceed = charactersExceed;
            gc.sessionData.stockPrice = stockPrice;

            gc.loadLevel.hasLakes = hasLakes;

            gc.SetDailyRunText();

            // Setup does not continue until both setupRetrieveLoadLevelStuff3 and
            // setupRetrieveLoadLevelStuff4 are true. Both are then reset to false, so a later load
            // has to set them again before passing this point.
            while (!setupRetrieveLoadLevelStuff3 || !setupRetrieveLoadLevelStuff4)
            {
                yield return null;
            }

            setupRetrieveLoadLevelStuff3 = false;
            setupRetrieveLoadLevelStuff4 = false;

            Debug.Log("Ready to WaitToSetupMore2");

            StartCoroutine(WaitToSetupMore2());
        }
    }

    /// <summary>
    /// Once gc.loadComplete is true, puts the local agent into the server's game state. State 1
    /// kills the agent and shows the death notice. State 2 sends it to the exit as finished. State
    /// 3 only marks the floor complete, and state 4 starts the ending. Any other value does
    /// nothing.
    /// </summary>
    public IEnumerator RetrieveGameState2(int gameState)
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }

        Debug.Log("GameState: " + gameState);

        // A player still waiting on character selection is handled as state 2, whatever the server
        // sent.
        if (gc.playerAgent.objectMult.waitingForClientCharacterSelection)
        {
            gameState = 2;
        }

        if (gameState == 1)
        {
            yield return new WaitForSeconds(1);

            // The agent is killed first, then stopTime is set and fakeDead cleared. allDead is set
            // after the death notification coroutine starts.
            agent.SuicideMult();
            agent.stopTime = true;
            agent.fakeDead = false;

            StartCoroutine(gc.mainGUI.questNotification.Dead());
            allDead = true;
        }
        else if (gameState == 2)
        {
            yield return new WaitForSeconds(1);

            // The agent moves to the exit point's x and y but keeps its own z.
            agent.tr.position = new Vector3(gc.exitPoint.tr.position.x, gc.exitPoint.tr.position.y, agent.tr.position.z);

            gc.quests.floorComplete = true;
            agent.finishedLevel = true;
            agent.finishedLevelImmediate = true;
            agent.finishedLevelImmediateMult = true;

            gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position);
            gc.audioHandler.Play(agent, "Spawn");

            // Disabling the collider and calling Disappear hide the agent locally.
            // CmdDisappearNoDead sends the same to the server, and stopTime and fakeDead then hold
            // the agent in place.
            agent.GetComponent<CircleCollider2D>().enabled = false;
            agent.statusEffects.Disappear();
            CmdDisappearNoDead();

            agent.stopTime = true;
            agent.fakeDead = true;

            // Stats screen bonuses are turned off for this player before the delayed stats screen
            // is shown.
            gc.playerAgent.mainGUI.statsScreenScript.dontGiveBonuses = true;

            StartCoroutine(gc.playerAgent.mainGUI.ShowStatsScreenDelayed());

            finishedLevelAll = true;

            // Every entry in gc.playerAgentList is marked fake-dead and finished, not only this
            // agent.
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                gc.playerAgentList[i].fakeDead = true;
                gc.playerAgentList[i].finishedLevel = true;
                gc.playerAgentList[i].finishedLevelImmediate = true;
            }
        }
        else if (gameState == 3)
        {
            gc.quests.floorComplete = true;
        }
        else if (gameState == 4)
        {
            yield return new WaitForSeconds(1);

            gc.quests.floorComplete = true;
            agent.finishedLevel = true;
            agent.finishedLevelImmediate = true;
            agent.finishedLevelImmediateMult = true;
            agent.stopTime = true;
            finishedLevelAll = true;

            // State 4 marks the floor and agent as finished, then enables the ending component
            // before choosing who starts the cinematics.
            gc.ending.enabled = true;



            // Only the first object named Podium is used, because the loop breaks after it. The
            // nearest player to it is chosen, and anyone 9999 units or more away never qualifies.
            // With no podium or no players, closestPodiumPlayer stays null and the cinematics do
            // not start.
            float closestPodiumDist = 9999;
            Agent closestPodiumPlayer = null;
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                if (gc.objectRealList[i].objectName == "Podium")
                {
                    for (int j = 0; j < gc.playerAgentList.Count; j++)
                    {
                        float dist = Vector2.Distance(gc.playerAgentList[j].tr.position, gc.objectRealList[i].tr.position);
                        if (dist < closestPodiumDist)
                        {
                            closestPodiumDist = dist;
                            closestPodiumPlayer = gc.playerAgentList[j];
                        }
                    }
                    break;
                }
            }
            if (closestPodiumPlayer != null)
            {
                gc.ending.StartCinematics(closestPodiumPlayer);
            }
        }
    }

    /// <summary>
    /// Sets gotAllQuests on a remote client. The host's own player returns early.
    /// </summary>
    [TargetRpc]
    public void TargetGotAllQuests(NetworkConnection targetConnection)
    {
        if (gc.serverPlayer)
        {
            return;
        }

        gotAllQuests = true;
    }

    /// <summary>
    /// Receives one quest per call. While totalQuests is still 0, five four-entry flag arrays are
    /// allocated to record, per quest number, whether its giver, ender and three targets are bound,
    /// so quest numbers must stay between 0 and 3. questsRetrievedStarting numbers quests by
    /// arrival: if it starts at 0, the third call gets questNum 2.
    /// </summary>
    [TargetRpc]
    public void TargetRetrieveQuests(NetworkConnection targetConnection, int totalNumQuests, string questType, NetworkInstanceId questGiverID, NetworkInstanceId questEnderID, NetworkInstanceId questTarget1ID, NetworkInstanceId questTarget2ID, NetworkInstanceId questTarget3ID, string questTargetName1, string questTargetName2, string questTargetName3, string startingItemName, string rewardItemName, string targetItemName, int questSlotNum, int startingItemCount, int rewardItemCount, int chunkTarget, int chosenChunkID, int triggerPoint, int extraVar)
    {
        if (gc.serverPlayer)
        {
            return;
        }
        if (totalQuests == 0)
        {
            retrievedQuestGiver = new bool[4];
            retrievedQuestEnder = new bool[4];
            retrievedQuestTarget1 = new bool[4];
            retrievedQuestTarget2 = new bool[4];
            retrievedQuestTarget3 = new bool[4];
        }
        totalQuests = totalNumQuests;


        // The quest is added to both quest lists at once, and GotAllQuestsWait fills in the rest
        // of its details later.
        Quest newQuest = new Quest();
        newQuest.questNum = questsRetrievedStarting;
        questsRetrievedStarting++;
        gc.quests.mainQuestList.Add(newQuest);
        gc.quests.unchangingQuestList.Add(newQuest);
        newQuest.questType = questType;
        newQuest.questTargetName1 = questTargetName1;
        newQuest.questTargetName2 = questTargetName2;
        newQuest.questTargetName3 = questTargetName3;
        newQuest.chunkTarget = chunkTarget;
        newQuest.chosenChunkID = chosenChunkID;

        StartCoroutine(GotAllQuestsWait(targetConnection, totalNumQuests, questType, questGiverID, questEnderID, questTarget1ID, questTarget2ID, questTarget3ID, questTargetName1, questTargetName2, questTargetName3, startingItemName, rewardItemName, targetItemName, questSlotNum, startingItemCount, rewardItemCount, chunkTarget, chosenChunkID, triggerPoint, extraVar, newQuest));
    }

    /// <summary>
    /// Finishes one quest, but only after gc.loadLevel.allChunksFilled, because the quest's chunk
    /// is looked up by ID among the level chunks.
    /// </summary>
    IEnumerator GotAllQuestsWait(NetworkConnection targetConnection, int totalNumQuests, string questType, NetworkInstanceId questGiverID, NetworkInstanceId questEnderID, NetworkInstanceId questTarget1ID, NetworkInstanceId questTarget2ID, NetworkInstanceId questTarget3ID, string questTargetName1, string questTargetName2, string questTargetName3, string startingItemName, string rewardItemName, string targetItemName, int questSlotNum, int startingItemCount, int rewardItemCount, int chunkTarget, int chosenChunkID, int triggerPoint, int extraVar, Quest newQuest)
    {
        while (!gc.loadLevel.allChunksFilled)
        {
            yield return null;
        }

        // With several chunks matching chosenChunkID the last one wins. With no match, chosenChunk
        // is left unchanged.
        for (int i = 0; i < gc.loadLevel.levelChunks.Count; i++)
        {
            if (gc.loadLevel.levelChunks[i].chunkID == chosenChunkID)
            {
                newQuest.chosenChunk = gc.loadLevel.levelChunks[i];
            }
        }

        // An Invalid network ID means that role has no object, so its flag is set straight away.
        if (questGiverID == NetworkInstanceId.Invalid)
        {
            retrievedQuestGiver[newQuest.questNum] = true;
        }
        if (questEnderID == NetworkInstanceId.Invalid)
        {
            retrievedQuestEnder[newQuest.questNum] = true;
        }
        if (questTarget1ID == NetworkInstanceId.Invalid)
        {
            retrievedQuestTarget1[newQuest.questNum] = true;
        }
        if (questTarget2ID == NetworkInstanceId.Invalid)
        {
            retrievedQuestTarget2[newQuest.questNum] = true;
        }
        if (questTarget3ID == NetworkInstanceId.Invalid)
        {
            retrievedQuestTarget3[newQuest.questNum] = true;
        }


        // Each valid ID goes to RetrieveQuestsWaitForObject with a role string that names the slot
        // it fills on the quest.
        if (questGiverID != NetworkInstanceId.Invalid)
        {
            StartCoroutine(RetrieveQuestsWaitForObject(questGiverID, "QuestGiver", newQuest));
        }
        if (questEnderID != NetworkInstanceId.Invalid)
        {
            StartCoroutine(RetrieveQuestsWaitForObject(questEnderID, "QuestEnder", newQuest));
        }
        if (questTarget1ID != NetworkInstanceId.Invalid)
        {
            StartCoroutine(RetrieveQuestsWaitForObject(questTarget1ID, "QuestTarget1", newQuest));
        }
        if (questTarget2ID != NetworkInstanceId.Invalid)
        {
            StartCoroutine(RetrieveQuestsWaitForObject(questTarget2ID, "QuestTarget2", newQuest));
        }
        if (questTarget3ID != NetworkInstanceId.Invalid)
        {
            StartCoroutine(RetrieveQuestsWaitForObject(questTarget3ID, "QuestTarget3", newQuest));
        }

        // FindBombs quests start already discovered.
        if (questType == "FindBombs")
        {
            newQuest.discovered = true;
        }

        // Items with an empty or null name are skipped. Each item that is present is built with
        // SetupDetails(false), and its sprite is looked up in gr.itemDic under the same name. The
        // target item gets no count.
        if (startingItemName != "" && startingItemName != null)
        {
            InvItem newStartingItem = new InvItem();
            newStartingItem.invItemName = startingItemName;
            newStartingItem.SetupDetails(false);
            newStartingItem.invItemCount = startingItemCount;

            newQuest.startingItem1 = newStartingItem;
            newQuest.startingItem1Sprite = gr.itemDic[startingItemName];
        }
        if (rewardItemName != "" && rewardItemName != null)
        {
            InvItem newRewardItem = new InvItem();
            newRewardItem.invItemName = rewardItemName;
            newRewardItem.SetupDetails(false);
            newRewardItem.invItemCount = rewardItemCount;

            newQuest.reward1 = newRewardItem;
            newQuest.reward1Sprite = gr.itemDic[rewardItemName];
        }

        if (targetItemName != "" && targetItemName != null)
        {
            InvItem newTargetItem = new InvItem();
            newTargetItem.invItemName = targetItemName;
            newTargetItem.SetupDetails(false);

            newQuest.targetItem = newTargetItem;
            newQuest.targetItemSprite = gr.itemDic[targetItemName];
        }

        // A NotAccepted quest in slot 3 is left off the quest sheet, while any other case is
        // written to its slot. A NotAccepted quest in any slot other than 3 becomes Accepted. For
        // example, slot 1 NotAccepted is shown and accepted, while slot 3 NotAccepted stays off
        // the sheet and stays NotAccepted.
        if (questSlotNum != 3 || newQuest.questStatus != "NotAccepted")
        {
            agent.mainGUI.questSheetScript.questSlot[questSlotNum].myQuest = newQuest;
        }
        if (questSlotNum != 3 && newQuest.questStatus == "NotAccepted")
        {
            newQuest.questStatus = "Accepted";
        }
        // questSlot is set in every case, even when the sheet slot above was not written.
        newQuest.questSlot = agent.mainGUI.questSheetScript.questSlot[questSlotNum];

        newQuest.triggerPoint = triggerPoint;
        newQuest.extraVar = extraVar;
    }
}

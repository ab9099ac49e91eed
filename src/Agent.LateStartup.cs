/*
 * Finishes an agent's setup in steps that depend on other state. Most members are coroutines that
 * poll once per frame until a condition holds, such as gc.loadComplete, gc.dummyAgent,
 * gc.playerAgent, or a player number or ID being set, and then act once. A recycled agent is
 * restarted a frame later, with Start called before each subcomponent's reset. Once a networked
 * player has an identity, SetPlayerIdentifier shows its colored marker, registers minimap markers,
 * requests traits and starts a once-a-second ping poll into clientPing. SetBigQuestStatus sets
 * per-player quest status strings in session data, indexed by isPlayer - 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.Networking.NetworkSystem;
using Rewired;
using UnityEngine.Networking.Types;

public partial class Agent : PlayfieldObject
{

    IEnumerator RecycleStart2()
    {
        yield return null;
        // Start is called again by hand here, before any subcomponent's RecycleStart.
        Start();
        brain.RecycleStart();
        brainUpdate.RecycleStart();
        pathfindingAI.RecycleStart();
        // Object agents skip these resets. For other agents, a further frame passes after the
        // inventory reset before the special inventory database is given this agent and filled.
        if (objectAgent == false)
        {
            objectSprite.RecycleStart();
            combat.RecycleStart();
            inventory.RecycleStartAgent();
            statusEffects.RecycleStart();
            yield return null;
            if (hasSpecialInvDatabase)
            {
                specialInvDatabase.agent = this;
                specialInvDatabase.FillSpecialInv();
            }
        }
    }

    IEnumerator DoVisualStuffWhenLoaded()
    {
        // Yields every frame, so if loadComplete never becomes true this coroutine never finishes.
        while (gc.loadComplete == false)
        {
            yield return null;
        }
        if (curTileData.water)
        {
            agentHitboxScript.EnterWater();
        }
        // Sleeping, sitting with a nonzero direction, dancing or being dead each set wholeBodyMode
        // to 0, but only sleeping also spawns the Sleep indicator. MustRefresh runs in every case.
        if (sleeping == true || oma.sittingDir != 0 || dancing == true || dead == true)
        {
            if (sleeping == true)
            {
                gc.spawnerMain.SpawnStateIndicator(this, "Sleep");
            }
            agentHitboxScript.wholeBodyMode = 0;
        }
        agentHitboxScript.MustRefresh();
    }

    IEnumerator TurnOffAnimatorLate()
    {
        while (gc.loadComplete == false)
        {
            yield return null;
        }
        // The animator is disabled only after load completes, so it keeps running while loading.
        agentSpriteAnimator.enabled = false;
    }

    IEnumerator GetJustHitByAgentWhenPossible()
    {
        // Until gc.dummyAgent exists this yields each frame, then passes it to SetJustHitByAgent.
        while(gc.dummyAgent == null)
        {
            yield return null;
        }
        SetJustHitByAgent(gc.dummyAgent);
    }

    IEnumerator TestStatusEffect()
    {
        // Only waits 0.1 seconds and does nothing more.
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator WaitToGetNewClientInfo()
    {
        // The loop ends once either value is set: a nonzero playerUniqueNum or a nonempty
        // playerUniqueID.
        while (playerUniqueNum == 0 && (playerUniqueID == "" || playerUniqueID == null))
        {
            yield return null;
        }
        if (gc.playerAgentList.Contains(this) == false)
        {
            // The Contains check keeps the agent from being listed twice.
            gc.playerAgentList.Add(this);
        }
        // isPlayer is playerColor plus 2, so playerColor 1 gives isPlayer 3. The name may be empty
        // if only playerUniqueNum was set.
        isPlayer = playerColor + 2;
        gameObject.name = playerUniqueID;
        SetPlayerIdentifier();
    }

    IEnumerator WaitToSetPlayerIdentifier()
    {
        while (playerUniqueNum == 0 && (playerUniqueID == "" || playerUniqueID == null))
        {
            yield return null;
        }
        SetPlayerIdentifier();
    }

    public void SetPlayerIdentifier()
    {
        Debug.Log("SetPlayerIdentifier " + this + " - " + playerColor);
        tk2dSprite playerMarker = sprTr.Find("PlayerIdentifier").GetComponent<tk2dSprite>();
        playerMarker.gameObject.SetActive(true);
        // Colors 1 to 4 pick a matching sprite. Any other value leaves the marker active with its
        // current sprite.
        switch (playerColor)
        {
            case (1):
                playerMarker.SetSprite(playerMarker.GetSpriteIdByName("PlayerIdentifier1"));
                break;
            case (2):
                playerMarker.SetSprite(playerMarker.GetSpriteIdByName("PlayerIdentifier2"));
                break;
            case (3):
                playerMarker.SetSprite(playerMarker.GetSpriteIdByName("PlayerIdentifier3"));
                break;
            case (4):
                playerMarker.SetSprite(playerMarker.GetSpriteIdByName("PlayerIdentifier4"));
                break;
        }
        gc.minimap.SetPlayerMarkerActive(this, playerColor);
        gc.minimapBig.SetPlayerMarkerActive(this, playerColor);
        StartCoroutine(WaitToRetrieveTraits());
        // A negative delay starts GetPing at once, then every second. Each further call here
        // schedules another repeating invocation.
        InvokeRepeating("GetPing", -0.1f, 1);
    }

    IEnumerator SetBigQuestStatus()
    {
        while (gc.loadCompleteEarly == false)
        {
            yield return null;
        }

        // With the QuickGame challenge, new areas start on levels 1, 3, 5, 7 and 9 instead of 1,
        // 4, 7, 10 and 13.
        bool runLonger = gc.challenges.Contains("QuickGame");

        // On a level that starts no area, a non-server player gets QuestWaitForNextArea if their
        // theme status is empty or they quit on a different nonzero level. For example, a normal
        // game on level 5 passes the first test.
        if (((runLonger == false && (gc.sessionDataBig.curLevel != 1 && gc.sessionDataBig.curLevel != 4 && gc.sessionDataBig.curLevel != 7 && gc.sessionDataBig.curLevel != 10 && gc.sessionDataBig.curLevel != 13)) 
            || (runLonger == true && (gc.sessionDataBig.curLevel != 1 && gc.sessionDataBig.curLevel != 3 && gc.sessionDataBig.curLevel != 5 && gc.sessionDataBig.curLevel != 7 && gc.sessionDataBig.curLevel != 9))) 
            && gc.serverPlayer == false && (gc.sessionData.bigQuestStatusTheme[isPlayer - 1] == "" || gc.sessionData.bigQuestStatusTheme[isPlayer - 1] == null || (gc.sessionDataBig.curLevel != quitOnLevel && quitOnLevel != 0)))
        {
            gc.sessionData.bigQuestStatusTheme[isPlayer - 1] = "QuestWaitForNextArea";
        }
        else if (((runLonger == false && (gc.sessionDataBig.curLevel == 1 || gc.sessionDataBig.curLevel == 4 || gc.sessionDataBig.curLevel == 7 || gc.sessionDataBig.curLevel == 10 || gc.sessionDataBig.curLevel == 13)) 
            || (runLonger == true && (gc.sessionDataBig.curLevel == 1 || gc.sessionDataBig.curLevel == 3 || gc.sessionDataBig.curLevel == 5 || gc.sessionDataBig.curLevel == 7 || gc.sessionDataBig.curLevel == 9)))
            && gc.sessionData.bigQuestStatusTheme[isPlayer - 1] != "QuestCompleted")
        {
            // if you're on a new area and you're not done with this area
            gc.sessionData.bigQuestStatusTheme[isPlayer - 1] = "QuestInProgress";
            // The theme count is reset together with the in-progress status.
            gc.sessionData.bigQuestCountTheme[isPlayer - 1] = 0;
        }
        
        Debug.Log("SetBigQuestStatus " + this + " - " + gc.serverPlayer + " - " + gc.sessionData.bigQuestStatusGame[isPlayer - 1] + " - " + gc.sessionDataBig.curLevel + " - " + quitOnLevel);
        // Runs for non-server players, or for the server player only after arriving by elevator.
        if (gc.serverPlayer == false || gc.loadLevel.didComeFromElevator)
        {
            // Level 1 is excluded because the block below handles it.
            if ((gc.sessionData.bigQuestStatusGame[isPlayer - 1] == "" || gc.sessionData.bigQuestStatusGame[isPlayer - 1] == null || (gc.sessionDataBig.curLevel != quitOnLevel && quitOnLevel != 0)) 
                && gc.sessionDataBig.curLevel != 1)
            {
                if (gc.loadLevel.didComeFromElevator)
                {
                    gc.sessionData.bigQuestStatusGame[isPlayer - 1] = "QuestStartFromBeginning";
                }
                else
                {
                    gc.sessionData.bigQuestStatusGame[isPlayer - 1] = "QuestWaitForNextGame";
                }
            }
        }
        // On level 1 the game quest restarts with count 0 unless it is already completed.
        if (gc.sessionData.bigQuestStatusGame[isPlayer - 1] != "QuestCompleted" && gc.sessionDataBig.curLevel == 1)
        {
            gc.sessionData.bigQuestStatusGame[isPlayer - 1] = "QuestInProgress";
            gc.sessionData.bigQuestCountGame[isPlayer - 1] = 0;
        }
    }

    public void GetPing()
    {
        if(gc.serverPlayer)
        {
            // Each non-null connection overwrites clientPing, so after the loop it holds the
            // round-trip time of the last one.
            for (int i = 0; i < NetworkServer.connections.Count; i++)
            {
                NetworkConnection conn = NetworkServer.connections[i];
                if (conn != null)
                {
                    byte error;
                    clientPing = NetworkTransport.GetCurrentRtt(NetworkServer.serverHostId, conn.connectionId, out error);
                }
            }
        }
        else
        {
            // A client reads its own connection's round-trip time.
            clientPing = gc.networkManagerUWP.client.GetRTT();
        }
    }

    IEnumerator WaitToRetrieveTraits()
    {
        while (gc.playerAgent == null)
        {
            yield return null;
        }
        // Traits are requested, through the local player's objectMult, only for remote agents on a
        // client. The server and the local player skip this.
        if (gc.serverPlayer == false && localPlayer == false)
        {
            gc.playerAgent.objectMult.CallCmdRetrieveTraits(objectNetID);
        }
    }
}

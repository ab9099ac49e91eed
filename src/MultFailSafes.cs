/*
 * Coroutines that back up the client's join handshake by watching one flag each, checked every
 * five seconds. When a flag is still false after a wait, the coroutine re-sends the matching
 * server command once; if it is still false after the next wait, it sends the player to the main
 * menu with "Disconnected". A missing agent triggers the same quit and ends the coroutine at once.
 * All of them read the game controller cached in Awake, and they wait only when driven by
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class MultFailSafes : MonoBehaviour
{
    /// <summary>
    /// Shared game controller; every coroutine reads its level loader, and most also read its
    /// network manager, local player or platform fields.
    /// </summary>
    GameController gc;
    // Use this for initialization
    void Awake()
    {
        gc = GameController.gameController;
    }

    public IEnumerator RetryVerifyCheck(Agent myAgent)
    {
        Debug.Log("RetryVerifyCheck " + this);
        // checkNum counts the failed checks. Starting at 1, the first failed check makes it 2 and
        // re-sends, and the second makes it 3 and quits, so the client gets about 10 seconds and
        // one retry.
        int checkNum = 1;

        //Wait until client has made itself verified
        while (!gc.networkManagerB.clientVerified)
        {
            // The wait comes before any test inside the loop. If the flag is already true on
            // entry, the loop never runs and the coroutine ends without waiting.
            yield return new WaitForSeconds(5);
            //If the player agent no longer exists, die and disconnect
            if (myAgent == null)
            {
                Debug.LogError("Disconnected during RetryVerifyCheck A");
                Debug.Log("Disconnected during RetryVerifyCheck A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                // Breaking out ends the coroutine right after the quit is requested, so nothing
                // below touches the missing agent.
                break;
            }
            // The flag is tested again because it may have turned true during the wait; in that
            // case nothing is sent and the loop condition ends the coroutine.
            if (!gc.networkManagerB.clientVerified)
            {
                checkNum += 1;
                if (checkNum >= 3)
                {
                    Debug.LogError("Disconnected during RetryVerifyCheck");
                    Debug.Log("Disconnected during RetryVerifyCheck");
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    Debug.LogError("Doing Client RetryVerifyCheck Again: " + checkNum);
                    Debug.Log("Doing Client RetryVerifyCheck Again: " + checkNum);
                    // For Steam or GDK sessions the platform ID is fetched and sent. If anything
                    // in the try block throws, whether fetching the ID or sending, the command is
                    // sent again with 0 as the ID.
                    if (gc.sessionDataBig.usingSteam || gc.usingGDK)
                    {
                        try
                        {
                            // The fetched ID and GDK flag are stored on the agent before the
                            // command, so the agent holds the values that were sent.
                            myAgent.steamID = gc.steamGog.GetID();
                            myAgent.gdkPlayer = gc.usingGDK;
                            myAgent.objectMultAgent.CallCmdTellServerMyIdentity(myAgent.playerUniqueID, myAgent.playerUniqueNum, gc.xID, myAgent.steamID, gc.usingGDK);
                        }
                        catch
                        {
                            myAgent.objectMultAgent.CallCmdTellServerMyIdentity(myAgent.playerUniqueID, myAgent.playerUniqueNum, gc.xID, 0, gc.usingGDK);
                        }
                    }
                    else
                    {
                        // Other sessions always send 0 for the platform ID and false for the GDK
                        // flag.
                        myAgent.objectMultAgent.CallCmdTellServerMyIdentity(myAgent.playerUniqueID, myAgent.playerUniqueNum, gc.xID, 0, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same wait, retry and quit pattern, but the flag lives on the level loader. myAgent is used
    /// only for the null test, and the resend goes through gc.playerAgent.
    /// </summary>
    public IEnumerator RetryRetrieveUsedChunks(Agent myAgent)
    {
        Debug.Log("RetryRetrieveUsedChunks " + this);
        int checkNum = 1;

        //Wait until the level has started loading its used chunks
        while (!gc.loadLevel.startedLoadStuff2)
        {
            yield return new WaitForSeconds(5);
            //If the player agent no longer exists, die and disconnect
            if (myAgent == null)
            {
                Debug.LogError("Disconnected during RetryRetrieveUsedChunks Check A");
                Debug.Log("Disconnected during RetryRetrieveUsedChunks Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            // Example: the flag is false at 5 s, so checkNum becomes 2 and chunks are requested
            // again; if it is still false at 10 s, checkNum becomes 3 and the client quits.
            if (!gc.loadLevel.startedLoadStuff2)
            {
                checkNum += 1;
                if (checkNum >= 3)
                {
                    Debug.LogError("Disconnected during RetryRetrieveUsedChunks Check");
                    Debug.Log("Disconnected during RetryRetrieveUsedChunks Check");
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    Debug.LogError("Doing Client RetryRetrieveUsedChunks Again: " + checkNum);
                    Debug.Log("Doing Client RetryRetrieveUsedChunks Again: " + checkNum);
                    gc.playerAgent.objectMult.CallCmdRetrieveUsedChunks();
                }
            }
        }
    }

    /// <summary>
    /// Waits on the agent's own gotReadyForObjects flag. The resend goes through gc.playerAgent's
    /// objectMult, not myAgent's.
    /// </summary>
    public IEnumerator RetryReadyForObjects(Agent myAgent)
    {
        Debug.Log("RetryReadyForObjects " + this);
        int checkNum = 1;

        //Wait until client is ready for objects
        while (!myAgent.objectMult.gotReadyForObjects)
        {
            yield return new WaitForSeconds(5);
            //If the player agent no longer exists, die and disconnect
            if (myAgent == null)
            {
                Debug.LogError("Disconnected during RetryReadyForObjects Check A");
                Debug.Log("Disconnected during RetryReadyForObjects Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            if (!myAgent.objectMult.gotReadyForObjects)
            {
                checkNum += 1;
                if (checkNum >= 3)
                {
                    Debug.LogError("Disconnected during RetryReadyForObjects Check");
                    Debug.Log("Disconnected during RetryReadyForObjects Check");
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    Debug.LogError("Doing Client RetryReadyForObjects Again: " + checkNum);
                    Debug.Log("Doing Client RetryReadyForObjects Again: " + checkNum);
                    gc.playerAgent.objectMult.CallCmdReadyForObjects();
                }
            }
        }
    }

    /// <summary>
    /// Waits on gotPlayerReady on the passed agent and follows the same two-check limit as the
    /// other coroutines.
    /// </summary>
    public IEnumerator RetryPlayerReady(Agent myAgent)
    {
        Debug.Log("RetryPlayerReady " + this);
        int checkNum = 1;

        while (!myAgent.objectMult.gotPlayerReady)
        {
            yield return new WaitForSeconds(5);
            //If the player agent no longer exists, die and disconnect
            if (myAgent == null)
            {
                Debug.LogError("Disconnected during RetryPlayerReady Check A");
                Debug.Log("Disconnected during RetryPlayerReady Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            if (!myAgent.objectMult.gotPlayerReady)
            {
                checkNum += 1;
                if (checkNum >= 3)
                {
                    Debug.LogError("Disconnected during RetryPlayerReady Check");
                    Debug.Log("Disconnected during RetryPlayerReady Check");
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    Debug.LogError("Doing Client RetryPlayerReady Again: " + checkNum);
                    Debug.Log("Doing Client RetryPlayerReady Again: " + checkNum);
                    // Health and ghost are read from the local player at the moment of the retry,
                    // so the server gets their current values rather than those from the first
                    // attempt.
                    gc.playerAgent.objectMult.CallCmdPlayerReady(gc.playerAgent.health, gc.playerAgent.ghost);
                }
            }
        }
    }

    /// <summary>
    /// Waits on gotLoadLevelStuff3 and re-sends through myAgent itself. Its log lines use the name
    /// RetrieveLoadLevelStuff.
    /// </summary>
    public IEnumerator RetryRetrieveLoadLevelStuffCheck(Agent myAgent)
    {
        Debug.Log("RetrieveLoadLevelStuffCheck " + this);
        int checkNum = 1;

        while (!myAgent.objectMult.gotLoadLevelStuff3)
        {
            yield return new WaitForSeconds(5);
            //If the player agent no longer exists, die and disconnect
            if (myAgent == null)
            {
                Debug.LogError("Disconnected during RetrieveLoadLevelStuff Check A");
                Debug.Log("Disconnected during RetrieveLoadLevelStuff Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            if (!myAgent.objectMult.gotLoadLevelStuff3)
            {
                checkNum += 1;
                if (checkNum >= 3)
                {
                    Debug.LogError("Disconnected during RetrieveLoadLevelStuff Check");
                    Debug.Log("Disconnected during RetrieveLoadLevelStuff Check");
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    Debug.LogError("Doing Client RetrieveLoadLevelStuff Again: " + checkNum);
                    Debug.Log("Doing Client RetrieveLoadLevelStuff Again: " + checkNum);
                    myAgent.objectMult.CallCmdRetrieveLoadLevelStuff3();
                }
            }
        }
    }

    /// <summary>
    /// Same pattern for the fourth load step: waits on gotLoadLevelStuff4 and re-sends through
    /// myAgent.
    /// </summary>
    public IEnumerator RetryLoadLevelStuff4(Agent myAgent)
    {
        Debug.Log("RetryLoadLevelStuff4 " + this);
        int checkNum = 1;

        // Like the other coroutines, this ends without waiting if the flag is already set when it
        // starts.
        while (!myAgent.objectMult.gotLoadLevelStuff4)
        {
            yield return new WaitForSeconds(5);
            //If the player agent no longer exists, die and disconnect
            if (myAgent == null)
            {
                Debug.LogError("Disconnected during RetryLoadLevelStuff4 Check A");
                Debug.Log("Disconnected during RetryLoadLevelStuff4 Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            if (!myAgent.objectMult.gotLoadLevelStuff4)
            {
                checkNum += 1;
                if (checkNum >= 3)
                {
                    Debug.LogError("Disconnected during RetryLoadLevelStuff4 Check");
                    Debug.Log("Disconnected during RetryLoadLevelStuff4 Check");
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    Debug.LogError("Doing Client RetryLoadLevelStuff4 Again: " + checkNum);
                    Debug.Log("Doing Client RetryLoadLevelStuff4 Again: " + checkNum);
                    myAgent.objectMult.CallCmdRetrieveLoadLevelStuff4();
                }
            }
        }
    }

    /// <summary>
    /// Same pattern for the fifth load step: waits on gotLoadLevelStuff5 and re-sends through
    /// myAgent.
    /// </summary>
    public IEnumerator RetryLoadLevelStuff5(Agent myAgent)
    {
        Debug.Log("RetryLoadLevelStuff5 " + this);
        int checkNum = 1;

        while (!myAgent.objectMult.gotLoadLevelStuff5)
        {
            yield return new WaitForSeconds(5);
            //If the player agent no longer exists, die and disconnect
            if (myAgent == null)
            {
                Debug.LogError("Disconnected during RetryLoadLevelStuff5 Check");
                Debug.Log("Disconnected during RetryLoadLevelStuff5 Check");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            if (!myAgent.objectMult.gotLoadLevelStuff5)
            {
                checkNum += 1;
                // The third check, at about 10 seconds, is the first one that reaches this quit
                // branch.
                if (checkNum >= 3)
                {
                    Debug.LogError("Disconnected during RetryLoadLevelStuff5 Check");
                    Debug.Log("Disconnected during RetryLoadLevelStuff5 Check");
                    gc.loadLevel.QuitToMainMenu("Disconnected");
                }
                else
                {
                    Debug.LogError("Doing Client RetryLoadLevelStuff5 Again: " + checkNum);
                    Debug.Log("Doing Client RetryLoadLevelStuff5 Again: " + checkNum);
                    myAgent.objectMult.CallCmdRetrieveLoadLevelStuff5();
                }
            }
        }
    }
}

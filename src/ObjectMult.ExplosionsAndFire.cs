/*
 * Mirrors game events between host and clients in a UNET-style multiplayer session: explosions,
 * fire, gas, particle effects, quest markers, broken objects and inventory or trait changes. Most
 * features follow one pattern: a plain method checks `gc.multiplayerMode` and `gc.serverPlayer`,
 * the server side broadcasts through a ClientRpc, and a client asks the server through a Command.
 * Objects cross the network as `NetworkInstanceId`s, and explosions, fires and items carry random
 * integer net IDs so each peer can match its local copy. Commands attribute hits, fires and items
 * to this component's `agent`, the player who sent them. Variable-length lists are packed into
 * fixed arrays of ten or twenty-five slots, and the receiver drops empty, null or zero entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Removes an item by name from an agent's inventory on the other peers. The server broadcasts
    /// the removal and a client asks the server to do it. Nothing is sent in single-player, and
    /// this method never removes the item locally itself.
    /// </summary>
    public void TakeItemFromAgent(Agent myAgent, string itemName)
    {
        if (gc.multiplayerMode == true)
        {
            if (gc.serverPlayer == true)
            {
                CallRpcTakeItemFromAgent(myAgent.objectNetID, itemName);
            }
            else
            {
                CallCmdTakeItemFromAgent(myAgent.objectNetID, itemName);
            }
        }
    }

    //Commands
    [Command]
    public void CmdTakeItemFromAgent(NetworkInstanceId agentID, string itemName)
    {
        // The agent is resolved on the server by its net ID. If the lookup fails, the whole
        // request is ignored and nothing is broadcast.
        GameObject myAgent = NetworkServer.FindLocalObject(agentID);
        if (myAgent != null)
        {
            Agent myAgentReal = myAgent.GetComponent<Agent>();
            InvItem invItem = myAgentReal.inventory.FindItem(itemName);
            myAgentReal.inventory.DestroyItem(invItem);
            // After the server copy is removed, the same removal is relayed to every client so
            // their copies match.
            CallRpcTakeItemFromAgent(agentID, itemName);
        }
    }

    //Rpcs
    [ClientRpc]
    public void RpcTakeItemFromAgent(NetworkInstanceId agentID, string itemName)
    {
        // The host already changed its own copy in the Command or locally, so only remote clients
        // act here.
        if (gc.serverPlayer == false)
        {
            if (agent.localPlayer == false)//Local Clients should have already done this, turning into duplications errors
            {
                GameObject myAgent = ClientScene.FindLocalObject(agentID);
                if (myAgent != null)
                {
                    Agent myAgentReal = myAgent.GetComponent<Agent>();
                    if (myAgentReal != null)
                    {
                        // A client may have already lost or never had the item, so a missing match
                        // is skipped rather than destroyed.
                        InvItem invItem = myAgentReal.inventory.FindItem(itemName);
                        if (invItem != null)
                        {
                            myAgentReal.inventory.DestroyItem(invItem);
                        }
                    }
                }
            }
        }
    }

    //Multiplayer Change: (Outside of mult scripts) In addition to standard parameters, will also pass down ExplosionNetID
    public void SpawnExplosion(Explosion myExplosion)
    {
        // Explosions are only mirrored once level loading has finished. Anything spawned during
        // load is left to each peer.
        if (gc.multiplayerMode == true)
        {
            if (gc.loadComplete == true)
            {
                byte tempByte = 0;
                // -1 marks an explosion that has no net ID yet. It gets a random one from 0 to
                // 9999, which every peer then uses to recognise the same explosion and skip
                // duplicates.
                if (myExplosion.explosionNetID == -1)
                {
                    myExplosion.explosionNetID = UnityEngine.Random.Range(0, 10000); ;
                }
                // The type string is sent as a small byte, and GetExplosionType turns it back into
                // the string. For example "Big" becomes 2, which decodes to "Big" again. A type
                // missing from this table is sent as 0 and decodes to an empty string.
                switch (myExplosion.explosionType)
                {
                    case "Normal":
                        tempByte = 1;
                        break;
                    case "Big":
                        tempByte = 2;
                        break;
                    case "Huge":
                        tempByte = 3;
                        break;
                    case "Ridiculous":
                        tempByte = 4;
                        break;
                    case "EMP":
                        tempByte = 5;
                        break;
                    case "Knocker":
                        tempByte = 6;
                        break;
                    case "Dizzy":
                        tempByte = 7;
                        break;
                    case "Water":
                        tempByte = 8;
                        break;
                    case "Slime":
                        tempByte = 9;
                        break;
                    case "FireBomb":
                        tempByte = 10;
                        break;
                    case "Warp":
                        tempByte = 11;
                        break;
                    case "PowerSap":
                        tempByte = 12;
                        break;
                    case "MindControl":
                        tempByte = 13;
                        break;
                    case "Stomp":
                        tempByte = 14;
                        break;
                }
                // The host broadcasts every explosion it spawns, and the flags go along so each
                // client can decide whether to spawn its own copy.
                if (gc.serverPlayer == true)
                {
                    Debug.Log("RpcSpawnExplosion normal " + myExplosion.explosionNetID + " - " + myExplosion.mustHitOnServer + " - " + myExplosion.agent);
                    if (myExplosion.agent != null)
                    {
                        CallRpcSpawnExplosion(myExplosion.agent.objectNetID, myExplosion.tr.position, tempByte, myExplosion.immediateHit, myExplosion.explosionNetID, myExplosion.mustHitOnServer, myExplosion.mustSpawnOnClients);
                    }
                    else
                    {
                        // An explosion with no owning agent is sent with
                        // NetworkInstanceId.Invalid, which RpcSpawnExplosion reads as having no
                        // agent.
                        CallRpcSpawnExplosion(NetworkInstanceId.Invalid, myExplosion.tr.position, tempByte, myExplosion.immediateHit, myExplosion.explosionNetID, myExplosion.mustHitOnServer, myExplosion.mustSpawnOnClients);
                    }
                }
                else
                {
                    if (myExplosion.agent != null)
                    {
                        // A client only reports explosions that have an owning agent. Explosions
                        // set to mustSpawnOnClients are never sent from a client. Its own player's
                        // explosions go to the server with their mustHitOnServer flag.
                        if (myExplosion.agent.localPlayer == true && myExplosion.mustSpawnOnClients == false)
                        {
                            Debug.Log("CmdSpawnExplosion normal " + myExplosion.explosionNetID);
                            CallCmdSpawnExplosion(myExplosion.agent.objectNetID, myExplosion.tr.position, tempByte, myExplosion.immediateHit, myExplosion.explosionNetID, myExplosion.mustHitOnServer);
                        }
                        else if (myExplosion.mustHitOnServer == true && myExplosion.mustSpawnOnClients == false)
                        {
                            // An explosion from a non-local agent is only forwarded when it must
                            // hit on the server. It is sent with mustHitOnServer false, so the
                            // server spawns it as a normal explosion.
                            Debug.Log("CmdSpawnExplosion mustHitOnServer " + myExplosion.explosionNetID);
                            CallCmdSpawnExplosion(myExplosion.agent.objectNetID, myExplosion.tr.position, tempByte, myExplosion.immediateHit, myExplosion.explosionNetID, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inverse of the string-to-byte table in SpawnExplosion; both tables must be changed together.
    /// Any byte outside 1 to 14 yields an empty string.
    /// </summary>
    private string GetExplosionType(byte explosionTypeByte)
    {
        string myExplosionType = "";
        switch (explosionTypeByte)
        {
            case 1:
                myExplosionType = "Normal";
                break;
            case 2:
                myExplosionType = "Big";
                break;
            case 3:
                myExplosionType = "Huge";
                break;
            case 4:
                myExplosionType = "Ridiculous";
                break;
            case 5:
                myExplosionType = "EMP";
                break;
            case 6:
                myExplosionType = "Knocker";
                break;
            case 7:
                myExplosionType = "Dizzy";
                break;
            case 8:
                myExplosionType = "Water";
                break;
            case 9:
                myExplosionType = "Slime";
                break;
            case 10:
                myExplosionType = "FireBomb";
                break;
            case 11:
                myExplosionType = "Warp";
                break;
            case 12:
                myExplosionType = "PowerSap";
                break;
            case 13:
                myExplosionType = "MindControl";
                break;
            case 14:
                myExplosionType = "Stomp";
                break;
        }
        return myExplosionType;
    }

    //Commands
    //Multiplayer Change: New function, used to create an explosion on both the server and on the rest of the clients is informed, will not spawn on the client that did it, as it already spawns.
    [Command]
    public void CmdSpawnExplosion(NetworkInstanceId agentID, Vector2 explosionPos, byte explosionTypeByte, bool immediateHit, int explosionNetID, bool mustHitOnServer)
    {
        Agent myAgentReal = null;
        // A missing or invalid agent ID leaves the owner null, and the explosion is still spawned
        // without an owner.
        GameObject myAgent = NetworkServer.FindLocalObject(agentID);
        if (myAgent != null)
        {
            myAgentReal = myAgent.GetComponent<Agent>();
        }

        string myExplosionType = GetExplosionType(explosionTypeByte);
        Debug.Log("CmdSpawnExplosion " + explosionNetID + " - " + agent);

        // The server spawns the explosion with the client's net ID, so the later ExplosionHit
        // Commands can find it in gc.explosionList.
        gc.spawnerMain.SpawnExplosion(myAgentReal, explosionPos, myExplosionType, immediateHit, explosionNetID, mustHitOnServer);
    }

    //Rpcs
    //Multiplayer Change: New function, used to create an explosion on both the server and on the rest of the clients is informed, will not spawn on the client that did it, as it already spawns.
    [ClientRpc]
    public void RpcSpawnExplosion(NetworkInstanceId agentID, Vector2 explosionPos, byte explosionTypeByte, bool immediateHit, int explosionNetID, bool mustHitOnServer, bool mustSpawnOnClients)
    {
        Agent myAgentReal = null;
        bool myPlayerExplosion = false;
        // Invalid means the explosion has no owner. myPlayerExplosion marks explosions owned by
        // this client's own player.
        if (agentID != NetworkInstanceId.Invalid)
        {
            GameObject myAgent = ClientScene.FindLocalObject(agentID);
            if (myAgent != null)
            {
                myAgentReal = myAgent.GetComponent<Agent>();
                if (myAgentReal.localPlayer == true)
                {
                    myPlayerExplosion = true;
                }
            }
        }
        Debug.Log("RpcSpawnExplosion " + explosionNetID + " - " + myAgentReal);

        // Warning, When Explosion Bonuses, Damage, Status Effects, and Buffs/Debuffs are added, they will have to be granted manually in this section
        for (int i = 0; i < gc.explosionList.Count; i++)
        {
            // A matching net ID means this peer already spawned the explosion, so the broadcast is
            // dropped. This check runs on the host too, and there it always matches because the
            // host spawned the explosion before broadcasting it.
            if (gc.explosionList[i].explosionNetID == explosionNetID)
            {
                //The explosion must have already spawned on the client that spawned it (In which case, the bool will be true and we don't need to run this again).
                return;
            }
        }

        string myExplosionType = GetExplosionType(explosionTypeByte);

        // Remote clients spawn a full copy unless the explosion belongs to their own player, who
        // already spawned it locally. mustSpawnOnClients forces a copy anyway.
        if (gc.serverPlayer == false && (myPlayerExplosion == false || mustSpawnOnClients == true))
        {
            gc.spawnerMain.SpawnExplosion(myAgentReal, explosionPos, myExplosionType, immediateHit, explosionNetID, mustHitOnServer, mustSpawnOnClients);
        }
        else if (gc.serverPlayer == false && myPlayerExplosion == true && mustHitOnServer == true)
        {
            //Deactivates the explosion quickly, but collider stays active for checking if enemies are hit by it on the server
            GameObject myExplosion = gc.spawnerMain.SpawnExplosion(myAgentReal, explosionPos, myExplosionType, false, explosionNetID, mustHitOnServer, mustSpawnOnClients).circleCollider2D.gameObject;
            // For the owning client's explosion that must hit on the server, a copy is spawned
            // with immediateHit false. Its collider's GameObject is switched off at once, so it
            // stays registered under the net ID without acting locally.
            myExplosion.SetActive(false);
        }
    }

    //Commands
    [Command]
    public void CmdExplosionHitObject(NetworkInstanceId objectID, int explosionNetID)
    {
        // The hit object is resolved from its ID. It may lack a PlayfieldObject, and then only the
        // raw GameObject is passed to the explosion below.
        GameObject myObject = NetworkServer.FindLocalObject(objectID);
        PlayfieldObject hitObject = null;
        if (myObject != null)
        {
            hitObject = myObject.GetComponent<PlayfieldObject>();
        }
        Explosion myExplosion = null;
        // Linear search of gc.explosionList for the first explosion with the sent net ID. An entry
        // that throws during the check is logged and skipped, so one bad entry does not stop the
        // search.
        for (int i = 0; i < gc.explosionList.Count; i++)
        {
            try
            {
                Debug.Log("Explosion[" + i + "] " + gc.explosionList[i].explosionNetID);
                if (gc.explosionList[i].explosionNetID == explosionNetID)
                {
                    myExplosion = gc.explosionList[i];
                    break;
                }
            }
            catch { Debug.LogError("CmdExplosionHitObject Error: " + gc.explosionList[i]); }
        }
        Debug.Log("CmdExplosionHitObject " + explosionNetID + " - " + myExplosion + " - " + hitObject + " - " + gc.explosionList.Count);
        if (hitObject != null)
        {
            // Hits are credited to the sender's agent before the explosion applies its effect, so
            // any damage handling can read who caused it.
            if (hitObject.playfieldObjectType == "Agent")
            {
                Agent myAgentReal = (Agent)hitObject;
                myAgentReal.SetJustHitByAgent(agent);
                myAgentReal.justHitByAgent2 = agent;
                myAgentReal.lastHitByAgent = agent;
            }
            else if (hitObject.playfieldObjectType == "ObjectReal")
            {
                ObjectReal hitObjectReal = (ObjectReal)hitObject;
                hitObjectReal.lastHitByAgent = agent;
            }
            // ExplosionHit receives the sprite's GameObject of a PlayfieldObject. If no explosion
            // with that net ID exists on the server, the attribution above is still kept but no
            // hit is applied.
            if (myExplosion != null)
            {
                myExplosion.ExplosionHit(hitObject.objectSprite.go, true);
            }
        }
        else if (myObject != null && myExplosion != null)
        {
            // An object without a PlayfieldObject is still passed to the explosion directly, as
            // long as the explosion exists.
            myExplosion.ExplosionHit(myObject, true);
        }
    }

    [Command]
    public void CmdExplosionHitObject2(NetworkInstanceId objectID, int explosionNetID, Vector3 knockToPosition, int knockBackStrength, Vector3 otherObjectPos, Vector2 myVelocity)
    {
        // Same lookup and attribution as CmdExplosionHitObject, and it also replays the knockback
        // the client saw, using the client's position and velocity.
        GameObject myObject = NetworkServer.FindLocalObject(objectID);
        PlayfieldObject myObjectReal = null;
        if (myObject != null)
        {
            myObjectReal = myObject.GetComponent<PlayfieldObject>();
        }
        Explosion myExplosion = null;
        for (int i = 0; i < gc.explosionList.Count; i++)
        {
            try
            {
                Debug.Log("Explosion[" + i + "] " + gc.explosionList[i].explosionNetID);
                if (gc.explosionList[i].explosionNetID == explosionNetID)
                {
                    myExplosion = gc.explosionList[i];
                    break;
                }
            }
            catch { Debug.LogError("CmdExplosionHitObject2 Error: " + gc.explosionList[i]); }
        }
        Debug.Log("CmdExplosionHitObject2 " + explosionNetID + " - " + myExplosion + " - " + myObjectReal + " - " + gc.explosionList.Count);
        if (myObjectReal != null)
        {
            if (myObjectReal.playfieldObjectType == "Agent")
            {
                Agent myAgentReal = (Agent)myObjectReal;
                myAgentReal.SetJustHitByAgent(agent);
                myAgentReal.justHitByAgent2 = agent;
                myAgentReal.lastHitByAgent = agent;

                //Sometimes on client interaction or server interaction, explosion knocks back enemies randomly
                //This adjusts the enemy agents position to where the client had it on the server to avoid wrong knockback
                myAgentReal.tr.position = otherObjectPos;

                // Direction from the object's corrected position toward knockToPosition, turned
                // into a z-rotation in degrees. For example, a target straight up gives Atan2(1,
                // 0) = 90.
                Vector3 target = knockToPosition - myAgentReal.tr.position;
                target.Normalize();
                float angle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
                Quaternion myRot = Quaternion.Euler(0f, 0f, angle);
                Debug.Log("Agent KnockToPosition: " + knockToPosition + " - " + myAgentReal.tr.position + " - " + myAgentReal);

                // MindControl explosions never knock agents back.
                bool knockForward = true;
                if (myExplosion != null && myExplosion.explosionType == "MindControl")
                {
                    knockForward = false;
                }

                // The knockback uses the client's own velocity vector and strength, credited to
                // the sender's agent. It only runs when the sender's DontHitAlignedCheck returns
                // true for the hit agent.
                if (agent.DontHitAlignedCheck(myAgentReal) == true && knockForward == true)
                {
                    myAgentReal.movement.KnockbackSpecificVelocity(myVelocity, knockBackStrength, agent);
                }
            }
            else if (myObjectReal.playfieldObjectType == "Item")
            {
                Item myItemReal = (Item)myObjectReal;

                //Sometimes on client interaction or server interaction, explosion knocks back enemies randomly
                //This adjusts the enemy agents position to where the client had it on the server to avoid wrong knockback
                myItemReal.tr.position = otherObjectPos;

                // Items get the same position correction, but their knockback is applied without
                // any alignment or explosion-type check.
                Vector3 target = knockToPosition - myItemReal.tr.position;
                target.Normalize();
                float angle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
                Quaternion myRot = Quaternion.Euler(0f, 0f, angle);
                Debug.Log("Item KnockToPosition: " + knockToPosition + " - " + myItemReal.tr.position + " - " + myRot);

                myItemReal.movement.KnockbackSpecificVelocity(myVelocity, knockBackStrength, agent);
            }
            if (myExplosion != null)
            {
                myExplosion.ExplosionHit(myObjectReal.objectSprite.go, true);
            }
        }
        else if (myObject != null && myExplosion != null)
        {
            myExplosion.ExplosionHit(myObject, true);
        }
    }

    [Command]
    public void CmdFireAddTimesDamaged(NetworkInstanceId fireID, int myTimes)
    {
        // Forwards a client's damage count to the server's copy of the fire, credited to the
        // sender's agent. An unknown fire ID is ignored.
        GameObject myFire = NetworkServer.FindLocalObject(fireID);
        if (myFire != null)
        {
            Fire myFireReal = myFire.GetComponent<Fire>();
            myFireReal.AddTimesDamaged(agent, myTimes);
        }
    }

    [Command]
    public void CmdDestroyFire(NetworkInstanceId fireID, bool puttingOut)
    {
        GameObject myFire = NetworkServer.FindLocalObject(fireID);
        if (myFire != null)
        {
            Fire myFireReal = myFire.GetComponent<Fire>();
            // The "Singe" sound plays and puttingOutFire is set before DestroyMe, so the destroy
            // logic can tell a fire being put out from one burning out.
            gc.audioHandler.Play(myFireReal, "Singe");
            myFireReal.puttingOutFire = puttingOut;
            myFireReal.DestroyMe();
        }
    }

    //New Function: Used to create a fire on both the server and on the rest of the clients is informed, will not spawn on the client that did it, as it already spawns.
    public void SpawnFire(Fire myFire, Agent fireAgent, Vector2 firePos, GameObject burningObject, bool noObject, bool oilFire, bool neverGoOut)
    {
        // Only non-server clients whose own player started the fire send anything. The host and
        // other agents' fires stay local here.
        if (gc.multiplayerMode == true)
        {
            if (gc.loadComplete == true)
            {
                // A new random fire net ID from 0 to 9999 is drawn on every call and stamped on
                // the local fire, if one was given, so the server copy shares it.
                int tempOilFireInt = UnityEngine.Random.Range(0, 10000);
                if (myFire != null)
                {
                    myFire.fireNetID = tempOilFireInt;
                }
                NetworkInstanceId myAgentID = NetworkInstanceId.Invalid;
                NetworkInstanceId myObjectID = NetworkInstanceId.Invalid;
                // The burning object is identified by its own NetworkIdentity or, failing that,
                // its parent's. Wall-tagged objects without one keep the Invalid ID.
                if (burningObject != null)
                {
                    NetworkIdentity myObject = burningObject.GetComponent<NetworkIdentity>();
                    if (myObject != null)
                    {
                        myObjectID = myObject.netId;
                    }
                    else
                    {
                        if (burningObject.CompareTag("Wall") == false)
                        {
                            myObjectID = burningObject.transform.parent.GetComponent<NetworkIdentity>().netId;
                        }
                    }
                }

                if (gc.serverPlayer == false && fireAgent != null)
                {
                    if (fireAgent.localPlayer == true)
                    {
                        bool foundSimpleObject = false;
                        if (burningObject != null)
                        {
                            // Simple ObjectReals are sent by position instead of net ID. The
                            // server finds the object again by overlap in CmdSpawnFireSimple.
                            if (burningObject.CompareTag("ObjectReal"))
                            {
                                ObjectReal myObject = burningObject.GetComponent<ObjectReal>();
                                if (myObject.simpleObject == true)
                                {
                                    foundSimpleObject = true;
                                    gc.playerAgent.objectMult.CallCmdSpawnFireSimple(myObject.tr.position, tempOilFireInt);
                                }
                            }
                        }
                        if (foundSimpleObject == false)
                        {
                            // Every other fire, including fires with no burning object, is sent
                            // with its position, object ID, flags and the shared fire net ID.
                            CallCmdSpawnFire(firePos, myObjectID, noObject, tempOilFireInt, oilFire, neverGoOut);
                        }
                    }
                }
            }
        }
    }

    //Commands
    //New Function: Used to create an oil fire on both the server and on the rest of the clients is informed, will not spawn on the client that did it, as it already spawns.
    [Command]
    public void CmdSpawnFire(Vector2 firePos, NetworkInstanceId burningObjectID, bool noObject, int fireNetID, bool oilFire, bool neverGoOut)
    {
        GameObject myObject = null;
        if (burningObjectID != NetworkInstanceId.Invalid)
        {
            // An Invalid or unresolved object ID leaves myObject null, and the fire is then
            // spawned at firePos without an object.
            GameObject myLocalObject = ClientScene.FindLocalObject(burningObjectID);
            if (myLocalObject != null)
            {
                myObject = myLocalObject.gameObject;
            }
        }

        // Spawned under the sender's agent with the client's fire net ID, so both peers refer to
        // the same fire.
        gc.spawnerMain.SpawnFire(agent, myObject, firePos, noObject, true, fireNetID, oilFire, neverGoOut);
    }

    [Command]
    public void CmdSpawnFireSimple(Vector2 firePos, int fireNetID)
    {
        // The fire position is matched against an ObjectReal first. If none overlaps, an
        // ObjectRealSprite is used and mapped back to its owning object.
        GameObject myGetObj = gc.tileInfo.IsOverlapping(firePos, "ObjectReal");
        if (myGetObj == null)
        {
            GameObject myGetObj2 = gc.tileInfo.IsOverlapping(firePos, "ObjectRealSprite");
            if (myGetObj2 != null)
            {
                ObjectSprite myObject2 = myGetObj2.GetComponent<ObjectSprite>();
                if (myObject2 != null)
                {
                    myGetObj = myObject2.playFieldObject.go;
                }
            }
        }

        // If no object is found at the position, no fire is spawned on the server.
        if (myGetObj != null)
        {
            gc.spawnerMain.SpawnFire(agent, myGetObj, firePos, false, true, fireNetID, false, false);
        }
    }

    //New Function: Used to create an gas on both the server and on the rest of the clients is informed, will not spawn on the client that did it, as it already spawns.
    public void SpawnGas(Gas myGas, PlayfieldObject gasObject, Vector2 gasPos, List<string> gasContents, Agent gasAgent)
    {
        if (gc.multiplayerMode == true)
        {
            // Gas contents are packed into ten fixed slots. Unused slots stay null and are
            // filtered out by CmdSpawnGas.
            string[] tempArrayGas = new string[10];
            int tempInt = 0;
            foreach (string tempString in gasContents)
            {
                tempArrayGas[tempInt] = tempString;
                tempInt++;
            }

            NetworkInstanceId myAgentID = NetworkInstanceId.Invalid;
            NetworkInstanceId myObjectID = NetworkInstanceId.Invalid;
            if (gasObject != null)
            {
                // A gas source object is expected to carry a NetworkIdentity; without a source the
                // ID stays Invalid.
                myObjectID = gasObject.GetComponent<NetworkIdentity>().netId;
            }

            // As with fire, only a non-server client reports gas made by its own local player.
            if (gc.serverPlayer == false && gasAgent != null)
            {
                if (gasAgent.localPlayer == true)
                {
                    CallCmdSpawnGas(myObjectID, gasPos, tempArrayGas);
                }
            }
        }
    }

    //Commands
    //New Function: Used to create a gas on both the server and on the rest of the clients is informed, will not spawn on the client that did it, as it already spawns.
    [Command]
    public void CmdSpawnGas(NetworkInstanceId gasObjectID, Vector2 gasPos, string[] gasContentsArray)
    {
        // Drops the empty and null slots left by the fixed ten-slot packing, so the list holds
        // only real contents.
        List<string> gasContents = new List<string>();
        for (int i = 0; i < gasContentsArray.Length; i++)
        {
            if (gasContentsArray[i] != "" && gasContentsArray[i] != null)
            {
                gasContents.Add(gasContentsArray[i]);
            }
        }

        PlayfieldObject gasObjectReal = null;
        if (gasObjectID != NetworkInstanceId.Invalid)
        {
            GameObject gasObject = ClientScene.FindLocalObject(gasObjectID);
            if (gasObject != null)
            {
                gasObjectReal = gasObject.GetComponent<PlayfieldObject>();
            }
        }
        gc.spawnerMain.SpawnGas(gasObjectReal, gasPos, gasContents, agent);
    }

    //Rpcs
    //Mulitplayer Curation: New function, used to spawn a particle effect on the rest of the clients
    [ClientRpc]
    public void RpcSpawnParticleEffect(string effectName, Vector2 effectPos)
    {
        if (gc.serverPlayer == false)//Unless we double-check to see if the object already exists on the client, we must make sure that this effect doesn't return to the person that created it
        {
            // The 2D position gets z = 0. The effect name is passed through unchanged.
            gc.spawnerMain.SpawnParticleEffect(effectName, new Vector3(effectPos.x, effectPos.y, 0), 0);
        }
    }

    //Rpcs
    [ClientRpc]
    public void RpcDestroyQuestMarker(NetworkInstanceId questMarkerObjectID)
    {
        if (gc.serverPlayer == false)
        {
            // Every quest marker saved with the given object ID is destroyed, not just the first
            // one.
            for (int i = 0; i < gc.questMarkerList.Count; i++)
            {
                if (gc.questMarkerList[i].myObjectIDSaved == questMarkerObjectID)
                {
                    Destroy(gc.questMarkerList[i]);
                }
            }
        }
    }

    //Commands
    [Command]
    public void CmdMakeNonFunctional(NetworkInstanceId objectID)
    {
        // The sender's agent is set as the last hitter before MakeNonFunctional runs, so it is
        // already in place during that call.
        if (objectID != NetworkInstanceId.Invalid)
        {
            GameObject myObject = ClientScene.FindLocalObject(objectID);
            if (myObject != null)
            {
                ObjectReal myObjectReal = myObject.GetComponent<ObjectReal>();
                myObjectReal.lastHitByAgent = agent;
                myObjectReal.MakeNonFunctional(agent);
            }
        }
    }

    public void LoadItemsFromChest(PlayfieldObject myObject)
    {
    }

    public InvItem ReCreateItem(int k, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool canHaveExtraAmmo)
    {
        // Takes item k's part out of flattened chunk and sector arrays that hold ten entries per
        // item. For example, k = 2 reads indices 20 to 29 into slots 0 to 9.
        int[] tChunks = new int[10];
        int[] tSectors = new int[10];

        for (int i = 0; i < 10; i++)
        {
            try
            {
                // A read past the end of the sent array is caught and ignored, leaving that slot
                // at zero. Zero means "no value" and is dropped again in the overload below.
                if (chunksArray[k * 10 + i] != 0)
                {
                    tChunks[i] = chunksArray[k * 10 + i];
                }
            }
            catch { }
        }
        for (int i = 0; i < 10; i++)
        {
            try
            {
                if (sectorsArray[k * 10 + i] != 0)
                {
                    tSectors[i] = sectorsArray[k * 10 + i];
                }
            }
            catch { }
        }

        return ReCreateItem(itemNetID, itemName, itemCount, contentsArray, tChunks, tSectors, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
    }

    //Re-creates item changes/additions
    public InvItem ReCreateItem(int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool canHaveExtraAmmo)
    {
        // Rebuilds an InvItem from flat network arrays. Empty or null content strings and zero
        // chunk or sector values are treated as padding and dropped.
        List<string> tempContents = new List<string>();
        List<int> tempChunks = new List<int>();
        List<int> tempSectors = new List<int>();
        for (int i = 0; i < contentsArray.Length; i++)
        {
            if (contentsArray[i] != "" && contentsArray[i] != null)
            {
                tempContents.Add(contentsArray[i]);
            }
        }
        for (int i = 0; i < chunksArray.Length; i++)
        {
            if (chunksArray[i] != 0)
            {
                tempChunks.Add(chunksArray[i]);
            }
        }
        for (int i = 0; i < sectorsArray.Length; i++)
        {
            if (sectorsArray[i] != 0)
            {
                tempSectors.Add(sectorsArray[i]);
            }
        }

        InvItem tempItem = new InvItem();
        tempItem.itemNetID = itemNetID;
        tempItem.invItemName = itemName;
        tempItem.invItemCount = itemCount;
        tempItem.contents = tempContents;
        // SetupDetails runs after the name, count and contents are set and before the remaining
        // fields. The sent values assigned below therefore always win over anything SetupDetails
        // sets for those fields.
        tempItem.SetupDetails(notNew);
        tempItem.canHaveExtraAmmo = canHaveExtraAmmo;
        tempItem.chunks = tempChunks;
        tempItem.sectors = tempSectors;
        tempItem.slotNum = slotNumber;
        tempItem.itemType = itemType;
        tempItem.isWeapon = isWeapon;
        tempItem.tiedToItemCode = tiedToItemCode;
        tempItem.identifiedContents = identifiedContents;
        tempItem.specificChunk = specificChunk;
        tempItem.specificSector = specificSector;
        // An AmmoCapacityMod item whose initCount equals its maxAmmo gets maxAmmo and itemValue
        // scaled by 1.4 and cut to whole numbers. For example, maxAmmo 12 becomes 16 and itemValue
        // 33 becomes 46.
        if (tempItem.contents.Contains("AmmoCapacityMod"))
        {
            if (tempItem.initCount == tempItem.maxAmmo)
            {
                tempItem.maxAmmo = (int)(tempItem.maxAmmo * 1.4f);
                tempItem.itemValue = (int)(tempItem.itemValue * 1.4f);
            }
        }
        return tempItem;
    }

    //Commands
    //New Function: Used to destroy an item/container on the server (Related to Container of Items Destroyed on the Client, therefore also destroyed on the server)
    [Command]
    public void CmdDestroyItemFromClient(NetworkInstanceId itemID)
    {
        // The server destroys its own copy of an item the client already destroyed. An unknown ID
        // is ignored.
        GameObject myItem = NetworkServer.FindLocalObject(itemID);
        if (myItem != null)
        {
            Item myItemReal = myItem.GetComponent<Item>();
            myItemReal.DestroyMe();
        }
    }

    //Rpcs
    [ClientRpc]
    public void RpcSubtractFromItemCount(string itemName, int amount)
    {
        if (gc.serverPlayer == false)
        {
            // Only the first inventory item with the given name is changed, and the loop stops
            // after it.
            for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
            {
                InvItem item = agent.inventory.InvItemList[i];
                if (item.invItemName == itemName)
                {
                    if (item.hasCharges == true)
                    {
                        // A charged item on its last charge is set straight to zero instead of
                        // going through the inventory's subtraction.
                        if (item.invItemCount == 1)
                        {
                            item.invItemCount = 0;//it should always go through the prior function, which has a bonus via a status effect to available charges
                        }
                        else
                        {
                            agent.inventory.SubtractFromItemCount(item, amount);
                        }
                    }
                    else
                    {
                        agent.inventory.SubtractFromItemCount(item, amount);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same rules as RpcSubtractFromItemCount, but the item is matched by its net ID. It runs
    /// wherever it is called, with no server or mode check.
    /// </summary>
    public void SubtractFromItemCount(int itemNetID, int amount)
    {
        for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
        {
            InvItem item = agent.inventory.InvItemList[i];
            if (item.itemNetID == itemNetID)
            {
                if (item.hasCharges == true)
                {
                    if (item.invItemCount == 1)
                    {
                        item.invItemCount = 0;//it should always go through the prior function, which has a bonus via a status effect to available charges
                    }
                    else
                    {
                        agent.inventory.SubtractFromItemCount(item, amount);
                    }
                }
                else
                {
                    agent.inventory.SubtractFromItemCount(item, amount);
                }
                break;
            }
        }
    }

    //New Function: Used to transfer items at beginning of the game
    public void AddItemsPlayerStart()
    {
        if (gc.multiplayerMode == true && agent.isDummy == false)
        {
            if (gc.serverPlayer == false)
            {
                // The starting inventory is packed into 25 slots with the same index as in
                // InvItemList, so the server can rebuild it slot for slot.
                string[] tempArray = new string[25];
                int[] tempInts = new int[25];
                for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
                {
                    tempArray[i] = agent.inventory.InvItemList[i].invItemName;
                    // Every item gets a fresh random net ID from 0 to 9999, and the server copy
                    // then uses the same ID. This happens on every non-server copy of a non-dummy
                    // agent, even one that sends nothing.
                    agent.inventory.InvItemList[i].itemNetID = UnityEngine.Random.Range(0, 10000);
                    tempInts[i] = agent.inventory.InvItemList[i].itemNetID;
                }
                // Only the owning client sends its starting items. Other clients only reroll IDs
                // locally.
                if (agent.localPlayer == true)
                {
                    CallCmdAddItemsPlayerStart(tempArray, tempInts);
                }
            }
        }
    }

    //Commands
    [Command]
    public void CmdAddItemsPlayerStart(string[] itemArray, int[] itemNetIDArray)
    {
        // Makes sure the inventory exists before its slots are written below.
        if (agent.inventory.createdInventory == false)
        {
            agent.inventory.CreateInventory();
        }
        // Empty or null slots are skipped. Existing server items in those slots are left as they
        // are.
        for (int i = 0; i < itemArray.Length; i++)
        {
            if (itemArray[i] != "" && itemArray[i] != null)
            {
                InvItem tempItem = new InvItem();
                tempItem.invItemName = itemArray[i];
                tempItem.SetupDetails(false);
                tempItem.invItemCount = tempItem.initCount;
                tempItem.itemNetID = itemNetIDArray[i];
                tempItem.startingItem = true;
                // The item is written into the same slot index the client used, replacing what was
                // there. Its count resets to initCount and it is marked as a starting item.
                agent.inventory.InvItemList[i] = tempItem;
            }
        }
    }

    //Multiplayer, New Function: Adds Traits Based on Past Tokens (Must be done after RpcAddTraitsPlayer start, as only two per bar is allowed with preset parameter)
    public void AddTraitsPlayerStart()
    {
        if (gc.multiplayerMode == true && agent.isDummy == false)
        {
            if (gc.serverPlayer == false)
            {
                // The name array has one slot per trait, and slots left null are skipped by
                // CmdAddTraitsPlayerStart.
                string[] traitNames = new string[agent.statusEffects.TraitList.Count];
                for (int i = 0; i < agent.statusEffects.TraitList.Count; i++)
                {
                    if (agent.statusEffects.hasStatusEffect(traitNames[i]) == false)
                    {
                        traitNames[i] = agent.statusEffects.TraitList[i].traitName;
                    }
                }
                if (agent.localPlayer == true)
                {
                    // The four stat modifiers go along with the trait names, so the server copy
                    // matches the client's character build.
                    CallCmdAddTraitsPlayerStart(traitNames, agent.strengthStatMod, agent.enduranceStatMod, agent.accuracyStatMod, agent.speedStatMod);
                }
            }
        }
    }

    //Commands
    [Command]
    public void CmdAddTraitsPlayerStart(string[] traitArray, int strength, int endurance, int accuracy, int speed)
    {
        // Traits are added first, then the stat modifiers are overwritten with the client's
        // values, so they do not depend on what the traits set.
        for (int i = 0; i < traitArray.Length; i++)
        {
            if (traitArray[i] != "" && traitArray[i] != null)
            {
                agent.statusEffects.AddTrait(traitArray[i]);
            }
        }
        agent.strengthStatMod = strength;
        agent.enduranceStatMod = endurance;
        agent.accuracyStatMod = accuracy;
        agent.speedStatMod = speed;
    }

    //New Function: Used to create an inventory item on both the server and on the rest of the clients is informed, will not spawn on the client that did it, as it already spawns.
    public void AddItem(InvItem invItem, int fromClientOrServer)
    {
        // Sends an inventory addition to the other side. In single-player, and for dummy agents,
        // it does nothing.
        if (gc.multiplayerMode == true && agent.isDummy == false)
        {
            bool noItemAdd = false;
            if (fromClientOrServer == 1)//If from server, item is already added
            {
                noItemAdd = true;
            }

            // Contents, sectors and chunks are each packed into ten fixed slots. Unused slots are
            // null or zero, which ReCreateItem drops on the receiving side.
            string[] tempArray = new string[10];
            int[] tempSectors = new int[10];
            int[] tempChunks = new int[10];
            int tempInt = 0;
            foreach (string tempString in invItem.contents)
            {
                tempArray[tempInt] = tempString;
                tempInt++;
            }
            tempInt = 0;
            foreach (int tempInt2 in invItem.sectors)
            {
                tempSectors[tempInt] = tempInt2;
                tempInt++;
            }
            tempInt = 0;
            foreach (int tempInt2 in invItem.chunks)
            {
                tempChunks[tempInt] = tempInt2;
                tempInt++;
            }

            if (gc.serverPlayer == true)
            {
                Debug.Log("RpcAddItem " + invItem.invItemName + " - " + invItem.itemNetID);
                // The host broadcasts with notNew true and puttingBack false, plus noItemAdd taken
                // from fromClientOrServer, which marks items the receiver already has.
                CallRpcAddItem(invItem.itemNetID, invItem.invItemName, invItem.invItemCount, tempArray, tempChunks, tempSectors, invItem.slotNum, true, false, invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector, noItemAdd, invItem.canHaveExtraAmmo);
            }
            else
            {
                Debug.Log("CmdAddItem " + invItem.invItemName + " - " + invItem.itemNetID);
                // A client sends the same item data to the server, but without the noItemAdd flag.
                CallCmdAddItem(invItem.itemNetID, invItem.invItemName, invItem.invItemCount, tempArray, tempChunks, tempSectors, invItem.slotNum, true, false, invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector, invItem.canHaveExtraAmmo);
            }
        }
    }

    //Commands
    //New Function: Added, which was not in the base version (the player did not have self-possesion), which creates in inventory item
    [Command]
    public void CmdAddItem(int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool canHaveExtraAmmo)
    {
        // The server builds its own InvItem from the sent fields, keeping the client's item net ID
        // so later calls can match it.
        InvItem tempItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);

        Debug.Log(agent + " ADD ITEM " + tempItem.invItemName + " (" + tempItem.itemNetID + ")");
        agent.inventory.AddItem(tempItem, 1);
        //Set main parameters like the GetItem() function would otherwise do
        tempItem.agent = agent;
        // The agent and database links are set after AddItem, matching what the inventory's usual
        // item pickup would set.
        tempItem.database = agent.inventory;
    }
}

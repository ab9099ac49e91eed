/*
 * Models a hackable satellite dish that can be adjusted, by a remote hack or by spending wrench
 * uses, and then made to broadcast. Its adjustedSatellite, broadcasted and broadcastedHappy flags
 * live in ora.bool1–3 and are persisted along with hackable. The server player applies each
 * effect. Clients forward an action name through objectMult, and ObjectAction maps that name back
 * to the matching method. A broadcast from an adjusted dish spawns an Alien next to it. The happy
 * broadcast gathers chunk IDs around the dish and makes agents there friendly toward players and
 * employed agents.
 */
using System.Collections.Generic;
using UnityEngine;

public class SatelliteDish : ObjectReal
{
    /// <summary>
    /// Holds the chunk IDs gathered by AddAffectedChunk, without duplicates and without 0. It stays
    /// on the instance until RevertAllVars clears it.
    /// </summary>
    List<int> chunksAffected = new List<int>();

    public bool adjustedSatellite
    {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    public bool broadcasted
    {
        get { return ora.bool2; }
        set { ora.bool2 = value; }
    }

    public bool broadcastedHappy
    {
        get { return ora.bool3; }
        set { ora.bool3 = value; }
    }

    bool mustSpawnExplosionOnClients;

    /// <summary>
    /// Runs from Awake and RecycleAwake. damageThreshold 30 is the single-hit amount DamagedObject
    /// needs to destroy the dish.
    /// </summary>
    public void SetVars()
    {
        damageThreshold = 30;
        customShadow = true;
        fireProof = true;

        electronic = true;

        canChargeRobot = true;

        canExplosiveStimulate = true;
        dontDestroyImmediateOnClient = true;
        interactable = true;
        aimAtObject = true;
        hackable = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();

        chunksAffected.Clear();
        mustSpawnExplosionOnClients = false;

        if (adjustedSatellite)
        {
            adjustedSatellite = false;
        }
        if (broadcasted)
        {
            broadcasted = false;
        }
        if (broadcastedHappy)
        {
            broadcastedHappy = false;
        }
    }

    public override void CheckSaveWorldData()
    {
        // The dish is saved through streaming once any flag differs from its default: hackable
        // cleared, adjusted, or either broadcast done.
        if (streamingModified || !hackable || adjustedSatellite || broadcasted || broadcastedHappy)
        {
            gc.saveLoadStreaming.UpdateTileObject(this);
        }
        else
        {
            base.CheckSaveWorldData();
        }
    }

    public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.SaveWorldData(worldData, elementPosition);

        // LoadWorldData reads these four slots in the same order, so both lists must stay in step.
        worldData.boolList[elementPosition] = hackable;
        worldData.boolList2[elementPosition] = adjustedSatellite;
        worldData.boolList3[elementPosition] = broadcasted;
        worldData.boolList4[elementPosition] = broadcastedHappy;
    }

    public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.LoadWorldData(worldData, elementPosition);

        hackable = worldData.boolList[elementPosition];
        adjustedSatellite = worldData.boolList2[elementPosition];
        broadcasted = worldData.boolList3[elementPosition];
        broadcastedHappy = worldData.boolList4[elementPosition];
    }

    protected override void Awake()
    {
        base.Awake();

        SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();

        SetVars();
    }

    protected override void Start()
    {
        base.Start();

        // The sprite and collider are repositioned only outside streaming worlds.
        if (!gc.streamingWorld)
        {
            spr.transform.localPosition = new Vector3(0, .16f, 0);
            objectCollider.offset = new Vector2(0, .04f);
            objectCollider.size = new Vector2(.96f, .32f);
        }

        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        ShowObjectButtons();
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        if (!isBroken() && !tempNoOperating)
        {
            HackObject(agent);
        }
    }


    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Only the first disabling removes the light, because functional is cleared at the same
        // time.
        if (functional == true)
        {
            functional = false;
            DestroyLightReal();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Far away, the menu offers AdjustSatellite until the dish is adjusted, plus HackExplode
        // for a Hacker with the super special ability or any agent with HacksBlowUpObjects.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            if (!adjustedSatellite)
            {
                buttons.Add("AdjustSatellite");
            }

            if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
            {
                buttons.Add("HackExplode");
            }
        }
        else
        {
            // Holding a wrench while the dish is flashing gives neither a button nor the refusal
            // line.
            if (interactingAgent.inventory.HasItem("Wrench") && !adjustedSatellite)
            {
                if (!startedFlashing)
                {
                    buttons.Add("UseWrenchToAdjustSatellite");

                    // The text shows the wrench count and its cost. For example, a count of 100
                    // gives " (100) -30", matching the 30 subtracted in
                    // UseWrenchToAdjustSatellite.
                    buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -30");
                }
            }
            else
            {
                interactingAgent.SayDialogue("CantOperateSatelliteDish");
            }
        }
    }


    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        if (buttonText == "AdjustSatellite")
        {
            AdjustSatellite(interactingAgent);
            StopInteraction();
        }
        else if (buttonText == "UseWrenchToAdjustSatellite")
        {
            // Starts a 2-second "Tampering" operation. FinishedOperating completes it.
            StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
        }
        else
        {
            StopInteraction();
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        // Maps the forwarded action names back to the methods that send them, so the server
        // repeats the action for causerAgent.
        if (!noMoreObjectActions)
        {
            if (myAction == "UseWrenchToAdjustSatellite")
            {
                UseWrenchToAdjustSatellite(causerAgent);
            }
            else if (myAction == "AdjustSatellite")
            {
                AdjustSatellite(causerAgent);
            }
            else if (myAction == "SatelliteBroadcast")
            {
                SatelliteBroadcast();
            }
            else if (myAction == "SatelliteBroadcastHappy")
            {
                SatelliteBroadcastHappy();
            }
        }
        // The flag is reset after each call, so a suppression affects only one action.
        noMoreObjectActions = false;
    }

    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
        else
        {
            InvItem item = operatingItem;
            if (item.invItemName == "Wrench")
            {
                UseWrenchToAdjustSatellite();
                StopInteraction();
            }
        }
    }


    /// <summary>
    /// Public entry point used by FinishedOperating. It acts for interactingAgent.
    /// </summary>
    public void UseWrenchToAdjustSatellite()
    {
        UseWrenchToAdjustSatellite(interactingAgent);
    }

    private void UseWrenchToAdjustSatellite(Agent agent)
    {

        // On the server, the dish is adjusted, 30 is subtracted from the wrench count and skill
        // points are awarded. A client only forwards the action. Both sides ask the player to
        // re-check usable items.
        if (gc.serverPlayer)
        {
            AdjustSatellite(agent);
            agent.inventory.SubtractFromItemCount(agent.inventory.FindItem("Wrench"), 30);

            agent.skillPoints.AddPoints("TamperSatelliteDishPoints");
            gc.playerAgent.SetCheckUseWithItemsAgain(this);
        }
        else
        {
            gc.playerAgent.SetCheckUseWithItemsAgain(this);
            agent.objectMult.ObjectAction(objectNetID, "UseWrenchToAdjustSatellite");
        }
    }

    /// <summary>
    /// On the server, the dish is marked adjusted and no longer interactable. Hackable is cleared
    /// unless the causer is a super-ability Hacker or has HacksBlowUpObjects, which keeps the hack
    /// menu reachable for them. A client forwards the action through interactingAgent rather than
    /// causerAgent.
    /// </summary>
    public void AdjustSatellite(Agent causerAgent)
    {
        if (gc.serverPlayer)
        {
            gc.audioHandler.Play(this, "SatelliteAdjust");
            adjustedSatellite = true;

            if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker"))
            {
                if (!causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
                {
                    hackable = false;
                }
            }
            interactable = false;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "AdjustSatellite");
        }
    }

    public void SatelliteBroadcast()
    {
        if (gc.serverPlayer)
        {
            // The alien only arrives from an adjusted dish, but broadcasted is set either way.
            if (adjustedSatellite)
            {
                Vector3 alienTile = Vector3.zero;

                // Note the signs: upPos subtracts 0.64 from y and downPos adds it. The first
                // neighbour with no wall is chosen in the order up, down, right, left. If all four
                // have walls, alienTile stays Vector3.zero.
                Vector3 upPos = new Vector3(tr.position.x, tr.position.y - .64f, tr.position.z);
                Vector3 downPos = new Vector3(tr.position.x, tr.position.y + .64f, tr.position.z);
                Vector3 rightPos = new Vector3(tr.position.x + .64f, tr.position.y, tr.position.z);
                Vector3 leftPos = new Vector3(tr.position.x - .64f, tr.position.y, tr.position.z);

                TileData upTD = gc.tileInfo.GetTileData(upPos);
                TileData downTD = gc.tileInfo.GetTileData(downPos);
                TileData rightTD = gc.tileInfo.GetTileData(rightPos);
                TileData leftTD = gc.tileInfo.GetTileData(leftPos);

                if (upTD.wallMaterial == wallMaterialType.None)
                {
                    alienTile = upPos;
                }
                else if (downTD.wallMaterial == wallMaterialType.None)
                {
                    alienTile = downPos;
                }
                else if (rightTD.wallMaterial == wallMaterialType.None)
                {
                    alienTile = rightPos;
                }
                else if (leftTD.wallMaterial == wallMaterialType.None)
                {
                    alienTile = leftPos;
                }

                gc.spawnerMain.SpawnAgent(alienTile, this, "Alien", "SatelliteDish", null);
                gc.unlocks.DoUnlockEarly("FoundAlien", "Extra");

                // In multiplayer, the unlock is also sent by RPC, so every player receives it, not
                // just the server.
                if (gc.multiplayerMode)
                {
                    gc.playerAgent.objectMult.CallRpcUnlockAllEarly("FoundAlien", "Extra");
                }
            }
            broadcasted = true;

            gc.audioHandler.Play(this, "SatelliteBroadcast");
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "SatelliteBroadcast");
            // The client sets the flag locally after forwarding, so its own state matches without
            // waiting.
            broadcasted = true;
        }
    }

    public void SatelliteBroadcastHappy()
    {
        if (gc.serverPlayer)
        {
            // Thirteen points are sampled: the dish itself, four diagonals at ±15.36 on both axes,
            // and eight points at ±15.36 on one axis and ±8 on the other. For a dish at (10, 20),
            // the samples include (25.36, 35.36) and (25.36, 28). Samples that fall in the same
            // chunk are added only once.
            float dist = 15.36f;
            AddAffectedChunk(new Vector2(tr.position.x, tr.position.y));
            AddAffectedChunk(new Vector2(tr.position.x+dist, tr.position.y + dist));
            AddAffectedChunk(new Vector2(tr.position.x+dist, tr.position.y - dist));
            AddAffectedChunk(new Vector2(tr.position.x-dist, tr.position.y + dist));
            AddAffectedChunk(new Vector2(tr.position.x-dist, tr.position.y - dist));
            AddAffectedChunk(new Vector2(tr.position.x + dist, tr.position.y + 8));
            AddAffectedChunk(new Vector2(tr.position.x + dist, tr.position.y - 8));
            AddAffectedChunk(new Vector2(tr.position.x - dist, tr.position.y + 8));
            AddAffectedChunk(new Vector2(tr.position.x - dist, tr.position.y - 8));
            AddAffectedChunk(new Vector2(tr.position.x + 8, tr.position.y + dist));
            AddAffectedChunk(new Vector2(tr.position.x - 8, tr.position.y + dist));
            AddAffectedChunk(new Vector2(tr.position.x + 8, tr.position.y - dist));
            AddAffectedChunk(new Vector2(tr.position.x - 8, tr.position.y - dist));

            // Every agent whose starting chunk is one of the affected chunks is made happy.
            for (int i = 0; i < chunksAffected.Count; i++)
            {
                List<Agent> aList = gc.agentList;
                for (int a = 0; a < aList.Count; a++)
                {
                    Agent myAgent = aList[a];
                    if (myAgent.startingChunk == chunksAffected[i])
                    {
                        MakeAgentHappy(myAgent);
                    }
                }
            }

            for (int i = 0; i < gc.activeBrainAgentList.Count; i++)
            {
                Agent myAgent = gc.activeBrainAgentList[i];
                // Agents with startingChunk 0 belong to no affected chunk, so active-brain agents
                // in that case are picked by distance instead: closer than 24 units to the dish.
                if (myAgent.startingChunk == 0)
                {
                    if (Vector2.Distance(myAgent.curPosition,curPosition) < 24)
                    {
                        MakeAgentHappy(myAgent);
                    }
                }
            }

            broadcastedHappy = true;

            gc.audioHandler.Play(this, "SatelliteBroadcast");
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "SatelliteBroadcastHappy");
            broadcastedHappy = true;
        }
    }

    /// <summary>
    /// For every agent that is a player or has an employer, myAgent's relationship toward it
    /// becomes Friendly. Hateful, Aligned and Loyal relationships are left unchanged.
    /// </summary>
    public void MakeAgentHappy(Agent myAgent)
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (agent.isPlayer != 0 || agent.hasEmployer)
            {
                if (myAgent.relationships.GetRel(agent) != "Hateful" && myAgent.relationships.GetRel(agent) != "Aligned" && myAgent.relationships.GetRel(agent) != "Loyal")
                {
                    myAgent.relationships.SetRel(agent,"Friendly");
                }
            }
        }
    }

    /// <summary>
    /// The sampled point is mapped to its tile's chunk ID. Duplicates and ID 0 are skipped, so
    /// chunksAffected holds each real chunk once.
    /// </summary>
    public void AddAffectedChunk(Vector2 myPos)
    {
        TileData td = gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y));
        int tdChunkID = td.chunkID;
        if (!chunksAffected.Contains(tdChunkID))
        {
            if (tdChunkID != 0)
            {
                chunksAffected.Add(tdChunkID);
            }
        }
    }


    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Any single hit of at least 30 destroys the dish outright.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override bool playerHasUsableItem(InvItem myItem)
    {
        // A wrench is always reported as usable, even after the dish has been adjusted.
        if (myItem.invItemName == "Wrench")
        {
            return true;
        }
        return false;
    }
}

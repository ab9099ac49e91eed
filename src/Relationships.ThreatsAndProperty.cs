/*
 * Decides how the owning agent reacts to threats against friends, to fights and to intruders on
 * property it guards. When the owning agent is attacked, HurtFriendCheck2 turns nearby allies
 * hateful toward the attacker. AssessBattle, AssessFlee and FindThreat turn team size, hatred,
 * health, distance and weapons into scores. ProtectOwned and OwnCheckPosition raise hate or
 * strikes against trespassers, while ProtectOwnedLight warns first and attacks only after
 * annoyedCountdown runs out. The team-size cache (timeSinceLastTeamSizeCheck, curTeamSize),
 * protectOwnedNoiseNum and the agent's canWarn, justWarnedID and doingMugging fields carry state
 * between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Relationships : MonoBehaviour
{
    /// <summary>
    /// Called with the agent attacking this component's agent; the loop's local agent hides the
    /// field, so this.agent is the victim and agent is each bystander.
    /// </summary>
    public void HurtFriendCheck2(Agent battlingAgent)
    {
        List<Agent> activeBrainAgentList = gc.activeBrainAgentList;

        // Nobody reacts when the attacker is a ghost, invisible or body-guarded, or when either
        // side has a fight challenge against the other in state 2.
        if (!battlingAgent.ghost && !battlingAgent.invisible && !battlingAgent.oma.bodyGuarded &&
            (battlingAgent.challengedToFightAgentID != agent.UID || battlingAgent.challengedToFight != 2) && (agent.challengedToFightAgentID != battlingAgent.UID || agent.challengedToFight != 2))
        {
            for (int i = 0; i < activeBrainAgentList.Count; i++)
            {
                Agent agent = activeBrainAgentList[i];
                // Only bystanders that are inactive or whose last goal was NoiseReact are
                // considered.
                if (!agent.agentActive || agent.mostRecentGoalCode == goalType.NoiseReact)
                {
                    relStatus relToVictim = agent.relationships.GetRelCode(this.agent);
                    relStatus relToAttacker = agent.relationships.GetRelCode(battlingAgent);
                    bool wouldDefend = false;
                    // An Aligned bystander defends unless it is also Aligned with the attacker. A
                    // Loyal bystander defends unless it is Aligned or Loyal with the attacker. For
                    // example, Loyal to the victim and Friendly to the attacker gives true.
                    if (relToVictim == relStatus.Aligned && relToAttacker != relStatus.Aligned)
                    {
                        wouldDefend = true;
                    }
                    else if (relToVictim == relStatus.Loyal && relToAttacker != relStatus.Aligned && relToAttacker != relStatus.Loyal)
                    {
                        wouldDefend = true;
                    }

                    // An Aligned bystander that is Submissive to a non-player attacker stays out.
                    // Reach is LOSRange divided by the attacker's hardToSeeFromDistance, so 13
                    // over 2 gives 6.5. The bystander also needs 360-degree line of sight and must
                    // not be the attacker itself.
                    if (wouldDefend && (relToVictim != relStatus.Aligned || relToAttacker != relStatus.Submissive || battlingAgent.isPlayer != 0) &&
                        Vector2.Distance(agent.curPosition, battlingAgent.curPosition) <= (float)agent.LOSRange / (float)battlingAgent.hardToSeeFromDistance &&
                        agent.movement.HasLOSObject360(battlingAgent) && agent.agentID != battlingAgent.agentID)
                    {
                        if (battlingAgent.isPlayer != 0)
                        {
                            Debug.Log("HurtFriendCheck2: " + this.agent + " - " + agent + " - " + battlingAgent);
                        }

                        // The relation is made Hateful with hate level 5, and the bystander turns
                        // to the attacker's late-update position.
                        agent.relationships.SetRel(battlingAgent, "Hateful");
                        agent.relationships.SetRelHate(battlingAgent, 5);

                        agent.movement.RotateToPosition(battlingAgent.curPosLateUpdate);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Higher means more willing to fight. teamSize 2, relHate 5 and health 50 (factor 100) with
    /// modToughness 0 give 1000. Dividing by dist 4 times 2.5 times otherTeamSize 1, which is 10,
    /// gives 100.
    /// </summary>
    public float AssessBattle(Agent otherAgent, int teamSize, int otherTeamSize, float dist, float relHate, Relationship rel)
    {
        float healthFactor = agent.health * 2f;
        return (float)teamSize * relHate * healthFactor * (float)(1 + agent.modToughness * 4) / (dist * 100f / 40f * (float)otherTeamSize);
    }

    /// <summary>
    /// Higher means more inclined to flee; it grows with the enemy team, hatred and missing health
    /// and shrinks with distance and the agent's own team.
    /// </summary>
    public float AssessFlee(Agent otherAgent, int teamSize, int otherTeamSize, float dist, float relHate, Relationship rel)
    {
        // Clamping to at least 1 keeps the score above zero even at full health.
        float missingHealth = Mathf.Clamp(agent.healthMax - agent.health, 1f, 1000f);
        float weaponFactor = 1f;
        // If the other side was seen with a projectile weapon and this agent's equipped weapon is
        // not one, the denominator halves and the score doubles.
        if (rel.sawProjectileWeapon && agent.inventory.equippedWeapon.itemType != "WeaponProjectile")
        {
            weaponFactor = 0.5f;
        }

        float scaryFactor = 1f;
        // scary is tested first, so an agent with both flags gets 2.5, not 4.
        if (otherAgent.scary)
        {
            scaryFactor = 2.5f;
        }
        else if (otherAgent.scary2)
        {
            scaryFactor = 4f;
        }

        // With otherTeamSize 2, relHate 5, 70 missing health, toughness 0, dist 4 and teamSize 1,
        // the result is 700 divided by 10, which is 70.
        return scaryFactor * (float)otherTeamSize * relHate * missingHealth * (float)(1 - agent.modToughness / 4) / (dist * 100f / 40f * (float)teamSize * weaponFactor);
    }

    /// <summary>
    /// Counts this agent plus nearby qualifying allies. Outside battle it always recounts. In
    /// battle it reuses curTeamSize while timeSinceLastTeamSizeCheck stays above zero.
    /// </summary>
    public int GetTeamSize(bool inBattle)
    {
        if (timeSinceLastTeamSizeCheck <= 0f || !inBattle)
        {
            timeSinceLastTeamSizeCheck = 0.4f;
            // The count starts at 1 for this agent. playerCount also starts at 1, so only the
            // first qualifying player is added. For example, three NPCs and two players give 5.
            int teamSize = 1;
            int playerCount = 1;
            Agent agent = null;
            for (int i = 0; i < alignedLoyalList.Count; i++)
            {
                agent = alignedLoyalList[i];
                // Allies with no goals are skipped entirely.
                if (agent.brain.Goals.Count > 0)
                {
                    // The server reads the networked dead flag; clients use the agent's local dead
                    // flag.
                    bool isDead = agent.objectMultAgent._dead;
                    if (!gc.serverPlayer)
                    {
                        isDead = agent.dead;
                    }

                    if (agent.brain.active || agent.isPlayer > 0)
                    {
                        // An ally counts if it is not this agent, is alive, is not a ghost or
                        // object agent, and shares the prisoner value. It must also be strictly
                        // within 10 units on both axes. In battle mode it must additionally be
                        // battling, body-guarded or a player.
                        if (this.agent.agentID != agent.agentID && !isDead && !agent.ghost && !agent.objectAgent &&
                            (!inBattle || agent.mostRecentGoalCode == goalType.Battle || agent.oma.bodyGuarded || agent.isPlayer > 0) &&
                            this.agent.prisoner == agent.prisoner && this.agent.curPosX > agent.curPosX - 10f && this.agent.curPosX < agent.curPosX + 10f &&
                            this.agent.curPosY > agent.curPosY - 10f && this.agent.curPosY < agent.curPosY + 10f)
                        {
                            if (agent.isPlayer != 0)
                            {
                                playerCount++;
                                if (playerCount <= 2)
                                {
                                    teamSize++;
                                }
                            }
                            else
                            {
                                teamSize++;
                            }
                        }
                    }
                }
            }

            curTeamSize = teamSize;
            return teamSize;
        }

        return curTeamSize;
    }

    /// <summary>
    /// Returns the other agent's share of combined strength as a percentage from 0 to 100, before
    /// the other agent's DetermineLuck adjusts it.
    /// </summary>
    public int FindThreat(Agent otherAgent, bool doingCalculation)
    {
        float otherStrength = 0f;
        float myStrength = 1f;
        // Both counts are recounted, refreshing each side's cache, even on a client where the next
        // lines replace them.
        int teamSize = GetTeamSize(false);
        int otherTeamSize = otherAgent.relationships.GetTeamSize(false);
        if (!gc.serverPlayer)
        {
            teamSize = agent.clientTeamSize;
            otherTeamSize = agent.clientOtherTeamSize;
        }

        // Each team member adds 1.5 strength. Mugger raises the other side's weight to 3.5.
        // Mugger2, or a Mafia agent with its super special ability, raises it to 5.5, overriding
        // Mugger.
        float myMemberWeight = 1.5f;
        float otherMemberWeight = 1.5f;
        if (otherAgent.statusEffects.hasTrait("Mugger"))
        {
            otherMemberWeight = 3.5f;
        }

        if (otherAgent.statusEffects.hasTrait("Mugger2") || otherAgent.agentName == "Mafia" && otherAgent.oma.superSpecialAbility)
        {
            otherMemberWeight = 5.5f;
        }

        myStrength += (float)teamSize * myMemberWeight;
        otherStrength += (float)otherTeamSize * otherMemberWeight;
        // A real weapon adds its itemValue divided by 100, capped at 1.5. Items in the
        // NotRealWeapon category add nothing.
        if (agent.inventory.equippedWeapon != null && !agent.inventory.equippedWeapon.Categories.Contains("NotRealWeapon"))
        {
            float myWeaponBonus = (float)agent.inventory.equippedWeapon.itemValue / 100f;
            myStrength += Mathf.Clamp(myWeaponBonus, 0f, 1.5f);
        }

        if (otherAgent.inventory.equippedWeapon != null && !otherAgent.inventory.equippedWeapon.Categories.Contains("NotRealWeapon"))
        {
            float otherWeaponBonus = (float)otherAgent.inventory.equippedWeapon.itemValue / 100f;
            otherStrength += Mathf.Clamp(otherWeaponBonus, 0f, 1.5f);
        }

        // teamSize 1 gives 2.5; a 200-value weapon adds 1.5 for 4. An unarmed two-member Mugger
        // team gives 7. That is 7 out of 11, which truncates to 63.
        float totalStrength = otherStrength + myStrength;
        int threat = (int)(otherStrength / totalStrength * 100f);
        return otherAgent.DetermineLuck(threat, "FindThreat", doingCalculation);
    }

    /// <summary>
    /// Maps this agent's relation toward the asker to a base chance; any relation not listed gives
    /// 0.
    /// </summary>
    public int FindAskPercentage(Agent otherAgent, bool doingCalculation)
    {
        float percentage = 0f;
        relStatus relCode = GetRelCode(otherAgent);
        switch (relCode)
        {
            case relStatus.Aligned:
                percentage = 100f;
                break;
            case relStatus.Submissive:
                // A Submissive agent that already has slave owners gives 0 instead of 100.
                if (agent.slaveOwners.Count > 0)
                {
                    percentage = 0f;
                }
                else
                {
                    percentage = 100f;
                }
                break;
            case relStatus.Loyal:
                percentage = 70f;
                break;
            case relStatus.Friendly:
                percentage = 50f;
                break;
        }

        int chance = (int)percentage;
        return otherAgent.DetermineLuck(chance, "FindAskPercentage", doingCalculation);
    }

    /// <summary>
    /// Same pattern as FindAskPercentage, but Submissive ranks highest and Aligned only 30.
    /// </summary>
    public int FindAskMayorHatPercentage(Agent otherAgent, bool doingCalculation)
    {
        float percentage = 0f;
        relStatus relCode = GetRelCode(otherAgent);
        switch (relCode)
        {
            case relStatus.Submissive:
                percentage = 100f;
                break;
            case relStatus.Aligned:
                percentage = 30f;
                break;
            case relStatus.Loyal:
                percentage = 20f;
                break;
            case relStatus.Friendly:
                percentage = 10f;
                break;
        }

        int chance = (int)percentage;
        return otherAgent.DetermineLuck(chance, "FindAskMayorHatPercentage", doingCalculation);
    }

    /// <summary>
    /// Sets hate 5 at once, with no warning, when the intruder's relation is not Aligned, Loyal,
    /// Friendly, Submissive or Hostile and the place and intruder qualify.
    /// </summary>
    public void ProtectOwned(Agent otherAgent, Relationship myRelationship)
    {
        relStatus relTypeCode = myRelationship.relTypeCode;
        TileData curTileData = otherAgent.curTileData;
        // The place qualifies in three ways. One is a tile owned by this agent's owner (owner 99
        // matches any owned tile) that is not intact glass and lies in its starting chunk. Another
        // is level shape 2. The third is an enforcer during a police lockdown with the intruder
        // outdoors.
        if (relTypeCode != relStatus.Aligned && relTypeCode != relStatus.Loyal && relTypeCode != relStatus.Friendly && relTypeCode != relStatus.Submissive &&
            relTypeCode != relStatus.Hostile && ((curTileData.owner == agent.ownerID || (agent.ownerID == 99 && curTileData.owner != 0)) &&
            ((curTileData.wallMaterial != wallMaterialType.Glass || curTileData.destroyedWall) && curTileData.chunkID == agent.startingChunk) || gc.levelShape == 2 ||
            (agent.enforcer && !gc.tileInfo.IsIndoors(otherAgent.curPosition) && gc.policeLockdown)) &&
            !otherAgent.objectAgent && (!otherAgent.enforcer || otherAgent.isPlayer != 0 || otherAgent.hasEmployer) &&
            (!otherAgent.firefighter || otherAgent.isPlayer != 0 || otherAgent.hasEmployer) && (!otherAgent.fightsFires || !(agent.fireChunkTime > 0f) || otherAgent.hasEmployer) &&
            (!otherAgent.copsDontCare || !agent.enforcer || agent.startingChunk != 0 || !gc.policeLockdown) && !otherAgent.mechEmpty && !otherAgent.inventory.HasItem("PropertyDeed") &&
            curTileData.wallSide == 0)
        {
            SetRelHate(otherAgent, 5);
        }
    }

    /// <summary>
    /// A warning-first form of property protection, also used for gang muggings, cop bot accosts
    /// and mayor guards. Repeated calls count down annoyedCountdown; at zero or below the agent
    /// attacks or releases the target.
    /// </summary>
    public void ProtectOwnedLight(Agent otherAgent, Relationship myRelationship)
    {
        relStatus relTypeCode = myRelationship.relTypeCode;
        TileData curTileData = otherAgent.curTileData;
        bool clearWarning = false;
        // A gang leader already mugging one agent ignores all others.
        if (agent.gangLeader && agent.doingMugging != -1 && otherAgent.agentID != agent.doingMugging)
        {
            return;
        }

        if (agent.copBot)
        {
            // A cop bot with no current target only proceeds if CheckAccost passes; otherwise it
            // only handles the agent it is already accosting.
            if (agent.doingMugging == -1 && otherAgent.copBotAccosting == -1)
            {
                if (!agent.agentSecurityBeams.CheckAccost(otherAgent))
                {
                    return;
                }
            }
            else if (otherAgent.copBotAccosting != agent.agentID)
            {
                return;
            }

            // A target flagged copsDontCare is released from this bot's accost, and the bot stops.
            if (otherAgent.copsDontCare && otherAgent.copBotAccosting == agent.agentID)
            {
                otherAgent.copBotAccosting = -1;
                agent.objectMult.SetCopBotAccostingOff();
                agent.doingMugging = -1;
                return;
            }
        }

        // The relation must be Neutral, Annoyed before this agent has mugged, or Friendly for a
        // cop bot. The place must be owned ground as in ProtectOwned, a player meeting a gang
        // leader on unowned ground or already in this gang's mugging, or any case for cop bots and
        // property-neutral mayor guards.
        if ((relTypeCode == relStatus.Neutral || (relTypeCode == relStatus.Annoyed && !agent.hasMugged) || (relTypeCode == relStatus.Friendly && agent.copBot)) &&
            (agent.ownerID != 0 && ((curTileData.owner == agent.ownerID || (agent.ownerID == 99 && curTileData.owner != 0)) &&
            ((curTileData.wallMaterial != wallMaterialType.Glass || curTileData.destroyedWall) && curTileData.chunkID == agent.startingChunk) || gc.levelShape == 2) ||
            (agent.gangLeader && otherAgent.isPlayer != 0) && (curTileData.owner == 0 || otherAgent.gangMugging == agent.gang) || (agent.copBot || agent.guardingMayor && agent.oma._modProtectsProperty == 0)) &&
            !agent.hasEmployer && !otherAgent.objectAgent && (!otherAgent.enforcer || otherAgent.isPlayer != 0) && (!otherAgent.firefighter || otherAgent.isPlayer != 0) &&
            (!otherAgent.fightsFires || !(agent.fireChunkTime > 0f)) && !otherAgent.mechEmpty && !gc.tileInfo.DifferentLockdownZones(agent.curTileData, otherAgent.curTileData) &&
            (agent.brain.Goals[0].goalCode == goalType.Follow || myRelationship.distance > 0f) && (!(agent.gangLeader || agent.copBot) ||
            !(Vector2.Distance(agent.curPosition, otherAgent.curPosition) > (float)agent.LOSRange / (float)otherAgent.hardToSeeFromDistance)))
        {
            bool canSpeak = true;
            bool memberBusy = false;
            bool hasMayorBadge = false;
            if (agent.guardingMayor && otherAgent.inventory.equippedArmor != null && otherAgent.inventory.equippedArmor.invItemName == "MayorBadge")
            {
                hasMayorBadge = true;
            }

            // Ordinary owners spare deed holders. Mayor guards spare wearers of the MayorBadge
            // armor. Gang leaders skip targets with CantSpeakEnglish, recent combat or a
            // protector. A failure here clears the warning below.
            if ((!otherAgent.inventory.HasItem("PropertyDeed") && !agent.gangLeader && !agent.copBot && !agent.guardingMayor || agent.gangLeader || agent.copBot || agent.guardingMayor && !hasMayorBadge) &&
                (!agent.gangLeader || !otherAgent.statusEffects.hasTrait("CantSpeakEnglish")) && (!agent.gangLeader || !otherAgent.inCombatRecently) &&
                (!agent.gangLeader || !otherAgent.hasProtector))
            {
                // An ordinary owner becomes Annoyed with two strikes and marks the target with an
                // AnnoyedAgent danger.
                if (!agent.gangLeader && !agent.copBot && !agent.guardingMayor)
                {
                    if (relTypeCode != relStatus.Annoyed)
                    {
                        SetRel(otherAgent, "Annoyed");
                    }

                    if (myRelationship.relStrikes != 2)
                    {
                        myRelationship.relStrikes = 2;
                    }

                    gc.spawnerMain.SpawnDanger(agent, "Targeted", "AnnoyedAgent", otherAgent);
                }
                else if (agent.gangLeader)
                {
                    if (!agent.guardingMayor)
                    {
                        // Every player is tagged with this gang's number, which lets the
                        // gang-leader branch in the condition above pass on owned ground.
                        for (int i = 0; i < gc.playerAgentList.Count; i++)
                        {
                            gc.playerAgentList[i].gangMugging = agent.gang;
                        }

                        for (int j = 0; j < agent.gangMembers.Count; j++)
                        {
                            // gangMembers can include the leader, so only others are told to
                            // follow. Any member busy with an interaction blocks both speech and
                            // the attack.
                            Agent agent = this.agent.gangMembers[j];
                            if (!agent.hasEmployer)
                            {
                                agent.objectMult.SetGangMugging();
                                if (agent.gang == this.agent.gang)
                                {
                                    if (agent.agentID != this.agent.agentID)
                                    {
                                        agent.SetFollowing(this.agent);
                                    }

                                    if (agent.someoneInteracting)
                                    {
                                        canSpeak = false;
                                        memberBusy = true;
                                    }

                                    if (!agent.oma.mustBeGuilty)
                                    {
                                        agent.oma.mustBeGuilty = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (agent.copBot)
                {
                    agent.objectMult.SetCopBotAccosting();
                }

                if (canSpeak)
                {
                    // Each call takes 0.1 off the countdown while it is positive, so a countdown
                    // of 1 runs out after about ten calls.
                    if (myRelationship.annoyedCountdown > 0f)
                    {
                        myRelationship.annoyedCountdown -= 0.1f;
                    }

                    // No warning is spoken while listening to a joke or when the last goal was
                    // DoNothing. Gang and mayor lines are skipped if someone is already saying
                    // them.
                    if (agent.listeningToAgentsJoke == null && agent.mostRecentGoalCode != goalType.DoNothing)
                    {
                        if (agent.gangLeader)
                        {
                            if (!agent.SomeoneSaying("Mug") && myRelationship.annoyedCountdown > 0f && agent.challengedToFight == 0)
                            {
                                agent.SayDialogue("Mug");
                            }
                        }
                        else if (agent.copBot)
                        {
                            if (myRelationship.annoyedCountdown > 0f && agent.challengedToFight == 0)
                            {
                                // The cop bot's line depends on its security type; any type other
                                // than Normal, ID or Weapons says nothing.
                                string securityType = agent.oma.convertIntToSecurityType(agent.oma.securityType);
                                if (securityType == "Normal")
                                {
                                    agent.SayDialogue("Mug");
                                }
                                else if (securityType == "ID")
                                {
                                    agent.SayDialogue("MugID");
                                }
                                else if (securityType == "Weapons")
                                {
                                    agent.SayDialogue("MugWeapons");
                                }
                            }
                        }
                        else if (agent.guardingMayor && agent.oma._modProtectsProperty == 0)
                        {
                            if (!agent.SomeoneSaying("MugMayor") && myRelationship.annoyedCountdown > 0f)
                            {
                                agent.SayDialogue("MugMayor");
                            }
                        }
                        else if (!agent.SomeoneSaying("AnnoyedGetOut"))
                        {
                            agent.SayDialogue("AnnoyedGetOut");
                        }
                    }
                }

                agent.cantSleep = true;
                // protectOwnedNoiseNum cycles 0, 1, 2, 3, 4 and back to 0, so a Trespassing noise
                // spawns on the first of every four calls. The counter is shared by all targets.
                if (protectOwnedNoiseNum == 0)
                {
                    gc.spawnerMain.SpawnNoise(otherAgent.curPosLateUpdate, 1f, null, "Trespassing", otherAgent);
                    protectOwnedNoiseNum++;
                }
                else
                {
                    protectOwnedNoiseNum++;
                    if (protectOwnedNoiseNum == 4)
                    {
                        protectOwnedNoiseNum = 0;
                    }
                }

                // Only a target closer than canWarnBestDist becomes canWarn and justWarnedID; gang
                // leaders and cop bots also fix it as their mugging target.
                if (myRelationship.distance < agent.canWarnBestDist)
                {
                    agent.canWarnBestDist = myRelationship.distance;
                    agent.canWarn = otherAgent;
                    if (agent.gangLeader)
                    {
                        agent.doingMugging = otherAgent.agentID;
                    }
                    else if (agent.copBot)
                    {
                        agent.doingMugging = otherAgent.agentID;
                        agent.agentSecurityBeams.DoAccost(otherAgent);
                    }

                    agent.justWarnedID = otherAgent.agentID;
                    // The attack waits until the countdown is zero or below and no joke is being
                    // heard.
                    if (!(myRelationship.annoyedCountdown <= 0f) || !(agent.listeningToAgentsJoke == null))
                    {
                        return;
                    }

                    bool attackNow = true;
                    if (agent.gangLeader)
                    {
                        // With an enforcer nearby a gang leader holds off. Setting the countdown
                        // to -5 marks that CopsNearby was already said, so it is spoken once, and
                        // the check repeats on later calls.
                        if (EnforcerCheck() != null)
                        {
                            attackNow = false;
                            if (myRelationship.annoyedCountdown != -5f)
                            {
                                agent.SayDialogue("CopsNearby");
                                myRelationship.annoyedCountdown = -5f;
                            }
                        }

                        if (memberBusy)
                        {
                            attackNow = false;
                        }
                    }
                    else if (agent.copBot && agent.someoneInteracting)
                    {
                        attackNow = false;
                    }

                    if (!attackNow)
                    {
                        return;
                    }

                    // Clears the speech bubble before the hostile turn.
                    agent.Say("");
                    SetRelHate(otherAgent, 5);
                    if (agent.gangLeader)
                    {
                        // The leader already set hate above, so only other members get hate 5.
                        // Every member, leader included, gets hasMugged, which later rules out the
                        // Annoyed relation for this check.
                        for (int k = 0; k < agent.gangMembers.Count; k++)
                        {
                            if (agent.gangMembers[k] != agent)
                            {
                                agent.gangMembers[k].relationships.SetRelHate(otherAgent, 5);
                            }

                            agent.gangMembers[k].hasMugged = true;
                        }

                        for (int l = 0; l < agent.gc.playerAgentList.Count; l++)
                        {
                            agent.gc.playerAgentList[l].gangMugging = 0;
                        }

                        agent.objectMult.SetGangMuggingOff();
                        agent.doingMugging = -1;
                        // The mugging state is cleared either way, but the leader only registers a
                        // hit when it has 360-degree line of sight.
                        if (!myRelationship.hasLOS360)
                        {
                            return;
                        }

                        agent.SetJustHitByAgent(otherAgent);
                    }
                    else
                    {
                        if (agent.copBot)
                        {
                            // A cop bot does not attack when its countdown ends. It releases the
                            // target and restarts the countdown at 10.
                            otherAgent.copBotAccosting = -1;
                            myRelationship.annoyedCountdown = 10f;
                            agent.objectMult.SetCopBotAccostingOff();
                            agent.doingMugging = -1;
                            return;
                        }

                        agent.SetJustHitByAgent(otherAgent);
                    }

                    return;
                }

                return;
            }

            clearWarning = true;
        }
        else
        {
            clearWarning = true;
        }

        // Runs only when this target was the one last warned. The bubble is blanked only if it
        // still shows this role's warning line, compared against its localized text.
        if (clearWarning && agent.justWarnedID == otherAgent.agentID)
        {
            if (agent.talkText != null)
            {
                if (agent.gangLeader)
                {
                    if (agent.talkText.myText.text == gc.nameDB.GetName(agent.agentName + "_Mug", "Dialogue") || agent.talkText.myText.text == gc.nameDB.GetName("NA_Mug", "Dialogue"))
                    {
                        agent.Say("");
                    }
                }
                else if (agent.copBot)
                {
                    if (agent.talkText.myText.text == gc.nameDB.GetName("CopBot_Mug", "Dialogue"))
                    {
                        agent.Say("");
                    }
                }
                else if (agent.guardingMayor)
                {
                    if (agent.talkText.myText.text == gc.nameDB.GetName("NA_MugMayor", "Dialogue"))
                    {
                        agent.Say("");
                    }
                }
                else if (agent.talkText.myText.text == gc.nameDB.GetName(agent.agentName + "_AnnoyedGetOut", "Dialogue") ||
                         agent.talkText.myText.text == gc.nameDB.GetName("NA_AnnoyedGetOut", "Dialogue"))
                {
                    agent.Say("");
                }
            }

            agent.justWarnedID = -1;
        }
    }

    /// <summary>
    /// Releases every agent this cop bot is accosting, giving each a fresh 10-second countdown, and
    /// clears the bot's accost and mugging state.
    /// </summary>
    public void StopMugging()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (agent.copBotAccosting == this.agent.agentID)
            {
                agent.copBotAccosting = -1;
                GetRelationship(agent).annoyedCountdown = 10f;
                this.agent.objectMult.SetCopBotAccostingOff();
                this.agent.doingMugging = -1;
            }
        }
    }

    /// <summary>
    /// Handles a possible offence by otherAgent at myPosition against something with owner myOwner
    /// in chunk myStartingChunk. The agent reacts if it owns that thing in that chunk (owner 99
    /// matches any owner), or if it is an enforcer and the offender is neither aboveTheLaw nor
    /// upperCrusty.
    /// </summary>
    public void OwnCheckPosition(Agent otherAgent, Vector2 myPosition, int myOwner, int myStartingChunk, int strikes)
    {
        if (agent.ownerID != 0 && ((agent.ownerID == myOwner || agent.ownerID == 99) && agent.startingChunk == myStartingChunk) ||
            agent.enforcer && !otherAgent.aboveTheLaw && !otherAgent.upperCrusty)
        {
            if (GetRelCode(otherAgent) != relStatus.Aligned && GetRelCode(otherAgent) != relStatus.Loyal)
            {
                bool noticed = false;
                bool hidden = false;
                if (otherAgent.invisible || otherAgent.ghost)
                {
                    hidden = true;
                }

                // Direct sight needs the offender within range, both the offender and the position
                // in vision bounds, and normal line of sight.
                if (!hidden && Vector2.Distance(agent.curPosition, otherAgent.curPosition) <= (float)agent.LOSRange / (float)otherAgent.hardToSeeFromDistance &&
                    agent.movement.InVisionBoundsAgent(otherAgent) && agent.movement.InVisionBoundsPos(myPosition) && agent.movement.HasLOSObjectNormal(otherAgent))
                {
                    noticed = true;
                }

                List<Noise> noises = gc.noiseList;
                for (int i = 0; i < noises.Count; i++)
                {
                    Noise noise = gc.noiseList[i];
                    // A noise is used only if the agent is within its distance, or it is a bullet
                    // noise with the offender within 10.8, or the offender is within the noise
                    // distance and within 0.96 of the noise.
                    if (!(Vector2.Distance(agent.curPosition, noise.curPosition) < noise.noiseDistance) &&
                        (!noise.bulletMadeNoise || !(Vector2.Distance(agent.curPosition, otherAgent.curPosition) < 10.8f)) &&
                        (!(Vector2.Distance(agent.curPosition, otherAgent.curPosLateUpdate) < noise.noiseDistance) || !(Vector2.Distance(otherAgent.curPosition, noise.curPosition) < 0.96f)))
                    {
                        continue;
                    }

                    // The noise must also lie within 0.512 of the position and have timeTotal
                    // exactly 0.
                    if (!(Vector2.Distance(myPosition, noise.curPosition) < 0.512f) || !(noise.timeTotal == 0f))
                    {
                        continue;
                    }

                    // Seeing the offender all around while hearing is not blocked counts as
                    // noticing and ends the scan.
                    if (agent.movement.HasLOSObject360(otherAgent) && !hidden && Vector2.Distance(agent.curPosition, otherAgent.curPosition) <=
                        (float)agent.LOSRange / (float)otherAgent.hardToSeeFromDistance && agent.movement.HasLOSPosition360(myPosition) &&
                        agent.movement.InVisionBoundsAgent(otherAgent) && !agent.statusEffects.hasStatusEffect("HearingBlocked"))
                    {
                        noticed = true;
                        break;
                    }

                    bool leaveToPolice = false;
                    if (agent.enforcer)
                    {
                        gc.EnforcerAlert(otherAgent, noise.noiseDistance, noise.curPosition, strikes);
                        // Enforcers always alert, then leave the case to police if the offender is
                        // Hostile, this agent has no owner or owner 99, or it came from a
                        // different nonzero chunk.
                        if (GetRelCode(otherAgent) == relStatus.Hostile || agent.ownerID == 0 || agent.ownerID == 99 ||
                            agent.startingChunk != myStartingChunk && agent.startingChunk != 0)
                        {
                            leaveToPolice = true;
                        }
                    }

                    if (leaveToPolice)
                    {
                        break;
                    }

                    // Otherwise the noise is kept alive for 5 seconds and a crime is attached. The
                    // tutorial always uses one strike. The noise restarts from state 0 with its
                    // standard pause.
                    noise.timeLeft = 5f;
                    NoiseCrime noiseCrime = new NoiseCrime();
                    noiseCrime.criminal = otherAgent;
                    if (otherAgent != null)
                    {
                        noiseCrime.hasCriminal = true;
                    }

                    noiseCrime.victim = agent;
                    agent.brainUpdate.slowAIWait = 0;
                    if (gc.levelType == "Tutorial")
                    {
                        noiseCrime.strikes = 1;
                    }
                    else
                    {
                        noiseCrime.strikes = strikes;
                    }

                    noise.noiseCrimes.Add(noiseCrime);
                    noise.state = 0;
                    noise.initialPause = noise.standardInitialPause;
                    if (noise.bulletMadeNoise)
                    {
                        // A bullet noise is moved onto the offender, and a zero-strike offence
                        // keeps the agent awake. Only the first matching noise is handled.
                        noise.curPosition = otherAgent.curPosLateUpdate;
                    }

                    if (strikes == 0)
                    {
                        agent.cantSleep = true;
                    }

                    break;
                }

                if (!noticed)
                {
                    return;
                }

                bool shouldReact = true;
                // An enforcer reacts only to Neutral, Annoyed or Friendly offenders who are not
                // enforcers themselves; every other relation, Hostile included, is ignored.
                if (agent.enforcer)
                {
                    switch (GetRelCode(otherAgent))
                    {
                        case relStatus.Neutral:
                        case relStatus.Annoyed:
                        case relStatus.Friendly:
                            if (otherAgent.enforcer)
                            {
                                shouldReact = false;
                            }

                            break;
                        default:
                            shouldReact = false;
                            break;
                    }
                }

                if (!shouldReact)
                {
                    return;
                }

                // Zero strikes means immediate hate 5 and positive strikes are added. Negative
                // strikes do nothing.
                if (strikes == 0)
                {
                    SetRelHate(otherAgent, 5);
                }
                else if (strikes > 0)
                {
                    AddStrikes(otherAgent, strikes);
                }
            }
        }
    }
}

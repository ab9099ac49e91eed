/*
 * Makes an agent fight battlingAgent through a goal and its subgoals. Activate adds a
 * GoalCombatEngage subgoal and sets path rules. Process runs each tick to advance the subgoals,
 * possibly inject one combat drug, and switch between engaging and searching. When the enemy is
 * out of sight near its last known position, the engage subgoal is replaced by a path to a chosen
 * search point, up to numSearches times. Seeing the enemy again, or hearing a noise it made,
 * restores three searches. Terminate clears the flags that Process sets.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GoalBattle : Goal
{
    public Agent battlingAgent;
    public bool onSearch;
    /// <summary>
    /// Searches left before the agent stops hunting. The value 3 also marks the first search, which
    /// uses FindSearchLocation.
    /// </summary>
    public int numSearches = 3;
    public Relationship relationship;
    public int timeInCombat;
    public int takeDrugsThreshold;

    public GoalBattle()
    {
        goalName = "Battle";
        goalCode = goalType.Battle;
    }

    public override void Activate()
    {
        base.Activate();

        // subGoalType is always 0, so Activate always adds a GoalCombatEngage subgoal.
        int subGoalType = 0;

        relationship = agent.relationships.GetRelationship(battlingAgent);

        switch (subGoalType)
        {
            case 0:
                agent.relationships.GetRelationship(battlingAgent).hasLOS360 = true;
                GoalCombatEngage tempSubGoal = new GoalCombatEngage();
                tempSubGoal.battlingAgent = battlingAgent;
                brain.AddSubgoal(this, tempSubGoal);
                break;
        }

        agent.SetTraversable("AttackFlee");
        if (battlingAgent.objectAgent && battlingAgent.assignedObjectReal != null && battlingAgent.assignedObjectReal.dangerousAttackable)
        {
            agent.SetTraversable("AttackingDangerousObject");
        }

        // Integer Random.Range excludes its upper bound, so the threshold is 5 to 15 Process
        // calls.
        takeDrugsThreshold = Random.Range(5, 16);
    }

    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        // Set on every Process call and cleared only in Terminate.
        agent.isBattling = true;

        if (SubGoals.Count > 0)
        {
            bool doDown = false;
            bool doCheckSaysStop = false;
            // For a visible remote player when this peer's client has control, the search starts
            // only on clientSaysStop and not on the distance and line-of-sight test.
            if (gc.multiplayerMode && agent.opponent != null && agent.opponent.isPlayer != 0 && !agent.opponent.localPlayer && !agent.opponent.invisible && agent.objectMultPlayfield.clientHasControl)
            {
                doCheckSaysStop = true;
                doDown = false;
                if (agent.combat.clientSaysStop)
                {
                    doDown = true;
                }
            }

            if (agent.combat.canTakeDrugs && !gc.oneTimeVersion)
            {
                if (agent.opponent != null && !agent.opponent.objectAgent)
                {
                    timeInCombat++;
                    // timeInCombat counts Process calls against a non-object opponent. With a
                    // threshold of 5, the drug is taken on the sixth such call, and
                    // combatTookDrugs stops any repeat.
                    if (!agent.oma.combatTookDrugs && timeInCombat > takeDrugsThreshold)
                    {
                        // Seeds Random from the level seed, the endless level number and an agent
                        // ID, so the drug chosen depends only on those values. The streaming chunk
                        // ID is used in a streaming world.
                        if (gc.streamingWorld)
                        {
                            Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.streamingChunkObjectID);
                        }
                        else
                        {
                            Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.agentID);
                        }
                        string drugName = agent.statusEffects.ChooseRandomDrugDealerStatusEffect();
                        agent.statusEffects.AddStatusEffect(drugName);

                        gc.spawnerMain.SpawnStatusText(agent, "UseItem", "Syringe", "Item");
                        gc.audioHandler.Play(agent, "UseSyringe");
                        agent.oma.combatTookDrugs = true;
                    }
                }
            }

            // The search starts when the agent is within 0.64 units of where it last saw the
            // enemy, cannot see it, and has searches left.
            if ((Vector2.Distance(agent.tr.position, relationship.lastSawPosition) <= .64f && !relationship.HasLOS("360") && numSearches > 0 && !doCheckSaysStop) ||
                (doCheckSaysStop && doDown))
            {
                if (onSearch)
                {
                    onSearch = false;
                    agent.combat.onSearch = false;
                }
                brain.TerminateSubgoalType(this, "CombatEngage");
                brain.RemoveSubgoalType(this, "CombatEngage");

                Vector3 herePosition;
                int tempCount = 0;
                int tempCount2 = 0;
                // Tries up to three times to find a point at least 6 units away.
                do
                {
                    if (numSearches == 3)
                    {
                        herePosition = gc.tileInfo.FindSearchLocation(agent, battlingAgent);
                    }
                    else
                    {
                        herePosition = gc.tileInfo.FindWanderLocation(agent, false);
                    }
                    tempCount++;
                }
                while (Vector2.Distance(agent.tr.position, herePosition) < 6 && tempCount < 3);

                // tempCount is 3 whenever the third try ran, even if it succeeded, and then up to
                // two more wander points are tried.
                if (tempCount == 3)
                {
                    do
                    {
                        herePosition = gc.tileInfo.FindWanderLocation(agent, false);
                        tempCount2++;
                    }
                    while (Vector2.Distance(agent.tr.position, herePosition) < 6 && tempCount2 < 2);
                }

                GoalPathToLastSawAgent tempSubGoal = new GoalPathToLastSawAgent();
                tempSubGoal.pathToAgent = battlingAgent;
                brain.AddSubgoal(this, tempSubGoal);
                // The new point is stored as lastSawPosition, so the next arrival there can start
                // the next search. After three searches, numSearches is 0 and searching stops.
                relationship.lastSawPosition = herePosition;
                numSearches -= 1;

                onSearch = true;
                agent.combat.onSearch = true;
            }

            if (!relationship.HasLOS("360"))
            {
                foreach (KeyValuePair<int, Noise> item in gc.noiseDic)
                {
                    Noise noise = item.Value;
                    // Only active noises made by the enemy count; distraction-free helper noises
                    // for windows and doors are skipped.
                    if (noise.state == 0 && noise.searchAgentSource == battlingAgent && !noise.dontAttract && noise.type != "WindowHelper" && noise.type != "DoorHelper")
                    {
                        bool addSearch = true;
                        if (gc.lockdown)
                        {
                            // In a lockdown, a noise is ignored if the noise or the enemy is in a
                            // different zone from the agent.
                            if (gc.tileInfo.DifferentLockdownZones(noise.curTileData, agent.curTileData) || gc.tileInfo.DifferentLockdownZones(battlingAgent.curTileData, agent.curTileData))
                            {
                                addSearch = false;
                            }
                        }

                        // The hearing radius is noiseDistance clamped to the agent's hearingRange.
                        // For example, a noise distance of 10 with a range of 7 is heard within 7
                        // units.
                        if (Vector2.Distance(agent.tr.position, noise.tr.position) < Mathf.Clamp(noise.noiseDistance, 0, agent.hearingRange) && !agent.statusEffects.hasStatusEffect("HearingBlocked") && addSearch)
                        {
                            numSearches = 3;
                            relationship.lastSawPosition = noise.tr.position;
                            // The first qualifying noise resets the searches and redirects the
                            // agent, and the rest of this tick is skipped.
                            return;
                        }
                    }
                }
            }
            else
            {
                numSearches = 3;
                onSearch = false;
                agent.combat.onSearch = false;
                agent.combat.clientSaysStop = false;
            }
        }
    }

    /// <summary>
    /// Reverses the flags and traversal mode that Activate and Process set, and removes every
    /// subgoal.
    /// </summary>
    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);
        agent.isBattling = false;
        agent.combat.onSearch = false;
        agent.combat.clientSaysStop = false;
        agent.SetTraversable("Normal");
    }
}

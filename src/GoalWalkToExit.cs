/*
 * Walks an NPC to myObject and takes it out of the level on arrival. It has no path subgoal;
 * instead it sets the agent's final destination directly and asserts it again each tick, forcing
 * pathing to HasPath unless the path has failed. Arrival completes the goal and calls
 * ExitLevelNPC, while a failed path fails it. Terminate stops the path and restores Normal
 * traversal.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalWalkToExit : Goal
{
    public PlayfieldObject myObject;
    public Vector3 myFinalDestPosition;
    public bool escorting = false;

    public bool startedIndoors = false;

    public GoalWalkToExit() { goalName = "WalkToExit"; goalCode = goalType.WalkToExit; }

    public override void Activate ()
    {
        base.Activate ();
        // The target point sits 0.32 units below the object's position on y.
        myFinalDestPosition = new Vector3(myObject.tr.position.x, myObject.tr.position.y - 0.32f, myObject.tr.position.z);
        agent.SetFinalDestPosition(myFinalDestPosition);
        agent.SetFinalDestObject(myObject);
        agent.pathing = (int)pathingState.HasPath;

        if(gc.tileInfo.IsIndoors(agent.curPosition))
        {
            // Agents that start indoors use AttackFlee traversal until they step outside. Process
            // then switches them to Normal, once, and asks for a fresh path.
            startedIndoors = true;
            agent.SetTraversable("AttackFlee");
        }
        else
        {
            agent.SetTraversable("Normal");
        }
    }

    public override void Process ()
    {
        base.Process ();

        if(startedIndoors)
        {
            if(!gc.tileInfo.IsIndoors(agent.curPosition))
            {
                agent.SetTraversable("Normal");
                startedIndoors = false;
                agent.pathfindingAI.rePath = true;
            }
        }
        agent.SetFinalDestPosition(myFinalDestPosition);
        agent.SetFinalDestObject(myObject);
        if (agent.pathing != (int)pathingState.Failed)
        {
            agent.pathing = (int)pathingState.HasPath;
        }

        //Then exit the level
        if (Vector2.Distance(agent.tr.position, myFinalDestPosition) <= .2f * 3.2f)
        {
            SetGoalState("Completed");
            agent.ExitLevelNPC();

            // An escorted agent is released as it leaves: its following, employer and owners are
            // cleared, the change goes through the player agent's objectMult, and its inventory is
            // emptied.
            if (escorting)
            {
                agent.SetFollowing(null);
                agent.SetEmployer(null);
                agent.ClearSlaveOwners();
                gc.playerAgent.objectMult.ChangeSlaveOwners(agent);

                agent.inventory.ClearInventory(true);
            }
        }
        else if (agent.pathing == (int)pathingState.Failed)
        {
            SetGoalState("Failed");
        }
    }

    public override void Terminate ()
    {
        base.Terminate ();
        agent.pathing = (int)pathingState.NoPath;
        agent.movement.PathStop();
        agent.SetTraversable("Normal");
    }
}

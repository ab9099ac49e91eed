/*
 * Performs the cleaning in a single Process call. It resets the agent's time since cleaning, makes
 * a melee attack on the object and spawns a WallDestroyed particle effect, which is also sent by
 * RPC in multiplayer, then completes.
 */
using UnityEngine;

[System.Serializable]
public class GoalRobotCleanObject: Goal
{

    public PlayfieldObject cleaningObject;

    public GoalRobotCleanObject()
    {
        goalName = "RobotCleanObject";
    }

    public override void Activate()
    {
        base.Activate();

    }

    public override void Process()
    {
        base.Process();

        agent.timeSinceCleaned = 0;

        agent.melee.Attack(cleaningObject);

        gc.spawnerMain.SpawnParticleEffect("WallDestroyed", cleaningObject.tr.position, 0);

        if(gc.multiplayerMode)
        {
            gc.playerAgent.objectMult.CallRpcSpawnParticleEffect("WallDestroyed", cleaningObject.tr.position);
        }

        // Agents outside a war zone disappear through their status effects, while war-zone agents
        // and all other objects are destroyed.
        if(cleaningObject.isAgent)
        {
            if(!cleaningObject.playfieldObjectAgent.warZoneAgent)
            {
                cleaningObject.playfieldObjectAgent.statusEffects.Disappear();
            }
            else
            {
                cleaningObject.DestroyMe();
            }
        }
        else
        {
            cleaningObject.DestroyMe();
        }
        SetGoalState("Completed");

    }

    public override void Terminate()
    {
        base.Terminate();
    }

}

/*
 * Keeps per-player run statistics in parallel ten-slot arrays indexed by each agent's isPlayer
 * value, plus an overall time total. RealStart, called from Start, allocates the arrays.
 * AddToStat, reached directly or through its two short overloads, adds counts or sets flags by
 * stat name, and UpdateStats accumulates frame time. In multiplayer, the host sends each change
 * for a remote agent over RPC and also applies it locally, while a client records only its local
 * player's stats.
 */
using UnityEngine;

[System.Serializable]
public class EndStats
{
    public int killed;

    public int knockedOut;

    public int indirectlyKilled;

    public int innocentsKilled;

    public int angered;

    public int damageTaken;

    public float timeTaken;

    public bool gunsUsed;

    public bool meleeUsed;

    public int destruction;

    public int stoleItems;

    public int treasuresFound;

    public int moneyFound;

    public int moneySpent;

    public int itemsUsed;
}
public class Stats : MonoBehaviour
{
    private GameController gc;

    public int[] killed;

    public int[] knockedOut;

    public int[] indirectlyKilled;

    public int[] innocentsKilled;

    public int[] angered;

    public int[] hostiled;

    public int[] damageTaken;

    public float[] timeTaken;

    public bool[] gunsUsed;

    public bool[] meleeUsed;

    public int[] destruction;

    public int[] stoleItems;

    public int[] treasuresFound;

    public int[] moneyFound;

    public int[] moneySpent;

    public int[] itemsUsed;

    /// <summary>
    /// Grows once per frame while at least one local player is timing, not once per player.
    /// </summary>
    public float timeTakenTotal;

    private void Awake()
    {
        gc = GameController.gameController;
    }

    private void Start()
    {
        RealStart();
    }

    /// <summary>
    /// Allocates fresh zeroed arrays, so calling it again resets every stat.
    /// </summary>
    public void RealStart()
    {
        killed = new int[10];
        knockedOut = new int[10];
        indirectlyKilled = new int[10];
        innocentsKilled = new int[10];
        angered = new int[10];
        hostiled = new int[10];
        damageTaken = new int[10];
        timeTaken = new float[10];
        destruction = new int[10];
        stoleItems = new int[10];
        treasuresFound = new int[10];
        moneyFound = new int[10];
        moneySpent = new int[10];
        itemsUsed = new int[10];
        gunsUsed = new bool[10];
        meleeUsed = new bool[10];
        timeTakenTotal = 0f;
    }

    /// <summary>
    /// valueType 0 selects the integer path; the bool overload below passes valueType 1 with zero
    /// points.
    /// </summary>
    public void AddToStat(Agent myAgent, string statName, int numPoints)
    {
        AddToStat(myAgent, statName, numPoints, false, 0);
    }

    public void AddToStat(Agent myAgent, string statName, bool trueFalse)
    {
        AddToStat(myAgent, statName, 0, trueFalse, 1);
    }

    /// <summary>
    /// The host awards points for every player whose bigQuest is Demolitionist. A client sends one
    /// command for its own player and returns after the first match.
    /// </summary>
    public void AddDestructionQuestPoints()
    {
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (gc.playerAgentList[i].bigQuest == "Demolitionist")
            {
                if (gc.serverPlayer)
                {
                    gc.quests.AddBigQuestPoints(gc.playerAgentList[i], "Destruction");
                }
                else
                {
                    gc.playerAgent.objectMult.CallCmdAddBigQuestPoints("Destruction");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Every index below requires myAgent.isPlayer to be in 0..9. valueType 0 sends the integer RPC
    /// and any other value sends the bool RPC. An unknown statName changes nothing locally,
    /// although the host still sends the RPC.
    /// </summary>
    public void AddToStat(Agent myAgent, string statName, int numPoints, bool trueFalse, int valueType)
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer && !myAgent.localPlayer)
            {
                if (valueType == 0)
                {
                    myAgent.objectMult.CallRpcAddToStatInt(statName, numPoints);
                }
                else
                {
                    myAgent.objectMult.CallRpcAddToStatBool(statName, trueFalse);
                }
            }
            // The host falls through after sending, so it records remote agents' stats too.
            if (!gc.serverPlayer && !myAgent.localPlayer)
            {
                return;
            }
        }
        switch (statName)
        {
            case "Killed":
                killed[myAgent.isPlayer] += numPoints;
                break;
            case "KnockedOut":
                knockedOut[myAgent.isPlayer] += numPoints;
                break;
            case "IndirectlyKilled":
                indirectlyKilled[myAgent.isPlayer] += numPoints;
                break;
            case "InnocentsKilled":
                innocentsKilled[myAgent.isPlayer] += numPoints;
                break;
            case "Angered":
                angered[myAgent.isPlayer] += numPoints;
                break;
            case "Hostiled":
                hostiled[myAgent.isPlayer] += numPoints;
                break;
            case "DamageTaken":
                damageTaken[myAgent.isPlayer] += numPoints;
                break;
            // Destruction and Destruction2 add to the same counter and differ only in which
            // skill-point key an agent with DestructionXP receives.
            case "Destruction":
                destruction[myAgent.isPlayer] += numPoints;
                if (myAgent.statusEffects.hasTrait("DestructionXP"))
                {
                    myAgent.skillPoints.AddPoints("DestructionPoints");
                }
                break;
            case "Destruction2":
                destruction[myAgent.isPlayer] += numPoints;
                if (myAgent.statusEffects.hasTrait("DestructionXP"))
                {
                    myAgent.skillPoints.AddPoints("DestructionPoints2");
                }
                break;
            case "StoleItems":
                stoleItems[myAgent.isPlayer] += numPoints;
                break;
            case "TreasuresFound":
                treasuresFound[myAgent.isPlayer] += numPoints;
                break;
            case "MoneyFound":
                moneyFound[myAgent.isPlayer] += numPoints;
                break;
            case "MoneySpent":
                moneySpent[myAgent.isPlayer] += numPoints;
                break;
            case "ItemsUsed":
                itemsUsed[myAgent.isPlayer] += numPoints;
                break;
            // The flag is assigned, not combined, so passing false clears an earlier true.
            case "GunsUsed":
                gunsUsed[myAgent.isPlayer] = trueFalse;
                break;
            case "MeleeUsed":
                meleeUsed[myAgent.isPlayer] = trueFalse;
                break;
        }
    }

    /// <summary>
    /// Call once per frame. Only local players who are not stopped count, and only after
    /// loadCompleteReally. The flag adds the frame time to the totals just once: with two local
    /// players and deltaTime 0.02, each player's timeTaken grows by 0.02, and timeTakenTotal grows
    /// by 0.02, not 0.04.
    /// </summary>
    public void UpdateStats()
    {
        bool flag = false;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (!gc.playerAgentList[i].stopTime && gc.playerAgentList[i].localPlayer && gc.loadCompleteReally)
            {
                timeTaken[gc.playerAgentList[i].isPlayer] += Time.deltaTime;
                flag = true;
            }
        }
        if (flag)
        {
            timeTakenTotal += Time.deltaTime;
            gc.timer.timeTakenLevel += Time.deltaTime;
        }
    }
}

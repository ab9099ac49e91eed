/*
 * Holds two per-agent countdown timers and the per-tick steps of several timed NPC actions.
 * UpdateGoalDetails lowers each timer that is still positive. Each *Real method treats goalTimer2
 * at or below zero as the signal to begin, and parks it at 9999 so the start does not repeat. It
 * treats goalTimer at or below zero as the signal to finish, and usually ends by parking goalTimer
 * and giving goalTimer2 a 5-second cooldown. The agent's job, employer and assigned object or
 * agent select the target and what happens on completion.
 */
using UnityEngine;

public class GoalDetails : MonoBehaviour
{
    private GameController gc;
    private Agent agent;

    /// <summary>
    /// Time left for the action in progress. It stops counting once at or below zero, so the
    /// sentinel values 9999 and -9999 can park it.
    /// </summary>
    public float goalTimer;
    /// <summary>
    /// Time until the next start. Parking it at 9999 keeps a started action from restarting.
    /// </summary>
    public float goalTimer2;
    /// <summary>
    /// Records whether BodyguardedDesireReal reached its target, which decides whether a reward is
    /// set.
    /// </summary>
    public bool gotDesire;

    void Awake()
    {
        gc = GameController.gameController;
        agent = GetComponent<Agent>();
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Shouts and spawns a distraction noise with a radius of 3 each time goalTimer2 expires,
    /// roughly once per second. This method never sets goalTimer, so whatever set it decides when
    /// the release check runs. Once goalTimer has expired, that check runs on every call.
    /// </summary>
    public void RuckusReal()
    {
        if (goalTimer2 <= 0)
        {
            agent.SayDialogue("Ruckus_1");
            Noise tempNoise = gc.spawnerMain.SpawnNoise(agent.tr.position, 3f, null, null, agent);
            tempNoise.distraction = true;
            goalTimer2 = 1;
        }

        if (goalTimer <= 0)
        {
            agent.Say("");
            bool doRelease = true;
            if (agent.employer != null)
            {
                // An agent that is Aligned or Submissive toward its employer keeps the employer.
                // Anyone else, or an agent with no employer, is released.
                if (agent.relationships.GetRel(agent.employer) == "Aligned" || agent.relationships.GetRel(agent.employer) == "Submissive")
                {
                    doRelease = false;
                }
            }

            if (doRelease)
            {
                agent.SetEmployer(null);
                agent.SetTraversable("");
                agent.SetFollowing(null);
            }
        }
    }

    /// <summary>
    /// Plays a random joke (1–5), gives the listeners 2.5 seconds, then starts a 5-second cooldown.
    /// </summary>
    public void JokeReal()
    {
        if (goalTimer2 <= 0)
        {
            gc.audioHandler.Play(agent, "AgentJoke");
            int rando = gc.Choose<int>(1, 2, 3, 4, 5);
            agent.SayDialogue(true, "Joke_" + rando);
            goalTimer = 2.5f;
            goalTimer2 = 9999;
        }

        if (goalTimer <= 0)
        {
            bool played = false;
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent curAgent = gc.agentList[i];
                // Listeners must use the ListenToJokeNPC default goal, be in the same starting
                // chunk, stand idle, be non-player and be able to hear. The laugh sound plays only
                // once, on the first listener.
                if (curAgent.defaultGoalCode == goalType.ListenToJokeNPC &&
                    curAgent.startingChunk == agent.startingChunk &&
                    curAgent.pathing == 0 && curAgent.isPlayer == 0 && !curAgent.dizzy && !curAgent.frozen && curAgent.brain.active && !curAgent.statusEffects.hasStatusEffect("HearingBlocked"))
                {
                    int rando2 = gc.Choose<int>(1, 2, 3, 4);
                    curAgent.SayDialogue("Laugh_" + rando2);
                    if (!played)
                    {
                        gc.audioHandler.Play(curAgent, "AgentLaugh");
                        played = true;
                    }
                }
            }
            goalTimer = 9999;
            goalTimer2 = 5;
        }
    }

    /// <summary>
    /// The operation starts only within 0.92 units of assignedPos. The noise and ownership check
    /// repeat on every call while an object is assigned.
    /// </summary>
    public void LockpickDoorReal()
    {
        if (goalTimer2 <= 0 && Vector2.Distance(agent.curPosition, agent.assignedPos) <= .92f)
        {
            agent.gc.audioHandler.Play(agent, "Operating");
            agent.isOperating = true;
            goalTimer = 2;
            goalTimer2 = 9999;
        }

        if (agent.assignedObject != null)
        {
            gc.spawnerMain.SpawnNoise(agent.assignedObject.tr.position, .5f, null, null, agent);
            gc.OwnCheck(agent, agent.assignedObject.go, "Operating", 0);
        }

        if (goalTimer <= 0)
        {
            // Distance is checked again on completion. If the agent has moved out of range, it
            // returns to following and says it cannot path.
            if (Vector2.Distance(agent.curPosition, agent.assignedPos) <= .92f)
            {
                if (agent.assignedObject != null)
                {
                    if (agent.assignedObject.objectName == "Door")
                    {
                        Door tempDoor = agent.assignedObject as Door;
                        // A door that is already unlocked or open is left unchanged.
                        if (tempDoor.locked && !tempDoor.open)
                        {
                            tempDoor.Unlock();
                            tempDoor.OpenDoor(agent);
                        }
                    }
                    else if (agent.assignedObject.objectName == "Window")
                    {
                        Window tempWindow = agent.assignedObject as Window;
                        tempWindow.FinishWindowCutter(agent);
                    }
                    agent.isOperating = false;
                    gc.audioHandler.StopOnClients(agent, "Operating");
                }

                bool doRelease = true;
                if (agent.employer != null)
                {
                    if (agent.relationships.GetRel(agent.employer) == "Aligned" || agent.relationships.GetRel(agent.employer) == "Submissive")
                    {
                        doRelease = false;
                    }
                }

                // A released agent loses its employer. An Aligned or Submissive agent goes back to
                // following and is marked unable to take more tasks.
                if (doRelease)
                {
                    agent.SetEmployer(null);
                    agent.SetTraversable("");
                    agent.SetFollowing(null);
                    agent.oma.cantDoMoreTasks = false;
                }
                else
                {
                    agent.job = "Follow";
                    agent.jobCode = jobType.Follow;
                    agent.StartCoroutine(agent.ChangeJobBig());
                    agent.oma.cantDoMoreTasks = true;
                }

                goalTimer = 9999;
                goalTimer2 = 5;
            }
            else
            {
                agent.job = "Follow";
                agent.jobCode = jobType.Follow;
                agent.StartCoroutine(agent.ChangeJobBig());
                goalTimer = 9999;
                goalTimer2 = 5;
                agent.SayDialogue("CantPath");
                agent.isOperating = false;
                gc.audioHandler.StopOnClients(agent, "Operating");
            }
        }
    }

    /// <summary>
    /// Unlike lockpicking, the start has no distance check. While running, it makes noise at the
    /// agent, and for an assigned agent named "Slave" it starts an owner check on this component.
    /// </summary>
    public void HackSomethingReal()
    {
        if (goalTimer2 <= 0)
        {
            agent.gc.audioHandler.Play(agent, "Operating");
            agent.isOperating = true;
            goalTimer = 2;
            goalTimer2 = 9999;
        }

        if (agent.assignedObject != null)
        {
            gc.spawnerMain.SpawnNoise(agent.tr.position, .5f, null, null, agent);
            gc.OwnCheck(agent, agent.assignedObject.go, "Operating", 0);
        }
        else if (agent.assignedAgent != null)
        {
            gc.spawnerMain.SpawnNoise(agent.tr.position, .5f, null, null, agent);
            if (agent.assignedAgent.agentName == "Slave")
            {
                Agent tempAgent = agent.assignedAgent;
                StartCoroutine(tempAgent.agentInteractions.OwnCheckSlaveOwners(tempAgent, agent));
            }
        }

        if (goalTimer <= 0)
        {
            // If the employer is in the middle of its own interaction, nothing is applied and
            // goalTimer stays expired, so the hack is tried again on each call.
            bool doCancel = true;
            if (agent.assignedObject != null || agent.assignedAgent != null)
            {
                if (agent.employer != null)
                {
                    if (agent.employer.interactionHelper != null && agent.employer.interactionHelper.interactionObject != null)
                    {
                        doCancel = false;
                    }
                    if (doCancel)
                    {
                        // The -9999 sentinel marks the hack as applied. UpdateGoalDetails does not
                        // touch non-positive values, so the hack is applied only once.
                        if (goalTimer != -9999)
                        {
                            // A local employer applies the result directly: an object must be
                            // intact and functional, and an agent must be alive. Otherwise an RPC
                            // is sent with the target's network ID, where true means an object and
                            // false means an agent.
                            if (agent.employer.localPlayer)
                            {
                                if (agent.assignedObject != null)
                                {
                                    if (!agent.assignedObject.destroyed && agent.assignedObject.functional)
                                    {
                                        agent.assignedObject.hiredHackerHacking = true;
                                        agent.assignedObject.operatingBarType = "";
                                        agent.assignedObject.TempNoOperating();
                                        agent.assignedObject.InteractFar(agent.employer);
                                        agent.assignedObject.FinishedOperating();
                                    }
                                }
                                else if (!agent.assignedAgent.dead)
                                {
                                    agent.assignedAgent.hiredHackerHacking = true;
                                    agent.assignedAgent.operatingBarType = "";
                                    agent.assignedAgent.FinishedOperating();
                                    agent.assignedAgent.InteractFar(agent.employer);
                                    agent.assignedAgent.DetermineButtons();
                                    agent.assignedAgent.ShowObjectButtons();
                                }
                            }
                            else
                            {
                                if (agent.assignedObject != null)
                                {
                                    agent.employer.objectMult.CallRpcInteractFar(agent.assignedObject.objectNetID, true);
                                }
                                else
                                {
                                    agent.employer.objectMult.CallRpcInteractFar(agent.assignedAgent.objectNetID, false);
                                }
                            }
                            goalTimer = -9999;
                        }
                    }
                }
                // Operating stops whenever a target is assigned, including while the hack is still
                // waiting on a busy employer.
                agent.isOperating = false;
                gc.audioHandler.StopOnClients(agent, "Operating");
            }
        }
    }

    public void BodyguardedDesireReal()
    {
        if (goalTimer2 <= 0)
        {
            gotDesire = false;

            PlayfieldObject finishedObject = null;

            // Supply, drug and drink jobs use the nearest Counter within 0.84 units of the
            // assigned agent, falling back to that agent. Other jobs use the assigned object.
            if (agent.job == "GetSupplies" || agent.job == "GetDrugs" || agent.job == "GetDrink")
            {
                ObjectReal workingCounter = null;
                float tempLastDist = 9999f;
                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    ObjectReal tempObject = gc.objectRealList[i];
                    if (tempObject.objectName == "Counter")
                    {
                        float tempDist = Vector2.Distance(tempObject.tr.position, agent.assignedAgent.tr.position); ;
                        if (tempDist < .84f)
                        {
                            if (tempDist < tempLastDist)
                            {
                                workingCounter = tempObject;
                                tempLastDist = tempDist;
                            }
                        }
                    }
                }

                if (workingCounter != null)
                {
                    finishedObject = workingCounter;
                }
                else
                {
                    finishedObject = agent.assignedAgent;
                }
            }
            else
            {
                finishedObject = agent.assignedObject;
            }

            // If the agent is not yet close enough, goalTimer2 stays expired and the check repeats
            // on the next call.
            switch (agent.job)
            {
                case "UseToilet":
                    if (Vector2.Distance(agent.curPosition, finishedObject.tr.position) <= .92f)
                    {
                        agent.SayDialogue("BodyguardedCompleteUseToilet");
                        gc.audioHandler.Play(agent, "PourOil");
                        goalTimer = 2;
                        goalTimer2 = 9999;
                        agent.ResetBodyguarded();
                        gotDesire = true;
                    }
                    break;
                case "UseATM":
                    if (Vector2.Distance(agent.curPosition, finishedObject.tr.position) <= .92f)
                    {
                        agent.gc.audioHandler.Play(agent, "Operating");
                        agent.isOperating = true;
                        goalTimer = 2;
                        goalTimer2 = 9999;
                        agent.ResetBodyguarded();
                        gotDesire = true;
                    }
                    break;
                case "GetSupplies":
                    // Reached within 1.28 units of the counter or the assigned agent, or within
                    // 1.92 units of the agent while it is walking.
                    if (Vector2.Distance(agent.curPosition, finishedObject.tr.position) <= 1.28f || Vector2.Distance(agent.curPosition, agent.assignedAgent.tr.position) <= 1.28f ||
                        (agent.assignedAgent.walking && Vector2.Distance(agent.curPosition, agent.assignedAgent.tr.position) <= 1.92f))
                    {
                        agent.SayDialogue("BodyguardedCompleteGetSupplies");
                        gc.audioHandler.Play(agent, "SelectItem");
                        goalTimer = 2;
                        goalTimer2 = 9999;
                        agent.ResetBodyguarded();
                        gotDesire = true;
                    }
                    break;
                case "GetDrugs":
                    if (Vector2.Distance(agent.curPosition, finishedObject.tr.position) <= 1.28f || Vector2.Distance(agent.curPosition, agent.assignedAgent.tr.position) <= 1.28f ||
                        (agent.assignedAgent.walking && Vector2.Distance(agent.curPosition, agent.assignedAgent.tr.position) <= 1.92f))
                    {
                        agent.SayDialogue("BodyguardedCompleteGetDrugs");
                        gc.audioHandler.Play(agent, "UseSyringe");
                        goalTimer = 2;
                        goalTimer2 = 9999;
                        agent.ResetBodyguarded();
                        gotDesire = true;
                    }
                    break;
                case "GetDrink":
                    if (Vector2.Distance(agent.curPosition, finishedObject.tr.position) <= 1.28f || Vector2.Distance(agent.curPosition, agent.assignedAgent.tr.position) <= 1.28f ||
                        (agent.assignedAgent.walking && Vector2.Distance(agent.curPosition, agent.assignedAgent.tr.position) <= 1.92f))
                    {
                        agent.SayDialogue("BodyguardedCompleteGetDrink");
                        gc.audioHandler.Play(agent, "UseDrink");
                        goalTimer = 2;
                        goalTimer2 = 9999;
                        agent.ResetBodyguarded();
                        gotDesire = true;
                    }
                    break;
            }
        }

        // This also runs when goalTimer is already expired without the desire being met, and the
        // job then ends without a reward.
        if (goalTimer <= 0)
        {
            
            agent.isOperating = false;
            gc.audioHandler.StopOnClients(agent, "Operating");
            if (agent.job == "UseATM")
            {
                agent.SayDialogue("BodyguardedCompleteUseATM");
                gc.audioHandler.Play(agent, "BuyItem");
            }

            // Reward codes are 1 for ATM, 2 for supplies, 3 for drugs and 4 for drink. UseToilet
            // sets none, and a disobey value of 2 blocks any reward.
            if (agent.bodyguardedDisobey != 2 && gotDesire)
            {
                switch (agent.job)
                {
                    case "UseATM":
                        agent.bodyguardedReward = 1;
                        break;
                    case "GetSupplies":
                        agent.bodyguardedReward = 2;
                        break;
                    case "GetDrugs":
                        agent.bodyguardedReward = 3;
                        break;
                    case "GetDrink":
                        agent.bodyguardedReward = 4;
                        break;
                }
            }

            agent.bodyguardedDisobey = 0;
            agent.job = "Follow";
            agent.jobCode = jobType.Follow;
            agent.StartCoroutine(agent.ChangeJobBig());
            goalTimer = 9999;
            goalTimer2 = 5;

            gotDesire = false;
        }
    }

    public void UpdateGoalDetails()
    {
        // Each timer is decremented only while it is positive, so it stops at its first value at
        // or below zero. For example, 0.05 with a deltaTime of 0.1 ends at -0.05.
        if (goalTimer > 0f)
        {
            goalTimer -= Time.deltaTime;
        }

        if (goalTimer2 > 0f)
        {
            goalTimer2 -= Time.deltaTime;
        }
    }
}

/*
 * Drives the scanning beams of a security agent: it builds particle beams under the agent, sweeps
 * and sizes them every few frames, and checks whether other agents seen by the camera should be
 * accosted. Update calls ParticleUpdate each frame, which decides from the agent's goal, death,
 * brain, cinematic state and camera proximity whether the beams show. If they show, it spawns the
 * particles once and then refreshes one beam every fourth frame with RotateParticles,
 * FindParticleShape and FindStoppingPoint. SetupParticleStuff must run before that, because every
 * per-beam list is filled there. The server sends spawn, remove and swap actions through
 * objectMult, and clients rebuild the alert colour from spottedSomeone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AgentSecurityBeams : MonoBehaviour
{
    GameController gc;
    Agent agent;
    Transform tr;
    Transform beamsObject;
    public bool particlesOn;
    public bool particlesChanging;
    /// <summary>
    /// Shared buffer for RaycastNonAlloc in FindStoppingPoint; it holds 20 entries, so any hits
    /// beyond the twentieth are not seen.
    /// </summary>
    RaycastHit2D[] hitsAlloc;
    [HideInInspector] public List<Agent> agentsInView = new List<Agent>();
    /// <summary>
    /// particles, particlesTr and particleSystems are parallel lists with one entry per beam,
    /// filled together in SpawnParticles and cleared together in RemoveParticles.
    /// </summary>
    [HideInInspector] public List<GameObject> particles = new List<GameObject>();
    [HideInInspector] public List<Transform> particlesTr = new List<Transform>();
    [HideInInspector] public List<ParticleSystem> particleSystems = new List<ParticleSystem>();
    [HideInInspector] public List<Transform> beam = new List<Transform>();
    [HideInInspector] public List<Transform> beamDirHelper = new List<Transform>();
    [HideInInspector] public List<Movement> beamMovement = new List<Movement>();
    [HideInInspector] public List<int> beamDirection = new List<int>();
    public int numBeams;
    public float blindSpotDistance;
    /// <summary>
    /// Frame counter that ParticleUpdate uses to refresh one beam every fourth frame before it
    /// wraps back to -1.
    /// </summary>
    int particleShapeTimer;
    /// <summary>
    /// Set to 1 second by DoAccost and lowered by frame time in ParticleUpdate; while it is above
    /// zero, CheckAccost returns false for the Normal, ID and Weapons types.
    /// </summary>
    public float countdownToNoise;
    public bool spottedSomeone; //tracks if its particles are indicating an accosting action is occurring
    public bool agentsPreviouslyInView;
    public bool rogueVisionOn; //used in relation to rogue vision challenge.
    
    public LayerMask myLayerMask;
    public LayerMask myLayerMaskEfficient;
    /// <summary>
    /// Agent position taken at the start of FindParticleShape; FindStoppingPoint casts its ray from
    /// here.
    /// </summary>
    [HideInInspector] public Vector3 curAgentPos;
    [HideInInspector] public float stoppingPointDistance; //how far along the beam the nearest blocking object is

    /// <summary>
    /// Puts every field back to its default, sets the agent's security settings on oma to zero,
    /// allocates a fresh hit buffer and stops running coroutines such as a pending
    /// RemoveParticlesSmallDelay.
    /// </summary>
    public void RevertAllVars ()
    {
        agent.oma.securityTargets = 0;
        agent.oma.securityType = 0;
        agent.oma.beamsEnabled = false;
        particlesOn = false;
        particlesChanging = false;
        agentsInView.Clear();
        particles.Clear();
        particlesTr.Clear();
        particleSystems.Clear();
        beam.Clear();
        beamDirHelper.Clear();
        beamMovement.Clear();
        beamDirection.Clear();
        hitsAlloc = new RaycastHit2D[20];
        numBeams = 0;
        blindSpotDistance = 0f;
        particleShapeTimer = 0;
        countdownToNoise = 0f;
        spottedSomeone = false;
        agentsPreviouslyInView = false;
        rogueVisionOn = false;
        curAgentPos = Vector3.zero;
        stoppingPointDistance = 0f;
        StopAllCoroutines();
    }

    void Awake ()
    {
        gc = GameController.gameController;
        tr = transform;
        agent = GetComponent<Agent>();
        // Needs a child named AgentSecurityBeams; each beam lives under it, and RemoveParticles
        // later walks two levels of its children.
        beamsObject = tr.Find("AgentSecurityBeams").transform;
    }
    /// <summary>
    /// Fills the per-beam lists from children Beam0 to Beam3, each with a BeamDirHelper child and a
    /// Movement component, then sets their starting angles; it must run before ParticleUpdate
    /// touches beam[i].
    /// </summary>
    public void SetupParticleStuff ()
    {
        hitsAlloc = new RaycastHit2D[20];
        numBeams = 4;
        blindSpotDistance = 0.96f;
        // Only the server writes the security settings on oma; an existing securityType is kept
        // and only zero is replaced by Normal.
        if (gc.serverPlayer)
        {
            agent.oma.beamsEnabled = true;
            agent.oma.securityTargets = 1;
            if (agent.oma.securityType == 0)
                agent.oma.securityType = agent.oma.convertSecurityTypeToInt("Normal");
        }
        particlesOn = true;
        for (int i=0; i<numBeams; i++)
        {
            beam.Add(beamsObject.Find("Beam" + i).transform);
            beamDirHelper.Add(beam[i].Find("BeamDirHelper").transform);
            beamMovement.Add(beam[i].GetComponent<Movement>());
            beamDirection.Add(0);
        }
        SetupBeams();
        if (gc.challenges.Contains("RogueVision"))
            rogueVisionOn = true;

        agent.ambientAudio = "CopBotCam";
    }
    public void SwitchOn ()
    {
        // SpawnParticles does nothing while particles already exist, so repeated calls are
        // harmless.
        SpawnParticles(false);
    }
    public void SwitchOff ()
    {
        // Clearing spottedSomeone first means the next spawn on a client uses the type colour, not
        // the alert colour.
        spottedSomeone = false;
        RemoveParticles(true,false);
    }
    public void DisableBeams ()
    {
        // With beamsEnabled false, ParticleUpdate turns particlesOn off unless the goal is Wander,
        // WanderFar, Investigate or the agent is player controlled.
        agent.oma.beamsEnabled = false;
        SwitchOff();
    }
    /// <summary>
    /// True when the target lies within 25 degrees of the agent's facing (tr.right) and a linecast
    /// on myLayerMaskEfficient between them hits nothing.
    /// </summary>
    public bool HasLOSObjectNormal(PlayfieldObject playfieldObject, float myDist)
    {
        if (Vector2.Angle(playfieldObject.tr.position - tr.position, tr.right) < 25)
        {
            if (Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient))
                return false;
            else
                return true;
        }
        return false;
    }
    /// <summary>
    /// Casts the beam's ray and returns the position of the nearest blocking collider, or
    /// Vector2.zero when nothing blocks within 5.4 units; the hit distance goes to
    /// stoppingPointDistance.
    /// </summary>
    public Vector2 FindStoppingPoint (int beamNum)
    {
        Vector2 hitPos = Vector2.zero;
        // The direction comes from the helper placed blindSpotDistance along the beam's local y;
        // FindParticleShape updates blindSpotDistance only after this call, so the value from its
        // previous call is used.
        beamDirHelper[beamNum].localPosition = new Vector3(0, blindSpotDistance, 0);
        hitPos = beamDirHelper[beamNum].position - tr.position;
        int numHits = Physics2D.RaycastNonAlloc(curAgentPos, hitPos.normalized, hitsAlloc, 5.4f, myLayerMask);
        // Starts at the full beam length and shrinks each time a closer blocker is found, so a ray
        // with no blockers leaves 5.4 and a zero return point.
        float furthestHit = 5.4f;
        Vector2 hitStopPoint = Vector2.zero;
        for (int i = 0; i < numHits; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];
            if (hit.collider.CompareTag("Wall"))
            {
                Vector3 objectPos = hit.collider.transform.position;
                // The test uses the distance to the collider's transform, but the stored value is
                // the ray's hit distance.
                if (Vector2.Distance(curAgentPos, objectPos) < furthestHit)
                {
                    furthestHit = hit.distance;
                    hitStopPoint = objectPos;
                }
            }
            else if (hit.collider.CompareTag("ObjectReal"))
            {
                bool blocksLOS = false;
                if (hit.collider.tag == "Wall")
                {
                    blocksLOS = true;
                }
                Vector3 objectPos = hit.collider.transform.position;
                if (blocksLOS)
                {
                    if (Vector2.Distance(curAgentPos, objectPos) < furthestHit)
                    {
                        furthestHit = hit.distance;
                        hitStopPoint = objectPos;
                    }
                }
            }
            else if (hit.collider.CompareTag("ObjectRealSprite"))
            {
                bool blocksLOS = false;
                // The sprite collider may sit one or two levels below the ObjectReal, so its
                // parent is tried first and then the grandparent.
                ObjectReal objectReal = hit.collider.transform.parent.GetComponent<ObjectReal>();
                if (objectReal == null)
                    objectReal = hit.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
                // A door blocks only while its sprite renders; windows, bars, barbed wire and any
                // object flagged blocksView always block.
                if ((objectReal.objectName == "Door" && objectReal.objectSprite.meshRenderer.enabled) || objectReal.objectName == "Window" || objectReal.objectName == "Bars" || objectReal.objectName == "BarbedWire" || objectReal.blocksView)
                {
                    blocksLOS = true;
                }
                Vector3 objectPos = hit.collider.transform.position;

                if (blocksLOS)
                {
                    if (Vector2.Distance(agent.curPosition, objectPos) < furthestHit)
                    {
                        furthestHit = hit.distance;
                        hitStopPoint = objectPos;
                    }
                }
            }
        }
        // Left in a field so FindParticleShape can size the beam after this returns.
        stoppingPointDistance = furthestHit;
        return hitStopPoint;
    }
    public void SetupBeams()
    {

        //beam1
        beam[0].localRotation = Quaternion.Euler(0, 0, 245f);
        //beam2
        beam[1].localRotation = Quaternion.Euler(0, 0, 295f);
        // Beams 0 and 1 start at 245 and 295 degrees, the two ends of the sweep in RotateParticles
        // (270 minus or plus 25).
        if (numBeams == 4)
        {
            //beam3
            beam[2].localRotation = Quaternion.Euler(0, 0, 270f);
            //beam4
            beam[3].localRotation = Quaternion.Euler(0, 0, 270);
        }
        else if (numBeams == 8)
        {
            //beam5
            beam[4].localRotation = Quaternion.Euler(0, 0, 257.5f);
            //beam6
            beam[5].localRotation = Quaternion.Euler(0, 0, 282.5f);
            //beam7
            beam[6].localRotation = Quaternion.Euler(0, 0, 232.5f);
            //beam8
            beam[7].localRotation = Quaternion.Euler(0, 0, 307.5f);
        }
            

    }
    /// <summary>
    /// Builds one particle effect per beam, but only when none exist; removingFirst is true when
    /// RemoveThenSpawnParticles calls it, which skips the network message and the ambient audio
    /// restart.
    /// </summary>
    public void SpawnParticles(bool removingFirst)
    {
        if (particles.Count == 0)
        {
            if (gc.serverPlayer && !removingFirst)
                gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamSpawnParticles");
            if (!removingFirst && gc.serverPlayer)
                agent.StartCoroutine(agent.WaitToStartAmbientAudio());
            for (int i = 0; i<numBeams; i++){
                GameObject spark = null;

                // The server uses its own doingMugging and clients use the spottedSomeone flag
                // sent by the server, so both pick the same effect: the type colour when nobody is
                // accosted, else the alert beam.
                if (gc.serverPlayer && agent.doingMugging == -1 || !gc.serverPlayer && !spottedSomeone)
                {
                    string secType = agent.oma.convertIntToSecurityType(agent.oma.securityType);
                    if (secType == "Normal")
                        spark = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam4", tr.position, tr.eulerAngles.z);
                    else if (secType == "ID")
                        spark = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam5", tr.position, tr.eulerAngles.z);
                    else if (secType == "Weapons")
                        spark = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam3", tr.position, tr.eulerAngles.z);
                    else if (secType == "Laptop")
                        spark = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam6", tr.position, tr.eulerAngles.z);
                    else if (secType == "MayorTrigger")
                        spark = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam6", tr.position, tr.eulerAngles.z);

                }
                else
                {
                    spark = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam", tr.position, tr.eulerAngles.z);
                    // The alert beam is short-lived: RemoveParticlesSmallDelay turns it off after
                    // 0.2 seconds, and particlesChanging keeps a second delay from being queued.
                    if (!particlesChanging)
                        StartCoroutine(RemoveParticlesSmallDelay());
                }
                spark.transform.parent = beam[i];
                spark.transform.localPosition = new Vector3(0f, 0.16f, 0f);
                spark.transform.localRotation = Quaternion.Euler(270f, 90f, 0f);
                spark.transform.localScale = Vector3.one;
                ParticleSystem.EmissionModule em = spark.GetComponent<ParticleSystem>().emission;
                // Emission and shape length start at zero so nothing shows until FindParticleShape
                // sizes this beam.
                em.rateOverTime = 0;
                ParticleSystem.ShapeModule sm = spark.GetComponent<ParticleSystem>().shape;
                sm.length = 0f;
                particles.Add(spark);
                particlesTr.Add(spark.transform);
                particleSystems.Add(spark.GetComponent<ParticleSystem>());
            }
        }
    }
    /// <summary>
    /// Stops every beam's particles and clears the parallel lists so SpawnParticles can build them
    /// again; spawningDirectlyAfter stops the server from sending a separate remove message when a
    /// spawn follows.
    /// </summary>
    public void RemoveParticles(bool fadeParticles, bool spawningDirectlyAfter)
    {
        if (particles.Count > 0 || particleSystems.Count > 0)
        {
            gc.audioHandler.StopSoundsOnDeath(agent);
            if (gc.serverPlayer && !spawningDirectlyAfter)
                gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamRemoveParticles");
            for (int i=0; i<particleSystems.Count; i++)
            {
                particleSystems[i].Stop();
                // During a level transition the effects are recycled at once rather than left to
                // finish.
                if (gc.levelTransitioning)
                    particleSystems[i].gameObject.Recycle();
                if (fadeParticles)
                    StartCoroutine(RemoveParticlesDelayed(particles[i]));
            }
            particles.Clear();
            particlesTr.Clear();
            particleSystems.Clear();
        }
        // On a level transition any ParticleEffect still parented two levels under the beams
        // object is also destroyed, which covers effects no longer held in the lists.
        if (gc.levelTransitioning)
        {
            List<GameObject> particlesObjects = new List<GameObject>();
            foreach (Transform couple in beamsObject) {
                foreach (Transform child in couple)
                {
                    if (child.GetComponent<ParticleEffect>() != null)
                        particlesObjects.Add(child.gameObject);
                }
            }
            for (int i=0; i<particlesObjects.Count; i++)
                Destroy(particlesObjects[i]);
        }
    }
    /// <summary>
    /// The server tells clients whether it is accosting by sending Yes or No; clients ignore their
    /// own argument value on the server path and set spottedSomeone from the received one, so the
    /// next spawn picks the matching colour.
    /// </summary>
    public void RemoveThenSpawnParticles (string attackOrNoClient)
    {
        if (gc.serverPlayer)
        {
            if (agent.doingMugging != -1)
                gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamRemoveThenSpawnParticles","Yes");
            else
                gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamRemoveThenSpawnParticles", "No");
        }
        else
        {
            if (attackOrNoClient == "Yes")
                spottedSomeone = true;
            else
                spottedSomeone = false;
        }

        // Removing with spawningDirectlyAfter true and spawning with removingFirst true keeps the
        // swap to the single network action sent above.
        RemoveParticles(false,true);
        SpawnParticles(true);
    }
    IEnumerator RemoveParticlesDelayed(GameObject myParticles)
    {
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Turns the beams off after 0.2 seconds; particlesChanging stays true during the wait so
    /// SpawnParticles and ParticleUpdate do not queue another one.
    /// </summary>
    IEnumerator RemoveParticlesSmallDelay ()
    {
        particlesChanging = true;
        yield return new WaitForSeconds(0.2f);
        particlesOn = false;
        particlesChanging = false;
        SwitchOff();
    }
    /// <summary>
    /// Swings beam i around 270 degrees by up to 25 degrees in either direction (Mathf.Sin times 50
    /// / 2); at speed 5 a full swing takes about 1.26 seconds of real time. Beams in each pair move
    /// as mirrors, and the pairs are phase shifted by 0.75, 1.5 and 2.25.
    /// </summary>
    public void RotateParticles(int i)
    {
        Transform beamNum = beam[i];
        Vector3 beamEuler = beamNum.localEulerAngles;
        float offset = 0f;
        float sinSpeed = 5f;
        if (i == 0)
            offset = 270 + Mathf.Sin(sinSpeed * Time.realtimeSinceStartup) * 50 / 2;
        else if (i == 1)
            offset = 270 - Mathf.Sin(sinSpeed * Time.realtimeSinceStartup) *  50 / 2;
        else if (i == 2)
            offset = 270 + Mathf.Sin(sinSpeed * Time.realtimeSinceStartup + 1.5f) * 50 / 2;
        else if (i == 3)
            offset = 270 - Mathf.Sin(sinSpeed * Time.realtimeSinceStartup + 1.5f) *  50 / 2;
        else if (i == 4)
            offset = 270 + Mathf.Sin(sinSpeed * Time.realtimeSinceStartup + 0.75f) * 50 / 2;
        else if (i == 5)
            offset = 270 - Mathf.Sin(sinSpeed * Time.realtimeSinceStartup + 0.75f) *  50 / 2;
        else if (i == 6)
            offset = 270 + Mathf.Sin(sinSpeed * Time.realtimeSinceStartup + 2.25f) * 50 / 2;
        else if (i == 7)
            offset = 270 - Mathf.Sin(sinSpeed * Time.realtimeSinceStartup + 2.25f) *  50 / 2;
        beamEuler = new Vector3(0, 0, offset);
        beamNum.localEulerAngles = beamEuler;
    }
    /// <summary>
    /// Moves beam i to the agent, then sets its length, emission and start point from the nearest
    /// blocker. For example, a blocker at distance 3 gives a beam scale y of 1.5, 150 particles per
    /// second and a shape length of 3 minus the blind spot.
    /// </summary>
    public void FindParticleShape(int i)
    {
        Transform beamNum = beam[i];
        GameObject particleNum = particles[i];
        Transform particleTr = particlesTr[i];
        ParticleSystem particleComp = particleSystems[i];

        curAgentPos = agent.tr.position;
        beamNum.position = curAgentPos;

        //Particle system emission
        Vector2 finalHitPos = FindStoppingPoint(i);
        // The blind spot grows with speed: at a velocity magnitude of 2 it is 0.96 + 0.5 = 1.46,
        // so a moving agent's beam starts further out.
        blindSpotDistance = 0.96f + agent.rb.velocity.magnitude / 4f;
        // A zero point is how FindStoppingPoint reports no blocker, so the full 5.4 length is used
        // in the else branch.
        if (finalHitPos != Vector2.zero)
        {
            beamNum.localScale = new Vector3(beamNum.localScale.x, stoppingPointDistance / 2f, beamNum.localScale.z);
            ParticleSystem.EmissionModule em = particleComp.emission;
            em.rateOverTime = stoppingPointDistance*50f;
            ParticleSystem.ShapeModule sm = particleComp.shape;
            sm.length = stoppingPointDistance - blindSpotDistance;
        }
        else
        {
            beamNum.localScale = new Vector3(beamNum.localScale.x, 5.4f /2f, beamNum.localScale.z);
            ParticleSystem.EmissionModule em = particleComp.emission;
            em.rateOverTime = 5.4f * 50f;
            ParticleSystem.ShapeModule sm = particleComp.shape;
            sm.length = 5.4f - blindSpotDistance;
        }

        particleTr.position = beamNum.position;
        // Shifts the particle start forward by the blind spot, matching the shape length shortened
        // by the same amount.
        particleTr.Translate(Vector3.forward * blindSpotDistance, Space.Self);



    }
    public void ParticleUpdate ()
    {
        // Nothing runs until the level has fully loaded.
        if (!gc.loadCompleteReally)
            return;
        // On clients, doingMugging only survives while the agent follows someone, so any other
        // goal ends the accost locally.
        if (!gc.serverPlayer && agent.mostRecentGoalCode != goalType.Follow)
            agent.doingMugging = -1;

        if (agent.mostRecentGoalCode == goalType.Wander || agent.mostRecentGoalCode == goalType.WanderFar || agent.mostRecentGoalCode == goalType.Investigate || agent.isPlayer != 0)
            particlesOn = true;
        else
        {
            // When beams are disabled or the goal is none of Wander, WanderFar, Investigate,
            // Follow or NoiseReact, the beams fade out; for Follow or NoiseReact with beams
            // enabled, particlesOn is left unchanged.
            if (!agent.oma.beamsEnabled || (agent.mostRecentGoalCode != goalType.Wander && agent.mostRecentGoalCode != goalType.WanderFar && agent.mostRecentGoalCode != goalType.Investigate && agent.mostRecentGoalCode != goalType.Follow && agent.mostRecentGoalCode != goalType.NoiseReact))
            {
                if (!particlesChanging && particlesOn)
                    StartCoroutine(RemoveParticlesSmallDelay());
                if (agent.doingMugging != -1)
                {
                    // Releases each agent this one was accosting and gives the relationship a
                    // 10-second annoyed countdown.
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        if (gc.agentList[i].copBotAccosting == agent.agentID)
                        {
                            gc.agentList[i].copBotAccosting = -1;
                            agent.relationships.GetRelationship(gc.agentList[i]).annoyedCountdown = 10f;
                            gc.agentList[i].objectMult.SetCopBotAccostingOff();
                        }
                    }
                    agent.doingMugging = -1;
                }
            }
        }

        bool proximityFar = false;
        // For WanderFar and Investigate the beams are hidden unless a local player's camera is
        // within 20 units horizontally and 16 vertically of the agent.
        if (agent.mostRecentGoalCode == goalType.WanderFar || agent.mostRecentGoalCode == goalType.Investigate)
        {
            proximityFar = true;
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                Agent player = gc.playerAgentList[i];
                if (player.isPlayer == 1 || gc.splitScreen)
                {
                    if (player.localPlayer)
                    {
                        Vector3 auxAgentCamera = player.agentCamera.tr.position;
                        if (auxAgentCamera.x > agent.curPosX - 20 && auxAgentCamera.x < agent.curPosX + 20 && auxAgentCamera.y > agent.curPosY - 16 && auxAgentCamera.y < agent.curPosY + 16)
                        {
                            proximityFar = false;
                            break;
                        }
                    }
                }
            }
        }

        if (!agent.dead && agent.brain.active && particlesOn && !proximityFar && agent.go.activeSelf && !gc.cinematic)
        {
            // Under the RogueVision challenge, an agent flagged rogueVisionInvisible shows no
            // beams.
            if (rogueVisionOn && agent.rogueVisionInvisible)
            {
                RemoveParticles(true,false);
                return;
            }
            try
            {
                SpawnParticles(false);
            particleShapeTimer++;
            // One beam is refreshed every fourth frame: with 4 beams the timer hits 4, 8 and 12
            // for beams 1 to 3, then is set to -1 so the next frame reads 0 and refreshes beam 0,
            // giving a 13-frame cycle.
            if (particleShapeTimer % 4 == 0)
            {
                int beamSelect = particleShapeTimer / 4;
                RotateParticles(beamSelect);
                FindParticleShape(beamSelect);
                if (particleShapeTimer == numBeams * 4 - 4)
                    particleShapeTimer = -1;
            }
            if (countdownToNoise > 0)
                countdownToNoise -= Time.deltaTime;
            }
            catch {
                Debug.LogError("AgentSecurityBeams ParticleUpdate Error: " + agent);
            }
        }
        else
        {
            RemoveParticles(true,false);
        }
    }

    /// <summary>
    /// Decides whether myAgent should be accosted. It checks that the target is alive, visible and
    /// not excluded, then matches it against securityTargets (1 players, 2 non-players, 3 anyone)
    /// and the security type, and finally requires range, line of sight and the same tile owner.
    /// </summary>
    public bool CheckAccost (Agent myAgent)
    {
        bool myCanTarget = false;
        if (myAgent.brain.active && !myAgent.invisible && !myAgent.ghost && !myAgent.objectAgent && !myAgent.dead && (myAgent.prisoner <= 0 || myAgent.ownerID != 0) && !myAgent.underBox && !myAgent.copsDontCare)
        {
            if (agent.oma.securityTargets == 1)
            {
                // A target already accosted by another security agent is skipped, so each target
                // has at most one accoster.
                if (myAgent.isPlayer != 0 && (myAgent.copBotAccosting == -1 || myAgent.copBotAccosting == agent.agentID))
                {
                    string secType = agent.oma.convertIntToSecurityType(agent.oma.securityType);
                    if (secType == "Normal")
                    {
                        if (myAgent.inventory.HasDrugsAndAlcohol())
                            myCanTarget = true;
                    }
                    else if (secType == "ID")
                    {
                        if (!myAgent.upperCrusty && !myAgent.possessing)
                            myCanTarget = true;
                    }
                    else if (secType == "Weapons")
                    {
                        if (myAgent.inventory.HasNonStandardWeapons())
                            myCanTarget = true;
                    }
                    else if (secType == "Laptop")
                    {
                        if (myAgent.statusEffects.hasSpecialAbility("Laptop") || myAgent.bigQuest == "Hacker")
                            myCanTarget = true;
                    }
                    else if (secType == "MayorTrigger")
                    {
                        myCanTarget = true;
                    }
                }
            }
            else if (agent.oma.securityTargets == 2)
            {
                if (myAgent.isPlayer == 0 && (myAgent.copBotAccosting == -1 || myAgent.copBotAccosting == agent.agentID))
                    myCanTarget = true;
            }
            else if (agent.oma.securityTargets == 3)
            {
                if (myAgent.copBotAccosting == -1 || myAgent.copBotAccosting == agent.agentID)
                    myCanTarget = true;
            }
        }
        if (gc.cinematic)
            myCanTarget = false;
        if (myCanTarget)
        {
            float myDist = Vector2.Distance(myAgent.tr.position, tr.position);
            if (myDist < 5.4f && HasLOSObjectNormal(myAgent, myDist) && !myAgent.statusEffects.hasTrait("InvisibleToCameras"))
            {
                if (agent.curTileData.owner == myAgent.curTileData.owner)
                {
                    string secType = agent.oma.convertIntToSecurityType(agent.oma.securityType);
                    // Only these three types return true, and only when countdownToNoise has run
                    // out; Laptop and MayorTrigger act here directly and always return false.
                    if (secType == "Normal" || secType == "ID" || secType == "Weapons")
                    {
                        if (countdownToNoise <= 0)
                            return true;
                    }
                    else
                    {
                        relStatus auxStatus = agent.relationships.GetRelCode(myAgent);
                        // Hostile or aligned agents are left alone; anyone else triggers the
                        // dialogue and is set to Hateful with hate 5.
                        if (auxStatus != relStatus.Hostile && auxStatus != relStatus.Aligned)
                        {
                            if (secType == "Laptop")
                            {
                                if (myAgent.statusEffects.hasSpecialAbility("Laptop"))
                                    agent.SayDialogue("LaptopDetected", true);
                                else
                                    agent.SayDialogue("LaptopDetected2", true);
                                agent.relationships.SetRel(myAgent, "Hateful");
                                agent.relationships.SetRelHate(myAgent, 5);
                            }
                            else if (secType == "MayorTrigger")
                            {
                                agent.SayDialogue("MayorTrigger", true);
                                agent.relationships.SetRel(myAgent, "Hateful");
                                agent.relationships.SetRelHate(myAgent, 5);
                            }

                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Starts an accost unless this agent is already accosting myAgent. It links the two IDs,
    /// blocks new detections for 1 second through countdownToNoise and swaps the beams to the alert
    /// colour.
    /// </summary>
    public void DoAccost (Agent myAgent)
    {
        if (myAgent.copBotAccosting != agent.agentID || agent.doingMugging == -1)
        {
            gc.spawnerMain.SpawnStateIndicator(agent, "HighVolume");
            if (!gc.cinematic)
                gc.audioHandler.Play(myAgent, "CopBotDetect");
            myAgent.copBotAccosting = agent.agentID;
            agent.doingMugging = myAgent.agentID;
            countdownToNoise = 1f;
            RemoveThenSpawnParticles("");
        }
    }
    /// <summary>
    /// Only the server reacts: dropping drugs or alcohol near a Normal camera, or a non-standard
    /// weapon near a Weapons camera, ends the accost.
    /// </summary>
    public void DroppedItem (InvItem item, Agent otherAgent)
    {
        if (gc.serverPlayer)
        {
            string secType = agent.oma.convertIntToSecurityType(agent.oma.securityType);
            if (secType == "Normal")
            {
                if (item.Categories.Contains("Drugs") || item.Categories.Contains("Alcohol"))
                    DroppedItemReaction(otherAgent);
            }
            if (secType == "Weapons")
            {
                if (item.Categories.Contains("NonStandardWeapons"))
                    DroppedItemReaction(otherAgent);
            }
        }
    }
    /// <summary>
    /// Sets hate to 5, clears the target's accoster, gives a 10-second annoyed countdown, ends
    /// doingMugging and says the dropped-item line.
    /// </summary>
    public void DroppedItemReaction (Agent otherAgent)
    {
        agent.relationships.SetRelHate(otherAgent, 5);
        otherAgent.copBotAccosting = -1;
        agent.relationships.GetRelationship(otherAgent).annoyedCountdown = 10f;
        agent.objectMult.SetCopBotAccostingOff();
        agent.doingMugging = -1;
        agent.SayDialogue("DroppedItemAccosting", true);
    }
    void Update ()
    {
        ParticleUpdate();
    }
}

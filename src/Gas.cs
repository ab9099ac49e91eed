/*
 * Runs a pooled gas cloud that applies each status effect in contents to agents standing in it
 * until its timer runs out. DoEnable resets the object and registers it in gc.gasesList, and the
 * 2D trigger events add agents to agentsInGas or remove them. UpdateGas and LateUpdateGas are not
 * Unity messages, so they run only when called from outside; they count down, fade, and
 * periodically re-apply effects. Only the server player counts down and starts the fade. Clients
 * stop their own particles when they see the fading flag, which is kept on objectMultGas along
 * with the effect name and particle position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class Gas : PlayfieldObject
{
    public Agent agent;
    public List<GameObject> objectList = new List<GameObject>();

    public int gasID;
    public int damage;
    public TileInfo tileInfo;
    /// <summary>
    /// Seconds left before the gas stops. DoEnable sets it to 10, and only the server player
    /// decrements it, in UpdateGas.
    /// </summary>
    public float timeLeft;

    public GameObject particles;
    public List<string> contents = new List<string>();
    /// <summary>
    /// Agents accepted by EnterRange on this peer. Each one is gassed again on every periodic check
    /// in LateUpdateGas.
    /// </summary>
    public List<Agent> agentsInGas = new List<Agent>();
    public InvItem syringe;
    /// <summary>
    /// True only for the LateUpdateGas call in which a periodic check ran, and reset to false at
    /// the start of every later call.
    /// </summary>
    public bool canCheck;
    public float timeUntilCheck;
    public ObjectReal sourceObject;
    public bool clientDestroyed;
    /// <summary>
    /// When true, UpdateGas stops decrementing timeLeft, so the gas stays until something else
    /// stops it.
    /// </summary>
    public bool neverGoAway;
    public ObjectMultGas objectMultGas;
    public bool playerInGas;

    public bool destroying
    {
        get
        {
            return objectMultGas.destroying;
        }
        set
        {
            objectMultGas.Networkdestroying = value;
        }
    }

    public Vector3 gasParticlesPosition
    {
        get
        {
            return objectMultGas.gasParticlesPosition;
        }
        set
        {
            objectMultGas.NetworkgasParticlesPosition = value;
        }
    }

    public string gasEffect
    {
        get
        {
            return objectMultGas.gasEffect;
        }
        set
        {
            objectMultGas.NetworkgasEffect = value;
        }
    }

    /// <summary>
    /// Reads and writes the same objectMultGas.destroying value as the destroying property, so
    /// setting either one sets both.
    /// </summary>
    public bool particlesFading
    {
        get
        {
            return objectMultGas.destroying;
        }
        set
        {
            objectMultGas.Networkdestroying = value;
        }
    }

    /// <summary>
    /// A client that is not the server player resets itself on enable. On the server player nothing
    /// is reset here, so DoEnable has to be called explicitly.
    /// </summary>
    void OnEnable()
    {
        if (!gc.serverPlayer)
        {
            DoEnable();
        }
    }

    /// <summary>
    /// Restores every per-use field to its starting state so a reused object does not keep agents,
    /// contents or flags from its previous use. The state includes the networked values written
    /// through objectMultGas.
    /// </summary>
    public void DoEnable()
    {
        timeLeft = 10f;
        isGas = true;
        // Paired with the Remove in OnDisable, so the list holds exactly the gases that have been
        // enabled and not yet disabled.
        gc.gasesList.Add(this);
        agent = null;
        gasID = 0;
        damage = 0;
        objectList.Clear();
        contents.Clear();
        agentsInGas.Clear();
        syringe = null;
        canCheck = false;
        timeUntilCheck = .3f;
        destroying = false;
        clientDestroyed = false;
        particlesFading = false;
        sourceObject = null;
        gasEffect = "";
        startingChunk = 0;
        startingChunkReal = null;
        hasStartingChunkReal = false;
        neverGoAway = false;
        playerInGas = false;
        // Only clients start the particle system here.
        if (!gc.serverPlayer)
        {
            SetParticles();
        }
    }

    void OnDisable()
    {
        gc.gasesList.Remove(this);
    }

    /// <summary>
    /// objectMultGas must be cached here because DoEnable writes destroying, particlesFading and
    /// gasEffect through it. Unity runs Awake before OnEnable, so it is set by then.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        objectMultGas = GetComponent<ObjectMultGas>();
    }

    void Start()
    {
        originalLocation = tr.position;
        curPosition = tr.position;
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        objectName = "Gas";
        if (gc.multiplayerMode)
        {
            objectNetID = GetComponent<NetworkIdentity>().netId;
            if (!gc.serverPlayer)
            {
                // On clients, contents is built from the single effect name in gasEffect rather
                // than being filled locally.
                contents.Add(gasEffect);
            }
        }
        playfieldObjectGas = this;
        isGas = true;
    }

    /// <summary>
    /// Repeats the client half of Start for an object that is reused, not newly created.
    /// </summary>
    public void RecycleAwakeClient()
    {
        objectNetID = GetComponent<NetworkIdentity>().netId;
        contents.Add(gasEffect);
    }

    public void SetParticles()
    {
        particles = tr.Find("P_Gas").gameObject;
        ParticleSystem part = particles.GetComponent<ParticleSystem>();
        part.Play();
    }

    /// <summary>
    /// Every collider is passed on, and EnterRange ignores anything that is not an agent.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        EnterRange(other.gameObject);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        GameObject otherObject = other.gameObject;
        if (otherObject.CompareTag("Agent"))
        {
            Agent subAgent = otherObject.GetComponent<Agent>();
            agentsInGas.Remove(subAgent);
            CheckPlayerInGas();
        }
    }

    /// <summary>
    /// Sets playerInGas to true if any tracked agent has a nonzero isPlayer. An empty list gives
    /// false.
    /// </summary>
    public void CheckPlayerInGas()
    {
        for (int i = 0; i < agentsInGas.Count; i++)
        {
            if (agentsInGas[i].isPlayer != 0)
            {
                playerInGas = true;
                return;
            }
        }
        playerInGas = false;
    }

    public void EnterRange(GameObject myObject)
    {
        if (myObject.CompareTag("Agent") && !destroying)
        {
            Agent subAgent = myObject.GetComponent<Agent>();

            if (!gc.loadComplete)
            {
                return;
            }
            // The server player handles NPCs and its own local player but skips remote players. A
            // client handles only its local player, so each agent is gassed on a single peer.
            if (gc.serverPlayer)
            {
                if (subAgent.isPlayer > 0 && !subAgent.localPlayer)
                {
                    return;
                }
            }
            else
            {
                if (!subAgent.localPlayer)
                {
                    return;
                }
            }

            agentsInGas.Add(subAgent);
            GasAgent(subAgent);
            CheckPlayerInGas();
        }
    }

    public void GasAgent(Agent myAgent)
    {
        bool doClose = true;
        // A player more than 0.84 units from the centre is skipped even while inside the trigger.
        // NPCs are not checked for distance.
        if (myAgent.isPlayer != 0 && Vector2.Distance(myAgent.tr.position, tr.position) > .84f)
        {
            doClose = false;
        }

        if (!myAgent.statusEffects.hasTrait("ResistGas") && !myAgent.dead && !myAgent.ghost &&
            !myAgent.objectAgent && !myAgent.hologram && !gc.cinematic && doClose)
        {

            // An effect the agent already has is not added again. For example, with contents
            // ["Poisoned"], an agent that is already poisoned gets nothing new.
            foreach (string status in contents)
            {
                bool alreadyHave = false;
                foreach (StatusEffect item in myAgent.statusEffects.StatusEffectList)
                {
                    if (item.statusEffectName == status)
                    {
                        alreadyHave = true;
                    }
                }
                if (!alreadyHave)
                {
                    // The agent also needs an unblocked 360-degree line of sight to the gas
                    // centre.
                    if (myAgent.movement.HasLOSPosition360(tr.position))
                    {

                        bool doGas = true;
                        // For an agent with BlockDebuffs, an antidote-type effect is applied only
                        // when the gas came from a syringe whose effect is not yet in
                        // gc.syringesIdentified.
                        if (myAgent.statusEffects.hasStatusEffect("BlockDebuffs") && myAgent.statusEffects.IsAntidoteEffect(status))
                        {
                            if (syringe != null && !gc.syringesIdentified.Contains(status))
                            {
                                doGas = true;
                            }
                            else
                            {
                                doGas = false;
                            }
                        }

                        if (doGas)
                        {
                            myAgent.statusEffects.AddStatusEffectSpecial(status, null, agent, false);
                        }

                        // Identifies the syringe's first content through the agent stored in this
                        // gas, not through the agent being gassed.
                        if (syringe != null)
                        {
                            agent.statusEffects.IdentifySyringe(syringe.contents[0]);
                        }
                    }
                }
            }
        }
    }

    public void UpdateGas()
    {
        if (gc.serverPlayer)
        {
            //Kill the gas.
            if (timeLeft > 0)
            {
                if (!neverGoAway)
                {
                    timeLeft -= Time.deltaTime;
                }
                // The outer timeLeft > 0 check means StopGas runs only on the frame the timer
                // crosses zero.
                if (timeLeft <= 0)
                {
                    StopGas();
                }
            }
        }
        else
        {
            // clientDestroyed makes this run once per use after the server sets the shared fading
            // flag.
            if (!clientDestroyed && particlesFading)
            {
                clientDestroyed = true;
                // Zeroing timeLeft lets ParticlesFaded pass its check and destroy the client copy.
                timeLeft = 0;
                particles.GetComponent<ParticleSystem>().Stop();
                StartCoroutine(ParticlesFaded());
            }
        }
    }

    public void StopGas()
    {
        // Nothing happens when particles is null, and in that case agentsInGas is also left as it
        // is.
        if (particles != null)
        {
            particles.GetComponent<ParticleSystem>().Stop();
            StartCoroutine(ParticlesFaded());
            agentsInGas.Clear();
            playerInGas = false;
        }
    }

    IEnumerator ParticlesFaded()
    {
        // This also sets destroying, so EnterRange rejects new agents during the fade.
        particlesFading = true;
        yield return new WaitForSeconds(1f);
        // After the one-second fade, DestroyMe runs only if timeLeft is still at or below zero.
        if (timeLeft <= 0)
        {
            destroying = true;
            DestroyMe();
        }
    }

    public void LateUpdateGas()
    {
        // Sets depth from height: z = -2 + y/1000. For example, y = 5 gives z = -1.995.
        Vector3 tempPos = new Vector3(tr.position.x, tr.position.y, -2 + ((tr.position.y * 100) / 100000f));
        tr.position = tempPos;

        canCheck = false;
        // While a player is inside, the wait until the next check is capped at 0.1 s instead of
        // 0.3 s.
        if (playerInGas && timeUntilCheck > 0.1f)
        {
            timeUntilCheck = 0.1f;
        }

        timeUntilCheck -= Time.deltaTime;
        if (timeUntilCheck <= 0)
        {
            timeUntilCheck = 0.3f;
            canCheck = true;
            List<Agent> safetyDelete = new List<Agent>();
            for (int i = 0; i < agentsInGas.Count; i++)
            {
                GasAgent(agentsInGas[i]);
                // Agents more than 1.4 units from the centre are still gassed in this pass, then
                // dropped.
                if (Vector2.Distance(tr.position, agentsInGas[i].tr.position) > 1.4f)
                {
                    safetyDelete.Add(agentsInGas[i]);
                }
            }

            // Removal happens in a second loop so agentsInGas is not changed while the first loop
            // is indexing it.
            for (int i = 0; i < safetyDelete.Count; i++)
            {
                agentsInGas.Remove(safetyDelete[i]);
            }

            if (safetyDelete.Count > 0)
            {
                CheckPlayerInGas();
            }
        }
    }
}

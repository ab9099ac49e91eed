/*
 * A hackable power box that, when shut down, blacks out the area around it. A shutdown can come
 * from a close two-second ShuttingDown bar, a remote hack, a client's ObjectAction,
 * MakeNonFunctional or destruction, and each of these reaches ShutDown, which acts only on its
 * first call. ShutDown collects the chunks under nine points around the box. In each chunk it
 * turns off lights, disables electronic objects and objects marked powerBoxShutDown, stops
 * constantly spewing gas vents and halts conveyor belts. ObjectUpdate drives a two-sprite
 * animation, and StartLate delays ambient audio until loading has progressed.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class PowerBox : ObjectReal
{
	public int animateSpriteID; //Used for animations
	public int animateSpriteID2; //Used for animations

	/// <summary>
	/// Chunk IDs darkened by ShutDown, each listed once and never 0. RevertAllVars empties the list
	/// so a recycled box starts clean.
	/// </summary>
	private List<int> chunksAffected = new List<int>();
	private PlayfieldObject savedDamagerObject;
	/// <summary>
	/// Seconds left until the next sprite change; it is reset to 0.2 after each change.
	/// </summary>
	private float animationCountdown;

	public void SetVars()
	{
		interactable = true;
		hackable = true;
		damageThreshold = 30;
		customShadow = true;
		electronic = true;
		canChargeRobot = true;
		animates = true;
		hasUpdate = true;
		pickUppable = false;
		canExplosiveStimulate = true;
		noStrikesIfHit = true;
		noStrikesIfDestroyed = true;
		breakForAthleteQuest = true;
		ambientAudio = "PowerBox";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		chunksAffected.Clear();
		animateSpriteID = 0;
		animateSpriteID2 = 0;
		savedDamagerObject = null;
	}

	/// <summary>
	/// 0 while the PowerBox sprite shows, 1 while PowerBox2 shows.
	/// </summary>
	private int animationFrame;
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
        animateSpriteID = spr.GetSpriteIdByName("PowerBox");
        animateSpriteID2 = spr.GetSpriteIdByName("PowerBox2");
        StartCoroutine(StartLate());
	}
		
	/// <summary>
	/// In a streaming world, waits until the box's chunk has loaded; otherwise waits until
	/// loadLevel.startedSetupMore is set. Ambient audio then starts only if the box is still
	/// functional.
	/// </summary>
	IEnumerator StartLate()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
			{
				yield return null;
			}
            
		}
		else
		{
			while (!gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}

		}
        if (functional)
        {
            StartCoroutine(WaitToStartAmbientAudio());
        }

    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (!isBroken())
        {
            // Agents with the NoTechSkill trait get a refusal line and no buttons.
            if (interactingAgent.statusEffects.hasTrait("NoTechSkill"))
            {
                interactingAgent.SayDialogue("CantUseTech");
                StopInteraction();
            }
            else
            {
                ShowObjectButtons();
            }
                
        }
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
        if (functional)
        {
            ShutDown();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        if (interactingAgent.interactionHelper.interactingFar)
        {
            buttons.Add("HackPowerBox");
            // HackExplode is offered only to a Hacker using the super special ability or to agents
            // with the HacksBlowUpObjects trait. PressedButton here has no case of its own for it.
            if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
            {
                buttons.Add("HackExplode");
            }
        }
        else
        {
            buttons.Add("ShutDownPowerBox");
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "ShutDownPowerBox":
                StartCoroutine(Operating(interactingAgent, null, 2f, true, "ShuttingDown"));
                break;

            case "HackPowerBox":
                // A remote hack shuts the box down at once, with no progress bar.
                ShutDown();
                StopInteraction();
                break;

            default:
                StopInteraction();
                break;
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        if (!noMoreObjectActions)
        {
            if (myAction == "ShutDown")
            {
                ShutDown();
            }
        }
        noMoreObjectActions = false;
    }

    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
            return;
        }
        string barType = operatingBarType;

        switch (barType)
        {
            case "ShuttingDown":
                // A client does not apply the shutdown itself. It sends ShutDown to the server,
                // and the server's ObjectAction carries it out.
                if (gc.serverPlayer)
                {
                    ShutDown();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "ShutDown");
                }
                StopInteraction();
                break;
        }
    }

    public void ShutDown()
    {
        if (functional) //make sure you can't do it twice
        {
            functional = false;
            DestroyLightReal();
            gc.audioHandler.Play(this, "SecurityShutdown");
            gc.audioHandler.StopSoundsOnDeath(this);
            // MakeNonFunctional calls back into ShutDown, but functional is already false at this
            // point, so the guard stops the recursion.
            MakeNonFunctional(null);

            // The nine points are the box position plus eight neighbours 10.24 units away along
            // both axes and the diagonals. Points that land in the same chunk add only one ID, so
            // a box deep inside a large chunk may affect just that chunk.
            float myRadius = 10.24f;

            AddAffectedChunk(new Vector2(tr.position.x, tr.position.y));
            AddAffectedChunk(new Vector2(tr.position.x + myRadius, tr.position.y + myRadius));
            AddAffectedChunk(new Vector2(tr.position.x + myRadius, tr.position.y - myRadius));
            AddAffectedChunk(new Vector2(tr.position.x + myRadius, tr.position.y));
            AddAffectedChunk(new Vector2(tr.position.x - myRadius, tr.position.y + myRadius));
            AddAffectedChunk(new Vector2(tr.position.x - myRadius, tr.position.y - myRadius));
            AddAffectedChunk(new Vector2(tr.position.x - myRadius, tr.position.y));
            AddAffectedChunk(new Vector2(tr.position.x, tr.position.y + myRadius));
            AddAffectedChunk(new Vector2(tr.position.x, tr.position.y - myRadius));

            for (int i = 0; i < chunksAffected.Count; i++)
            {
                gc.tileInfo.TurnOffLights(chunksAffected[i], true);

                var objectRealList = gc.objectRealList;
                for (int o = 0; o < objectRealList.Count; o++)
                {
                    ObjectReal thisObjectReal = objectRealList[o];
                    if (thisObjectReal.startingChunk == chunksAffected[i] && thisObjectReal.functional)
                    {
                        if (thisObjectReal.electronic || thisObjectReal.powerBoxShutDown)
                        {
                            // An exception from one object's MakeNonFunctional is swallowed, so
                            // the rest of the chunk still shuts down.
                            try
                            {
                                thisObjectReal.MakeNonFunctional(null);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Gas vents are matched by chunk alone, whether or not they are functional.
                    // Only constantly spewing vents that have not already stopped get TurnOffGas.
                    if (thisObjectReal.objectName == "GasVent" && thisObjectReal.startingChunk == chunksAffected[i])
                    {
                        GasVent thisGasVent = (GasVent)thisObjectReal;
                        if (!thisGasVent.stoppedGas && thisGasVent.constantSpew == true)
                        {
                            thisGasVent.TurnOffGas();
                        }
                    }
                }

                var conveyorBeltList = gc.conveyorBeltList;
                for (int c = 0; c < conveyorBeltList.Count; c++)
                {
                    ConveyorBelt thisConveyorBelt = conveyorBeltList[c];
                    if (thisConveyorBelt.startingChunk == chunksAffected[i] && thisConveyorBelt.functional)
                    {
                        thisConveyorBelt.TurnOff();
                    }
                }
            }
            if (nonQuestObjectMarker != null)
            {
                Destroy(nonQuestObjectMarker);
            }

        }
    }

    public void AddAffectedChunk(Vector2 myPos)
    {
		int myChunkID = gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y)).chunkID;
        // Contains keeps each chunk listed once, so several sample points in the same chunk cost
        // nothing extra.
        if (chunksAffected.Contains(myChunkID) == false && myChunkID != 0) //Don't affect dark chunk
        {
            chunksAffected.Add(myChunkID);

        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // ShutDown runs before the base destroy, so a destroyed box also blacks out its area. The
        // destroying check keeps a second call from repeating either step.
        if (!destroying)
        {
            ShutDown();
            base.DestroyMe(damagerObject);
        }
    }

    public void AnimationSequence()
    {
        // Nothing animates while the box is destroying, inactive, moved from its original spot,
        // waiting for its shadow, or off camera.
        if (destroying || !activeObject || notInOriginalLocation || !spawnedShadow || !onCamera)
        {
            return;
        }
        animationCountdown -= Time.deltaTime;
        if (animationCountdown <= 0)
        {
            // Frame 0 always switches to the second sprite, but frame 1 returns to the first only
            // while the box is functional. A shut-down box therefore settles on PowerBox2 and
            // stays there.
            if (animationFrame == 0)
            {
                ChangeSpriteByID(animateSpriteID2);
                animationFrame = 1;
            }
            else
            {
                if (functional)
                {
                    ChangeSpriteByID(animateSpriteID);
                    animationFrame = 0;
                }
            }
            animationCountdown = 0.2f;
        }
    }

    public override void ObjectUpdate()
    {
        AnimationSequence();
        // A positive timer counts down every frame. When it reaches zero or below, for example
        // 0.01 minus a 0.02 frame, the box is destroyed with savedDamagerObject as the damager.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                DestroyMe(savedDamagerObject);
            }
        }

    }
}

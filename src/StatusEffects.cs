/*
 * Keeps one list of timed status effects and one of traits per agent. Each effect is counted down
 * by its own coroutine, which only runs while the effect is still in the list. Adding or removing
 * an entry also turns the matching agent flags on or off, updates the displays and mirrors the
 * change through agent.objectMult. Health changes all pass through ChangeHealth, and at zero
 * health that leads to Die. Die can divert a mech or a possessor into a delayed transformation run
 * by TransformLater, which is guarded by agent.transforming. A pooled agent is reset with
 * RecycleStart before reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sits on every agent (Agent.statusEffects). Holds the agent's timed status effects and its traits,
/// runs their timers, shows them through the two displays, changes health and leads to death, and
/// runs the special abilities and the transformations they start and end.
/// </summary>
public class StatusEffects : MonoBehaviour
{
	/// <summary>
	/// Fetched in Awake and again in RecycleStart; nearly every method reads game-wide state
	/// through it.
	/// </summary>
	private GameController gc;
	public Agent agent;

	/// <summary>
	/// Holds at most one entry per name, because AddStatusEffect refreshes an existing entry
	/// instead of adding a second. The per-effect coroutines check membership in this list to
	/// decide whether to keep running.
	/// </summary>
	public List<StatusEffect> StatusEffectList = new List<StatusEffect>();
	/// <summary>
	/// Holds at most one entry per name, because AddTrait refuses duplicates. UpdateTrait loops
	/// only while its trait is still in here.
	/// </summary>
	public List<Trait> TraitList = new List<Trait>();

	/// <summary>
	/// Either display may be null; every add and remove checks before using it.
	/// </summary>
	public StatusEffectDisplay myStatusEffectDisplay;
	public StatusEffectDisplay myTraitDisplay;

	public string agentInMech;	//the agent that climbed into a mech, to come back out when it transforms back
	public SaveCharacterData agentInMechCustomCharacterData;
	public string agentBeforeTransform;	//agentName before a werewolf or supercop transformation
	public bool customShapeShifter;
	public IEnumerator destroySoonCoroutine;

	/// <summary>
	/// True for half a second after Resurrect (JustRevived).
	/// </summary>
	public bool justRevived;
	/// <summary>
	/// Set by TempExitBox and cleared by TempExitBoxReturn once the agent has finished interacting.
	/// </summary>
	public bool justTempExitedBox;
	public bool makingJoke;
	/// <summary>
	/// recentlyPossessed and recentlyDepossessed each stay true for one second after Possess or
	/// Depossess.
	/// </summary>
	public bool recentlyPossessed;
	public bool recentlyDepossessed;
	/// <summary>
	/// While true, StartInvisibleLimited does nothing; CantGoInvisible and CanGoInvisible set and
	/// clear it.
	/// </summary>
	public bool cantGoInvisible;
	/// <summary>
	/// The agent last aimed at by PressedSpecialAbility, or the agent itself when nothing was aimed
	/// at. Awake and RevertAllVars reset it to the agent.
	/// </summary>
	public Agent specialAttackAimObject;
	/// <summary>
	/// Grows by the frame time in StatusEffectsUpdate.
	/// </summary>
	public float timeSinceLastShot;

	/// <summary>
	/// Kept so that RestartRespawnAsGhost can stop a pending wait before starting a new one.
	/// </summary>
	public Coroutine respawnAsGhostCoroutine;
	/// <summary>
	/// Set while TransformLater waits and cleared just before it acts. Die checks it so that a
	/// pending depossession is not started twice.
	/// </summary>
	public Coroutine transformCoroutine;
	private float healthBeforePossess;	//the possessor's own health and maximum, back when it leaves the body
	private float healthMaxBeforePossess;

	public const int defaultStatusEffectTime = 15;	//seconds an effect lasts when no time is given
	public const float respawnAsGhostTime = 5f;
	public const float specialAbilityOperateTime = 2f;	//biting, cannibalizing, arresting and enslaving take this long

	// Effects that work against the agent: shown red, blocked by BlockDebuffs, cured by antidotes.
	private static readonly HashSet<string> negativeStatusEffects = new HashSet<string>
	{
		"Acid", "BadHearing", "BadVision", "Confused", "Cyanide", "DecreaseAllStats", "DecreaseStrength",
		"DecreaseEndurance", "DecreaseAccuracy", "DecreaseSpeed", "Dizzy", "DizzyB", "Drunk", "Electrocuted",
		"FeelingUnlucky", "FoodWithdrawal", "Frozen", "HearingBlocked", "Hypnotized", "Paralyzed", "Poisoned",
		"Shrunk", "Slow", "SteroidWithdrawal", "Tranquilized", "Weak", "Withdrawal", "ZombieSpirit", "OnFire",
		"CantInteract", "Haterated", "MindControlled", "Nicotine", "Wet", "Ooze", "InDebt", "InDebt2", "InDebt3",
		"OweCops1", "OweCops2"
	};

	// Effects that last until something removes them: the display shows no time for these.
	private static readonly HashSet<string> endlessStatusEffects = new HashSet<string>
	{
		"InDebt", "InDebt2", "InDebt3", "Revenue", "OweCops1", "OweCops2", "DeliverPackage", "Ghost",
		"InvisiblePermanent", "MindControlled", "MindControlling", "MustPayCops"
	};

	// A debt or a wanted poster stays when the level ends; effects from drugs and hits do not.
	private static readonly HashSet<string> notBetweenLevelsStatusEffects = new HashSet<string>
	{
		"Dizzy", "DizzyB", "Electrocuted", "Frozen", "Paralyzed", "Tranquilized", "Confused", "InvisibleLimited",
		"MindControlled", "MindControlling", "Ghost"
	};

	/// <summary>
	/// Random.Range with int bounds never returns the upper bound, so each of these eight names has
	/// the same chance.
	/// </summary>
	private static readonly string[] badStatusEffects = { "Poisoned", "Slow", "Dizzy", "Confused", "Weak", "BadVision", "HearingBlocked", "Acid" };
	private static readonly string[] drugDealerStatusEffects = { "Fast", "Strength", "Accurate", "Enraged", "RegenerateHealth", "Invincible", "ResistDamageMed" };
	private static readonly string[] dartStatusEffects = { "Poisoned", "Slow", "Dizzy", "Confused", "Tranquilized", "Electrocuted" };

	private void Awake()
	{
		// specialAttackAimObject starts as the agent itself, which PressedSpecialAbility treats as
		// having no target.
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
		specialAttackAimObject = agent;
	}

	private void Start()
	{
		// Runs as a coroutine because a client's agent may have to wait several frames before its
		// stored effects can be read.
		StartCoroutine(RetrieveStatusEffects());
	}

	// A carried-over agent takes back its stored status effects and traits (SessionData), picked as
	// InvDatabase.RetrieveInventory picks its inventory: multiplayer players by playerColor, local
	// players by isPlayer, NPCs from the previous level by npcFromPreviousLevel.
	private IEnumerator RetrieveStatusEffects()
	{
		// On a client, an agent still carrying playerColor 1 waits until either its colour changes
		// or the level loader is both creating multiplayer agents and past the client's first
		// level. Only then are its stored effects read.
		if (!gc.serverPlayer && agent.playerColor == 1)
		{
			while (agent.playerColor == 1 && (!gc.loadLevel.creatingMultPlayerAgent || !gc.loadLevel.passedFirstLevelClient))
			{
				yield return null;
			}
		}
		// Online agents are looked up by their playerColor slot, and only when that slot holds
		// data, either from session data or while this client restores its own player.
		if (gc.multiplayerMode && agent.playerColor != 0 && (gc.sessionData.gotData || (gc.clientRestoringCharacter && agent == gc.playerAgent)) && gc.sessionData.filled[agent.playerColor])
		{
			gc.sessionData.RetrieveStatusEffects(agent.playerColor, agent);
		}
		else if (agent.isPlayer > 0 && gc.sessionData.gotData && agent.localPlayer && (!gc.fourPlayerMode || gc.sessionData.fourPlayerActive[agent.isPlayer - 1]))
		{
			// Local players are looked up by player number, and in four-player mode only when that
			// player's slot is active; this branch passes null rather than the agent.
			gc.sessionData.RetrieveStatusEffects(agent.isPlayer, null);
		}
		else if (agent.npcFromPreviousLevel > 0)
		{
			gc.sessionData.RetrieveStatusEffects(agent.npcFromPreviousLevel, agent);
		}
	}

	private bool SendsOnline()
	{
		// True for online agents that this machine controls: its own local player, or, on the
		// server, any NPC. Dummies never send.
		return gc.multiplayerMode && !agent.isDummy && (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0));
	}

	private NetworkInstanceId FromClientID()
	{
		// On a client, changes to its own player are tagged with the player's network id. The
		// server and NPCs pass Invalid instead. The id is passed on to status text and to
		// objectMult.
		if (!gc.serverPlayer && agent.localPlayer)
		{
			return agent.objectNetID;
		}
		return NetworkInstanceId.Invalid;
	}

	// ---------- queries ----------

	public bool hasTrait(string traitName)
	{
		// A linear scan matching the exact name; the comparison is case sensitive.
		for (int i = 0; i < TraitList.Count; i++)
		{
			if (TraitList[i].traitName == traitName)
			{
				return true;
			}
		}
		return false;
	}

	public bool hasStatusEffect(string statusEffectName)
	{
		for (int i = 0; i < StatusEffectList.Count; i++)
		{
			if (StatusEffectList[i].statusEffectName == statusEffectName)
			{
				return true;
			}
		}
		return false;
	}

	private StatusEffect GetStatusEffect(string statusEffectName)
	{
		// Returns the first entry with this name, which is the only one, since the list holds no
		// duplicates. Returns null when absent.
		for (int i = 0; i < StatusEffectList.Count; i++)
		{
			if (StatusEffectList[i].statusEffectName == statusEffectName)
			{
				return StatusEffectList[i];
			}
		}
		return null;
	}

	public int GetStatusEffectTime(string statusEffectName)
	{
		// An effect the agent lacks reads as 0.
		StatusEffect statusEffect = GetStatusEffect(statusEffectName);
		if (statusEffect == null)
		{
			return 0;
		}
		return statusEffect.curTime;
	}

	public bool isPositiveStatusEffect(string statusEffectName)
	{
		// Any name not in the negative set counts as positive, including names this class knows
		// nothing about.
		return !negativeStatusEffects.Contains(statusEffectName);
	}

	public bool IsAntidoteEffect(string statusEffectName)
	{
		// Uses the same set as isPositiveStatusEffect, so an effect is blocked or cured exactly
		// when it is negative.
		return negativeStatusEffects.Contains(statusEffectName);
	}

	public bool hasSpecialAbility(string abilityName)
	{
		return agent.specialAbility == abilityName;
	}

	// An agent is innocent in the eyes of an enforcer unless it is wanted or is hostile to it.
	public bool IsInnocent(Agent viewer)
	{
		// A wanted status effect or trait decides it alone. The Hateful test applies only when a
		// viewer other than the agent itself is given, so a null viewer sees innocence unless the
		// agent is wanted.
		if (hasStatusEffect("Wanted") || hasTrait("Wanted"))
		{
			return false;
		}
		if (viewer != null && viewer != agent && agent.relationships.GetRel(viewer) == "Hateful")
		{
			return false;
		}
		return true;
	}

	// The special ability item the agent can attack with now, or null when it can't.
	public InvItem CanSpecialAttack(bool pressed)
	{
		// Dead, ghost and knocked-out agents can't use the ability at all.
		InvItem specialItem = agent.inventory.equippedSpecialAbility;
		if (specialItem == null || agent.dead || agent.ghost || agent.KnockedOut())
		{
			return null;
		}
		// A recharging item with a count above 1 blocks a press, but not a hold (pressed false).
		// HeldSpecialAbility relies on this.
		if (pressed && specialItem.invItemCount > 1 && specialItem.rechargingItem)
		{
			return null;
		}
		return specialItem;
	}

	// ---------- status effects ----------

	public void AddStatusEffect(string statusEffectName)
	{
		// Every short overload lands in the six-argument form, with FromClientID as the origin and
		// -1 as the time, which means the default duration.
		AddStatusEffect(statusEffectName, true, null, FromClientID(), false, -1);
	}

	public void AddStatusEffect(string statusEffectName, int specificTime)
	{
		AddStatusEffect(statusEffectName, true, null, FromClientID(), false, specificTime);
	}

	public void AddStatusEffect(string statusEffectName, bool showText)
	{
		AddStatusEffect(statusEffectName, showText, null, FromClientID(), false, -1);
	}

	public void AddStatusEffect(string statusEffectName, bool showText, bool dontPrevent)
	{
		AddStatusEffect(statusEffectName, showText, null, FromClientID(), dontPrevent, -1);
	}

	public void AddStatusEffect(string statusEffectName, Agent causingAgent)
	{
		AddStatusEffect(statusEffectName, true, causingAgent, FromClientID(), false, -1);
	}

	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent)
	{
		AddStatusEffect(statusEffectName, showText, causingAgent, FromClientID(), false, -1);
	}

	// hitByAgent is the one held to blame for the hit (it may differ from the one the effect is credited to).
	public void AddStatusEffect(string statusEffectName, Agent causingAgent, Agent hitByAgent)
	{
		if (hitByAgent != null && hitByAgent != agent)
		{
			agent.SetJustHitByAgent(hitByAgent);
			agent.justHitByAgent2 = hitByAgent;
			agent.lastHitByAgent = hitByAgent;
		}
		AddStatusEffect(statusEffectName, true, causingAgent, FromClientID(), false, -1);
	}

	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
	{
		// The checks run in this order: an empty name, then the agent's own prevention or ghost
		// state, then BlockDebuffs. Passing dontPrevent skips the last two, so a ghost can receive
		// only "Ghost" unless dontPrevent is set.
		if (statusEffectName == null || statusEffectName == "")
		{
			return;
		}
		if (!dontPrevent && (agent.preventStatusEffects || (agent.ghost && statusEffectName != "Ghost")))
		{
			return;
		}
		if (!dontPrevent && hasStatusEffect("BlockDebuffs") && IsAntidoteEffect(statusEffectName))
		{
			// A debuff stopped by BlockDebuffs still shows "NoEffect" text. That name is not in
			// the negative set, so CreateBuffText labels it a buff.
			if (showText)
			{
				CreateBuffText("NoEffect", cameFromClient);
			}
			return;
		}
		int time = specificTime;
		// A positive specificTime is used as given, with no trait scaling. Otherwise the default
		// of 15 is scaled with integer maths: StatusEffectsLonger on a positive effect gives
		// 15*3/2 = 22, and StatusEffectsShorter on a negative effect gives 15/2 = 7.
		if (time <= 0)
		{
			time = defaultStatusEffectTime;
			bool positive = isPositiveStatusEffect(statusEffectName);
			if ((hasTrait("StatusEffectsLonger") || hasTrait("StatusEffectsLonger2")) && positive)
			{
				time = time * 3 / 2;
			}
			else if (hasTrait("StatusEffectsShorter") && !positive)
			{
				time = time / 2;
			}
		}
		StatusEffect statusEffect = GetStatusEffect(statusEffectName);
		if (statusEffect != null)
		{
			// Taking it again starts the time over.
			statusEffect.curTime = Mathf.Max(statusEffect.curTime, time);
			// A refresh never shortens the effect. With 10 seconds left and a new time of 15 the
			// effect gets 15; with 20 left it keeps 20. startTime is then reset to whatever
			// remains.
			statusEffect.startTime = statusEffect.curTime;
			// A refresh with no causing agent keeps the earlier one, so damage over time is still
			// credited to the first cause.
			if (causingAgent != null)
			{
				statusEffect.causingAgent = causingAgent;
			}
		}
		else
		{
			// The flags for a new entry come from the name sets above. dontRemoveOnDeath matches
			// by Contains, so InDebt2, InDebt3, OweCops1 and OweCops2 are covered as well.
			// Electrocuted is the only effect that ends on knockout.
			statusEffect = new StatusEffect();
			statusEffect.statusEffectName = statusEffectName;
			statusEffect.curTime = time;
			statusEffect.prevTime = time;
			statusEffect.startTime = time;
			statusEffect.infiniteTime = endlessStatusEffects.Contains(statusEffectName);
			statusEffect.keepBetweenLevels = !notBetweenLevelsStatusEffects.Contains(statusEffectName);
			statusEffect.dontRemoveOnDeath = statusEffectName == "Ghost" || statusEffectName.Contains("InDebt") || statusEffectName.Contains("OweCops") || statusEffectName == "Revenue";
			statusEffect.removeOnKnockout = statusEffectName == "Electrocuted";
			statusEffect.causingAgent = causingAgent;
			// The entry must be in the list before its coroutine starts, because
			// UpdateStatusEffect loops only while the effect is listed.
			StatusEffectList.Add(statusEffect);
			SetStatusEffectOnAgent(statusEffectName, true);
			// The handle is stored so that RemoveStatusEffectReal can stop this coroutine.
			statusEffect.effectCoroutine = StartCoroutine(UpdateStatusEffect(statusEffect, false));
			if (myStatusEffectDisplay != null)
			{
				myStatusEffectDisplay.AddDisplayPiece(statusEffect, null);
			}
			if (agent.isPlayer != 0 && agent.localPlayer && agent.inventory.buffDisplay != null)
			{
				agent.inventory.buffDisplay.AddStatusEffect();
			}
		}
		// These agent fields and the text below are set on a refresh as well as on a first add.
		agent.recentlyAddedStatusEffect = true;
		agent.previousStatusEffectChange = statusEffectName;
		if (showText)
		{
			CreateBuffText(statusEffectName, cameFromClient);
		}
		// The same arguments are passed to objectMult on every call, refreshes included.
		agent.objectMult.AddStatusEffect(statusEffectName, showText, causingAgent, cameFromClient, dontPrevent, specificTime);
	}

	public IEnumerator AddStatusEffectDelayed(string statusEffectName, Agent causingAgent)
	{
		// The caller has to run this with StartCoroutine. The effect is skipped if the agent died
		// during the one-second wait.
		yield return new WaitForSeconds(1f);
		if (!agent.dead)
		{
			AddStatusEffect(statusEffectName, true, causingAgent);
		}
	}

	// An effect that hit the agent from outside (a bullet, water, a dart): hitByAgent is blamed for it.
	public void AddStatusEffectSpecial(string statusEffectName, Agent causingAgent, Agent hitByAgent, bool showText)
	{
		// The hit is blamed on hitByAgent before the effect is added. The effect is credited to
		// causingAgent, or to hitByAgent when there is no causing agent, so poison from a dart
		// counts against the thrower.
		if (statusEffectName == null || statusEffectName == "")
		{
			return;
		}
		if (hitByAgent != null && hitByAgent != agent)
		{
			agent.SetJustHitByAgent(hitByAgent);
			agent.justHitByAgent2 = hitByAgent;
			agent.lastHitByAgent = hitByAgent;
		}
		Agent credited = causingAgent;
		if (credited == null)
		{
			credited = hitByAgent;
		}
		AddStatusEffect(statusEffectName, showText, credited, FromClientID(), false, -1);
	}

	// Counts an effect down once a second until it runs out; restarting (new level) sets the agent up again.
	public IEnumerator UpdateStatusEffect(StatusEffect statusEffect, bool restarting)
	{
		// With restarting set, the effect is put back in the list if needed and its agent flags
		// are turned on again. The loop then runs as for a fresh effect.
		if (restarting && !StatusEffectList.Contains(statusEffect))
		{
			StatusEffectList.Add(statusEffect);
		}
		if (restarting)
		{
			// Started from outside (a new level): this coroutine is not the one stored on the effect.
			statusEffect.effectCoroutine = null;
			// Because the stored handle stays null, RemoveStatusEffectReal can't stop this
			// coroutine. It ends itself at its next membership check.
			SetStatusEffectOnAgent(statusEffect.statusEffectName, true);
		}
		while (StatusEffectList.Contains(statusEffect))
		{
			yield return new WaitForSeconds(1f);
			// The effect may have been removed during the one-second wait.
			if (!StatusEffectList.Contains(statusEffect))
			{
				yield break;
			}
			// Seconds spent loading or teleporting don't count down. The first decrement comes one
			// second after the add, so a 15-second effect reaches 0 about 15 seconds later.
			if (gc.loadComplete && !agent.teleporting)
			{
				// prevTime keeps the value from before this tick.
				statusEffect.prevTime = statusEffect.curTime;
				if (!statusEffect.infiniteTime)
				{
					statusEffect.curTime--;
				}
				// Endless effects never count down but still get their per-second action.
				TickStatusEffect(statusEffect);
				if (!statusEffect.infiniteTime && statusEffect.curTime <= 0)
				{
					// The handle is cleared first so that RemoveStatusEffectReal does not try to
					// stop this coroutine, which ends with the yield break right after.
					statusEffect.effectCoroutine = null;
					RemoveStatusEffect(statusEffect.statusEffectName, true, FromClientID());
					yield break;
				}
			}
		}
	}

	// What an effect does each second.
	private void TickStatusEffect(StatusEffect statusEffect)
	{
		// Skipped for dead agents and for copies of the agent that are neither on the server nor
		// the local player.
		if (agent.dead || (!gc.serverPlayer && !agent.localPlayer))
		{
			return;
		}
		switch (statusEffect.statusEffectName)
		{
			case "Poisoned":
			case "Acid":
			case "Cyanide":
				// The damage is blamed on the causing agent each second. If it kills, Die passes
				// justHitByAgent2 on to KilledBy, so a poison kill is credited to whoever poisoned
				// the agent.
				if (statusEffect.causingAgent != null && statusEffect.causingAgent != agent)
				{
					agent.SetJustHitByAgent(statusEffect.causingAgent);
					agent.justHitByAgent2 = statusEffect.causingAgent;
				}
				// One point a second: a default 15-second poison takes 15 health unless Invincible
				// blocks the losses.
				ChangeHealth(-1f);
				break;
			case "RegenerateHealth":
				// Healing stops at full health; ChangeHealth's clamp keeps it from going over.
				if (agent.health < agent.healthMax)
				{
					ChangeHealth(1f);
				}
				break;
		}
	}

	// The agent's own flags that an effect turns on and off.
	private void SetStatusEffectOnAgent(string statusEffectName, bool isOn)
	{
		// Called with true on add and restart and with false on removal. Names not listed here
		// change no agent flag.
		switch (statusEffectName)
		{
			case "Invisible":
			case "InvisiblePermanent":
			case "InvisibleLimited":
				// On removal the effect is already out of the list, so the agent becomes visible
				// only when none of the three invisibility effects is left.
				if (isOn || (!hasStatusEffect("Invisible") && !hasStatusEffect("InvisiblePermanent") && !hasStatusEffect("InvisibleLimited")))
				{
					agent.SetInvisible(isOn);
				}
				break;
			case "Shrunk":
				agent.shrunk = isOn;
				break;
			case "Frozen":
				agent.frozen = isOn;
				break;
			case "Electrocuted":
				agent.electrocuted = isOn;
				break;
			case "Confused":
				agent.confused = isOn;
				break;
			case "Dizzy":
			case "DizzyB":
				agent.dizzy = isOn;
				break;
			case "Enraged":
				agent.enraged = isOn;
				break;
			case "FeelingLucky":
				agent.feelingLucky = isOn;
				break;
			case "FeelingUnlucky":
				agent.feelingUnlucky = isOn;
				break;
			case "AboveTheLaw":
				agent.aboveTheLaw = isOn;
				break;
			case "Giant":
				// Only the on case does anything; nothing here turns the wall detector off again.
				if (isOn)
				{
					BecomeGiantLight();
				}
				break;
		}
	}

	public void RemoveStatusEffect(string statusEffectName)
	{
		RemoveStatusEffect(statusEffectName, true, FromClientID());
	}

	public void RemoveStatusEffect(string statusEffectName, bool showText)
	{
		RemoveStatusEffect(statusEffectName, showText, FromClientID());
	}

	public void RemoveStatusEffect(string statusEffectName, bool showText, bool doOnline)
	{
		// With doOnline false the removal carries no client id and is not mirrored. The bulk
		// removals below use this form.
		NetworkInstanceId cameFromClient = NetworkInstanceId.Invalid;
		if (doOnline)
		{
			cameFromClient = FromClientID();
		}
		RemoveStatusEffectReal(statusEffectName, showText, cameFromClient, doOnline);
	}

	public void RemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		// This form always mirrors the removal.
		RemoveStatusEffectReal(statusEffectName, showText, cameFromClient, true);
	}

	private void RemoveStatusEffectReal(string statusEffectName, bool showText, NetworkInstanceId cameFromClient, bool doOnline)
	{
		// A name the agent lacks is ignored. Otherwise the entry leaves the list first, so a
		// running tick coroutine sees it gone, and then the coroutine, the agent flags and the
		// displays are undone.
		StatusEffect statusEffect = GetStatusEffect(statusEffectName);
		if (statusEffect == null)
		{
			return;
		}
		StatusEffectList.Remove(statusEffect);
		if (statusEffect.effectCoroutine != null)
		{
			StopCoroutine(statusEffect.effectCoroutine);
			statusEffect.effectCoroutine = null;
		}
		SetStatusEffectOnAgent(statusEffectName, false);
		if (myStatusEffectDisplay != null)
		{
			myStatusEffectDisplay.RemoveDisplayPiece(statusEffect, null);
		}
		if (agent.isPlayer != 0 && agent.localPlayer && agent.inventory.buffDisplay != null)
		{
			agent.inventory.buffDisplay.RemoveStatusEffect();
		}
		agent.previousStatusEffectChange = statusEffectName;
		// Dead agents show no "Canceled" text.
		if (showText && !agent.dead)
		{
			gc.spawnerMain.SpawnStatusText(agent, "Canceled", statusEffectName, "StatusEffect", cameFromClient);
		}
		if (doOnline)
		{
			agent.objectMult.RemoveStatusEffect(statusEffectName, showText, cameFromClient);
		}
	}

	public void RemoveAllStatusEffects()
	{
		RemoveAllStatusEffects(true);
	}

	public void RemoveAllStatusEffects(bool showText)
	{
		// The loop runs from the end, and the bounds check covers the list shrinking by more than
		// one entry during a removal.
		for (int i = StatusEffectList.Count - 1; i >= 0; i--)
		{
			if (i < StatusEffectList.Count)
			{
				RemoveStatusEffect(StatusEffectList[i].statusEffectName, showText, false);
			}
		}
	}

	// On death only the effects that go on after death stay.
	private void RemoveStatusEffectsOnDeath()
	{
		// Ghost, the debts and Revenue survive death because they are the only names with
		// dontRemoveOnDeath set.
		for (int i = StatusEffectList.Count - 1; i >= 0; i--)
		{
			if (i < StatusEffectList.Count && !StatusEffectList[i].dontRemoveOnDeath)
			{
				RemoveStatusEffect(StatusEffectList[i].statusEffectName, false, false);
			}
		}
	}

	public void RemoveAllStatusEffectsNotBetweenLevels()
	{
		// Only the names in notBetweenLevelsStatusEffects are dropped; the rest carry into the
		// next level.
		for (int i = StatusEffectList.Count - 1; i >= 0; i--)
		{
			if (i < StatusEffectList.Count && !StatusEffectList[i].keepBetweenLevels)
			{
				RemoveStatusEffect(StatusEffectList[i].statusEffectName, false, false);
			}
		}
	}

	public string ChooseRandomBadStatusEffect()
	{
		return badStatusEffects[Random.Range(0, badStatusEffects.Length)];
	}

	public string ChooseRandomDrugDealerStatusEffect()
	{
		return drugDealerStatusEffects[Random.Range(0, drugDealerStatusEffects.Length)];
	}

	public void GiveRandomDartStatusEffect()
	{
		// Picks one of the six dart effects with equal chance and always shows its text. The
		// agent's prevention and BlockDebuffs still apply.
		AddStatusEffect(dartStatusEffects[Random.Range(0, dartStatusEffects.Length)], true);
	}

	// Nice smelling starts its time over when used again.
	public void ApplyNiceSmelling()
	{
		// Does nothing when the agent lacks the effect; it never adds it. Otherwise the time goes
		// back up to at least its full length.
		StatusEffect statusEffect = GetStatusEffect("NiceSmelling");
		if (statusEffect != null)
		{
			statusEffect.prevTime = statusEffect.curTime;
			statusEffect.curTime = Mathf.Max(statusEffect.curTime, statusEffect.startTime);
		}
	}

	public void IdentifySyringe(string statusEffectName)
	{
		// gc.syringesIdentified is shared by the whole game, so each name is learned only once.
		// Only a local player sees the text.
		if (statusEffectName == null || statusEffectName == "" || gc.syringesIdentified.Contains(statusEffectName))
		{
			return;
		}
		gc.syringesIdentified.Add(statusEffectName);
		if (agent.localPlayer)
		{
			gc.spawnerMain.SpawnStatusText(agent, "ItemPickUpSyringe", statusEffectName, "StatusEffect");
		}
	}

	public void CreateBuffText(string buffName, NetworkInstanceId cameFromClient)
	{
		// Names outside the negative set, such as "NoEffect" and "Recharged", are shown as buffs.
		string textType = "Buff";
		if (!isPositiveStatusEffect(buffName))
		{
			textType = "Debuff";
		}
		gc.spawnerMain.SpawnStatusText(agent, textType, buffName, "StatusEffect", cameFromClient);
	}

	// Run every frame for every agent by the Updater.
	public void StatusEffectsUpdate()
	{
		// Called every frame. While the agent is dead or knocked out, every effect flagged
		// removeOnKnockout (Electrocuted) is removed without text.
		timeSinceLastShot += Time.deltaTime;
		// Effects marked removeOnKnockout end as soon as the agent goes down.
		if (StatusEffectList.Count > 0 && (agent.dead || agent.KnockedOut()))
		{
			for (int i = StatusEffectList.Count - 1; i >= 0; i--)
			{
				if (i < StatusEffectList.Count && StatusEffectList[i].removeOnKnockout)
				{
					RemoveStatusEffect(StatusEffectList[i].statusEffectName, false);
				}
			}
		}
	}

	// ---------- traits ----------

	// isStarting: part of the character from the start, so not listed as gained in the game.
	// actuallyGive: the trait acts on the agent even when the agent already has it (a new body or level).
	public void AddTrait(string traitName, bool isStarting = false, bool actuallyGive = false)
	{
		// An empty name is ignored.
		if (traitName == null || traitName == "")
		{
			return;
		}
		// A repeated trait is not added again. actuallyGive only reapplies the trait's agent
		// flags.
		if (hasTrait(traitName))
		{
			if (actuallyGive)
			{
				SetTraitOnAgent(traitName, true);
			}
			return;
		}
		Trait trait = new Trait();
		trait.traitName = traitName;
		// Traits given before loading completes count as starting traits and are left off the
		// trait display.
		trait.addedInGame = !isStarting && gc.loadComplete;
		// Prefix matching covers both RegenerateHealth and RegenerateHealthWhenLow, so both get an
		// update coroutine.
		trait.requiresUpdates = traitName.StartsWith("RegenerateHealth");
		TraitList.Add(trait);
		SetTraitOnAgent(traitName, true);
		if (trait.requiresUpdates)
		{
			StartCoroutine(UpdateTrait(trait));
		}
		if (myTraitDisplay != null && trait.addedInGame)
		{
			myTraitDisplay.AddDisplayPiece(null, trait);
		}
		// Every new trait is mirrored, starting traits included.
		agent.objectMult.AddTrait(traitName);
	}

	// The agent's own flags that a trait turns on and off.
	private void SetTraitOnAgent(string traitName, bool isOn)
	{
		// Traits not listed here set no agent flag. Naked switches both the shirt and the pants on
		// the hitbox.
		switch (traitName)
		{
			case "Zombify":
				agent.zombified = isOn;
				break;
			case "Diminutive":
				agent.diminutive = isOn;
				break;
			case "Electronic":
				agent.electronic = isOn;
				break;
			case "Naked":
				agent.agentHitboxScript.SetShirtless(isOn);
				agent.agentHitboxScript.SetPantsless(isOn);
				break;
		}
	}

	// Traits that change with the game: they act once a second for as long as the agent has them.
	public IEnumerator UpdateTrait(Trait trait)
	{
		// The loop uses continue rather than break, so a paused second (dead, loading, or a remote
		// copy) is skipped and membership is checked again.
		while (TraitList.Contains(trait))
		{
			yield return new WaitForSeconds(1f);
			if (!TraitList.Contains(trait) || agent.dead || !gc.loadComplete || (!gc.serverPlayer && !agent.localPlayer))
			{
				continue;
			}
			// The exact name heals whenever health is below full. The WhenLow variants heal only
			// below a third of the maximum: with healthMax 30, they heal only while health is
			// under 10.
			if (trait.traitName == "RegenerateHealth" && agent.health < agent.healthMax)
			{
				ChangeHealth(1f);
			}
			else if (trait.traitName.StartsWith("RegenerateHealthWhenLow") && agent.health < agent.healthMax / 3f)
			{
				ChangeHealth(1f);
			}
		}
	}

	public void RemoveTrait(string traitName)
	{
		// Only the first match is removed, which is the only one, since AddTrait refuses
		// duplicates. An UpdateTrait coroutine for it ends at its next membership check.
		for (int i = 0; i < TraitList.Count; i++)
		{
			Trait trait = TraitList[i];
			if (trait.traitName == traitName)
			{
				TraitList.RemoveAt(i);
				SetTraitOnAgent(traitName, false);
				if (myTraitDisplay != null)
				{
					myTraitDisplay.RemoveDisplayPiece(null, trait);
				}
				agent.objectMult.RemoveTrait(traitName);
				return;
			}
		}
	}

	public void RemoveAllTraits()
	{
		// Each pass removes the last trait by name, so the list shrinks by one until it is empty.
		while (TraitList.Count > 0)
		{
			RemoveTrait(TraitList[TraitList.Count - 1].traitName);
		}
	}

	// ---------- health and death ----------

	public void ChangeHealth(float healthNum)
	{
		// Both short forms carry no damager name and no final health, so the server adds healthNum
		// rather than taking over a client's value.
		ChangeHealth(healthNum, null, FromClientID(), 0f, "", 0);
	}

	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject)
	{
		ChangeHealth(healthNum, damagerObject, FromClientID(), 0f, "", 0);
	}

	// finalHealthNum is the health a client arrived at; the server takes it over for that client's agent.
	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient, float finalHealthNum, string damagerObjectName, byte extraVar)
	{
		// Ghosts and the dead take no change. Invincible blocks only losses; healing still goes
		// through.
		if (agent.ghost || agent.dead)
		{
			return;
		}
		if (healthNum < 0f && hasStatusEffect("Invincible"))
		{
			return;
		}
		float previousHealth = agent.health;
		// When the server gets a change from a client for that client's own player, it sets health
		// to the client's finalHealthNum instead of adding healthNum, so both ends agree. Every
		// other case adds and clamps to 0..healthMax.
		if (gc.serverPlayer && cameFromClient != NetworkInstanceId.Invalid && !agent.localPlayer && agent.isPlayer != 0)
		{
			agent.health = Mathf.Clamp(finalHealthNum, 0f, agent.healthMax);
		}
		else
		{
			agent.health = Mathf.Clamp(agent.health + healthNum, 0f, agent.healthMax);
		}
		if (healthNum < 0f)
		{
			string textType = "NPCHealthDown";
			if (agent.isPlayer != 0)
			{
				textType = "PlayerHealthDown";
			}
			// The text shows the health actually lost: at 10 health a hit of -15 clamps to 0 and
			// shows 10.
			gc.spawnerMain.SpawnStatusText(agent, textType, ((int)(previousHealth - agent.health)).ToString(), "", cameFromClient);
		}
		else if (healthNum > 0f && agent.health > previousHealth)
		{
			gc.spawnerMain.SpawnStatusText(agent, "HealthUp", "+" + (int)(agent.health - previousHealth), "", cameFromClient);
		}
		if (agent.agentHealthBar != null)
		{
			agent.agentHealthBar.ChangeHealth();
		}
		// The resulting health is passed on along with the change.
		agent.objectMult.ChangeHealth(healthNum, damagerObject, cameFromClient, agent.health);
		// Only the server, the local player's machine, or an offline game runs Die. Other copies
		// leave health at 0 without dying here.
		if (agent.health <= 0f && !agent.dead && (gc.serverPlayer || agent.localPlayer || !gc.multiplayerMode))
		{
			Die(damagerObjectName);
		}
	}

	private void Die(string damagerObjectName)
	{
		// A destroyed mech lets its pilot out, and a possessed body throws its possessor out, instead of dying.
		if (agent.agentName == "MechFilled")
		{
			// The mech reverts in place of dying. MechTransformBack then leaves the pilot with at
			// least half of its maximum health.
			MechTransformBackStart(true);
			return;
		}
		if (agent.possessing)
		{
			// If a depossession is already pending, nothing more happens. The possessor is not
			// marked dead; Depossess later gives it back at least 1 health.
			if (transformCoroutine == null)
			{
				DepossessStart(null, true);
			}
			return;
		}
		bool resurrect = hasStatusEffect("Resurrection");
		// The first cause recorded wins: Arrest sets "Arrested" before dropping health, and the
		// damager name does not overwrite it.
		if (damagerObjectName != null && damagerObjectName != "" && string.IsNullOrEmpty(agent.deathMethod))
		{
			agent.deathMethod = damagerObjectName;
		}
		if (resurrect)
		{
			// Resurrection is used up here, before RemoveStatusEffectsOnDeath, and sets
			// agent.resurrect for ResurrectAfterDeath.
			agent.resurrect = true;
			RemoveStatusEffect("Resurrection", false);
		}
		gc.audioHandler.Play(agent, "AgentDie");
		if (agent.isPlayer != 0)
		{
			gc.audioHandler.Play(agent, "PlayerDeath");
		}
		// Once dead is set, any later ChangeHealth call on this agent returns at once, including
		// damage from the steps below.
		agent.dead = true;
		agent.justDied = true;
		agent.justDied2 = true;
		// justDied clears on the next frame, and justDied2 clears half a second after that.
		StartCoroutine(JustDiedChange());
		StartCoroutine(EndJustHitByAgent());
		agent.bulletsCanPass = true;
		agent.gun.HideGun();
		agent.agentItemColliderTr.gameObject.SetActive(false);
		agent.UnTrip();
		agent.UnJump();
		StopInteractionsDead();
		FreeSlavesOnDeath();
		if (agent.agentName == "WerewolfB")
		{
			// Passing true keeps the werewolf's stats when it reverts, since WerewolfTransformBack
			// skips SetupAgentStats for a dead agent.
			WerewolfTransformBackStart(true);
		}
		RemoveStatusEffectsOnDeath();
		// A resurrecting agent neither credits a killer nor sets off a slave helmet;
		// ResurrectAfterDeath revives it after 2 seconds.
		if (!resurrect)
		{
			ExplodeAfterDeathChecks();
			KilledBy(agent.justHitByAgent2);
		}
		else
		{
			StartCoroutine(ResurrectAfterDeath());
		}
		agent.objectMult.SetupDeath(false, false, resurrect);
		// An online local player that stays dead comes back as a ghost after respawnAsGhostTime (5
		// seconds).
		if (gc.multiplayerMode && agent.isPlayer != 0 && !resurrect && agent.localPlayer)
		{
			RestartRespawnAsGhost();
		}
		// Outside online play the last player down ends the game, as the online AllDead does.
		if (!gc.multiplayerMode && agent.isPlayer != 0 && !resurrect && gc.playerAgentList.TrueForAll(playerAgent => (playerAgent.dead && !playerAgent.fakeDead) || playerAgent.ghost))
		{
			// Every player is either dead (not fake-dead) or a ghost. Time stops for all of them
			// and the death notification runs.
			foreach (Agent playerAgent in gc.playerAgentList)
			{
				playerAgent.stopTime = true;
			}
			StartCoroutine(gc.mainGUI.questNotification.Dead());
		}
	}

	// The last to hit the agent killed it: a player killer counts the kill and earns its points, fewer for an
	// innocent (as an enforcer sees one) and more for a rival (one of the two has a trait that hates the other's
	// kind). The server spills a dead NPC's spillable items at its body, as a broken container spills its own.
	private void KilledBy(Agent killer)
	{
		// killedByAgent is recorded even when there is no killer or the agent killed itself.
		agent.killedByAgent = killer;
		if (killer != null && killer != agent && killer.isPlayer != 0)
		{
			// Innocence is judged from the killer's point of view. The points name is chosen in
			// order: KillPointsRival when RelForRescueQuestOkay fails, then KillPointsInnocent,
			// then KillPoints.
			bool innocent = IsInnocent(killer);
			gc.stats.AddToStat(killer, "Killed", 1);
			if (innocent)
			{
				gc.stats.AddToStat(killer, "InnocentsKilled", 1);
			}
			agent.relationships.AddToKillStat(killer);
			killer.skillPoints.AddPoints(!killer.relationships.RelForRescueQuestOkay(agent) ? "KillPointsRival" : innocent ? "KillPointsInnocent" : "KillPoints");
		}
		// Only the server spills, and only for NPCs. Each spilled item can be picked up and
		// records the dead agent as its source. The inventory is emptied afterwards, so nothing is
		// spilled twice.
		if (gc.serverPlayer && agent.isPlayer == 0)
		{
			foreach (InvItem invItem in agent.inventory.InvItemList)
			{
				if (invItem.invItemName != null && invItem.doSpill)
				{
					Item item = gc.spawnerMain.SpillItem(agent.tr.position, invItem);
					item.SetCantPickUp(false);
					item.source = agent;
				}
			}
			agent.inventory.DestroyAllItems();
		}
	}

	private IEnumerator ResurrectAfterDeath()
	{
		yield return new WaitForSeconds(2f);
		// Skipped if the agent was revived some other way, or the resurrect flag was cleared,
		// during the 2 seconds.
		if (agent.dead && agent.resurrect)
		{
			Resurrect();
		}
	}

	public IEnumerator JustDiedChange()
	{
		yield return null;
		agent.justDied = false;
		yield return new WaitForSeconds(0.5f);
		agent.justDied2 = false;
	}

	public IEnumerator EndJustHitByAgent()
	{
		yield return new WaitForSeconds(0.5f);
		agent.SetJustHitByAgent(null);
		agent.justHitByAgent2 = null;
	}

	public void StopInteractionsDead()
	{
		// Ends any biting, cannibalizing or arresting, jokes, hoisting, boxes and hiding, so the
		// other agents involved are let go.
		if (agent.bitingAgent != null)
		{
			StopBiting(agent.bitingAgent);
		}
		if (agent.cannibalizingTarget != null)
		{
			StopCannibalizing(agent.cannibalizingTarget, false);
		}
		if (agent.arrestingAgent != null)
		{
			agent.arrestingAgent.SetGettingArrestedByAgent(null);
			agent.SetArrestingAgent(null);
		}
		makingJoke = false;
		if (agent.hoistingObject != null)
		{
			agent.hoistingObject = null;
			agent.isHoisting = false;
		}
		if (agent.underBox)
		{
			ExitBox(false);
		}
		BecomeNotHidden();
	}

	// A dead slave owner's slaves go free.
	public void FreeSlavesOnDeath()
	{
		// The loop runs from the end. Each slave drops this owner and remembers it once among its
		// former owners; this agent's own list is cleared only after the loop.
		for (int i = agent.slavesOwned.Count - 1; i >= 0; i--)
		{
			Agent slave = agent.slavesOwned[i];
			slave.slaveOwners.Remove(agent);
			if (!slave.formerSlaveOwners.Contains(agent))
			{
				slave.formerSlaveOwners.Add(agent);
			}
		}
		agent.slavesOwned.Clear();
	}

	// A slave whose helmet is tied to an owner blows up with it when the slave dies.
	public void ExplodeAfterDeathChecks()
	{
		// Only the server or an offline game decides this. The explosion is "Big" if any owner has
		// BiggerSlaveHelmetExplosions, and the body is then gibbed.
		if (!gc.serverPlayer && gc.multiplayerMode)
		{
			return;
		}
		if (agent.inventory.HasItem("SlaveHelmet") && agent.slaveOwners.Count > 0)
		{
			string explosionType = "Normal";
			for (int i = 0; i < agent.slaveOwners.Count; i++)
			{
				if (agent.slaveOwners[i].statusEffects.hasTrait("BiggerSlaveHelmetExplosions"))
				{
					explosionType = "Big";
				}
			}
			gc.spawnerMain.SpawnExplosion(agent, agent.tr.position, explosionType);
			NormalGib();
		}
	}

	public void NormalGib()
	{
		GibReal(0);
	}

	public void IceGib()
	{
		GibReal(1);
	}

	public void GhostGib()
	{
		GibReal(2);
	}

	private void GibReal(int gibType)
	{
		// An agent gibs only once. Resurrect and RespawnAsGhost clear gibbed again. gibType 1 asks
		// for ice wreckage, and 2 plays the ghost sound.
		if (agent.gibbed)
		{
			return;
		}
		agent.gibbed = true;
		gc.spawnerMain.SpawnWreckagePileGibs(agent.tr.position, gibType == 1);
		if (gibType == 2)
		{
			gc.audioHandler.Play(agent, "GhostGib");
		}
		else
		{
			gc.audioHandler.Play(agent, "Gib");
		}
		Disappear();
	}

	public void Resurrect()
	{
		Resurrect(false);
	}

	public void Resurrect(bool wasKnockedOut)
	{
		// A knocked-out agent that is not dead can still be passed in with wasKnockedOut.
		if (!agent.dead && !wasKnockedOut)
		{
			return;
		}
		agent.dead = false;
		agent.diedOnClient = false;
		agent.resurrect = false;
		agent.gibbed = false;
		agent.bodyVanished = false;
		agent.knockedOut = false;
		agent.knockedOutLocal = false;
		agent.knockedOutTime = 0f;
		agent.deadTime = 0f;
		agent.bulletsCanPass = false;
		agent.meleeCanPass = false;
		agent.gun.enabled = true;
		agent.melee.enabled = true;
		// Health is chosen in order: health from before a knockout, then full health if
		// fullHealthAfterResurrect is set, otherwise half the maximum rounded with Mathf.Round,
		// and at least 1. With healthMax 25, Round(12.5) gives 12; with healthMax 1, Round(0.5)
		// gives 0 and the minimum makes it 1.
		if (wasKnockedOut && agent.healthBeforeKnockout > 0f)
		{
			agent.health = agent.healthBeforeKnockout;
		}
		else if (agent.fullHealthAfterResurrect)
		{
			agent.health = agent.healthMax;
		}
		else
		{
			agent.health = Mathf.Max(1f, Mathf.Round(agent.healthMax / 2f));
		}
		if (agent.agentHealthBar != null)
		{
			agent.agentHealthBar.ChangeHealth();
		}
		agent.EnableHitboxes(true);
		agent.EnableColliderIfPossible();
		gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
		gc.audioHandler.Play(agent, "AgentRevive");
		StartCoroutine(JustRevived());
		// Getting up from a knockout is not mirrored; a revival from death is.
		if (!wasKnockedOut)
		{
			agent.objectMult.Resurrect();
		}
	}

	private IEnumerator JustRevived()
	{
		justRevived = true;
		yield return new WaitForSeconds(0.5f);
		justRevived = false;
	}

	public void RestartRespawnAsGhost()
	{
		// The pending wait is stopped first, so only one countdown is ever pending.
		StopRespawnAsGhost();
		respawnAsGhostCoroutine = StartCoroutine(RespawnAsGhostWait());
	}

	public void StopRespawnAsGhost()
	{
		if (respawnAsGhostCoroutine != null)
		{
			StopCoroutine(respawnAsGhostCoroutine);
			respawnAsGhostCoroutine = null;
		}
	}

	private IEnumerator RespawnAsGhostWait()
	{
		yield return new WaitForSeconds(respawnAsGhostTime);
		respawnAsGhostCoroutine = null;
		// Skipped if the agent was revived, is waiting to be resurrected, or finished the level
		// during the wait.
		if (agent.dead && !agent.resurrect && !agent.finishedLevel)
		{
			RespawnAsGhost(true, true);
		}
	}

	// The dead player comes back as a ghost: no body, no health, can't be hit.
	public void RespawnAsGhost(bool showEffects, bool doOnline)
	{
		// ghost is set before the effects change. AddStatusEffect then lets only "Ghost" through,
		// and RemoveAllStatusEffects has already cleared every effect, debts included.
		agent.dead = false;
		agent.bodyVanished = false;
		agent.bulletsCanPass = true;
		agent.meleeCanPass = true;
		agent.knockedOut = false;
		agent.knockedOutLocal = false;
		agent.gibbed = false;
		agent.burnt = false;
		agent.ghost = true;
		agent.disappeared = false;
		agent.SetOverHole(false);
		agent.fellInHole = false;
		agent.fellInHoleWhileDead = false;
		RemoveAllStatusEffects(false);
		AddStatusEffect("Ghost", false);
		// A ghost keeps 0 health; ChangeHealth ignores ghosts, so its health stays at 0.
		agent.health = 0f;
		agent.interactingAgent = null;
		agent.objectSprite.agentColorDirty = true;
		agent.EnableHitboxes(true);
		agent.EnableColliderIfPossible();
		agent.go.layer = 17;
		agent.inventory.equippedWeapon = agent.inventory.fist;
		if (showEffects)
		{
			gc.audioHandler.Play(agent, "Spawn");
			agent.SpawnParticleEffect("Spawn", agent.tr.position);
		}
		if (doOnline)
		{
			agent.objectMult.RespawnAsGhost();
		}
	}

	public void ReturnFromGhost(int myHealth)
	{
		// Does nothing for an agent that is not a ghost.
		if (!agent.ghost)
		{
			return;
		}
		agent.ghost = false;
		agent.bulletsCanPass = false;
		agent.meleeCanPass = false;
		RemoveStatusEffect("Ghost", false);
		// The given health is kept within 1..healthMax: 0 becomes 1, and anything above the
		// maximum becomes the maximum.
		agent.health = Mathf.Clamp(myHealth, 1, (int)agent.healthMax);
		if (agent.agentHealthBar != null)
		{
			agent.agentHealthBar.ChangeHealth();
		}
		agent.objectSprite.agentColorDirty = true;
		agent.go.layer = 20;
		gc.audioHandler.Play(agent, "AgentRevive");
		// Only the local player mirrors the return.
		if (agent.localPlayer)
		{
			agent.objectMult.ReturnFromGhost(myHealth);
		}
	}

	// ---------- appearing and disappearing ----------

	public void Disappear()
	{
		Disappear(false, false);
	}

	public void Disappear(bool notDead)
	{
		Disappear(notDead, false);
	}

	// notDead: the agent leaves but doesn't count as dead. localOnly: the caller tells the others itself.
	public void Disappear(bool notDead, bool localOnly)
	{
		// A second call does nothing, so hitboxes and renderers are switched off only once.
		if (agent.disappeared)
		{
			return;
		}
		agent.disappeared = true;
		// With notDead set the body is not marked as vanished, as for Vanish or an emptied mech.
		if (!notDead)
		{
			agent.bodyVanished = true;
		}
		agent.bulletsCanPass = true;
		agent.meleeCanPass = true;
		agent.EnableHitboxes(false);
		agent.EnableMouseboxes(false);
		agent.objectSprite.SetRenderer("Off");
		agent.agentSpriteTransform.gameObject.SetActive(false);
		if (agent.lightReal != null)
		{
			agent.lightReal.gameObject.SetActive(false);
		}
		if (agent.playerIdentifier != null)
		{
			agent.playerIdentifier.gameObject.SetActive(false);
		}
		// Mirrored only when this machine controls the agent, and never for localOnly calls.
		if (!localOnly && SendsOnline())
		{
			agent.objectMult.Disappear();
		}
	}

	public IEnumerator DisappearOnClient()
	{
		// Waits one frame, then hides the agent without mirroring it.
		yield return null;
		Disappear(false, true);
	}

	public void Reappear()
	{
		// Has no guard, so it turns everything back on even if the agent never disappeared.
		// Mouseboxes stay off on consoles. The player marker shows only in co-op, four-player or
		// online play.
		agent.disappeared = false;
		agent.bodyVanished = false;
		agent.EnableHitboxes(true);
		if (!gc.consoleVersion)
		{
			agent.EnableMouseboxes(true);
		}
		agent.agentSpriteTransform.gameObject.SetActive(true);
		agent.objectSprite.SetRenderer("On");
		if (agent.lightReal != null)
		{
			agent.lightReal.gameObject.SetActive(true);
		}
		if (agent.isPlayer > 0 && agent.playerIdentifier != null && (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode))
		{
			agent.playerIdentifier.gameObject.SetActive(true);
		}
	}

	// Gone from the level on the spot (a gang called off): no body, no death.
	public void Vanish()
	{
		agent.SpawnParticleEffect("Spawn", agent.tr.position);
		Disappear(true);
	}

	// Uses the agent's Quick Escape Teleporter; without useItem it teleports the same way but keeps the item.
	public void UseQuickEscapeTeleporter(bool useItem)
	{
		// Dead agents and ghosts can't escape.
		if (agent.dead || agent.ghost)
		{
			return;
		}
		InvItem teleporter = agent.inventory.FindItem("QuickEscapeTeleporter");
		// With useItem and the item present, the item's own UseItem does the work. Otherwise the
		// agent jumps to a random location and keeps the item.
		if (useItem && teleporter != null)
		{
			teleporter.itemFunctions.UseItem(teleporter, agent);
			return;
		}
		Vector3 newLocation = gc.tileInfo.FindRandLocation(agent, false, true);
		// Vector3.zero is taken to mean no location was found, and the agent stays put.
		if (newLocation != Vector3.zero)
		{
			agent.Teleport(newLocation, false, true);
		}
	}

	// ---------- boxes and hiding ----------

	public void EnterBox()
	{
		// Entering twice does nothing. The change is mirrored by the local player's machine, or by
		// the server for NPCs.
		if (agent.underBox)
		{
			return;
		}
		agent.underBox = true;
		agent.objectSprite.agentColorDirty = true;
		if (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0))
		{
			agent.objectMult.EnterBox();
		}
	}

	public void ExitBox()
	{
		ExitBox(true);
	}

	public void ExitBox(bool emerge)
	{
		// Leaving when not in a box does nothing. Only a voluntary exit (emerge) plays a sound;
		// death and temporary exits are silent.
		if (!agent.underBox)
		{
			return;
		}
		agent.underBox = false;
		agent.objectSprite.agentColorDirty = true;
		if (emerge)
		{
			gc.audioHandler.Play(agent, "BeginCombine");
		}
		if (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0))
		{
			agent.objectMult.ExitBox();
		}
	}

	// Leaving the box for a moment to use something; the agent goes back in once it's done.
	public void TempExitBox()
	{
		// Only an agent in a box is affected.
		if (agent.underBox)
		{
			ExitBox(false);
			justTempExitedBox = true;
			StartCoroutine(TempExitBoxReturn());
		}
	}

	private IEnumerator TempExitBoxReturn()
	{
		// After half a second the coroutine checks every 0.1 seconds until the agent is no longer
		// interacting. It re-enters the box only if the agent is alive and still carries a
		// CardboardBox.
		yield return new WaitForSeconds(0.5f);
		while (agent.interactingAgent != null || (agent.worldSpaceGUI != null && agent.worldSpaceGUI.intObject != null))
		{
			yield return new WaitForSeconds(0.1f);
		}
		justTempExitedBox = false;
		if (!agent.dead && agent.inventory.HasItem("CardboardBox"))
		{
			EnterBox();
		}
	}

	public void BecomeHidden(Bush bush)
	{
		if (bush != null)
		{
			agent.hiddenInBush = bush;
		}
		agent.hiddenInObject = bush;
		// Hiding always makes the agent invisible, whatever object it hides in.
		agent.SetInvisible(true);
		if (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0))
		{
			agent.objectMult.BecomeHidden();
		}
	}

	public void BecomeNotHidden()
	{
		// Does nothing unless the agent is hiding.
		if (agent.hiddenInBush == null && agent.hiddenInObject == null)
		{
			return;
		}
		agent.hiddenInBush = null;
		agent.hiddenInObject = null;
		// Invisibility from an effect outlasts leaving the hiding spot.
		if (!hasStatusEffect("Invisible") && !hasStatusEffect("InvisiblePermanent") && !hasStatusEffect("InvisibleLimited"))
		{
			agent.SetInvisible(false);
		}
		agent.objectMult.BecomeNotHidden();
	}

	// ---------- special abilities ----------

	public void GiveSpecialAbility(string abilityName)
	{
		// Replaces any earlier ability. The ability is a fresh InvItem that starts at its
		// initCount; a client also reports it to the server by command.
		if (abilityName == null || abilityName == "")
		{
			return;
		}
		agent.specialAbility = abilityName;
		InvItem specialItem = new InvItem();
		specialItem.invItemName = abilityName;
		specialItem.SetupDetails(false);
		specialItem.invItemCount = specialItem.initCount;
		specialItem.database = agent.inventory;
		agent.inventory.equippedSpecialAbility = specialItem;
		if (agent.isPlayer != 0 && agent.inventory.buffDisplay != null)
		{
			agent.inventory.buffDisplay.AddSpecialAbility();
		}
		if (gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
		{
			agent.objectMult.CallCmdAddSpecialAbility(abilityName);
		}
	}

	public void PressedSpecialAbility()
	{
		// Returns early when CanSpecialAttack refuses a press.
		InvItem specialItem = CanSpecialAttack(true);
		if (specialItem == null)
		{
			return;
		}
		// The agent aimed at; the agent itself when there is none (melee then aims as usual).
		Agent target = agent.movement.FindAimTarget(false, bulletStatus.None) as Agent;
		if (target == null)
		{
			target = agent;
		}
		// The aim object records the agent itself when nothing is aimed at, and target then
		// becomes null. Every ability below that needs a target does nothing against the agent's
		// own body.
		specialAttackAimObject = target;
		if (target == agent)
		{
			target = null;
		}
		switch (agent.specialAbility)
		{
			case "InvisibleLimitedItem":
				if (!agent.invisible)
				{
					// For the server-run abilities below, the server acts at once and a client
					// sends a request instead. Biting, cannibalizing, arresting and enslaving also
					// set their start state on the client before asking.
					if (gc.serverPlayer)
					{
						StartInvisibleLimited();
					}
					else
					{
						agent.objectMult.SpecialAbility("InvisibleLimited", null);
					}
				}
				break;
			case "WerewolfTransform":
				if (!agent.transforming)
				{
					WerewolfTransformStart();
				}
				break;
			case "MechTransform":
				PressedMechTransform();
				break;
			case "Possess":
				if (!agent.possessing && target != null)
				{
					PossessStart(target);
				}
				break;
			case "Joke":
				if (!makingJoke)
				{
					if (gc.serverPlayer)
					{
						StartCoroutine(Joke());
					}
					else
					{
						agent.objectMult.SpecialAbility("Joke", null);
					}
				}
				break;
			case "Bite":
				if (agent.bitingAgent == null && target != null && !target.dead)
				{
					StartBiting(target);
					if (gc.serverPlayer)
					{
						StartCoroutine(Bite(target));
					}
					else
					{
						agent.objectMult.SpecialAbility("Bite", target);
					}
				}
				break;
			case "Cannibalize":
				if (agent.bitingAgent == null && target != null && target.dead)
				{
					StartCannibalizing(target);
					if (gc.serverPlayer)
					{
						StartCoroutine(Cannibalize(target));
					}
					else
					{
						agent.objectMult.SpecialAbility("Cannibalize", target);
					}
				}
				break;
			case "Handcuffs":
				if (agent.arrestingAgent == null && target != null && !target.dead)
				{
					StartArrest(target);
					if (gc.serverPlayer)
					{
						StartCoroutine(Arrest());
					}
					else
					{
						agent.objectMult.SpecialAbility("Arrest", target);
					}
				}
				break;
			case "Enslave":
				if (agent.arrestingAgent == null && target != null && target.slaveOwners.Count == 0)
				{
					StartEnslave(target);
					if (gc.serverPlayer)
					{
						StartCoroutine(Enslave());
					}
					else
					{
						agent.objectMult.SpecialAbility("Enslave", target);
					}
				}
				break;
		}
	}

	public void HeldSpecialAbility()
	{
		// Holding only sets the stomping flag. Stomp() itself does the blast and uses up the
		// ability.
		if (agent.specialAbility == "Stomp" && !agent.stomping && CanSpecialAttack(false) != null)
		{
			agent.stomping = true;
		}
	}

	public void ReleasedSpecialAbility()
	{
		// Letting go clears the fields that Bite, Cannibalize, Arrest and Enslave check, so a
		// running coroutine gives up at its next check.
		if (agent.bitingAgent != null && agent.bitingTarget != null)
		{
			StopBiting(agent.bitingTarget);
		}
		else if (agent.cannibalizingTarget != null)
		{
			StopCannibalizing(agent.cannibalizingTarget, false);
		}
		if (agent.arrestingAgent != null)
		{
			agent.arrestingAgent.SetGettingArrestedByAgent(null);
			agent.SetArrestingAgent(null);
		}
	}

	// Uses the special ability up: it recharges from its full count.
	private void UseSpecialAbility()
	{
		InvItem specialItem = agent.inventory.equippedSpecialAbility;
		// An ability with no recharge amount is never recharged here.
		if (specialItem != null && specialItem.rechargeAmount > 0)
		{
			agent.inventory.RechargeItem(specialItem, true);
		}
	}

	public void RechargeSpecialAbilityImmediate()
	{
		InvItem specialItem = agent.inventory.equippedSpecialAbility;
		if (specialItem == null)
		{
			return;
		}
		// A rechargeable ability is set to 1; any other ability gets its full initCount back.
		if (specialItem.rechargeAmount > 0)
		{
			specialItem.invItemCount = 1;
		}
		else
		{
			specialItem.invItemCount = specialItem.initCount;
		}
	}

	// Rechargeable agents (robots) get their special ability back when hit by an electric blast.
	public void RechargeRechargeable()
	{
		// Only agents with a Rechargeable trait qualify, and only while the ability's count is
		// above 1.
		if (!hasTrait("Rechargeable") && !hasTrait("Rechargeable2"))
		{
			return;
		}
		InvItem specialItem = agent.inventory.equippedSpecialAbility;
		if (specialItem != null && specialItem.invItemCount > 1)
		{
			RechargeSpecialAbilityImmediate();
			CreateBuffText("Recharged", agent.objectNetID);
		}
	}

	public void Stomp()
	{
		agent.stomping = false;
		gc.spawnerMain.SpawnExplosion(agent, agent.tr.position, "Stomp");
		UseSpecialAbility();
	}

	public void Toss(ObjectReal tossedObject)
	{
		if (tossedObject == null)
		{
			return;
		}
		// The object is dropped at the agent's position and the ability is used up; the server
		// mirrors the toss.
		agent.hoistingObject = null;
		agent.isHoisting = false;
		tossedObject.tr.position = agent.tr.position;
		gc.audioHandler.Play(agent, "Throw");
		UseSpecialAbility();
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("Toss", tossedObject);
		}
	}

	// ---------- invisibility ----------

	public void StartInvisibleLimited()
	{
		// Does nothing while cantGoInvisible is set. The effect is added without text and lasts
		// the default time.
		if (cantGoInvisible)
		{
			return;
		}
		AddStatusEffect("InvisibleLimited", false);
		UseSpecialAbility();
	}

	public void RemoveInvisibleLimited()
	{
		if (hasStatusEffect("InvisibleLimited"))
		{
			RemoveStatusEffect("InvisibleLimited", false);
		}
	}

	public void CantGoInvisible()
	{
		// Any current limited invisibility is also taken away.
		cantGoInvisible = true;
		RemoveInvisibleLimited();
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("CantGoInvisible", null);
		}
	}

	public void CanGoInvisible()
	{
		cantGoInvisible = false;
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("CanGoInvisible", null);
		}
	}

	// ---------- biting, cannibalizing, arresting, enslaving, jokes ----------

	public void StartBiting(Agent victim)
	{
		// The victim's reference back to its biter lets StopBiting and the victim's own code undo
		// the link.
		agent.SetBitingAgent(victim);
		agent.SetBitingTarget(victim);
		victim.SetGettingBitByAgent(agent);
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("StartBiting", victim);
		}
	}

	// The biter drains the victim's blood and gains the health the victim loses.
	public IEnumerator Bite(Agent victim)
	{
		// Bites come every 0.5 seconds (0.25 with BiteFaster) for at most 4 seconds: 8 bites of 5
		// damage, or 16 with BiteFaster. Each bite heals the biter by 5, by 10 with
		// BiteGainMoreHealth, or by its whole maximum with BiteFullHealth.
		float biteTime = 0f;
		float tick = 0.5f;
		if (hasTrait("BiteFaster"))
		{
			tick = 0.25f;
		}
		while (agent.bitingTarget == victim && !victim.dead && !agent.dead && biteTime < specialAbilityOperateTime * 2f)
		{
			yield return new WaitForSeconds(tick);
			biteTime += tick;
			if (agent.bitingTarget != victim || victim.dead)
			{
				break;
			}
			// The bite is blamed on the biter, so if it kills the victim, Die credits the biter.
			victim.SetJustHitByAgent(agent);
			victim.justHitByAgent2 = agent;
			victim.statusEffects.ChangeHealth(-5f);
			victim.bloodTaken += 5;
			float healthGain = 5f;
			if (hasTrait("BiteGainMoreHealth"))
			{
				healthGain = 10f;
			}
			if (hasTrait("BiteFullHealth"))
			{
				healthGain = agent.healthMax;
			}
			ChangeHealth(healthGain);
		}
		// Reached whether the bite ran to its end or was cut short, so the ability is used up
		// either way.
		StopBiting(victim);
		UseSpecialAbility();
	}

	public void StopBiting(Agent victim)
	{
		agent.SetBitingAgent(null);
		agent.SetBitingTarget(null);
		if (victim != null)
		{
			victim.SetGettingBitByAgent(null);
		}
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("StopBiting", victim);
		}
	}

	public void StartCannibalizing(Agent victim)
	{
		agent.SetBitingAgent(victim);
		agent.SetCannibalizingTarget(victim);
		agent.currentlyCannibalizing = true;
	}

	// Eating a body takes a while; then the body is gone and the eater has health back.
	public IEnumerator Cannibalize(Agent victim)
	{
		// Eating takes 2 seconds, or 1 with CannibalizeFaster.
		float eatTime = specialAbilityOperateTime;
		if (hasTrait("CannibalizeFaster"))
		{
			eatTime /= 2f;
		}
		yield return new WaitForSeconds(eatTime);
		// If the target changed, the eater died or the body is gone, eating stops with no gibs and
		// no charge used.
		if (agent.cannibalizingTarget != victim || agent.dead || victim.disappeared)
		{
			StopCannibalizing(victim, false);
			yield break;
		}
		float healthGain = 0f;
		// CannibalizeMoreHealth (full maximum) overrides CannibalizeRestoresHealth (half). With
		// neither trait, eating gives no health.
		if (hasTrait("CannibalizeRestoresHealth"))
		{
			healthGain = agent.healthMax / 2f;
		}
		if (hasTrait("CannibalizeMoreHealth"))
		{
			healthGain = agent.healthMax;
		}
		if (healthGain > 0f)
		{
			ChangeHealth(healthGain);
		}
		agent.cannibalizedAmount++;
		StopCannibalizing(victim, true);
		UseSpecialAbility();
	}

	public void StopCannibalizing(Agent victim, bool gibVictim)
	{
		agent.SetBitingAgent(null);
		agent.SetCannibalizingTarget(null);
		agent.currentlyCannibalizing = false;
		// Only a finished meal gibs the body. The server tells the others which of the two endings
		// happened.
		if (gibVictim && victim != null)
		{
			victim.statusEffects.NormalGib();
		}
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			if (gibVictim)
			{
				agent.objectMult.SpecialAbility("StopCannibalizing", victim);
			}
			else
			{
				agent.objectMult.SpecialAbility("StopCannibalizingNoGibs", victim);
			}
		}
	}

	public void StartArrest(Agent victim)
	{
		agent.SetArrestingAgent(victim);
		victim.SetGettingArrestedByAgent(agent);
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("StartArrest", victim);
		}
	}

	// After the handcuffs go on the victim is out of the game, arrested.
	public IEnumerator Arrest()
	{
		// The victim is taken from the arrest field when the coroutine starts. If another arrest
		// replaced it during the wait, the coroutine gives up and no charge is used.
		Agent victim = agent.arrestingAgent;
		yield return new WaitForSeconds(specialAbilityOperateTime);
		if (victim == null || agent.arrestingAgent != victim || agent.dead || victim.dead)
		{
			if (victim != null)
			{
				victim.SetGettingArrestedByAgent(null);
			}
			agent.SetArrestingAgent(null);
			yield break;
		}
		victim.arrested = true;
		// deathMethod is set before the health drops, so Die keeps "Arrested". Invincible is
		// removed first because ChangeHealth ignores losses while it is on.
		victim.deathMethod = "Arrested";
		victim.statusEffects.RemoveStatusEffect("Invincible", false);
		victim.statusEffects.ChangeHealth(-victim.health);
		victim.SetGettingArrestedByAgent(null);
		agent.SetArrestingAgent(null);
		UseSpecialAbility();
	}

	public void StartEnslave(Agent victim)
	{
		agent.SetArrestingAgent(victim);
		victim.SetGettingArrestedByAgent(agent);
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("StartEnslave", victim);
		}
	}

	// After the helmet goes on the victim is a slave of this agent.
	public IEnumerator Enslave()
	{
		Agent victim = agent.arrestingAgent;
		yield return new WaitForSeconds(specialAbilityOperateTime);
		if (victim == null || agent.arrestingAgent != victim || agent.dead || victim.dead)
		{
			if (victim != null)
			{
				victim.SetGettingArrestedByAgent(null);
			}
			agent.SetArrestingAgent(null);
			yield break;
		}
		// The link is added on both sides without duplicates. FreeSlavesOnDeath undoes it when the
		// owner dies.
		if (!victim.slaveOwners.Contains(agent))
		{
			victim.slaveOwners.Add(agent);
		}
		if (!agent.slavesOwned.Contains(victim))
		{
			agent.slavesOwned.Add(victim);
		}
		victim.relationships.SetRel(agent, "Submissive");
		if (agent.isPlayer != 0)
		{
			victim.enslavedByPlayer = true;
		}
		victim.SetGettingArrestedByAgent(null);
		agent.SetArrestingAgent(null);
		UseSpecialAbility();
	}

	// The agents near enough stop to listen until the joke is over.
	public IEnumerator Joke()
	{
		makingJoke = true;
		List<Agent> listeners = new List<Agent>();
		// Listeners are chosen once, at the start: every living agent within 5 units.
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent other = gc.agentList[i];
			if (other != agent && !other.dead && Vector2.Distance(other.tr.position, agent.tr.position) < 5f)
			{
				other.listeningToAgentsJoke = agent;
				listeners.Add(other);
			}
		}
		yield return new WaitForSeconds(specialAbilityOperateTime);
		for (int i = 0; i < listeners.Count; i++)
		{
			// A listener is released only if it is still listening to this agent and not to a
			// newer joke.
			if (listeners[i].listeningToAgentsJoke == agent)
			{
				listeners[i].listeningToAgentsJoke = null;
			}
		}
		makingJoke = false;
		UseSpecialAbility();
	}

	public void ActivateBloodlust(int bloodlustTime)
	{
		// A given time skips the trait scaling in AddStatusEffect.
		AddStatusEffect("Bloodlust", bloodlustTime);
	}

	public void ActivateKillProfiterHealth()
	{
		// Heals a tenth of the maximum; ChangeHealth clamps at full.
		ChangeHealth(agent.healthMax / 10f);
	}

	public void ActivateKillProfiterAmmo()
	{
		InvItem weapon = agent.inventory.equippedWeapon;
		// Adds a tenth of maxAmmo, at least 1, capped at maxAmmo. With maxAmmo 30 that is +3; with
		// maxAmmo 5, 5/10 is 0, so +1.
		if (weapon != null && weapon.maxAmmo > 0 && weapon.invItemCount < weapon.maxAmmo)
		{
			weapon.invItemCount = Mathf.Min(weapon.maxAmmo, weapon.invItemCount + Mathf.Max(1, weapon.maxAmmo / 10));
		}
	}

	// ---------- transformations ----------

	public void WerewolfTransformStart()
	{
		if (agent.transforming)
		{
			return;
		}
		agent.transforming = true;
		// A client tells the server and still runs its own one-second timer. The mech and supercop
		// starts instead return after telling the server.
		if (!gc.serverPlayer && gc.multiplayerMode && agent.localPlayer)
		{
			agent.objectMult.SpecialAbility("WerewolfTransformStart", null);
		}
		transformCoroutine = StartCoroutine(TransformLater("WerewolfTransform"));
	}

	private IEnumerator TransformLater(string transformType)
	{
		// Every delayed transformation waits one second. The handle is cleared before acting, so
		// Die sees no pending transformation from this point on.
		yield return new WaitForSeconds(1f);
		transformCoroutine = null;
		switch (transformType)
		{
			case "WerewolfTransform":
				WerewolfTransform();
				break;
			case "WerewolfTransformBack":
				WerewolfTransformBack(false);
				break;
			case "WerewolfTransformBackDead":
				WerewolfTransformBack(true);
				break;
			case "MechTransformBack":
				MechTransformBack(false);
				break;
			case "MechTransformBackDead":
				MechTransformBack(true);
				break;
			case "SupercopTransform":
				SupercopTransform();
				break;
			case "Depossess":
				Depossess(null, false);
				break;
			case "DepossessDead":
				Depossess(null, true);
				break;
		}
	}

	public void WerewolfTransform()
	{
		// An agent that is already a werewolf only has its transforming flag cleared.
		if (agent.agentName == "WerewolfB")
		{
			agent.transforming = false;
			return;
		}
		agentBeforeTransform = agent.agentName;
		agent.agentName = "WerewolfB";
		agent.SetupAgentStats("Werewolf");
		// dontPrevent lets WerewolfEffect through the prevention and BlockDebuffs checks.
		AddStatusEffect("WerewolfEffect", false, true);
		agent.transforming = false;
		agent.wasTransforming = true;
		gc.audioHandler.Play(agent, "WerewolfTransform");
		if (SendsOnline() && (agent.localPlayer || gc.serverPlayer))
		{
			agent.objectMult.SpecialAbility("WerewolfTransform", null);
		}
	}

	public void WerewolfTransformBackStart(bool isDead)
	{
		if (agent.agentName != "WerewolfB")
		{
			return;
		}
		agent.transforming = true;
		transformCoroutine = StartCoroutine(TransformLater(isDead ? "WerewolfTransformBackDead" : "WerewolfTransformBack"));
	}

	public void WerewolfTransformBack(bool isDead)
	{
		agent.transforming = false;
		if (agent.agentName != "WerewolfB")
		{
			return;
		}
		// With no name recorded, the agent becomes "Werewolf". A dead werewolf keeps its werewolf
		// stats.
		agent.agentName = agentBeforeTransform == null || agentBeforeTransform == "" ? "Werewolf" : agentBeforeTransform;
		RemoveStatusEffect("WerewolfEffect", false);
		if (!isDead)
		{
			agent.SetupAgentStats("WerewolfBack");
		}
		UseSpecialAbility();
		if (SendsOnline())
		{
			agent.objectMult.SpecialAbility(isDead ? "WerewolfTransformBackDead" : "WerewolfTransformBack", null);
		}
	}

	public void PressedMechTransform()
	{
		// Pressing toggles: a filled mech climbs out, and anyone else climbs in or calls a mech.
		if (agent.transforming || agent.dead)
		{
			return;
		}
		if (agent.agentName == "MechFilled")
		{
			MechTransformBackStart(false);
		}
		else
		{
			MechTransformStart(null);
		}
	}

	// The agent climbs into a mech (targetAgent, an empty one), or calls one in when null.
	public void MechTransformStart(Agent targetAgent)
	{
		if (agent.transforming)
		{
			return;
		}
		agent.transforming = true;
		if (!gc.serverPlayer && gc.multiplayerMode && agent.localPlayer)
		{
			agent.objectMult.SpecialAbility("MechTransformStart", targetAgent);
			return;
		}
		MechTransform(targetAgent);
	}

	public void MechTransform(Agent mechAgent)
	{
		// A pilot already in a mech is left as it is. The pilot's name and custom character data
		// are kept for MechTransformBack; an empty mech being boarded is hidden without dying.
		agent.transforming = false;
		if (agent.agentName == "MechFilled")
		{
			return;
		}
		agentInMech = agent.agentName;
		agentInMechCustomCharacterData = agent.customCharacterData;
		if (mechAgent != null && mechAgent != agent && mechAgent.mechEmpty)
		{
			agent.Teleport(mechAgent.tr.position, false, true);
			mechAgent.statusEffects.Disappear(true);
		}
		agent.agentName = "MechFilled";
		agent.SetupAgentStats("Mech");
		gc.audioHandler.Play(agent, "MechTransform");
		if (SendsOnline())
		{
			agent.objectMult.SpecialAbility("MechTransform", mechAgent);
		}
	}

	public void MechTransformBackStart()
	{
		MechTransformBackStart(false);
	}

	public void MechTransformBackStart(bool transformBack)
	{
		if (agent.agentName != "MechFilled" || agent.transforming)
		{
			return;
		}
		agent.transforming = true;
		transformCoroutine = StartCoroutine(TransformLater(transformBack ? "MechTransformBackDead" : "MechTransformBack"));
	}

	// The pilot climbs out; when the mech was destroyed it is left as wreckage.
	public void MechTransformBack(bool mechDestroyed)
	{
		agent.transforming = false;
		if (agent.agentName != "MechFilled")
		{
			return;
		}
		// With no pilot name recorded, the agent becomes "MechPilot".
		agent.agentName = agentInMech == null || agentInMech == "" ? "MechPilot" : agentInMech;
		if (agentInMechCustomCharacterData != null)
		{
			agent.customCharacterData = agentInMechCustomCharacterData;
		}
		agent.mechFilled = false;
		agent.SetupAgentStats("MechBack");
		// A destroyed mech explodes where the pilot stands and leaves it with at least half its
		// maximum health.
		if (mechDestroyed)
		{
			gc.spawnerMain.SpawnExplosion(agent, agent.tr.position, "Normal");
			agent.health = Mathf.Max(1f, agent.healthMax / 2f);
		}
		agentInMech = null;
		agentInMechCustomCharacterData = null;
		UseSpecialAbility();
		if (SendsOnline())
		{
			agent.objectMult.SpecialAbility(mechDestroyed ? "MechTransformBackDead" : "MechTransformBack", null);
		}
	}

	public void SupercopTransformStart()
	{
		if (agent.transforming)
		{
			return;
		}
		agent.transforming = true;
		if (!gc.serverPlayer && gc.multiplayerMode && agent.localPlayer)
		{
			agent.objectMult.SpecialAbility("SupercopTransformStart", null);
			return;
		}
		transformCoroutine = StartCoroutine(TransformLater("SupercopTransform"));
	}

	public void SupercopTransform()
	{
		agent.transforming = false;
		// superSpecialAbility makes this a one-time change. Cop becomes Cop2 and Guard becomes
		// Guard2; other names are kept.
		if (agent.oma.superSpecialAbility)
		{
			return;
		}
		agentBeforeTransform = agent.agentName;
		agent.oma.superSpecialAbility = true;
		if (agent.agentName == "Cop")
		{
			agent.agentName = "Cop2";
		}
		else if (agent.agentName == "Guard")
		{
			agent.agentName = "Guard2";
		}
		agent.SetupAgentStats("Supercop");
		gc.audioHandler.Play(agent, "Spawn");
		if (SendsOnline())
		{
			agent.objectMult.SpecialAbility("SupercopTransform", null);
		}
	}

	// A giant breaks walls by walking into them: it keeps its wall detector on.
	public void BecomeGiantLight()
	{
		agent.wallDestroyDetectorCollider.enabled = true;
		agent.wallDestroyDetector.rb.simulated = true;
	}

	// ---------- possession ----------

	public void PossessStart(Agent targetAgent)
	{
		// A failed attempt plays "CantDo", and the server also tells the remote player.
		if (agent.possessing || targetAgent == null || targetAgent.dead || targetAgent.beingPossessed)
		{
			CantPossess();
			return;
		}
		if (!gc.serverPlayer && gc.multiplayerMode && agent.localPlayer)
		{
			agent.objectMult.SpecialAbility("PossessStart", targetAgent);
			return;
		}
		Possess(targetAgent);
	}

	// The possessor's spirit takes over targetAgent: the body left behind disappears, the player plays the host.
	public void Possess(Agent targetAgent)
	{
		if (targetAgent == null)
		{
			return;
		}
		// The possessor keeps its own health and maximum, and takes the host's. Example: a spirit
		// at 20/40 entering a 50/50 host becomes 50/50; the host body disappears without dying.
		agent.possessing = true;
		agent.wasPossessing = true;
		targetAgent.beingPossessed = true;
		targetAgent.wasPossessed = true;
		targetAgent.formerPossessor = agent;
		agentBeforeTransform = agent.agentName;
		agent.Teleport(targetAgent.tr.position, false, true);
		agent.agentName = targetAgent.agentName;
		healthBeforePossess = agent.health;
		healthMaxBeforePossess = agent.healthMax;
		agent.health = targetAgent.health;
		agent.healthMax = targetAgent.healthMax;
		targetAgent.statusEffects.Disappear(true);
		recentlyPossessed = true;
		StartCoroutine(ClearRecentlyPossessed());
		gc.audioHandler.Play(agent, "Possess");
		if (SendsOnline())
		{
			agent.objectMult.SpecialAbility("Possess", targetAgent, agentBeforeTransform);
		}
	}

	// A client that hasn't got the possessed agent yet only learns whose body it is.
	public void PossessClientLight(string possessedAgentName)
	{
		// Stores no health, so healthMaxBeforePossess stays 0 and Depossess keeps the current
		// health rather than restoring it.
		agent.possessing = true;
		agentBeforeTransform = agent.agentName;
		if (possessedAgentName != null && possessedAgentName != "")
		{
			agent.agentName = possessedAgentName;
		}
	}

	private IEnumerator ClearRecentlyPossessed()
	{
		yield return new WaitForSeconds(1f);
		recentlyPossessed = false;
	}

	public void CantPossess()
	{
		gc.audioHandler.Play(agent, "CantDo");
		if (gc.serverPlayer && gc.multiplayerMode && !agent.localPlayer)
		{
			agent.objectMult.SpecialAbility("CantPossess", null);
		}
	}

	public void DepossessStart(InvItem depossessor)
	{
		DepossessStart(depossessor, false);
	}

	// A Depossessor item throws the spirit out at once; otherwise it leaves after a moment.
	public void DepossessStart(InvItem depossessor, bool isDead)
	{
		if (!agent.possessing)
		{
			return;
		}
		// A depossessor item loses one use and throws the spirit out at once; otherwise the spirit
		// leaves after TransformLater's one-second wait.
		if (depossessor != null)
		{
			depossessor.database.SubtractFromItemCount(depossessor, 1);
			Depossess(depossessor, isDead);
			return;
		}
		transformCoroutine = StartCoroutine(TransformLater(isDead ? "DepossessDead" : "Depossess"));
	}

	public void Depossess(object depossessor, bool isDead)
	{
		// Does nothing unless possessing.
		if (!agent.possessing)
		{
			return;
		}
		agent.possessing = false;
		if (agentBeforeTransform != null && agentBeforeTransform != "")
		{
			agent.agentName = agentBeforeTransform;
		}
		// The stored health comes back, then is halved when the body died or the agent lacks
		// NoDepossessHealthLoss, with a minimum of 1 and a cap at the restored maximum. Example:
		// stored 20/40 halves to 10.
		if (healthMaxBeforePossess > 0f)
		{
			agent.healthMax = healthMaxBeforePossess;
			agent.health = healthBeforePossess;
		}
		if (isDead || !hasTrait("NoDepossessHealthLoss"))
		{
			agent.health = Mathf.Max(1f, agent.health / 2f);
		}
		agent.health = Mathf.Min(agent.health, agent.healthMax);
		recentlyDepossessed = true;
		StartCoroutine(ClearRecentlyDepossessed());
		UseSpecialAbility();
		if (SendsOnline())
		{
			agent.objectMult.SpecialAbility(isDead ? "DepossessDead" : "Depossess", null);
		}
	}

	private IEnumerator ClearRecentlyDepossessed()
	{
		yield return new WaitForSeconds(1f);
		recentlyDepossessed = false;
	}

	// ---------- zombies ----------

	public void ZombieSwitchStart(Agent targetAgent)
	{
		// Only a living zombified target can be switched with. A client asks the server instead of
		// switching itself.
		if (targetAgent == null || !targetAgent.zombified || targetAgent.dead)
		{
			return;
		}
		if (!gc.serverPlayer && gc.multiplayerMode && agent.localPlayer)
		{
			agent.objectMult.SpecialAbility("ZombieSwitchStart", targetAgent);
			return;
		}
		ZombieSwitch(targetAgent);
	}

	// The zombie player swaps places with one of its zombies.
	public void ZombieSwitch(Agent targetAgent)
	{
		if (targetAgent == null)
		{
			return;
		}
		// The position is saved first because the agent moves before the target does.
		Vector3 myPos = agent.tr.position;
		agent.Teleport(targetAgent.tr.position, false, true);
		targetAgent.Teleport(myPos, false, true);
		UseSpecialAbility();
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			agent.objectMult.SpecialAbility("ZombieSwitch", targetAgent);
		}
	}

	// ---------- pooled agents ----------

	public void RecycleStart()
	{
		// Fetches gc and agent again, as Awake does, before resetting.
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
		RevertAllVars();
	}

	public void RevertAllVars()
	{
		// Stopping every coroutine first means no tick, transformation or ghost countdown keeps
		// running. The lists are replaced rather than cleared, so any outside reference to the old
		// lists keeps their old contents.
		StopAllCoroutines();
		StatusEffectList = new List<StatusEffect>();
		TraitList = new List<Trait>();
		myStatusEffectDisplay = null;
		myTraitDisplay = null;
		agentInMech = null;
		agentInMechCustomCharacterData = null;
		agentBeforeTransform = null;
		customShapeShifter = false;
		destroySoonCoroutine = null;
		justRevived = false;
		justTempExitedBox = false;
		makingJoke = false;
		recentlyPossessed = false;
		recentlyDepossessed = false;
		cantGoInvisible = false;
		specialAttackAimObject = agent;
		timeSinceLastShot = 0f;
		respawnAsGhostCoroutine = null;
		transformCoroutine = null;
		healthBeforePossess = 0f;
		healthMaxBeforePossess = 0f;
	}
}

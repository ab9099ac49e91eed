/*
 * Carries out what a player does to another agent: aligning it and its allies, freeing, hacking or
 * blowing up enslaved agents, arresting and enslaving, hacking robots, using gadgets on agents,
 * courier deliveries, bodyguarding, and the mayor and the election. Most public methods share one
 * shape: they call SendToServer with their own name first and stop when it returns true, so the
 * work after that check runs only when it returns false. A few check gc.serverPlayer themselves
 * instead and forward through objectMult.ObjectAction, sometimes giving items to the local player
 * before they forward. Relationship changes usually clear hate with SetRelHate before SetRel.
 * Slave ownership is kept on both sides, in the slave's slaveOwners and each owner's slavesOwned,
 * and the methods here update both lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slaves and their helmets, arrests, hacking, robots, gadgets used on agents, courier
/// packages, the mayor and the election, and alignment changes.
/// </summary>
public partial class AgentInteractions
{
	// ---------------------------------------------------------------- alignment

	public void AlignWithMe(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "AlignWithMe"))
		{
			return;
		}
		// Hate is cleared before the relation is set, and the alignment is then set from both
		// sides, so each of the two agents counts the other as Aligned.
		agent.relationships.SetRelHate(interactingAgent, 0);
		agent.relationships.SetRel(interactingAgent, "Aligned");
		interactingAgent.relationships.SetRel(agent, "Aligned");
	}

	/// <summary>
	/// Aligns the agent with the player and, with withFriends, the agent's own allies too.
	/// onlyNonHostile leaves out those who are hostile to the player.
	/// </summary>
	public void AlignWithMeAndFriends(Agent agent, Agent interactingAgent, bool withFriends, bool onlyNonHostile)
	{
		if (SendToServer(agent, interactingAgent, "AlignWithMeAndFriends"))
		{
			return;
		}
		// AlignWithMe makes its own SendToServer check with its own action name before it aligns
		// the agent.
		AlignWithMe(agent, interactingAgent);
		if (!withFriends)
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			// Players, dead agents, the agent itself and the player doing the aligning are never
			// pulled in; only agents that are Aligned or Loyal to the agent follow it over.
			if (other == agent || other == interactingAgent || other.isPlayer != 0 || other.dead)
			{
				continue;
			}
			relStatus relToAgent = other.relationships.GetRelCode(agent);
			if (relToAgent == relStatus.Aligned || relToAgent == relStatus.Loyal)
			{
				// With onlyNonHostile, an ally already Hostile to the player keeps its stance and
				// is skipped.
				if (onlyNonHostile && other.relationships.GetRelCode(interactingAgent) == relStatus.Hostile)
				{
					continue;
				}
				AlignWithMe(other, interactingAgent);
			}
		}
	}

	// ---------------------------------------------------------------- slaves

	public void GetSlave(Agent agent, Agent interactingAgent)
	{
		// The follower limit is checked before the SendToServer check, so a player whose party is
		// full stops here on its own machine.
		if (!interactingAgent.CanHaveMoreFollowers(true))
		{
			return;
		}
		if (SendToServer(agent, interactingAgent, "GetSlave"))
		{
			return;
		}
		// Only the first living slave in slavesOwned is handed over; the loop breaks right after
		// removing it, so the removal never upsets the loop.
		for (int i = 0; i < agent.slavesOwned.Count; i++)
		{
			Agent slave = agent.slavesOwned[i];
			if (!slave.dead)
			{
				agent.slavesOwned.Remove(slave);
				// gotSlaveLegit marks this slave as one handed over by its owner, not one taken by
				// freeing or hacking; joinPartyDelay then adds it to the player's party under
				// "GetSlave".
				slave.gotSlaveLegit = true;
				slave.relationships.StartCoroutine(slave.relationships.joinPartyDelay(interactingAgent, "GetSlave"));
				break;
			}
		}
	}

	/// <summary>
	/// Frees the agent, destroys its SlaveHelmet if it has one, and leaves it Friendly to the
	/// player unless it is already Aligned.
	/// </summary>
	public void YoureFree(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "YoureFree"))
		{
			return;
		}
		FreeSlave(agent);
		InvItem helmet = agent.inventory.FindItem("SlaveHelmet");
		if (helmet != null)
		{
			agent.inventory.DestroyItem(helmet);
		}
		if (agent.relationships.GetRelCode(interactingAgent) != relStatus.Aligned)
		{
			agent.relationships.SetRel(interactingAgent, "Friendly");
		}
	}

	/// <summary>
	/// The slave has no owner any more: it stops following and works for nobody.
	/// </summary>
	public void FreeSlave(Agent agent)
	{
		// A client does not free the slave itself; it sends the slave's objectNetID in
		// CallCmdFreeSlave and stops.
		if (!agent.gc.serverPlayer)
		{
			agent.gc.playerAgent.objectMult.CallCmdFreeSlave(agent.objectNetID);
			return;
		}
		for (int i = 0; i < agent.slaveOwners.Count; i++)
		{
			Agent owner = agent.slaveOwners[i];
			owner.slavesOwned.Remove(agent);
			// Employer and following are cleared only when they point at one of the slave's
			// owners, so a link to anyone else stays in place.
			if (agent.employer == owner)
			{
				agent.SetEmployer(null);
			}
			if (agent.following == owner)
			{
				agent.SetFollowing(null);
			}
		}
		// After every owner has dropped the slave from its slavesOwned, the slave's own owner list
		// is emptied and its jobs, enslavement flags and traversable setting are reset, and
		// ChangeSlaveOwners then passes the new ownership on.
		agent.ClearSlaveOwners();
		agent.job = "";
		agent.jobCode = jobType.None;
		agent.jobBig = "";
		agent.jobBigCode = jobType.None;
		agent.enslavedByPlayer = false;
		agent.enslavedByPlayerLight = false;
		agent.SetTraversable("");
		agent.gc.playerAgent.objectMult.ChangeSlaveOwners(agent);
	}

	/// <summary>
	/// Whether a slave owner turns on whoever freed its slave: an owner that is not a player
	/// and sees it happen.
	/// </summary>
	public bool SlaveFreeHostile(Agent slaveOwner, Agent freer)
	{
		// All conditions must hold: both agents exist and differ, the owner is alive and not a
		// player, and it has line of sight to the freer.
		return slaveOwner != null && freer != null && slaveOwner != freer && !slaveOwner.dead && slaveOwner.isPlayer == 0 && slaveOwner.movement.HasLOSObjectNormal(freer);
	}

	/// <summary>
	/// The owners of a slave that is being tampered with turn on the one doing it, if they see it.
	/// </summary>
	public IEnumerator OwnCheckSlaveOwners(Agent slave, Agent culprit)
	{
		// The coroutine waits one frame before it reads the slave's owners.
		yield return null;
		if (slave == null || culprit == null)
		{
			yield break;
		}
		// The owners are copied to a new list, so the loop walks a fixed snapshot even if the
		// calls in its body change slave.slaveOwners.
		List<Agent> owners = new List<Agent>(slave.slaveOwners);
		for (int i = 0; i < owners.Count; i++)
		{
			Agent owner = owners[i];
			// An owner turns Hateful, with hate 5, only when it is not the culprit, is alive, is
			// not a player and can see the culprit.
			if (owner != culprit && !owner.dead && owner.isPlayer == 0 && owner.movement.HasLOSObjectNormal(culprit))
			{
				owner.relationships.SetRelHate(culprit, 5);
				owner.relationships.SetRel(culprit, "Hateful");
			}
		}
	}

	public void FinishedRemovingSlaveHelmet(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "FinishedRemovingSlaveHelmet"))
		{
			return;
		}
		// The owners' check is started before the slave is freed.
		agent.StartCoroutine(OwnCheckSlaveOwners(agent, interactingAgent));
		YoureFree(agent, interactingAgent);
	}

	/// <summary>
	/// A hacked helmet answers to the hacker: the slave changes owner.
	/// </summary>
	public void FinishedHackingSlave(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "FinishedHackingSlave"))
		{
			return;
		}
		agent.StartCoroutine(OwnCheckSlaveOwners(agent, interactingAgent));
		// The hacked slave is taken out of every old owner's slavesOwned; its own slaveOwners list
		// is not cleared here, and joinPartyDelay then adds it to the hacker's party under
		// "GetSlave".
		for (int i = 0; i < agent.slaveOwners.Count; i++)
		{
			agent.slaveOwners[i].slavesOwned.Remove(agent);
		}
		agent.relationships.StartCoroutine(agent.relationships.joinPartyDelay(interactingAgent, "GetSlave"));
	}

	/// <summary>
	/// Has the same effect as removing the helmet by hand.
	/// </summary>
	public void RemoveSlaveHelmetHack(Agent agent, Agent interactingAgent)
	{
		FinishedRemovingSlaveHelmet(agent, interactingAgent);
	}

	public void BlowUpHelmet(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BlowUpHelmet"))
		{
			return;
		}
		agent.StartCoroutine(OwnCheckSlaveOwners(agent, interactingAgent));
		// The explosion spawns at the slave's position and is credited to the player who set it
		// off.
		Explosion explosion = agent.gc.spawnerMain.SpawnExplosion(interactingAgent, agent.tr.position, "Normal");
		explosion.agent = interactingAgent;
	}

	/// <summary>
	/// Ties the slave's helmet to a remote the player carries. helmetCode names the helmet; 0
	/// takes the helmet's own code.
	/// </summary>
	public void TieSlaveHelmetToRemote(Agent agent, Agent interactingAgent, float helmetCode)
	{
		// The helmet is looked up before anything is forwarded, so a client can resolve a code of
		// 0 itself. For example, helmetCode 0 with a helmet whose itemNetID is 37 gives code 37.
		InvItem helmet = agent.inventory.FindItem("SlaveHelmet");
		int code = (int)helmetCode;
		if (code == 0 && helmet != null)
		{
			code = helmet.itemNetID;
		}
		// The local player always gets the remote first. A client then forwards the resolved code,
		// not helmetCode, so the server ties the helmet to the same code the remote carries.
		if (interactingAgent.localPlayer)
		{
			InvItem remote = new InvItem();
			remote.invItemName = "SlaveHelmetRemote";
			remote.invItemCount = 1;
			remote.SetupDetails(false);
			remote.tiedToItemCode = code;
			interactingAgent.inventory.AddItem(remote);
		}
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, "TieSlaveHelmetToRemote", (float)code);
			return;
		}
		if (helmet != null)
		{
			helmet.tiedToItemCode = code;
		}
	}

	// ---------------------------------------------------------------- arrest and enslave

	/// <summary>
	/// The operating bar on this agent was filled; what it was for decides what happens.
	/// </summary>
	public void FinishedOperating(Agent agent)
	{
		// The agent that filled the bar is operatingAgent when it is set and interactingAgent
		// otherwise. Any operatingBarType other than the three below does nothing.
		Agent operatingAgent = agent.operatingAgent != null ? agent.operatingAgent : agent.interactingAgent;
		switch (agent.operatingBarType)
		{
			case "Arresting":
				ArrestAgent(agent);
				break;
			case "Enslaving":
				EnslaveAgent(agent);
				break;
			case "Hacking":
				if (operatingAgent == null)
				{
					break;
				}
				// A slave is tested before a killer robot, so an agent that has owners is always
				// hacked as a slave. A hack that matches neither does nothing, and one with no
				// operating agent does nothing either.
				if (agent.slaveOwners.Count > 0)
				{
					FinishedHackingSlave(agent, operatingAgent);
				}
				else if (agent.killerRobot)
				{
					FinishedHackingKillerRobot(agent, operatingAgent);
				}
				break;
		}
	}

	public void ArrestAgent(Agent agent)
	{
		// The arrester is gettingArrestedByAgent when it is set and interactingAgent otherwise. A
		// client forwards the arrest only when there is an arrester.
		Agent arrester = agent.gettingArrestedByAgent != null ? agent.gettingArrestedByAgent : agent.interactingAgent;
		if (!agent.gc.serverPlayer)
		{
			if (arrester != null)
			{
				arrester.objectMult.ObjectAction(agent.objectNetID, "ArrestAgent");
			}
			return;
		}
		if (agent.dead)
		{
			return;
		}
		// Invincible is removed before ChangeHealth takes away exactly the agent's current health
		// (health 75 gives ChangeHealth(-75)), and deathMethod is set to "Arrested" first. The
		// links between arrester and target are cleared afterwards.
		agent.arrested = true;
		agent.deathMethod = "Arrested";
		agent.statusEffects.RemoveStatusEffect("Invincible", false);
		agent.statusEffects.ChangeHealth(-agent.health);
		agent.SetGettingArrestedByAgent(null);
		if (arrester != null)
		{
			arrester.SetArrestingAgent(null);
		}
	}

	public void CancelArrest(Agent agent)
	{
		Agent arrester = agent.gettingArrestedByAgent;
		// Only the arresting player's own client forwards the cancel, but both the client and the
		// server clear the links between arrester and target locally.
		if (!agent.gc.serverPlayer && arrester != null && arrester.localPlayer)
		{
			arrester.objectMult.ObjectAction(agent.objectNetID, "CancelArrest");
		}
		if (arrester != null)
		{
			arrester.SetArrestingAgent(null);
		}
		agent.SetGettingArrestedByAgent(null);
	}

	public void EnslaveAgent(Agent agent)
	{
		// The enslaver is chosen the same way as the arrester in ArrestAgent, from
		// gettingArrestedByAgent or else interactingAgent.
		Agent enslaver = agent.gettingArrestedByAgent != null ? agent.gettingArrestedByAgent : agent.interactingAgent;
		if (!agent.gc.serverPlayer)
		{
			if (enslaver != null)
			{
				enslaver.objectMult.ObjectAction(agent.objectNetID, "EnslaveAgent");
			}
			return;
		}
		if (enslaver == null || agent.dead)
		{
			return;
		}
		agent.SetGettingArrestedByAgent(null);
		enslaver.SetArrestingAgent(null);
		// enslavedByPlayer is set only when a player does the enslaving. A new SlaveHelmet is put
		// on the agent before it joins the enslaver's party as a slave.
		if (enslaver.isPlayer != 0)
		{
			agent.enslavedByPlayer = true;
		}
		InvItem helmet = new InvItem();
		helmet.invItemName = "SlaveHelmet";
		helmet.invItemCount = 1;
		helmet.SetupDetails(false);
		agent.inventory.AddItem(helmet);
		agent.relationships.StartCoroutine(agent.relationships.joinPartyDelay(enslaver, "GetSlave"));
	}

	public void CancelEnslave(Agent agent)
	{
		Agent enslaver = agent.gettingArrestedByAgent;
		// Mirrors CancelArrest: only the enslaving player's own client forwards, and both sides
		// clear the links.
		if (!agent.gc.serverPlayer && enslaver != null && enslaver.localPlayer)
		{
			enslaver.objectMult.ObjectAction(agent.objectNetID, "CancelEnslave");
		}
		if (enslaver != null)
		{
			enslaver.SetArrestingAgent(null);
		}
		agent.SetGettingArrestedByAgent(null);
	}

	// ---------------------------------------------------------------- hacking and robots

	private void HackWithItem(Agent agent, Agent interactingAgent, string action)
	{
		// Shared by LaptopHack and HackingToolHack; the action name passed in is the one sent with
		// SendToServer.
		if (SendToServer(agent, interactingAgent, action))
		{
			return;
		}
		agent.SayDialogue("GettingHacked");
		agent.gc.audioHandler.Play(agent, "Hack");
		agent.gc.spawnerMain.SpawnParticleEffect("Hack", agent.tr.position);
		// The order is the same as in FinishedOperating, slave first and robot second, but any
		// other agent is made Aligned to the hacker instead of being left alone.
		if (agent.slaveOwners.Count > 0)
		{
			FinishedHackingSlave(agent, interactingAgent);
		}
		else if (agent.killerRobot)
		{
			FinishedHackingKillerRobot(agent, interactingAgent);
		}
		else
		{
			agent.relationships.SetRelHate(interactingAgent, 0);
			agent.relationships.SetRel(interactingAgent, "Aligned");
		}
	}

	public void LaptopHack(Agent agent, Agent interactingAgent)
	{
		HackWithItem(agent, interactingAgent, "LaptopHack");
	}

	public void HackingToolHack(Agent agent, Agent interactingAgent)
	{
		HackWithItem(agent, interactingAgent, "HackingToolHack");
	}

	/// <summary>
	/// A hacked killer robot stops hunting the hacker.
	/// </summary>
	public void FinishedHackingKillerRobot(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "FinishedHackingKillerRobot"))
		{
			return;
		}
		agent.relationships.SetRelHate(interactingAgent, 0);
		// The robot becomes Neutral with its hate cleared; it does not join the hacker.
		agent.relationships.SetRel(interactingAgent, "Neutral");
	}

	public void TamperRobotAim(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "TamperRobotAim"))
		{
			return;
		}
		// An accuracy of 0 is set on the robot.
		agent.SetAccuracy(0);
		agent.gc.audioHandler.Play(agent, "Hack");
	}

	public void RobotEnrage(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "RobotEnrage"))
		{
			return;
		}
		agent.statusEffects.AddStatusEffect("Enraged");
		agent.gc.audioHandler.Play(agent, "Hack");
	}

	// ---------------------------------------------------------------- gadgets used on agents

	public void UseHypnotizer(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "UseHypnotizer"))
		{
			return;
		}
		// Both hypnotizers flag the agent as justHypnotized and clear hate; this one makes it
		// Friendly and UseHypnotizer2 makes it Aligned.
		agent.justHypnotized = true;
		agent.relationships.SetRelHate(interactingAgent, 0);
		agent.relationships.SetRel(interactingAgent, "Friendly");
		agent.gc.audioHandler.Play(agent, "Hypnotize");
	}

	public void UseHypnotizer2(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "UseHypnotizer2"))
		{
			return;
		}
		agent.justHypnotized = true;
		agent.relationships.SetRelHate(interactingAgent, 0);
		agent.relationships.SetRel(interactingAgent, "Aligned");
		agent.gc.audioHandler.Play(agent, "Hypnotize");
	}

	/// <summary>
	/// Everyone close by turns on the agent.
	/// </summary>
	public void UseHaterator(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "UseHaterator"))
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			// Only living non-players within 10 units of the target turn on it, and those already
			// Aligned with it are spared; each affected agent gets hate 5 and turns Hateful.
			if (other != agent && other.isPlayer == 0 && !other.dead && Vector2.Distance(other.tr.position, agent.tr.position) < 10f && other.relationships.GetRelCode(agent) != relStatus.Aligned)
			{
				other.relationships.SetRelHate(agent, 5);
				other.relationships.SetRel(agent, "Hateful");
			}
		}
	}

	/// <summary>
	/// The player takes over the agent's body.
	/// </summary>
	public void UseBodySwapper(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "UseBodySwapper"))
		{
			return;
		}
		interactingAgent.statusEffects.PossessStart(agent);
	}

	/// <summary>
	/// Asks the agent to follow over the walkie-talkie, from anywhere.
	/// </summary>
	public void UseWalkieTalkie(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "UseWalkieTalkie"))
		{
			return;
		}
		// An employer or an owner only has to call for the agent to follow. Anyone else gets a
		// roll: Random.Range(0, 100) gives 0 to 99, so an ask percentage of 30 hires on 30 of the
		// 100 results.
		if (agent.employer == interactingAgent || agent.slaveOwners.Contains(interactingAgent))
		{
			FollowMe(agent, interactingAgent);
		}
		else if (Random.Range(0, 100) < agent.relationships.FindAskPercentage(interactingAgent, false))
		{
			HireUnofficially(agent, interactingAgent);
		}
		else
		{
			interactingAgent.SayDialogue("CantUseWalkieTalkie");
		}
	}

	public void UseAmmoStealer(Agent agent, Agent interactingAgent)
	{
		// Fists and weapons that are not projectile weapons give 0 rounds, and UseAmmoStealer2
		// then returns without doing anything.
		InvItem weapon = agent.inventory.equippedWeapon;
		int ammo = 0;
		if (weapon != null && weapon.itemType == "WeaponProjectile" && weapon.invItemName != "Fist")
		{
			ammo = weapon.invItemCount;
		}
		UseAmmoStealer2(agent, interactingAgent, (float)ammo);
	}

	/// <summary>
	/// Moves ammoAmount rounds from the agent's gun to the player's guns.
	/// </summary>
	public void UseAmmoStealer2(Agent agent, Agent interactingAgent, float ammoAmount)
	{
		int ammo = (int)ammoAmount;
		if (ammo <= 0)
		{
			return;
		}
		if (interactingAgent.localPlayer)
		{
			// The local player's first projectile weapon with a name takes all the stolen rounds.
			// For example, 12 rounds taken from a gun add 12 to that one weapon.
			for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
			{
				InvItem item = interactingAgent.inventory.InvItemList[i];
				if (item.itemType == "WeaponProjectile" && item.invItemName != null && item.invItemName != "")
				{
					item.invItemCount += ammo;
					break;
				}
			}
		}
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, "UseAmmoStealer2", ammoAmount);
			return;
		}
		InvItem weapon = agent.inventory.equippedWeapon;
		if (weapon != null && weapon.itemType == "WeaponProjectile")
		{
			// The server takes the rounds from the agent's equipped gun, never going below 0: a
			// gun with 8 rounds that loses 12 ends at 0.
			weapon.invItemCount = Mathf.Max(0, weapon.invItemCount - ammo);
		}
	}

	/// <summary>
	/// Sets off the remote bombs one after another.
	/// </summary>
	public IEnumerator UseBombTrigger(Agent agent, List<PlayfieldObject> objs)
	{
		// explosiveStimulatorRunning stays true for the whole sequence. Every entry takes a 0.2
		// second step, even one that is not an Item, so 3 entries take about 0.6 seconds.
		agent.oma.explosiveStimulatorRunning = true;
		for (int i = 0; i < objs.Count; i++)
		{
			Item bomb = objs[i] as Item;
			if (bomb != null)
			{
				bomb.owner = agent;
				bomb.Explode();
			}
			yield return new WaitForSeconds(0.2f);
		}
		agent.oma.explosiveStimulatorRunning = false;
	}

	/// <summary>
	/// Makes the objects close by explode one after another.
	/// </summary>
	public IEnumerator UseExplosiveStimulator(Agent agent, List<PlayfieldObject> objs)
	{
		agent.oma.explosiveStimulatorRunning = true;
		for (int i = 0; i < objs.Count; i++)
		{
			ObjectReal objectReal = objs[i] as ObjectReal;
			// Objects that are already destroyed or being destroyed are skipped, but their 0.2
			// second step still counts.
			if (objectReal != null && !objectReal.destroyed && !objectReal.destroying)
			{
				objectReal.HackExplode(agent);
			}
			yield return new WaitForSeconds(0.2f);
		}
		agent.oma.explosiveStimulatorRunning = false;
	}

	// ---------------------------------------------------------------- courier

	/// <summary>
	/// The agent hands the player a courier package for the ATM; the time allowed follows from
	/// the distance to the ATM, measured by pathfinding.
	/// </summary>
	public void GetCourierPackage(Agent agent, Agent interactingAgent, int effectTime, bool brokenPackage)
	{
		// The local player gets the package at once, a broken one when brokenPackage is set, and
		// the damage it carries starts at 0. A client forwards effectTime under a name that says
		// which kind of package it is.
		if (interactingAgent.localPlayer)
		{
			InvItem package = new InvItem();
			package.invItemName = brokenPackage ? "CourierPackageBroken" : "CourierPackage";
			package.invItemCount = 1;
			package.SetupDetails(false);
			interactingAgent.inventory.AddItem(package);
			interactingAgent.courierPackageDamage = 0f;
		}
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, brokenPackage ? "GetCourierPackageBroken" : "GetCourierPackage", (float)effectTime);
			return;
		}
		// The agent no longer holds the package but remembers that it once did.
		agent.oma.hasCourierPackage = false;
		agent.oma.previouslyHadCourierPackage = true;
		// The package goes to the nearest working ATM, which becomes the courier's target.
		ATMMachine atm = null;
		// A large starting distance, so the first ATM that qualifies is always taken as the
		// nearest so far.
		float nearestDist = 1000000f;
		for (int i = 0; i < agent.gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = agent.gc.objectRealList[i];
			if (objectReal.objectName == "ATMMachine" && !objectReal.destroyed && objectReal.functional)
			{
				float dist = Vector2.Distance(objectReal.tr.position, agent.tr.position);
				if (dist < nearestDist)
				{
					nearestDist = dist;
					atm = (ATMMachine)objectReal;
				}
			}
		}
		// With no working ATM on the map the delivery is never set up and no time is given.
		if (atm == null)
		{
			return;
		}
		atm.readyForDelivery = true;
		atm.isBigQuestObject = true;
		atm.bigQuestType = "Courier";
		atm.showBigQuestMarker = true;
		atm.bigQuestMarkerAlwaysSeen = true;
		// The Contains check keeps the same ATM from being added to bigQuestObjectList twice when
		// deliveries repeat.
		if (!agent.gc.quests.bigQuestObjectList.Contains(atm))
		{
			agent.gc.quests.bigQuestObjectList.Add(atm);
		}
		atm.SpawnNewMapMarker();
		if (agent.gc.multiplayerMode)
		{
			agent.gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(atm.objectNetID, "Courier", false);
		}
		// The path is measured from the agent to the ATM, and the player, the "AtDeliveryAgent"
		// tag, effectTime and brokenPackage are passed along with it.
		agent.pathfindingAI.FindPathDist(atm.tr.position, interactingAgent, "AtDeliveryAgent", effectTime, brokenPackage);
	}

	/// <summary>
	/// The path length for a delivery is known: the player gets the time to make it, plus any
	/// time carried over.
	/// </summary>
	public void FoundCourierPackageDistance(float distance, Agent player, bool atATM, int effectTime, bool brokenPackage)
	{
		if (player == null)
		{
			return;
		}
		// Half the path length plus 10 seconds, kept between 15 and 200, and then effectTime is
		// added. For example, a distance of 50 gives 25 + 10 = 35, and an effectTime of 5 makes
		// 40. A distance of 0 gives 10, raised to 15, and 500 gives 260, cut to 200.
		int time = Mathf.Clamp((int)(distance / 2f) + 10, 15, 200) + effectTime;
		if (atATM)
		{
			// Measured from the next delivery agent: the player goes to fetch the package there.
			player.statusEffects.AddStatusEffect("DeliverPackage", time);
		}
		else
		{
			// Any running DeliverPackage timer is removed first, so the new time replaces it
			// instead of stacking with it.
			player.statusEffects.RemoveStatusEffect("DeliverPackage", false);
			player.statusEffects.AddStatusEffect("DeliverPackage", time);
		}
	}

	public void DeliverPackageBroken(Agent agent, Agent interactingAgent)
	{
		// On the player's own machine the broken package is destroyed and the player says it
		// failed, before any forwarding.
		if (interactingAgent.localPlayer && interactingAgent.inventory.HasItem("CourierPackageBroken"))
		{
			interactingAgent.inventory.DestroyItem(interactingAgent.inventory.FindItem("CourierPackageBroken"));
			interactingAgent.SayDialogue("DeliveryFail");
		}
		if (SendToServer(agent, interactingAgent, "DeliverPackageBroken"))
		{
			return;
		}
		// The agent no longer expects the package, turns Annoyed, and the player's delivery timer
		// ends.
		agent.oma.hasCourierPackage = false;
		agent.oma.previouslyHadCourierPackage = true;
		agent.relationships.SetRel(interactingAgent, "Annoyed");
		interactingAgent.statusEffects.RemoveStatusEffect("DeliverPackage", false);
	}

	// ---------------------------------------------------------------- bodyguarding

	/// <summary>
	/// The player takes on guarding the agent: it follows the player as a guarded client.
	/// </summary>
	public void GuardSequence(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "GuardSequence"))
		{
			return;
		}
		// guardSequence marks the agent, which then joins the player's party under
		// "HireUnofficially".
		agent.guardSequence = true;
		agent.relationships.StartCoroutine(agent.relationships.joinPartyDelay(interactingAgent, "HireUnofficially"));
	}

	// ---------------------------------------------------------------- the mayor and the election

	public void MayorGiveHat(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "MayorGiveHat"))
		{
			return;
		}
		// When the agent has a MayorHat it is moved to the player; when it has none, a new hat is
		// made for the player.
		InvItem hat = agent.inventory.FindItem("MayorHat");
		if (hat == null)
		{
			hat = new InvItem();
			hat.invItemName = "MayorHat";
			hat.invItemCount = 1;
			hat.SetupDetails(false);
			interactingAgent.inventory.AddItem(hat);
		}
		else
		{
			MoveItem(agent, interactingAgent, hat);
		}
	}

	public void AskMayorHat(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "AskMayorHat"))
		{
			return;
		}
		// Succeeds when Random.Range(0, 100), which gives 0 to 99, is below the mayor-hat ask
		// percentage; a failure leaves the agent Annoyed.
		if (Random.Range(0, 100) < agent.relationships.FindAskMayorHatPercentage(interactingAgent, false))
		{
			MayorGiveHat(agent, interactingAgent);
		}
		else
		{
			agent.relationships.SetRel(interactingAgent, "Annoyed");
		}
	}

	public void ThreatenMayor(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ThreatenMayor"))
		{
			return;
		}
		// A failed threat makes the agent Hateful and hands over nothing; a successful one makes
		// it submit and then give up the hat.
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
		MayorGiveHat(agent, interactingAgent);
	}

	private void GiveMayorBadge(Agent agent, Agent interactingAgent)
	{
		// MoveItem ignores a null item, so an agent without a MayorBadge gives nothing.
		MoveItem(agent, interactingAgent, agent.inventory.FindItem("MayorBadge"));
	}

	public void GiveMeMayorBadge(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "GiveMeMayorBadge"))
		{
			return;
		}
		GiveMayorBadge(agent, interactingAgent);
	}

	public void BribeMayorBadgeMoney(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BribeMayorBadgeMoney"))
		{
			return;
		}
		GiveMayorBadge(agent, interactingAgent);
	}

	public void BribeMayorBadge(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BribeMayorBadge"))
		{
			return;
		}
		GiveMayorBadge(agent, interactingAgent);
	}

	public void ThreatenMayorBadge(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ThreatenMayorBadge"))
		{
			return;
		}
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
		GiveMayorBadge(agent, interactingAgent);
	}

	/// <summary>
	/// The guard at the mayor's elevator lets the player through.
	/// </summary>
	public void BribeMayorElevator(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BribeMayorElevator"))
		{
			return;
		}
		// Hate is always cleared, but an Aligned guard stays Aligned instead of dropping to
		// Friendly.
		agent.relationships.SetRelHate(interactingAgent, 0);
		if (agent.relationships.GetRelCode(interactingAgent) != relStatus.Aligned)
		{
			agent.relationships.SetRel(interactingAgent, "Friendly");
		}
	}

	/// <summary>
	/// The agent votes for the player.
	/// </summary>
	public void ElectionBribe(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ElectionBribe"))
		{
			return;
		}
		// The agent's own vote is marked for the player, and the player's main score goes up by
		// exactly 1.
		agent.SetChangeElectionPoints(interactingAgent);
		interactingAgent.ChangeMainElectionScore(1);
	}

	/// <summary>
	/// The player campaigns: numPoints are added to the player's score.
	/// </summary>
	public void RunForOffice(Agent agent, Agent interactingAgent, int numPoints)
	{
		// numPoints is sent to the server as a float, and a value of 0 changes nothing.
		if (SendToServer(agent, interactingAgent, "RunForOffice", (float)numPoints))
		{
			return;
		}
		if (numPoints != 0)
		{
			interactingAgent.ChangeMainElectionScore(numPoints);
		}
	}

	/// <summary>
	/// The count is in: a player ahead in the vote gets the mayor's hat.
	/// </summary>
	public void GetElectionResults(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "GetElectionResults"))
		{
			return;
		}
		// isPlayer is checked against the length of electionScore before it is used as an index.
		// Only a score above 0 wins: a score of 0 or less, or an index out of range, gets
		// "NotFair".
		if (interactingAgent.isPlayer >= 0 && interactingAgent.isPlayer < agent.gc.sessionData.electionScore.Length && agent.gc.sessionData.electionScore[interactingAgent.isPlayer] > 0)
		{
			MayorGiveHat(agent, interactingAgent);
		}
		else
		{
			interactingAgent.SayDialogue("NotFair");
		}
	}

	/// <summary>
	/// The turntables of the agent's chunk, the ones a musician plays.
	/// </summary>
	private Turntables FindTurntables(Agent agent)
	{
		// Returns the first turntables that are not destroyed in the same startingChunk as the
		// agent, or null when there are none.
		for (int i = 0; i < agent.gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = agent.gc.objectRealList[i];
			if (objectReal.objectName == "Turntables" && objectReal.startingChunk == agent.startingChunk && !objectReal.destroyed)
			{
				return (Turntables)objectReal;
			}
		}
		return null;
	}

	/// <summary>
	/// The musician is paid to play bad music on its turntables; the crowd blames the musician.
	/// </summary>
	public void PlayBadMusic(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "PlayBadMusic"))
		{
			return;
		}
		Turntables turntables = FindTurntables(agent);
		if (turntables == null)
		{
			return;
		}
		if (!turntables.SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
			return;
		}
		// With no one at the turntables, the turntables blame the chunk's musician.
		Agent previous = turntables.interactingAgent;
		turntables.interactingAgent = null;
		turntables.PlayBadMusic();
		// The earlier user of the turntables is put back once the music has started.
		turntables.interactingAgent = previous;
	}

	/// <summary>
	/// The musician plays the player's evidence against the mayor on its turntables.
	/// </summary>
	public void PlayMayorEvidence(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "PlayMayorEvidence"))
		{
			return;
		}
		Turntables turntables = FindTurntables(agent);
		if (turntables != null)
		{
			turntables.PlayMayorEvidence(interactingAgent);
		}
	}
}

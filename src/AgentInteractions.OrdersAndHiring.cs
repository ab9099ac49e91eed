/*
 * Turns a pressed interaction button into an action. PressedButton first handles buttons that need
 * a further choice: a target through the inventory interface, an item through ShowUseOn, the quest
 * sheet or the shop. For every other button it charges the price and then dispatches to a named
 * handler. UseItemOnObject completes the item buttons. Follower orders and hiring either stop when
 * SendToServer reports true, or else write the agent's job fields (job, jobCode, jobBig,
 * assignedPos, assignedAgent, assignedObject) that steer it. LetGo clears those fields and the
 * party ties, and QuitEmploymentCheck calls it when the employer is dead or disliked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The choice of a button, items used on an agent, and the orders given to followers.
/// </summary>
public partial class AgentInteractions
{
	/// <summary>
	/// Targeted, item, quest, shop and transfusion buttons are handled before any payment and
	/// return early. Every remaining button pays first, then runs its handler, and always ends with
	/// StopInteraction, even when no case matches the text.
	/// </summary>
	public void PressedButton(Agent agent, Agent interactingAgent, string buttonText, int buttonPrice)
	{
		// With no interacting agent nothing happens at all, not even StopInteraction.
		if (interactingAgent == null)
		{
			return;
		}
		switch (buttonText)
		{
			case "Attack":
			case "AllAttack":
			case "GoHere":
			case "AllGoHere":
			case "StandGuard":
			case "CauseRuckus":
			case "LockpickDoor":
			case "HackSomething":
				// Orders that need a target: the player picks it next, and the choice comes back
				// through TargetObject or TargetAnywhere.
				interactor = interactingAgent;
				// Written on every targeted order, so an earlier AllAttack does not carry over to
				// a later single order.
				allAttack = buttonText == "AllAttack";
				agent.commander = interactingAgent;
				agent.StopInteraction();
				interactingAgent.mainGUI.invInterface.ShowTarget(agent, buttonText);
				// The commander is assigned both before and after StopInteraction and ShowTarget,
				// so the value stands once those calls have run.
				agent.commander = interactingAgent;
				// Returning here skips the price check and the final StopInteraction.
				return;
			case "OfferDrink":
			case "BribeQuestItem":
			case "BribeMayorBadge":
			case "MugItem":
				// The item is chosen from the inventory; UseItemOnObject finishes the action.
				agent.ShowUseOn(buttonText);
				// The interaction is left open so the item choice can still act on this agent.
				return;
			case "Quest":
				interactingAgent.mainGUI.ShowQuestSheet(agent);
				return;
			case "BuyItem":
				agent.ShowNPCChest();
				return;
			case "TransfuseBlood":
				// Up to 20 health, no more than the agent is missing.
				TransfuseBlood(agent, interactingAgent, Mathf.Clamp((int)(agent.healthMax - agent.health), 1, 20));
				agent.StopInteraction();
				return;
		}
		// Every other button costs its price first, if it has one.
		if (buttonPrice > 0 && !agent.moneySuccess(buttonPrice))
		{
			// A failed payment ends the interaction without running any handler.
			agent.StopInteraction();
			return;
		}
		switch (buttonText)
		{
			case "FollowMe": FollowMe(agent, interactingAgent); break;
			case "AllFollow": AllFollow(agent, interactingAgent); break;
			case "YouCanGo": YouCanGo(agent, interactingAgent); break;
			case "YoureFree": YoureFree(agent, interactingAgent); break;
			case "AssistMe": AssistMe(agent, interactingAgent); break;
			case "HireAsProtection": HireAsProtection(agent, interactingAgent); break;
			case "OfferOfficeDrone": OfferOfficeDrone(agent, interactingAgent); break;
			case "GetSlave": GetSlave(agent, interactingAgent); break;
			case "GiveMeKeyAndSafeCombination": GiveMeKeyAndSafeCombination(agent, interactingAgent); break;
			case "GiveMeKey": GiveMeKey(agent, interactingAgent); break;
			case "GiveMeSafeCombination": GiveMeSafeCombination(agent, interactingAgent); break;
			case "BuyKeyAndSafeCombination": BuyKeyAndSafeCombination(agent, interactingAgent); break;
			case "BuyKey": BuyKey(agent, interactingAgent); break;
			case "BuySafeCombination": BuySafeCombination(agent, interactingAgent); break;
			case "ThreatenKeyAndSafeCombination": ThreatenKeyAndSafeCombination(agent, interactingAgent); break;
			case "ThreatenKey": ThreatenKey(agent, interactingAgent); break;
			case "ThreatenSafeCombination": ThreatenSafeCombination(agent, interactingAgent); break;
			case "GiveMeQuestItem": GiveMeQuestItem(agent, interactingAgent); break;
			case "BribeQuestMoney": BribeQuestMoney(agent, interactingAgent); break;
			case "PayCops": PayCops(agent, interactingAgent); break;
			case "BribeCops": BribeCops(agent, interactingAgent); break;
			case "PromoteMeToSupercop": PromoteMeToSupercop(agent, interactingAgent); break;
			case "SuccessfulBribe": SuccessfulBribe(agent, interactingAgent); break;
			// Unlike the other handlers here, this one takes an extra true argument.
			case "BouncerTurnOffLaserEmitter": BouncerTurnOffLaserEmitter(agent, interactingAgent, true); break;
			case "BribeMayorElevator": BribeMayorElevator(agent, interactingAgent); break;
			case "BuyRound": BuyRound(agent, interactingAgent); break;
			case "AdministerTreatment": AdministerTreatment(agent, interactingAgent); break;
			case "CureAddiction": CureAddiction(agent, interactingAgent); break;
			case "BorrowMoney": BorrowMoney(agent, interactingAgent); break;
			case "PayBackDebt": PayBackDebt(agent, interactingAgent); break;
			case "PutMoneyTowardHome": PutMoneyTowardHome(agent, interactingAgent); break;
			case "FundResearch": FundResearch(agent, interactingAgent); break;
			case "BecomeUpperCruster": BecomeUpperCruster(agent, interactingAgent); break;
			case "PlayBadMusic": PlayBadMusic(agent, interactingAgent); break;
			case "PlayMayorEvidence": PlayMayorEvidence(agent, interactingAgent); break;
			case "SignUpToFight": SignUpToFight(agent, interactingAgent); break;
			case "ChallengeToFight": ChallengeToFight(agent, interactingAgent); break;
			case "PayOutFight": PayOutFight(agent, interactingAgent); break;
			case "AskMayorHat": AskMayorHat(agent, interactingAgent); break;
			case "ThreatenMayor": ThreatenMayor(agent, interactingAgent); break;
			case "GiveMeMayorBadge": GiveMeMayorBadge(agent, interactingAgent); break;
			case "BribeMayorBadgeMoney": BribeMayorBadgeMoney(agent, interactingAgent); break;
			case "ThreatenMayorBadge": ThreatenMayorBadge(agent, interactingAgent); break;
			case "ElectionBribe": ElectionBribe(agent, interactingAgent); break;
			case "RunForOffice": RunForOffice(agent, interactingAgent, 1); break;
			case "GetElectionResults": GetElectionResults(agent, interactingAgent); break;
			case "MugMoney": MugMoney(agent, interactingAgent); break;
			case "MugItem": MugItem(agent, interactingAgent); break;
			case "MugSlave": MugSlave(agent, interactingAgent); break;
			case "MugDrugsAlcohol": MugDrugsAlcohol(agent, interactingAgent); break;
			case "MugWeapons": MugWeapons(agent, interactingAgent); break;
			case "MugID": MugID(agent, interactingAgent); break;
			case "Shakedown": Shakedown(agent, interactingAgent); break;
			case "Threaten": Threaten(agent, interactingAgent); break;
			case "ThreatenMoney": ThreatenMoney(agent, interactingAgent); break;
			case "AskLeaveTown": AskLeaveTown(agent, interactingAgent); break;
			case "ThreatenLeaveTown": ThreatenLeaveTown(agent, interactingAgent); break;
			case "GetCourierPackage": GetCourierPackage(agent, interactingAgent, 0, false); break;
			case "DeliverPackageBroken": DeliverPackageBroken(agent, interactingAgent); break;
			case "GuardSequence": GuardSequence(agent, interactingAgent); break;
			case "ReviveBodyguard": ReviveBodyguard(agent, interactingAgent); break;
			case "RemoveSlaveHelmetHack": RemoveSlaveHelmetHack(agent, interactingAgent); break;
			case "BlowUpHelmet": BlowUpHelmet(agent, interactingAgent); break;
			case "TieSlaveHelmetToRemote": TieSlaveHelmetToRemote(agent, interactingAgent, 0f); break;
			case "TamperRobotAim": TamperRobotAim(agent, interactingAgent); break;
			case "RobotEnrage": RobotEnrage(agent, interactingAgent); break;
		}
		// Reached after every dispatched handler and after any button text the second switch does
		// not know.
		agent.StopInteraction();
	}

	/// <summary>
	/// An item chosen from the inventory after a button that asks for one (OfferDrink,
	/// BribeQuestItem, BribeMayorBadge, MugItem). Returns whether the item can be used; only
	/// combineType "Combine" (the slot's click) acts, the use-on list's rebuild ("") only asks.
	/// </summary>
	public bool UseItemOnObject(Agent agent, Agent interactingAgent, InvItem item, int slotNum, string combineType, string useOnType)
	{
		// The same method answers both the use-on list (combineType "") and the slot click
		// ("Combine"), and only the click changes inventories.
		if (interactingAgent == null || item == null)
		{
			return false;
		}
		if (useOnType == "OfferDrink")
		{
			// The same drinks that DetermineButtons offers the button for.
			if (!(item.invItemName == "Beer" || item.invItemName == "Whiskey" || item.invItemName == "Cocktail"))
			{
				// The refusal sound plays only on a click, so rebuilding the list stays silent.
				if (combineType == "Combine")
				{
					agent.gc.audioHandler.Play(interactingAgent, "CantDo");
				}
				return false;
			}
			if (combineType == "Combine")
			{
				// One drink is taken from the player's stack before OfferDrink runs.
				interactingAgent.inventory.SubtractFromItemCount(item, 1);
				OfferDrink(agent, item.invItemName, interactingAgent);
				agent.StopInteraction();
			}
			return true;
		}
		if (useOnType == "BribeQuestItem" || useOnType == "BribeMayorBadge" || useOnType == "MugItem")
		{
			// The item has to be worth at least what money would cost.
			int needed;
			// Each item button is compared against the money cost of its matching money action.
			// For example, if the bribe costs 50 and the item is judged worth 40, the item is
			// refused.
			if (useOnType == "BribeQuestItem")
			{
				needed = agent.determineMoneyCost("BribeQuest");
			}
			else if (useOnType == "BribeMayorBadge")
			{
				needed = agent.determineMoneyCost("BribeMayorBadge");
			}
			else
			{
				needed = agent.determineMoneyCost("Mug");
			}
			int worth = agent.determineMoneyCost(item, item.itemValue, useOnType == "MugItem" ? "MugItem" : "BribeItem");
			// Quest items and Money are never accepted, whatever they are worth.
			if (item.questItem || worth < needed || item.invItemName == "Money")
			{
				if (combineType == "Combine")
				{
					agent.gc.audioHandler.Play(interactingAgent, "CantDo");
				}
				return false;
			}
			// For the list rebuild, a passing item is reported as usable and nothing else happens.
			if (combineType != "Combine")
			{
				return true;
			}
			// A fresh single-count item is built from the name, so the agent receives one unit and
			// not the player's stack.
			InvItem given = new InvItem();
			given.invItemName = item.invItemName;
			given.invItemCount = 1;
			given.SetupDetails(false);
			// The transfer is finished before the handler runs, so the handler sees the agent
			// already holding the item.
			interactingAgent.inventory.SubtractFromItemCount(item, 1);
			agent.inventory.AddItem(given);
			if (useOnType == "BribeQuestItem")
			{
				BribeQuestItem(agent, interactingAgent);
			}
			else if (useOnType == "BribeMayorBadge")
			{
				BribeMayorBadge(agent, interactingAgent);
			}
			else
			{
				MugItem(agent, interactingAgent);
			}
			agent.StopInteraction();
			return true;
		}
		// Any other useOnType has no item use here.
		return false;
	}

	// ---------------------------------------------------------------- followers

	public void FollowMe(Agent agent, Agent interactingAgent)
	{
		// When SendToServer reports true, nothing changes locally.
		if (SendToServer(agent, interactingAgent, "FollowMe"))
		{
			return;
		}
		// The big job and all assignments are cleared, so no earlier order keeps steering the
		// follower.
		agent.job = "Follow";
		agent.jobCode = jobType.Follow;
		agent.jobBig = "";
		agent.jobBigCode = jobType.None;
		agent.assignedPos = Vector3.zero;
		agent.assignedAgent = null;
		agent.assignedObject = null;
		agent.SetFollowing(interactingAgent);
		agent.SetTraversable("");
		agent.gc.audioHandler.Play(agent, "AgentOK");
	}

	/// <summary>
	/// Orders every living employee or slave of the player who can understand them to follow. The
	/// agent argument only supplies the game controller and its agent list.
	/// </summary>
	public void AllFollow(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "AllFollow"))
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			if (!other.dead && (other.employer == interactingAgent || other.slaveOwners.Contains(interactingAgent)) && other.CanUnderstandEachOther(interactingAgent, true, false))
			{
				// Each follower goes through its own FollowMe, so each one gets the same
				// SendToServer check and job reset.
				other.agentInteractions.FollowMe(other, interactingAgent);
			}
		}
	}

	public void YouCanGo(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "YouCanGo"))
		{
			return;
		}
		// LetGo does not play a sound, so the acknowledgement is added here.
		LetGo(agent, interactingAgent);
		agent.gc.audioHandler.Play(agent, "AgentOK");
	}

	/// <summary>
	/// Ends the employment: the agent stops following and its party ties revert.
	/// </summary>
	public void LetGo(Agent agent, Agent interactingAgent)
	{
		agent.job = "";
		agent.jobCode = jobType.None;
		agent.jobBig = "";
		agent.jobBigCode = jobType.None;
		agent.assignedPos = Vector3.zero;
		agent.assignedAgent = null;
		agent.assignedObject = null;
		// Following and employer are cleared only when they point at this interacting agent, so a
		// tie to someone else survives.
		if (agent.following == interactingAgent)
		{
			agent.SetFollowing(null);
		}
		if (agent.employer == interactingAgent)
		{
			agent.SetEmployer(null);
		}
		// Kills counted for the employer start again from zero for any later employer.
		agent.killsForEmployer = 0;
		agent.SetTraversable("");
		agent.relationships.LeaveParty(agent);
	}

	/// <summary>
	/// Run while a follower waits by its employer: a follower whose employer is gone, or now
	/// hated, quits.
	/// </summary>
	public void QuitEmploymentCheck(Agent agent)
	{
		Agent employer = agent.employer;
		// Followers held as slaves never quit through this check, and neither does an agent
		// without an employer.
		if (employer == null || agent.slaveOwners.Count > 0)
		{
			return;
		}
		relStatus rel = agent.relationships.GetRelCode(employer);
		// Only a dead employer or a relationship of Hostile or Annoyed ends the job. Any other
		// status keeps the follower.
		if (employer.dead || rel == relStatus.Hostile || rel == relStatus.Annoyed)
		{
			LetGo(agent, employer);
		}
	}

	public void GoHere(Agent agent, Agent interactingAgent, Vector2 goPos)
	{
		// Off the server, the order is sent as a command tagged "GoHere" and applied on the
		// server.
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.CallCmdAgentGoHere(agent.objectNetID, goPos, "GoHere");
			return;
		}
		agent.job = "GoHere";
		agent.jobCode = jobType.GoHere;
		// jobBig is set as well, unlike CauseRuckus, so the order is recorded at both levels.
		agent.jobBig = "GoHere";
		agent.jobBigCode = jobType.GoHere;
		// The 2D point is placed at z = 0 before it is stored and used as the final destination.
		agent.assignedPos = new Vector3(goPos.x, goPos.y, 0f);
		agent.assignedAgent = null;
		agent.assignedObject = null;
		agent.SetFinalDestPosition(agent.assignedPos);
	}

	public void CauseRuckus(Agent agent, Agent interactingAgent, Vector2 goPos)
	{
		if (!agent.gc.serverPlayer)
		{
			// Shares the go-here command and is told apart only by its "Ruckus" tag.
			interactingAgent.objectMult.CallCmdAgentGoHere(agent.objectNetID, goPos, "Ruckus");
			return;
		}
		// Only job and assignedPos change here. jobBig and the final destination are left as they
		// were.
		agent.job = "Ruckus";
		agent.jobCode = jobType.Ruckus;
		agent.assignedPos = new Vector3(goPos.x, goPos.y, 0f);
		agent.assignedAgent = null;
		agent.assignedObject = null;
	}

	/// <summary>
	/// Orders the agent to attack a target. An object is attacked through its object agent.
	/// noSound leaves out the agent's acknowledgement.
	/// </summary>
	public void Attack(Agent agent, Agent interactingAgent, PlayfieldObject target, bool noSound)
	{
		if (target == null)
		{
			return;
		}
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.CallCmdAgentAttack(agent.objectNetID, target.objectNetID);
			return;
		}
		Agent targetAgent;
		// An attack job points at an Agent, so an object target uses its object agent, which is
		// spawned first if it does not exist.
		if (target.playfieldObjectType == "ObjectReal")
		{
			ObjectReal objectReal = (ObjectReal)target;
			if (objectReal.objectAgent == null)
			{
				objectReal.SpawnObjectAgent();
			}
			targetAgent = objectReal.objectAgent;
		}
		else
		{
			targetAgent = (Agent)target;
		}
		// If there is still no agent to attack, no job is set.
		if (targetAgent == null)
		{
			return;
		}
		agent.job = "Attack";
		agent.jobCode = jobType.Attack;
		agent.assignedAgent = targetAgent;
		agent.assignedObject = null;
		agent.assignedPos = Vector3.zero;
		if (!noSound)
		{
			agent.gc.audioHandler.Play(agent, "AgentOK");
		}
	}

	public void LockpickDoor(Agent agent, Agent interactingAgent, PlayfieldObject door)
	{
		if (door == null)
		{
			return;
		}
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, "LockpickDoor", door.objectNetID);
			return;
		}
		agent.job = "LockpickDoor";
		agent.jobCode = jobType.LockpickDoor;
		// The door is cast to ObjectReal, and its current position becomes the assigned position.
		agent.assignedObject = (ObjectReal)door;
		agent.assignedAgent = null;
		agent.assignedPos = door.tr.position;
		agent.gc.audioHandler.Play(agent, "AgentOK");
	}

	public void HackSomething(Agent agent, Agent interactingAgent, PlayfieldObject target)
	{
		if (target == null)
		{
			return;
		}
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, "HackSomething", target.objectNetID);
			return;
		}
		agent.job = "HackSomething";
		agent.jobCode = jobType.HackSomething;
		// Agents and objects go into separate fields, and the other field is cleared so only one
		// target is set.
		if (target.playfieldObjectType == "Agent")
		{
			agent.assignedAgent = (Agent)target;
			agent.assignedObject = null;
		}
		else
		{
			agent.assignedObject = (ObjectReal)target;
			agent.assignedAgent = null;
		}
		agent.assignedPos = target.tr.position;
		agent.gc.audioHandler.Play(agent, "AgentOK");
	}

	// ---------------------------------------------------------------- hiring

	private void Hire(Agent agent, Agent interactingAgent, string joinType)
	{
		// The follower limit is checked before any sound or forwarding, so a full party gives no
		// join sound.
		if (!interactingAgent.CanHaveMoreFollowers(true))
		{
			return;
		}
		// The join sound plays only for the local player, before the request may be forwarded.
		if (interactingAgent.localPlayer)
		{
			agent.gc.audioHandler.Play(agent, "AgentJoin");
		}
		if (SendToServer(agent, interactingAgent, joinType))
		{
			return;
		}
		// Joining happens through a relationships coroutine that receives the join type, so the
		// hire takes effect later and not within this call.
		agent.relationships.StartCoroutine(agent.relationships.joinPartyDelay(interactingAgent, joinType));
	}

	public void HireAsProtection(Agent agent, Agent interactingAgent)
	{
		Hire(agent, interactingAgent, "HireAsProtection");
	}

	public void AssistMe(Agent agent, Agent interactingAgent)
	{
		Hire(agent, interactingAgent, "AssistMe");
	}

	/// <summary>
	/// Hired without pay: spawned followers and the ones a quest or item brings along.
	/// </summary>
	public void HireUnofficially(Agent agent, Agent interactingAgent)
	{
		if (interactingAgent == null)
		{
			return;
		}
		// Unlike Hire, there is no follower limit check and no join sound.
		if (SendToServer(agent, interactingAgent, "HireUnofficially"))
		{
			return;
		}
		agent.relationships.StartCoroutine(agent.relationships.joinPartyDelay(interactingAgent, "HireUnofficially"));
	}

	/// <summary>
	/// An office drone is offered a way out of the office; it can be offered once, and comes
	/// along if it likes the player enough.
	/// </summary>
	public void OfferOfficeDrone(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "OfferOfficeDrone"))
		{
			return;
		}
		// Set before the roll, so the offer counts as used whether the drone comes or not.
		agent.oma.offeredOfficeDrone = true;
		// Random.Range with ints gives 0 to 99. With an ask percentage of 60, rolls 0 to 59
		// succeed, which is 60 in 100. The player must also have room for another follower;
		// otherwise the drone says CantCome.
		if (Random.Range(0, 100) < agent.relationships.FindAskPercentage(interactingAgent, false) && interactingAgent.CanHaveMoreFollowers(true))
		{
			agent.relationships.StartCoroutine(agent.relationships.joinPartyDelay(interactingAgent, "HireUnofficially"));
		}
		else
		{
			agent.SayDialogue("CantCome");
		}
	}
}

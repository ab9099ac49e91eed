/*
 * Carries out trades and pressure between a player and an agent: moving keys, safe combinations
 * and quest items, bribes, threats, gang mugging and cop-bot accosting, protection money, leaving
 * town, loans, drinks, healing, blood transfusion, revival and fights. The private helpers at the
 * top are the building blocks: MoveItem copies an item to the receiver and destroys the original,
 * ThreatWorks rolls against the threat percentage, ThreatFailed and Submit set the result of a
 * threat, and GiveMoney adds money. Public methods mostly stop after a SendToServer check that
 * returns true. Steps meant only for the player's own machine, such as sounds, handing over items
 * or becoming special, run before that check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dealings with an agent: keys and safe combinations, quest items, bribes, threats, mugging,
/// the law, money, drinks, treatment and fights. On a client each action goes to the server;
/// the server rolls any chance and applies the result.
/// </summary>
public partial class AgentInteractions
{
	/// <summary>
	/// A null item is ignored, so asking for an item the agent lacks does nothing. Otherwise a new
	/// item with the same name, count and contents is added to the receiver before the original is
	/// destroyed.
	/// </summary>
	private void MoveItem(Agent from, Agent to, InvItem item)
	{
		if (item == null)
		{
			return;
		}
		InvItem copy = new InvItem();
		copy.invItemName = item.invItemName;
		copy.invItemCount = item.invItemCount;
		copy.contents = item.contents;
		copy.SetupDetails(false);
		to.inventory.AddItem(copy);
		from.inventory.DestroyItem(item);
	}

	private void MoveItem(Agent from, Agent to, string itemName)
	{
		MoveItem(from, to, from.inventory.FindItem(itemName));
	}

	private void GiveMoney(Agent to, int amount)
	{
		// Amounts of zero or less add nothing.
		if (amount > 0)
		{
			to.inventory.AddItem("Money", amount);
		}
	}

	private bool ThreatWorks(Agent agent, Agent interactingAgent)
	{
		// Random.Range(0, 100) gives 0 to 99, so a threat percentage of 40 succeeds on 40 of the
		// 100 results, and a percentage of 0 never succeeds.
		return Random.Range(0, 100) < agent.relationships.FindThreat(interactingAgent, false);
	}

	private void ThreatFailed(Agent agent, Agent interactingAgent)
	{
		// A failed threat always leaves the agent Hateful with hate 5, whatever it felt before.
		agent.relationships.SetRelHate(interactingAgent, 5);
		agent.relationships.SetRel(interactingAgent, "Hateful");
		agent.gc.audioHandler.Play(agent, "AgentAnnoyed");
	}

	private void Submit(Agent agent, Agent interactingAgent)
	{
		// An Aligned agent stays Aligned; any other agent has its hate cleared and becomes
		// Submissive.
		if (agent.relationships.GetRelCode(interactingAgent) != relStatus.Aligned)
		{
			agent.relationships.SetRelHate(interactingAgent, 0);
			agent.relationships.SetRel(interactingAgent, "Submissive");
		}
	}

	// ---------------------------------------------------------------- keys and combinations

	public void GiveMeKeyAndSafeCombination(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "GiveMeKeyAndSafeCombination"))
		{
			return;
		}
		// Each item is moved on its own, so an agent holding only one of the two still hands that
		// one over.
		MoveItem(agent, interactingAgent, "Key");
		MoveItem(agent, interactingAgent, "SafeCombination");
	}

	public void GiveMeKey(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "GiveMeKey"))
		{
			return;
		}
		MoveItem(agent, interactingAgent, "Key");
	}

	public void GiveMeSafeCombination(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "GiveMeSafeCombination"))
		{
			return;
		}
		MoveItem(agent, interactingAgent, "SafeCombination");
	}

	public void BuyKeyAndSafeCombination(Agent agent, Agent interactingAgent)
	{
		// The buying sound plays only on the player's own machine, and it plays before the
		// SendToServer check.
		if (interactingAgent.localPlayer)
		{
			agent.gc.audioHandler.Play(agent, "BuyItem");
		}
		if (SendToServer(agent, interactingAgent, "BuyKeyAndSafeCombination"))
		{
			return;
		}
		MoveItem(agent, interactingAgent, "Key");
		MoveItem(agent, interactingAgent, "SafeCombination");
	}

	public void BuyKey(Agent agent, Agent interactingAgent)
	{
		if (interactingAgent.localPlayer)
		{
			agent.gc.audioHandler.Play(agent, "BuyItem");
		}
		if (SendToServer(agent, interactingAgent, "BuyKey"))
		{
			return;
		}
		MoveItem(agent, interactingAgent, "Key");
	}

	public void BuySafeCombination(Agent agent, Agent interactingAgent)
	{
		if (interactingAgent.localPlayer)
		{
			agent.gc.audioHandler.Play(agent, "BuyItem");
		}
		if (SendToServer(agent, interactingAgent, "BuySafeCombination"))
		{
			return;
		}
		MoveItem(agent, interactingAgent, "SafeCombination");
	}

	public void ThreatenKeyAndSafeCombination(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ThreatenKeyAndSafeCombination"))
		{
			return;
		}
		// All three threaten variants roll once; on a failure nothing is handed over.
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
		MoveItem(agent, interactingAgent, "Key");
		MoveItem(agent, interactingAgent, "SafeCombination");
	}

	public void ThreatenKey(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ThreatenKey"))
		{
			return;
		}
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
		MoveItem(agent, interactingAgent, "Key");
	}

	public void ThreatenSafeCombination(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ThreatenSafeCombination"))
		{
			return;
		}
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
		MoveItem(agent, interactingAgent, "SafeCombination");
	}

	// ---------------------------------------------------------------- quests

	public void GiveMeQuestItem(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "GiveMeQuestItem"))
		{
			return;
		}
		// Passes on whatever FindQuestItem returns; a null result moves nothing.
		MoveItem(agent, interactingAgent, FindQuestItem(agent));
	}

	public void BribeQuestMoney(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BribeQuestMoney"))
		{
			return;
		}
		MoveItem(agent, interactingAgent, FindQuestItem(agent));
		agent.relationships.SetRel(interactingAgent, "Friendly");
	}

	public void BribeQuestItem(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BribeQuestItem"))
		{
			return;
		}
		MoveItem(agent, interactingAgent, FindQuestItem(agent));
		agent.relationships.SetRel(interactingAgent, "Friendly");
	}

	/// <summary>
	/// Makes the agent and the others of its chunk who are on its side friendly to the player,
	/// as a quest or a delivery sends the player to them.
	/// </summary>
	public void BecomeFriendlyWithAlliesAllInChunk(Agent agent, Agent interactingAgent)
	{
		// Runs only on the server and only with a player. Agents in chunk 0 never gather allies,
		// since the chunk must be nonzero.
		if (!agent.gc.serverPlayer || interactingAgent == null)
		{
			return;
		}
		List<Agent> group = new List<Agent>();
		group.Add(agent);
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			if (other != agent && other.isPlayer == 0 && !other.dead && other.startingChunk == agent.startingChunk && agent.startingChunk != 0)
			{
				relStatus rel = other.relationships.GetRelCode(agent);
				// Only living non-players in the same chunk that are Aligned or Loyal to the agent
				// join the group.
				if (rel == relStatus.Aligned || rel == relStatus.Loyal)
				{
					group.Add(other);
				}
			}
		}
		for (int i = 0; i < group.Count; i++)
		{
			Agent member = group[i];
			relStatus relToPlayer = member.relationships.GetRelCode(interactingAgent);
			// Members already Aligned, Loyal, Submissive or Friendly toward the player are left
			// alone, so none of them is lowered to Friendly.
			if (relToPlayer != relStatus.Aligned && relToPlayer != relStatus.Loyal && relToPlayer != relStatus.Submissive && relToPlayer != relStatus.Friendly)
			{
				member.relationships.SetRelHate(interactingAgent, 0);
				member.relationships.SetRel(interactingAgent, "Friendly");
			}
		}
	}

	// ---------------------------------------------------------------- bribes and the law

	public void SuccessfulBribe(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "SuccessfulBribe"))
		{
			return;
		}
		// Both hate and strikes go back to 0. An Aligned agent keeps Aligned; any other becomes
		// Friendly.
		agent.relationships.SetRelHate(interactingAgent, 0);
		agent.relationships.SetStrikes(interactingAgent, 0);
		if (agent.relationships.GetRelCode(interactingAgent) != relStatus.Aligned)
		{
			agent.relationships.SetRel(interactingAgent, "Friendly");
		}
	}

	private bool IsCop(Agent other)
	{
		return other.agentName == "Cop" || other.agentName == "Cop2" || other.agentName == "CopBot";
	}

	public void BribeCops(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BribeCops"))
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			// Affects every living cop on the map, not only the one bribed. Only Annoyed or
			// Hostile cops drop to Neutral; friendlier ones keep their relation.
			if (IsCop(other) && !other.dead)
			{
				other.relationships.SetStrikes(interactingAgent, 0);
				other.relationships.SetRelHate(interactingAgent, 0);
				relStatus rel = other.relationships.GetRelCode(interactingAgent);
				if (rel == relStatus.Annoyed || rel == relStatus.Hostile)
				{
					other.relationships.SetRel(interactingAgent, "Neutral");
				}
			}
		}
	}

	public void PayCops(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "PayCops"))
		{
			return;
		}
		// Both owed levels are cleared before the cops are bribed. BribeCops makes its own
		// SendToServer check.
		interactingAgent.statusEffects.RemoveStatusEffect("OweCops1");
		interactingAgent.statusEffects.RemoveStatusEffect("OweCops2");
		BribeCops(agent, interactingAgent);
	}

	/// <summary>
	/// A cop player becomes a supercop, and goes on as one.
	/// </summary>
	public void PromoteMeToSupercop(Agent agent, Agent interactingAgent)
	{
		// The local player requests the promotion and never reaches the SendToServer check.
		// Because of the serverPlayer test inside the loop, only the server turns the cops
		// Aligned.
		if (interactingAgent.localPlayer)
		{
			interactingAgent.objectMult.CallCmdBecomeSuperSpecial();
			agent.gc.audioHandler.Play(interactingAgent, "Success");
		}
		else if (SendToServer(agent, interactingAgent, "PromoteMeToSupercop"))
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			if (agent.gc.serverPlayer && IsCop(other) && !other.dead)
			{
				other.relationships.SetRelHate(interactingAgent, 0);
				other.relationships.SetRel(interactingAgent, "Aligned");
			}
		}
	}

	public void BouncerTurnOffLaserEmitter(Agent agent, Agent interactingAgent, bool fromInteraction)
	{
		// The action name that is sent records whether the call came from an interaction.
		if (SendToServer(agent, interactingAgent, fromInteraction ? "BouncerTurnOffLaserEmitter" : "BouncerTurnOffLaserEmitter2"))
		{
			return;
		}
		LaserEmitter nearest = null;
		float nearestDist = 1000000f;
		for (int i = 0; i < agent.gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = agent.gc.objectRealList[i];
			// Only a working laser emitter in the bouncer's own chunk counts, and the nearest one
			// is chosen. The sound plays only when the call came from an interaction.
			if (objectReal.objectName == "LaserEmitter" && objectReal.functional && objectReal.startingChunk == agent.startingChunk)
			{
				float dist = Vector2.Distance(objectReal.tr.position, agent.tr.position);
				if (dist < nearestDist)
				{
					nearestDist = dist;
					nearest = (LaserEmitter)objectReal;
				}
			}
		}
		if (nearest != null)
		{
			nearest.MakeNonFunctional(interactingAgent);
			if (fromInteraction)
			{
				agent.gc.audioHandler.Play(agent, "AgentOK");
			}
		}
	}

	// ---------------------------------------------------------------- threats and mugging

	public void Threaten(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "Threaten"))
		{
			return;
		}
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
	}

	public void ThreatenMoney(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ThreatenMoney"))
		{
			return;
		}
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
		// The payout is the agent's "Mug" money cost, and GiveMoney adds nothing if that cost is 0
		// or less.
		GiveMoney(interactingAgent, agent.determineMoneyCost("Mug"));
	}

	/// <summary>
	/// The player has paid off the gang that was mugging it: the whole gang leaves it alone.
	/// </summary>
	private void EndGangMugging(Agent agent, Agent interactingAgent)
	{
		// Every gang member and the agent itself are marked as done mugging, with doingMugging set
		// to -1. Annoyed members go back to Neutral; other relations keep their level, with hate
		// cleared.
		for (int i = 0; i < agent.gangMembers.Count; i++)
		{
			Agent member = agent.gangMembers[i];
			member.hasMugged = true;
			member.doingMugging = -1;
			member.relationships.SetRelHate(interactingAgent, 0);
			if (member.relationships.GetRelCode(interactingAgent) == relStatus.Annoyed)
			{
				member.relationships.SetRel(interactingAgent, "Neutral");
			}
		}
		agent.hasMugged = true;
		agent.doingMugging = -1;
		agent.relationships.SetRelHate(interactingAgent, 0);
		if (agent.relationships.GetRelCode(interactingAgent) == relStatus.Annoyed)
		{
			agent.relationships.SetRel(interactingAgent, "Neutral");
		}
		// The gangMugging flag is reset for every player, not only the one who paid.
		for (int i = 0; i < agent.gc.playerAgentList.Count; i++)
		{
			agent.gc.playerAgentList[i].gangMugging = 0;
		}
		agent.objectMult.SetGangMuggingOff();
	}

	/// <summary>
	/// The cop bot that accosted the player is satisfied and lets it go.
	/// </summary>
	private void EndAccost(Agent agent, Agent interactingAgent)
	{
		// The bot stops the accosting, and the player's copBotAccosting and the bot's doingMugging
		// are both set to -1.
		agent.relationships.StopMugging();
		interactingAgent.copBotAccosting = -1;
		agent.doingMugging = -1;
		agent.relationships.SetRelHate(interactingAgent, 0);
	}

	/// <summary>
	/// The player pays the gang that is mugging it (the price was taken with the button).
	/// </summary>
	public void MugMoney(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "MugMoney"))
		{
			return;
		}
		// The money goes into the gang agent's inventory.
		agent.inventory.AddItem("Money", agent.determineMoneyCost("Mug"));
		EndGangMugging(agent, interactingAgent);
	}

	/// <summary>
	/// The player hands the gang an item instead of money (the item was given through
	/// UseItemOnObject).
	/// </summary>
	public void MugItem(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "MugItem"))
		{
			return;
		}
		EndGangMugging(agent, interactingAgent);
	}

	/// <summary>
	/// The player gives up what the cop bot is looking for: its drugs and alcohol, or its
	/// weapons. The player's own items go on its own machine.
	/// </summary>
	private void HandOver(Agent agent, Agent interactingAgent, bool weapons)
	{
		// Runs only where the player is local, and it runs before the SendToServer check.
		if (!interactingAgent.localPlayer)
		{
			return;
		}
		List<InvItem> taken = new List<InvItem>();
		for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
		{
			InvItem item = interactingAgent.inventory.InvItemList[i];
			// Quest items and items without a name are never taken.
			if (item.invItemName == null || item.invItemName == "" || item.questItem)
			{
				continue;
			}
			if (weapons ? item.Categories.Contains("NonStandardWeapons") : (item.Categories.Contains("Drugs") || item.Categories.Contains("Alcohol")))
			{
				taken.Add(item);
			}
		}
		// The items are gathered first and destroyed in a second pass, so the inventory list is
		// never changed while it is being walked.
		for (int i = 0; i < taken.Count; i++)
		{
			interactingAgent.inventory.DestroyItem(taken[i]);
		}
	}

	public void MugDrugsAlcohol(Agent agent, Agent interactingAgent)
	{
		HandOver(agent, interactingAgent, false);
		if (SendToServer(agent, interactingAgent, "MugDrugsAlcohol"))
		{
			return;
		}
		EndAccost(agent, interactingAgent);
	}

	public void MugWeapons(Agent agent, Agent interactingAgent)
	{
		HandOver(agent, interactingAgent, true);
		if (SendToServer(agent, interactingAgent, "MugWeapons"))
		{
			return;
		}
		EndAccost(agent, interactingAgent);
	}

	/// <summary>
	/// The player shows its papers and the cop bot lets it go.
	/// </summary>
	public void MugID(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "MugID"))
		{
			return;
		}
		EndAccost(agent, interactingAgent);
	}

	/// <summary>
	/// The agent is put on the player's protection money: it pays a share from now on.
	/// </summary>
	public void Shakedown(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "Shakedown"))
		{
			return;
		}
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		Submit(agent, interactingAgent);
		// Agents this player already shakes down are counted before this one is marked, so the
		// first victim gives 0 and a third gives 2. FindShakedownAmount works from that count.
		int shookDownNum = 0;
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			if (agent.gc.agentList[i].shookDownAgent == interactingAgent)
			{
				shookDownNum++;
			}
		}
		agent.oma.shookDown = true;
		agent.shookDownAgent = interactingAgent;
		interactingAgent.objectMult.AddShakedownPerson(agent, interactingAgent.objectMult.FindShakedownAmount(shookDownNum), true);
		agent.gc.quests.AddBigQuestPoints(interactingAgent, agent, "Shakedown");
	}

	/// <summary>
	/// The player pays the gang with one of its slaves.
	/// </summary>
	public void MugSlave(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "MugSlave"))
		{
			return;
		}
		// The first living slave goes to the gang agent: it leaves the player's list and
		// employment, its owners become only the agent, and it follows the agent as Submissive.
		// The loop breaks right after the removal.
		for (int i = 0; i < interactingAgent.slavesOwned.Count; i++)
		{
			Agent slave = interactingAgent.slavesOwned[i];
			if (!slave.dead)
			{
				interactingAgent.slavesOwned.Remove(slave);
				if (slave.employer == interactingAgent)
				{
					slave.SetEmployer(null);
				}
				slave.ClearSlaveOwners();
				slave.slaveOwners.Add(agent);
				agent.slavesOwned.Add(slave);
				slave.SetFollowing(agent);
				slave.relationships.SetRel(agent, "Submissive");
				agent.gc.playerAgent.objectMult.ChangeSlaveOwners(slave);
				break;
			}
		}
		// The mugging ends even when the player had no living slave to give.
		EndGangMugging(agent, interactingAgent);
	}

	public void AskLeaveTown(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "AskLeaveTown"))
		{
			return;
		}
		// A successful ask makes the agent vanish; a refusal leaves it Annoyed.
		if (Random.Range(0, 100) < agent.relationships.FindAskPercentage(interactingAgent, false))
		{
			agent.statusEffects.Vanish();
		}
		else
		{
			agent.relationships.SetRel(interactingAgent, "Annoyed");
		}
	}

	public void ThreatenLeaveTown(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ThreatenLeaveTown"))
		{
			return;
		}
		if (!ThreatWorks(agent, interactingAgent))
		{
			ThreatFailed(agent, interactingAgent);
			return;
		}
		// Unlike other threats, success does not call Submit: the agent simply vanishes.
		agent.statusEffects.Vanish();
	}

	// ---------------------------------------------------------------- money, drinks, treatment

	public void BorrowMoney(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BorrowMoney"))
		{
			return;
		}
		int amount = agent.determineMoneyCost("Investment");
		GiveMoney(interactingAgent, amount);
		interactingAgent.statusEffects.AddStatusEffect("InDebt");
		if (interactingAgent.isPlayer > 0)
		{
			// Debt is tracked only for players, at index isPlayer - 1, and it adds up: two loans
			// of 200 leave 400 owed.
			agent.gc.sessionData.debtAmount[interactingAgent.isPlayer - 1] += amount;
		}
	}

	public void PayBackDebt(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "PayBackDebt"))
		{
			return;
		}
		// All three InDebt levels are removed, and the recorded debt goes back to 0.
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt");
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt2");
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt3");
		if (interactingAgent.isPlayer > 0)
		{
			agent.gc.sessionData.debtAmount[interactingAgent.isPlayer - 1] = 0;
		}
		if (interactingAgent.gangStalking > 0)
		{
			// When a gang was stalking the player, every agent in that gang vanishes.
			for (int i = 0; i < agent.gc.agentList.Count; i++)
			{
				if (agent.gc.agentList[i].gang == interactingAgent.gangStalking)
				{
					agent.gc.agentList[i].statusEffects.Vanish();
				}
			}
		}
		interactingAgent.SayDialogue("PaidDebtSelf");
	}

	public void PutMoneyTowardHome(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "PutMoneyTowardHome"))
		{
			return;
		}
		// Both fund actions give big-quest points under their own tag, and the player says the
		// matching line.
		agent.gc.quests.AddBigQuestPoints(interactingAgent, "PutMoneyTowardHome");
		interactingAgent.SayDialogue("PutMoneyTowardHomeSelf");
	}

	public void FundResearch(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "FundResearch"))
		{
			return;
		}
		agent.gc.quests.AddBigQuestPoints(interactingAgent, "Research");
		interactingAgent.SayDialogue("FundedResearchSelf");
	}

	/// <summary>
	/// A hobo player buys its way up and goes on as an upper cruster; the upper crust takes to it.
	/// </summary>
	public void BecomeUpperCruster(Agent agent, Agent interactingAgent)
	{
		if (interactingAgent.localPlayer)
		{
			interactingAgent.objectMult.CallCmdBecomeSuperSpecial();
			agent.gc.audioHandler.Play(interactingAgent, "Success");
		}
		// Unlike PromoteMeToSupercop, the SendToServer check runs for a local player too, after it
		// has asked to become special.
		if (SendToServer(agent, interactingAgent, "BecomeUpperCruster"))
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			if (other.agentName == "UpperCruster" && !other.dead)
			{
				relStatus rel = other.relationships.GetRelCode(interactingAgent);
				// Upper crusters that are Aligned, Loyal or Hostile keep their relation; all
				// others become Friendly.
				if (rel != relStatus.Aligned && rel != relStatus.Loyal && rel != relStatus.Hostile)
				{
					other.relationships.SetRel(interactingAgent, "Friendly");
				}
			}
		}
	}

	public void OfferDrink(Agent agent, string drinkName, Agent interactingAgent)
	{
		// A client forwards the drink name as a string and does nothing else.
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, "OfferDrink", drinkName);
			return;
		}
		agent.SayDialogue("DrankDrink");
		agent.gc.quests.AddBigQuestPoints(interactingAgent, agent, "ServeDrink");
		agent.gc.audioHandler.Play(agent, "UseDrink");
		// Only Whiskey and Beer make the agent Drunk.
		if (drinkName == "Whiskey" || drinkName == "Beer")
		{
			agent.statusEffects.AddStatusEffect("Drunk");
		}
		relStatus rel = agent.relationships.GetRelCode(interactingAgent);
		// A drink raises the relation by one step: Neutral or Annoyed becomes Friendly, and
		// Friendly becomes Loyal. Other relations, Hostile among them, do not change.
		if (rel == relStatus.Neutral || rel == relStatus.Annoyed)
		{
			agent.relationships.SetRelHate(interactingAgent, 0);
			agent.relationships.SetRel(interactingAgent, "Friendly");
		}
		else if (rel == relStatus.Friendly)
		{
			agent.relationships.SetRel(interactingAgent, "Loyal");
		}
	}

	/// <summary>
	/// A round for everyone close to the bartender: each of them likes the buyer more.
	/// </summary>
	public void BuyRound(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "BuyRound"))
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			// Only living non-players within 8 units of the bartender count, with the buyer and
			// the bartender left out, and only Neutral or Annoyed agents warm to Friendly.
			if (other != interactingAgent && other != agent && other.isPlayer == 0 && !other.dead && Vector2.Distance(other.tr.position, agent.tr.position) < 8f)
			{
				relStatus rel = other.relationships.GetRelCode(interactingAgent);
				if (rel == relStatus.Neutral || rel == relStatus.Annoyed)
				{
					other.relationships.SetRelHate(interactingAgent, 0);
					other.relationships.SetRel(interactingAgent, "Friendly");
				}
			}
		}
	}

	public void AdministerTreatment(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "AdministerTreatment"))
		{
			return;
		}
		// Heals the player by the gap to full health: 40 of 100 gives +60.
		interactingAgent.statusEffects.ChangeHealth(interactingAgent.healthMax - interactingAgent.health);
		agent.gc.audioHandler.Play(interactingAgent, "Heal");
	}

	public void CureAddiction(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "CureAddiction"))
		{
			return;
		}
		// Withdrawal and the Addict trait are both removed.
		interactingAgent.statusEffects.RemoveStatusEffect("Withdrawal");
		interactingAgent.statusEffects.RemoveTrait("Addict");
		agent.gc.audioHandler.Play(interactingAgent, "Heal");
	}

	/// <summary>
	/// Gives healthAmount of the player's own health to the agent, through the transfusion kit.
	/// </summary>
	public void TransfuseBlood(Agent agent, Agent interactingAgent, int healthAmount)
	{
		if (!agent.gc.serverPlayer)
		{
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, "TransfuseBlood", (float)healthAmount);
			return;
		}
		// A transfusion that would leave the player at 0 health or below is refused: with health
		// 30, giving 30 fails, while with health 31 the player keeps 1.
		if (healthAmount <= 0 || interactingAgent.health <= healthAmount)
		{
			agent.gc.audioHandler.Play(interactingAgent, "CantDo");
			return;
		}
		interactingAgent.statusEffects.ChangeHealth(-healthAmount);
		agent.statusEffects.ChangeHealth(healthAmount);
		agent.gc.audioHandler.Play(agent, "Heal");
	}

	/// <summary>
	/// A doctor brings back a bodyguard of the player that died.
	/// </summary>
	public void ReviveBodyguard(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ReviveBodyguard"))
		{
			return;
		}
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent other = agent.gc.agentList[i];
			// Only the first dead agent whose former employer is this player is brought back, and
			// it rejoins as "HireAsProtection".
			if (other.dead && other.formerEmployer == interactingAgent)
			{
				other.statusEffects.Resurrect();
				other.objectMult.Resurrect();
				other.relationships.StartCoroutine(other.relationships.joinPartyDelay(interactingAgent, "HireAsProtection"));
				break;
			}
		}
	}

	// ---------------------------------------------------------------- fights

	public void SignUpToFight(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "SignUpToFight"))
		{
			return;
		}
		// Both fighters are set as each other's opponent, and the agent turns Hateful.
		agent.arenaFighting = true;
		agent.SetOpponent(interactingAgent);
		interactingAgent.SetOpponent(agent);
		agent.relationships.SetRel(interactingAgent, "Hateful");
	}

	public void ChallengeToFight(Agent agent, Agent interactingAgent)
	{
		if (SendToServer(agent, interactingAgent, "ChallengeToFight"))
		{
			return;
		}
		// A challenge stores the challenger as a reference and as an agentID, and the agent turns
		// Hateful with hate 5.
		agent.challengedToFight = 1;
		agent.challengedToFightAgent = interactingAgent;
		agent.challengedToFightAgentID = interactingAgent.agentID;
		agent.SetOpponent(interactingAgent);
		agent.relationships.SetRelHate(interactingAgent, 5);
		agent.relationships.SetRel(interactingAgent, "Hateful");
	}

	/// <summary>
	/// The winner of a challenge is paid its stake.
	/// </summary>
	public void PayOutFight(Agent agent, Agent interactingAgent)
	{
		if (!agent.gc.serverPlayer)
		{
			// A client pays its own player before it forwards, so the payout is not given twice.
			PayOutFightClient(agent, interactingAgent);
			interactingAgent.objectMult.ObjectAction(agent.objectNetID, "PayOutFight");
			return;
		}
		// A client's player was already paid on its own side.
		if (interactingAgent.localPlayer)
		{
			GiveMoney(interactingAgent, agent.determineMoneyCost("Bribe"));
		}
		// The server resets the challenge state, so the same fight cannot be paid out again until
		// a new challenge is made.
		agent.challengedToFight = 0;
		agent.challengedToFightAgent = null;
		agent.challengedToFightAgentID = 0;
		agent.SetOpponent(null);
	}

	/// <summary>
	/// The client's half of PayOutFight: the money for its own player.
	/// </summary>
	public void PayOutFightClient(Agent agent, Agent interactingAgent)
	{
		if (interactingAgent.localPlayer)
		{
			// Pays the "Bribe" money cost, and only to a local player.
			GiveMoney(interactingAgent, agent.determineMoneyCost("Bribe"));
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What happens when a player talks to another agent: the buttons offered, the choice and each
/// action. In every action "agent" is the agent being talked to and "interactingAgent" the player.
/// An action called on a client does its local part (money, items, sounds) and sends the action to
/// the server as an object action; Agent.ObjectAction calls back here on the server, which applies
/// the rest.
/// </summary>
public partial class AgentInteractions
{
	// The player who gave the last targeted order (attack, lockpick, hack), read while targeting.
	public Agent interactor;

	// True when the last attack order was for all followers, false when only for this one.
	public bool allAttack;

	private List<string> buttons;
	private List<string> buttonsExtra;
	private List<int> buttonPrices;

	private void AddButton(string buttonName, int price)
	{
		AddButton(buttonName, price, "");
	}

	private void AddButton(string buttonName, int price, string extra)
	{
		buttons.Add(buttonName);
		buttonPrices.Add(price);
		buttonsExtra.Add(extra);
	}

	/// <summary>
	/// On a client, sends the action to the server and returns true; on the server returns false
	/// so that the caller applies it.
	/// </summary>
	private bool SendToServer(Agent agent, Agent interactingAgent, string action)
	{
		if (agent.gc.serverPlayer)
		{
			return false;
		}
		interactingAgent.objectMult.ObjectAction(agent.objectNetID, action);
		return true;
	}

	private bool SendToServer(Agent agent, Agent interactingAgent, string action, float extraFloat)
	{
		if (agent.gc.serverPlayer)
		{
			return false;
		}
		interactingAgent.objectMult.ObjectAction(agent.objectNetID, action, extraFloat);
		return true;
	}

	private bool IsEmployee(Agent agent, Agent interactingAgent)
	{
		return agent.employer == interactingAgent || agent.slaveOwners.Contains(interactingAgent);
	}

	private int CountEmployees(Agent interactingAgent)
	{
		int num = 0;
		for (int i = 0; i < interactingAgent.gc.agentList.Count; i++)
		{
			Agent other = interactingAgent.gc.agentList[i];
			if (!other.dead && other.employer == interactingAgent)
			{
				num++;
			}
		}
		return num;
	}

	private Quest FindQuestWithTarget(Agent agent)
	{
		List<Quest> questList = agent.gc.quests.mainQuestList;
		for (int i = 0; i < questList.Count; i++)
		{
			Quest quest = questList[i];
			if (quest.questStatus == "Accepted" && (quest.questTarget1 == agent || quest.questTarget2 == agent || quest.questTarget3 == agent))
			{
				return quest;
			}
		}
		return null;
	}

	/// <summary>
	/// The item a quest wants from this agent: the quest's target item if the agent carries it,
	/// otherwise any quest item it carries.
	/// </summary>
	private InvItem FindQuestItem(Agent agent)
	{
		Quest quest = FindQuestWithTarget(agent);
		if (quest != null && quest.targetItem != null && quest.targetItem.invItemName != null)
		{
			InvItem target = agent.inventory.FindItem(quest.targetItem.invItemName);
			if (target != null)
			{
				return target;
			}
		}
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			InvItem item = agent.inventory.InvItemList[i];
			if (item.questItem && item.invItemName != null && item.invItemName != "")
			{
				return item;
			}
		}
		return null;
	}

	private bool HasKeyOrCombination(Agent agent, string itemName)
	{
		return agent.inventory.HasItem(itemName);
	}

	public void DetermineButtons(Agent agent, Agent interactingAgent, List<string> buttons, List<string> buttonsExtra, List<int> buttonPrices)
	{
		this.buttons = buttons;
		this.buttonsExtra = buttonsExtra;
		this.buttonPrices = buttonPrices;
		if (interactingAgent == null)
		{
			return;
		}
		// Far interaction is the hack menu.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			if (agent.slaveOwners.Count > 0 && !agent.slaveOwners.Contains(interactingAgent))
			{
				AddButton("RemoveSlaveHelmetHack", 0);
				AddButton("BlowUpHelmet", 0);
				AddButton("TieSlaveHelmetToRemote", 0);
			}
			if (agent.killerRobot)
			{
				AddButton("TamperRobotAim", 0);
				AddButton("RobotEnrage", 0);
			}
			return;
		}
		relStatus rel = agent.relationships.GetRelCode(interactingAgent);
		if (IsEmployee(agent, interactingAgent))
		{
			bool commandable = agent.CanUnderstandEachOther(interactingAgent, true, false);
			if (commandable)
			{
				if (agent.jobCode != jobType.Follow || agent.following != interactingAgent)
				{
					AddButton("FollowMe", 0);
				}
				if (CountEmployees(interactingAgent) > 1)
				{
					AddButton("AllFollow", 0);
				}
				if (agent.CanCommandAttack(agent, interactingAgent))
				{
					AddButton("Attack", 0);
					if (CountEmployees(interactingAgent) > 1)
					{
						AddButton("AllAttack", 0);
					}
				}
				if (agent.CanCommandStandGuard(agent, interactingAgent))
				{
					AddButton("GoHere", 0);
					if (CountEmployees(interactingAgent) > 1)
					{
						AddButton("AllGoHere", 0);
					}
					AddButton("StandGuard", 0);
				}
				if (agent.agentName == "Hobo" || agent.agentName == "Musician" || agent.agentName == "UpperCruster")
				{
					AddButton("CauseRuckus", 0);
				}
				if (agent.agentName == "Thief")
				{
					AddButton("LockpickDoor", 0);
				}
				if (agent.agentName == "Hacker")
				{
					AddButton("HackSomething", 0);
				}
			}
			if (agent.slaveOwners.Contains(interactingAgent))
			{
				AddButton("YoureFree", 0);
			}
			else
			{
				AddButton("YouCanGo", 0);
			}
			return;
		}
		if (agent.dead || rel == relStatus.Hostile || agent.isPlayer != 0)
		{
			return;
		}
		if (!agent.CanUnderstandEachOther(interactingAgent, true, true))
		{
			agent.SayDialogue("CantSpeakEnglish");
			return;
		}
		// Quests given or ended by this agent open the quest sheet.
		if ((agent.questGiverQuest != null && agent.questGiverQuest.questStatus != "Done") || (agent.questEnderQuest != null && agent.questEnderQuest.questStatus != "Done"))
		{
			AddButton("Quest", 0);
		}
		// Vendors sell what they stock.
		if ((agent.agentName == "Shopkeeper" || agent.agentName == "DrugDealer" || agent.agentName == "Bartender") && agent.specialInvDatabase != null && !agent.specialInvDatabase.isEmpty())
		{
			AddButton("BuyItem", 0);
		}
		// Hiring.
		if (agent.slaveOwners.Count == 0 && agent.employer == null && !agent.isMayor)
		{
			switch (agent.agentName)
			{
				case "Hobo":
					AddButton("AssistMe", agent.determineMoneyCost("HoboAssist"));
					break;
				case "Thief":
					AddButton("AssistMe", agent.determineMoneyCost("ThiefAssist"));
					break;
				case "Hacker":
					AddButton("AssistMe", agent.determineMoneyCost("HackerAssist"));
					break;
				case "Gangbanger":
				case "GangbangerB":
					AddButton("HireAsProtection", agent.determineMoneyCost("GangbangerHire"));
					break;
				case "Soldier":
					AddButton("HireAsProtection", agent.determineMoneyCost("SoldierHire"));
					break;
				case "Gorilla":
					// 6789 is the price that takes a banana instead of money.
					AddButton("HireAsProtection", 6789);
					break;
				case "OfficeDrone":
					if (!agent.oma.offeredOfficeDrone)
					{
						AddButton("OfferOfficeDrone", 0);
					}
					break;
			}
		}
		// Slaves for sale.
		if (agent.agentName == "Slavemaster")
		{
			for (int i = 0; i < agent.slavesOwned.Count; i++)
			{
				if (!agent.slavesOwned[i].dead)
				{
					AddButton("GetSlave", agent.determineMoneyCost("SlavePurchase"));
					break;
				}
			}
		}
		// Keys and safe combinations held by this agent.
		bool hasKey = HasKeyOrCombination(agent, "Key");
		bool hasCombination = HasKeyOrCombination(agent, "SafeCombination");
		if (hasKey || hasCombination)
		{
			if (rel == relStatus.Aligned || rel == relStatus.Loyal || rel == relStatus.Submissive)
			{
				if (hasKey && hasCombination)
				{
					AddButton("GiveMeKeyAndSafeCombination", 0);
				}
				else if (hasKey)
				{
					AddButton("GiveMeKey", 0);
				}
				else
				{
					AddButton("GiveMeSafeCombination", 0);
				}
			}
			else if (hasKey && hasCombination)
			{
				AddButton("BuyKeyAndSafeCombination", agent.determineMoneyCost("BuyKeyAndSafeCombination"));
				AddButton("ThreatenKeyAndSafeCombination", 0);
			}
			else if (hasKey)
			{
				AddButton("BuyKey", agent.determineMoneyCost("BuyKey"));
				AddButton("ThreatenKey", 0);
			}
			else
			{
				AddButton("BuySafeCombination", agent.determineMoneyCost("BuySafeCombination"));
				AddButton("ThreatenSafeCombination", 0);
			}
		}
		// Quests: the agent holds what a quest asks for.
		Quest quest = FindQuestWithTarget(agent);
		if (quest != null && (quest.questType == "Retrieve" || quest.questType == "RetrieveDontKill"))
		{
			if (FindQuestItem(agent) != null)
			{
				if (rel == relStatus.Aligned || rel == relStatus.Loyal || rel == relStatus.Submissive)
				{
					AddButton("GiveMeQuestItem", 0);
				}
				else
				{
					AddButton("BribeQuestMoney", agent.determineMoneyCost("BribeQuest"));
					AddButton("BribeQuestItem", 0);
				}
			}
		}
		// Law.
		if (agent.agentName == "Cop" || agent.agentName == "Cop2")
		{
			if (interactingAgent.statusEffects.hasStatusEffect("OweCops1"))
			{
				AddButton("PayCops", agent.determineMoneyCost("PayCops1"));
			}
			else if (interactingAgent.statusEffects.hasStatusEffect("OweCops2"))
			{
				AddButton("PayCops", agent.determineMoneyCost("PayCops2"));
			}
			else if (agent.relationships.GetStrikes(interactingAgent) > 0 || rel == relStatus.Annoyed)
			{
				AddButton("BribeCops", agent.determineMoneyCost("BribeCops"));
			}
			// A player cop can be made a supercop by one.
			if (interactingAgent.agentName == "Cop" && interactingAgent.isPlayer != 0 && !interactingAgent.oma.superSpecialAbility && agent.agentName == "Cop2")
			{
				AddButton("PromoteMeToSupercop", 0);
			}
		}
		// Doors and entrances guarded by this agent.
		if (agent.agentName == "Bouncer" || agent.agentName == "Guard" || agent.agentName == "Guard2")
		{
			if (rel != relStatus.Aligned && rel != relStatus.Loyal)
			{
				AddButton("SuccessfulBribe", agent.determineMoneyCost("Bribe"));
			}
			// A bouncer on the player's side turns off the laser at its door.
			if (agent.agentName == "Bouncer" && (rel == relStatus.Friendly || rel == relStatus.Loyal || rel == relStatus.Aligned))
			{
				AddButton("BouncerTurnOffLaserEmitter", 0);
			}
		}
		// Bars and doctors.
		if (agent.agentName == "Bartender")
		{
			AddButton("BuyRound", agent.determineMoneyCost(1, "BuyRound"));
		}
		if (agent.agentName == "Doctor")
		{
			if (interactingAgent.health < interactingAgent.healthMax)
			{
				AddButton("AdministerTreatment", agent.determineMoneyCost("Heal"));
			}
			if (interactingAgent.statusEffects.hasStatusEffect("Withdrawal") || interactingAgent.statusEffects.hasTrait("Addict"))
			{
				AddButton("CureAddiction", agent.determineMoneyCost("Heal"));
			}
		}
		// A bodyguard's transfusion kit gives the player's blood to a hurt agent.
		if (interactingAgent.inventory.HasItem("BloodTransfusionKit"))
		{
			if (agent.health < agent.healthMax)
			{
				AddButton("TransfuseBlood", 0);
			}
		}
		// Money.
		if (agent.agentName == "Shopkeeper" || agent.agentName == "Businessman" || agent.agentName == "UpperCruster")
		{
			if (!interactingAgent.statusEffects.hasStatusEffect("InDebt") && !interactingAgent.statusEffects.hasStatusEffect("InDebt2") && !interactingAgent.statusEffects.hasStatusEffect("InDebt3"))
			{
				AddButton("BorrowMoney", 0);
			}
		}
		if (interactingAgent.statusEffects.hasStatusEffect("InDebt") || interactingAgent.statusEffects.hasStatusEffect("InDebt2") || interactingAgent.statusEffects.hasStatusEffect("InDebt3"))
		{
			AddButton("PayBackDebt", interactingAgent.CalculateDebt());
		}
		if (interactingAgent.bigQuest == "Hobo" && !agent.gc.loadLevel.LevelContainsMayor() && agent.agentName == "UpperCruster")
		{
			AddButton("PutMoneyTowardHome", agent.determineMoneyCost("PutMoneyTowardHome"));
		}
		if (agent.agentName == "Scientist")
		{
			AddButton("FundResearch", agent.determineMoneyCost("FundResearch"));
		}
		// A player hobo can buy its way into the upper crust.
		if (agent.agentName == "UpperCruster" && interactingAgent.agentName == "Hobo" && interactingAgent.isPlayer != 0 && !interactingAgent.oma.superSpecialAbility)
		{
			AddButton("BecomeUpperCruster", agent.determineMoneyCost("BecomeUpperCruster"));
		}
		// Music, fights and drinks.
		if (agent.agentName == "Musician")
		{
			AddButton("PlayBadMusic", agent.determineMoneyCost("PlayBadMusic"));
			if (interactingAgent.inventory.HasItem("MayorEvidence"))
			{
				AddButton("PlayMayorEvidence", agent.determineMoneyCost("PlayMayorEvidence"));
			}
		}
		if (agent.arenaFighting || agent.agentName == "Wrestler")
		{
			AddButton("SignUpToFight", 0);
		}
		if (agent.canChallengeToFight && !agent.cantChallengeToFight && agent.challengedToFight == 0)
		{
			AddButton("ChallengeToFight", 0);
		}
		if (agent.challengedToFight != 0 && agent.challengedToFightAgent == interactingAgent && agent.dead)
		{
			AddButton("PayOutFight", 0);
		}
		if (interactingAgent.inventory.HasItem("Beer") || interactingAgent.inventory.HasItem("Whiskey") || interactingAgent.inventory.HasItem("Cocktail"))
		{
			AddButton("OfferDrink", 0);
		}
		// The mayor and the election.
		if (agent.isMayor)
		{
			if (rel == relStatus.Aligned || rel == relStatus.Loyal || rel == relStatus.Friendly)
			{
				AddButton("AskMayorHat", 0);
			}
			AddButton("ThreatenMayor", 0);
			AddButton("RunForOffice", 0);
			AddButton("GetElectionResults", 0);
		}
		else if (agent.guardingMayor)
		{
			AddButton("BribeMayorElevator", agent.determineMoneyCost("BribeMayorElevator"));
		}
		// The mayor's badge, from whoever carries one.
		if (!agent.isMayor && agent.inventory.HasItem("MayorBadge"))
		{
			if (rel == relStatus.Aligned || rel == relStatus.Loyal || rel == relStatus.Submissive)
			{
				AddButton("GiveMeMayorBadge", 0);
			}
			else
			{
				AddButton("BribeMayorBadgeMoney", agent.determineMoneyCost("BribeMayorBadge"));
				AddButton("BribeMayorBadge", 0);
				AddButton("ThreatenMayorBadge", 0);
			}
		}
		if (agent.gc.loadLevel.LevelContainsMayor() && !agent.isMayor && agent.isPlayer == 0)
		{
			AddButton("ElectionBribe", agent.determineMoneyCost("ElectionBribe"));
		}
		// Being accosted: a gang that mugs the player, or a cop bot checking it over.
		if (agent.copBot && agent.doingMugging == interactingAgent.agentID)
		{
			string securityType = agent.oma.convertIntToSecurityType(agent.oma.securityType);
			if (securityType == "Normal")
			{
				AddButton("MugDrugsAlcohol", 0);
			}
			else if (securityType == "Weapons")
			{
				AddButton("MugWeapons", 0);
			}
			else if (securityType == "ID")
			{
				AddButton("MugID", 0);
			}
		}
		else if (agent.gangLeader && agent.gang != 0 && interactingAgent.gangMugging == agent.gang && !agent.hasMugged)
		{
			AddButton("MugMoney", agent.determineMoneyCost("Mug"));
			AddButton("MugItem", 0);
			if (interactingAgent.slavesOwned.Count > 0)
			{
				AddButton("MugSlave", 0);
			}
		}
		if (interactingAgent.bigQuest == "Mafia" || interactingAgent.statusEffects.hasTrait("Shakedowner") || interactingAgent.statusEffects.hasTrait("Shakedowner2"))
		{
			if (agent.CanShakeDown())
			{
				AddButton("Shakedown", 0);
			}
		}
		if (rel != relStatus.Aligned && rel != relStatus.Loyal && rel != relStatus.Submissive)
		{
			AddButton("Threaten", 0);
			AddButton("ThreatenMoney", 0);
			if (agent.startingChunk != 0 && !agent.isMayor)
			{
				AddButton("AskLeaveTown", 0);
				AddButton("ThreatenLeaveTown", 0);
			}
		}
		// Courier.
		if (agent.oma.hasCourierPackage && interactingAgent.statusEffects.hasStatusEffect("DeliverPackage"))
		{
			if (interactingAgent.inventory.HasItem("CourierPackageBroken"))
			{
				AddButton("DeliverPackageBroken", 0);
			}
			else
			{
				AddButton("GetCourierPackage", 0);
			}
		}
		// Bodyguarding and fallen bodyguards.
		if (agent.oma.bodyGuarded && agent.employer == null)
		{
			AddButton("GuardSequence", 0);
		}
		for (int i = 0; i < interactingAgent.gc.agentList.Count; i++)
		{
			Agent other = interactingAgent.gc.agentList[i];
			if (other.dead && other.formerEmployer == interactingAgent && agent.agentName == "Doctor")
			{
				AddButton("ReviveBodyguard", agent.determineMoneyCost("Revive"));
				break;
			}
		}
	}
}

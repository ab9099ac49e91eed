/*
 * Works out the starting relationship between this component's agent and one other agent. It
 * writes the result through SetRelInitial, SetRelHate, SetStrikes and SetSecretHate, and often
 * sets both directions by also calling the other agent's Relationships. Control runs top to bottom
 * through a long chain of rule blocks keyed on agent names, traits, owner IDs, starting chunks and
 * gc settings; only the early blocks return, so later matching blocks overwrite what earlier ones
 * set. Several rules roll gc.percentChance and record their outcome in flags on the other agent.
 * Some rules also change shared state, such as slave ownership lists, OweCops status effects and
 * guilt flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Relationships : MonoBehaviour
{
	/// <summary>
	/// Sets how agent sees otherAgent, and in many branches how otherAgent sees agent too. Only the
	/// home-base, player-pair, streaming-list and hired-follower blocks return early. From the
	/// bartender check on, every matching block runs in order, so the last match wins. For example,
	/// a Gangbanger meeting a Gangbanger that has HatesCrepes is first made Aligned, then reset to
	/// Hateful or Friendly a few blocks later.
	/// </summary>
	public void SetupRelationshipOriginal(Agent otherAgent)
	{
		// On a home-base level nothing is set at all, so every pair keeps whatever relation it
		// already had.
		if (gc.levelType == "HomeBase")
		{
			return;
		}
		// Two player-controlled or player-coloured agents are Aligned both ways and the method
		// stops, so traits such as Naked or MustPayCops never turn players against each other.
		if ((agent.isPlayer > 0 || agent.playerColor != 0) && (otherAgent.isPlayer > 0 || otherAgent.playerColor != 0))
		{
			SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
			return;
		}
		// Each list holds streamingChunkObjectIDs, and the first list containing otherAgent's ID
		// decides, in the order Aligned, Loyal, Friendly, Submissive, Neutral, Annoyed, then
		// hostile. Only this side is set and the method returns; an ID found in no list falls
		// through to the rules below.
		if (gc.streamingWorld)
		{
			for (int i = 0; i < alignedStreamingList.Count; i++)
			{
				if (otherAgent.streamingChunkObjectID == alignedStreamingList[i])
				{
					SetRelInitial(otherAgent, "Aligned");
					return;
				}
			}
			for (int i = 0; i < loyalStreamingList.Count; i++)
			{
				if (otherAgent.streamingChunkObjectID == loyalStreamingList[i])
				{
					SetRelInitial(otherAgent, "Loyal");
					return;
				}
			}
			for (int i = 0; i < friendlyStreamingList.Count; i++)
			{
				if (otherAgent.streamingChunkObjectID == friendlyStreamingList[i])
				{
					SetRelInitial(otherAgent, "Friendly");
					return;
				}
			}
			for (int i = 0; i < submissiveStreamingList.Count; i++)
			{
				if (otherAgent.streamingChunkObjectID == submissiveStreamingList[i])
				{
					SetRelInitial(otherAgent, "Submissive");
					return;
				}
			}
			for (int i = 0; i < neutralStreamingList.Count; i++)
			{
				if (otherAgent.streamingChunkObjectID == neutralStreamingList[i])
				{
					SetRelInitial(otherAgent, "Neutral");
					return;
				}
			}
			for (int i = 0; i < annoyedStreamingList.Count; i++)
			{
				if (otherAgent.streamingChunkObjectID == annoyedStreamingList[i])
				{
					SetRelInitial(otherAgent, "Annoyed");
					return;
				}
			}
			// The hostile list maps to the "Hateful" relation with a hate value of 5, the same
			// pairing used by most hostile rules below.
			for (int i = 0; i < hostileStreamingList.Count; i++)
			{
				if (otherAgent.streamingChunkObjectID != hostileStreamingList[i])
				{
					continue;
				}
				SetRelInitial(otherAgent, "Hateful");
				SetRelHate(otherAgent, 5);
				return;
			}
		}
		// Handles a hired, joining or player agent meeting a hired agent or a player other than
		// its own employer, when neither side is yet Aligned. Once inside, both inner branches
		// return, so such pairs skip all the name-based rules below.
		if ((agent.employer != null || agent.relationships.joiningParty || agent.isPlayer != 0) && (otherAgent.employer != null || (otherAgent.isPlayer != 0 && otherAgent != agent.employer)) && agent.relationships.GetRel(otherAgent) != "Aligned" && otherAgent.relationships.GetRel(agent) != "Aligned")
		{
			// Toward a player, an existing Loyal or Aligned view becomes mutual Loyal and
			// Submissive becomes mutual Submissive, with hate cleared both ways. Any other current
			// relation is left as it is.
			if (otherAgent.isPlayer != 0)
			{
				if (agent.relationships.GetRel(otherAgent) == "Aligned" || agent.relationships.GetRel(otherAgent) == "Loyal")
				{
					agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(agent, 0);
					agent.relationships.SetRel(otherAgent, "Loyal");
					otherAgent.relationships.SetRel(agent, "Loyal");
					return;
				}
				if (agent.relationships.GetRel(otherAgent) == "Submissive")
				{
					agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(agent, 0);
					agent.relationships.SetRel(otherAgent, "Submissive");
					otherAgent.relationships.SetRel(agent, "Submissive");
				}
				return;
			}
			// Toward a hired agent, the pair copies how that hireling sees its own employer:
			// Submissive gives mutual Submissive, and Loyal or Aligned gives mutual Loyal.
			if (otherAgent.employer != null)
			{
				if (otherAgent.relationships.GetRel(otherAgent.employer) == "Submissive")
				{
					agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(agent, 0);
					agent.relationships.SetRel(otherAgent, "Submissive");
					otherAgent.relationships.SetRel(agent, "Submissive");
				}
				if (otherAgent.relationships.GetRel(otherAgent.employer) == "Loyal")
				{
					agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(agent, 0);
					agent.relationships.SetRel(otherAgent, "Loyal");
					otherAgent.relationships.SetRel(agent, "Loyal");
				}
				if (otherAgent.relationships.GetRel(otherAgent.employer) == "Aligned")
				{
					agent.relationships.SetRelHate(otherAgent, 0);
					otherAgent.relationships.SetRelHate(agent, 0);
					agent.relationships.SetRel(otherAgent, "Loyal");
					otherAgent.relationships.SetRel(agent, "Loyal");
				}
				return;
			}
		}
		// A bartender gives 2 strikes to an Unlikeable or Naked agent unless it is Likeable or
		// Likeable2, is transforming, is not ready to enter the level, or is quest-involved.
		if (agent.agentName == "Bartender" && ((otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked")) && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !otherAgent.oma.notReadyToEnterLevel && !QuestInvolvement(otherAgent)))
		{
			SetStrikes(otherAgent, 2);
		}
		// Enforcer cops align with other enforcer cops, CopBots (NPC cops only) and enforcer
		// Custom agents. Toward Cop2 they are Aligned only when this cop is an NPC that cannot
		// travel between levels, and Friendly otherwise. UpperCrusters get a one-way Loyal from
		// NPC cops.
		if (agent.agentName == "Cop" && agent.enforcer)
		{
			if (otherAgent.agentName == "Cop" && otherAgent.enforcer)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.agentName == "Cop2" && otherAgent.enforcer)
			{
				if (agent.isPlayer == 0 && !agent.canGoBetweenLevels)
				{
					SetRelInitial(otherAgent, "Aligned");
					otherAgent.relationships.SetRelInitial(agent, "Aligned");
				}
				else
				{
					SetRelInitial(otherAgent, "Friendly");
					otherAgent.relationships.SetRelInitial(agent, "Friendly");
				}
			}
			else if (otherAgent.agentName == "CopBot" && agent.isPlayer == 0)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.enforcer && otherAgent.agentName == "Custom")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.agentName == "UpperCruster" && agent.isPlayer == 0)
			{
				SetRelInitial(otherAgent, "Loyal");
			}
		}
		// Mirror of the Cop rules for Cop2, with the travel test applied to the other Cop rather
		// than to this agent. Here enforcer Custom agents are only Friendly, and the Mayor is
		// Aligned both ways.
		if (agent.agentName == "Cop2" && agent.enforcer)
		{
			if (otherAgent.agentName == "Cop2" && otherAgent.enforcer)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.agentName == "Cop" && otherAgent.enforcer)
			{
				if (otherAgent.isPlayer == 0 && !otherAgent.canGoBetweenLevels)
				{
					SetRelInitial(otherAgent, "Aligned");
					otherAgent.relationships.SetRelInitial(agent, "Aligned");
				}
				else
				{
					SetRelInitial(otherAgent, "Friendly");
					otherAgent.relationships.SetRelInitial(agent, "Friendly");
				}
			}
			else if (otherAgent.agentName == "CopBot")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.enforcer && otherAgent.agentName == "Custom")
			{
				SetRelInitial(otherAgent, "Friendly");
				otherAgent.relationships.SetRelInitial(agent, "Friendly");
			}
			else if (otherAgent.agentName == "UpperCruster" && agent.isPlayer == 0)
			{
				SetRelInitial(otherAgent, "Loyal");
			}
			else if (otherAgent.agentName == "Mayor")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
		}
		// CopBots align with enforcer Cop2s, with non-travelling NPC enforcer Cops, with other
		// CopBots and with the Mayor.
		if (agent.agentName == "CopBot")
		{
			if (otherAgent.agentName == "Cop2" && otherAgent.enforcer)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.agentName == "Cop" && otherAgent.isPlayer == 0 && !otherAgent.canGoBetweenLevels && otherAgent.enforcer)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.agentName == "CopBot")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.agentName == "UpperCruster" && agent.isPlayer == 0)
			{
				SetRelInitial(otherAgent, "Loyal");
			}
			else if (otherAgent.agentName == "Mayor")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
		}
		// Firefighters are mutually Aligned.
		if (agent.agentName == "Firefighter" && otherAgent.agentName == "Firefighter")
		{
			SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
		}
		// Same 2-strike rule as the bartender, for shopkeepers or owned mall staff. This one does
		// not check notReadyToEnterLevel.
		if ((agent.agentName == "Shopkeeper" || (agent.startingChunkRealDescription == "Mall" && agent.ownerID != 0)) && ((otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked")) && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !QuestInvolvement(otherAgent)))
		{
			SetStrikes(otherAgent, 2);
		}
		// Owned office drones apply the same 2-strike rule.
		if (agent.agentName == "OfficeDrone" && agent.ownerID != 0 && ((otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked")) && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !otherAgent.oma.notReadyToEnterLevel && !QuestInvolvement(otherAgent)))
		{
			SetStrikes(otherAgent, 2);
		}
		// Clerks strike only agents with a different owner, and never inside a DeportationCenter
		// chunk.
		if (agent.agentName == "Clerk" && agent.ownerID != otherAgent.ownerID && ((otherAgent.statusEffects.hasTrait("Unlikeable") || otherAgent.statusEffects.hasTrait("Naked")) && agent.startingChunkRealDescription != "DeportationCenter" && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !otherAgent.oma.notReadyToEnterLevel && !QuestInvolvement(otherAgent)))
		{
			SetStrikes(otherAgent, 2);
		}
		// A scientist hates agents with HatesScientist; only the scientist's side is set.
		if (agent.agentName == "Scientist" && otherAgent.statusEffects.hasTrait("HatesScientist") && !otherAgent.transforming && !QuestInvolvement(otherAgent))
		{
			SetRelInitial(otherAgent, "Hateful");
			SetRelHate(otherAgent, 5);
		}
		// The two checks are independent, so a Gorilla with HatesGorilla is first Aligned and then
		// overwritten to Hateful on this side.
		if (agent.agentName == "Gorilla")
		{
			if (otherAgent.agentName == "Gorilla")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			if (otherAgent.statusEffects.hasTrait("HatesGorilla") && !otherAgent.transforming && !QuestInvolvement(otherAgent))
			{
				SetRelInitial(otherAgent, "Hateful");
				SetRelHate(otherAgent, 5);
			}
		}
		// Vampires and WerewolfB hate each other. Both orders of the pair are checked because
		// either one may be the calling agent.
		if (agent.agentName == "Vampire" && otherAgent.agentName == "WerewolfB" && !otherAgent.transforming && !QuestInvolvement(otherAgent))
		{
			SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(agent, "Hateful");
			SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(agent, 5);
		}
		if (agent.agentName == "WerewolfB" && otherAgent.agentName == "Vampire" && !otherAgent.transforming && !QuestInvolvement(otherAgent))
		{
			SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(agent, "Hateful");
			SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(agent, 5);
		}
		// Slaves that share a nonzero starting chunk are mutually Aligned.
		if (agent.agentName == "Slave" && otherAgent.agentName == "Slave" && otherAgent.startingChunk == agent.startingChunk && agent.startingChunk != 0)
		{
			SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
		}
		// A slave wearing a SlaveHelmet becomes Submissive to a slavemaster from its own chunk,
		// and the slavemaster sees it as Aligned. Without the helmet nothing is set. Ownership
		// lists are updated only on the server, and the Contains check keeps a pair from being
		// added twice.
		if (agent.agentName == "Slave" && otherAgent.agentName == "Slavemaster" && otherAgent.startingChunk == agent.startingChunk && agent.startingChunk != 0)
		{
			bool boleanValue = false;
			if (agent.inventory.equippedArmorHead != null && agent.inventory.equippedArmorHead.invItemName == "SlaveHelmet")
			{
				boleanValue = true;
			}
			if (boleanValue)
			{
				SetRelInitial(otherAgent, "Submissive");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
				if (!agent.slaveOwners.Contains(otherAgent) && gc.serverPlayer)
				{
					agent.slaveOwners.Add(otherAgent);
					otherAgent.slavesOwned.Add(agent);
				}
			}
		}
		// Mirror of the block above with the slavemaster as the calling agent.
		if (agent.agentName == "Slavemaster" && otherAgent.agentName == "Slave" && otherAgent.startingChunk == agent.startingChunk && agent.startingChunk != 0)
		{
			bool boleanValue2 = false;
			if (otherAgent.inventory.equippedArmorHead != null && otherAgent.inventory.equippedArmorHead.invItemName == "SlaveHelmet")
			{
				boleanValue2 = true;
			}
			if (boleanValue2)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Submissive");
				if (!otherAgent.slaveOwners.Contains(agent) && gc.serverPlayer)
				{
					otherAgent.slaveOwners.Add(agent);
					agent.slavesOwned.Add(otherAgent);
				}
			}
		}
		// A gang member aligns with its own gang. Agents with HatesCrepes are hated unless either
		// side has superSpecialAbility, which turns the pair into mutual Friendly instead.
		if (agent.agentName == "Gangbanger")
		{
			if (otherAgent.agentName == "Gangbanger")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			if (otherAgent.statusEffects.hasTrait("HatesCrepes"))
			{
				if (!otherAgent.transforming && !QuestInvolvement(otherAgent))
				{
					if (otherAgent.oma.superSpecialAbility || agent.oma.superSpecialAbility)
					{
						SetRelInitial(otherAgent, "Friendly");
						otherAgent.relationships.SetRelInitial(agent, "Friendly");
					}
					else
					{
						SetRelInitial(otherAgent, "Hateful");
						SetRelHate(otherAgent, 5);
					}
				}
			}
		}
		// Same rule for the second gang, triggered by HatesBlahds.
		if (agent.agentName == "GangbangerB")
		{
			if (otherAgent.agentName == "GangbangerB")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			if (otherAgent.statusEffects.hasTrait("HatesBlahds"))
			{
				if (!otherAgent.transforming && !QuestInvolvement(otherAgent))
				{
					if (otherAgent.oma.superSpecialAbility || agent.oma.superSpecialAbility)
					{
						SetRelInitial(otherAgent, "Friendly");
						otherAgent.relationships.SetRelInitial(agent, "Friendly");
					}
					else
					{
						SetRelInitial(otherAgent, "Hateful");
						SetRelHate(otherAgent, 5);
					}
				}
			}
		}
		// Mafia members are mutually Aligned.
		if (agent.agentName == "Mafia" && otherAgent.agentName == "Mafia")
		{
			SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
		}
		// Bouncers only react to agents from their own nonzero chunk. A shared nonzero owner gives
		// mutual Aligned. A bouncer with ownerID 99 aligns one way with any owned agent. Otherwise
		// a non-prisoner gets mutual Friendly, but only when the bouncer stands outdoors.
		if (agent.agentName == "Bouncer" && otherAgent.startingChunk == agent.startingChunk && agent.startingChunk != 0)
		{
			if (otherAgent.ownerID == agent.ownerID && otherAgent.ownerID != 0)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (agent.ownerID == 99 && otherAgent.ownerID != 0)
			{
				SetRelInitial(otherAgent, "Aligned");
			}
			else if (otherAgent.prisoner == 0 && !gc.tileInfo.IsIndoors(agent.tr.position))
			{
				SetRelInitial(otherAgent, "Friendly");
				otherAgent.relationships.SetRelInitial(agent, "Friendly");
			}
		}
		// Guards use the same owner and ownerID 99 tests as bouncers, with no Friendly fallback.
		if (agent.agentName == "Guard" || agent.agentName == "Guard2")
		{
			if (otherAgent.startingChunk == agent.startingChunk && agent.startingChunk != 0 && otherAgent.ownerID == agent.ownerID && otherAgent.ownerID != 0)
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.startingChunk == agent.startingChunk && agent.startingChunk != 0 && agent.ownerID == 99 && otherAgent.ownerID != 0)
			{
				SetRelInitial(otherAgent, "Aligned");
			}
		}
		// Robots and players are mutually Hateful with hate 5.
		if (agent.agentName == "Robot" && otherAgent.isPlayer > 0)
		{
			SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(agent, "Hateful");
			SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(agent, 5);
		}
		// Cannibals align with each other. CannibalsNeutral clears hate and sets Neutral both
		// ways, and this side is also forced out to clients. Otherwise cannibals hate players, any
		// non-object agent when in a war zone, and level-travelling agents with no starting chunk,
		// unless the CannibalsDontAttack challenge is on.
		if (agent.agentName == "Cannibal")
		{
			if (otherAgent.agentName == "Cannibal")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			else if (otherAgent.statusEffects.hasTrait("CannibalsNeutral"))
			{
				SetRelHate(otherAgent, 0);
				SetRelInitial(otherAgent, "Neutral", mustSendToClient: true);
				otherAgent.relationships.SetRelHate(agent, 0);
				otherAgent.relationships.SetRelInitial(agent, "Neutral");
			}
			else if (otherAgent.isPlayer > 0 || (agent.warZoneAgent && !otherAgent.objectAgent) || (otherAgent.canGoBetweenLevels && otherAgent.startingChunk == 0))
			{
				if (!gc.challenges.Contains("CannibalsDontAttack") && !otherAgent.statusEffects.hasTrait("CannibalsNeutral"))
				{
					SetRelInitial(otherAgent, "Hateful");
					SetRelHate(otherAgent, 5);
				}
			}
		}
		// Soldiers align with each other and are mutually Hateful with cannibals, unless cannibals
		// are pacified by the challenge or the soldier's trait, or the cannibal is Likeable,
		// transforming or quest-involved.
		if (agent.agentName == "Soldier")
		{
			if (otherAgent.agentName == "Soldier")
			{
				SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
			}
			if (otherAgent.agentName == "Cannibal" && !gc.challenges.Contains("CannibalsDontAttack") && !agent.statusEffects.hasTrait("CannibalsNeutral") && !otherAgent.statusEffects.hasTrait("Likeable") && !otherAgent.statusEffects.hasTrait("Likeable2") && !otherAgent.transforming && !QuestInvolvement(otherAgent))
			{
				SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(agent, "Hateful");
				SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRelHate(agent, 5);
			}
		}
		// Any agent that shares a drug dealer's nonzero chunk and nonzero owner is flagged
		// mustBeGuilty. The check runs in both directions.
		if (agent.agentName == "DrugDealer" && otherAgent.startingChunk == agent.startingChunk && agent.startingChunk != 0 && agent.ownerID == otherAgent.ownerID && otherAgent.ownerID != 0)
		{
			otherAgent.oma.mustBeGuilty = true;
		}
		if (otherAgent.agentName == "DrugDealer" && agent.startingChunk == otherAgent.startingChunk && otherAgent.startingChunk != 0 && agent.ownerID == otherAgent.ownerID && agent.ownerID != 0)
		{
			agent.oma.mustBeGuilty = true;
		}
		// A Naked agent and any enforcer become mutually Hateful unless the naked agent is
		// Likeable. This applies only when the naked agent is the local player or the enforcer has
		// no player colour, and the quest test is made on the enforcer.
		if (agent.statusEffects.hasTrait("Naked") && otherAgent.enforcer && !agent.statusEffects.hasTrait("Likeable") && !agent.statusEffects.hasTrait("Likeable2") && !agent.transforming && (agent.localPlayer || otherAgent.playerColor == 0) && !QuestInvolvement(otherAgent))
		{
			SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(agent, "Hateful");
			SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(agent, 5);
		}
		// On the server, a remote player with MustPayCops copies the OweCops state of the first
		// other player who also has MustPayCops. OweCops1 or OweCops2 is taken over and the
		// opposite one removed, or both are cleared if that player owes neither. The break stops
		// the loop after that first match.
		if (gc.serverPlayer && agent.statusEffects.hasTrait("MustPayCops") && !agent.localPlayer && agent.isPlayer != 0)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent agent2 = gc.playerAgentList[i];
				if (!agent2.statusEffects.hasTrait("MustPayCops") || agent2.isPlayer == agent.isPlayer)
				{
					continue;
				}
				if (agent2.statusEffects.hasStatusEffect("OweCops1"))
				{
					if (agent.statusEffects.hasStatusEffect("OweCops2"))
					{
						agent.statusEffects.RemoveStatusEffect("OweCops2", false, false);
					}
					if (!agent.statusEffects.hasStatusEffect("OweCops1"))
					{
						agent.statusEffects.AddStatusEffect("OweCops1", false, true);
					}
				}
				else if (agent2.statusEffects.hasStatusEffect("OweCops2"))
				{
					if (agent.statusEffects.hasStatusEffect("OweCops1"))
					{
						agent.statusEffects.RemoveStatusEffect("OweCops1", false, false);
					}
					if (!agent.statusEffects.hasStatusEffect("OweCops2"))
					{
						agent.statusEffects.AddStatusEffect("OweCops2", false, true);
					}
				}
				else
				{
					if (agent.statusEffects.hasStatusEffect("OweCops1"))
					{
						agent.statusEffects.RemoveStatusEffect("OweCops1", false, false);
					}
					if (agent.statusEffects.hasStatusEffect("OweCops2"))
					{
						agent.statusEffects.RemoveStatusEffect("OweCops2", false, false);
					}
				}
				break;
			}
		}
		// Runs after the sync above, so a freshly copied OweCops2 already makes enforcers mutually
		// Hateful in this same call.
		if (agent.statusEffects.hasStatusEffect("OweCops2") && otherAgent.enforcer && !agent.transforming && (agent.localPlayer || otherAgent.playerColor == 0) && !QuestInvolvement(otherAgent))
		{
			SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(agent, "Hateful");
			SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(agent, 5);
		}
		// A hologram hates every NPC at hate 25 both ways, unless that NPC is Aligned, Loyal or
		// Submissive toward any player. For example, with two players, an NPC Loyal only to the
		// second still clears flag2, and nothing is set.
		if (agent.agentName == "Hologram" && otherAgent.isPlayer == 0)
		{
			bool flag2 = true;
			List<Agent> list = gc.playerAgentList;
			for (int i = 0; i < list.Count; i++)
			{
				string text = otherAgent.relationships.GetRel(list[i]);
				if (text == "Aligned" || text == "Loyal" || text == "Submissive")
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(agent, "Hateful");
				SetRelHate(otherAgent, 25);
				otherAgent.relationships.SetRelHate(agent, 25);
			}
		}
		// An object agent is mutually Aligned with agents sharing its object's nonzero owner, as
		// long as the object is not on fire.
		if (agent.agentName == "ObjectAgent" && agent.assignedObjectReal != null && agent.assignedObjectReal.owner == otherAgent.ownerID && otherAgent.ownerID != 0 && !agent.assignedObjectReal.ora.onFire)
		{
			SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
		}
		// Agents with the same positive owner, from the same nonzero chunk or sector, are mutually
		// Aligned. Neither may be zombified, both must be ghosts or neither, and the pair must not
		// already be Hateful.
		if (agent.ownerID == otherAgent.ownerID && otherAgent.ownerID > 0 && !agent.zombified && !otherAgent.zombified && (!agent.ghost || otherAgent.ghost) && (!otherAgent.ghost || agent.ghost) && ((agent.startingChunk == otherAgent.startingChunk && agent.startingChunk != 0) || (agent.startingSector == otherAgent.startingSector && agent.startingSector != 0)) && GetRel(otherAgent) != "Hateful")
		{
			SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
			// Unless this agent was possessed, its stance toward each player spreads to its
			// co-owner. An Aligned view that did not come from random alignment makes otherAgent
			// Aligned, and a Hostile view makes it Annoyed.
			if (!agent.wasPossessed)
			{
				List<Agent> list2 = gc.playerAgentList;
				for (int i = 0; i < list2.Count; i++)
				{
					Agent agent3 = list2[i];
					string text2 = otherAgent.relationships.GetRel(agent3);
					// Only players that otherAgent has no opinion of, or sees as Neutral, are
					// changed; any stronger existing view is kept.
					if (text2 != "" && text2 != "Neutral")
					{
						continue;
					}
					Relationship relationship = GetRelationship(agent3);
					relStatus relStatus = relationship.relTypeCode;
					if (relStatus != relStatus.Aligned && relStatus != relStatus.Hostile)
					{
						continue;
					}
					if (relStatus == relStatus.Aligned && !relationship.randomPeopleAligned)
					{
						otherAgent.relationships.SetRelInitial(agent3, "Aligned");
					}
					if (relStatus == relStatus.Hostile)
					{
						otherAgent.relationships.SetRelInitial(agent3, "Annoyed");
					}
				}
			}
		}
		// Arena battlers are mutually Aligned.
		if (agent.arenaBattler && otherAgent.arenaBattler)
		{
			SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
		}
		// With GenericAgentsAligned, hobos not in a guard sequence become Loyal to this agent.
		// Only their side changes.
		if (agent.statusEffects.hasTrait("GenericAgentsAligned") && otherAgent.agentName == "Hobo" && !otherAgent.guardSequence)
		{
			otherAgent.relationships.SetRelInitial(agent, "Loyal");
		}
		// With MafiaAligned, mafia members become Aligned to this agent, one way.
		if (agent.statusEffects.hasTrait("MafiaAligned") && otherAgent.agentName == "Mafia")
		{
			otherAgent.relationships.SetRelInitial(agent, "Aligned");
		}
		// flag3 records that DontHitOwnKind just made otherAgent Friendly, so the zombie rules
		// below do not reset that to Neutral. flag4 narrows "own kind" for Custom agents to those
		// with the same agentRealName.
		bool flag3 = false;
		bool flag4 = true;
		if (agent.agentName == "Custom" && agent.agentRealName != otherAgent.agentRealName)
		{
			flag4 = false;
		}
		if (flag4 && agent.statusEffects.hasTrait("DontHitOwnKind") && otherAgent.agentName == agent.agentName && otherAgent.relationships.GetRelCode(agent) == relStatus.Neutral)
		{
			otherAgent.relationships.SetRelInitial(agent, "Friendly");
			flag3 = true;
		}
		// Likeable agents improve only a Neutral view held by a human, non-zombified agent, and
		// not when modProtectsProperty is 1 while the agent may leave its post. Because && binds
		// tighter than ||, Likeable2 alone, or a bartender with superSpecialAbility, gives Loyal;
		// everything else gives Friendly.
		if (GetRel(otherAgent) == "Neutral" && ((agent.oma.modProtectsProperty != 1 || agent.dontLeavePost) && (otherAgent.statusEffects.hasTrait("Likeable") || otherAgent.statusEffects.hasTrait("Likeable2")) && !agent.inhuman && !agent.zombified))
		{
			if (otherAgent.agentName == "Bartender" && otherAgent.oma.superSpecialAbility || otherAgent.statusEffects.hasTrait("Likeable2"))
			{
				SetRelInitial(otherAgent, "Loyal");
			}
			else
			{
				SetRelInitial(otherAgent, "Friendly");
			}
		}
		else if (GetRel(otherAgent) == "Neutral" && otherAgent.statusEffects.hasTrait("Unlikeable") && !agent.inhuman && !agent.zombified && (!QuestInvolvement(agent) || otherAgent.isPlayer == 0))
		{
			// Unlikeable costs one strike from a Neutral, human, non-zombified agent. This is
			// skipped when that agent is quest-involved and otherAgent is a player.
			SetStrikes(otherAgent, 1);
		}
		else if ((agent.agentName == "Shopkeeper" || agent.agentName == "Bartender" || (agent.agentName == "OfficeDrone" && agent.startingChunkRealDescription == "OfficeBuilding") || agent.agentName == "Clerk" || (agent.startingChunkRealDescription == "Mall" && agent.ownerID != 0)) && agent.startingChunkRealDescription != "DeportationCenter" && GetRel(otherAgent) == "Neutral" && otherAgent.statusEffects.hasTrait("Suspicious") && agent.ownerID > 0 && (!QuestInvolvement(agent) || otherAgent.isPlayer == 0))
		{
			// In the same else-if chain, shop, bar, office and clerk staff with a positive owner
			// give 2 strikes to Suspicious agents they see as Neutral, except in a
			// DeportationCenter. At most one of these three stances applies per call.
			SetStrikes(otherAgent, 2);
		}
		// A bounty hunter secretly hates any player or player-coloured agent.
		if (otherAgent.bountyHunter && (agent.isPlayer > 0 || agent.playerColor != 0))
		{
			otherAgent.relationships.SetSecretHate(agent, isHate: true);
		}
		// A rioter hates players it sees as Neutral, Annoyed or Friendly, mutually at hate 5.
		// Slaves are exempt, as are hobos, mafia and cannibals whose player has the matching
		// alignment trait.
		if (agent.oma.rioter && otherAgent.isPlayer != 0)
		{
			string rel = agent.relationships.GetRel(otherAgent);
			if (otherAgent != agent && (rel == "Neutral" || rel == "Annoyed" || rel == "Friendly") && agent.agentName != "Slave" && (!otherAgent.statusEffects.hasTrait("GenericAgentsAligned") || !(agent.agentName == "Hobo")) && (!otherAgent.statusEffects.hasTrait("MafiaAligned") || !(agent.agentName == "Mafia")) && (!otherAgent.statusEffects.hasTrait("CannibalsNeutral") || !(agent.agentName == "Cannibal")))
			{
				SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(agent, "Hateful");
				SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRelHate(agent, 5);
			}
		}
		// choseRandomAligned is set before the roll, whatever its outcome, so each other agent
		// gets one 7 percent chance, or 14 percent with RandomPeopleAligned2. A pass makes that
		// NPC Aligned to this agent, and back again only when this agent is not a player.
		// randomPeopleAligned marks the tie so the owner spreading rule above skips it.
		if ((agent.statusEffects.hasTrait("RandomPeopleAligned") || agent.statusEffects.hasTrait("RandomPeopleAligned2")) && gc.levelType == "Normal" && (agent.isPlayer > 0 || agent.playerColor != 0) && !otherAgent.choseRandomAligned && !otherAgent.noRandomPeopleAligned && !agent.wasPossessing && !otherAgent.guardSequence)
		{
			otherAgent.choseRandomAligned = true;
			int probability = 7;
			if (agent.statusEffects.hasTrait("RandomPeopleAligned2"))
			{
				probability = 14;
			}
			if (gc.percentChance(probability) && otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(agent) != "Aligned" && otherAgent.agentName != "ButlerBot" && otherAgent.agentName != "MechEmpty" && otherAgent.agentName != "Assassin" && !otherAgent.arenaBattler && !otherAgent.oma.hidden && (agent.agentName != "Slavemaster" || (otherAgent.agentName != "Slavemaster" && !otherAgent.statusEffects.hasSpecialAbility("Enslave") && otherAgent.agentName != "Slave")))
			{
				if (agent.isPlayer == 0)
				{
					SetRelInitial(otherAgent, "Aligned");
				}
				otherAgent.relationships.SetRelInitial(agent, "Aligned");
				otherAgent.relationships.GetRelationship(agent).randomPeopleAligned = true;
			}
		}
		// MechHateTrait flags criminal agent types with mechHate toward this agent and marks them
		// mustBeGuilty, unless they cannot secret-hate or are war-zone agents.
		if (agent.statusEffects.hasTrait("MechHateTrait") && gc.levelType == "Normal" && (otherAgent.agentName == "Gangbanger" || otherAgent.agentName == "GangbangerB" || otherAgent.agentName == "Mafia" || otherAgent.agentName == "DrugDealer" || otherAgent.agentName == "Cannibal" || otherAgent.agentName == "Slavemaster" || otherAgent.agentName == "Thief" || otherAgent.agentName == "Vampire") && !otherAgent.cannotSecretHate && !otherAgent.warZoneAgent)
		{
			otherAgent.relationships.GetRelationship(agent).mechHate = true;
			otherAgent.oma.mustBeGuilty = true;
		}
		// flag5 keeps an earlier positive choice; otherwise a 7 percent roll is made.
		// choseSecretHate is set only when hate is applied, so a failed roll leaves nothing
		// recorded and a later call can roll again.
		if (agent.statusEffects.hasTrait("RandomPeopleSecretHate") && gc.levelType == "Normal" && (agent.isPlayer > 0 || agent.playerColor != 0))
		{
			bool flag5 = false;
			flag5 = (otherAgent.choseSecretHate && otherAgent.hasSecretHate) || (!otherAgent.choseSecretHate && gc.percentChance(7));
			if (otherAgent.cannotSecretHate)
			{
				flag5 = false;
			}
			if (flag5 && otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(agent) != "Aligned" && otherAgent.relationships.GetRel(agent) != "Loyal" && otherAgent.relationships.GetRel(agent) != "Friendly" && !otherAgent.ghost && otherAgent.gang == 0 && otherAgent.agentName != "UpperCruster" && otherAgent.agentName != "ButlerBot" && otherAgent.agentName != "CopBot" && otherAgent.agentName != "RobotPlayer" && otherAgent.agentName != "Alien" && !otherAgent.enforcer && !otherAgent.cantBeBountyHunter && !otherAgent.arenaBattler && (agent.agentName != "Slavemaster" || (otherAgent.agentName != "Slavemaster" && !otherAgent.statusEffects.hasSpecialAbility("Enslave") && otherAgent.agentName != "Slave")))
			{
				bool flag6 = true;
				// Under Bodyguard, shopkeepers, drug dealers and bartenders never get the secret
				// hate. Instead every agent sharing their nonzero chunk and owner is marked
				// cantBeBountyHunter, which excludes those agents from the check above.
				if (agent.statusEffects.hasTrait("Bodyguard") && (otherAgent.agentName == "Shopkeeper" || otherAgent.agentName == "DrugDealer" || otherAgent.agentName == "Bartender"))
				{
					flag6 = false;
					for (int i = 0; i < gc.agentList.Count; i++)
					{
						Agent agent4 = gc.agentList[i];
						if (agent4.startingChunk == otherAgent.startingChunk && agent4.ownerID == otherAgent.ownerID && agent4.startingChunk != 0)
						{
							agent4.cantBeBountyHunter = true;
						}
					}
				}
				if (flag6)
				{
					otherAgent.relationships.SetSecretHate(agent, isHate: true);
					otherAgent.choseSecretHate = true;
					otherAgent.hasSecretHate = true;
				}
			}
		}
		// Zombie-player rules. An NPC agent meeting a zombified agent resets both sides to Neutral
		// with hate cleared, unless flag3 already set a Friendly view.
		if (agent.statusEffects.hasTrait("EveryoneHatesZombie") && gc.levelType == "Normal" && !otherAgent.objectAgent)
		{
			if (!agent.statusEffects.hasTrait("EveryoneHatesZombie") || !otherAgent.statusEffects.hasTrait("EveryoneHatesZombie") || agent.agentName == "Zombie" || otherAgent.agentName == "Zombie" || agent.zombified || otherAgent.zombified)
			{
				if (agent.isPlayer == 0 && otherAgent.zombified)
				{
					if (!flag3)
					{
						agent.relationships.SetRelInitial(otherAgent, "Neutral");
						otherAgent.relationships.SetRelInitial(agent, "Neutral");
						agent.relationships.SetRelHate(otherAgent, 0);
						otherAgent.relationships.SetRelHate(agent, 0);
					}
				}
				else if (agent.isPlayer == 0 && !otherAgent.zombified && otherAgent.agentName != "Zombie")
				{
					// For an NPC facing a living non-zombie, a stored zombieReaction is reused;
					// otherwise 80 percent give Scared and the rest Hateful, and war-zone heroes
					// are always Hateful. The rolled value lives only in this local variable.
					string zombieReaction = "DontCare";
					if (otherAgent.zombieReaction == "Scared")
					{
						zombieReaction = "Scared";
					}
					else if (otherAgent.zombieReaction == "Hateful")
					{
						zombieReaction = "Hateful";
					}
					else if (otherAgent.zombieReaction == "" || otherAgent.zombieReaction == null)
					{
						if (gc.percentChance(80) && !otherAgent.warZoneHero)
						{
							zombieReaction = "Scared";
						}
						else
						{
							zombieReaction = "Hateful";
						}
					}
					// Mech shells, ghosts, inhuman agents and quest rescue targets outside a
					// Zombies level stay Neutral. Everyone else is hated by the NPC at 25, and
					// hates back at 5 only with a Hateful reaction.
					if (otherAgent.mechEmpty || otherAgent.ghost || otherAgent.inhuman || (otherAgent.rescueForQuest != null && gc.levelFeeling != "Zombies"))
					{
						if (!flag3)
						{
							agent.relationships.SetRelInitial(otherAgent, "Neutral");
							otherAgent.relationships.SetRelInitial(agent, "Neutral");
						}
					}
					else
					{
						agent.relationships.SetRelInitial(otherAgent, "Hateful");
						agent.relationships.SetRelHate(otherAgent, 25);
						if (zombieReaction == "Hateful")
						{
							otherAgent.relationships.SetRelInitial(agent, "Hateful");
							otherAgent.relationships.SetRelHate(agent, 5);
						}
						else if (!flag3)
						{
							otherAgent.relationships.SetRelInitial(agent, "Neutral");
						}
					}
				}
				else
				{
					// When this agent is a player or zombie, a missing reaction is rolled:
					// war-zone heroes get Neutral, and others get Scared at 80 percent unless they
					// are a kill target. cannotSecretHate forces Scared, and only Hateful or
					// Scared is passed to SetupZombieReaction.
					string zombieReaction2 = "DontCare";
					if (otherAgent.zombieReaction == "Scared")
					{
						zombieReaction2 = "Scared";
					}
					else if (otherAgent.zombieReaction == "Hateful")
					{
						zombieReaction2 = "Hateful";
					}
					else if (otherAgent.zombieReaction == "" || otherAgent.zombieReaction == null)
					{
						if (otherAgent.warZoneHero)
						{
							zombieReaction2 = "Neutral";
						}
						else if (gc.percentChance(80) && otherAgent.killForQuest == null)
						{
							zombieReaction2 = "Scared";
						}
						else
						{
							zombieReaction2 = "Hateful";
						}
					}
					if (otherAgent.cannotSecretHate)
					{
						zombieReaction2 = "Scared";
					}
					if (zombieReaction2 == "Hateful" || zombieReaction2 == "Scared")
					{
						SetupZombieReaction(zombieReaction2, otherAgent);
					}
				}
			}
		}
		// The EveryoneHatesYou challenge makes ordinary NPCs Hateful at 5 toward players on normal
		// levels and marks them mustBeGuilty. Quest agents, zombies, mech shells, butler bots,
		// ghosts, and NPCs already Aligned or Loyal to the player are left out.
		if (gc.challenges.Contains("EveryoneHatesYou") && gc.levelType == "Normal" && (agent.isPlayer > 0 || agent.playerColor != 0) && otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(agent) != "Aligned" && otherAgent.relationships.GetRel(agent) != "Loyal" && !otherAgent.zombified && !otherAgent.mechEmpty && !otherAgent.butlerBot && !otherAgent.ghost)
		{
			otherAgent.relationships.SetRelInitial(agent, "Hateful");
			otherAgent.relationships.SetRelHate(agent, 5);
			otherAgent.oma.mustBeGuilty = true;
		}
		// Killer robots hate, and are hated by, the other agent. As the last rules, these override
		// every stance set above.
		if (agent.killerRobot)
		{
			agent.relationships.SetRelInitial(otherAgent, "Hateful");
			agent.relationships.SetRelHate(otherAgent, 5);
		}
		if (otherAgent.killerRobot)
		{
			otherAgent.relationships.SetRelInitial(agent, "Hateful");
			otherAgent.relationships.SetRelHate(agent, 5);
		}
	}
}

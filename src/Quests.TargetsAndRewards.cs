/*
 * Picks targets, items and rewards for generated quests, and prepares their quest-sheet sprites
 * and world markers. Target searches draw a name through rnd.RandomSelect, gather matching agents,
 * objects or chests from gc, and test each pick with CheckIfQuested, which rejects anything
 * already tied to a quest in mainQuestList; object picks must also pass IsChunkDangerous. The item
 * pickers share the questRetrieveItemsGiven and questItemsGiven lists and add each name they hand
 * out, so later draws skip it. GetQuestRewards relies on GetLevelExitChallengeItem, which calls
 * GetRewardItem for plain item rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Quests : MonoBehaviour
{
	/// <summary>
	/// Fills the sprite fields that match the quest type from the gr dictionaries. Agent sprites
	/// are looked up inside empty try/catch blocks, so a missing body entry or a null target leaves
	/// that sprite unset. The object and item lookups have no such guard, so a failed lookup there
	/// propagates to the caller.
	/// </summary>
	public void SetupQuestSheetSprites(Quest newQuest)
	{
		switch (newQuest.questType)
		{
			case "Kill":
			case "KillAll":
			case "Rescue":
			case "FreeSlave":
			case "RoughUp":
			case "GiveStatusEffect":
			case "PrisonBreak":
				try
				{
					// Keyed by the target agent's objectName.
					newQuest.targetAgentSprite = this.gr.bodyDic[newQuest.questTarget1.objectName];
				}
				catch
				{
				}
				break;
			case "Retrieve":
			case "Destroy":
			case "DestroyAll":
			case "UseObject":
			case "UseAll":
			case "PlantItem":
				// Object quests read the sprite by questTargetName2, not by a target object's
				// name.
				newQuest.targetObjectSprite = this.gr.objectDic[newQuest.questTargetName2];
				break;
			case "Deliver":
				// Deliver quests read the item sprite by questTargetName1.
				newQuest.targetItemSprite = this.gr.itemDic[newQuest.questTargetName1];
				break;
			case "KillAndRetrieve":
				try
				{
					newQuest.targetAgentSprite = this.gr.bodyDic[newQuest.questTarget1.objectName];
				}
				catch
				{
				}
				newQuest.targetItemSprite = this.gr.itemDic[newQuest.questTargetName1];
				break;
			case "RetrieveDontKill":
				// Here the first target is read as an object and the second target as the guarding
				// agent.
				newQuest.targetObjectSprite = this.gr.objectDic[newQuest.questTarget1.objectName];
				try
				{
					newQuest.targetAgentSprite = this.gr.bodyDic[newQuest.questTarget2.objectName];
				}
				catch
				{
				}
				newQuest.targetItemSprite = this.gr.itemDic[newQuest.questTargetName1];
				break;
			case "DestroyAndRetrieve":
				newQuest.targetObjectSprite = this.gr.objectDic[newQuest.questTargetName2];
				newQuest.targetItemSprite = this.gr.itemDic[newQuest.questTargetName1];
				break;
			case "Escort":
				try
				{
					newQuest.targetAgentSprite = this.gr.bodyDic[newQuest.questTarget1.objectName];
				}
				catch
				{
				}
				try
				{
					// The escort destination sprite comes from the quest ender's body.
					newQuest.targetAgent2Sprite = this.gr.bodyDic[newQuest.questEnder.objectName];
				}
				catch
				{
				}
				break;
			case "MayorQuest":
				// Reads from itemDic but stores the result in the object sprite slot.
				newQuest.targetObjectSprite = this.gr.itemDic["MayorHat"];
				break;
		}
	}

	/// <summary>
	/// Makes a single attempt, because the loop runs only for i = 0. It resolves the name to a
	/// concrete agent type and picks one matching agent at random. It returns that agent only if
	/// CheckIfQuested does not reject it, and returns null otherwise.
	/// </summary>
	public Agent FindAgentType(string questTargetName, Agent questAgent, string agentType)
	{
		for (int i = 0; i < 1; i++)
		{
			string str;
			try
			{
				str = this.rnd.RandomSelect(questTargetName, "Agents");
			}
			catch
			{
				// If RandomSelect throws for this name, the name itself is used as the agent type.
				str = questTargetName;
			}
			List<Agent> list = new List<Agent>();
			for (int j = 0; j < this.gc.agentList.Count; j++)
			{
				Agent agent = this.gc.agentList[j];
				if (agent.agentName == str)
				{
					list.Add(agent);
				}
			}
			if (list.Count > 0)
			{
				// The integer form of Random.Range excludes its upper bound, so the index stays
				// within 0..Count-1.
				int index = UnityEngine.Random.Range(0, list.Count);
				Agent agent2 = list[index];
				if (!this.CheckIfQuested(agent2, questAgent, agentType))
				{
					return agent2;
				}
			}
		}
		return null;
	}

    /// <summary>
    /// Works like FindAgentType over gc.objectRealList, but allows up to 30 random draws. Each draw
    /// may resolve to a different object type. A candidate is accepted only when CheckIfQuested
    /// finds it free and IsChunkDangerous reports true for its chunk. After 30 misses it logs the
    /// request and returns null.
    /// </summary>
    public ObjectReal FindObjectType(string questTargetName, Agent questAgent, string objectType)
    {
        for (int i = 0; i < 30; i++)
        {
            string str;
            try
            {
                str = this.rnd.RandomSelect(questTargetName, "Objects");
            }
            catch
            {
                str = questTargetName;
            }
            List<ObjectReal> list = new List<ObjectReal>();
            for (int j = 0; j < this.gc.objectRealList.Count; j++)
            {
                ObjectReal objectReal = this.gc.objectRealList[j];
                if (objectReal.objectName == str)
                {
                    list.Add(objectReal);
                }
            }
            if (list.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, list.Count);
                ObjectReal objectReal2 = list[index];
                if (!this.CheckIfQuested(objectReal2, questAgent, objectType) && this.IsChunkDangerous(objectReal2))
                {
                    return objectReal2;
                }
            }
        }
        UnityEngine.Debug.Log("Couldn't FindObjectType " + questTargetName + ", " + objectType);
        return null;
    }

	/// <summary>
	/// Draws up to 30 random chests, using the same acceptance test as FindObjectType.
	/// questTargetName is not read. An empty chestDic ends the search at once with null.
	/// </summary>
	public ObjectReal FindRetrieveLocation(string questTargetName, Agent questAgent, string objectType)
	{
		for (int i = 0; i < 30; i++)
		{
			if (this.gc.chestDic.Count <= 0)
			{
				break;
			}
			int index = UnityEngine.Random.Range(0, this.gc.chestDic.Count);
			ObjectReal objectReal = this.gc.chestDic[index];
			if (!this.CheckIfQuested(objectReal, questAgent, objectType) && this.IsChunkDangerous(objectReal))
			{
				return objectReal;
			}
		}
		return null;
	}

    /// <summary>
    /// Looks for a chest in the same starting chunk as questAgent2. If that agent does not protect
    /// property, any such chest qualifies. If it does, the chest must have an owner above 0. After
    /// 30 random draws without a match it returns null.
    /// </summary>
    public ObjectReal FindRetrieveDontKillLocation(string questTargetName, Agent questAgent, string objectType, Agent questAgent2)
    {
        // Holds each drawn chest; on failure null is returned, not this instance.
        ObjectReal objectReal = new ObjectReal();
        for (int i = 0; i < 30; i++)
        {
            if (this.gc.chestDic.Count <= 0)
            {
                break;
            }
            int index = UnityEngine.Random.Range(0, this.gc.chestDic.Count);
            objectReal = this.gc.chestDic[index];
            if (objectReal.startingChunk == questAgent2.startingChunk)
            {
                if (questAgent2.oma.modProtectsProperty == 0)
                {
                    return objectReal;
                }
                if (questAgent2.oma.modProtectsProperty > 0 && objectReal.owner > 0)
                {
                    return objectReal;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns true when a player is aligned with the target's group. The group is every agent that
    /// shares the target's starting chunk and ownerID, or for objects, whose ownerID equals the
    /// object's owner. The target agent is itself in agentList, so its own relationship is counted
    /// too.
    /// </summary>
    public bool isAlignedInChunk(PlayfieldObject myTarget)
    {
        Agent targetAgent = null;
        ObjectReal targetObject = null;
        if (myTarget.playfieldObjectType == "Agent")
        {
            // Anything whose type string is not "Agent" is cast to ObjectReal.
            targetAgent = (Agent)myTarget;
        }
        else
        {
            targetObject = (ObjectReal)myTarget;
        }
        for (int i = 0; i < this.gc.agentList.Count; i++)
        {
            Agent otherAgent = this.gc.agentList[i];
            if (targetAgent != null)
            {
                if (targetAgent.startingChunk == otherAgent.startingChunk && targetAgent.ownerID == otherAgent.ownerID)
                {
                    for (int j = 0; j < this.gc.playerAgentList.Count; j++)
                    {
                        // Besides an Aligned relationship, an agent target also counts when a
                        // player has its agentName and either side has DontHitOwnKind.
                        if (otherAgent.relationships.GetRel(this.gc.playerAgentList[j]) == "Aligned"
                        || ((this.gc.playerAgentList[j].statusEffects.hasStatusEffect("DontHitOwnKind") || targetAgent.statusEffects.hasStatusEffect("DontHitOwnKind"))
                            && this.gc.playerAgentList[j].agentName == targetAgent.agentName))
                        {
                            return true;
                        }
                    }
                }
            }
            else if (targetObject != null && targetObject.startingChunk == otherAgent.startingChunk && targetObject.owner == otherAgent.ownerID)
            {
                for (int j = 0; j < this.gc.playerAgentList.Count; j++)
                {
                    if (otherAgent.relationships.GetRel(this.gc.playerAgentList[j]) == "Aligned")
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reports true if any agent in the object's starting chunk poses a threat to gc.playerAgent.
    /// An agent with modProtectsProperty 0 counts only when Hateful. With 1 or 2 it counts when the
    /// object's tile has an owner and the relationship is not Aligned, Loyal, Friendly or
    /// Submissive. For example, a level-2 protector who is Neutral toward the player, next to an
    /// owned tile, gives true.
    /// </summary>
    public bool IsChunkDangerous(PlayfieldObject myObject)
    {
        for (int i = 0; i < this.gc.agentList.Count; i++)
        {
            Agent agent = this.gc.agentList[i];
            string rel = agent.relationships.GetRel(this.gc.playerAgent);
            if (agent.startingChunk == myObject.startingChunk)
            {
                // Reads the tile under the object itself, so every agent in the chunk is checked
                // against the same tile.
                TileData tileData = this.gc.tileInfo.GetTileData(myObject.transform.position);
                if (agent.oma.modProtectsProperty == 0 && rel == "Hateful")
                {
                    return true;
                }
                if (agent.oma.modProtectsProperty == 1 && tileData.owner > 0 && rel != "Aligned" && rel != "Loyal" && rel != "Friendly" && rel != "Submissive")
                {
                    return true;
                }
                if (agent.oma.modProtectsProperty == 2 && tileData.owner > 0 && rel != "Aligned" && rel != "Loyal" && rel != "Friendly" && rel != "Submissive")
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A true result means object1 may not be used in the role named by questerType. object2 is the
    /// agent the quest is being built around. Each rule returns on its first match, and the
    /// mainQuestList scan at the end applies to every object type.
    /// </summary>
    public bool CheckIfQuested(PlayfieldObject object1, PlayfieldObject object2, string questerType)
    {
        // Plain objects are rejected when they share a starting chunk with object2.
        if (!object1.CompareTag("Agent") && !object1.CompareTag("Item"))
        {
            if (object1.startingChunk == object2.startingChunk)
            {
                return true;
            }
        }
        if (object1.CompareTag("Agent"))
        {
            Agent agent = null;
            Agent agent2 = null;
            try
            {
                // Both lookups are wrapped, so a failed GetComponent leaves that agent null and
                // the checks below skip it.
                agent = object1.GetComponent<Agent>();
            }
            catch
            {
            }
            try
            {
                agent2 = object2.GetComponent<Agent>();
            }
            catch
            {
            }
            if (agent != null && agent.isPlayer > 0)
            {
                return true;
            }
            if (agent2 != null && agent2.isPlayer > 0)
            {
                return true;
            }
            if (agent2 != null && agent.startingChunk == agent2.startingChunk)
            {
                return true;
            }
            // Also covers the case where both lookups came back null.
            if (agent2 == agent)
            {
                return true;
            }
            string rel = agent.relationships.GetRel(this.gc.playerAgent);
            Relationship relationship = agent.relationships.GetRelationship(this.gc.playerAgent);
            // For quest-giver, quest-ender and friendly roles, an agent with modProtectsProperty 1
            // must be Aligned, Loyal, Friendly or Submissive; Hateful is handled separately below.
            if (agent.oma.modProtectsProperty == 1 && rel != "Aligned" && rel != "Loyal" && rel != "Friendly" && rel != "Submissive" && rel != "Hateful"
            && (questerType == "QuestGiver" || questerType == "QuestEnder" || questerType == "OTHER FRIENDLIES"))
            {
                return true;
            }
            if (agent.oma.modProtectsProperty == 1 && rel == "Annoyed" && (questerType == "QuestGiver" || questerType == "QuestEnder" || questerType == "OTHER FRIENDLIES"))
            {
                return true;
            }
            if (rel == "Hateful" && (questerType == "QuestGiver" || questerType == "QuestEnder" || questerType == "OTHER FRIENDLIES"))
            {
                return true;
            }
            // Hidden hostility from secretHate or mechHate also rules an agent out of the friendly
            // roles.
            if ((relationship.secretHate || relationship.mechHate) && (questerType == "QuestGiver"
            || questerType == "QuestEnder" || questerType == "OTHER FRIENDLIES"))
            {
                return true;
            }
            // Prisoner roles need an agent with prisoner set, and Slave roles need at least one
            // slave owner. Quest givers and enders, however, must not be prisoners.
            if (questerType == "Prisoner" && agent.prisoner == 0)
            {
                return true;
            }
            if (questerType == "Slave" && agent.slaveOwners.Count == 0)
            {
                return true;
            }
            if ((questerType == "QuestGiver" || questerType == "QuestEnder") && agent.prisoner != 0)
            {
                return true;
            }
            if (agent.oma.hidden)
            {
                return true;
            }
        }
        // A candidate is rejected if its chunk already holds another quest's giver, ender or
        // target, or if it already serves as a quest target.
        foreach (Quest quest in this.mainQuestList)
        {
            if (quest.chunkQuestGiver == object1.startingChunk)
            {
                return true;
            }
            if (quest.chunkQuestEnder == object1.startingChunk)
            {
                return true;
            }
            if (quest.chunkTarget == object1.startingChunk)
            {
                return true;
            }
            if (quest.questTarget1 == object1)
            {
                return true;
            }
            if (quest.questTarget2 == object1)
            {
                return true;
            }
            if (quest.questType == "PrisonBreak" && quest.chunkTarget == object1.startingChunk && quest.targetIDName == object1.objectName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// GiveStatusEffect quests get one RagePoison. PlantItem quests get one random retrieve-type
    /// item that is not in questRetrieveItemsGiven and that no player holds. Any other quest type
    /// gets null. The chosen item is also stored as startingItem1.
    /// </summary>
    public InvItem GetQuestStartingItems(Quest newQuest)
	{
		InvItem item = null;
		if (newQuest.questType == "GiveStatusEffect")
		{
			item = new InvItem();
			item.invItemName = "RagePoison";
			item.invItemCount = 1;
			item.SetupDetails(false);
			newQuest.startingItem1 = item;
		}
		else if (newQuest.questType == "PlantItem")
		{
			item = new InvItem();
			bool flag = false;
			// Keeps drawing until both conditions pass; both sides of the non-short-circuit | are
			// evaluated on each pass.
			do
			{
				flag = false;
				item.invItemName = this.rnd.RandomSelect("QuestRetrieveItem", "Items");
				for (int i = 0; i < this.gc.playerAgentList.Count; i++)
				{
					if (this.gc.playerAgentList[i].inventory.HasItem(item.invItemName))
					{
						flag = true;
					}
				}
			}
			while (this.questRetrieveItemsGiven.Contains(item.invItemName) | flag);
			item.invItemCount = 1;
			item.SetupDetails(false);
			newQuest.startingItem1 = item;
		}
		return item;
	}

    /// <summary>
    /// Chooses a single item and places it on the target. A null specificItem triggers the same
    /// random draw as PlantItem. The chosen name is recorded in questRetrieveItemsGiven, so later
    /// random draws will not repeat it.
    /// </summary>
    public InvItem GetQuestRetrieveItem(Quest newQuest, PlayfieldObject targetObject, string specificItem)
    {
        InvItem questItem = new InvItem();
        bool aPlayerHasIt = false;
        if (specificItem == null)
        {
            do
            {
                aPlayerHasIt = false;
                questItem.invItemName = this.rnd.RandomSelect("QuestRetrieveItem", "Items");
                for (int i = 0; i < this.gc.playerAgentList.Count; i++)
                {
                    if (this.gc.playerAgentList[i].inventory.HasItem(questItem.invItemName))
                    {
                        aPlayerHasIt = true;
                    }
                }
            }
            while (this.questRetrieveItemsGiven.Contains(questItem.invItemName) | aPlayerHasIt);
        }
        else
		{
			questItem.invItemName = specificItem;
		}
		questItem.invItemCount = 1;
		questItem.SetupDetails(false);
		this.questRetrieveItemsGiven.Add(questItem.invItemName);
		if (targetObject.CompareTag("ObjectReal"))
		{
			// When the object's list has no null slot, slot 0 is replaced with a fresh InvItem
			// before AddItem is called.
			if (!targetObject.objectInvDatabase.InvItemList.Contains(null))
			{
				targetObject.objectInvDatabase.InvItemList[0] = new InvItem();
			}
			targetObject.objectInvDatabase.AddItem(questItem);
			// The copy held by the object is marked stealable so it can be taken.
			targetObject.objectInvDatabase.FindItem(questItem.invItemName).stealable = true;
		}
		else if (targetObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)targetObject;
			agent.inventory.AddItem(questItem);
			// Agents carrying the item are flagged through oma.hasQuestItem.
			agent.oma.hasQuestItem = true;
		}
		return questItem;
	}

    /// <summary>
    /// If GetLevelExitChallengeItem yields an item, that item is the only reward. Otherwise reward1
    /// is a BananaPeel and reward2 is 4 Money. Each reward's sprite is read from itemDic by its
    /// name.
    /// </summary>
    public void GetQuestRewards(Quest newQuest)
	{
		InvItem exitStuff = this.GetLevelExitChallengeItem();
		if (exitStuff != null)
		{
			newQuest.reward1 = exitStuff;
			newQuest.reward1Sprite = this.gr.itemDic[newQuest.reward1.invItemName];
			return;
		}
		InvItem invItem = new InvItem();
		invItem.invItemName = "BananaPeel";
		invItem.SetupDetails(false);
		newQuest.reward1 = invItem;
		newQuest.reward1Sprite = this.gr.itemDic[newQuest.reward1.invItemName];
		InvItem invItem2 = new InvItem();
		invItem2.invItemName = "Money";
		invItem2.invItemCount = 4;
		invItem2.SetupDetails(false);
		newQuest.reward2 = invItem2;
		newQuest.reward2Sprite = this.gr.itemDic[newQuest.reward2.invItemName];
	}

    /// <summary>
    /// Returns "Enraged" whatever quest it is given.
    /// </summary>
    public string GetQuestStatusEffect(Quest newQuest)
	{
		return "Enraged";
	}

    /// <summary>
    /// Chooses the reward category, then builds the item. With questTriesTotal 2 and questTriesMain
    /// 1 and no Money given yet, Money or Item is chosen at random. Otherwise the first match wins:
    /// Money, then TwitchMystery, then Nugget, then Item. TwitchMystery needs Twitch mode or Twitch
    /// rewards and no multiplayer. Nugget needs questTriesMain 3, the unlocks to be usable, and
    /// fewer than 99 nuggets. The MoneyRewards challenge forces Money.
    /// </summary>
    public InvItem GetLevelExitChallengeItem()
	{
		string invItemName = "";
		string text = "";
		if (this.questTriesTotal == 2)
		{
			if (!this.questItemsGiven.Contains("Money") && this.questTriesMain == 1)
			{
				text = this.gc.Choose<string>("Item", "Money", Array.Empty<string>());
			}
			else if (!this.questItemsGiven.Contains("TwitchMystery") && (this.gc.twitchMode || (this.gc.sessionDataBig.twitchOn && this.gc.sessionDataBig.twitchRewards)) && !this.gc.multiplayerMode)
			{
				text = "TwitchMystery";
			}
			else
			{
				text = "Item";
			}
		}
		else if (!this.questItemsGiven.Contains("Money"))
		{
			text = "Money";
		}
		else if (!this.questItemsGiven.Contains("TwitchMystery") && (this.gc.twitchMode || (this.gc.sessionDataBig.twitchOn && this.gc.sessionDataBig.twitchRewards)) && !this.gc.multiplayerMode)
		{
			text = "TwitchMystery";
		}
		else if (this.questTriesMain == 3 && !this.gc.freeVersion && !this.gc.demoMode && this.gc.unlocks.CanDoUnlocks() && this.gc.sessionDataBig.nuggets < 99)
		{
			text = "Nugget";
		}
		else
		{
			text = "Item";
		}
		if (this.gc.challenges.Contains("MoneyRewards"))
		{
			text = "Money";
		}
		if (text == "Item")
		{
			invItemName = this.GetRewardItem(false);
		}
		else if (text == "TwitchMystery")
		{
			invItemName = "TwitchMystery";
		}
		else if (text == "Nugget")
		{
			invItemName = "Nugget";
		}
		else
		{
			invItemName = "Money";
		}
		// A name that was already given is cleared unless MoneyRewards is active. A cleared name,
		// or an empty result from GetRewardItem, falls through to the BananaPeel item at the end.
		if (this.questItemsGiven.Contains(invItemName) && !this.gc.challenges.Contains("MoneyRewards"))
		{
			invItemName = "";
		}
		if (invItemName != null && invItemName != "")
		{
			if (invItemName == "TwitchMystery")
			{
				InvItem twitchItem = new InvItem { invItemName = invItemName };
				twitchItem.SetupDetails(false);
				twitchItem.invItemCount = twitchItem.rewardCount;
				this.questItemsGiven.Add(invItemName);
				return twitchItem;
			}
			if (invItemName != "Money" && invItemName != "Nugget")
			{
				InvItem rewardItem = new InvItem { invItemName = invItemName };
				rewardItem.SetupDetails(false);
				rewardItem.invItemCount = rewardItem.rewardCount;
				this.questItemsGiven.Add(invItemName);
				return rewardItem;
			}
			if (invItemName == "Nugget")
			{
				InvItem nuggetItem = new InvItem { invItemName = invItemName };
				nuggetItem.SetupDetails(false);
				// Nuggets are granted as a fixed 5.
				nuggetItem.invItemCount = 5;
				this.questItemsGiven.Add(invItemName);
				return nuggetItem;
			}
			InvItem invItem = new InvItem();
			invItem.invItemName = invItemName;
			invItem.SetupDetails(false);
			// Random.Range(30, 70) yields 30 to 69; the result is then scaled by
			// MoneyAdjustForPlayers.
			invItem.invItemCount = UnityEngine.Random.Range(30, 70);
			invItem.invItemCount = this.gc.playerAgent.inventory.MoneyAdjustForPlayers(invItem.invItemCount);
			this.questItemsGiven.Add(invItemName);
			return invItem;
		}
		else
		{
			// The fallback is not added to questItemsGiven, so it can be given again.
			InvItem item = new InvItem
			{
				invItemName = "BananaPeel"
			};
			item.SetupDetails(false);
			item.invItemCount = item.rewardCount;
			return item;
		}
	}

    /// <summary>
    /// Because of the &amp;&amp; false, the result is false whatever multiplayerMode holds.
    /// </summary>
    public bool ItemRemovedFromGame(string myItem)
	{
		return this.gc.multiplayerMode && false;
	}

	/// <summary>
	/// Draws up to 300 candidates. Each comes from the front of newRewardQueue, or from
	/// RandomSelect on the DefaultChallenge list when the queue is empty. Drawing stops at the
	/// first name that is non-empty, not yet in questItemsGiven, and unlocked; the unlock test is
	/// waived for custom campaigns, level editing, daily runs and SpeedRun2. If the first pass ends
	/// empty, it clears questItemsGiven and makes one more pass with secondTry set.
	/// </summary>
	public string GetRewardItem(bool secondTry)
	{
		string text = "";
		for (int num = 0; num < 300 && (text == "" || this.questItemsGiven.Contains(text)
		|| (!this.gc.unlocks.IsUnlockedAndActive(text, "Item") && !this.gc.customCampaign &&
		 !this.gc.wasLevelEditing && !this.gc.sessionDataBig.dailyRun &&
		  !this.gc.challenges.Contains("SpeedRun2") || this.ItemRemovedFromGame(text))); num++)
		{
			string str = "";
			if (str == "" || str == null)
			{
				str = "DefaultChallenge";
			}
			text = "";
			if (this.gc.sessionDataBig.newRewardQueue.Count > 0)
			{
				// Queued rewards are used first and removed as they are taken.
				text = this.gc.sessionDataBig.newRewardQueue[0];
				this.gc.sessionDataBig.newRewardQueue.RemoveAt(0);
			}
			else
			{
				try
				{
					text = this.rnd.RandomSelect(str, "Items");
				}
				catch
				{
					text = "";
				}
			}
			// SwapWeaponTypes may replace the drawn name before the checks below.
			text = this.gc.playerAgent.inventory.SwapWeaponTypes(text);
			if (text != null && text != "")
			{
				// A name that any player already holds is cleared, so that draw is rejected.
				for (int i = 0; i < this.gc.playerAgentList.Count; i++)
				{
					if (this.gc.playerAgentList[i].inventory.HasItem(text))
					{
						text = "";
					}
				}
				InvItem invItem = new InvItem();
				invItem.invItemName = text;
				invItem.SetupDetails(false);
				// Each flag starts true and stays true only if every player meets its condition.
				// flag3 needs both CantAttack and AttacksOneDamage on every player, and no player
				// with MindControl. With two players where only one can't use guns, flag4 ends
				// false.
				bool flag = true;
				bool flag2 = true;
				bool flag3 = true;
				bool flag4 = true;
				for (int j = 0; j < this.gc.playerAgentList.Count; j++)
				{
					if (!this.gc.playerAgentList[j].statusEffects.hasTrait("CantUseWeapons"))
					{
						flag = false;
					}
					if (!this.gc.playerAgentList[j].statusEffects.hasTrait("CantUseWeapons2"))
					{
						flag2 = false;
					}
					if (!this.gc.playerAgentList[j].statusEffects.hasTrait("CantAttack") || this.gc.playerAgentList[j].statusEffects.hasSpecialAbility("MindControl"))
					{
						flag3 = false;
					}
					if (!this.gc.playerAgentList[j].statusEffects.hasTrait("AttacksOneDamage") || this.gc.playerAgentList[j].statusEffects.hasSpecialAbility("MindControl"))
					{
						flag3 = false;
					}
					if (!this.gc.playerAgentList[j].statusEffects.hasTrait("CantUseGuns"))
					{
						flag4 = false;
					}
				}
				// C# binds | tighter than &&, so this reads as projectile AND (flag4 OR flag3).
				if (invItem.itemType == "WeaponProjectile" && flag4 | flag3)
				{
					text = "";
				}
				else
				{
					if ((invItem.itemType == "WeaponProjectile" || invItem.itemType == "WeaponMelee" || invItem.itemType == "WeaponThrown") && !invItem.Categories.Contains("NonViolent") && (flag | flag3))
					{
						text = "";
						// continue still runs the loop condition, which sees the empty text and
						// draws again.
						continue;
					}
					if (invItem.itemType == "WeaponThrown" && (flag2 | flag3))
					{
						text = "";
					}
					else if ((flag3 | flag) && invItem.Categories.Contains("Bomb"))
					{
						text = "";
					}
					else if ((this.gc.challenges.Contains("NoMelee") | flag3) && invItem.Categories.Contains("MeleeAccessory"))
					{
						text = "";
					}
					else if ((this.gc.challenges.Contains("NoGuns") | flag3) && invItem.Categories.Contains("GunAccessory"))
					{
						text = "";
					}
				}
			}
		}
		if ((text == null || text == "") && !secondTry)
		{
			// Clearing the given list lets the retry pick items that were handed out before.
			this.questItemsGiven.Clear();
			return this.GetRewardItem(true);
		}
		return text;
	}

    /// <summary>
    /// On clients, it returns early if the quest is Done or its markers were already built. When
    /// gc.serverPlayer is set it always proceeds. The giver and ender share one marker if they are
    /// the same agent. Any non-null target gets a QuestTarget marker unless it is already finished.
    /// </summary>
    public void SetupQuestMarkers(Quest newQuest)
	{
		if (!this.gc.serverPlayer && (newQuest.questStatus == "Done" || newQuest.setupQuestMarkers))
		{
			return;
		}
		newQuest.setupQuestMarkers = true;
		if (newQuest.questGiver == newQuest.questEnder && newQuest.questGiver != null)
		{
            CreateQuestMarker(newQuest.questGiver, newQuest, "QuestGiverAndEnder");
        }
		else if (newQuest.questGiver != null)
		{
            CreateQuestMarker(newQuest.questGiver, newQuest, "QuestGiver");
            CreateQuestMarker(newQuest.questEnder, newQuest, "QuestEnder");
        }
		bool flag = false;
		bool flag2 = false;
		bool flag3 = false;
		// Only clients check for finished targets. On the server all three flags stay false, so
		// every non-null target gets a marker.
		if (!this.gc.serverPlayer)
		{
			if (newQuest.questTarget1 != null && newQuest.questTarget1.playfieldObjectType == "Agent")
			{
				Agent agent = (Agent)newQuest.questTarget1;
				// A dead agent still gets a marker if it is resurrecting or teleporting.
				if (agent != null && agent.dead && !agent.resurrect && !agent.teleporting)
				{
					flag = true;
				}
			}
			if (newQuest.questTarget2 != null && newQuest.questTarget2.playfieldObjectType == "Agent")
			{
				Agent agent2 = (Agent)newQuest.questTarget2;
				if (agent2 != null && agent2.dead && !agent2.resurrect && !agent2.teleporting)
				{
					flag2 = true;
				}
			}
			if (newQuest.questTarget3 != null && newQuest.questTarget3.playfieldObjectType == "Agent")
			{
				Agent agent3 = (Agent)newQuest.questTarget3;
				if (agent3 != null && agent3.dead && !agent3.resurrect && !agent3.teleporting)
				{
					flag3 = true;
				}
			}
			if (newQuest.questTarget1 != null && newQuest.questTarget1.playfieldObjectType == "ObjectReal")
			{
				ObjectReal objectReal = (ObjectReal)newQuest.questTarget1;
				// An object that is destroyed, or already used, counts as finished.
				if (objectReal != null && (objectReal.destroyed || objectReal.usedObject))
				{
					flag = true;
				}
			}
			if (newQuest.questTarget2 != null && newQuest.questTarget2.playfieldObjectType == "ObjectReal")
			{
				ObjectReal objectReal2 = (ObjectReal)newQuest.questTarget2;
				if (objectReal2 != null && (objectReal2.destroyed || objectReal2.usedObject))
				{
					flag2 = true;
				}
			}
			if (newQuest.questTarget3 != null && newQuest.questTarget3.playfieldObjectType == "ObjectReal")
			{
				ObjectReal objectReal3 = (ObjectReal)newQuest.questTarget3;
				if (objectReal3 != null && (objectReal3.destroyed || objectReal3.usedObject))
				{
					flag3 = true;
				}
			}
		}
		if (newQuest.questTarget1 != null && !flag)
		{
            CreateQuestMarker(newQuest.questTarget1, newQuest, "QuestTarget");
        }
		if (newQuest.questTarget2 != null && !flag2)
		{
            CreateQuestMarker(newQuest.questTarget2, newQuest, "QuestTarget");
        }
		if (newQuest.questTarget3 != null && !flag3)
		{
            CreateQuestMarker(newQuest.questTarget3, newQuest, "QuestTarget");
        }
		// Only the first target's finished flag is passed on to SetupQuestMarkers2.
		base.StartCoroutine(this.SetupQuestMarkers2(newQuest, flag));
	}
}

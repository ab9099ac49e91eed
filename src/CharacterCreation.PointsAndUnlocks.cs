/*
 * Works out and displays the point cost of a character being built, keeps the chosen trait and
 * item lists, undoes choices that a newly picked unlock cancels, and groups unlock lists for the
 * selection screens. CreatePointTallyText reads the stat fields and the traitsChosen, itemsChosen,
 * abilityChosen and bigQuestChosen state. It rebuilds pointTallyText from scratch each time it is
 * called. AddToList, RemoveFromList and DoCancellations change that state, and HasUnlock reads it.
 * SortUnlocks sorts an unlock list into unlocked, available and locked groups and appends them, in
 * that order, to one of the screen lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// Rebuilds the tally in four steps: it resets the counters, prices the stats, adds ability,
    /// trait and item costs, then writes the full text again. Each stat level costs 2 points. Some
    /// traits make a stat free, and the flags they set decide which label is shown. For example,
    /// endurance 2, strength 1, speed 3 and accuracy 0 cost 4+2+6+0 = 12, and adding RollerSkates
    /// drops speed to 0, so the total becomes 6.
    /// </summary>
    public void CreatePointTallyText ()
    {
        // These counters are fields, so they must be zeroed here, or every refresh would add onto
        // the previous total.
        usedPoints = 0;
        traitCount = 0;
        itemCount = 0;
        // Goes true if any one of the point, trait or item limits is exceeded, and then adds the
        // single ExceededPoints warning further down.
        bool flag = false;
        int num = endurance * 2;
        int num2 = strength * 2;
        int num3 = speed * 2;
        int num4 = accuracy * 2;
        // In order, these mark Rechargeable, RollerSkates, BigCollider, CantAttack and
        // AttacksOneDamage. Each can be set by the loop below, and they only affect which labels
        // the stat lines show.
        bool flag2 = false;
        bool flag3 = false;
        bool flag4 = false;
        bool flag5 = false;
        bool flag6 = false;
        // Endurance is never zeroed here, so its cost always counts. Zeroing only sets a value, so
        // a trait listed twice, or two traits that both zero the same stat, give the same result.
        for (int i = 0; i < traitsChosen.Count; i++)
        {
            if (traitsChosen[i].unlockName == "Rechargeable")
            {
                num2 = 0;
                num3 = 0;
                num4 = 0;
                flag2 = true;
            }
            if (traitsChosen[i].unlockName == "RollerSkates")
            {
                num3 = 0;
                flag3 = true;
            }
            if (traitsChosen[i].unlockName == "BigCollider")
            {
                num3 = 0;
                flag4 = true;
            }
            if (traitsChosen[i].unlockName == "CantAttack")
            {
                num2 = 0;
                num4 = 0;
                flag5 = true;
            }
            if (traitsChosen[i].unlockName == "AttacksOneDamage")
            {
                num2 = 0;
                num4 = 0;
                flag6 = true;
            }
        }
        // Stat costs are added first. Ability, trait and item costs follow, and cost3 is the point
        // value used for each.
        usedPoints += num + num2 + num3 + num4;
        Unlock unlock = gc.unlocks.GetUnlock(abilityChosen, "Ability");
        // GetUnlock can return null, for example when no ability is chosen. The ability then adds
        // nothing to the total.
        if (unlock != null)
        {
            usedPoints += unlock.cost3;
        }
        foreach (Unlock item in traitsChosen)
        {
            // A null entry throws NullReferenceException, and the empty catch swallows it. That
            // entry then neither adds cost nor counts toward traitCount, because the increment
            // comes after the read.
            try
            {
                usedPoints += item.cost3;
                traitCount++;
            }
            catch
            {
            }
        }
        foreach (Unlock item2 in itemsChosen)
        {
            try
            {
                // Items follow the same rule as traits: an entry only counts toward itemCount if
                // reading its cost3 succeeds.
                usedPoints += item2.cost3;
                itemCount++;
            }
            catch
            {
            }
        }
        pointTallyText.text = "";
        // A blank or missing name shows the localized "Unnamed" placeholder in yellow instead.
        if (nameChosen == "" || nameChosen == null)
        {
            Text text = pointTallyText;
            text.text = text.text + "<color=yellow>(" + gc.nameDB.GetName("Unnamed", "Interface") + ")</color>";
        }
        else
        {
            Text text2 = pointTallyText;
            text2.text = text2.text + "<color=yellow>" + nameChosen + "</color>";
        }
        pointTallyText.text += "\n\n";
        // The total turns red only when strictly over the limit. Exactly reaching totalPoints is
        // accepted.
        if (usedPoints > totalPoints)
        {
            Text text3 = pointTallyText;
            text3.text = text3.text + "<color=red>" + gc.nameDB.GetName("TotalPoints", "Interface") + ": " + usedPoints + " / " + totalPoints + "</color>\n";
            flag = true;
        }
        else
        {
            Text text4 = pointTallyText;
            text4.text = text4.text + gc.nameDB.GetName("TotalPoints", "Interface") + ": " + usedPoints + " / " + totalPoints + "\n";
        }
        if (traitCount > traitLimit)
        {
            Text text5 = pointTallyText;
            text5.text = text5.text + "<color=red>" + gc.nameDB.GetName("TraitUnlocks", "Interface") + ": " + traitCount + " / " + traitLimit + "</color>\n";
            flag = true;
        }
        else
        {
            Text text6 = pointTallyText;
            text6.text = text6.text + gc.nameDB.GetName("TraitUnlocks", "Interface") + ": " + traitCount + " / " + traitLimit + "\n";
        }
        if (itemCount > itemLimit)
        {
            Text text7 = pointTallyText;
            text7.text = text7.text + "<color=red>" + gc.nameDB.GetName("ItemUnlocks", "Interface") + ": " + itemCount + " / " + itemLimit + "</color>\n";
            flag = true;
        }
        else
        {
            Text text8 = pointTallyText;
            text8.text = text8.text + gc.nameDB.GetName("ItemUnlocks", "Interface") + ": " + itemCount + " / " + itemLimit + "\n";
        }
        if (flag)
        {
            Text text9 = pointTallyText;
            text9.text = text9.text + "<color=red>" + gc.nameDB.GetName("ExceededPoints", "Interface") + "</color>\n";
        }
        pointTallyText.text += "\n";
        Text text10 = pointTallyText;
        text10.text = text10.text + "<color=yellow>- " + gc.nameDB.GetName("Stats", "Interface") + " - </color>\n";
        Text text11 = pointTallyText;
        // The level is shown as the stored value plus one, out of 4. A stored endurance of 2 shows
        // "3/4" with an orange cost of 4.
        text11.text = text11.text + gc.nameDB.GetName("Endurance", "Interface") + ": " + (endurance + 1) + "/4 | <color=orange>" + num + "</color>\n";
        // For the label, Rechargeable wins over RollerSkates, and RollerSkates wins over
        // BigCollider. All three set the speed cost to 0.
        if (flag2)
        {
            Text text12 = pointTallyText;
            text12.text = text12.text + gc.nameDB.GetName("Speed", "Interface") + ": " + gc.nameDB.GetName("Rechargeable", "StatusEffect") + " | <color=orange>" + num3 + "</color>\n";
        }
        else if (flag3)
        {
            Text text13 = pointTallyText;
            text13.text = text13.text + gc.nameDB.GetName("Speed", "Interface") + ": " + gc.nameDB.GetName("RollerSkates", "StatusEffect") + " | <color=orange>" + num3 + "</color>\n";
        }
        else if (flag4)
        {
            Text text14 = pointTallyText;
            text14.text = text14.text + gc.nameDB.GetName("Speed", "Interface") + ": " + gc.nameDB.GetName("BigCollider", "StatusEffect") + " | <color=orange>" + num3 + "</color>\n";
        }
        else
        {
            Text text15 = pointTallyText;
            text15.text = text15.text + gc.nameDB.GetName("Speed", "Interface") + ": " + (speed + 1) + "/4 | <color=orange>" + num3 + "</color>\n";
        }
        // For strength and accuracy, Rechargeable wins over CantAttack, and CantAttack wins over
        // AttacksOneDamage. Whichever applies, these branches show a cost of 0.
        if (flag2)
        {
            Text text16 = pointTallyText;
            text16.text = text16.text + gc.nameDB.GetName("Strength", "Interface") + ": " + gc.nameDB.GetName("Rechargeable", "StatusEffect") + " | <color=orange>" + num2 + "</color>\n";
        }
        else if (flag5)
        {
            Text text17 = pointTallyText;
            text17.text = text17.text + gc.nameDB.GetName("Strength", "Interface") + ": " + gc.nameDB.GetName("CantAttack", "StatusEffect") + " | <color=orange>" + num2 + "</color>\n";
        }
        else if (flag6)
        {
            Text text18 = pointTallyText;
            text18.text = text18.text + gc.nameDB.GetName("Strength", "Interface") + ": " + gc.nameDB.GetName("AttacksOneDamage", "StatusEffect") + " | <color=orange>" + num2 + "</color>\n";
        }
        else
        {
            Text text19 = pointTallyText;
            text19.text = text19.text + gc.nameDB.GetName("Strength", "Interface") + ": " + (strength + 1) + "/4 | <color=orange>" + num2 + "</color>\n";
        }
        if (flag2)
        {
            Text text20 = pointTallyText;
            text20.text = text20.text + gc.nameDB.GetName("Accuracy", "Interface") + ": " + gc.nameDB.GetName("Rechargeable", "StatusEffect") + " | <color=orange>" + num4 + "</color>\n";
        }
        else if (flag5)
        {
            Text text21 = pointTallyText;
            text21.text = text21.text + gc.nameDB.GetName("Accuracy", "Interface") + ": " + gc.nameDB.GetName("CantAttack", "StatusEffect") + " | <color=orange>" + num2 + "</color>\n";
        }
        else if (flag6)
        {
            Text text22 = pointTallyText;
            text22.text = text22.text + gc.nameDB.GetName("Accuracy", "Interface") + ": " + gc.nameDB.GetName("AttacksOneDamage", "StatusEffect") + " | <color=orange>" + num2 + "</color>\n";
        }
        else
        {
            Text text23 = pointTallyText;
            text23.text = text23.text + gc.nameDB.GetName("Accuracy", "Interface") + ": " + (accuracy + 1) + "/4 | <color=orange>" + num4 + "</color>\n";
        }
        // The ability header appears whenever an ability name is set. Its cost line appears only
        // when the unlock lookup found an entry.
        if (abilityChosen != null && abilityChosen != "")
        {
            Text text24 = pointTallyText;
            text24.text = text24.text + "\n<color=yellow>- " + gc.nameDB.GetName("SpecialAbility", "Interface") + " -</color>\n";
            if (unlock != null)
            {
                Text text25 = pointTallyText;
                text25.text = text25.text + "<color=white>" + gc.nameDB.GetName(abilityChosen, "Item") + "</color> | <color=orange>" + unlock.cost3 + "</color>\n";
            }
        }
        if (traitsChosen.Count > 0)
        {
            Text text26 = pointTallyText;
            text26.text = text26.text + "\n<color=yellow>- " + gc.nameDB.GetName("Traits", "Interface") + " -</color>\n";
        }
        foreach (Unlock item3 in traitsChosen)
        {
            try
            {
                pointTallyText.text += gc.nameDB.GetName(item3.unlockName, "StatusEffect");
                // A negative cost3 refunds points. It is shown in lime to set it apart from orange
                // costs, and it lowers usedPoints above.
                if (item3.cost3 < 0)
                {
                    Text text27 = pointTallyText;
                    text27.text = text27.text + " | <color=lime>" + item3.cost3 + "</color>\n";
                }
                else
                {
                    Text text28 = pointTallyText;
                    text28.text = text28.text + " | <color=orange>" + item3.cost3 + "</color>\n";
                }
            }
            catch
            {
            }
        }
        if (itemsChosen.Count > 0)
        {
            Text text29 = pointTallyText;
            text29.text = text29.text + "\n<color=yellow>- " + gc.nameDB.GetName("StartingItems", "Interface") + " -</color>\n";
        }
        foreach (Unlock item4 in itemsChosen)
        {
            try
            {
                // A throwaway InvItem is built only to read its item details. SetupDetails(false)
                // fills rewardCount, the armor flags and itemType.
                InvItem invItem = new InvItem();
                invItem.invItemName = item4.unlockName;
                invItem.SetupDetails(false);
                // The count is shown only for stackable-style items. Armor, head armor and melee
                // weapons never show it, even if rewardCount is not 1.
                if (invItem.rewardCount != 1 && !invItem.isArmor && !invItem.isArmorHead && !(invItem.itemType == "WeaponMelee"))
                {
                    Text text30 = pointTallyText;
                    text30.text = text30.text + gc.nameDB.GetName(item4.unlockName, "Item") + " (" + invItem.rewardCount + ") | <color=orange>" + item4.cost3 + "</color>";
                }
                else
                {
                    Text text31 = pointTallyText;
                    text31.text = text31.text + gc.nameDB.GetName(item4.unlockName, "Item") + " | <color=orange>" + item4.cost3 + "</color>";
                }
                pointTallyText.text += "\n";
            }
            catch
            {
            }
        }
        if (bigQuestChosen != null && bigQuestChosen != "")
        {
            Text text32 = pointTallyText;
            text32.text = text32.text + "\n<color=yellow>- " + gc.nameDB.GetName("BigQuestCaps", "Interface") + " -</color>\n";
            // Only these two quest choices also show the related agent name, using the "_N" key in
            // the Agent category. All other quests show just the "_BQ" title.
            if (bigQuestChosen == "Gangbanger" || bigQuestChosen == "GangbangerB")
            {
                Text text33 = pointTallyText;
                text33.text = text33.text + "<color=white>" + gc.nameDB.GetName(bigQuestChosen + "_BQ", "Unlock") + "</color>";
                Text text34 = pointTallyText;
                text34.text = text34.text + " (" + gc.nameDB.GetName(bigQuestChosen + "_N", "Agent") + ")\n";
            }
            else
            {
                Text text35 = pointTallyText;
                text35.text = text35.text + "<color=white>" + gc.nameDB.GetName(bigQuestChosen + "_BQ", "Unlock") + "</color>\n";
            }
        }
    }

    /// <summary>
    /// Scans the chosen list in order and stops at the first entry whose unlockName matches. A
    /// listType other than "Traits" or "Items" returns false without scanning.
    /// </summary>
    public bool HasUnlock(string listType, string unlockName)
    {
        if (listType == "Traits")
        {
            foreach (Unlock item in traitsChosen)
            {
                // A null entry throws when its name is read, and the catch skips it. The scan then
                // goes on instead of failing.
                try
                {
                    if (item.unlockName == unlockName)
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }
        }
        else if (listType == "Items")
        {
            foreach (Unlock item2 in itemsChosen)
            {
                try
                {
                    if (item2.unlockName == unlockName)
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Copies the first matching Unlock object from the session's character-creation pool into the
    /// chosen list. If no name matches, or listType is unknown, nothing is added. It does not check
    /// the chosen list first, so a second call for the same name adds the entry again.
    /// </summary>
    public void AddToList(string listType, string unlockName)
    {
        if (listType == "Traits")
        {
            foreach (Unlock current in gc.sessionDataBig.traitUnlocksCharacterCreation)
            {
                // Trait entries flagged as removal are passed over, so a name whose only pool
                // entry has removal set is never added. Items have no such filter.
                if (current.unlockName == unlockName && !current.removal)
                {
                    traitsChosen.Add(current);
                    break;
                }
            }
            return;
        }
        if (listType == "Items")
        {
            foreach (Unlock current2 in gc.sessionDataBig.itemUnlocksCharacterCreation)
            {
                if (current2.unlockName == unlockName)
                {
                    itemsChosen.Add(current2);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes only the first entry with the given name. Any other copies stay in the list.
    /// </summary>
    public void RemoveFromList(string listType, string unlockName)
    {
        if (listType == "Traits")
        {
            foreach (Unlock item in traitsChosen)
            {
                if (item.unlockName == unlockName)
                {
                    traitsChosen.Remove(item);
                    // This break matters: changing a List during foreach makes the next MoveNext
                    // throw InvalidOperationException, so the loop must end right after Remove.
                    break;
                }
            }
            return;
        }
        if (listType == "Items")
        {
            foreach (Unlock item2 in itemsChosen)
            {
                if (item2.unlockName == unlockName)
                {
                    itemsChosen.Remove(item2);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Goes through each name in the clicked button's cancellations list and clears that choice
    /// from every category where it is active. For traits and items it unhighlights the matching
    /// button, resets its sprite to solidObjectButton and removes the entry from the chosen list.
    /// It does not refresh the tally text itself.
    /// </summary>
    public void DoCancellations(ButtonHelper myButton)
    {
        foreach (string cancellation in myButton.scrollingButtonUnlock.cancellations)
        {
            if (HasUnlock("Traits", cancellation))
            {
                foreach (ButtonData item in buttonsDataTraits)
                {
                    if (item.scrollingButtonType == cancellation)
                    {
                        item.scrollingHighlighted = false;
                        item.highlightedSprite = solidObjectButton;
                        // RemoveFromList changes traitsChosen, not buttonsDataTraits, so it is
                        // fine to call inside this loop.
                        RemoveFromList("Traits", item.scrollingButtonType);
                    }
                }
            }
            if (HasUnlock("Items", cancellation))
            {
                foreach (ButtonData item2 in buttonsDataItems)
                {
                    if (item2.scrollingButtonType == cancellation)
                    {
                        item2.scrollingHighlighted = false;
                        item2.highlightedSprite = solidObjectButton;
                        RemoveFromList("Items", item2.scrollingButtonType);
                    }
                }
            }
            foreach (ButtonData item3 in buttonsDataAbilities)
            {
                // An ability or big quest is cleared only when it is the one currently chosen. A
                // cancellation that names another ability leaves its button untouched.
                if (item3.scrollingButtonType == cancellation && cancellation == abilityChosen)
                {
                    item3.scrollingHighlighted = false;
                    item3.highlightedSprite = solidObjectButton;
                    // Clearing sets the choice to an empty string, not null. Later checks treat
                    // both as "nothing chosen".
                    abilityChosen = "";
                }
            }
            foreach (ButtonData item4 in buttonsDataBigQuests)
            {
                if (item4.scrollingButtonType == cancellation && cancellation == bigQuestChosen)
                {
                    item4.scrollingHighlighted = false;
                    item4.highlightedSprite = solidObjectButton;
                    bigQuestChosen = "";
                }
            }
        }
    }

    /// <summary>
    /// Fills one screen list from myUnlockList in three sorted groups: unlocked, then available,
    /// then locked. It writes nowAvailable and unlocked back onto the shared Unlock objects as it
    /// goes. It appends without clearing the target list.
    /// </summary>
    public void SortUnlocks(List<Unlock> myUnlockList, string unlockType)
    {
        List<Unlock> unlockedList = new List<Unlock>();
        List<Unlock> availableList = new List<Unlock>();
        List<Unlock> lockedList = new List<Unlock>();
        // This is a reference check, so it only matches the session's own agent list. Each loop
        // then removes the first Cop2, UpperCruster and Guard2 entry from that shared list itself,
        // not from a copy.
        if (myUnlockList == gc.sessionDataBig.agentUnlocks)
        {
            for (int i = 0; i < myUnlockList.Count; i++)
            {
                if (myUnlockList[i].unlockName == "Cop2")
                {
                    myUnlockList.RemoveAt(i);
                    // Breaking after RemoveAt avoids skipping the element that shifts into index
                    // i. It also means only one occurrence of each name is removed per call.
                    break;
                }
            }
            for (int j = 0; j < myUnlockList.Count; j++)
            {
                if (myUnlockList[j].unlockName == "UpperCruster")
                {
                    myUnlockList.RemoveAt(j);
                    break;
                }
            }
            for (int k = 0; k < myUnlockList.Count; k++)
            {
                if (myUnlockList[k].unlockName == "Guard2")
                {
                    myUnlockList.RemoveAt(k);
                    break;
                }
            }
        }
        foreach (Unlock unlock in myUnlockList)
        {
            bool agentPrereqsUnlocked = true;
            bool allPrereqsUnlocked = true;
            // Entries already unlocked keep their state, and the later pass sends them to
            // unlockedList.
            if (unlock.unlocked)
            {
                continue;
            }
            bool hasAgentPrereq = false;
            // An empty prerequisite list leaves allPrereqsUnlocked true, so such an entry becomes available but
            // is not unlocked.
            foreach (string prerequisite in unlock.prerequisites)
            {
                if (!gc.unlocks.IsUnlocked(prerequisite, unlockType))
                {
                    allPrereqsUnlocked = false;
                }
                // hasAgentPrereq records that at least one prerequisite is an agent, and agentPrereqsUnlocked becomes false
                // if any such agent is still locked. An agent prerequisite that is unlocked as an
                // agent but not under unlockType still clears allPrereqsUnlocked.
                if (gc.unlocks.HasUnlock(prerequisite, "Agent"))
                {
                    hasAgentPrereq = true;
                    if (!gc.unlocks.IsUnlocked(prerequisite, "Agent"))
                    {
                        agentPrereqsUnlocked = false;
                        allPrereqsUnlocked = false;
                    }
                }
            }
            // If every agent prerequisite is unlocked, the entry is unlocked outright instead of
            // just made available. For example, prerequisites ["X"], where X is an unlocked agent,
            // set both flags, so the entry goes to unlockedList.
            if (agentPrereqsUnlocked && hasAgentPrereq)
            {
                unlock.nowAvailable = true;
                unlock.unlocked = true;
            }
            else if (allPrereqsUnlocked)
            {
                unlock.nowAvailable = true;
            }
            // nowAvailable may already be true from an earlier call. Such an entry stays in the
            // available group even if its prerequisites now fail.
            if (unlock.nowAvailable && !unlock.unlocked)
            {
                availableList.Add(unlock);
            }
        }
        foreach (Unlock unlock in myUnlockList)
        {
            if (unlock.unlocked)
            {
                unlockedList.Add(unlock);
            }
        }
        foreach (Unlock unlock in myUnlockList)
        {
            // Locked means neither flag is set. Every entry therefore lands in exactly one of the
            // three groups.
            if (!unlock.nowAvailable && !unlock.unlocked)
            {
                lockedList.Add(unlock);
            }
        }
        // List.Sort() uses Unlock's default comparer, so the order inside each group follows
        // however Unlock compares.
        unlockedList.Sort();
        availableList.Sort();
        lockedList.Sort();
        if (unlockType == "Item")
        {
            foreach (Unlock unlock in unlockedList)
            {
                listUnlocksItems.Add(unlock);
            }
            foreach (Unlock unlock in availableList)
            {
                listUnlocksItems.Add(unlock);
            }
            foreach (Unlock unlock in lockedList)
            {
                listUnlocksItems.Add(unlock);
            }
            // A synthetic ClearAllItems entry is put at index 0, ahead of all sorted entries, so
            // it comes first in the item list.
            Unlock clearAllItems = new Unlock("ClearAllItems", "Item", true);
            listUnlocksItems.Insert(0, clearAllItems);
        }
        else if (unlockType == "Trait")
        {
            foreach (Unlock unlock in unlockedList)
            {
                listUnlocksTraits.Add(unlock);
            }
            foreach (Unlock unlock in availableList)
            {
                listUnlocksTraits.Add(unlock);
            }
            foreach (Unlock unlock in lockedList)
            {
                listUnlocksTraits.Add(unlock);
            }
            // Traits get the same leading ClearAllTraits entry. Abilities and big quests get no
            // such entry.
            Unlock clearAllTraits = new Unlock("ClearAllTraits", "Trait", true);
            listUnlocksTraits.Insert(0, clearAllTraits);
        }
        else if (unlockType == "Ability")
        {
            foreach (Unlock unlock in unlockedList)
            {
                listUnlocksAbilities.Add(unlock);
            }
            foreach (Unlock unlock in availableList)
            {
                listUnlocksAbilities.Add(unlock);
            }
            foreach (Unlock unlock in lockedList)
            {
                listUnlocksAbilities.Add(unlock);
            }
        }
        else if (unlockType == "Agent")
        {
            foreach (Unlock unlock in unlockedList)
            {
                listUnlocksBigQuests.Add(unlock);
            }
            foreach (Unlock unlock in availableList)
            {
                listUnlocksBigQuests.Add(unlock);
            }
            foreach (Unlock unlock in lockedList)
            {
                listUnlocksBigQuests.Add(unlock);
            }
        }
        else if (unlockType == "BigQuest")
        {
            foreach (Unlock unlock in unlockedList)
            {
                listUnlocksBigQuests.Add(unlock);
            }
            foreach (Unlock unlock in availableList)
            {
                listUnlocksBigQuests.Add(unlock);
            }
            foreach (Unlock unlock in lockedList)
            {
                listUnlocksBigQuests.Add(unlock);
            }
        }
    }

    /// <summary>
    /// Opens the screen through the two-argument overload with resetting set to false.
    /// </summary>
    public void OpenCharacterCreation()
    {
        OpenCharacterCreation(resetting: false);
    }
}

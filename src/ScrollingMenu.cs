/*
 * Drives one scrolling list menu whose behaviour is chosen by the menuType string. Awake caches
 * the UI pieces. OpenScrollingMenu builds one ButtonData per row from sorted unlocks, random
 * trait, reward or level-feeling picks, or saved configs, and scrollerController presents those
 * rows as cells. ShowDetails fills the side panel for the highlighted row, PushedButton applies a
 * choice, and ScrollingMenuCoroutine polls scroll and close input while the menu is open. One
 * class serves the shared menu and per-player personal menus, told apart by isPersonal.
 * Vote-capable menus start a Twitch vote that CountdownFinished resolves, and delay coroutines
 * then move on to the next menu or level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScrollingMenu : MonoBehaviour
{
	/// <summary>
	/// Caches every child component by its name under this transform, so the prefab must keep these
	/// child names. The personal variant has ScrollbarDetails, ControlInstructions,
	/// InstructionText4 and InstructionTextImage5, while the shared one has InstructionTextB and
	/// ConfigButtons. Awake leaves the other variant's fields unassigned, which is why later code
	/// checks isPersonal before touching them.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.gr = this.gc.gameResources;
		this.tr = base.transform;
		this.canvas = base.GetComponent<Canvas>();
		this.titleText = this.tr.Find("ScrollingMenuTitle").GetComponent<Text>();
		this.scrollView = this.tr.Find("ScrollView").GetComponent<ScrollRect>();
        this.scrollViewNew = this.tr.Find("ScrollViewNew").GetComponent<ScrollRect>();
        // ScrollViewDetails is optional; when the child is absent scrollViewDetails keeps whatever
        // value it already had.
        if (this.tr.Find("ScrollViewDetails") != null)
        {
            this.scrollViewDetails = this.tr.Find("ScrollViewDetails").GetComponent<ScrollRect>();
        }
        this.content = this.scrollView.transform.Find("Content").gameObject;
		this.scrollBar = this.tr.Find("Scrollbar").GetComponent<Scrollbar>();
		// Personal mode is decided only from the GameObject name, so renaming the object changes
		// which children Awake looks for and which branches later methods take.
		if (base.name.Contains("Personal"))
		{
			this.isPersonal = true;
		}
		if (this.isPersonal)
		{
			this.scrollBarDetails = this.tr.Find("ScrollbarDetails").GetComponent<Scrollbar>();
			this.controlInstructions = this.tr.Find("ControlInstructions").gameObject;
		}
		// A Unity scrollbar value of 1 is the top. The FreeItems menu starts there until
		// CloseScrollingMenu stores the position the player left it at.
		this.scrollBarFreeItems = 1f;
		this.details = this.tr.Find("Details").gameObject;
		this.detailsTitle = this.details.transform.Find("DetailsTitle").GetComponent<Text>();
		this.detailsText = this.details.transform.Find("DetailsText").GetComponent<Text>();
		this.detailsImage = this.details.transform.Find("DetailsImage").GetComponent<Image>();
		this.instructionText = this.tr.Find("InstructionText").transform;
		this.instructionTextMain = this.tr.Find("InstructionTextMain").GetComponent<Text>();
		this.instructionText1 = this.instructionText.Find("InstructionText1").GetComponent<Text>();
		this.instructionText2 = this.instructionText.Find("InstructionText2").GetComponent<Text>();
		this.instructionText3 = this.instructionText.Find("InstructionText3").GetComponent<Text>();
		this.instructionTextImage1 = this.instructionText.Find("InstructionTextImage1").GetComponent<Image>();
		this.instructionTextImage2 = this.instructionText.Find("InstructionTextImage2").GetComponent<Image>();
		this.instructionTextImage3 = this.instructionText.Find("InstructionTextImage3").GetComponent<Image>();
		this.instructionTextImage4 = this.instructionText.Find("InstructionTextImage4").GetComponent<Image>();
		if (this.isPersonal)
		{
			this.instructionText4 = this.instructionText.Find("InstructionText4").GetComponent<Text>();
			this.instructionTextImage5 = this.instructionText.Find("InstructionTextImage5").GetComponent<Image>();
		}
		else
		{
			this.instructionTextB = this.tr.Find("InstructionTextB").transform;
			this.instructionTextB1 = this.instructionTextB.Find("InstructionText1").GetComponent<Text>();
			this.instructionTextB2 = this.instructionTextB.Find("InstructionText2").GetComponent<Text>();
			this.instructionTextB3 = this.instructionTextB.Find("InstructionText3").GetComponent<Text>();
		}
		// Best-fit text sizing is switched off for the "schinese" language setting or when
		// specialCharacterSizeFitting is on, so the details text keeps its fixed font size.
		if (this.gc.sessionDataBig.gameLanguage == "schinese" || this.gc.sessionDataBig.specialCharacterSizeFitting)
		{
			this.detailsText.resizeTextForBestFit = false;
		}
		// Starting positions are stored once, so SetInstructionText can place these elements
		// relative to them on every open instead of offsetting an already moved position again.
		this.instructionText2OriginalPosition = this.instructionText2.transform.localPosition;
		this.instructionTextImage2OriginalPosition = this.instructionTextImage2.transform.localPosition;
		this.nuggetSlot = this.tr.Find("NuggetSlot").GetComponent<NuggetSlot>();
		this.moneySlot = this.tr.Find("MoneySlot").GetComponent<MoneySlot>();
		if (!this.isPersonal)
		{
			this.configButtons = this.tr.Find("ConfigButtons").gameObject;
			this.configInputField = this.configButtons.transform.Find("ConfigEntryField").GetComponent<InputField>();
		}
		// Each row is 46 units tall and 12 rows fit in view. Every scroll formula in this class
		// uses both values, and the content height is numButtons times yOffset.
		this.yOffset = 46f;
		this.numButtonsOnScreen = 12f;
		this.canPressButtons = true;
		// Starting minimum pool sizes for traits and items; UpdateActiveCount recomputes both from
		// the number of unlocked entries before PushedButton enforces them.
		this.minTraits = 12;
		this.minRewards = 19;
		// Price multipliers applied to a trait's cost3 by the upgrade, remove and random-change
		// booth menus, both for the label and for the charge; reRollCost is the nugget price of
		// rerolling loadouts.
		this.upgradeTraitAdjust = 75;
		this.removeTraitAdjust = 150;
		this.changeTraitRandomAdjustPositiveTrait = 35;
		this.changeTraitRandomAdjustNegativeTrait = 75;
		this.reRollCost = 5;
		// The ScrollerController child may be missing; the empty catch keeps Awake going and
		// leaves scrollerController unset instead of aborting the rest of the setup.
		try
		{
			this.scrollerController = this.tr.Find("ScrollerController").GetComponent<ScrollerController>();
			this.scrollerController.menuType = "ScrollingMenu";
		}
		catch
		{
		}
		// Row sprites for the plain, selected, locked, red and grey states, each in a pair; the
		// Setup methods pick from the first of each pair.
		this.solidObjectButton = this.gr.gui[17];
		this.solidObjectButton2 = this.gr.gui[18];
		this.solidObjectButtonSelected = this.gr.gui[29];
		this.solidObjectButtonSelected2 = this.gr.gui[30];
		this.solidObjectButtonLocked = this.gr.gui[22];
		this.solidObjectButtonLocked2 = this.gr.gui[23];
		this.solidObjectButtonRed = this.gr.gui[27];
		this.solidObjectButtonRed2 = this.gr.gui[28];
		this.solidObjectButtonGrey = this.gr.gui[51];
		this.solidObjectButtonGrey2 = this.gr.gui[52];
        // The new scroll view stays hidden until OpenScrollingMenu activates it.
        this.scrollViewNew.gameObject.SetActive(false);
        usingEfficientScroller = true;
    }

    /// <summary>
    /// Clears justOpened one frame after opening, so ScrollingMenuCoroutine ignores the keyboard
    /// SpecialAbilityK close key during the first frame the menu is up.
    /// </summary>
    private IEnumerator JustOpenedYield()
	{
		yield return null;
		this.justOpened = false;
		yield break;
	}

	/// <summary>
	/// Returns false when a trait conflicts with the agent's traits, special ability, zombie state,
	/// character name, the active challenges, host status or other players' traits, and true
	/// otherwise. Each rule is an independent early return of false, so the order of the checks
	/// does not change the result and a new rule is just one more if.
	/// </summary>
	public bool CanHaveTrait(Unlock myUnlock)
	{
		if (myUnlock.unavailable)
		{
			return false;
		}
		// Traits flagged notOnClient can only be offered while this machine is the server player.
		if (myUnlock.notOnClient && !this.gc.serverPlayer)
		{
			return false;
		}
		if (myUnlock.unlockName == "ChanceToKnockWeapons" && this.agent.statusEffects.hasTrait("KnockWeapons"))
		{
			return false;
		}
		if (myUnlock.unlockName == "KnockbackLess" && this.agent.statusEffects.hasTrait("KnockbackLess2"))
		{
			return false;
		}
		if (myUnlock.unlockName == "MoreFollowers" && this.agent.statusEffects.hasTrait("ZombieArmy"))
		{
			return false;
		}
		if (myUnlock.unlockName == "BloodyMess" && this.agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
		{
			return false;
		}
		if (myUnlock.unlockName == "BloodyMess" && this.agent.zombified)
		{
			return false;
		}
		if (myUnlock.unlockName == "BloodyMess" && !this.gc.bloodEnabled)
		{
			return false;
		}
		if (myUnlock.unlockName == "GenericAgentsAligned" && this.agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if ((myUnlock.unlockName == "RandomPeopleAligned" || myUnlock.unlockName == "RandomPeopleAligned2") && this.agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "MafiaAligned" && this.agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "CannibalsNeutral" && this.agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "CannibalsNeutral" && this.agent.statusEffects.hasTrait("EveryoneHatesZombie"))
		{
			return false;
		}
		if (myUnlock.unlockName == "CannibalsNeutral" && this.agent.agentName == "Cannibal")
		{
			return false;
		}
		if (myUnlock.unlockName == "MoreSkillPoints" && this.agent.statusEffects.hasTrait("MoreSkillPoints2"))
		{
			return false;
		}
		if (myUnlock.unlockName == "TeleportAnytime" && this.agent.statusEffects.hasTrait("CantTeleport"))
		{
			return false;
		}
		if (myUnlock.unlockName == "FastWhenHealthLow" && (this.agent.statusEffects.hasTrait("RollerSkates") || this.agent.statusEffects.hasTrait("RollerSkates2") || this.agent.statusEffects.hasTrait("BigCollider")))
		{
			return false;
		}
		// Gun and bullet traits are withheld when the agent has any trait that stops weapon use,
		// gun use, attacking, or makes attacks deal one damage.
		if ((myUnlock.unlockName == "BigBullets" || myUnlock.unlockName == "MoreAmmoInDroppedWeapons" || myUnlock.unlockName == "MoreAmmoInDroppedWeapons2" || myUnlock.unlockName == "ReloadWeaponsNewLevel" || myUnlock.unlockName == "BulletsCauseFire" || myUnlock.unlockName == "BulletsPassThroughObjects" || myUnlock.unlockName == "BulletsDestroyOtherBullets") && (this.agent.statusEffects.hasTrait("CantUseWeapons") || this.agent.statusEffects.hasTrait("CantUseWeapons2") || this.agent.statusEffects.hasTrait("CantAttack") || this.agent.statusEffects.hasTrait("CantUseGuns") || this.agent.statusEffects.hasTrait("AttacksOneDamage")))
		{
			return false;
		}
		if ((myUnlock.unlockName == "MeleeLastLonger" || myUnlock.unlockName == "MeleeHoldDeflectsBullets" || myUnlock.unlockName == "MeleeHoldDeflectsBullets2") && (this.agent.statusEffects.hasTrait("CantUseWeapons") || this.agent.statusEffects.hasTrait("CantUseWeapons2") || this.agent.statusEffects.hasTrait("CantAttack") || this.agent.statusEffects.hasTrait("AttacksOneDamage")))
		{
			return false;
		}
		if ((myUnlock.unlockName == "StrongFists" || myUnlock.unlockName == "StrongFists2") && this.agent.statusEffects.hasTrait("AttacksOneDamage"))
		{
			return false;
		}
		// Follower traits are withheld from NoFollowers characters unless they also start with
		// followers through StartWithFollowers or StartWithFollowers2.
		if ((myUnlock.unlockName == "MoreFollowers" || myUnlock.unlockName == "FollowersExtraHealth" || myUnlock.unlockName == "MoreFollowersLessDamageToPlayer" || myUnlock.unlockName == "MoreFollowersCauseMoreDamage" || myUnlock.unlockName == "HealthItemsGiveFollowersExtraHealth" || myUnlock.unlockName == "MedicalProfessional" || myUnlock.unlockName == "MoreFollowers" || myUnlock.unlockName == "ZombieArmy") && this.agent.statusEffects.hasTrait("NoFollowers") && !this.agent.statusEffects.hasTrait("StartWithFollowers") && !this.agent.statusEffects.hasTrait("StartWithFollowers2"))
		{
			return false;
		}
		// The arrest XP traits require TheLaw, while the two alignment traits below are withheld
		// from TheLaw agents.
		if ((myUnlock.unlockName == "LessArrestXPLoss" || myUnlock.unlockName == "NoArrestXPLoss") && !this.agent.statusEffects.hasTrait("TheLaw"))
		{
			return false;
		}
		if ((myUnlock.unlockName == "GenericAgentsAligned" || myUnlock.unlockName == "RandomPeopleAligned") && this.agent.statusEffects.hasTrait("TheLaw"))
		{
			return false;
		}
		// Under the NoGuns challenge each gun or bullet related trait is withheld by one of the
		// checks that follow.
		if (myUnlock.unlockName == "HardToShoot" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "AgentsFollowToNextLevel" && this.agent.statusEffects.hasSpecialAbility("Enslave"))
		{
			return false;
		}
		if (myUnlock.unlockName == "HardToShoot2" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if ((myUnlock.unlockName == "MeleeDestroysBullets" || myUnlock.unlockName == "MeleeDestroysBullets2") && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if ((myUnlock.unlockName == "MeleeHoldDeflectsBullets" || myUnlock.unlockName == "MeleeHoldDeflectsBullets2") && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "ReloadWeaponsNewLevel" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "BigBullets" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "BulletsCauseFire" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "BulletsPassThroughObjects" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "BulletsDestroyOtherBullets" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "MoreAmmoInDroppedWeapons" && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		// Melee durability traits are withheld under NoMelee and when InfiniteMeleeDurability
		// already removes durability loss.
		if ((myUnlock.unlockName == "MeleeLastLonger" || myUnlock.unlockName == "MeleeLastLonger2") && this.gc.challenges.Contains("NoMelee"))
		{
			return false;
		}
		if ((myUnlock.unlockName == "MeleeLastLonger" || myUnlock.unlockName == "MeleeLastLonger2") && this.gc.challenges.Contains("InfiniteMeleeDurability"))
		{
			return false;
		}
		if ((myUnlock.unlockName == "ChanceToKnockWeapons" || myUnlock.unlockName == "ChanceToKnockWeapons2") && this.gc.challenges.Contains("NoMelee") && this.gc.challenges.Contains("NoGuns"))
		{
			return false;
		}
		if (myUnlock.unlockName == "GenericAgentsAligned" && this.gc.challenges.Contains("EveryoneHatesYou"))
		{
			return false;
		}
		if (myUnlock.unlockName == "MafiaAligned" && this.gc.challenges.Contains("EveryoneHatesYou"))
		{
			return false;
		}
		if (myUnlock.unlockName == "CannibalsNeutral" && this.gc.challenges.Contains("EveryoneHatesYou"))
		{
			return false;
		}
		// Outside multiplayerMode, MapFilled is withheld as soon as any agent in playerAgentList
		// already has it, so at most one of them receives it.
		if (myUnlock.unlockName == "MapFilled" && !this.gc.multiplayerMode)
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				if (this.gc.playerAgentList[i].statusEffects.hasTrait("MapFilled"))
				{
					return false;
				}
			}
		}
		// An upgradable trait is withheld when the agent already owns its upgrade, so the weaker
		// base trait is not offered after the stronger one has been taken.
		if (myUnlock.upgrade != "" && myUnlock.upgrade != null)
		{
			for (int j = 0; j < this.agent.statusEffects.TraitList.Count; j++)
			{
				if (this.agent.statusEffects.TraitList[j].traitName == myUnlock.upgrade)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Only the two arrest XP unlocks are restricted, and only to TheLaw agents; every other unlock
	/// returns true.
	/// </summary>
	public bool CanHaveSpecialAbility(Unlock myUnlock)
	{
		return (!(myUnlock.unlockName == "LessArrestXPLoss") && !(myUnlock.unlockName == "NoArrestXPLoss")) || this.agent.statusEffects.hasTrait("TheLaw");
	}

	/// <summary>
	/// Returns false when any trait the agent currently has appears in this unlock's cancellations
	/// list; an agent with no traits always passes.
	/// </summary>
	public bool HasNoCancellations(Unlock myUnlock)
	{
		for (int i = 0; i < this.agent.statusEffects.TraitList.Count; i++)
		{
			if (myUnlock.cancellations.Contains(this.agent.statusEffects.TraitList[i].traitName))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Rebuilds listUnlocks from myUnlockList in three buckets: unlocked, locked but available, and
	/// unavailable. As a side effect a locked unlock whose prerequisites of unlockType are all
	/// unlocked is marked nowAvailable on the shared Unlock object. Each bucket is sorted with
	/// Unlock's own ordering, then the buckets are concatenated in an order that depends on
	/// menuType.
	/// </summary>
	public void SortUnlocks(List<Unlock> myUnlockList, string unlockType)
	{
		// listUnlocks is cleared first, so row k in the Setup calls always refers to the latest
		// sort.
		this.listUnlocks.Clear();
		List<Unlock> list = new List<Unlock>();
		List<Unlock> list2 = new List<Unlock>();
		List<Unlock> list3 = new List<Unlock>();
		foreach (Unlock item in myUnlockList)
		{
			if (item.unlocked)
			{
				list.Add(item);
			}
		}
		// The prerequisite test only runs while nowAvailable is false, and this method never
		// clears the flag once set.
		foreach (Unlock unlock in myUnlockList)
		{
			bool flag = true;
			if (!unlock.unlocked)
			{
				if (!unlock.nowAvailable)
				{
					foreach (string myString in unlock.prerequisites)
					{
						if (!this.gc.unlocks.IsUnlocked(myString, unlockType))
						{
							flag = false;
						}
					}
					if (flag)
					{
						unlock.nowAvailable = true;
					}
				}
				if (unlock.nowAvailable)
				{
					list2.Add(unlock);
				}
			}
		}
		// Runs after the promotion pass, so anything promoted above already sits in list2 and is
		// not counted here.
		foreach (Unlock unlock2 in myUnlockList)
		{
			if (!unlock2.nowAvailable && !unlock2.unlocked)
			{
				list3.Add(unlock2);
			}
		}
		list.Sort();
		list2.Sort();
		list3.Sort();
		// Loadouts shows only unlocked entries; Items and TraitUnlocks lead with purchasable
		// entries, then unavailable ones, then owned ones; every other menu puts owned entries
		// first.
		if (this.menuType == "Loadouts")
		{
			foreach (Unlock item2 in list)
			{
				this.listUnlocks.Add(item2);
			}
		}
		else if (this.menuType == "Items" || this.menuType == "TraitUnlocks")
		{
			foreach (Unlock item3 in list2)
			{
				this.listUnlocks.Add(item3);
			}
			foreach (Unlock item4 in list3)
			{
				this.listUnlocks.Add(item4);
			}
			foreach (Unlock item5 in list)
			{
				this.listUnlocks.Add(item5);
			}
		}
		else
		{
			foreach (Unlock item6 in list)
			{
				this.listUnlocks.Add(item6);
			}
			foreach (Unlock item7 in list2)
			{
				this.listUnlocks.Add(item7);
			}
			foreach (Unlock item8 in list3)
			{
				this.listUnlocks.Add(item8);
			}
		}
		// Challenge lists get a synthetic ClearAll row at index 0 and CreateAMutator moved to
		// index 1. The ClearAll row is why the Challenges case sets numButtons to the challenge
		// count plus one.
		if (unlockType == "Challenge")
		{
			Unlock item9 = new Unlock("ClearAll", "Challenge", true);
			this.listUnlocks.Insert(0, item9);
			// The scan stops at the first CreateAMutator; removing it and reinserting at index 1
			// keeps every other row's relative order unchanged.
			for (int i = 0; i < this.listUnlocks.Count; i++)
			{
				if (this.listUnlocks[i].unlockName == "CreateAMutator")
				{
					Unlock item10 = this.listUnlocks[i];
					this.listUnlocks.RemoveAt(i);
					this.listUnlocks.Insert(1, item10);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Resets and rebuilds the whole menu for the current menuType and agent: positions a personal
	/// menu, configures the title and side widgets, fills listUnlocks or the custom lists, then
	/// creates one ButtonData per row through the matching Setup method or a random pick. menuType
	/// and agent must be set before it runs, and PushedButton re-runs it through Invoke while trait
	/// levels remain. It ends by starting any vote, saving promoted unlocks, and refreshing the
	/// scroller.
	/// </summary>
	public void OpenScrollingMenu()
	{
        // justOpened blocks the keyboard close key until JustOpenedYield clears it on the next
        // frame.
        this.justOpened = true;
        scrollViewNew.gameObject.SetActive(true);
        base.StartCoroutine(this.JustOpenedYield());
		if (this.isPersonal)
		{
			// Personal menus are placed by player number: players 1 and 3 share x -724, players 2
			// and 4 share x 428, players 1 and 2 sit at y 240 and players 3 and 4 at y -292. Menus
			// at x 428 also move their control instructions to x -417.
			if (this.agent.isPlayer == 1)
			{
				this.tr.localPosition = new Vector2(-724f, 240f);
			}
			else if (this.agent.isPlayer == 2)
			{
				this.tr.localPosition = new Vector2(428f, 240f);
				this.controlInstructions.transform.localPosition = new Vector2(-417f, this.controlInstructions.transform.localPosition.y);
			}
			else if (this.agent.isPlayer == 3)
			{
				this.tr.localPosition = new Vector2(-724f, -292f);
			}
			else if (this.agent.isPlayer == 4)
			{
				this.tr.localPosition = new Vector2(428f, -292f);
				this.controlInstructions.transform.localPosition = new Vector2(-417f, this.controlInstructions.transform.localPosition.y);
			}
			// Control instructions start hidden on each open; only the CharacterSelect case turns
			// them back on.
			this.controlInstructions.SetActive(false);
			// Keyboard players get a wider main instruction line (1100 wide at x 197.5) than
			// gamepad players (1040 wide at x 180).
			if (this.agent.controllerType == "Keyboard")
			{
				this.instructionTextMain.rectTransform.localPosition = new Vector2(197.5f, this.instructionTextMain.rectTransform.localPosition.y);
				this.instructionTextMain.rectTransform.sizeDelta = new Vector2(1100f, this.instructionTextMain.rectTransform.sizeDelta.y);
			}
			else
			{
				this.instructionTextMain.rectTransform.localPosition = new Vector2(180f, this.instructionTextMain.rectTransform.localPosition.y);
				this.instructionTextMain.rectTransform.sizeDelta = new Vector2(1040f, this.instructionTextMain.rectTransform.sizeDelta.y);
			}
		}
		// Cleared so ShowDetails shows trait details again; PushedButton sets it once a trait has
		// been taken.
		this.agent.addedEndLevelTrait = false;
		// CharacterSelect writes details into the Text inside ScrollViewDetails, which
		// DoDetailsScroll moves; other menus use the Details panel's Text. The current target is
		// emptied before the reference is swapped so no stale text stays on screen.
		if (this.menuType == "CharacterSelect")
		{
			this.detailsText.text = "";
			this.detailsText = this.tr.Find("ScrollViewDetails").transform.Find("DetailsText").GetComponent<Text>();
        }
        else
		{
			this.detailsText.text = "";
			this.detailsText = this.details.transform.Find("DetailsText").GetComponent<Text>();
		}
		// Item-type menus, which show an item image in ShowDetails, get a shorter text box (473
		// high at y 1); the other menus get a taller box (779 high at y -76).
		if (this.menuType == "Items" || this.menuType == "FreeItems" || this.menuType == "Loadouts")
		{
			this.detailsText.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 473f);
			this.detailsText.GetComponent<RectTransform>().localPosition = new Vector2(0f, 1f);
		}
		else
		{
			this.detailsText.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 779f);
			this.detailsText.GetComponent<RectTransform>().localPosition = new Vector2(0f, -76f);
		}
		if (!this.isPersonal)
		{
			this.instructionTextB1.text = "";
			this.instructionTextB2.text = "";
			this.instructionTextB3.text = "";
		}
		this.titleText.color = Color.white;
		string text = this.menuType;
		// Each case sets the title, shows or hides the nugget and money slots, and decides
		// numButtons. The row loop below indexes the case's source list from 0 to numButtons - 1,
		// so numButtons has to match what the case filled.
		switch (text)
		{
		case "Challenges":
			this.titleText.text = this.gc.nameDB.GetName("Challenges", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			// Plus one for the ClearAll row that SortUnlocks inserts for challenges.
			this.numButtons = (float)(this.gc.sessionDataBig.challengeUnlocks.Count + 1);
			this.SortUnlocks(this.gc.sessionDataBig.challengeUnlocks, "Challenge");
			break;
		case "Floors":
			this.titleText.text = this.gc.nameDB.GetName("Floors", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = (float)Unlock.floorCount;
			break;
		case "Items":
			this.titleText.text = this.gc.nameDB.GetName("ItemUnlocks", "Interface");
			// In co-op or four-player mode only players other than 1 show this menu's nugget slot.
			// Otherwise the slot shows and the global nugget display hides, and CloseScrollingMenu
			// shows the global display again.
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				if (this.agent.isPlayer == 1)
				{
					this.nuggetSlot.gameObject.SetActive(false);
				}
				else
				{
					this.nuggetSlot.gameObject.SetActive(true);
				}
			}
			else
			{
				this.nuggetSlot.gameObject.SetActive(true);
				this.gc.nuggetDisplay.gameObject.SetActive(false);
			}
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = (float)this.gc.sessionDataBig.itemUnlocks.Count;
			this.SortUnlocks(this.gc.sessionDataBig.itemUnlocks, "Item");
			break;
		case "FreeItems":
			this.titleText.text = this.gc.nameDB.GetName("ItemTeleporter", "Item");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = (float)this.gc.sessionDataBig.freeItemUnlocks.Count;
			this.SortUnlocks(this.gc.sessionDataBig.freeItemUnlocks, "Item");
			break;
		case "CharacterSelect":
			this.titleText.text = this.gc.nameDB.GetName("CharacterSelectScrolling", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = (float)this.gc.mainGUI.characterSelectScript.slotAgentTypes.Count;
			this.scrollBarDetails.gameObject.SetActive(true);
			this.scrollBarDetails.value = 1f;
			this.detailsText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, this.MinDetailsScroll);
			this.controlInstructions.SetActive(true);
			break;
		case "Loadouts":
			// In co-op and four-player mode the title is coloured by player number, and the
			// localized menu name, player name and closing </color> tag are appended.
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				if (this.agent.isPlayer == 1)
				{
					this.titleText.text = "<color=cyan>";
				}
				else if (this.agent.isPlayer == 2)
				{
					this.titleText.text = "<color=lime>";
				}
				else if (this.agent.isPlayer == 3)
				{
					this.titleText.text = "<color=magenta>";
				}
				else if (this.agent.isPlayer == 4)
				{
					this.titleText.text = "<color=orange>";
				}
				Text text2 = this.titleText;
				text2.text = text2.text + this.gc.nameDB.GetName("Loadouts", "Interface") + " (" + this.gc.nameDB.GetName("Player" + this.agent.isPlayer, "Interface") + ")</color>";
			}
			else
			{
				this.titleText.text = this.gc.nameDB.GetName("Loadouts", "Interface");
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				if (this.agent.isPlayer == 1)
				{
					this.nuggetSlot.gameObject.SetActive(false);
				}
				else
				{
					this.nuggetSlot.gameObject.SetActive(true);
				}
			}
			else
			{
				this.nuggetSlot.gameObject.SetActive(true);
				this.gc.nuggetDisplay.gameObject.SetActive(false);
			}
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			// Loadouts are restored or rolled only on the first open of this menu object; later
			// opens reuse loadoutList until a reroll replaces it.
			if (!this.hasSetupLoadouts)
			{
				this.hasSetupLoadouts = true;
				this.RefreshLoadouts(false);
			}
			// The shared menu's loadingLoadouts flag is held true only while the loadout list is
			// sorted.
			this.gc.mainGUI.scrollingMenuScript.loadingLoadouts = true;
			this.SortUnlocks(this.loadoutList, "Loadout");
			this.gc.mainGUI.scrollingMenuScript.loadingLoadouts = false;
			// Six rows: the reroll entry plus five loadout items.
			this.numButtons = 6f;
			break;
		case "TraitUnlocks":
			this.titleText.text = this.gc.nameDB.GetName("TraitUnlocks", "Interface");
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				if (this.agent.isPlayer == 1)
				{
					this.nuggetSlot.gameObject.SetActive(false);
				}
				else
				{
					this.nuggetSlot.gameObject.SetActive(true);
				}
			}
			else
			{
				this.nuggetSlot.gameObject.SetActive(true);
				this.gc.nuggetDisplay.gameObject.SetActive(false);
			}
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = (float)this.gc.sessionDataBig.traitUnlocks.Count;
			this.SortUnlocks(this.gc.sessionDataBig.traitUnlocks, "Trait");
			break;
		case "Traits":
			if (this.gc.coopMode)
			{
				if (this.agent.isPlayer == 1)
				{
					this.titleText.text = "<color=cyan>";
				}
				else if (this.agent.isPlayer == 2)
				{
					this.titleText.text = "<color=lime>";
				}
				else if (this.agent.isPlayer == 3)
				{
					this.titleText.text = "<color=magenta>";
				}
				else if (this.agent.isPlayer == 4)
				{
					this.titleText.text = "<color=orange>";
				}
				Text text2 = this.titleText;
				text2.text = text2.text + this.gc.nameDB.GetName("TraitSelection", "Interface") + " (" + this.gc.nameDB.GetName("Player" + this.agent.isPlayer, "Interface") + ")</color>";
			}
			else
			{
				this.titleText.text = this.gc.nameDB.GetName("TraitSelection", "Interface");
			}
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			// Trait choices per level are 3 normally, 5 with MoreTraitChoices and 7 with
			// MoreTraitChoices2; the latter is checked first, so it wins when both are present.
			if (this.agent.statusEffects.hasTrait("MoreTraitChoices2"))
			{
				this.numButtons = 7f;
			}
			else if (this.agent.statusEffects.hasTrait("MoreTraitChoices"))
			{
				this.numButtons = 5f;
			}
			else
			{
				this.numButtons = 3f;
			}
			break;
		case "Rewards":
			if (this.gc.coopMode)
			{
				if (this.agent.isPlayer == 1)
				{
					this.titleText.text = "<color=cyan>";
				}
				else
				{
					this.titleText.text = "<color=lime>";
				}
				Text text2 = this.titleText;
				text2.text = text2.text + this.gc.nameDB.GetName("RewardSelection", "Interface") + " (" + this.gc.nameDB.GetName("Player" + this.agent.isPlayer, "Interface") + ")</color>";
			}
			else
			{
				this.titleText.text = this.gc.nameDB.GetName("RewardSelection", "Interface");
			}
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = 4f;
			break;
		case "Achievements":
			this.titleText.text = this.gc.nameDB.GetName("Achievements", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = (float)Unlock.achievementCount;
			break;
		case "LevelFeelings":
			this.titleText.text = this.gc.nameDB.GetName("LevelFeelings", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.numButtons = 3f;
			break;
		case "UpgradeTrait":
			this.titleText.text = this.gc.nameDB.GetName("UpgradeTrait", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(true);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			// The money slot is started before the trait list is built; each booth menu sizes
			// numButtons from the customTraitList it just filled.
			this.moneySlot.RealStart();
			this.GetTraitsUpgradeTrait();
			this.numButtons = (float)this.customTraitList.Count;
			break;
		case "RemoveTrait":
			this.titleText.text = this.gc.nameDB.GetName("RemoveTrait", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(true);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.moneySlot.RealStart();
			this.GetTraitsRemoveTrait();
			this.numButtons = (float)this.customTraitList.Count;
			break;
		case "ChangeTraitRandom":
			this.titleText.text = this.gc.nameDB.GetName("ChangeTraitRandom", "Interface");
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(true);
			if (!this.isPersonal)
			{
				this.configButtons.SetActive(false);
			}
			this.moneySlot.RealStart();
			this.GetTraitsChangeTraitRandom();
			this.numButtons = (float)this.customTraitList.Count;
			break;
		case "RewardConfigs":
			// The saved config list is loaded first because numButtons below is read from its
			// dataList.
			this.gc.saveConfigs.OpenLoadConfig("RewardConfigs");
			this.titleText.text = this.gc.nameDB.GetName("RewardConfigs", "Interface");
			this.configInputField.text = "";
			this.configInputField.placeholder.GetComponent<Text>().text = this.gc.nameDB.GetName("EnterFileName", "Interface");
			this.configInputField.Select();
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			this.configButtons.SetActive(true);
			// On console builds the text field and delete buttons are hidden and every row is a
			// saved config. Elsewhere an extra Empty row comes first, so numButtons is
			// dataList.Count + 1 and the row loop reads dataList[k - 1].
			if (this.gc.consoleVersion)
			{
				this.configButtons.transform.Find("ConfigEntryField").gameObject.SetActive(false);
				this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(false);
				this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
				this.numButtons = (float)this.gc.saveConfigs.dataList.Count;
				break;
			}
			this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(true);
			this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
			this.numButtons = (float)(this.gc.saveConfigs.dataList.Count + 1);
			break;
		case "TraitConfigs":
			this.gc.saveConfigs.OpenLoadConfig("TraitConfigs");
			this.titleText.text = this.gc.nameDB.GetName("TraitConfigs", "Interface");
			this.configInputField.text = "";
			this.configInputField.placeholder.GetComponent<Text>().text = this.gc.nameDB.GetName("EnterFileName", "Interface");
			this.configInputField.Select();
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			this.configButtons.SetActive(true);
			if (this.gc.consoleVersion)
			{
				this.configButtons.transform.Find("ConfigEntryField").gameObject.SetActive(false);
				this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(false);
				this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
				this.numButtons = (float)this.gc.saveConfigs.dataList.Count;
				break;
			}
			this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(true);
			this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
			this.numButtons = (float)(this.gc.saveConfigs.dataList.Count + 1);
			break;
		case "MutatorConfigs":
			this.gc.saveConfigs.OpenLoadConfig("MutatorConfigs");
			this.titleText.text = this.gc.nameDB.GetName("MutatorConfigs", "Interface");
			this.configInputField.text = "";
			this.configInputField.placeholder.GetComponent<Text>().text = this.gc.nameDB.GetName("EnterFileName", "Interface");
			this.configInputField.Select();
			this.nuggetSlot.gameObject.SetActive(false);
			this.moneySlot.gameObject.SetActive(false);
			this.configButtons.SetActive(true);
			if (this.gc.consoleVersion)
			{
				this.configButtons.transform.Find("ConfigEntryField").gameObject.SetActive(false);
				this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(false);
				this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
				this.numButtons = (float)this.gc.saveConfigs.dataList.Count;
				break;
			}
			this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(true);
			this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
			this.numButtons = (float)(this.gc.saveConfigs.dataList.Count + 1);
			break;
		// Any other menuType falls back to 24 rows with no Setup call, so those rows keep the
		// default ButtonData values set in the loop.
		default:
			this.numButtons = 24f;
			break;
		}
		// Button prompt glyphs for the config buttons: keyboard hides them; when gc.switchVersion
		// is set save shows X and delete shows Y, otherwise save shows Y and delete shows X, and
		// load always shows A.
		if (this.menuType == "RewardConfigs" || this.menuType == "TraitConfigs" || this.menuType == "MutatorConfigs")
		{
			Image component2 = this.configButtons.transform.Find("LoadConfigButton").Find("ButtonImage").GetComponent<Image>();
			Image component3 = this.configButtons.transform.Find("SaveConfigButton").Find("ButtonImage").GetComponent<Image>();
			Image component4 = this.configButtons.transform.Find("DeleteConfigButton").Find("ButtonImage").GetComponent<Image>();
			Image component5 = this.configButtons.transform.Find("ReallyDeleteConfigButton").Find("ButtonImage").GetComponent<Image>();
			if (this.gc.playerAgent.controllerType == "Keyboard")
			{
				component2.gameObject.SetActive(false);
				component3.gameObject.SetActive(false);
				component4.gameObject.SetActive(false);
				component5.gameObject.SetActive(false);
			}
			else if (this.gc.switchVersion)
			{
				component2.sprite = this.gc.playerControl.buttonA;
				component3.sprite = this.gc.playerControl.buttonX;
				component4.sprite = this.gc.playerControl.buttonY;
				component5.sprite = this.gc.playerControl.buttonY;
			}
			else
			{
				component2.sprite = this.gc.playerControl.buttonA;
				component3.sprite = this.gc.playerControl.buttonY;
				component4.sprite = this.gc.playerControl.buttonX;
				component5.sprite = this.gc.playerControl.buttonX;
			}
		}
		// The scrollbar appears only when rows exceed the 12 that fit; three trait choices hide
		// it, 24 rows show it.
		if (this.numButtons <= this.numButtonsOnScreen)
		{
			this.scrollBar.gameObject.SetActive(false);
		}
		else
		{
			this.scrollBar.gameObject.SetActive(true);
		}
		// Rows from the previous open are deactivated and their highlight and sprite reset before
		// the list is emptied and rebuilt.
		foreach (ButtonData buttonData in this.buttonsData)
		{
			if (buttonData != null)
			{
				buttonData.isActive = false;
			}
			buttonData.scrollingHighlighted = false;
			buttonData.scrollingHighlighted2 = false;
			buttonData.scrollingHighlighted3 = false;
			buttonData.scrollingHighlighted4 = false;
			buttonData.highlightedSprite = this.solidObjectButton;
			buttonData.interactable = true;
		}
		this.buttonsData.Clear();
		this.detailsTitle.text = "";
		this.detailsText.text = "";
		this.detailsImage.gameObject.SetActive(false);
		// The instruction text depends on menuType and controller, so it is set after the case
		// above and before the rows are built.
		this.SetInstructionText();
		// Vote state and FindTrait's memory of used categories and stat traits start fresh on
		// every open.
		this.twitchCountdownLimit = this.gc.sessionDataBig.twitchVoteDuration;
		this.twitchButtonNum = 0;
		this.usedCategory2 = "";
		this.usedCategory3 = "";
		this.usedAttribute = false;
		// Twenty vote slots, read in blocks of five per player by RefreshButtonText.
		this.gc.twitchFunctions.voteCount = new int[20];
		this.timeOnMenu = 0f;
		this.canPressButtons = true;
		// Mouse clicks reach the rows only for keyboard players; gamepad players work through
		// selection instead.
		if (this.agent.controllerType == "Keyboard")
		{
			base.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		else
		{
			base.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		this.needSave = false;
		// The small lists are filled in step with the rows below, so smallTraitList[k],
		// smallRewardList[k] and smallLevelFeelingList[k] line up with row k.
		this.smallTraitList.Clear();
		this.smallRewardList.Clear();
		this.smallLevelFeelingList.Clear();
		// num is a running vertical offset: it moves down one row for each created button and back
		// up when a row is dropped.
		float num = -(this.yOffset / 2f);
		// Example: 24 rows give a content height of 24 × 46 = 1104.
		this.totalSize = this.numButtons * this.yOffset;
		RectTransform component6 = this.content.GetComponent<RectTransform>();
		component6.sizeDelta = new Vector2(component6.rect.width, this.totalSize);
		bool flag = false;
		// Started before the rows exist, but its first yield means its work runs after this method
		// has finished filling buttonsData.
		base.StartCoroutine(this.MakeButtonsVisible());
		// Seeds UnityEngine.Random from the level seed, the level being chosen for and the player
		// number, so the UnityEngine.Random draws that follow repeat whenever the same player
		// rebuilds this menu for the same level.
		if (this.menuType == "Traits")
		{
			UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + (this.gc.sessionData.skillLevel[this.agent.isPlayer] - this.agent.skillPoints.levelsGained) + this.agent.isPlayer);
		}
		// j counts attempts while k counts kept rows: when a row is dropped k steps back but j
		// still rises. Example: if FindTrait(0) returns null, the next pass fills row 0 with
		// FindTrait(1).
		int j = 0;
		for (int k = 0; k < (int)this.numButtons; j++, k++)
		{
			ButtonData buttonData2 = new ButtonData();
			buttonData2.isActive = true;
			buttonData2.mainGUI = this.agent.mainGUI;
			buttonData2.worldSpaceGUI = this.agent.worldSpaceGUI;
			buttonData2.scrollingMenu = this;
			buttonData2.canvas = this.canvas;
			buttonData2.hasCanvas = true;
			buttonData2.resizeTextForBestFit = true;
			buttonData2.scrollingButtonNum = k;
			buttonData2.agent = this.agent;
			buttonData2.scrollingButtonUnlock = null;
			buttonData2.scrollingButtonItem = null;
			buttonData2.scrollingButtonTrait = null;
			buttonData2.scrollingButtonAgentName = "";
			buttonData2.scrollingButtonConfigName = "";
			buttonData2.scrollingButtonLevelFeeling = "";
			buttonData2.canvasGroupAlpha = 1;
			buttonData2.menuType = "ScrollingMenu";
			this.buttonsData.Add(buttonData2);
			num -= this.yOffset;
			string text2 = this.menuType;
			switch (text2)
			{
			case "Challenges":
				this.SetupChallenges(buttonData2, this.listUnlocks[k]);
				break;
			case "Floors":
				// Floors index floorUnlocks directly in list order; scrollingButtonType keeps the
				// floor name that PushedButton maps to an elevator level.
				buttonData2.scrollingButtonType = this.gc.sessionDataBig.floorUnlocks[k].unlockName;
				buttonData2.buttonText = this.gc.nameDB.GetName(this.gc.sessionDataBig.floorUnlocks[k].unlockName + "Name", "Interface");
				buttonData2.scrollingButtonUnlock = this.gc.sessionDataBig.floorUnlocks[k];
				if (!this.gc.sessionDataBig.floorUnlocks[k].unlocked)
				{
					buttonData2.scrollingHighlighted3 = true;
					buttonData2.highlightedSprite = this.solidObjectButtonRed;
					buttonData2.interactable = true;
				}
				buttonData2.highlightedSprite = this.solidObjectButton;
				buttonData2.interactable = true;
				break;
			case "Achievements":
				// Achievements index achievementUnlocks directly in list order, without
				// SortUnlocks.
				buttonData2.scrollingButtonType = this.gc.sessionDataBig.achievementUnlocks[k].unlockName;
				buttonData2.buttonText = this.gc.nameDB.GetName(this.gc.sessionDataBig.achievementUnlocks[k].unlockName, "Unlock");
				buttonData2.scrollingButtonUnlock = this.gc.sessionDataBig.achievementUnlocks[k];
				if (!this.gc.sessionDataBig.achievementUnlocks[k].unlocked)
				{
					buttonData2.interactable = false;
				}
				buttonData2.highlightedSprite = this.solidObjectButton;
				buttonData2.interactable = true;
				break;
			case "Items":
				this.SetupItemUnlocks(buttonData2, this.listUnlocks[k]);
				break;
			case "FreeItems":
				this.SetupFreeItems(buttonData2, this.listUnlocks[k]);
				break;
			case "CharacterSelect":
				this.SetupCharacterSelect(buttonData2, this.gc.mainGUI.characterSelectScript.slotAgentTypes[k]);
				break;
			case "Loadouts":
				this.SetupLoadouts(buttonData2, this.listUnlocks[k]);
				break;
			case "TraitUnlocks":
				this.SetupTraitUnlocks(buttonData2, this.listUnlocks[k]);
				break;
			case "Traits":
			{
				// FindTrait receives the attempt number j, which selects its strategy: 0, 1, or 2
				// and above.
				Unlock item2 = this.FindTrait(j);
				if (!flag)
				{
					flag = true;
				}
				int num2 = 0;
				// A null trait drops this row: numButtons shrinks, k steps back so the slot is
				// reused, the ButtonData leaves buttonsData and is deactivated, and the offset is
				// restored.
				if (num2 == 500 || item2 == null)
				{
					this.numButtons -= 1f;
					k--;
					this.buttonsData.Remove(buttonData2);
					buttonData2.isActive = false;
					num += this.yOffset;
					// When no trait could be offered at all, the pending level is consumed without
					// a choice and the flow moves on the same way as after the last pick in
					// PushedButton.
					if (this.numButtons == 0f)
					{
						this.agent.skillPoints.levelsGained = 0;
						try
						{
							// For gc.playerAgent the session's pending level count is zeroed; for
							// another agent it drops by one. Errors are swallowed so the menu can
							// still move on.
							if (this.agent == this.gc.playerAgent)
							{
								this.gc.sessionData.levelsGained[this.gc.playerAgent.isPlayer] = 0;
							}
							else
							{
								int[] array = this.gc.sessionData.levelsGained;
								int isPlayer = this.agent.isPlayer;
								array[isPlayer]--;
							}
						}
						catch
						{
						}
						// Outside co-op and four-player mode, a host with voting on and a due
						// level feeling opens the LevelFeelings vote; otherwise the level ends. In
						// co-op or four-player mode this personal menu closes.
						if (!this.gc.coopMode && !this.gc.fourPlayerMode)
						{
							if (this.gc.levelFeelingsScript.DoesNextLevelHaveFeeling(false) && (this.gc.sessionDataBig.twitchOn || this.gc.twitchMode) && (this.gc.sessionDataBig.twitchLevelFeelings || this.gc.twitchMode) && (this.gc.sessionData.nextLevelFeeling == "" || this.gc.sessionData.nextLevelFeeling == null) && !this.gc.challenges.Contains("NoLevelFeelings") && !this.gc.levelFeelingsScript.CanceledAllLevelFeelings() && this.gc.serverPlayer && this.gc.levelFeelingsScript.GetLevelFeeling() != "")
							{
								base.StartCoroutine(this.ShowMenuDelay("LevelFeelings", this.gc.playerAgent));
							}
							else
							{
								base.StartCoroutine(this.NextLevelDelay());
							}
						}
						else if (this.gc.coopMode)
						{
							base.StartCoroutine(this.PersonalMenuDelay());
						}
						else if (this.gc.fourPlayerMode)
						{
							base.StartCoroutine(this.PersonalMenuDelay());
						}
					}
				}
				else
				{
					// The trait is appended before smallTraitList[k] is read, so index k refers to
					// it; RefreshButtonText reads the same index.
					this.smallTraitList.Add(item2);
					buttonData2.scrollingButtonType = this.smallTraitList[k].unlockName;
					// twitchButtonNum counts rows offered for voting and drives the #1, #2 prompt
					// built after the loop.
					if (this.gc.sessionDataBig.twitchOn && this.gc.sessionDataBig.twitchTraits)
					{
						this.twitchButtonNum++;
					}
					this.RefreshButtonText(k, buttonData2);
					buttonData2.scrollingButtonUnlock = this.smallTraitList[k];
				}
				buttonData2.highlightedSprite = this.solidObjectButton;
				buttonData2.interactable = true;
				break;
			}
			case "Rewards":
			{
				// Each row asks the quest system for a reward item and lets the player's inventory
				// swap its weapon type; an empty or null name drops the row the same way as a
				// missing trait.
				string text3 = this.gc.quests.GetRewardItem(false);
				text3 = this.gc.playerAgent.inventory.SwapWeaponTypes(text3);
				if (text3 == "" || text3 == null)
				{
					this.numButtons -= 1f;
					k--;
					this.buttonsData.Remove(buttonData2);
					buttonData2.isActive = false;
					num += this.yOffset;
				}
				else
				{
					// The offered count comes from the item's rewardCount after SetupDetails, not
					// from its initCount.
					InvItem invItem = new InvItem();
					invItem.invItemName = text3;
					invItem.SetupDetails(false);
					invItem.invItemCount = invItem.rewardCount;
					this.smallRewardList.Add(invItem);
					buttonData2.scrollingButtonType = this.smallRewardList[k].invItemName;
					if (this.gc.sessionDataBig.twitchOn && this.gc.sessionDataBig.twitchRewards)
					{
						this.twitchButtonNum++;
					}
					this.RefreshButtonText(k, buttonData2);
					buttonData2.scrollingButtonItem = this.smallRewardList[k];
				}
				buttonData2.highlightedSprite = this.solidObjectButton;
				buttonData2.interactable = true;
				break;
			}
			case "LevelFeelings":
			{
				// Each row draws another level feeling; an empty or null result drops the row.
				string levelFeeling = this.gc.levelFeelingsScript.GetLevelFeeling();
				if (levelFeeling == "" || levelFeeling == null)
				{
					this.numButtons -= 1f;
					k--;
					this.buttonsData.Remove(buttonData2);
					buttonData2.isActive = false;
					num += this.yOffset;
				}
				else
				{
					this.smallLevelFeelingList.Add(levelFeeling);
					buttonData2.scrollingButtonType = levelFeeling;
					if (this.gc.sessionDataBig.twitchOn && this.gc.sessionDataBig.twitchLevelFeelings)
					{
						this.twitchButtonNum++;
					}
					this.RefreshButtonText(k, buttonData2);
					buttonData2.scrollingButtonLevelFeeling = this.smallLevelFeelingList[k];
				}
				buttonData2.highlightedSprite = this.solidObjectButton;
				buttonData2.interactable = true;
				break;
			}
			case "UpgradeTrait":
				this.SetupUpgradeTraits(buttonData2, this.customTraitList[k]);
				break;
			case "RemoveTrait":
				this.SetupRemoveTraits(buttonData2, this.customTraitList[k]);
				break;
			case "ChangeTraitRandom":
				this.SetupChangeTraitsRandom(buttonData2, this.customTraitList[k]);
				break;
			// Console builds map row k straight to dataList[k]; other builds make row 0 the Empty
			// entry and show dataList[k - 1] on row k.
			case "RewardConfigs":
				if (this.gc.consoleVersion)
				{
					this.SetupConfigs(buttonData2, this.gc.saveConfigs.dataList[k]);
				}
				else if (k == 0)
				{
					this.SetupConfigs(buttonData2, null);
				}
				else
				{
					this.SetupConfigs(buttonData2, this.gc.saveConfigs.dataList[k - 1]);
				}
				break;
			case "TraitConfigs":
				if (this.gc.consoleVersion)
				{
					this.SetupConfigs(buttonData2, this.gc.saveConfigs.dataList[k]);
				}
				else if (k == 0)
				{
					this.SetupConfigs(buttonData2, null);
				}
				else
				{
					this.SetupConfigs(buttonData2, this.gc.saveConfigs.dataList[k - 1]);
				}
				break;
			case "MutatorConfigs":
				if (this.gc.consoleVersion)
				{
					this.SetupConfigs(buttonData2, this.gc.saveConfigs.dataList[k]);
				}
				else if (k == 0)
				{
					this.SetupConfigs(buttonData2, null);
				}
				else
				{
					this.SetupConfigs(buttonData2, this.gc.saveConfigs.dataList[k - 1]);
				}
				break;
			}
		}
		// flag2 forces a vote in twitchMode for the three vote-capable menus even when the
		// matching per-menu setting is off.
		bool flag2 = false;
		if (this.gc.twitchMode && (this.menuType == "Traits" || this.menuType == "Rewards" || this.menuType == "LevelFeelings"))
		{
			flag2 = true;
		}
		// Starts the countdown and opens a vote with one option per row that survived;
		// ScrollingMenuCoroutine advances twitchCountdown, and CountdownFinished presses the
		// winning row.
		if ((((this.menuType == "Traits" && this.gc.sessionDataBig.twitchTraits) || (this.menuType == "Rewards" && this.gc.sessionDataBig.twitchRewards) || (this.menuType == "LevelFeelings" && this.gc.sessionDataBig.twitchLevelFeelings)) && this.gc.sessionDataBig.twitchOn) || flag2)
		{
			this.twitchCountdownOn = true;
			this.twitchCountdownWasOn = true;
			this.twitchCountdown = 0f;
			if (this.menuType == "LevelFeelings")
			{
				this.agent.objectMult.SendChatAnnouncement("WaitingForTwitchVoteDisasters", "", "");
			}
			else if (this.menuType == "Traits")
			{
				this.agent.objectMult.SendChatAnnouncement("WaitingForTwitchVoteTraits", "", "");
			}
			this.gc.twitchFunctions.NewVote((int)this.numButtons);
		}
		// Setup methods set needSave when they promote an unlock to nowAvailable; the change is
		// written once here instead of once per row.
		if (this.needSave)
		{
			this.gc.unlocks.SaveUnlockData(true);
		}
		// Gamepad focus starts at the first row.
		if (this.agent.controllerType == "Gamepad" && this.buttonsData.Count > 0)
		{
			this.agent.mainGUI.curSelectedChild = 0;
		}
		this.scrollBar.value = 1f;
		// Builds the on-screen prompt; with three voting rows it reads the TwitchVote text
		// followed by yellow #1, #2, #3 separated by white commas and an ellipsis.
		if (this.twitchButtonNum > 0)
		{
			this.gc.twitchFunctions.twitchVoteText.text = this.gc.nameDB.GetName("TwitchVote", "Interface") + "<color=yellow> ";
			for (int l = 0; l < this.twitchButtonNum; l++)
			{
				Text text4 = this.gc.twitchFunctions.twitchVoteText;
				text4.text = text4.text + "#" + (l + 1).ToString();
				if (l != this.twitchButtonNum - 1)
				{
					this.gc.twitchFunctions.twitchVoteText.text += "</color><color=white>, </color><color=yellow>";
				}
			}
			this.gc.twitchFunctions.twitchVoteText.text += "</color>...";
			// The chat line lists each choice with its number; trait numbers are offset by five
			// per player, so player 2's first trait is #6, matching the labels from
			// RefreshButtonText.
			string newLineContents = "";
			newLineContents = newLineContents + "/me *** " + this.gc.nameDB.GetName("TwitchVoteChat", "Interface");
			if ((this.gc.coopMode || this.gc.fourPlayerMode) && this.menuType == "Traits")
			{
				newLineContents = newLineContents + " (" + this.gc.nameDB.GetName("PlayerMarker" + this.agent.isPlayer, "Interface") + ")";
			}
			newLineContents += ":  ";
			if (this.menuType == "Traits")
			{
				for (int m = 0; m < this.smallTraitList.Count; m++)
				{
					newLineContents = string.Concat(new object[]
					{
						newLineContents,
						"#",
						m + 1 + (this.agent.isPlayer - 1) * 5,
						" - ",
						this.gc.nameDB.GetName(this.smallTraitList[m].unlockName, "StatusEffect")
					});
					if (m != this.smallTraitList.Count - 1)
					{
						newLineContents += " | ";
					}
				}
			}
			else if (this.menuType == "Rewards")
			{
				for (int n = 0; n < this.smallRewardList.Count; n++)
				{
					newLineContents = string.Concat(new object[]
					{
						newLineContents,
						"#",
						n + 1,
						" - ",
						this.gc.nameDB.GetName(this.smallRewardList[n].invItemName, "Item")
					});
					if (n != this.smallRewardList.Count - 1)
					{
						newLineContents += " | ";
					}
				}
			}
			else if (this.menuType == "LevelFeelings")
			{
				for (int num3 = 0; num3 < this.smallLevelFeelingList.Count; num3++)
				{
					newLineContents = string.Concat(new object[]
					{
						newLineContents,
						"#",
						num3 + 1,
						" - ",
						this.gc.nameDB.GetName("LevelFeeling" + this.smallLevelFeelingList[num3] + "_Name", "Interface")
					});
					if (num3 != this.smallLevelFeelingList.Count - 1)
					{
						newLineContents += " | ";
					}
				}
			}
			newLineContents += " ***";
			this.gc.twitchFunctions.CreateVoteText(newLineContents);
		}
		try
		{
			// refreshing stops ShowDetails from moving the scrollbar while the scroller recreates
			// its cells; MakeButtonsVisible clears it at the end of its second frame.
			this.refreshing = true;
			this.scrollerController.RefreshMenuData(true);
			this.scrollBar.value = 1f;
			if (this.usingEfficientScroller && this.agent.controllerType == "Gamepad" && this.buttonsData.Count > 0)
			{
				this.agent.mainGUI.curSelectedChild = 0;
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Finishes opening over two frames: after one frame it reveals the rows and refreshes the
	/// scroller, after another it resets the scroll to the top and selects the first visible cell
	/// for gamepads. FreeItems restores its remembered row and scroll position on both frames, and
	/// setInitialSelectedChildFreeItems stays false until that restore ends so ShowDetails does not
	/// overwrite the remembered row meanwhile.
	/// </summary>
	public IEnumerator MakeButtonsVisible()
	{
		if (this.menuType == "FreeItems")
		{
			this.setInitialSelectedChildFreeItems = false;
		}
		yield return null;
		foreach (ButtonData buttonData in this.buttonsData)
		{
			buttonData.canvasGroupAlpha = 1;
		}
		try
		{
			this.scrollerController.RefreshMenuData(true);
		}
		catch
		{
		}
		this.scrollBar.value = 1f;
		if (this.menuType == "FreeItems")
		{
			this.agent.mainGUI.curSelectedChild = this.curSelectedChildFreeItems;
			if (this.agent.controllerType == "Gamepad")
			{
				// Scroll formula used throughout: 1 - (index - (onScreen / 2 - 1)) / (numButtons -
				// onScreen + 1), clamped to 0..1. With 31 rows, 12 on screen and index 15 it gives
				// 1 - 10 / 20 = 0.5; indexes up to 5 keep the bar at the top.
				this.scrollBar.value = Mathf.Clamp01(1f - this.yOffset / ((this.numButtons - this.numButtonsOnScreen + 1f) * this.yOffset) * ((float)this.curSelectedChildFreeItems - (this.numButtonsOnScreen / 2f - 1f)));
			}
			else
			{
				this.scrollBar.value = this.scrollBarFreeItems;
			}
			this.curSelectedButtonNum = this.curSelectedChildFreeItems;
		}
		yield return null;
		// Back to the top once the scroller has laid out its cells; FreeItems reapplies its own
		// position below.
		this.scrollBar.value = 1f;
		// The first visible cell index picks a real cell component for gamepad focus.
		int num = this.scrollerController.myScroller.StartCellViewIndex;
		if (this.agent.controllerType == "Gamepad" && this.buttonsData.Count > 0)
		{
			this.agent.mainGUI.curSelected = this.scrollerController.myScroller.GetCellViewAtDataIndex(num).GetComponent<Selectable>();
			this.agent.mainGUI.curSelectedChild = 0;
		}
		if (this.menuType == "FreeItems")
		{
			this.agent.mainGUI.curSelectedChild = this.curSelectedChildFreeItems;
			if (this.agent.controllerType == "Gamepad")
			{
				this.scrollBar.value = Mathf.Clamp01(1f - this.yOffset / ((this.numButtons - this.numButtonsOnScreen + 1f) * this.yOffset) * ((float)this.curSelectedChildFreeItems - (this.numButtonsOnScreen / 2f - 1f)));
				try
				{
					this.agent.mainGUI.curSelected = this.scrollerController.myScroller.GetCellViewAtDataIndex(this.curSelectedChildFreeItems).GetComponent<Selectable>();
				}
				catch
				{
					Debug.LogError("FreeItems Selection Error");
				}
			}
			else
			{
				this.scrollBar.value = this.scrollBarFreeItems;
			}
			this.curSelectedButtonNum = this.curSelectedChildFreeItems;
			this.setInitialSelectedChildFreeItems = true;
		}
		this.refreshing = false;
		yield break;
	}

	/// <summary>
	/// Picks a random trait cost for a level. The level chooses a TraitTier table (levels 1-3 use
	/// 1, 4-6 use 2, 7-9 use 3, 10-12 use 4, above 12 use 5), the random selector returns a tier as
	/// text, and FindRealTraitCost turns it into a cost3 value. Example: level 8 reads TraitTier3;
	/// if that yields "4" the cost is 7. The selected text must parse as an int or int.Parse
	/// throws.
	/// </summary>
	public int FindTraitTier(int myLevel)
	{
		int num = 1;
		if (myLevel > 12)
		{
			num = 5;
		}
		else if (myLevel > 9)
		{
			num = 4;
		}
		else if (myLevel > 6)
		{
			num = 3;
		}
		else if (myLevel > 3)
		{
			num = 2;
		}
		num = int.Parse(this.gc.rnd.RandomSelect("TraitTier" + num, "Others"));
		return this.FindRealTraitCost(num);
	}

	/// <summary>
	/// Maps a tier to its cost3: 1 gives 2, 2 gives 3, 3 gives 5, 4 gives 7, 5 gives 10; any other
	/// tier gives 2.
	/// </summary>
	public int FindRealTraitCost(int traitTier)
	{
		int result = 2;
		switch (traitTier)
		{
		case 1:
			result = 2;
			break;
		case 2:
			result = 3;
			break;
		case 3:
			result = 5;
			break;
		case 4:
			result = 7;
			break;
		case 5:
			result = 10;
			break;
		}
		return result;
	}

	/// <summary>
	/// Chooses one trait to offer, by attempt number traitNum and by whether the level being chosen
	/// for is a multiple of three. Each branch builds a candidate pool filtered by TraitOK, cost
	/// and the agent's categories, widening the filter in fallback loops while the pool is empty,
	/// then draws from it. The result is recorded in usedCategory2/3 and shownTraits; null means
	/// nothing was found and the caller drops the row.
	/// </summary>
	public Unlock FindTrait(int traitNum)
	{
		Unlock unlock = null;
		int num = 0;
		int num2 = 0;
		// Categories come from the agent; a secondary category already used by an earlier row in
		// this menu is blanked so later rows stop matching it.
		this.agent.FindCategories();
		string category = this.agent.category1;
		string category2 = this.agent.category2;
		string category3 = this.agent.category3;
		if (this.usedCategory2 == category2 || this.usedCategory3 == category2)
		{
			category2 = "";
		}
		if (this.usedCategory2 == category3 || this.usedCategory3 == category3)
		{
			category3 = "";
		}
		// num3 is the level this choice is for. Example: skillLevel 6 with 2 levels still pending
		// gives 6 - 2 + 1 = 5.
		int num3 = this.gc.sessionData.skillLevel[this.agent.isPlayer] - this.agent.skillPoints.levelsGained + 1;
		Debug.Log(string.Concat(new object[]
		{
			"CATEGORIES: ",
			this.agent,
			"(",
			num3,
			") - ",
			category,
			" - ",
			category2,
			" - ",
			category3
		}));
		bool flag = false;
		// Levels that are multiples of three (3, 6, 9 and so on) take the special branch, which
		// can offer stat traits, special-ability traits and upgrades of owned traits.
		if (num3 % 3 == 0)
		{
			flag = true;
		}
		int myCost = 0;
		if (flag)
		{
			// Stat traits are candidates only while that stat modifier is below 3, never for
			// Rechargeable agents, and not when a trait or challenge makes the stat useless.
			List<string> list = new List<string>();
			if (!this.agent.statusEffects.hasTrait("Rechargeable") && !this.agent.statusEffects.hasTrait("Rechargeable2"))
			{
				if (this.agent.accuracyStatMod < 3 && !this.gc.challenges.Contains("NoGuns") && !this.agent.statusEffects.hasTrait("CantUseWeapons") && !this.agent.statusEffects.hasTrait("CantUseWeapons2") && !this.agent.statusEffects.hasTrait("CantUseGuns") && !this.agent.statusEffects.hasTrait("CantAttack") && !this.agent.statusEffects.hasTrait("AttacksOneDamage"))
				{
					list.Add("AccuracyTrait");
				}
				if (this.agent.strengthStatMod < 3 && !this.agent.statusEffects.hasTrait("CantAttack") && !this.agent.statusEffects.hasTrait("AttacksOneDamage"))
				{
					list.Add("StrengthTrait");
				}
				if (this.agent.enduranceStatMod < 3)
				{
					list.Add("EnduranceTrait");
				}
				if (this.agent.speedStatMod < 3 && !this.agent.statusEffects.hasTrait("RollerSkates") && !this.agent.statusEffects.hasTrait("RollerSkates2") && !this.agent.statusEffects.hasTrait("BigCollider"))
				{
					list.Add("SpeedTrait");
				}
			}
			Debug.Log("TRAITNUM (Special): " + traitNum);
			// Attempt 0 of a special round, for an agent with a special ability and without the
			// NewCharacterEveryLevel challenge, first looks for traits that follow from that
			// ability, the agent's traits or items, or its big quest.
			if (traitNum == 0)
			{
				if (this.agent.specialAbility != "" && this.agent.specialAbility != null && !this.gc.challenges.Contains("NewCharacterEveryLevel"))
				{
					string text2 = this.agent.specialAbility;
					bool flag3 = false;
					List<Unlock> list3 = new List<Unlock>();
					// At most two passes (num2 < 2), each with a freshly rolled cost; a trait is
					// kept when its cost3 matches, superSpecialAbility is off and TraitOK passes.
					// A trait is added once per matching leading trait, item or quest, which
					// weights it in the final random draw.
					do
					{
						list3.Clear();
						myCost = 0;
						myCost = this.FindTraitTier(num3);
						for (int m = 0; m < this.gc.sessionDataBig.unlocks.Count; m++)
						{
							Unlock unlock6 = this.gc.sessionDataBig.unlocks[m];
							if (unlock6.specialAbilities.Count > 0 && unlock6.cost3 == myCost && unlock6.specialAbilities[0] == text2 && !this.agent.oma.superSpecialAbility && this.TraitOK(unlock6) && this.CanHaveSpecialAbility(unlock6))
							{
								list3.Add(unlock6);
								flag3 = true;
							}
							if (unlock6.leadingTraits.Count > 0 && unlock6.cost3 == myCost)
							{
								for (int n = 0; n < unlock6.leadingTraits.Count; n++)
								{
									string myString = unlock6.leadingTraits[n];
									if (this.agent.statusEffects.hasTrait(myString) && !this.agent.oma.superSpecialAbility && this.TraitOK(unlock6))
									{
										list3.Add(unlock6);
										flag3 = true;
									}
									else if (this.agent.inventory.HasItem(myString) && !this.agent.oma.superSpecialAbility && this.TraitOK(unlock6))
									{
										list3.Add(unlock6);
										flag3 = true;
									}
								}
							}
							if (unlock6.leadingItems.Count > 0 && unlock6.cost3 == myCost)
							{
								for (int num4 = 0; num4 < unlock6.leadingItems.Count; num4++)
								{
									string myString2 = unlock6.leadingItems[num4];
									if (this.agent.inventory.HasItem(myString2) && !this.agent.oma.superSpecialAbility && this.TraitOK(unlock6))
									{
										list3.Add(unlock6);
										flag3 = true;
									}
								}
							}
							if (unlock6.leadingBigQuests.Count > 0 && unlock6.cost3 == myCost)
							{
								for (int num5 = 0; num5 < unlock6.leadingBigQuests.Count; num5++)
								{
									string myString3 = unlock6.leadingBigQuests[num5];
									if (this.agent.bigQuest == myString3 && !this.agent.oma.superSpecialAbility && this.TraitOK(unlock6))
									{
										list3.Add(unlock6);
										flag3 = true;
									}
								}
							}
						}
						num2++;
					}
					while (num2 < 2 && list3.Count == 0);
					// With nothing found, a 33% chance looks for upgrades of owned traits that
					// have no special ability, repeating up to 500 times until one passes TraitOK.
					bool flag4 = false;
					if (list3.Count == 0 && this.gc.percentChance(33))
					{
						num2 = 0;
						do
						{
							list3.Clear();
							myCost = 0;
							if (num2 < 10)
							{
								myCost = this.FindRealTraitCost(int.Parse(this.gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = this.FindTraitTier(num3);
							}
							for (int num6 = 0; num6 < this.agent.statusEffects.TraitList.Count; num6++)
							{
								Unlock unlock7 = this.gc.unlocks.GetUnlock(this.agent.statusEffects.TraitList[num6].traitName, "Trait");
								if (unlock7 != null && unlock7.specialAbilities.Count == 0 && unlock7.upgrade != "" && unlock7.upgrade != null)
								{
									Unlock unlock8 = this.gc.unlocks.GetUnlock(unlock7.upgrade, "Trait");
									if (unlock8 != null && this.TraitOK(unlock8))
									{
										list3.Add(unlock8);
										flag4 = true;
									}
								}
							}
							num2++;
						}
						while (num2 < 500 && list3.Count == 0);
					}
					// A stat trait name is drawn here; it is used only when no earlier candidate
					// exists, and usedAttribute is set below if it becomes the final pick.
					string text3 = "";
					bool flag5 = false;
					if (list.Count > 0)
					{
						text3 = list[UnityEngine.Random.Range(0, list.Count)];
						if (list3.Count == 0)
						{
							for (int num7 = 0; num7 < this.gc.sessionDataBig.unlocks.Count; num7++)
							{
								Unlock unlock9 = this.gc.sessionDataBig.unlocks[num7];
								if (unlock9.unlockName == text3)
								{
									list3.Add(unlock9);
									flag5 = true;
									break;
								}
							}
						}
					}
					// Next fallback: category-matching traits with cost3 at or below the rolled
					// cost. num2 is reset, so the first 10 tries roll from TraitTierSpecial and
					// later ones from the level table.
					if (list3.Count == 0)
					{
						num2 = 0;
						do
						{
							list3.Clear();
							myCost = 0;
							if (num2 < 10)
							{
								myCost = this.FindRealTraitCost(int.Parse(this.gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = this.FindTraitTier(num3);
							}
							for (int num8 = 0; num8 < this.gc.sessionDataBig.traitUnlocks.Count; num8++)
							{
								Unlock unlock10 = this.gc.sessionDataBig.traitUnlocks[num8];
								if (unlock10.specialAbilities.Count == 0 && unlock10.cost3 <= myCost && this.TraitOK(unlock10) && !unlock10.isUpgrade && (unlock10.categories.Contains(category) || unlock10.categories.Contains(category2) || unlock10.categories.Contains(category3)))
								{
									list3.Add(unlock10);
								}
							}
							num2++;
						}
						while (num2 < 500 && list3.Count == 0);
					}
					// When fewer than three candidates came from the category search and none from
					// the earlier sources, the pool is rebuilt from scratch with same-cost traits
					// of any category. num2 is not reset, so it continues from the count above and
					// decides which cost table is rolled.
					if (list3.Count < 3 && !flag5 && !flag3 && !flag4)
					{
						do
						{
							list3.Clear();
							myCost = 0;
							if (num2 < 10)
							{
								myCost = this.FindRealTraitCost(int.Parse(this.gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = this.FindTraitTier(num3);
							}
							for (int num9 = 0; num9 < this.gc.sessionDataBig.traitUnlocks.Count; num9++)
							{
								Unlock unlock11 = this.gc.sessionDataBig.traitUnlocks[num9];
								if (unlock11.specialAbilities.Count == 0 && unlock11.cost3 == myCost && this.TraitOK(unlock11) && !unlock11.isUpgrade)
								{
									list3.Add(unlock11);
								}
							}
							num2++;
						}
						while (num2 < 500 && list3.Count == 0);
					}
					// The last two fallbacks use the level-based cost, then any cost; each
					// do-while body still runs once even when num2 has already reached 500.
					if (list3.Count == 0)
					{
						do
						{
							list3.Clear();
							myCost = this.FindTraitTier(num3);
							for (int num10 = 0; num10 < this.gc.sessionDataBig.traitUnlocks.Count; num10++)
							{
								Unlock unlock12 = this.gc.sessionDataBig.traitUnlocks[num10];
								if (unlock12.specialAbilities.Count == 0 && unlock12.cost3 == myCost && this.TraitOK(unlock12) && !unlock12.isUpgrade)
								{
									list3.Add(unlock12);
								}
							}
							num2++;
						}
						while (num2 < 500 && list3.Count == 0);
					}
					if (list3.Count == 0)
					{
						do
						{
							list3.Clear();
							for (int num11 = 0; num11 < this.gc.sessionDataBig.traitUnlocks.Count; num11++)
							{
								Unlock unlock13 = this.gc.sessionDataBig.traitUnlocks[num11];
								if (unlock13.specialAbilities.Count == 0 && this.TraitOK(unlock13) && !unlock13.isUpgrade)
								{
									list3.Add(unlock13);
								}
							}
							num2++;
						}
						while (num2 < 500 && list3.Count == 0);
					}
					// Draws up to 500 times: draws 1 to 29 skip traits this player has been shown
					// before, and from draw 30 any trait passing TraitOK is taken. After 500
					// failed draws the result is null.
					if (list3.Count > 0)
					{
						do
						{
							unlock = list3[UnityEngine.Random.Range(0, list3.Count)];
							num++;
							if (this.TraitOK(unlock) && (num >= 30 || !this.gc.sessionData.shownTraits[this.agent.isPlayer].Contains(unlock.unlockName)))
							{
								break;
							}
						}
						while (num < 500);
						if (num >= 500)
						{
							Debug.Log("1: tries >= 500: " + unlock.unlockName);
							unlock = null;
						}
					}
					if (unlock != null)
					{
						Debug.Log("1: " + unlock.unlockName);
						if (unlock.unlockName == text3)
						{
							this.usedAttribute = true;
						}
					}
					else
					{
						Debug.Log("1: Trait null " + myCost);
					}
				}
				else
				{
					// Special round, attempt 0, without a usable special ability: the same
					// sequence minus the ability search, starting with a 33% chance of an upgrade
					// to an owned trait.
					List<Unlock> list4 = new List<Unlock>();
					bool flag6 = false;
					if (this.gc.percentChance(33))
					{
						num2 = 0;
						do
						{
							list4.Clear();
							myCost = 0;
							if (num2 < 10)
							{
								myCost = this.FindRealTraitCost(int.Parse(this.gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = this.FindTraitTier(num3);
							}
							for (int num12 = 0; num12 < this.agent.statusEffects.TraitList.Count; num12++)
							{
								Unlock unlock14 = this.gc.unlocks.GetUnlock(this.agent.statusEffects.TraitList[num12].traitName, "Trait");
								if (unlock14 != null && unlock14.specialAbilities.Count == 0 && unlock14.upgrade != "" && unlock14.upgrade != null)
								{
									Unlock unlock15 = this.gc.unlocks.GetUnlock(unlock14.upgrade, "Trait");
									if (unlock15 != null && this.TraitOK(unlock15))
									{
										list4.Add(unlock15);
										flag6 = true;
									}
								}
							}
							num2++;
						}
						while (num2 < 500 && list4.Count == 0);
					}
					string text4 = "";
					bool flag7 = false;
					if (list.Count > 0)
					{
						text4 = list[UnityEngine.Random.Range(0, list.Count)];
						if (list4.Count == 0)
						{
							for (int num13 = 0; num13 < this.gc.sessionDataBig.unlocks.Count; num13++)
							{
								Unlock unlock16 = this.gc.sessionDataBig.unlocks[num13];
								if (unlock16.unlockName == text4)
								{
									list4.Add(unlock16);
									flag7 = true;
									break;
								}
							}
						}
					}
					// Category matches here need cost3 equal to the rolled cost, unlike the
					// at-or-below rule in the special-ability branch.
					if (list4.Count == 0)
					{
						do
						{
							list4.Clear();
							myCost = 0;
							if (num2 < 10)
							{
								myCost = this.FindRealTraitCost(int.Parse(this.gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = this.FindTraitTier(num3);
							}
							for (int num14 = 0; num14 < this.gc.sessionDataBig.traitUnlocks.Count; num14++)
							{
								Unlock unlock17 = this.gc.sessionDataBig.traitUnlocks[num14];
								if (unlock17.specialAbilities.Count == 0 && unlock17.cost3 == myCost && this.TraitOK(unlock17) && !unlock17.isUpgrade && (unlock17.categories.Contains(category) || unlock17.categories.Contains(category2) || unlock17.categories.Contains(category3)))
								{
									list4.Add(unlock17);
								}
							}
							num2++;
						}
						while (num2 < 500 && list4.Count == 0);
					}
					if (list4.Count < 3 && !flag7 && !flag6)
					{
						do
						{
							list4.Clear();
							myCost = 0;
							if (num2 < 10)
							{
								myCost = this.FindRealTraitCost(int.Parse(this.gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
							}
							else
							{
								myCost = this.FindTraitTier(num3);
							}
							for (int num15 = 0; num15 < this.gc.sessionDataBig.traitUnlocks.Count; num15++)
							{
								Unlock unlock18 = this.gc.sessionDataBig.traitUnlocks[num15];
								if (unlock18.specialAbilities.Count == 0 && unlock18.cost3 == myCost && this.TraitOK(unlock18) && !unlock18.isUpgrade)
								{
									list4.Add(unlock18);
								}
							}
							num2++;
						}
						while (num2 < 500 && list4.Count == 0);
					}
					if (list4.Count == 0)
					{
						do
						{
							list4.Clear();
							myCost = this.FindTraitTier(num3);
							for (int num16 = 0; num16 < this.gc.sessionDataBig.traitUnlocks.Count; num16++)
							{
								Unlock unlock19 = this.gc.sessionDataBig.traitUnlocks[num16];
								if (unlock19.specialAbilities.Count == 0 && unlock19.cost3 == myCost && this.TraitOK(unlock19) && !unlock19.isUpgrade)
								{
									list4.Add(unlock19);
								}
							}
							num2++;
						}
						while (num2 < 500 && list4.Count == 0);
					}
					if (list4.Count == 0)
					{
						do
						{
							list4.Clear();
							for (int num17 = 0; num17 < this.gc.sessionDataBig.traitUnlocks.Count; num17++)
							{
								Unlock unlock20 = this.gc.sessionDataBig.traitUnlocks[num17];
								if (unlock20.specialAbilities.Count == 0 && this.TraitOK(unlock20) && !unlock20.isUpgrade)
								{
									list4.Add(unlock20);
								}
							}
							num2++;
						}
						while (num2 < 500 && list4.Count == 0);
					}
					if (list4.Count > 0)
					{
						do
						{
							unlock = list4[UnityEngine.Random.Range(0, list4.Count)];
							num++;
							if (this.TraitOK(unlock) && (num >= 30 || !this.gc.sessionData.shownTraits[this.agent.isPlayer].Contains(unlock.unlockName)))
							{
								break;
							}
						}
						while (num < 500);
					}
					if (num >= 500)
					{
						Debug.Log("2: tries >= 500: " + unlock.unlockName);
						unlock = null;
					}
					if (unlock != null)
					{
						Debug.Log("2: " + unlock.unlockName);
						if (unlock.unlockName == text4)
						{
							this.usedAttribute = true;
						}
					}
					else
					{
						Debug.Log("2: Trait null " + myCost);
					}
				}
			}
			else if (traitNum == 1 && list.Count > 0 && !this.usedAttribute)
			{
				// Attempt 1 of a special round offers a random stat trait directly, unless attempt
				// 0 already produced one or no stat trait qualifies.
				string text = list[UnityEngine.Random.Range(0, list.Count)];
				for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
				{
					Unlock unlock2 = this.gc.sessionDataBig.unlocks[i];
					if (unlock2.unlockName == text)
					{
						unlock = unlock2;
						break;
					}
				}
				if (unlock != null)
				{
					Debug.Log("3: " + unlock.unlockName);
				}
				else
				{
					Debug.Log("3: Trait null " + myCost);
				}
			}
			else
			{
				// Remaining special-round attempts use same-cost traits of any category, then any
				// cost.
				List<Unlock> list2 = new List<Unlock>();
				do
				{
					list2.Clear();
					myCost = 0;
					if (num2 < 10)
					{
						myCost = this.FindRealTraitCost(int.Parse(this.gc.rnd.RandomSelect("TraitTierSpecial", "Others")));
					}
					else
					{
						myCost = this.FindTraitTier(num3);
					}
					for (int j = 0; j < this.gc.sessionDataBig.traitUnlocks.Count; j++)
					{
						Unlock unlock3 = this.gc.sessionDataBig.traitUnlocks[j];
						if (unlock3.specialAbilities.Count == 0 && unlock3.cost3 == myCost && this.TraitOK(unlock3) && !unlock3.isUpgrade)
						{
							list2.Add(unlock3);
						}
					}
					num2++;
				}
				while (num2 < 500 && list2.Count == 0);
				if (list2.Count == 0)
				{
					do
					{
						list2.Clear();
						for (int l = 0; l < this.gc.sessionDataBig.traitUnlocks.Count; l++)
						{
							Unlock unlock5 = this.gc.sessionDataBig.traitUnlocks[l];
							if (unlock5.specialAbilities.Count == 0 && this.TraitOK(unlock5) && !unlock5.isUpgrade)
							{
								list2.Add(unlock5);
							}
						}
						num2++;
					}
					while (num2 < 500 && list2.Count == 0);
				}
				if (list2.Count > 0)
				{
					do
					{
						unlock = list2[UnityEngine.Random.Range(0, list2.Count)];
						num++;
						if (this.TraitOK(unlock) && (num >= 30 || !this.gc.sessionData.shownTraits[this.agent.isPlayer].Contains(unlock.unlockName)))
						{
							break;
						}
					}
					while (num < 500);
					if (num >= 500)
					{
						Debug.Log("4: tries >= 500: " + unlock.unlockName);
						unlock = null;
					}
				}
				if (unlock != null)
				{
					Debug.Log("4: " + unlock.unlockName);
				}
				else
				{
					Debug.Log("4: Trait null " + myCost);
				}
			}
		}
		else
		{
			// Normal rounds: attempt 0 uses the agent's first two categories, attempt 1 all three,
			// and later attempts the queue of new traits or traits outside all three categories.
			Debug.Log("TRAITNUM (Normal): " + traitNum);
			List<Unlock> list5 = new List<Unlock>();
			if (traitNum == 0)
			{
				// Rolls a level-based cost on each pass and retries until some category 1 or 2
				// trait of that cost passes TraitOK, up to 500 passes.
				do
				{
					list5.Clear();
					myCost = this.FindTraitTier(num3);
					for (int num18 = 0; num18 < this.gc.sessionDataBig.traitUnlocks.Count; num18++)
					{
						Unlock unlock21 = this.gc.sessionDataBig.traitUnlocks[num18];
						if (unlock21.specialAbilities.Count == 0 && unlock21.cost3 == myCost && this.TraitOK(unlock21) && !unlock21.isUpgrade && (unlock21.categories.Contains(category) || unlock21.categories.Contains(category2)))
						{
							list5.Add(unlock21);
						}
					}
					num2++;
				}
				while (num2 < 500 && list5.Count == 0);
				// Fewer than three category matches replaces the pool with every same-cost trait,
				// found with a fresh cost roll.
				if (list5.Count < 3)
				{
					do
					{
						list5.Clear();
						myCost = this.FindTraitTier(num3);
						for (int num19 = 0; num19 < this.gc.sessionDataBig.traitUnlocks.Count; num19++)
						{
							Unlock unlock22 = this.gc.sessionDataBig.traitUnlocks[num19];
							if (unlock22.specialAbilities.Count == 0 && unlock22.cost3 == myCost && this.TraitOK(unlock22) && !unlock22.isUpgrade)
							{
								list5.Add(unlock22);
							}
						}
						num2++;
					}
					while (num2 < 500 && list5.Count == 0);
				}
				if (list5.Count == 0)
				{
					do
					{
						list5.Clear();
						for (int num20 = 0; num20 < this.gc.sessionDataBig.traitUnlocks.Count; num20++)
						{
							Unlock unlock23 = this.gc.sessionDataBig.traitUnlocks[num20];
							if (unlock23.specialAbilities.Count == 0 && this.TraitOK(unlock23) && !unlock23.isUpgrade)
							{
								list5.Add(unlock23);
							}
						}
						num2++;
					}
					while (num2 < 500 && list5.Count == 0);
				}
				if (list5.Count > 0)
				{
					do
					{
						unlock = list5[UnityEngine.Random.Range(0, list5.Count)];
						num++;
						if (this.TraitOK(unlock) && (num >= 30 || !this.gc.sessionData.shownTraits[this.agent.isPlayer].Contains(unlock.unlockName)))
						{
							break;
						}
					}
					while (num < 500);
					if (num >= 500)
					{
						Debug.Log("5: tries >= 500: " + unlock.unlockName);
						unlock = null;
					}
				}
				if (unlock != null)
				{
					Debug.Log("5: " + unlock.unlockName);
				}
				else
				{
					Debug.Log("5: Trait null");
				}
			}
			else if (traitNum == 1)
			{
				do
				{
					list5.Clear();
					myCost = this.FindTraitTier(num3);
					for (int num21 = 0; num21 < this.gc.sessionDataBig.traitUnlocks.Count; num21++)
					{
						Unlock unlock24 = this.gc.sessionDataBig.traitUnlocks[num21];
						if (unlock24.specialAbilities.Count == 0 && unlock24.cost3 == myCost && this.TraitOK(unlock24) && !unlock24.isUpgrade && (unlock24.categories.Contains(category) || unlock24.categories.Contains(category2) || unlock24.categories.Contains(category3)))
						{
							list5.Add(unlock24);
						}
					}
					num2++;
				}
				while (num2 < 500 && list5.Count == 0);
				if (list5.Count == 0)
				{
					do
					{
						list5.Clear();
						myCost = this.FindTraitTier(num3);
						for (int num22 = 0; num22 < this.gc.sessionDataBig.traitUnlocks.Count; num22++)
						{
							Unlock unlock25 = this.gc.sessionDataBig.traitUnlocks[num22];
							if (unlock25.specialAbilities.Count == 0 && unlock25.cost3 == myCost && this.TraitOK(unlock25) && !unlock25.isUpgrade)
							{
								list5.Add(unlock25);
							}
						}
						num2++;
					}
					while (num2 < 500 && list5.Count == 0);
				}
				if (list5.Count == 0)
				{
					do
					{
						list5.Clear();
						for (int num23 = 0; num23 < this.gc.sessionDataBig.traitUnlocks.Count; num23++)
						{
							Unlock unlock26 = this.gc.sessionDataBig.traitUnlocks[num23];
							if (unlock26.specialAbilities.Count == 0 && this.TraitOK(unlock26) && !unlock26.isUpgrade)
							{
								list5.Add(unlock26);
							}
						}
						num2++;
					}
					while (num2 < 500 && list5.Count == 0);
				}
				if (list5.Count > 0)
				{
					do
					{
						unlock = list5[UnityEngine.Random.Range(0, list5.Count)];
						num++;
						if (this.TraitOK(unlock) && (num >= 30 || !this.gc.sessionData.shownTraits[this.agent.isPlayer].Contains(unlock.unlockName)))
						{
							break;
						}
					}
					while (num < 500);
					if (num >= 500)
					{
						Debug.Log("6: tries >= 500: " + unlock.unlockName);
						unlock = null;
					}
				}
				if (unlock != null)
				{
					Debug.Log("6: " + unlock.unlockName);
				}
				else
				{
					Debug.Log("6: Trait null " + myCost);
				}
			}
			else
			{
				// Attempts 2 and up first take the first queued new trait the agent lacks and
				// CanHaveTrait allows; a matching queued trait marked notActive is dropped from
				// the queue and ends the queue search for this row.
				bool flag8 = false;
				if (this.gc.sessionDataBig.newTraitQueue.Count > 0)
				{
					for (int num24 = 0; num24 < this.gc.sessionDataBig.newTraitQueue.Count; num24++)
					{
						Unlock unlock27 = this.gc.unlocks.GetUnlock(this.gc.sessionDataBig.newTraitQueue[num24], "Trait");
						if (!this.agent.statusEffects.hasTrait(unlock27.unlockName) && this.CanHaveTrait(unlock27))
						{
							if (unlock27.notActive)
							{
								this.gc.sessionDataBig.newTraitQueue.RemoveAt(num24);
								break;
							}
							unlock = unlock27;
							// The chosen entry leaves the queue here, before TraitOK is checked
							// below, so it is removed even if TraitOK then rejects it.
							this.gc.sessionDataBig.newTraitQueue.RemoveAt(num24);
							flag8 = true;
							break;
						}
					}
					if (unlock != null && !this.TraitOK(unlock))
					{
						unlock = null;
						flag8 = false;
					}
					if (unlock != null)
					{
						Debug.Log("7: " + unlock.unlockName);
					}
					else
					{
						Debug.Log("7: Trait null " + myCost);
					}
				}
				// Without a queued trait, the pool is traits outside all three of the agent's
				// categories, first at the rolled cost, then at any cost.
				if (!flag8)
				{
					do
					{
						list5.Clear();
						myCost = this.FindTraitTier(num3);
						for (int num25 = 0; num25 < this.gc.sessionDataBig.traitUnlocks.Count; num25++)
						{
							Unlock unlock28 = this.gc.sessionDataBig.traitUnlocks[num25];
							if (unlock28.specialAbilities.Count == 0 && unlock28.cost3 == myCost && this.TraitOK(unlock28) && !unlock28.isUpgrade && !unlock28.categories.Contains(category) && !unlock28.categories.Contains(category2) && !unlock28.categories.Contains(category3))
							{
								list5.Add(unlock28);
							}
						}
						num2++;
					}
					while (num2 < 500 && list5.Count == 0);
					if (list5.Count == 0)
					{
						do
						{
							list5.Clear();
							myCost = this.FindTraitTier(num3);
							for (int num26 = 0; num26 < this.gc.sessionDataBig.traitUnlocks.Count; num26++)
							{
								Unlock unlock29 = this.gc.sessionDataBig.traitUnlocks[num26];
								if (unlock29.specialAbilities.Count == 0 && this.TraitOK(unlock29) && !unlock29.isUpgrade && !unlock29.categories.Contains(category) && !unlock29.categories.Contains(category2) && !unlock29.categories.Contains(category3))
								{
									list5.Add(unlock29);
								}
							}
							num2++;
						}
						while (num2 < 500 && list5.Count == 0);
					}
					if (list5.Count > 0)
					{
						do
						{
							unlock = list5[UnityEngine.Random.Range(0, list5.Count)];
							num++;
							if (this.TraitOK(unlock) && (num >= 30 || !this.gc.sessionData.shownTraits[this.agent.isPlayer].Contains(unlock.unlockName)))
							{
								break;
							}
						}
						while (num < 500);
						if (num >= 500)
						{
							Debug.Log("8: tries >= 500: " + unlock.unlockName);
							unlock = null;
						}
					}
					if (unlock != null)
					{
						Debug.Log("8: " + unlock.unlockName);
					}
					else
					{
						Debug.Log("8: Trait null " + myCost);
					}
				}
			}
		}
		// Marks the secondary categories this trait used so later rows in this menu blank them,
		// and records non-stat traits in this player's shownTraits so later draws prefer unseen
		// ones.
		if (unlock != null)
		{
			if (unlock.categories.Contains(category2))
			{
				this.usedCategory2 = category2;
			}
			if (unlock.categories.Contains(category3))
			{
				this.usedCategory3 = category3;
			}
			if (unlock.unlockName != "AccuracyTrait" && unlock.unlockName != "SpeedTrait" && unlock.unlockName != "EnduranceTrait" && unlock.unlockName != "StrengthTrait" && !this.gc.sessionData.shownTraits[this.agent.isPlayer].Contains(unlock.unlockName))
			{
				this.gc.sessionData.shownTraits[this.agent.isPlayer].Add(unlock.unlockName);
			}
		}
		return unlock;
	}

	/// <summary>
	/// Decides whether a trait may be offered. It must not already be in this menu, owned, or have
	/// its upgrade owned. Custom campaigns, level-editing runs, daily runs and SpeedRun2 then only
	/// add CanHaveTrait. Otherwise it must also be unlocked or unavailable, active, and pass
	/// CanHaveTrait or be unavailable; an unavailable trait passes both tests through its
	/// unavailable flag even though CanHaveTrait itself rejects it.
	/// </summary>
	public bool TraitOK(Unlock myTrait)
	{
		bool flag = false;
		// Compares names against traits already placed in earlier rows of this menu.
		for (int i = 0; i < this.smallTraitList.Count; i++)
		{
			if (this.smallTraitList[i].unlockName == myTrait.unlockName)
			{
				flag = true;
			}
		}
		if (this.gc.customCampaign || this.gc.wasLevelEditing || this.gc.sessionDataBig.dailyRun || this.gc.challenges.Contains("SpeedRun2"))
		{
			return !flag && !this.agent.statusEffects.hasTrait(myTrait.unlockName) && this.CanHaveTrait(myTrait) && !this.agent.statusEffects.hasTrait(myTrait.upgrade);
		}
		return !flag && !this.agent.statusEffects.hasTrait(myTrait.unlockName) && (myTrait.unlocked || myTrait.unavailable) && !myTrait.notActive && (this.CanHaveTrait(myTrait) || myTrait.unavailable) && !this.agent.statusEffects.hasTrait(myTrait.upgrade);
	}

	/// <summary>
	/// Fills a challenge row: locked challenges get the red style, challenges present in
	/// gc.challenges the selected style, and all others are reset to plain. PushedButton and
	/// UpdateOtherVisibleMenus call it again after a change to restyle rows.
	/// </summary>
	public void SetupChallenges(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		myButtonData.buttonText = this.gc.unlocks.GetChallengeName(myUnlock.unlockName);
		myButtonData.scrollingButtonUnlock = myUnlock;
		if (!myUnlock.unlocked)
		{
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
			// Returning here keeps the red style from being overwritten by the plain reset below.
			return;
		}
		if (this.gc.challenges.Contains(myButtonData.scrollingButtonType))
		{
			myButtonData.scrollingHighlighted = true;
			myButtonData.highlightedSprite = this.solidObjectButtonSelected;
			return;
		}
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = this.solidObjectButton;
		myButtonData.interactable = true;
	}

	/// <summary>
	/// Fills an item-unlock row in one of three states: unmet prerequisites show ????? in red;
	/// available but locked shows the name with its nugget price on the locked sprite; owned shows
	/// the name, with scrollingHighlighted4 set while it is out of the pool (notActive). Promoting
	/// an unlock to nowAvailable sets needSave.
	/// </summary>
	public void SetupItemUnlocks(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool flag = true;
		// flag starts true, so an unlock already marked nowAvailable skips the prerequisite loop
		// and is treated as available.
		if (!myUnlock.nowAvailable)
		{
			foreach (string myString in myUnlock.prerequisites)
			{
				if (!this.gc.unlocks.IsUnlocked(myString, "Item"))
				{
					flag = false;
				}
			}
			if (flag)
			{
				myUnlock.nowAvailable = true;
				this.needSave = true;
			}
		}
		if (!flag)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked)
		{
			// The label is the localized item name followed by " - $" and the unlock's cost.
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + myUnlock.cost;
			myButtonData.scrollingHighlighted2 = true;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = this.solidObjectButtonLocked;
			myButtonData.interactable = true;
		}
		else
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			if (myUnlock.notActive)
			{
				myButtonData.scrollingHighlighted4 = true;
			}
			else
			{
				myButtonData.scrollingHighlighted4 = false;
			}
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Like SetupItemUnlocks without prices: unavailable rows show ????? in red, locked rows show
	/// the real name in red, and unlocked rows are plain, because only unlocked items can be taken
	/// in PushedButton.
	/// </summary>
	public void SetupFreeItems(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool flag = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string myString in myUnlock.prerequisites)
			{
				if (!this.gc.unlocks.IsUnlocked(myString, "Item"))
				{
					flag = false;
				}
			}
			if (flag)
			{
				myUnlock.nowAvailable = true;
				this.needSave = true;
			}
		}
		if (!flag)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked)
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Character rows carry the agent name in scrollingButtonAgentName, which sends ShowDetails to
	/// its agent-stats branch.
	/// </summary>
	public void SetupCharacterSelect(ButtonData myButtonData, string agentName)
	{
		myButtonData.scrollingButtonType = agentName;
		myButtonData.buttonText = this.gc.nameDB.GetName(agentName, "Agent");
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = this.solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = null;
		myButtonData.scrollingButtonAgentName = agentName;
	}

	/// <summary>
	/// Trait counterpart of SetupItemUnlocks, using StatusEffect names and Trait prerequisites.
	/// </summary>
	public void SetupTraitUnlocks(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool flag = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string myString in myUnlock.prerequisites)
			{
				if (!this.gc.unlocks.IsUnlocked(myString, "Trait"))
				{
					flag = false;
				}
			}
			if (flag)
			{
				myUnlock.nowAvailable = true;
				this.needSave = true;
			}
		}
		if (!flag)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked)
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " - $" + myUnlock.cost;
			myButtonData.scrollingHighlighted2 = true;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = this.solidObjectButtonLocked;
			myButtonData.interactable = true;
		}
		else
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			if (myUnlock.notActive)
			{
				myButtonData.scrollingHighlighted4 = true;
			}
			else
			{
				myButtonData.scrollingHighlighted4 = false;
			}
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Fills a loadout row; it counts as selected when its name is in this player's loadouts1 to
	/// loadouts4 list. Labels show the item name, a count in brackets when it grants more than one
	/// and is not armour or a melee weapon, and cost2; the reroll row shows reRollCost. Example:
	/// rewardCount 3 and cost2 4 read "Name (3) - $4".
	/// </summary>
	public void SetupLoadouts(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool flag = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string myString in myUnlock.prerequisites)
			{
				if (!this.gc.unlocks.IsUnlocked(myString, "Loadout"))
				{
					flag = false;
				}
			}
			if (flag)
			{
				myUnlock.nowAvailable = true;
				this.needSave = true;
			}
		}
		// Only player numbers 1 to 4 are matched; any other number leaves every row unselected.
		if ((this.agent.isPlayer == 1 && this.gc.sessionDataBig.loadouts1.Contains(myButtonData.scrollingButtonType)) || (this.agent.isPlayer == 2 && this.gc.sessionDataBig.loadouts2.Contains(myButtonData.scrollingButtonType)) || (this.agent.isPlayer == 3 && this.gc.sessionDataBig.loadouts3.Contains(myButtonData.scrollingButtonType)) || (this.agent.isPlayer == 4 && this.gc.sessionDataBig.loadouts4.Contains(myButtonData.scrollingButtonType)))
		{
			InvItem invItem = new InvItem();
			invItem.invItemName = myUnlock.unlockName;
			invItem.SetupDetails(false);
			if (invItem.rewardCount != 1 && !invItem.isArmor && !invItem.isArmorHead && invItem.itemType != "WeaponMelee")
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
					" (",
					invItem.rewardCount,
					") - $",
					myUnlock.cost2
				});
			}
			else
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + myUnlock.cost2;
			}
			myButtonData.scrollingHighlighted = true;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = this.solidObjectButtonSelected;
		}
		else
		{
			InvItem invItem2 = new InvItem();
			invItem2.invItemName = myUnlock.unlockName;
			invItem2.SetupDetails(false);
			if (myUnlock.unlockName == "ReRollLoadouts")
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + this.reRollCost;
			}
			else if (invItem2.rewardCount != 1 && !invItem2.isArmor && !invItem2.isArmorHead && invItem2.itemType != "WeaponMelee")
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
					" (",
					invItem2.rewardCount,
					") - $",
					myUnlock.cost2
				});
			}
			else
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item") + " - $" + myUnlock.cost2;
			}
			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.scrollingHighlighted4 = false;
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Builds loadoutList as the ReRollLoadouts entry plus up to five items, then writes the items
	/// back into this player's saved slots. With changeLoadouts false each slot is first restored
	/// from the save unless that item is already listed; otherwise a random unlocked, active,
	/// available, unlisted item other than SkeletonKey is drawn, up to 500 tries. A slot that gets
	/// no item is skipped, so later items move up.
	/// </summary>
	public void RefreshLoadouts(bool changeLoadouts)
	{
		this.loadoutList.Clear();
		// Entry 0 is a synthetic reroll row built as a Challenge-type Unlock; item entries start
		// at index 1.
		Unlock item = new Unlock("ReRollLoadouts", "Challenge", true);
		this.loadoutList.Add(item);
		for (int i = 0; i < 5; i++)
		{
			int num = 0;
			Unlock unlock = null;
			bool flag = false;
			if (!changeLoadouts)
			{
				// An error reading the saved slot is logged and treated as no saved item, so the
				// slot is rolled instead.
				try
				{
					if (this.gc.sessionDataBig.loadoutList[this.agent.isPlayer][i] != null)
					{
						unlock = this.gc.sessionDataBig.loadoutList[this.agent.isPlayer][i];
						bool flag2 = false;
						for (int j = 0; j < this.loadoutList.Count; j++)
						{
							if (this.loadoutList[j].unlockName == unlock.unlockName)
							{
								flag2 = true;
							}
						}
						if (!flag2)
						{
							flag = true;
							Debug.Log("Loaded loadout: " + unlock.unlockName);
						}
						else
						{
							Debug.Log("Loaded loadout already exists: " + unlock.unlockName);
						}
					}
				}
				catch
				{
					Debug.LogError("Error in Load Unlock");
				}
			}
			if (!flag)
			{
				do
				{
					unlock = null;
					unlock = this.gc.sessionDataBig.itemUnlocks[UnityEngine.Random.Range(0, this.gc.sessionDataBig.itemUnlocks.Count)];
					bool flag3 = false;
					for (int k = 0; k < this.loadoutList.Count; k++)
					{
						if (this.loadoutList[k].unlockName == unlock.unlockName)
						{
							flag3 = true;
						}
					}
					if (!unlock.unlocked || flag3 || unlock.notActive || unlock.unavailable || unlock.unlockName == "SkeletonKey")
					{
						unlock = null;
					}
					num++;
				}
				while (num < 500 && unlock == null);
				if (unlock != null)
				{
					Debug.Log("Created loadout: " + unlock.unlockName);
				}
			}
			// A restored item has num 0; a rolled item is kept only if it was found within the
			// first 499 draws.
			if (num < 500 && unlock != null)
			{
				this.loadoutList.Add(unlock);
			}
		}
		// Saved slot l - 1 receives loadoutList[l], skipping the reroll entry at index 0.
		for (int l = 1; l < this.loadoutList.Count; l++)
		{
			this.gc.sessionDataBig.loadoutList[this.agent.isPlayer][l - 1] = this.loadoutList[l];
		}
	}

	/// <summary>
	/// Collects the Trait unlocks matching the agent's traits that name an upgrade, for the
	/// UpgradeTrait booth menu.
	/// </summary>
	public void GetTraitsUpgradeTrait()
	{
		this.customTraitList.Clear();
		for (int i = 0; i < this.agent.statusEffects.TraitList.Count; i++)
		{
			Trait trait = this.agent.statusEffects.TraitList[i];
			for (int j = 0; j < this.gc.sessionDataBig.unlocks.Count; j++)
			{
				Unlock unlock = this.gc.sessionDataBig.unlocks[j];
				if (unlock.unlockName == trait.traitName && unlock.unlockType == "Trait" && unlock.upgrade != "" && unlock.upgrade != null)
				{
					this.customTraitList.Add(unlock);
				}
			}
		}
	}

	/// <summary>
	/// Collects the agent's negative traits (cost3 below 0) that may be removed: cost3 must be
	/// above -5 and the trait must not be cantLose, unless the NoLimits challenge lifts both
	/// limits. Example: cost3 -3 qualifies, cost3 -5 needs NoLimits.
	/// </summary>
	public void GetTraitsRemoveTrait()
	{
		this.customTraitList.Clear();
		for (int i = 0; i < this.agent.statusEffects.TraitList.Count; i++)
		{
			Trait trait = this.agent.statusEffects.TraitList[i];
			for (int j = 0; j < this.gc.sessionDataBig.unlocks.Count; j++)
			{
				Unlock unlock = this.gc.sessionDataBig.unlocks[j];
				if (unlock.unlockName == trait.traitName && unlock.unlockType == "Trait" && unlock.cost3 < 0)
				{
					if (unlock.cost3 > -5 || this.gc.challenges.Contains("NoLimits"))
					{
						if (!unlock.cantLose || this.gc.challenges.Contains("NoLimits"))
						{
							this.customTraitList.Add(unlock);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects the agent's traits with cost3 from -5 to 10 that are neither cantSwap nor removal
	/// traits, for the random trait change booth.
	/// </summary>
	public void GetTraitsChangeTraitRandom()
	{
		this.customTraitList.Clear();
		for (int i = 0; i < this.agent.statusEffects.TraitList.Count; i++)
		{
			Trait trait = this.agent.statusEffects.TraitList[i];
			for (int j = 0; j < this.gc.sessionDataBig.unlocks.Count; j++)
			{
				Unlock unlock = this.gc.sessionDataBig.unlocks[j];
				if (unlock.unlockName == trait.traitName && unlock.unlockType == "Trait" && unlock.cost3 >= -5 && unlock.cost3 <= 10 && !unlock.cantSwap && !unlock.removal)
				{
					this.customTraitList.Add(unlock);
				}
			}
		}
	}

	/// <summary>
	/// The upgrade price uses the upgrade's cost3 when that unlock exists, otherwise the trait's
	/// own: |cost3 × 75|. Example: an upgrade with cost3 4 shows $300, and PushedButton charges the
	/// same amount.
	/// </summary>
	public void SetupUpgradeTraits(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		Unlock unlock = this.gc.unlocks.GetUnlock(myUnlock.upgrade, "Trait");
		int num = 0;
		if (unlock != null)
		{
			num = unlock.cost3;
		}
		else
		{
			num = myUnlock.cost3;
		}
		int num2 = Mathf.Abs(num * this.upgradeTraitAdjust);
		myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | $" + num2;
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = this.solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// The removal price is |cost3 × 150|; a cost3 of -3 shows $450.
	/// </summary>
	public void SetupRemoveTraits(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		int num = Mathf.Abs(myUnlock.cost3 * this.removeTraitAdjust);
		myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | $" + num;
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = this.solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// The random change price is |cost3 × 75| for negative traits and |cost3 × 35| for the rest:
	/// cost3 -2 shows $150, cost3 5 shows $175.
	/// </summary>
	public void SetupChangeTraitsRandom(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		int num = 0;
		if (myUnlock.cost3 < 0)
		{
			num = Mathf.Abs(myUnlock.cost3 * this.changeTraitRandomAdjustNegativeTrait);
		}
		else
		{
			num = Mathf.Abs(myUnlock.cost3 * this.changeTraitRandomAdjustPositiveTrait);
		}
		myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | $" + num;
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = this.solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// A null config makes the Empty row, whose config name is the literal "Empty"; the delete and
	/// details paths treat that name as no config.
	/// </summary>
	public void SetupConfigs(ButtonData myButtonData, ConfigSaveData myData)
	{
		if (myData == null)
		{
			myButtonData.scrollingButtonType = "Empty";
			myButtonData.buttonText = this.gc.nameDB.GetName("Empty", "Object");
			myButtonData.scrollingButtonConfigName = "Empty";
		}
		else
		{
			myButtonData.scrollingButtonType = myData.configName;
			myButtonData.buttonText = myData.configName;
			myButtonData.scrollingButtonConfigName = myData.configName;
		}
		myButtonData.scrollingHighlighted = false;
		myButtonData.scrollingHighlighted2 = false;
		myButtonData.scrollingHighlighted3 = false;
		myButtonData.scrollingHighlighted4 = false;
		myButtonData.highlightedSprite = this.solidObjectButton;
		myButtonData.interactable = true;
		myButtonData.scrollingButtonUnlock = null;
	}

	/// <summary>
	/// Cleanup when the menu closes: hides the vote panel unless a new vote just started, shows
	/// again the global nugget display that the purchase menus hid, and remembers the FreeItems
	/// scroll position for MakeButtonsVisible to restore.
	/// </summary>
	public void CloseScrollingMenu()
	{
		if (this.gc.loadComplete && !this.gc.twitchFunctions.justStartedNewVote)
		{
			this.gc.twitchFunctions.twitchVote.SetActive(false);
		}
		if (this.menuType == "Items" || this.menuType == "Loadouts" || this.menuType == "TraitUnlocks")
		{
			this.gc.nuggetDisplay.gameObject.SetActive(true);
		}
		if (this.menuType == "FreeItems")
		{
			this.scrollBarFreeItems = this.scrollBar.value;
			this.setInitialSelectedChildFreeItems = false;
		}
	}

	/// <summary>
	/// Sets the main instruction line for the menu type, then controller hints: keyboard hides
	/// every hint and glyph, gamepad shows confirm and page hints with A, RT and LT glyphs and a
	/// D-pad hint on personal CharacterSelect. Menus without paging hide the page hints, and
	/// personal ones move the confirm hint 30 units below its starting position. Ends by refreshing
	/// the pool counters.
	/// </summary>
	public void SetInstructionText()
	{
		string text = this.menuType;
		switch (text)
		{
		case "Challenges":
			this.instructionTextMain.text = this.gc.nameDB.GetName("ChallengesInstr", "Interface");
			// Challenge toggles only work for the host, so clients see a red host-only note.
			if (!this.gc.serverPlayer)
			{
				this.instructionTextMain.text += " <color=red>(" + this.gc.nameDB.GetName("HostOnly", "Interface") + ")</color>";
			}
			break;
		case "Floors":
			this.instructionTextMain.text = this.gc.nameDB.GetName("FloorsInstr", "Interface");
			break;
		case "Items":
			this.instructionTextMain.text = this.gc.nameDB.GetName("ItemsInstr", "Interface");
			break;
		case "FreeItems":
			this.instructionTextMain.text = this.gc.nameDB.GetName("FreeItemsInstr", "Interface");
			break;
		case "CharacterSelect":
			this.instructionTextMain.text = this.gc.nameDB.GetName("CharacterSelectScrollingInstr", "Interface");
			break;
		case "Loadouts":
			this.instructionTextMain.text = this.gc.nameDB.GetName("LoadoutsInstr", "Interface");
			break;
		case "TraitUnlocks":
			this.instructionTextMain.text = this.gc.nameDB.GetName("TraitUnlocksInstr", "Interface");
			break;
		case "Traits":
			this.instructionTextMain.text = this.gc.nameDB.GetName("TraitsInstr", "Interface");
			break;
		case "Rewards":
			this.instructionTextMain.text = this.gc.nameDB.GetName("RewardsInstr", "Interface");
			break;
		case "Achievements":
			this.instructionTextMain.text = this.gc.nameDB.GetName("AchievementsInstr", "Interface");
			break;
		case "LevelFeelings":
			this.instructionTextMain.text = this.gc.nameDB.GetName("LevelFeelingsInstr", "Interface");
			break;
		case "UpgradeTrait":
			this.instructionTextMain.text = this.gc.nameDB.GetName("UpgradeTraitInstr", "Interface");
			break;
		case "RemoveTrait":
			this.instructionTextMain.text = this.gc.nameDB.GetName("RemoveTraitInstr", "Interface");
			break;
		case "ChangeTraitRandom":
			this.instructionTextMain.text = this.gc.nameDB.GetName("ChangeTraitRandomInstr", "Interface");
			break;
		case "RewardConfigs":
			this.instructionTextMain.text = this.gc.nameDB.GetName("RewardConfigsInstr", "Interface");
			break;
		case "TraitConfigs":
			this.instructionTextMain.text = this.gc.nameDB.GetName("TraitConfigsInstr", "Interface");
			break;
		case "MutatorConfigs":
			this.instructionTextMain.text = this.gc.nameDB.GetName("MutatorConfigsInstr", "Interface");
			break;
		}
		this.instructionTextImage2.sprite = this.gc.playerControl.buttonA;
		this.instructionTextImage3.sprite = this.gc.playerControl.buttonRT;
		this.instructionTextImage4.sprite = this.gc.playerControl.buttonLT;
		if (this.isPersonal)
		{
			this.instructionTextImage5.sprite = this.gc.playerControl.buttonDPad;
		}
		if (this.agent.controllerTypeSpecific == "Keyboard")
		{
			this.instructionText1.text = "";
			this.instructionText2.text = "";
			this.instructionText3.text = "";
			this.instructionTextImage1.gameObject.SetActive(false);
			this.instructionTextImage2.gameObject.SetActive(false);
			this.instructionTextImage3.gameObject.SetActive(false);
			this.instructionTextImage4.gameObject.SetActive(false);
			if (this.isPersonal)
			{
				this.instructionText4.text = "";
				this.instructionTextImage5.gameObject.SetActive(false);
			}
		}
		else
		{
			this.instructionText1.text = "";
			this.instructionText2.text = this.gc.nameDB.GetName("ScrollingInstr4", "Interface");
			this.instructionText3.text = this.gc.nameDB.GetName("ScrollingInstr5", "Interface");
			Vector3 localPosition = this.instructionText1.rectTransform.localPosition;
			Vector3 localPosition2 = this.instructionText2.rectTransform.localPosition;
			Vector3 localPosition3 = this.instructionText3.rectTransform.localPosition;
			if (this.isPersonal)
			{
				this.instructionText1.rectTransform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
				this.instructionText2.rectTransform.localPosition = new Vector3(0f, localPosition2.y, localPosition2.z);
				this.instructionText3.rectTransform.localPosition = new Vector3(0f, localPosition3.y, localPosition3.z);
			}
			else
			{
				this.instructionText1.rectTransform.localPosition = new Vector3(54f, localPosition.y, localPosition.z);
				this.instructionText2.rectTransform.localPosition = new Vector3(54f, localPosition2.y, localPosition2.z);
				this.instructionText3.rectTransform.localPosition = new Vector3(54f, localPosition3.y, localPosition3.z);
			}
			this.instructionTextImage1.gameObject.SetActive(false);
			this.instructionTextImage2.gameObject.SetActive(true);
			this.instructionTextImage3.gameObject.SetActive(true);
			this.instructionTextImage4.gameObject.SetActive(true);
			if (this.isPersonal && this.menuType == "CharacterSelect")
			{
				this.instructionText4.text = this.gc.nameDB.GetName("ScrollingInstr6", "Interface");
				this.instructionTextImage5.gameObject.SetActive(true);
			}
			else if (this.isPersonal)
			{
				this.instructionText4.text = "";
				this.instructionTextImage5.gameObject.SetActive(false);
			}
			if (this.menuType == "RewardConfigs" || this.menuType == "TraitConfigs" || this.menuType == "MutatorConfigs")
			{
				this.instructionText2.text = "";
				this.instructionTextImage2.gameObject.SetActive(false);
			}
		}
		if (this.menuType == "Traits" || this.menuType == "Floors" || this.menuType == "UpgradeTrait" || this.menuType == "RemoveTrait" || this.menuType == "ChangeTraitRandom")
		{
			this.instructionTextImage3.gameObject.SetActive(false);
			this.instructionTextImage4.gameObject.SetActive(false);
			this.instructionText3.text = "";
			if (this.isPersonal)
			{
				this.instructionText2.transform.localPosition = new Vector2(this.instructionText2OriginalPosition.x, this.instructionText2OriginalPosition.y - 30f);
				this.instructionTextImage2.transform.localPosition = new Vector2(-180f, this.instructionTextImage2OriginalPosition.y - 30f);
				this.instructionText4.text = "";
				this.instructionTextImage5.gameObject.SetActive(false);
				// During a trait vote the confirm hint is hidden, since PushedButton ignores
				// presses while the countdown runs.
				if (this.menuType == "Traits" && (this.gc.twitchMode || (this.gc.sessionDataBig.twitchOn && this.gc.sessionDataBig.twitchTraits)))
				{
					this.instructionTextImage2.gameObject.SetActive(false);
					this.instructionText2.text = "";
				}
				else if (this.agent.controllerTypeSpecific != "Keyboard")
				{
					this.instructionTextImage2.gameObject.SetActive(true);
				}
			}
			else
			{
				Vector3 localPosition4 = this.instructionText2.rectTransform.localPosition;
				this.instructionText2.rectTransform.localPosition = new Vector3(34f, localPosition4.y, localPosition4.z);
			}
		}
		this.UpdateActiveCount();
	}

	/// <summary>
	/// For TraitUnlocks and Items, counts active unlocked entries and derives the minimum pool size
	/// that PushedButton enforces: 12 plus a third of the unlocked traits beyond 12, or 19 plus a
	/// third of the unlocked items beyond 19, with integer division. The shared menu also shows
	/// both numbers.
	/// </summary>
	public void UpdateActiveCount()
	{
		if (this.menuType == "TraitUnlocks")
		{
			this.activeTraitCount = 0;
			int num = 0;
			for (int i = 0; i < this.gc.sessionDataBig.traitUnlocks.Count; i++)
			{
				if (!this.gc.sessionDataBig.traitUnlocks[i].notActive && this.gc.sessionDataBig.traitUnlocks[i].unlocked)
				{
					this.activeTraitCount++;
				}
				if (this.gc.sessionDataBig.traitUnlocks[i].unlocked)
				{
					num++;
				}
			}
			// Example: 30 unlocked traits give (30 - 12) / 3 + 12 = 18. C# division truncates
			// toward zero, so 10 unlocked traits give (10 - 12) / 3 = 0 and a minimum of 12.
			this.minTraits = (num - 12) / 3 + 12;
			if (!this.isPersonal)
			{
				if (this.agent.controllerType == "Keyboard")
				{
					this.instructionTextB1.text = this.gc.nameDB.GetName("PoolTraits1", "Interface");
				}
				else
				{
					this.instructionTextB1.text = "";
				}
				this.instructionTextB2.text = this.gc.nameDB.GetName("PoolTraits2", "Interface") + " " + this.activeTraitCount;
				this.instructionTextB3.text = this.gc.nameDB.GetName("PoolTraits3", "Interface") + " " + this.minTraits;
			}
		}
		if (this.menuType == "Items")
		{
			this.activeRewardCount = 0;
			int num2 = 0;
			for (int j = 0; j < this.gc.sessionDataBig.itemUnlocks.Count; j++)
			{
				if (!this.gc.sessionDataBig.itemUnlocks[j].notActive && this.gc.sessionDataBig.itemUnlocks[j].unlocked)
				{
					this.activeRewardCount++;
				}
				if (this.gc.sessionDataBig.itemUnlocks[j].unlocked)
				{
					num2++;
				}
			}
			// Example: 40 unlocked items give (40 - 19) / 3 + 19 = 26.
			this.minRewards = (num2 - 19) / 3 + 19;
			if (!this.isPersonal)
			{
				if (this.agent.controllerType == "Keyboard")
				{
					this.instructionTextB1.text = this.gc.nameDB.GetName("PoolRewards1", "Interface");
				}
				else
				{
					this.instructionTextB1.text = "";
				}
				this.instructionTextB2.text = this.gc.nameDB.GetName("PoolRewards2", "Interface") + " " + this.activeRewardCount;
				this.instructionTextB3.text = this.gc.nameDB.GetName("PoolRewards3", "Interface") + " " + this.minRewards;
			}
		}
	}

	/// <summary>
	/// Flashes the pool counters when a removal is refused; personal menus have no counters, so
	/// nothing happens there.
	/// </summary>
	public void ActiveCountFlash()
	{
		if (!this.isPersonal)
		{
			base.StartCoroutine(this.ActiveCountFlash2());
		}
	}

	/// <summary>
	/// The counters turn red for three frames, then back to white.
	/// </summary>
	private IEnumerator ActiveCountFlash2()
	{
		this.instructionTextB1.color = Color.red;
		this.instructionTextB2.color = Color.red;
		this.instructionTextB3.color = Color.red;
		yield return null;
		yield return null;
		yield return null;
		this.instructionTextB1.color = Color.white;
		this.instructionTextB2.color = Color.white;
		this.instructionTextB3.color = Color.white;
		yield break;
	}

	/// <summary>
	/// Restyles other open menus of the same type after this one changed shared unlock or challenge
	/// state. In multiplayer only gc.playerAgent's shared menu is touched, and only for Challenges;
	/// otherwise every other player's open personal menu is restyled row by row with the matching
	/// Setup method, its counts updated and its visible cells redrawn.
	/// </summary>
	public void UpdateOtherVisibleMenus(string menuType)
	{
		if (this.gc.multiplayerMode)
		{
			if (this.gc.multiplayerMode && this.gc.playerAgent.mainGUI.openedScrollingMenu && this.gc.playerAgent.mainGUI.scrollingMenuScript.menuType == menuType)
			{
				ScrollingMenu scrollingMenuScript = this.gc.playerAgent.mainGUI.scrollingMenuScript;
				bool flag = false;
				// Loops to the other menu's numButtons, reading that menu's buttonsData and
				// listUnlocks at each index.
				for (int i = 0; i < scrollingMenuScript.numButtons; i++)
				{
					if (menuType == "Challenges")
					{
						scrollingMenuScript.SetupChallenges(scrollingMenuScript.buttonsData[i], scrollingMenuScript.listUnlocks[i]);
						flag = true;
					}
				}
				if (flag)
				{
					scrollingMenuScript.UpdateActiveCount();
					scrollingMenuScript.scrollerController.myScroller.RefreshActiveCellViews();
				}
			}
		}
		else
		{
			for (int j = 0; j < this.gc.playerAgentList.Count; j++)
			{
				ScrollingMenu scrollingMenuPersonalScript = this.gc.playerAgentList[j].mainGUI.scrollingMenuPersonalScript;
				if (this.gc.playerAgentList[j].mainGUI.openedScrollingMenuPersonal && this.gc.playerAgentList[j] != this.agent && scrollingMenuPersonalScript.menuType == menuType)
				{
					bool flag2 = false;
					for (int k = 0; k < scrollingMenuPersonalScript.numButtons; k++)
					{
						if (menuType == "Loadouts")
						{
							scrollingMenuPersonalScript.SetupLoadouts(scrollingMenuPersonalScript.buttonsData[k], scrollingMenuPersonalScript.listUnlocks[k]);
							flag2 = true;
						}
						else if (menuType == "Items")
						{
							scrollingMenuPersonalScript.SetupItemUnlocks(scrollingMenuPersonalScript.buttonsData[k], scrollingMenuPersonalScript.listUnlocks[k]);
							flag2 = true;
						}
						else if (menuType == "TraitUnlocks")
						{
							scrollingMenuPersonalScript.SetupTraitUnlocks(scrollingMenuPersonalScript.buttonsData[k], scrollingMenuPersonalScript.listUnlocks[k]);
							flag2 = true;
						}
						else if (menuType == "Challenges")
						{
							scrollingMenuPersonalScript.SetupChallenges(scrollingMenuPersonalScript.buttonsData[k], scrollingMenuPersonalScript.listUnlocks[k]);
							flag2 = true;
						}
					}
					if (flag2)
					{
						scrollingMenuPersonalScript.UpdateActiveCount();
						scrollingMenuPersonalScript.scrollerController.myScroller.RefreshActiveCellViews();
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the pressed row according to menuType. buttonData is the stored row data and
	/// myButton the visible cell, and most branches update both so the stored highlight and the
	/// cell's sprite agree. The visible cells are redrawn at the end.
	/// </summary>
	public void PushedButton(ButtonHelper myButton)
	{
		ButtonData buttonData = this.buttonsData[myButton.scrollingButtonNum];
		if (this.menuType == "Challenges")
		{
			// Only unlocked challenges can be toggled, and only by the host; anything else plays
			// CantDo.
			if (myButton.scrollingButtonUnlock.unlocked && this.gc.serverPlayer)
			{
				// ClearAll switches off every highlighted row and removes those challenges from
				// both lists; SuperSpecialCharacters also refreshes character select.
				if (myButton.scrollingButtonType == "ClearAll")
				{
					foreach (ButtonData buttonData2 in this.buttonsData)
					{
						if (buttonData2.scrollingHighlighted)
						{
							buttonData2.scrollingHighlighted = false;
							buttonData2.highlightedSprite = this.solidObjectButton;
							this.gc.challenges.Remove(buttonData2.scrollingButtonType);
							this.gc.originalChallenges.Remove(buttonData2.scrollingButtonType);
							if (buttonData2.scrollingButtonUnlock.unlockName == "SuperSpecialCharacters")
							{
								this.gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
							}
						}
					}
					if (this.gc.multiplayerMode && this.gc.serverPlayer)
					{
						this.agent.objectMult.SendChatAnnouncement("ClearedAllChallenges", "", "");
					}
				}
				else if (!(myButton.scrollingButtonType == "CreateAMutator"))
				{
					if (!myButton.scrollingHighlighted)
					{
						// Before a challenge is switched on, every active challenge in its
						// cancellations list is switched off and unhighlighted.
						foreach (string text in myButton.scrollingButtonUnlock.cancellations)
						{
							if (this.gc.challenges.Contains(text))
							{
								foreach (ButtonData buttonData3 in this.buttonsData)
								{
									if (buttonData3.scrollingButtonType == text)
									{
										buttonData3.scrollingHighlighted = false;
										buttonData3.highlightedSprite = this.solidObjectButton;
										this.gc.challenges.Remove(buttonData3.scrollingButtonType);
										this.gc.originalChallenges.Remove(buttonData3.scrollingButtonType);
									}
								}
							}
						}
						myButton.scrollingHighlighted = true;
						SpriteState spriteState = default(SpriteState);
						spriteState.highlightedSprite = myButton.solidObjectButtonSelected;
						myButton.button.spriteState = spriteState;
						buttonData.scrollingHighlighted = true;
						buttonData.highlightedSprite = this.solidObjectButtonSelected;
						// challenges and originalChallenges are changed together so both hold the
						// same set.
						this.gc.challenges.Add(myButton.scrollingButtonType);
						this.gc.originalChallenges.Add(myButton.scrollingButtonType);
						if (myButton.scrollingButtonType == "SuperSpecialCharacters")
						{
							this.gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
						}
						if (this.gc.multiplayerMode && this.gc.serverPlayer)
						{
							this.agent.objectMult.SendChatAnnouncement("AddedChallenge", myButton.scrollingButtonType, "");
						}
					}
					else
					{
						myButton.scrollingHighlighted = false;
						SpriteState spriteState;
						spriteState = default(SpriteState);
						spriteState.highlightedSprite = myButton.solidObjectButton;
						myButton.button.spriteState = spriteState;
						buttonData.scrollingHighlighted = false;
						buttonData.highlightedSprite = this.solidObjectButton;
						this.gc.challenges.Remove(myButton.scrollingButtonType);
						this.gc.originalChallenges.Remove(myButton.scrollingButtonType);
						if (myButton.scrollingButtonType == "SuperSpecialCharacters")
						{
							this.gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
						}
						if (this.gc.multiplayerMode && this.gc.serverPlayer)
						{
							this.agent.objectMult.SendChatAnnouncement("RemovedChallenge", myButton.scrollingButtonType, "");
						}
					}
				}
				// Runs for every host press on an unlocked challenge, including ClearAll and
				// CreateAMutator, which toggles nothing above.
				this.gc.sessionDataBig.challenges = this.gc.challenges;
				this.gc.sessionDataBig.originalChallenges = this.gc.originalChallenges;
				this.gc.audioHandler.Play(this.gc.playerAgent, "ClickButton");
				this.gc.SetDailyRunText();
				this.UpdateOtherVisibleMenus(this.menuType);
			}
			else
			{
				this.gc.audioHandler.Play(this.agent, "CantDo");
			}
		}
		else if (this.menuType == "Floors")
		{
			if (myButton.scrollingButtonUnlock.unlocked)
			{
				this.agent.mainGUI.HideScrollingMenu();
				this.gc.mainGUI.ShowCharacterSelect();
				// Floor to elevator level: Floor1 gives 1, Floor2 4 (3 with QuickGame), Floor3 7
				// (5), Floor4 10 (7), Floor5 13 (9). Any other name leaves elevatorLevel
				// unchanged.
				bool flag = this.gc.challenges.Contains("QuickGame");
				string scrollingButtonType = myButton.scrollingButtonType;
				if (!(scrollingButtonType == "Floor1"))
				{
					if (!(scrollingButtonType == "Floor2"))
					{
						if (!(scrollingButtonType == "Floor3"))
						{
							if (!(scrollingButtonType == "Floor4"))
							{
								if (scrollingButtonType == "Floor5")
								{
									if (flag)
									{
										this.gc.sessionDataBig.elevatorLevel = 9;
									}
									else
									{
										this.gc.sessionDataBig.elevatorLevel = 13;
									}
								}
							}
							else if (flag)
							{
								this.gc.sessionDataBig.elevatorLevel = 7;
							}
							else
							{
								this.gc.sessionDataBig.elevatorLevel = 10;
							}
						}
						else if (flag)
						{
							this.gc.sessionDataBig.elevatorLevel = 5;
						}
						else
						{
							this.gc.sessionDataBig.elevatorLevel = 7;
						}
					}
					else if (flag)
					{
						this.gc.sessionDataBig.elevatorLevel = 3;
					}
					else
					{
						this.gc.sessionDataBig.elevatorLevel = 4;
					}
				}
				else
				{
					this.gc.sessionDataBig.elevatorLevel = 1;
				}
				// In multiplayer the host announces the choice and forces character select on
				// clients through an RPC; a client asks the host through a command.
				if (this.gc.multiplayerMode)
				{
					if (this.gc.serverPlayer)
					{
						this.gc.playerAgent.objectMult.SendChatAnnouncement("WantsToGo", myButton.scrollingButtonType, "");
						this.gc.playerAgent.objectMult.CallRpcForceShowCharacterSelect();
					}
					else
					{
						this.gc.playerAgent.objectMult.CallCmdForceShowCharacterSelect(myButton.scrollingButtonType);
					}
				}
			}
		}
		else if (this.menuType == "Traits")
		{
			// Presses are ignored while a vote countdown runs; CountdownFinished clears the flag
			// before pressing the winning row.
			if (!this.twitchCountdownOn)
			{
				myButton.scrollingHighlighted = true;
				SpriteState spriteState = default(SpriteState);
				spriteState.highlightedSprite = myButton.solidObjectButtonSelected;
				myButton.button.spriteState = spriteState;
				buttonData.scrollingHighlighted = true;
				buttonData.highlightedSprite = this.solidObjectButtonSelected;
				if (this.gc.twitchMode || (this.gc.sessionDataBig.twitchOn && this.gc.sessionDataBig.twitchTraits))
				{
					this.gc.twitchFunctions.ShowWinner(myButton.scrollingButtonUnlock.unlockName, "StatusEffect", this.agent.isPlayer);
				}
				// When this menu belongs to gc.playerAgent the pick is applied directly; for any
				// other agent the loop below finds it in playerAgentList.
				if (this.agent == this.gc.playerAgent)
				{
					// Stat traits raise the matching stat modifier by one instead of adding a
					// trait; the status text only spawns while the level is unfinished.
					if (myButton.scrollingButtonType == "EnduranceTrait")
					{
						this.agent.SetEndurance(this.agent.enduranceStatMod + 1, true);
						if (!this.agent.finishedLevel)
						{
							this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Endurance", "BuffSpecial", "");
						}
					}
					else if (myButton.scrollingButtonType == "SpeedTrait")
					{
						this.agent.SetSpeed(this.agent.speedStatMod + 1, true);
						if (!this.agent.finishedLevel)
						{
							this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Speed", "BuffSpecial", "");
						}
					}
					else if (myButton.scrollingButtonType == "StrengthTrait")
					{
						this.agent.SetStrength(this.agent.strengthStatMod + 1, true);
						if (!this.agent.finishedLevel)
						{
							this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Strength", "BuffSpecial", "");
						}
					}
					else if (myButton.scrollingButtonType == "AccuracyTrait")
					{
						this.agent.SetAccuracy(this.agent.accuracyStatMod + 1, true);
						if (!this.agent.finishedLevel)
						{
							this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Accuracy", "BuffSpecial", "");
						}
					}
					else
					{
						myButton.scrollingButtonType.Replace("2", "");
						this.gc.playerAgent.statusEffects.AddTrait(myButton.scrollingButtonType);
					}
					// One pending level is consumed on both the agent and session data, and input
					// is blocked until the menu is rebuilt.
					this.agent.addedEndLevelTrait = true;
					this.gc.playerAgent.skillPoints.levelsGained--;
					int[] levelsGained = this.gc.sessionData.levelsGained;
					int isPlayer = this.gc.playerAgent.isPlayer;
					levelsGained[isPlayer]--;
					this.gc.audioHandler.Play(this.agent, "AddTrait");
					this.gc.playerAgent.objectMult.SendChatAnnouncement("ChoseTrait", myButton.scrollingButtonType, "");
					this.canPressButtons = false;
					// With no levels left the flow moves on; otherwise the rows are deactivated
					// and the menu is rebuilt 0.1 s later for the next pending level.
					if (this.gc.playerAgent.skillPoints.levelsGained == 0)
					{
						if (!this.gc.coopMode && !this.gc.fourPlayerMode)
						{
							if (this.gc.levelFeelingsScript.DoesNextLevelHaveFeeling(false) && (this.gc.sessionDataBig.twitchOn || this.gc.twitchMode) && (this.gc.sessionDataBig.twitchLevelFeelings || this.gc.twitchMode) && (this.gc.sessionData.nextLevelFeeling == "" || this.gc.sessionData.nextLevelFeeling == null) && !this.gc.challenges.Contains("NoLevelFeelings") && !this.gc.levelFeelingsScript.CanceledAllLevelFeelings() && this.gc.serverPlayer && this.gc.levelFeelingsScript.GetLevelFeeling() != "")
							{
								base.StartCoroutine(this.ShowMenuDelay("LevelFeelings", this.gc.playerAgent));
							}
							else
							{
								base.StartCoroutine(this.NextLevelDelay());
							}
						}
						else if (this.gc.fourPlayerMode)
						{
							base.StartCoroutine(this.PersonalMenuDelay());
						}
						else if (this.gc.coopMode)
						{
							base.StartCoroutine(this.PersonalMenuDelay());
						}
					}
					else
					{
						foreach (ButtonData buttonData4 in this.buttonsData)
						{
							buttonData4.isActive = false;
						}
						base.Invoke("OpenScrollingMenu", 0.1f);
					}
				}
				else
				{
					// The continue statements only skip to the next agent in the list; the
					// matching agent is handled once.
					for (int j = 0; j < this.gc.playerAgentList.Count; j++)
					{
						Agent agent = this.gc.playerAgentList[j];
						if (agent == this.agent)
						{
							if (myButton.scrollingButtonType == "EnduranceTrait")
							{
								this.agent.SetEndurance(this.agent.enduranceStatMod + 1, true);
								if (!this.agent.finishedLevel)
								{
									this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Endurance", "BuffSpecial", "");
								}
							}
							else if (myButton.scrollingButtonType == "SpeedTrait")
							{
								this.agent.SetSpeed(this.agent.speedStatMod + 1, true);
								if (!this.agent.finishedLevel)
								{
									this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Speed", "BuffSpecial", "");
								}
							}
							else if (myButton.scrollingButtonType == "StrengthTrait")
							{
								this.agent.SetStrength(this.agent.strengthStatMod + 1, true);
								if (!this.agent.finishedLevel)
								{
									this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Strength", "BuffSpecial", "");
								}
							}
							else if (myButton.scrollingButtonType == "AccuracyTrait")
							{
								this.agent.SetAccuracy(this.agent.accuracyStatMod + 1, true);
								if (!this.agent.finishedLevel)
								{
									this.gc.spawnerMain.SpawnStatusText(this.agent, "BuffSpecial", "Accuracy", "BuffSpecial", "");
								}
							}
							else
							{
								myButton.scrollingButtonType.Replace("2", "");
								agent.statusEffects.AddTrait(myButton.scrollingButtonType);
							}
							agent.addedEndLevelTrait = true;
							agent.skillPoints.levelsGained--;
							int[] levelsGained = this.gc.sessionData.levelsGained;
							int isPlayer = agent.isPlayer;
							levelsGained[isPlayer]--;
							this.gc.audioHandler.Play(this.agent, "AddTrait");
							this.canPressButtons = false;
							if (agent.skillPoints.levelsGained == 0)
							{
								if (!this.gc.coopMode && !this.gc.fourPlayerMode)
								{
									if (this.gc.levelFeelingsScript.DoesNextLevelHaveFeeling(false) && (this.gc.sessionDataBig.twitchOn || this.gc.twitchMode) && (this.gc.sessionDataBig.twitchLevelFeelings || this.gc.twitchMode) && (this.gc.sessionData.nextLevelFeeling == "" || this.gc.sessionData.nextLevelFeeling == null) && !this.gc.challenges.Contains("NoLevelFeelings") && !this.gc.levelFeelingsScript.CanceledAllLevelFeelings() && this.gc.serverPlayer && this.gc.levelFeelingsScript.GetLevelFeeling() != "")
									{
										base.StartCoroutine(this.ShowMenuDelay("LevelFeelings", this.gc.playerAgent));
										continue;
									}
									base.StartCoroutine(this.NextLevelDelay());
									continue;
								}
								else
								{
									if (this.gc.coopMode || this.gc.fourPlayerMode)
									{
										base.StartCoroutine(this.PersonalMenuDelay());
										continue;
									}
									continue;
								}
							}
							else
							{
								foreach (ButtonData buttonData5 in this.buttonsData)
								{
									buttonData5.isActive = false;
								}
								base.Invoke("OpenScrollingMenu", 0.1f);
							}
						}
					}
				}
			}
		}
		else if (this.menuType == "Items")
		{
			Unlock unlock = myButton.scrollingButtonUnlock;
			if (!unlock.unlocked && unlock.nowAvailable)
			{
				// Buying needs the cost to be at most the current nuggets. After unlocking, every
				// row is restyled because this purchase can complete other unlocks' prerequisites.
				if (unlock.cost <= this.gc.sessionDataBig.nuggets)
				{
					this.gc.unlocks.SubtractNuggets(unlock.cost);
					this.gc.unlocks.DoUnlock(myButton.scrollingButtonType, "Item");
					this.UpdateActiveCount();
					this.gc.audioHandler.Play(this.agent, "BuyUnlock");
					for (int k = 0; k < (int)this.numButtons; k++)
					{
						this.SetupItemUnlocks(this.buttonsData[k], this.listUnlocks[k]);
					}
					this.UpdateOtherVisibleMenus(this.menuType);
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else if (!unlock.unlocked)
			{
				this.gc.audioHandler.Play(this.agent, "CantDo");
			}
			else if (unlock.unlocked)
			{
				// An owned item toggles its pool membership; taking one out is refused when
				// activeRewardCount is already at or below minRewards. Example: with 26 active and
				// a minimum of 26 an active item cannot be removed, but an inactive one can still
				// be added.
				bool flag = true;
				if (!unlock.notActive && this.activeRewardCount <= this.minRewards)
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
					this.ActiveCountFlash();
					flag = false;
				}
				if (flag)
				{
					if (unlock.notActive)
					{
						unlock.notActive = false;
					}
					else
					{
						unlock.notActive = true;
					}
					this.gc.audioHandler.Play(this.gc.playerAgent, "ClickButton");
					for (int l = 0; l < (int)this.numButtons; l++)
					{
						this.SetupItemUnlocks(this.buttonsData[l], this.listUnlocks[l]);
					}
					this.UpdateOtherVisibleMenus(this.menuType);
					this.UpdateActiveCount();
					// The pool change is saved at once.
					this.gc.unlocks.SaveUnlockData(true);
				}
			}
		}
		else if (this.menuType == "FreeItems")
		{
			Unlock unlock2 = myButton.scrollingButtonUnlock;
			if (unlock2.unlocked)
			{
				InvItem invItem = new InvItem();
				invItem.invItemName = unlock2.unlockName;
				invItem.SetupDetails(false);
				invItem.invItemCount = invItem.initCount;
				this.agent.inventory.DontPlayPickupSounds(true);
				this.agent.agentInvDatabase.AddItemOrDrop(invItem);
				this.agent.inventory.DontPlayPickupSounds(false);
				this.gc.audioHandler.Play(this.agent, "UseItemTeleporter");
				// BombMaker also grants a BombTrigger when the agent has none.
				if (invItem.invItemName == "BombMaker" && !this.agent.agentInvDatabase.HasItem("BombTrigger"))
				{
					invItem = new InvItem();
					invItem.invItemName = "BombTrigger";
					invItem.SetupDetails(false);
					invItem.invItemCount = invItem.initCount;
					this.agent.inventory.DontPlayPickupSounds(true);
					this.agent.agentInvDatabase.AddItemOrDrop(invItem);
					this.agent.inventory.DontPlayPickupSounds(false);
				}
			}
			else
			{
				this.gc.audioHandler.Play(this.agent, "CantDo");
			}
		}
		else if (this.menuType == "CharacterSelect")
		{
			this.agent.mainGUI.arcadeGUIScript.SelectedCharacter(myButton.scrollingButtonType);
		}
		else if (this.menuType == "Loadouts")
		{
			if (myButton.scrollingButtonType == "ReRollLoadouts")
			{
				// A reroll is affordable when nuggets plus the refund of the current selection
				// reach reRollCost. Example: 10 nuggets with 4 spent pays 5 and gets 4 back,
				// ending at 9, and the player's selection list is cleared.
				if (this.gc.sessionDataBig.nuggets + this.gc.sessionDataBig.loadoutNuggetsSpent >= this.reRollCost)
				{
					this.RefreshLoadouts(true);
					this.gc.mainGUI.scrollingMenuScript.loadingLoadouts = true;
					this.SortUnlocks(this.loadoutList, "Loadout");
					this.gc.mainGUI.scrollingMenuScript.loadingLoadouts = false;
					// Rows 1 to 5 are restyled from the rebuilt listUnlocks.
					for (int m = 1; m < 6; m++)
					{
						this.SetupLoadouts(this.buttonsData[m], this.listUnlocks[m]);
					}
					this.gc.unlocks.SubtractNuggets(this.reRollCost);
					this.gc.unlocks.AddNuggets(this.gc.sessionDataBig.loadoutNuggetsSpent);
					this.gc.sessionDataBig.loadoutNuggetsSpent = 0;
					if (this.agent.isPlayer == 1)
					{
						this.gc.sessionDataBig.loadouts1.Clear();
					}
					else if (this.agent.isPlayer == 2)
					{
						this.gc.sessionDataBig.loadouts2.Clear();
					}
					else if (this.agent.isPlayer == 3)
					{
						this.gc.sessionDataBig.loadouts3.Clear();
					}
					else if (this.agent.isPlayer == 4)
					{
						this.gc.sessionDataBig.loadouts4.Clear();
					}
					this.gc.audioHandler.Play(this.agent, "BuyItem");
					this.gc.unlocks.SaveUnlockData(true);
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else if (!myButton.scrollingHighlighted)
			{
				// Choosing a new loadout item charges only the difference from the current choice.
				// Example: current cost2 3, new cost2 8, nuggets 6: 6 + 3 = 9 is at least 8, so 5
				// nuggets are subtracted.
				Unlock unlock3 = null;
				if (this.agent.isPlayer == 1 && this.gc.sessionDataBig.loadouts1.Count != 0)
				{
					unlock3 = this.gc.unlocks.GetUnlock(this.gc.sessionDataBig.loadouts1[0], "Item");
				}
				else if (this.agent.isPlayer == 2 && this.gc.sessionDataBig.loadouts2.Count != 0)
				{
					unlock3 = this.gc.unlocks.GetUnlock(this.gc.sessionDataBig.loadouts2[0], "Item");
				}
				else if (this.agent.isPlayer == 3 && this.gc.sessionDataBig.loadouts3.Count != 0)
				{
					unlock3 = this.gc.unlocks.GetUnlock(this.gc.sessionDataBig.loadouts3[0], "Item");
				}
				else if (this.agent.isPlayer == 4 && this.gc.sessionDataBig.loadouts4.Count != 0)
				{
					unlock3 = this.gc.unlocks.GetUnlock(this.gc.sessionDataBig.loadouts4[0], "Item");
				}
				int num = 0;
				int num2 = this.gc.sessionDataBig.nuggets;
				if (unlock3 != null)
				{
					num = unlock3.cost2;
					num2 += num;
				}
				if (myButton.scrollingButtonUnlock.cost2 <= num2)
				{
					this.gc.unlocks.SubtractNuggets(myButton.scrollingButtonUnlock.cost2 - num);
					// loadoutNuggetsSpent holds the full price of the chosen item, which a
					// deselect or a reroll refunds.
					this.gc.sessionDataBig.loadoutNuggetsSpent = myButton.scrollingButtonUnlock.cost2;
					foreach (ButtonData buttonData6 in this.buttonsData)
					{
						buttonData6.scrollingHighlighted = false;
						buttonData6.highlightedSprite = this.solidObjectButton;
					}
					myButton.scrollingHighlighted = true;
					SpriteState spriteState = default(SpriteState);
					spriteState.highlightedSprite = myButton.solidObjectButtonSelected;
					myButton.button.spriteState = spriteState;
					buttonData.scrollingHighlighted = true;
					buttonData.highlightedSprite = this.solidObjectButtonSelected;
					// Each player keeps at most one chosen loadout item, since the list is cleared
					// before the add.
					if (this.agent.isPlayer == 1)
					{
						this.gc.sessionDataBig.loadouts1.Clear();
						this.gc.sessionDataBig.loadouts1.Add(myButton.scrollingButtonType);
					}
					else if (this.agent.isPlayer == 2)
					{
						this.gc.sessionDataBig.loadouts2.Clear();
						this.gc.sessionDataBig.loadouts2.Add(myButton.scrollingButtonType);
					}
					else if (this.agent.isPlayer == 3)
					{
						this.gc.sessionDataBig.loadouts3.Clear();
						this.gc.sessionDataBig.loadouts3.Add(myButton.scrollingButtonType);
					}
					else if (this.agent.isPlayer == 4)
					{
						this.gc.sessionDataBig.loadouts4.Clear();
						this.gc.sessionDataBig.loadouts4.Add(myButton.scrollingButtonType);
					}
					this.gc.audioHandler.Play(this.agent, "BuyItem");
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else
			{
				// Deselecting refunds the full cost2 and removes the item from this player's list.
				this.gc.unlocks.AddNuggets(myButton.scrollingButtonUnlock.cost2);
				this.gc.sessionDataBig.loadoutNuggetsSpent = 0;
				myButton.scrollingHighlighted = false;
				SpriteState spriteState;
				spriteState = default(SpriteState);
				spriteState.highlightedSprite = myButton.solidObjectButton;
				myButton.button.spriteState = spriteState;
				buttonData.scrollingHighlighted = false;
				buttonData.highlightedSprite = this.solidObjectButton;
				if (this.agent.isPlayer == 1)
				{
					this.gc.sessionDataBig.loadouts1.Remove(myButton.scrollingButtonType);
				}
				else if (this.agent.isPlayer == 2)
				{
					this.gc.sessionDataBig.loadouts2.Remove(myButton.scrollingButtonType);
				}
				else if (this.agent.isPlayer == 3)
				{
					this.gc.sessionDataBig.loadouts3.Remove(myButton.scrollingButtonType);
				}
				else if (this.agent.isPlayer == 4)
				{
					this.gc.sessionDataBig.loadouts4.Remove(myButton.scrollingButtonType);
				}
				this.gc.audioHandler.Play(this.agent, "BuyItem");
			}
		}
		else if (this.menuType == "TraitUnlocks")
		{
			// Same purchase and pool toggling as Items, using activeTraitCount and minTraits.
			Unlock unlock4 = myButton.scrollingButtonUnlock;
			if (!unlock4.unlocked && unlock4.nowAvailable)
			{
				if (unlock4.cost <= this.gc.sessionDataBig.nuggets)
				{
					this.gc.unlocks.SubtractNuggets(unlock4.cost);
					this.gc.unlocks.DoUnlock(myButton.scrollingButtonType, "Trait");
					this.UpdateActiveCount();
					this.gc.audioHandler.Play(this.agent, "BuyUnlock");
					for (int n = 0; n < (int)this.numButtons; n++)
					{
						this.SetupTraitUnlocks(this.buttonsData[n], this.listUnlocks[n]);
					}
					this.UpdateOtherVisibleMenus(this.menuType);
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else if (!unlock4.unlocked)
			{
				this.gc.audioHandler.Play(this.agent, "CantDo");
			}
			else if (unlock4.unlocked)
			{
				bool flag2 = true;
				if (!unlock4.notActive && this.activeTraitCount <= this.minTraits)
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
					this.ActiveCountFlash();
					flag2 = false;
				}
				if (flag2)
				{
					if (unlock4.notActive)
					{
						unlock4.notActive = false;
					}
					else
					{
						unlock4.notActive = true;
					}
					this.gc.audioHandler.Play(this.gc.playerAgent, "ClickButton");
					for (int num3 = 0; num3 < (int)this.numButtons; num3++)
					{
						this.SetupTraitUnlocks(this.buttonsData[num3], this.listUnlocks[num3]);
					}
					this.UpdateOtherVisibleMenus(this.menuType);
					this.UpdateActiveCount();
					this.gc.unlocks.SaveUnlockData(true);
				}
			}
		}
		else if (this.menuType == "Rewards")
		{
			// Reward pick: highlight the row, show the winner on screen and in chat, and let
			// HideRewardsDelay hand over the item after a pause.
			if (!this.twitchCountdownOn)
			{
				myButton.scrollingHighlighted = true;
				SpriteState spriteState = default(SpriteState);
				spriteState.highlightedSprite = myButton.solidObjectButtonSelected;
				myButton.button.spriteState = spriteState;
				buttonData.scrollingHighlighted = true;
				buttonData.highlightedSprite = this.solidObjectButtonSelected;
				this.gc.audioHandler.Play(this.agent, "ChooseReward");
				this.canPressButtons = false;
				this.gc.twitchFunctions.twitchVoteText.text = this.gc.nameDB.GetName("Winner", "Interface") + "\n<color=yellow>" + this.gc.nameDB.GetName(myButton.scrollingButtonItem.invItemName, "Item") + "</color> ";
				this.gc.twitchFunctions.PostMessage("/me *** " + this.gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + this.gc.nameDB.GetName(myButton.scrollingButtonItem.invItemName, "Item") + " ***");
				base.StartCoroutine(this.HideRewardsDelay(myButton));
			}
		}
		else if (this.menuType == "LevelFeelings")
		{
			if (!this.twitchCountdownOn)
			{
				myButton.scrollingHighlighted = true;
				SpriteState spriteState = default(SpriteState);
				spriteState.highlightedSprite = myButton.solidObjectButtonSelected;
				myButton.button.spriteState = spriteState;
				buttonData.scrollingHighlighted = true;
				buttonData.highlightedSprite = this.solidObjectButtonSelected;
				// The chosen feeling is stored for the next level before the level transition
				// starts.
				this.gc.sessionData.nextLevelFeeling = myButton.scrollingButtonLevelFeeling;
				this.gc.audioHandler.Play(this.agent, "ChooseDisaster");
				this.canPressButtons = false;
				this.gc.twitchFunctions.twitchVoteText.text = this.gc.nameDB.GetName("Winner", "Interface") + "\n<color=yellow>" + this.gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface") + "</color> ";
				this.gc.twitchFunctions.PostMessage("/me *** " + this.gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + this.gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface") + " ***");
				this.gc.playerAgent.objectMult.SendChatAnnouncement("ChoseDisaster", myButton.scrollingButtonType, "");
				base.StartCoroutine(this.NextLevelDelay());
			}
		}
		else if (!(this.menuType == "Achievements") && !(this.menuType == "Loadout"))
		{
			if (this.menuType == "UpgradeTrait")
			{
				// Uses the same price SetupUpgradeTraits shows; moneySuccess on the interaction
				// object decides whether the purchase goes through, and only then is the upgrade
				// trait added.
				Unlock unlock5 = this.gc.unlocks.GetUnlock(myButton.scrollingButtonUnlock.upgrade, "Trait");
				int num4 = 0;
				if (unlock5 != null)
				{
					num4 = unlock5.cost3;
				}
				else
				{
					num4 = myButton.scrollingButtonUnlock.cost3;
				}
				if (this.agent.interactionHelper.interactionObjectReal.moneySuccess(Mathf.Abs(num4 * this.upgradeTraitAdjust)))
				{
					// usingAugmentationBooth is true only while the trait is changed and the
					// personal menu is hidden.
					this.agent.usingAugmentationBooth = true;
					this.agent.statusEffects.AddTrait(myButton.scrollingButtonUnlock.upgrade);
					Debug.Log("UpgradeTrait: " + myButton.scrollingButtonUnlock.unlockName + " - " + myButton.scrollingButtonUnlock.upgrade);
					this.gc.audioHandler.Play(this.agent, "AddTrait");
					this.agent.mainGUI.HideScrollingMenuPersonal();
					this.agent.usingAugmentationBooth = false;
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else if (this.menuType == "RemoveTrait")
			{
				if (this.agent.interactionHelper.interactionObjectReal.moneySuccess(Mathf.Abs(myButton.scrollingButtonUnlock.cost3 * this.removeTraitAdjust)))
				{
					this.agent.usingAugmentationBooth = true;
					this.agent.statusEffects.RemoveTrait(myButton.scrollingButtonUnlock.unlockName);
					Debug.Log("RemoveTrait: " + myButton.scrollingButtonUnlock.unlockName);
					this.agent.mainGUI.HideScrollingMenuPersonal();
					this.agent.usingAugmentationBooth = false;
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else if (this.menuType == "ChangeTraitRandom")
			{
				List<Unlock> list = new List<Unlock>();
				// The replacement pool depends on the trait: upgrades swap to other upgrades the
				// agent lacks; negative traits to character-creation traits of equal cost3 with no
				// recommendations or cancellations; other traits to trait unlocks of equal cost3.
				// Traits tied to special abilities qualify only if the agent has one of those
				// abilities.
				if (myButton.scrollingButtonUnlock.isUpgrade)
				{
					for (int num5 = 0; num5 < this.gc.sessionDataBig.unlocks.Count; num5++)
					{
						Unlock unlock6 = this.gc.sessionDataBig.unlocks[num5];
						bool flag3 = true;
						if (unlock6.specialAbilities.Count > 0)
						{
							flag3 = false;
							foreach (string specialAbility in unlock6.specialAbilities)
							{
								if (this.agent.statusEffects.hasSpecialAbility(specialAbility))
								{
									flag3 = true;
								}
							}
						}
						if (((unlock6.isUpgrade && myButton.scrollingButtonUnlock.isUpgrade && !this.agent.statusEffects.hasTrait(unlock6.unlockName) && !unlock6.cantSwap && !unlock6.removal) & flag3) && this.CanHaveSpecialAbility(unlock6))
						{
							list.Add(unlock6);
						}
					}
				}
				else if (myButton.scrollingButtonUnlock.cost3 < 0)
				{
					for (int num6 = 0; num6 < this.gc.sessionDataBig.traitUnlocksCharacterCreation.Count; num6++)
					{
						Unlock unlock7 = this.gc.sessionDataBig.traitUnlocksCharacterCreation[num6];
						bool flag4 = true;
						if (unlock7.specialAbilities.Count > 0)
						{
							flag4 = false;
							foreach (string specialAbility2 in unlock7.specialAbilities)
							{
								if (this.agent.statusEffects.hasSpecialAbility(specialAbility2))
								{
									flag4 = true;
								}
							}
						}
						if ((unlock7.cost3 == myButton.scrollingButtonUnlock.cost3 && this.TraitOK(unlock7) && this.HasNoCancellations(unlock7) && unlock7.recommendations.Count == 0 && !unlock7.cantSwap && !unlock7.removal) & flag4 && this.CanHaveSpecialAbility(unlock7))
						{
							list.Add(unlock7);
						}
					}
				}
				else
				{
					for (int num7 = 0; num7 < this.gc.sessionDataBig.traitUnlocks.Count; num7++)
					{
						Unlock unlock8 = this.gc.sessionDataBig.traitUnlocks[num7];
						bool flag5 = true;
						if (unlock8.specialAbilities.Count > 0)
						{
							flag5 = false;
							foreach (string specialAbility3 in unlock8.specialAbilities)
							{
								if (this.agent.statusEffects.hasSpecialAbility(specialAbility3))
								{
									flag5 = true;
								}
							}
						}
						if ((unlock8.cost3 == myButton.scrollingButtonUnlock.cost3 && this.TraitOK(unlock8) && this.HasNoCancellations(unlock8) && !unlock8.cantSwap && !unlock8.removal) & flag5 && this.CanHaveSpecialAbility(unlock8))
						{
							list.Add(unlock8);
						}
					}
				}
				int num8 = 0;
				if (myButton.scrollingButtonUnlock.cost3 < 0)
				{
					num8 = Mathf.Abs(myButton.scrollingButtonUnlock.cost3 * this.changeTraitRandomAdjustNegativeTrait);
				}
				else
				{
					num8 = Mathf.Abs(myButton.scrollingButtonUnlock.cost3 * this.changeTraitRandomAdjustPositiveTrait);
				}
				// An empty pool is refused with dialogue before any payment is asked for.
				if (list.Count == 0)
				{
					this.agent.SayDialogue("CantChangeTraitRandomEquivalent");
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
				else if (this.agent.interactionHelper.interactionObjectReal.moneySuccess(num8))
				{
					this.agent.usingAugmentationBooth = true;
					// The replacement is drawn uniformly from the pool, and the old trait is
					// removed before the new one is added.
					Unlock unlock9 = list[UnityEngine.Random.Range(0, list.Count)];
					this.agent.statusEffects.RemoveTrait(myButton.scrollingButtonUnlock.unlockName);
					this.agent.statusEffects.AddTrait(unlock9.unlockName);
					Debug.Log("ChangeTrait: " + myButton.scrollingButtonUnlock.unlockName + " - " + unlock9.unlockName);
					this.gc.audioHandler.Play(this.agent, "AddTrait");
					this.agent.mainGUI.HideScrollingMenuPersonal();
					this.agent.usingAugmentationBooth = false;
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else if (this.menuType == "RewardConfigs" || this.menuType == "TraitConfigs" || this.menuType == "MutatorConfigs")
			{
				// Keyboard: a click highlights the row and copies its name into the input field.
				// Gamepad: pressing loads the config straight away.
				if (this.gc.playerAgent.controllerType == "Keyboard")
				{
					foreach (ButtonData buttonData8 in this.buttonsData)
					{
						buttonData8.scrollingHighlighted = false;
						buttonData8.highlightedSprite = this.solidObjectButton;
					}
					myButton.scrollingHighlighted = true;
					SpriteState spriteState = default(SpriteState);
					spriteState.highlightedSprite = myButton.solidObjectButtonSelected;
					myButton.button.spriteState = spriteState;
					buttonData.scrollingHighlighted = true;
					buttonData.highlightedSprite = this.solidObjectButtonSelected;
					if (buttonData.scrollingButtonConfigName != "" && buttonData.scrollingButtonConfigName != null && buttonData.scrollingButtonConfigName != "Empty")
					{
						this.configInputField.text = buttonData.scrollingButtonConfigName;
					}
					else
					{
						this.configInputField.text = "";
					}
					this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(true);
					this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
					this.gc.audioHandler.Play(this.agent, "ClickButton");
				}
				else
				{
					this.PressedLoadConfigButton();
				}
			}
		}
		// Redraws the visible cells from buttonsData; failures are ignored.
		try
		{
			this.scrollerController.myScroller.RefreshActiveCellViews();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Scrolls the details text by moving its anchored y, clamped between 211 and the text height
	/// minus the details scrollbar height. Each unit of scrollDelta moves 100 units and a positive
	/// delta lowers y; example: 0.5 lowers y by 50. A negative delta only acts while the details
	/// scrollbar value is above 0.
	/// </summary>
	public void DoDetailsScroll(float scrollDelta)
	{
		RectTransform component = this.detailsText.GetComponent<RectTransform>();
		RectTransform component2 = this.scrollBarDetails.GetComponent<RectTransform>();
		this.MaxDetailsScroll = component.rect.height - component2.rect.height;
		if (this.scrollBarDetails.value > 0f || scrollDelta >= 0f)
		{
			component.anchoredPosition += new Vector2(0f, -scrollDelta * this.DetailsScrollSpeed);
			if (component.anchoredPosition.y < this.MinDetailsScroll)
			{
				component.anchoredPosition = new Vector2(0f, this.MinDetailsScroll);
			}
			else if (component.anchoredPosition.y > this.MaxDetailsScroll)
			{
				component.anchoredPosition = new Vector2(0f, this.MaxDetailsScroll);
			}
		}
	}

	/// <summary>
	/// Fills the details panel for the highlighted row, branching on which field the row carries:
	/// level feeling, config name, agent name, reward item, trait, or else its Unlock. It then
	/// records the selection, remembers the FreeItems row once the initial restore is done, and for
	/// gamepads scrolls the list to keep the row in view and updates the pool hint.
	/// </summary>
	public void ShowDetails(ButtonHelper myButton)
	{
		// Once a trait has been taken this level, trait rows stop changing the panel.
		if (this.agent != null && myButton.scrollingButtonUnlock != null && myButton.scrollingButtonUnlock.unlockType == "Trait" && this.agent.addedEndLevelTrait)
		{
			return;
		}
		if (myButton.scrollingButtonLevelFeeling != "" && myButton.scrollingButtonLevelFeeling != null)
		{
			this.detailsTitle.text = this.gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface");
			this.detailsText.text = this.gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Desc", "Description");
			this.detailsImage.gameObject.SetActive(false);
        }
		else if (myButton.scrollingButtonConfigName != "" && myButton.scrollingButtonConfigName != null)
		{
			bool flag = false;
			// flag notes a new title, so the body below is rewritten even if it matches the old
			// text.
			if (this.detailsTitle.text != myButton.scrollingButtonConfigName)
			{
				this.detailsTitle.text = myButton.scrollingButtonConfigName;
				flag = true;
			}
			// Console builds match the config by row index, others by name; the body lists its
			// activeElements under a Remove heading, or (None) when it has none.
			if (this.menuType == "RewardConfigs")
			{
				string text = "";
				for (int i = 0; i < this.gc.saveConfigs.dataList.Count; i++)
				{
					ConfigSaveData configSaveData = this.gc.saveConfigs.dataList[i];
					if ((configSaveData.configName == myButton.scrollingButtonConfigName && !this.gc.consoleVersion) || (i == myButton.scrollingButtonNum && this.gc.consoleVersion))
					{
						text = this.gc.nameDB.GetName("Remove", "Interface") + ":";
						if (configSaveData.activeElements.Count == 0)
						{
							text = text + "\n(" + this.gc.nameDB.GetName("None", "Interface") + ")";
							break;
						}
						for (int j = 0; j < configSaveData.activeElements.Count; j++)
						{
							text = text + "\n" + this.gc.nameDB.GetName(configSaveData.activeElements[j], "Item");
						}
						break;
					}
				}
				// Rewriting only on change keeps a gamepad user's pending delete confirmation
				// while the same row stays highlighted.
				if (text != this.detailsText.text || flag)
				{
					this.detailsText.text = text;
					if (this.agent.controllerType != "Keyboard" && !this.gc.consoleVersion)
					{
						this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(true);
						this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
						if (myButton.scrollingButtonConfigName != "" && myButton.scrollingButtonConfigName != null && myButton.scrollingButtonConfigName != "Empty")
						{
							this.configInputField.text = myButton.scrollingButtonConfigName;
						}
						else
						{
							this.configInputField.text = "";
						}
					}
				}
			}
			else if (this.menuType == "TraitConfigs")
			{
				string text2 = "";
				for (int k = 0; k < this.gc.saveConfigs.dataList.Count; k++)
				{
					ConfigSaveData configSaveData2 = this.gc.saveConfigs.dataList[k];
					if ((configSaveData2.configName == myButton.scrollingButtonConfigName && !this.gc.consoleVersion) || (k == myButton.scrollingButtonNum && this.gc.consoleVersion))
					{
						text2 = this.gc.nameDB.GetName("Remove", "Interface") + ":";
						if (configSaveData2.activeElements.Count == 0)
						{
							text2 = text2 + "\n(" + this.gc.nameDB.GetName("None", "Interface") + ")";
							break;
						}
						for (int l = 0; l < configSaveData2.activeElements.Count; l++)
						{
							text2 = text2 + "\n" + this.gc.nameDB.GetName(configSaveData2.activeElements[l], "StatusEffect");
						}
						break;
					}
				}
				if (text2 != this.detailsText.text || flag)
				{
					this.detailsText.text = text2;
					if (this.agent.controllerType != "Keyboard" && !this.gc.consoleVersion)
					{
						this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(true);
						this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
						if (myButton.scrollingButtonConfigName != "" && myButton.scrollingButtonConfigName != null && myButton.scrollingButtonConfigName != "Empty")
						{
							this.configInputField.text = myButton.scrollingButtonConfigName;
						}
						else
						{
							this.configInputField.text = "";
						}
					}
				}
			}
			else if (this.menuType == "MutatorConfigs")
			{
				string text3 = "";
				for (int m = 0; m < this.gc.saveConfigs.dataList.Count; m++)
				{
					ConfigSaveData configSaveData3 = this.gc.saveConfigs.dataList[m];
					if ((configSaveData3.configName == myButton.scrollingButtonConfigName && !this.gc.consoleVersion) || (m == myButton.scrollingButtonNum && this.gc.consoleVersion))
					{
						text3 = this.gc.nameDB.GetName("Add", "Interface") + ":";
						if (configSaveData3.activeElements.Count == 0)
						{
							text3 = text3 + "\n(" + this.gc.nameDB.GetName("None", "Interface") + ")";
							break;
						}
						for (int n = 0; n < configSaveData3.activeElements.Count; n++)
						{
							if (configSaveData3.activeElements[n].Contains("NoD_"))
							{
								// An element prefixed NoD_ shows as Remove plus the level-feeling
								// name built from the rest of the string.
								string str = Regex.Replace(configSaveData3.activeElements[n], "NoD_", "");
								text3 = text3 + "\n" + this.gc.nameDB.GetName("Remove", "Interface") + " - " + this.gc.nameDB.GetName("LevelFeeling" + str + "_Name", "Interface");
							}
							else
							{
								text3 = text3 + "\n" + this.gc.nameDB.GetName(configSaveData3.activeElements[n], "Unlock");
							}
						}
						break;
					}
				}
				if (text3 != this.detailsText.text || flag)
				{
					this.detailsText.text = text3;
					if (this.agent.controllerType != "Keyboard" && !this.gc.consoleVersion)
					{
						this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(true);
						this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(false);
						if (myButton.scrollingButtonConfigName != "" && myButton.scrollingButtonConfigName != null && myButton.scrollingButtonConfigName != "Empty")
						{
							this.configInputField.text = myButton.scrollingButtonConfigName;
						}
						else
						{
							this.configInputField.text = "";
						}
					}
				}
			}
			this.detailsImage.gameObject.SetActive(false);
		}
		else if (myButton.scrollingButtonAgentName != "" && myButton.scrollingButtonAgentName != null)
		{
			this.detailsTitle.text = this.gc.nameDB.GetName(myButton.scrollingButtonAgentName, "Agent");
			this.ShowAgentStats(myButton.scrollingButtonAgentName);
			// The agent details scroll back to the top only when a different agent is highlighted.
			if (myButton.scrollingButtonAgentName != this.previousButtonName)
			{
				this.scrollBarDetails.value = 1f;
			}
			this.previousButtonName = myButton.scrollingButtonAgentName;
		}
		else if (myButton.scrollingButtonItem != null)
		{
			this.detailsTitle.text = myButton.scrollingButtonItem.invItemRealName;
			this.detailsText.text = myButton.scrollingButtonItem.invItemDescription;
			this.detailsImage.gameObject.SetActive(true);
			this.detailsImage.sprite = this.gr.itemDic[myButton.scrollingButtonItem.invItemName];
        }
		else if (myButton.scrollingButtonTrait != null)
		{
			this.detailsTitle.text = this.gc.nameDB.GetName(myButton.scrollingButtonTrait.traitName, "StatusEffect");
			this.detailsText.text = this.gc.nameDB.GetName(myButton.scrollingButtonTrait.traitName, "Description");
			this.detailsImage.gameObject.SetActive(false);
        }
		else
		{
			// Generic unlock rows: the title comes from unlockName and unlockNameType, or from the
			// level-feeling name for NoD_ entries.
			if (myButton.scrollingButtonUnlock.unlockName.Contains("NoD_"))
			{
				string str2 = Regex.Replace(myButton.scrollingButtonUnlock.unlockName, "NoD_", "");
				this.detailsTitle.text = this.gc.nameDB.GetName("Remove", "Interface") + " - " + this.gc.nameDB.GetName("LevelFeeling" + str2 + "_Name", "Interface");
			}
			else
			{
				this.detailsTitle.text = this.gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
			}
			// Challenge descriptions use a D_ key; floors replace the title with their Name key
			// and leave the body to the unlocked check below.
			if (myButton.scrollingButtonUnlock.unlockType == "Challenge")
			{
				if (myButton.scrollingButtonUnlock.unlockName.Contains("NoD_"))
				{
					string str3 = Regex.Replace(myButton.scrollingButtonUnlock.unlockName, "NoD_", "");
					this.detailsText.text = this.gc.nameDB.GetName("NoDisasterDescription", "Unlock");
				}
				else
				{
					this.detailsText.text = this.gc.nameDB.GetName("D_" + myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);
				}
			}
			else if (myButton.scrollingButtonUnlock.unlockType == "Floor")
			{
				this.detailsTitle.text = this.gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName + "Name", myButton.scrollingButtonUnlock.unlockNameType);
			}
			else
			{
				this.detailsText.text = this.gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);
			}
			if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Loadout")
			{
				this.detailsImage.gameObject.SetActive(true);
				this.detailsImage.sprite = this.gr.itemDic[myButton.scrollingButtonUnlock.unlockName];
			}
			else
			{
				this.detailsImage.gameObject.SetActive(false);
			}
			// Locked challenges append their prerequisites; locked floors show only prerequisites,
			// and unlocked floors an empty body.
			if (myButton.scrollingButtonUnlock.unlockType == "Challenge")
			{
				if (!myButton.scrollingButtonUnlock.unlocked)
				{
					Text text4 = this.detailsText;
					text4.text = text4.text + "\n\n<color=cyan>" + this.gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>" + this.gc.unlocks.GetSpecialUnlockInfo(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock);
				}
            }
			else if (myButton.scrollingButtonUnlock.unlockType == "Floor")
            {
                if (!myButton.scrollingButtonUnlock.unlocked)
                {
                    this.detailsText.text = "<color=cyan>" + this.gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>" + this.gc.unlocks.GetSpecialUnlockInfo(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock);
                }
                else
                {
                    this.detailsText.text = "";
                }
            }
            else if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Trait" || myButton.scrollingButtonUnlock.unlockType == "Loadout")
			{
				// Locked or red rows hide the entry behind ?????, except a FreeItems entry that is
				// available but not yet unlocked, which shows its real name, description and
				// image.
				if (!myButton.button.interactable || myButton.scrollingHighlighted3)
				{
					if (this.menuType == "FreeItems" && !myButton.scrollingButtonUnlock.unlocked && myButton.scrollingButtonUnlock.nowAvailable)
					{
						this.detailsTitle.text = this.gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, "Item");
						this.detailsText.text = this.gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, "Description");
						this.detailsImage.gameObject.SetActive(true);
						this.detailsImage.sprite = this.gr.itemDic[myButton.scrollingButtonUnlock.unlockName];
					}
					else
					{
						this.detailsTitle.text = "?????";
						this.detailsImage.gameObject.SetActive(false);
						this.detailsText.text = "<color=cyan>" + this.gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>";
						// Lists each prerequisite that is not unlocked, by name, or as ????? when
						// that prerequisite is itself not yet available in listUnlocks (in
						// traitUnlocks for traits).
						foreach (string text6 in myButton.scrollingButtonUnlock.prerequisites)
						{
							bool flag2 = false;
							if (myButton.scrollingButtonUnlock.unlockType == "Item")
							{
								if (!this.gc.unlocks.IsUnlocked(text6, "Item"))
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Item")
									{
										foreach (Unlock unlock in this.listUnlocks)
										{
											if (unlock.unlockName == text6)
											{
												if (!unlock.nowAvailable)
												{
													flag2 = true;
													break;
												}
												break;
											}
										}
									}
									if (flag2)
									{
										this.detailsText.text += "?????\n";
									}
									else if (myButton.scrollingButtonUnlock.unlockType == "Item")
									{
										Text text7 = this.detailsText;
										text7.text = text7.text + this.gc.nameDB.GetName(text6, "Item") + "\n";
									}
								}
							}
							else if (myButton.scrollingButtonUnlock.unlockType == "Loadout")
							{
								if (!this.gc.unlocks.IsUnlocked(text6, "Loadout"))
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Loadout")
									{
										foreach (Unlock unlock2 in this.listUnlocks)
										{
											if (unlock2.unlockName == text6)
											{
												if (!unlock2.nowAvailable)
												{
													flag2 = true;
													break;
												}
												break;
											}
										}
									}
									if (flag2)
									{
										this.detailsText.text += "?????\n";
									}
									else if (myButton.scrollingButtonUnlock.unlockType == "Loadout")
									{
										Text text8 = this.detailsText;
										text8.text = text8.text + this.gc.nameDB.GetName(text6, "Item") + "\n";
									}
								}
							}
							else if (myButton.scrollingButtonUnlock.unlockType == "Trait" && !this.gc.unlocks.IsUnlocked(text6, "Trait"))
							{
								if (myButton.scrollingButtonUnlock.unlockType == "Trait")
								{
									foreach (Unlock unlock3 in this.gc.sessionDataBig.traitUnlocks)
									{
										if (unlock3.unlockName == text6)
										{
											if (!unlock3.nowAvailable)
											{
												flag2 = true;
												break;
											}
											break;
										}
									}
								}
								if (flag2)
								{
									this.detailsText.text += "?????\n";
								}
								else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
								{
									Text text9 = this.detailsText;
									text9.text = text9.text + this.gc.nameDB.GetName(text6, "StatusEffect") + "\n";
								}
							}
						}
					}
				}
			}
		}
		// curSelectedButtonNum is the base for page jumps in ScrollingMenuCoroutine.
		this.curSelectedButtonNum = myButton.scrollingButtonNum;
		// The FreeItems row is remembered only after MakeButtonsVisible has finished restoring, so
		// rows highlighted during the restore do not overwrite it.
		if (this.menuType == "FreeItems" && this.setInitialSelectedChildFreeItems)
		{
			this.curSelectedChildFreeItems = myButton.scrollingButtonNum;
		}
		this.curSelectedButton = myButton;
		if (this.agent.controllerType == "Gamepad")
		{
			// Skipped while refreshing, so a rebuild or page jump does not fight the scroll
			// position being set.
			if (!this.refreshing)
			{
				this.scrollBar.value = Mathf.Clamp01(1f - this.yOffset / ((this.numButtons - this.numButtonsOnScreen + 1f) * this.yOffset) * ((float)myButton.scrollingButtonNum - (this.numButtonsOnScreen / 2f - 1f)));
			}
			// On the shared menu the confirm hint says whether pressing adds the entry to the pool
			// or removes it.
			if ((this.menuType == "TraitUnlocks" || this.menuType == "Items") && !this.isPersonal)
			{
				if (myButton.scrollingButtonUnlock.unlocked)
				{
					if (myButton.scrollingButtonUnlock.notActive)
					{
						this.instructionText2.text = this.gc.nameDB.GetName("AddToPool", "Interface");
					}
					else
					{
						this.instructionText2.text = this.gc.nameDB.GetName("RemoveFromPool", "Interface");
					}
				}
				else
				{
					this.instructionText2.text = this.gc.nameDB.GetName("ScrollingInstr4", "Interface");
				}
			}
		}
	}

	/// <summary>
	/// Looks up the stored row data for a visible cell by its scrollingButtonNum.
	/// </summary>
	public void RefreshButtonText(int buttonNum, ButtonHelper myButtonHelper)
	{
		ButtonData myButtonData = this.buttonsData[myButtonHelper.scrollingButtonNum];
		this.RefreshButtonText(buttonNum, myButtonHelper, myButtonData);
	}

	public void RefreshButtonText(int buttonNum, ButtonData myButtonData)
	{
		this.RefreshButtonText(buttonNum, null, myButtonData);
	}

	/// <summary>
	/// Rebuilds a vote-capable row's label from the small lists at buttonNum. Traits are coloured
	/// by kind: yellow for special-ability or leading traits, lime for upgrades, cyan for stat
	/// traits, plain otherwise. With voting on, a suffix shows the vote number and current count;
	/// trait numbers and vote slots shift by five per player, so player 3's first row is #11 and
	/// reads voteCount[10].
	/// </summary>
	public void RefreshButtonText(int buttonNum, ButtonHelper myButtonHelper, ButtonData myButtonData)
	{
		if (this.menuType == "Traits")
		{
			bool flag = false;
			if (this.smallTraitList[buttonNum] != null)
			{
				if (this.smallTraitList[buttonNum].specialAbilities.Count > 0 || this.smallTraitList[buttonNum].leadingTraits.Count > 0)
				{
					flag = true;
					if (myButtonData != null)
					{
						myButtonData.buttonText = "<color=yellow>" + this.gc.nameDB.GetName(this.smallTraitList[buttonNum].unlockName, "StatusEffect") + "</color>";
					}
				}
				else if (this.smallTraitList[buttonNum].isUpgrade)
				{
					flag = true;
					if (myButtonData != null)
					{
						myButtonData.buttonText = "<color=lime>" + this.gc.nameDB.GetName(this.smallTraitList[buttonNum].unlockName, "StatusEffect") + "</color>";
					}
				}
				else if (this.smallTraitList[buttonNum].unlockName == "EnduranceTrait" || this.smallTraitList[buttonNum].unlockName == "StrengthTrait" || this.smallTraitList[buttonNum].unlockName == "AccuracyTrait" || this.smallTraitList[buttonNum].unlockName == "SpeedTrait")
				{
					flag = true;
					if (myButtonData != null)
					{
						myButtonData.buttonText = "<color=cyan>" + this.gc.nameDB.GetName(this.smallTraitList[buttonNum].unlockName, "StatusEffect") + "</color>";
					}
				}
			}
			if (!flag && myButtonData != null)
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(this.smallTraitList[buttonNum].unlockName, "StatusEffect");
			}
			if ((this.gc.twitchMode || this.gc.sessionDataBig.twitchOn) && (this.gc.sessionDataBig.twitchTraits || this.gc.twitchMode))
			{
				int num = this.gc.twitchFunctions.voteCount[buttonNum];
				if (this.agent.isPlayer == 2)
				{
					num = this.gc.twitchFunctions.voteCount[buttonNum + 5];
				}
				if (this.agent.isPlayer == 3)
				{
					num = this.gc.twitchFunctions.voteCount[buttonNum + 10];
				}
				if (this.agent.isPlayer == 4)
				{
					num = this.gc.twitchFunctions.voteCount[buttonNum + 15];
				}
				if (myButtonData != null)
				{
					myButtonData.buttonText = string.Concat(new object[]
					{
						myButtonData.buttonText,
						" <color=yellow>#",
						buttonNum + 1 + (this.agent.isPlayer - 1) * 5,
						"</color> <color=cyan>(",
						num,
						")</color>"
					});
				}
			}
		}
		else if (this.menuType == "Rewards")
		{
			if (myButtonData != null)
			{
				myButtonData.buttonText = this.smallRewardList[buttonNum].invItemRealName;
			}
			if ((this.gc.twitchMode || this.gc.sessionDataBig.twitchOn) && (this.gc.sessionDataBig.twitchRewards || this.gc.twitchMode) && myButtonData != null)
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					myButtonData.buttonText,
					" <color=yellow>#",
					buttonNum + 1,
					"</color> <color=cyan>(",
					this.gc.twitchFunctions.voteCount[buttonNum],
					")</color>"
				});
			}
		}
		else if (this.menuType == "LevelFeelings")
		{
			if (myButtonData != null)
			{
				myButtonData.buttonText = this.gc.nameDB.GetName("LevelFeeling" + myButtonData.scrollingButtonType + "_Name", "Interface");
			}
			if (this.gc.twitchMode || this.gc.sessionDataBig.twitchOn)
			{
				if (this.gc.sessionDataBig.twitchLevelFeelings || this.gc.twitchMode)
				{
					if (myButtonData != null)
					{
						myButtonData.buttonText = string.Concat(new object[]
						{
							myButtonData.buttonText,
							" <color=yellow>#",
							buttonNum + 1,
							"</color> <color=cyan>(",
							this.gc.twitchFunctions.voteCount[buttonNum],
							")</color>"
						});
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits 3 s after a vote, clearing the one-shot flag, or 1 s otherwise, then replaces the
	/// shared menu with newMenuType.
	/// </summary>
	private IEnumerator ShowMenuDelay(string newMenuType, Agent myAgent)
	{
		if ((this.gc.twitchMode || this.gc.sessionDataBig.twitchOn) && this.twitchCountdownWasOn)
		{
			this.twitchCountdownWasOn = false;
			yield return new WaitForSeconds(3f);
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		this.gc.mainGUI.HideScrollingMenu();
		this.gc.mainGUI.ShowScrollingMenu(newMenuType, null, myAgent);
		yield break;
	}

	/// <summary>
	/// Same delay rule, then closes this agent's personal menu.
	/// </summary>
	private IEnumerator PersonalMenuDelay()
	{
		if ((this.gc.twitchMode || this.gc.sessionDataBig.twitchOn) && this.twitchCountdownWasOn)
		{
			this.twitchCountdownWasOn = false;
			yield return new WaitForSeconds(3f);
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		this.agent.mainGUI.HideScrollingMenuPersonal();
		yield break;
	}

	/// <summary>
	/// Same delay rule, then ends the level: the host waits for everyone to finish, a client asks
	/// the host through a command.
	/// </summary>
	public IEnumerator NextLevelDelay()
	{
		if ((this.gc.twitchMode || this.gc.sessionDataBig.twitchOn) && this.twitchCountdownWasOn)
		{
			this.twitchCountdownWasOn = false;
			yield return new WaitForSeconds(3f);
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		if (this.gc.serverPlayer)
		{
			this.gc.loadLevel.StartCoroutine(this.gc.loadLevel.WaitForEveryoneToFinishLevel());
		}
		else if (!this.gc.serverPlayer)
		{
			this.gc.playerAgent.objectMult.CallCmdFinishLevelRealMult();
		}
		yield break;
	}

	/// <summary>
	/// Waits 1 s, or 3 s with voting on, in unscaled time so menu slow motion does not stretch it.
	/// The reward is dropped when AgentHasSpaceForReward says no, otherwise added with a pickup
	/// text. The menu then closes and the time scale becomes the selected one, or 0.2 in solo play
	/// with slowMotionMenus unless CanSpeedUpAfterScrollingMenu allows the selected scale.
	/// </summary>
	private IEnumerator HideRewardsDelay(ButtonHelper myButton)
	{
		float secondsTime = Time.unscaledTime;
		int mySeconds = 1;
		if (this.gc.twitchMode || this.gc.sessionDataBig.twitchOn)
		{
			this.twitchCountdownWasOn = false;
			mySeconds = 3;
		}
		while (Time.unscaledTime - secondsTime < (float)mySeconds)
		{
			yield return null;
		}
		Agent myAgent = this.agent;
		Quest currentQuest = this.gc.quests.twitchQuest;
		InvItem curInvItem = myButton.scrollingButtonItem;
		if (!this.gc.quests.AgentHasSpaceForReward(myAgent, currentQuest))
		{
			if (myButton.scrollingButtonItem != null)
			{
				myAgent.inventory.DropNewItem(curInvItem);
			}
		}
		else if (myButton.scrollingButtonItem != null)
		{
			myAgent.inventory.AddItem(curInvItem.invItemName, curInvItem.invItemCount);
			curInvItem.ShowPickingUpText(myAgent);
		}
		this.gc.mainGUI.HideScrollingMenu();
		if (this.gc.mainGUI.CanSpeedUpAfterScrollingMenu())
		{
			this.gc.mainTimeScale = this.gc.selectedTimeScale;
		}
		else if (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode && this.gc.sessionDataBig.slowMotionMenus)
		{
			this.gc.mainTimeScale = 0.2f;
		}
		else
		{
			this.gc.mainTimeScale = this.gc.selectedTimeScale;
		}
		this.gc.twitchFunctions.twitchVote.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Per-frame input loop while the menu stays open; the shared menu follows openedScrollingMenu
	/// and a personal one its agent's openedScrollingMenuPersonal, re-read after each frame. It
	/// handles wheel scrolling, closing and page jumps for gc.playerAgent, closing and page jumps
	/// for other agents in co-op or four-player mode, and counts menu time and the vote countdown.
	/// </summary>
	public IEnumerator ScrollingMenuCoroutine()
	{
		bool openedScrollingMenuPersonal = false;
		if (this.agent != null && this.agent.mainGUI.openedScrollingMenuPersonal)
		{
			openedScrollingMenuPersonal = true;
		}
		while ((this.gc.mainGUI.openedScrollingMenu && !this.isPersonal) || (openedScrollingMenuPersonal && this.isPersonal))
		{
			if (this.agent != null && this.canPressButtons)
			{
				if (this.agent == this.gc.playerAgent)
				{
					if (this.agent.controllerType == "Keyboard")
					{
						if (Input.GetAxis("Mouse ScrollWheel") < 0f)
						{
							// Each wheel notch moves two rows, 2 / (numButtons - 12) of the bar;
							// example: 32 rows move 0.1 per notch.
							this.scrollBar.value = Mathf.Clamp01(this.scrollBar.value - this.yOffset / ((this.numButtons - this.numButtonsOnScreen) * this.yOffset) * 2f);
						}
						else if (Input.GetAxis("Mouse ScrollWheel") > 0f)
						{
							this.scrollBar.value = Mathf.Clamp01(this.scrollBar.value + this.yOffset / ((this.numButtons - this.numButtonsOnScreen) * this.yOffset) * 2f);
						}
						// The keyboard close key is ignored during the first frame, and neither
						// close input works on Rewards or CharacterSelect or after the level has
						// finished.
						if (this.gc.playerControl.pressButtonDown("SpecialAbilityK", this.agent) && !this.gc.finishedLevel && this.menuType != "Rewards" && this.menuType != "CharacterSelect" && !this.justOpened)
						{
							if (this.isPersonal)
							{
								this.gc.playerAgent.mainGUI.HideScrollingMenuPersonal();
							}
							else
							{
								this.gc.playerAgent.mainGUI.HideScrollingMenu();
							}
						}
					}
					if (this.gc.playerControl.pressButtonDown("UICancel", this.agent) && !this.gc.finishedLevel && this.menuType != "Rewards" && this.menuType != "CharacterSelect")
					{
						if (this.isPersonal)
						{
							this.gc.playerAgent.mainGUI.HideScrollingMenuPersonal();
						}
						else
						{
							this.gc.playerAgent.mainGUI.HideScrollingMenu();
						}
					}
					if (this.agent.controllerType == "Gamepad")
					{
						if (this.gc.playerControl.pressButtonDown("UIPageDown", this.agent))
						{
							// Page jumps move ten rows, clamped to the list. The bar is moved
							// first and one frame is waited so the scroller has created the target
							// cell before it is selected.
							int newButtonNum = Mathf.Clamp(this.curSelectedButtonNum + 10, 0, (int)this.numButtons - 1);
							if (this.usingEfficientScroller)
							{
								this.refreshing = true;
								this.scrollBar.value = Mathf.Clamp01(1f - this.yOffset / ((this.numButtons - this.numButtonsOnScreen + 1f) * this.yOffset) * ((float)newButtonNum - (this.numButtonsOnScreen / 2f - 1f)));
								yield return null;
								try
								{
									this.agent.mainGUI.curSelected = this.scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();
								}
								catch
								{
									Debug.LogError("ScrollingMenu PageDown Error");
								}
								this.refreshing = false;
							}
							this.agent.mainGUI.curSelectedChild = newButtonNum;
						}
						else if (this.gc.playerControl.pressButtonDown("UIPageUp", this.agent))
						{
							int newButtonNum = Mathf.Clamp(this.curSelectedButtonNum - 10, 0, (int)this.numButtons - 1);
							if (this.usingEfficientScroller)
							{
								this.refreshing = true;
								this.scrollBar.value = Mathf.Clamp01(1f - this.yOffset / ((this.numButtons - this.numButtonsOnScreen + 1f) * this.yOffset) * ((float)newButtonNum - (this.numButtonsOnScreen / 2f - 1f)));
								yield return null;
								try
								{
									this.agent.mainGUI.curSelected = this.scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();
								}
								catch
								{
									Debug.LogError("ScrollingMenu PageUp Error");
								}
								this.refreshing = false;
							}
							this.agent.mainGUI.curSelectedChild = newButtonNum;
						}
					}
				}
				else if (this.gc.coopMode || this.gc.fourPlayerMode)
				{
					int newButtonNum;
					for (newButtonNum = 0; newButtonNum < this.gc.playerAgentList.Count; newButtonNum++)
					{
						Agent agent = this.gc.playerAgentList[newButtonNum];
						if (this.agent == agent)
						{
							if (this.gc.playerControl.pressButtonDown("UICancel", this.agent) && !this.gc.finishedLevel && this.menuType != "Rewards" && this.menuType != "CharacterSelect")
							{
								if (this.isPersonal)
								{
									agent.mainGUI.HideScrollingMenuPersonal();
								}
								else
								{
									agent.mainGUI.HideScrollingMenu();
								}
							}
							if (this.agent.controllerType == "Gamepad")
							{
								if (this.gc.playerControl.pressButtonDown("UIPageDown", this.agent))
								{
									int newButtonNum2 = Mathf.Clamp(this.curSelectedButtonNum + 10, 0, (int)this.numButtons - 1);
									if (this.usingEfficientScroller)
									{
										this.refreshing = true;
										// For other agents the bar only moves when the target cell
										// does not exist yet.
										if (this.scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum2) == null)
										{
											this.scrollBar.value = Mathf.Clamp01(1f - this.yOffset / ((this.numButtons - this.numButtonsOnScreen + 1f) * this.yOffset) * ((float)newButtonNum2 - (this.numButtonsOnScreen / 2f - 1f)));
										}
										yield return null;
										try
										{
											this.agent.mainGUI.curSelected = this.scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum2).GetComponent<Selectable>();
										}
										catch
										{
											Debug.LogError("ScrollingMenu PageDown Error");
										}
										this.refreshing = false;
									}
									this.agent.mainGUI.curSelectedChild = newButtonNum2;
								}
								else if (this.gc.playerControl.pressButtonDown("UIPageUp", this.agent))
								{
									int newButtonNum2 = Mathf.Clamp(this.curSelectedButtonNum - 10, 0, (int)this.numButtons - 1);
									if (this.usingEfficientScroller)
									{
										this.refreshing = true;
										if (this.scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum2) == null)
										{
											this.scrollBar.value = Mathf.Clamp01(1f - this.yOffset / ((this.numButtons - this.numButtonsOnScreen + 1f) * this.yOffset) * ((float)newButtonNum2 - (this.numButtonsOnScreen / 2f - 1f)));
										}
										yield return null;
										try
										{
											this.agent.mainGUI.curSelected = this.scrollerController.myScroller.GetCellViewAtDataIndex(newButtonNum2).GetComponent<Selectable>();
										}
										catch
										{
											Debug.LogError("ScrollingMenu PageUp Error");
										}
										this.refreshing = false;
									}
									this.agent.mainGUI.curSelectedChild = newButtonNum2;
								}
							}
						}
					}
				}
			}
			if (Time.timeScale > 0f)
			{
				// Counts real seconds despite slow motion by dividing deltaTime by timeScale;
				// example: 0.004 s at scale 0.2 adds 0.02 s.
				this.timeOnMenu += Time.deltaTime * (1f / Time.timeScale);
			}
			if (this.twitchCountdownOn && this.agent == this.gc.playerAgent)
			{
				// Only gc.playerAgent's menu advances the vote countdown, in scaled time.
				this.twitchCountdown += Time.deltaTime;
			}
			yield return null;
			if (this.agent != null)
			{
				if (this.agent.mainGUI.openedScrollingMenuPersonal)
				{
					openedScrollingMenuPersonal = true;
				}
				else
				{
					openedScrollingMenuPersonal = false;
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Ends the vote: the countdown flag is cleared first so PushedButton accepts the press, then
	/// the row TallyVote returns, or a random row when it returns -1, is pressed through its cell.
	/// </summary>
	public void CountdownFinished()
	{
		this.twitchCountdownOn = false;
		int num = 0;
		int num2 = this.gc.twitchFunctions.TallyVote(this.agent.isPlayer);
		if (num2 == -1)
		{
			num = UnityEngine.Random.Range(0, this.buttonsData.Count);
		}
		else
		{
			num = num2;
		}
		this.PushedButton(this.scrollerController.myScroller.GetCellViewAtDataIndex(num).GetComponent<ButtonHelper>());
	}

	/// <summary>
	/// Writes a character preview into the details text by reconfiguring the scene's DummyAgent:
	/// its items, armour, special ability and traits are cleared, agentName set, and
	/// SetupAgentStats rebuilds them. Stats show as modifier + 1 out of 4, so a modifier of 2 reads
	/// 3/4; then come the special ability if any, the traits, and starting items with counts above
	/// one for non-weapon, non-armour items.
	/// </summary>
	public void ShowAgentStats(string mySlotAgentType)
	{
		Agent component = GameObject.Find("DummyAgent").GetComponent<Agent>();
		component.agentHitboxScript.canHaveFacialHair = false;
		component.inventory.DestroyAllItems();
		component.inventory.startingHeadPiece = "";
		component.inventory.equippedSpecialAbility = null;
		component.inventory.defaultArmorHead = null;
		component.inventory.equippedArmor = null;
		component.inventory.equippedArmorHead = null;
		component.agentName = mySlotAgentType;
		component.statusEffects.TraitList.Clear();
		component.SetupAgentStats("");
		this.detailsText.text = string.Concat(new object[]
		{
			"<color=yellow>- ",
			this.gc.nameDB.GetName("Stats", "Interface"),
			" - </color>\n",
			this.gc.nameDB.GetName("Endurance", "Interface"),
			": ",
			component.enduranceStatMod + 1,
			"/4\n",
			this.gc.nameDB.GetName("Strength", "Interface"),
			": ",
			component.strengthStatMod + 1,
			"/4\n",
			this.gc.nameDB.GetName("Accuracy", "Interface"),
			": ",
			component.accuracyStatMod + 1,
			"/4\n",
			this.gc.nameDB.GetName("Speed", "Interface"),
			": ",
			component.speedStatMod + 1,
			"/4\n"
		});
		if (component.inventory.equippedSpecialAbility != null)
		{
			Text text = this.detailsText;
			text.text = text.text + "\n<color=yellow>- " + this.gc.nameDB.GetName("SpecialAbility", "Interface") + " - </color>\n";
			Text text2 = this.detailsText;
			text2.text = text2.text + "<color=cyan>" + this.gc.nameDB.GetName(component.inventory.equippedSpecialAbility.invItemName, "Item") + "</color>\n<color=white>" + this.gc.nameDB.GetName(component.inventory.equippedSpecialAbility.invItemName, "Description") + "</color>\n";
		}
		Text text3 = this.detailsText;
		text3.text = text3.text + "\n<color=yellow>- " + this.gc.nameDB.GetName("Traits", "Interface") + " - </color>\n";
		foreach (Trait trait in component.statusEffects.TraitList)
		{
			Text text2 = this.detailsText;
			text2.text = text2.text + "<color=cyan>" + this.gc.nameDB.GetName(trait.traitName, "StatusEffect") + "</color>\n<color=white>" + this.gc.nameDB.GetName(trait.traitName, "Description") + "</color>\n";
		}
		Text text4 = this.detailsText;
		text4.text = text4.text + "\n<color=yellow>- " + this.gc.nameDB.GetName("StartingItems", "Interface") + " - </color>\n";
		foreach (InvItem invItem in component.inventory.InvItemList)
		{
			if (invItem.invItemName != null)
			{
				this.detailsText.text += invItem.invItemRealName;
				if (invItem.invItemCount > 1 && invItem.itemType != "WeaponProjectile" && invItem.itemType != "WeaponMelee" && !invItem.isArmor && !invItem.isArmorHead)
				{
					Text text2 = this.detailsText;
					text2.text = string.Concat(new object[]
					{
						text2.text,
						" (",
						invItem.invItemCount,
						")\n"
					});
				}
				else
				{
					this.detailsText.text += "\n";
				}
			}
		}
	}

	/// <summary>
	/// Console builds load the row at curSelectedButton's index. Other builds take the highlighted
	/// row for keyboard or the row whose name equals the input field for gamepad; when nothing
	/// matches, CantDo plays.
	/// </summary>
	public void PressedLoadConfigButton()
	{
		if (this.gc.consoleVersion)
		{
			for (int i = 0; i < this.buttonsData.Count; i++)
			{
				if (i == this.curSelectedButton.scrollingButtonNum)
				{
					this.gc.saveConfigs.LoadElements(this.gc.saveConfigs.dataList[i].activeElements);
					this.agent.mainGUI.HideScrollingMenu();
					return;
				}
			}
		}
		else
		{
			string text = "";
			using (List<ButtonData>.Enumerator enumerator = this.buttonsData.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ButtonData buttonData = enumerator.Current;
					if (this.agent.controllerType == "Keyboard")
					{
						if (buttonData.scrollingHighlighted)
						{
							text = buttonData.scrollingButtonConfigName;
							break;
						}
					}
					else if (buttonData.scrollingButtonConfigName == this.configInputField.text)
					{
						text = buttonData.scrollingButtonConfigName;
						break;
					}
				}
			}
			if (text != "")
			{
				this.gc.saveConfigs.LoadConfig(text, false);
				this.agent.mainGUI.HideScrollingMenu();
				return;
			}
			this.gc.audioHandler.Play(this.agent, "CantDo");
		}
	}

	/// <summary>
	/// Console builds save into the selected row's slot; elsewhere the input field text becomes the
	/// name, and an empty field is refused.
	/// </summary>
	public void PressedSaveConfigButton()
	{
		if (this.gc.consoleVersion)
		{
			for (int i = 0; i < this.buttonsData.Count; i++)
			{
				if (i == this.curSelectedButton.scrollingButtonNum)
				{
					this.gc.saveConfigs.SaveElements(null, i);
					this.agent.mainGUI.HideScrollingMenu();
					return;
				}
			}
		}
		else if (this.configInputField.text != "" && this.configInputField.text != null)
		{
			this.gc.saveConfigs.nameChosen = this.configInputField.text;
			this.gc.saveConfigs.SaveConfig();
			this.agent.mainGUI.HideScrollingMenu();
		}
		else
		{
			this.gc.audioHandler.Play(this.agent, "CantDo");
		}
	}

	/// <summary>
	/// First delete step: finds the config the same way as loading and, unless the name is empty or
	/// Empty, swaps the Delete button for ReallyDelete, clearing the Delete button's hover flag
	/// before hiding it.
	/// </summary>
	public void PressedDeleteConfigButton()
	{
		string text = "";
		using (List<ButtonData>.Enumerator enumerator = this.buttonsData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ButtonData buttonData = enumerator.Current;
				if (this.agent.controllerType == "Keyboard")
				{
					if (buttonData.scrollingHighlighted)
					{
						text = buttonData.scrollingButtonConfigName;
						break;
					}
				}
				else if (buttonData.scrollingButtonConfigName == this.configInputField.text)
				{
					text = buttonData.scrollingButtonConfigName;
					break;
				}
			}
		}
		if (text != "" && text != "Empty")
		{
			this.configButtons.transform.Find("DeleteConfigButton").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			this.configButtons.transform.Find("DeleteConfigButton").gameObject.SetActive(false);
			this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.SetActive(true);
			if (this.agent.controllerType != "Keyboard")
			{
				this.gc.audioHandler.Play(this.gc.playerAgent, "ClickButton");
			}
		}
		else
		{
			this.gc.audioHandler.Play(this.agent, "CantDo");
		}
	}

	/// <summary>
	/// Second delete step: deletes the config, then closes and reopens the same menu type so the
	/// list is rebuilt without it.
	/// </summary>
	public void PressedReallyDeleteConfigButton()
	{
		string text = "";
		using (List<ButtonData>.Enumerator enumerator = this.buttonsData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ButtonData buttonData = enumerator.Current;
				if (this.agent.controllerType == "Keyboard")
				{
					if (buttonData.scrollingHighlighted)
					{
						text = buttonData.scrollingButtonConfigName;
						break;
					}
				}
				else if (buttonData.scrollingButtonConfigName == this.configInputField.text)
				{
					text = buttonData.scrollingButtonConfigName;
					break;
				}
			}
		}
		if (text != "" && text != "Empty")
		{
			// menuType is kept in a local before hiding so the reopen uses the same type.
			string menuType = this.menuType;
			this.gc.saveConfigs.curDeleting = text;
			this.gc.saveConfigs.DeleteConfigData();
			this.agent.mainGUI.HideScrollingMenu();
			this.agent.mainGUI.ShowScrollingMenu(menuType, this.agent, this.agent);
		}
		else
		{
			this.gc.audioHandler.Play(this.agent, "CantDo");
		}
	}

	/// <summary>
	/// On Linux builds the field's text is replaced by gc's converted version of it on every
	/// change.
	/// </summary>
	public void ConfigTextChanged()
	{
		if (this.gc.linuxVersion)
		{
			this.configInputField.text = this.gc.linuxFixString(this.configInputField.text);
		}
	}

	public void ConfigFinishedEntry()
	{
		base.StartCoroutine(this.ConfigFinishedEntry2());
	}

	/// <summary>
	/// One frame after entry ends, focus moves to the seed field and then back to the config field,
	/// leaving the config field selected while the shared menu is open.
	/// </summary>
	private IEnumerator ConfigFinishedEntry2()
	{
		yield return null;
		if (this.gc.mainGUI.openedScrollingMenu)
		{
			this.gc.mainGUI.setSeedScript.setSeedInputField.Select();
			this.configInputField.Select();
			this.configInputField.Select();
		}
		yield break;
	}

	/// <summary>
	/// Gamepad shortcuts in config menus: UIExtra2 saves, UIExtra starts a delete, and UIExtra
	/// again while ReallyDelete shows confirms it. The delete shortcut is off on console builds.
	/// </summary>
	private void Update()
	{
		if ((this.menuType == "RewardConfigs" || this.menuType == "TraitConfigs" || this.menuType == "MutatorConfigs") && (this.gc.playerAgent.mainGUI.openedScrollingMenu || this.gc.playerAgent.mainGUI.openedScrollingMenuPersonal))
		{
			if (this.gc.playerControl.pressButtonDown("UIExtra2", this.gc.playerAgent) && this.gc.playerAgent.controllerType != "Keyboard")
			{
				this.PressedSaveConfigButton();
				return;
			}
			if (this.gc.playerControl.pressButtonDown("UIExtra", this.gc.playerAgent) && this.gc.playerAgent.controllerType != "Keyboard" && !this.gc.consoleVersion)
			{
				if (this.configButtons.transform.Find("ReallyDeleteConfigButton").gameObject.activeSelf)
				{
					this.PressedReallyDeleteConfigButton();
					return;
				}
				this.PressedDeleteConfigButton();
			}
		}
	}

	public GameController gc;

	public GameResources gr;

	public GameObject go;

	public Transform tr;

	public Canvas canvas;

	/// <summary>
	/// The agent this menu serves; most checks read its player number and controller type.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// Selects every behaviour branch; values are compared as exact strings such as "Traits" or
	/// "Items".
	/// </summary>
	public string menuType;

	public PlayfieldObject otherObject;

	/// <summary>
	/// Real seconds spent on the menu, reset on each open.
	/// </summary>
	public float timeOnMenu;

	/// <summary>
	/// Gates the input loop in ScrollingMenuCoroutine; cleared after a trait, reward or
	/// level-feeling pick and set again on open.
	/// </summary>
	public bool canPressButtons;

	/// <summary>
	/// Set in Awake; turns on cell-based selection during page jumps.
	/// </summary>
	public bool usingEfficientScroller;

	public Text titleText;

	public ScrollRect scrollView;

    public ScrollRect scrollViewNew;

	public ScrollRect scrollViewDetails;

	public GameObject content;

	public Scrollbar scrollBar;

	public Scrollbar scrollBarDetails;

	public GameObject details;

	public Text detailsTitle;

	public Text detailsText;

	public Image detailsImage;

	public Transform instructionText;

	public Text instructionTextMain;

	public Text instructionText1;

	public Text instructionText2;

	public Text instructionText3;

	public Text instructionText4;

	public Image instructionTextImage1;

	public Image instructionTextImage2;

	public Image instructionTextImage3;

	public Image instructionTextImage4;

	public Image instructionTextImage5;

	public Transform instructionTextB;

	public Text instructionTextB1;

	public Text instructionTextB2;

	public Text instructionTextB3;

	public GameObject controlInstructions;

	public Vector2 instructionText2OriginalPosition;

	public Vector2 instructionTextImage2OriginalPosition;

	public InputField configInputField;

	public Sprite solidObjectButton;

	public Sprite solidObjectButton2;

	public Sprite solidObjectButton3;

	public Sprite solidObjectButton4;

	public Sprite solidObjectButtonSelected;

	public Sprite solidObjectButtonSelected2;

	public Sprite solidObjectButtonLocked;

	public Sprite solidObjectButtonLocked2;

	public Sprite solidObjectButtonRed;

	public Sprite solidObjectButtonRed2;

	public Sprite solidObjectButtonGrey;

	public Sprite solidObjectButtonGrey2;

	public GameObject scrollingMenuButtonGo;

	public ButtonHelper scrollingMenuButton;

	/// <summary>
	/// One entry per row in row order; scrollingButtonNum indexes into it.
	/// </summary>
	public List<ButtonData> buttonsData = new List<ButtonData>();

	public List<GameObject> buttonCache = new List<GameObject>();

	public ScrollerController scrollerController;

	/// <summary>
	/// Row height in UI units, 46.
	/// </summary>
	public float yOffset;

	/// <summary>
	/// Row count kept as a float because it feeds the scroll formulas; lowered when a random row is
	/// dropped.
	/// </summary>
	public float numButtons;

	public float numButtonsOnScreen;

	/// <summary>
	/// Lowest anchored y of the details text, also its start position in CharacterSelect.
	/// </summary>
	private float MinDetailsScroll = 211f;

	private float MaxDetailsScroll;

	private float DetailsScrollSpeed = 100f;

	/// <summary>
	/// Content height, numButtons × yOffset.
	/// </summary>
	public float totalSize;

	/// <summary>
	/// Sorted unlocks for the current list menu; row k shows listUnlocks[k].
	/// </summary>
	private List<Unlock> listUnlocks = new List<Unlock>();

	/// <summary>
	/// Reroll entry plus up to five loadout items for this player, kept across opens.
	/// </summary>
	private List<Unlock> loadoutList = new List<Unlock>();

	/// <summary>
	/// Owned traits listed by the three booth menus.
	/// </summary>
	public List<Unlock> customTraitList = new List<Unlock>();

	/// <summary>
	/// Traits offered in this trait menu, row-aligned; TraitOK also uses it to avoid offering one
	/// twice.
	/// </summary>
	public List<Unlock> smallTraitList = new List<Unlock>();

	public List<InvItem> smallRewardList = new List<InvItem>();

	public List<string> smallLevelFeelingList = new List<string>();

	public ButtonHelper curSelectedButton;

	/// <summary>
	/// Index of the highlighted row, the base for page jumps.
	/// </summary>
	public int curSelectedButtonNum;

	/// <summary>
	/// Remembered FreeItems row, carried between opens.
	/// </summary>
	public int curSelectedChildFreeItems;

	public bool setInitialSelectedChildFreeItems;

	public float scrollBarFreeItems;

	/// <summary>
	/// Number of rows offered for the current vote.
	/// </summary>
	public int twitchButtonNum;

	/// <summary>
	/// True while a vote countdown runs; manual picks are ignored meanwhile.
	/// </summary>
	public bool twitchCountdownOn;

	/// <summary>
	/// One-shot flag that makes the next delay coroutine wait 3 s instead of 1 s.
	/// </summary>
	public bool twitchCountdownWasOn;

	public float twitchCountdown;

	public int twitchCountdownLimit;

	/// <summary>
	/// Per-player menu variant, set from the object name in Awake.
	/// </summary>
	public bool isPersonal;

	/// <summary>
	/// True during the first frame after opening.
	/// </summary>
	public bool justOpened;

	/// <summary>
	/// Loadouts are rolled once per menu object; later opens reuse them.
	/// </summary>
	public bool hasSetupLoadouts;

	public bool loadingLoadouts;

	public NuggetSlot nuggetSlot;

	public MoneySlot moneySlot;

	public GameObject configButtons;

	/// <summary>
	/// Minimum active pool sizes, recomputed by UpdateActiveCount.
	/// </summary>
	public int minTraits;

	public int minRewards;

	public int activeTraitCount;

	public int activeRewardCount;

	public int upgradeTraitAdjust;

	public int removeTraitAdjust;

	public int changeTraitRandomAdjustPositiveTrait;

	public int changeTraitRandomAdjustNegativeTrait;

	public int reRollCost;

	/// <summary>
	/// True while rows are rebuilt or a page jump is in progress; ShowDetails then leaves the
	/// scrollbar alone.
	/// </summary>
	public bool refreshing;

	/// <summary>
	/// Set when a Setup method promotes an unlock; OpenScrollingMenu saves once at the end.
	/// </summary>
	private bool needSave;

	/// <summary>
	/// Secondary categories already used by an earlier trait row in this menu.
	/// </summary>
	public string usedCategory2;

	public string usedCategory3;

	/// <summary>
	/// True once a stat trait was picked in this menu; attempt 1 then skips its direct stat offer.
	/// </summary>
	public bool usedAttribute;

	/// <summary>
	/// Last agent shown in details, used to detect a change of agent.
	/// </summary>
	private string previousButtonName;
}

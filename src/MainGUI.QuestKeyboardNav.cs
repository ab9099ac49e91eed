/*
 * Moves a controller or keyboard selection around a quest sheet and through world-space object
 * buttons. QuestButtonSelect reads which slot and which element the current selection is in, looks
 * up the neighbour in the pressed direction, stores it in curSelected and then refreshes the
 * inventory tooltip for the new selection. KeyboardNav steps curSelected north or south through
 * findSelectable while object buttons are open and no quest sheet or quest notification is
 * showing. It also keeps two press flags that hold back a stick that was already pushed when the
 * buttons opened.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	/// <summary>
	/// Takes a compass letter ("N", "S", "E" or "W") and moves curSelected inside a grid of four
	/// quest slots. Slots 1 to 3 are stacked vertically, and slot 4 sits to their east. Each slot
	/// has an instruction row (Item1, Item2) above a reward row (Reward1, Reward2). Item2 and
	/// Reward2 are treated as optional and checked with activeSelf. Item1 and Reward1 are looked up
	/// without a check, so they must exist. A direction with no matching case leaves curSelected
	/// unchanged, but the tooltip is still refreshed.
	/// </summary>
	public void QuestButtonSelect(string myDir)
	{
		// The parent's name picks the slot, so the current selection must sit directly under one
		// of the QuestSlot objects or under one named the same way.
		string name = curSelected.transform.parent.name;
		// All four slots are looked up before the switch, even when the move stays inside one
		// slot. GameObject.Find only returns active objects, so an inactive or renamed slot makes
		// .transform throw for every direction.
		Transform transform = GameObject.Find("QuestSlot1").transform;
		Transform transform2 = GameObject.Find("QuestSlot2").transform;
		Transform transform3 = GameObject.Find("QuestSlot3").transform;
		Transform transform4 = GameObject.Find("QuestSlot4").transform;
		switch (name)
		{
		case "QuestSlot1":
			switch (curSelected.name)
			{
			// East goes to Item2 of the same slot if it is shown. Otherwise it jumps across to
			// slot 4's Item1. If neither is active, the selection stays where it is. Every east
			// move out of slots 1 to 3 follows this same fallback into slot 4.
			case "QuestInstructionItem1":
				switch (myDir)
				{
				case "S":
					curSelected = transform.Find("QuestReward1").GetComponent<Selectable>();
					break;
				case "E":
					if (transform.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				}
				break;
			case "QuestInstructionItem2":
				switch (myDir)
				{
				case "S":
					// Moving down from Item2 picks Reward2 so the column stays aligned. If that
					// reward is hidden, it falls back to Reward1, the left column.
					if (transform.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform.Find("QuestReward2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform.Find("QuestReward1").GetComponent<Selectable>();
					}
					break;
				case "E":
					if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				}
				break;
			// South from slot 1's reward row drops into slot 2's instruction row, which is how the
			// vertical stack of slots 1 to 3 is linked. Slot 1 has no north case from its top row,
			// so north there is a no-op.
			case "QuestReward1":
				switch (myDir)
				{
				case "S":
					curSelected = transform2.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "N":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "E":
					if (transform.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform.Find("QuestReward2").GetComponent<Selectable>();
					}
					else if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				}
				break;
			// Example: with slot 2's Item2 hidden, south from slot 1's Reward2 lands on slot 2's
			// Item1 instead.
			case "QuestReward2":
				switch (myDir)
				{
				case "S":
					if (transform2.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform2.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform2.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "N":
					if (transform.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					break;
				case "E":
					if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform.Find("QuestReward1").GetComponent<Selectable>();
					break;
				}
				break;
			// FakeSlot acts as an entry point into the grid. Any of the four directions moves the
			// selection to slot 1's Item1.
			case "FakeSlot":
				switch (myDir)
				{
				case "S":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "N":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "E":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "W":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				}
				break;
			}
			break;
		case "QuestSlot2":
			switch (curSelected.name)
			{
			case "QuestInstructionItem1":
				switch (myDir)
				{
				case "S":
					curSelected = transform2.Find("QuestReward1").GetComponent<Selectable>();
					break;
				case "N":
					curSelected = transform.Find("QuestReward1").GetComponent<Selectable>();
					break;
				case "E":
					if (transform2.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform2.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				}
				break;
			case "QuestInstructionItem2":
				switch (myDir)
				{
				// North from slot 2's Item2 goes up to slot 1's reward row, preferring Reward2
				// when it is active so the column stays aligned.
				case "N":
					if (transform.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform.Find("QuestReward2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform.Find("QuestReward1").GetComponent<Selectable>();
					}
					break;
				case "S":
					if (transform2.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform2.Find("QuestReward2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform2.Find("QuestReward1").GetComponent<Selectable>();
					}
					break;
				case "E":
					if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform2.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				}
				break;
			case "QuestReward1":
				switch (myDir)
				{
				case "N":
					curSelected = transform2.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "S":
					curSelected = transform3.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "E":
					if (transform2.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform2.Find("QuestReward2").GetComponent<Selectable>();
					}
					else if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				}
				break;
			case "QuestReward2":
				switch (myDir)
				{
				case "N":
					if (transform2.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform2.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform2.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "S":
					if (transform3.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform3.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform3.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "E":
					if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform2.Find("QuestReward1").GetComponent<Selectable>();
					break;
				}
				break;
			}
			break;
		// Slot 3 is the bottom of the stack, so its reward row has no south case. South there
		// leaves the selection unchanged.
		case "QuestSlot3":
			switch (curSelected.name)
			{
			case "QuestInstructionItem1":
				switch (myDir)
				{
				case "S":
					curSelected = transform3.Find("QuestReward1").GetComponent<Selectable>();
					break;
				case "N":
					curSelected = transform2.Find("QuestReward1").GetComponent<Selectable>();
					break;
				case "E":
					if (transform3.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform3.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				}
				break;
			case "QuestInstructionItem2":
				switch (myDir)
				{
				case "N":
					if (transform2.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform2.Find("QuestReward2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform2.Find("QuestReward1").GetComponent<Selectable>();
					}
					break;
				case "S":
					if (transform3.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform3.Find("QuestReward2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform3.Find("QuestReward1").GetComponent<Selectable>();
					}
					break;
				case "E":
					if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform3.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				}
				break;
			case "QuestReward1":
				switch (myDir)
				{
				case "N":
					curSelected = transform3.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "E":
					if (transform3.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform3.Find("QuestReward2").GetComponent<Selectable>();
					}
					else if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				}
				break;
			case "QuestReward2":
				switch (myDir)
				{
				case "N":
					if (transform3.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform3.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform3.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "E":
					if (transform4.Find("QuestInstructionItem1").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform3.Find("QuestReward1").GetComponent<Selectable>();
					break;
				}
				break;
			}
			break;
		// Slot 4 has no east neighbour. West from its left column returns to slot 1's Item1,
		// whichever slot the player left from.
		case "QuestSlot4":
			switch (curSelected.name)
			{
			case "QuestInstructionItem1":
				switch (myDir)
				{
				case "S":
					curSelected = transform4.Find("QuestReward1").GetComponent<Selectable>();
					break;
				case "E":
					if (transform4.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				}
				break;
			case "QuestInstructionItem2":
				switch (myDir)
				{
				case "S":
					if (transform4.Find("QuestReward2").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestReward2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform4.Find("QuestReward1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				}
				break;
			case "QuestReward1":
				switch (myDir)
				{
				case "N":
					curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				case "E":
					// Unlike the other slots, east from slot 4's Reward1 does not check that
					// Reward2 is active before selecting it.
					curSelected = transform4.Find("QuestReward2").GetComponent<Selectable>();
					break;
				case "W":
					curSelected = transform.Find("QuestInstructionItem1").GetComponent<Selectable>();
					break;
				}
				break;
			case "QuestReward2":
				switch (myDir)
				{
				case "N":
					if (transform4.Find("QuestInstructionItem2").gameObject.activeSelf)
					{
						curSelected = transform4.Find("QuestInstructionItem2").GetComponent<Selectable>();
					}
					else
					{
						curSelected = transform4.Find("QuestInstructionItem1").GetComponent<Selectable>();
					}
					break;
				case "W":
					curSelected = transform4.Find("QuestReward1").GetComponent<Selectable>();
					break;
				}
				break;
			}
			break;
		}
		// The new selection's InvSlot drives the tooltip. Any exception thrown while showing it is
		// caught and the tooltip is hidden instead.
		InvSlot component = curSelected.GetComponent<InvSlot>();
		try
		{
			component.invInterface.ShowTooltip(Vector3.zero, component);
		}
		catch
		{
			component.invInterface.HideTooltip();
		}
	}

	/// <summary>
	/// Called repeatedly to handle north and south moves between object buttons. Movement checks
	/// happen before the press flags below are updated, so a press recorded in one call takes
	/// effect from the next call onward.
	/// </summary>
	public void KeyboardNav()
	{
		if (curSelected != null)
		{
			// The flag becomes true if the quest sheet is open in any player's GUI, not only this
			// one. The second GUI is checked in co-op or four-player mode, and the third and
			// fourth only in four-player mode. An open sheet anywhere blocks this navigation.
			bool flag = false;
			if (gc.mainGUI.openedQuestSheet)
			{
				flag = true;
			}
			if (gc.coopMode || gc.fourPlayerMode)
			{
				if (gc.mainGUI2.openedQuestSheet)
				{
					flag = true;
				}
			}
			if (gc.fourPlayerMode)
			{
				if (gc.mainGUI3.openedQuestSheet)
				{
					flag = true;
				}
				if (gc.mainGUI4.openedQuestSheet)
				{
					flag = true;
				}
			}
			// A move needs object buttons to be open, both press flags to be clear, no quest sheet
			// open, and the quest notification to be hidden.
			if (this.dPadDir("N") && agent.worldSpaceGUI.openedObjectButtons && !alreadyPressing && !alreadyPressing2 && !flag && !questNotification.isActiveAndEnabled)
			{
				Selectable selectable = findSelectable("N");
				// The menu sound plays only when findSelectable returns a different element.
				// Pressing against the edge of the list is silent, and curSelected is reassigned
				// either way.
				if (curSelected != selectable)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
				}
				curSelected = selectable;
			}
			if (this.dPadDir("S") && agent.worldSpaceGUI.openedObjectButtons && !alreadyPressing && !alreadyPressing2 && !flag && !questNotification.isActiveAndEnabled)
			{
				Selectable selectable2 = findSelectable("S");
				if (curSelected != selectable2)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
				}
				curSelected = selectable2;
			}
		}
		// While a held press is being tracked, alreadyPressing2 records that the stick is still
		// pushed north or south. Releasing it, or pushing it east or west, clears both flags, so
		// the next fresh press can move the selection.
		if (alreadyPressing)
		{
			string analogNEWS = gc.playerControl.GetAnalogNEWS(agent.isPlayer);
			if (analogNEWS == "N" || analogNEWS == "S")
			{
				alreadyPressing2 = true;
			}
			else
			{
				alreadyPressing = false;
				alreadyPressing2 = false;
			}
		}
		// With object buttons closed, holding the stick north or south sets alreadyPressing.
		// Example: stick held "N" while closed sets alreadyPressing. The buttons open with the
		// stick still held: movement is blocked, and alreadyPressing2 becomes true. On release
		// both clear, and the next push moves the selection.
		if (!agent.worldSpaceGUI.openedObjectButtons)
		{
			string analogNEWS2 = gc.playerControl.GetAnalogNEWS(agent.isPlayer);
			if (analogNEWS2 == "N" || analogNEWS2 == "S")
			{
				alreadyPressing = true;
			}
			else
			{
				alreadyPressing = false;
			}
		}
		else if (!alreadyPressing2)
		{
			// Buttons are open and the stick was not held since before they opened, so any
			// leftover press mark is dropped. Without alreadyPressing2, this would clear
			// alreadyPressing one call after opening, and a stick still held from before would
			// start moving the selection.
			alreadyPressing = false;
		}
	}
}

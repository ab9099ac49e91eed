// The steps a run takes on its own: the home base's character select, the save that Continue offers,
// the level title, the tutorial's start and the final level after the last ordinary one.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class RunStepsTests
{
	// A mouse click on an inventory-style slot, as the event system sends it.
	static void ClickSlot(InvSlot slot)
	{
		PointerEventData data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
		slot.OnPointerEnter(data);
		Input.SetMouseButton(0, true);
		Engine.Step();
		slot.OnPointerDown(data);
		Input.SetMouseButton(0, false);
		Engine.Step();
	}

	static void RunUntil(int frames, System.Func<bool> done)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
	}

	// The fade's end is the Fader.FadedOut animation event, which the stand-in animator does not send yet.
	static void FadeOutEnds(GameController gc)
	{
		gc.mainGUI.fader.GetComponent<Fader>().FadedOut();
		RunUntil(600, () => gc.loadComplete == false);
		RunUntil(3000, () => gc.loadComplete && gc.loadCompleteReally && gc.playerAgent != null && gc.startingPoint != null);
		Engine.Run(5);
	}

	static InvSlot CharacterSlot(GameController gc, string character)
	{
		return gc.mainGUI.characterSelectScript.slotAgent.Take(CharacterSelect.gridSlots)
			.Select(a => a.transform.parent.GetComponent<InvSlot>()).First(s => s.characterSelectType == character);
	}

	[Fact]
	public void TheHomeBaseOpensTheCharacterSelectAndTheChosenCharacterGoesOnAsThePlayer()
	{
		GameController gc = GameStart.ToLevel();
		RunUntil(300, () => gc.mainGUI.openedCharacterSelect);
		Assert.True(gc.mainGUI.characterSelectScript.canvas.enabled);

		// The first click shows the character, the second accepts it, and the run leaves the home base.
		InvSlot thief = CharacterSlot(gc, "Thief");
		ClickSlot(thief);
		ClickSlot(thief);
		Assert.True(gc.mainGUI.characterSelectScript.choiceAccepted[0]);
		Assert.True(gc.loadLevel.switchingLevel);
		FadeOutEnds(gc);
		Assert.Equal(1, gc.sessionDataBig.curLevel);
		Assert.Equal("Thief", gc.playerAgent.agentName);
		Assert.Equal("StealingGlove", gc.playerAgent.inventory.equippedSpecialAbility.invItemName);
	}
}

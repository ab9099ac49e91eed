// The character select's players: a created character played as made, a second local player accepting by its
// own press, an online host leaving the initial select.
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class CharacterSelectPlayersTests
{
	static InvSlot SlotAt(GameController gc, int slotNumber)
	{
		return gc.mainGUI.characterSelectScript.slotAgent[slotNumber].transform.parent.GetComponent<InvSlot>();
	}

	[Fact]
	public void ACreatedCharacterChosenInTheSelectPlaysWithItsNameStatsTraitsAndItems()
	{
		SaveFiles.FirstStart();
		Level.Start();
		GameController gc = Level.gc;
		for (int i = 0; i < 300 && !gc.mainGUI.openedCharacterSelect; i++) Engine.Step();
		Engine.Run(10);
		// A click on the first empty custom slot opens the creation menu; its save puts the character there.
		Level.ClickSlot(SlotAt(gc, CharacterSelect.firstCustomSlot));
		CharacterCreation cc = gc.mainGUI.characterCreationScript;
		Assert.True(cc.showingCharacterCreation);
		cc.nameChosen = "Rudy";
		cc.IncreaseStat("Strength");
		cc.IncreaseStat("Strength");
		cc.traitsChosen.Add(gc.unlocks.GetUnlock("MoreKnockingThroughWalls", "Trait"));
		cc.itemsChosen.Add(gc.unlocks.GetUnlock("Shotgun", "Item"));
		cc.DoSave();
		Engine.Run(30);

		Agent player = Level.Next("Rudy");
		Assert.Equal("Normal", gc.levelType);
		Assert.Equal("Custom", player.agentName);
		Assert.Equal("Rudy", player.agentRealName);
		Assert.Equal(cc.strength, player.strengthStatMod);
		Assert.True(player.statusEffects.hasTrait("MoreKnockingThroughWalls"));
		Assert.NotNull(player.inventory.FindItem("Shotgun"));
	}

	// Level 1 of the seed ITEMS (as the seed menu sets it) has an ATM above the elevator. Nothing throws on the way.
	// In Split each player has its own view from the start of the level; player 1's (CameraS1) shows its pointer.
	[Theory]
	[InlineData("FullAndSplit")]
	[InlineData("Split")]
	public void TwoCoopPlayersEachAcceptACharacterLeaveTheHomeBaseAndMoveAndUseAnATMEachByItsOwnInput(string screen)
	{
		Assert.Empty(Level.Logged(LogType.Exception, () =>
		{
			GameController gc = Level.gc = GameStart.ToMainMenu();
			gc.sessionDataBig.splitScreenMode = screen;
			gc.menuGUI.PressedQuickStart();
			Engine.Run(5);
			gc.menuGUI.PressedStartGame(2);
			for (int i = 0; i < 3000 && !(gc.loadComplete && gc.playerAgent2 != null && gc.mainGUI.openedCharacterSelect); i++) Engine.Step();
			Engine.Run(30);
			gc.sessionDataBig.userSetSeed = "ITEMS";
			CharacterSelect cs = gc.mainGUI.characterSelectScript;
			// Player 1 clicks the Hobo twice; player 2's gamepad moves its selection on and presses interact.
			InvSlot hobo = RunStepsTests.CharacterSlot(gc, "Hobo");
			Level.ClickSlot(hobo);
			Level.ClickSlot(hobo);
			Rewired.Player pad = gc.playerControl.rewiredPlayer[1];
			Level.Press("MenuRightJ", pad, 10);
			string second = cs.selectedInvSlot[1].characterSelectType;
			Assert.False(cs.choiceAccepted[1]);
			Level.Press("InteractJ", pad, 10);
			Assert.True(cs.choiceAccepted[1]);
			for (int i = 0; i < 3000 && !(gc.levelType == "Normal" && gc.loadCompleteReally && gc.playerAgent2 != null); i++) Engine.Step();
			Engine.Run(60);
			Assert.Equal("Hobo", gc.playerAgent.agentName);
			Assert.Equal(second, gc.playerAgent2.agentName);
			// In the elevator each uses it (player 2 by its pad, player 1 by E with the mouse over the other).
			Level.Press("InteractJ", pad, 10);
			Input.mousePosition = Camera.main.WorldToScreenPoint(gc.playerAgent2.tr.position);
			Level.Hold("InteractK", 0.1f);

			Vector3 p1 = gc.playerAgent.tr.position, p2 = gc.playerAgent2.tr.position;
			pad.SetAxis("MoveXJ", 1f);
			Level.Seconds(0.5f);
			pad.SetAxis("MoveXJ", 0f);
			Engine.Run(5);
			Assert.True(gc.playerAgent2.tr.position.x > p2.x + 0.5f);
			Assert.Equal(p1, gc.playerAgent.tr.position);
			p2 = gc.playerAgent2.tr.position;
			Level.Hold("MoveDownK", 0.5f);
			Assert.True(gc.playerAgent.tr.position.y < p1.y - 0.5f);
			Assert.True(Mathf.Abs(gc.playerAgent2.tr.position.y - p2.y) < 0.01f);

			// Player 1 walks below the ATM, E shows its buttons over it (WorldSpaceGUI), a click on the first (store an
			// item) opens the inventory; Tab closes it and player 1 steps back.
			ObjectReal atm = LevelItemsAndCopsTests.NearestObject(gc.playerAgent, "ATMMachine");
			Level.WalkTo(gc.playerAgent, atm.tr.position + new Vector3(0f, -0.64f, 0f));
			Level.Hold("InteractK", 0.1f);
			Assert.Equal(screen == "Split", gc.splitScreen);
			Level.ClickButton(gc.playerAgent.worldSpaceGUI.ObjectButtonRealList[0]);
			Assert.True(gc.playerAgent.worldSpaceGUI.openedUseOn);
			Level.Hold("InventoryK", 0.05f);
			Level.WalkTo(gc.playerAgent, atm.tr.position + new Vector3(0f, -2.5f, 0f));
			// Player 2's stick takes it through the gap in the wall to below the ATM; its interact shows the buttons
			// (WorldSpaceGUI2) with the first highlighted, and a second press pushes it.
			foreach (Vector3 to in new[] { atm.tr.position + new Vector3(3.8f, -2.6f, 0f), atm.tr.position + new Vector3(0f, -0.64f, 0f) })
				for (int i = 0; i < 300 && Vector2.Distance(gc.playerAgent2.tr.position, to) > 0.1f; i++)
				{
					pad.SetAxis("MoveXJ", Mathf.Clamp((to.x - gc.playerAgent2.tr.position.x) * 4f, -1f, 1f));
					pad.SetAxis("MoveYJ", Mathf.Clamp((to.y - gc.playerAgent2.tr.position.y) * 4f, -1f, 1f));
					Engine.Step();
				}
			pad.SetAxis("MoveXJ", 0f);
			pad.SetAxis("MoveYJ", 0f);
			Level.Press("InteractJ", pad, 10);
			Assert.Equal("StoreItem", gc.playerAgent2.worldSpaceGUI.ObjectButtonList[0].buttonName);
			Level.Seconds(0.5f);
			Level.Press("InteractJ", pad, 10);
			Assert.True(gc.playerAgent2.worldSpaceGUI.openedUseOn);
			Assert.Equal("StoreItem", gc.playerAgent2.mainGUI.invInterface.useOnType);
		}));
	}

	[Fact]
	public void ALanHostChoosesItsCharacterInTheInitialSelectAndPlaysTheLevel()
	{
		NetworkClient.ShutdownAll();
		NetworkServer.Reset();
		GameController gc = GameStart.ToMainMenu();
		GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text = "Ann";
		GameObject.Find("LANHostPortField").GetComponent<InputField>().text = "7777";
		try
		{
			gc.menuGUI.PressedStartLANHostButton();
			for (int i = 0; i < 3000 && !(gc.loadComplete && gc.mainGUI.openedCharacterSelect); i++) Engine.Step();
			Engine.Run(30);
			Assert.True(gc.mainGUI.doingInitialCharacterSelect);
			InvSlot thief = RunStepsTests.CharacterSlot(gc, "Thief");
			Level.ClickSlot(thief);
			Level.ClickSlot(thief);
			Engine.Run(60);
			Agent host = gc.playerAgent;
			Assert.False(gc.mainGUI.openedCharacterSelect);
			Assert.False(gc.mainGUI.doingInitialCharacterSelect);
			Assert.Equal("Thief", host.agentName);
			Assert.NotNull(host.inventory.buffDisplay.specialAbilitySlot);
			Assert.Equal("Thief", gc.networkManagerB.nextCharacter[host.playerColor - 1]);
			Assert.False(host.invisible);
			Assert.False(host.disappeared);
			Vector3 at = host.tr.position;
			Level.Hold("MoveDownK", 0.5f);
			Assert.True(host.tr.position.y < at.y - 0.5f);
		}
		finally
		{
			NetworkClient.ShutdownAll();
			NetworkServer.Reset();
		}
	}
}

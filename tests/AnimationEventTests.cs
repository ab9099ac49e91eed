using UnityEngine;
using Xunit;

/// <summary>The clips' key frames (host/scene.txt, Animator.clipEvents) reach the game's methods as the frames run.</summary>
public class AnimationEventTests
{
	// The editor's Play restarts the game (LoadLevel.RestartGame); the fade's clip (1 s at speed 2.5) ends in
	// Fader.FadedOut, which goes on to the tested level.
	[Fact]
	public void TheEditorsPlayGetsPastTheFadeOntoTheTestedLevel()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.menuGUI.PressedOpenLevelEditor();
		Engine.Run(100);
		LevelEditor editor = GameController.gameController.levelEditor;
		editor.PressedChunksButton();
		editor.PressedYesButton();
		editor.PressedPlayButton();
		gc = GameController.gameController;
		Level.Seconds(0.3f);
		Assert.True(gc.loadLevel.restartingGame);
		Assert.False(gc.levelTransitioning);
		Level.Seconds(3f);
		Assert.False(gc.loadLevel.restartingGame);
		Assert.True(gc.wasLevelEditing);
		Assert.False(gc.levelEditing);
		Assert.True(gc.loadComplete);
		Assert.Equal(1, gc.sessionDataBig.curLevel);
	}

	// A level's title (QuestNotification.LevelStart) ends in AnimationCompleted once its clip has played: the notice
	// slot is free for the next one and the title is hidden. Play goes on under it: the level change's lock
	// (LevelTransition.ChangeLevel) is lifted when the new level starts.
	[Fact]
	public void ALevelsTitleEndsWhenItsClipHasPlayed()
	{
		Level.Start();
		Level.Next();
		GameController gc = Level.gc;
		Assert.False(gc.playerControl.cantPressButtons);
		QuestNotification title = gc.mainGUI.questNotification;
		Level.Seconds(1f);
		Assert.Equal("LevelStart", title.curAnim);
		Assert.True(title.gameObject.activeSelf);
		Assert.False(title.showedLevelStart);
		Level.Seconds(3f);
		Assert.True(title.showedLevelStart);
		Assert.False(title.messageOnScreen);
		Assert.False(title.gameObject.activeSelf);
	}

	// A swing's clip closes the hit window it opened, lets the next attack go and ends the swing (MeleeContainer),
	// within the second after which Melee.DisableFailsafe would force it off.
	[Fact]
	public void ASwingClosesItsHitWindowAndEnds()
	{
		Level.Start();
		Agent agent = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		agent.melee.Attack(false);
		Assert.False(agent.melee.canAttackAgain);
		Level.Seconds(0.5f);
		Assert.False(agent.melee.canDamage);
		Assert.False(agent.melee.meleeColliders.go.activeSelf);
		Assert.True(agent.melee.canAttackAgain);
		Assert.Equal(0f, agent.weaponCooldown);
		Assert.False(agent.melee.meleeContainerAnim.enabled);
	}

	// A tripped agent falls ("BodyFly"), lands and gets up again when the clip ends (WholeBody).
	[Fact]
	public void ATrippedAgentGetsUpAgain()
	{
		Level.Start();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		npc.Trip(null);
		Engine.Run(5);
		Assert.True(npc.Tripped());
		Level.Seconds(2f);
		Assert.False(npc.Tripped());
	}

	// A killer plant snaps at the player beside it: its clip closes the jaws (ObjectSprite.AnimationEvent "PlantSnapClose":
	// KillerPlant.Bite, which hurts and knocks back the agent its head touches) and turns the head back ("PlantStopSnap").
	[Fact]
	public void AKillerPlantBitesThePlayerBesideItAndTurnsItsHeadBack()
	{
		Agent player = Level.Playable();
		KillerPlant plant = (KillerPlant)Level.gc.spawnerMain.spawnObjectReal((Vector2)player.tr.position + new Vector2(0.96f, 0f), null, "KillerPlant");
		float health = player.health;
		for (int i = 0; i < 180 && !plant.snapping; i++) Engine.Step();
		Assert.True(plant.snapping);
		Level.Seconds(1f);
		Assert.True(player.health < health);
		Assert.False(plant.snapping);
	}

	// Quitting a level to the menu (the in-game menu's quit button, then Yes) tears the level down and opens the main
	// menu; the HUD goes back in place on the way (CameraScript.ChangeInterfaceSizes).
	[Fact]
	public void QuittingALevelOpensTheMainMenu()
	{
		Level.Start();
		GameController gc = Level.gc;
		gc.mainGUI.ShowMainMenu();
		gc.menuGUI.PressedSettings();
		Assert.Equal("QuitToMainMenu", gc.menuGUI.yesNoType);
		gc.menuGUI.PressedYesButton();
		Level.Seconds(2f);
		Assert.False(gc.levelTransitioning);
		Assert.True(gc.menuGUI.titleScreen);
		Assert.True(gc.menuGUI.onMenu);
	}
}
